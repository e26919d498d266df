/*
 * Pairs an int key with a long share value; it has no behaviour.
 */
namespace CommonFrontEnd.Model.Order
{
    public class BModel
    {
         public int key { get; set; }
         public long share { get; set; }
    }
}
