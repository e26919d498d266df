/*
 * Holds five integer fields as plain properties, and derives from EAuctionOrderBaseReply. All of
 * them default to 0 and are stored unchanged.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EEOU:EAuctionOrderBaseReply
    {
        private int _memberId_l;

        public int MemberId_l
        {
            get { return _memberId_l; }
            set { _memberId_l = value; }
        }
        private int _traderId_l;

        public int TraderId_l
        {
            get { return _traderId_l; }
            set { _traderId_l = value; }
        }
        private int _termId_l;

        public int TermId_l
        {
            get { return _termId_l; }
            set { _termId_l = value; }
        }
        /// <summary>
        /// NoOfRecs_l is only a stored number. This class holds no records, so nothing ties it to
        /// any collection.
        /// </summary>
        private int _noOfRecs_l;

        public int NoOfRecs_l
        {
            get { return _noOfRecs_l; }
            set { _noOfRecs_l = value; }
        }
        private int _msgTag_l;

        public int MsgTag_l
        {
            get { return _msgTag_l; }
            set { _msgTag_l = value; }
        }


    }
}
