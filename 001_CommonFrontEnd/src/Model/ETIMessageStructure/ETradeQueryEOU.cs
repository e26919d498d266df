/*
 * Holds a record count and a message tag as plain int properties, and derives from
 * EAuctionOrderBaseReply. Both default to 0, and no records are attached to this type.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class ETradeQueryEOU : EAuctionOrderBaseReply
    {
        private int _noOfRecords_l;

        public int NoOfRecords_l
        {
            get { return _noOfRecords_l; }
            set { _noOfRecords_l = value; }
        }
        private int _msgTag_l;

        public int MsgTag_l
        {
            get { return _msgTag_l; }
            set { _msgTag_l = value; }
        }

    }
}
