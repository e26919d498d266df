
/*
 * Groups an info type, length and text as three settable properties.
 */
namespace CommonFrontEnd.Model
{
    public class GeneralUMS
    {
        public short InfoType { get; set; }
        public short InfoLength { get; set; }
        public string InfoText { get; set; }
    }
}
