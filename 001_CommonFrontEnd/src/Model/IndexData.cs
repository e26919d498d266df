/*
 * Plain data record for one index entry: an integer code, identifier and name strings, decimal
 * value and change amounts, and three filler members.
 */
namespace CommonFrontEnd.Model
{
    public class IndexData
    {
        public int code { get; set; }
        public int filler1 { get; set; }
        public int filler2 { get; set; }
        public string Id { get; set; }
        public string name { get; set; }
        public string filler3 { get; set; }
        public decimal value { get; set; }
        public decimal chngValue { get; set; }
    }
} // End of namespace CommonFrontEnd.Model
