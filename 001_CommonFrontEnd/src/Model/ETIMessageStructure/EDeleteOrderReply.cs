/*
 * Holds the fields of a reply to a delete-order request as plain properties over private fields,
 * and derives from EAuctionOrderBaseReply. Its members match EUpdateOrderReply exactly, and
 * EADDOrderReply apart from AUDCode. Nothing is checked on assignment; unset ints read 0 and unset
 * strings read null.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EDeleteOrderReply:EAuctionOrderBaseReply
    {
        private int _msgTag_l;

        public int MsgTag_l
        {
            get { return _msgTag_l; }
            set { _msgTag_l = value; }
        }
        private short _ReplyCode_s;

        public short ReplyCode_s
        {
            get { return _ReplyCode_s; }
            set { _ReplyCode_s = value; }
        }
        /// <summary>
        /// XActionId_l is an int here, matching the int XActionId_l on EDeleteOrderRequest, so the
        /// value can be copied across without a cast.
        /// </summary>
        private int _XActionId_l;

        public int XActionId_l
        {
            get { return _XActionId_l; }
            set { _XActionId_l = value; }
        }
        private string _day_c;

        public string Day_c
        {
            get { return _day_c; }
            set { _day_c = value; }
        }
        private string _month_c;

        public string Month_c
        {
            get { return _month_c; }
            set { _month_c = value; }
        }
        private string _year_c;

        public string Year_c
        {
            get { return _year_c; }
            set { _year_c = value; }
        }
        private string _hour_c;

        public string Hour_c
        {
            get { return _hour_c; }
            set { _hour_c = value; }
        }
        private string _minute_c;

        public string Minute_c
        {
            get { return _minute_c; }
            set { _minute_c = value; }
        }
        private string _second_c;

        public string Second_c
        {
            get { return _second_c; }
            set { _second_c = value; }
        }
        /// <summary>
        /// ReplyText_ca accepts any string, including null or empty.
        /// </summary>
        private string _replyText_ca;

        public string ReplyText_ca
        {
            get { return _replyText_ca; }
            set { _replyText_ca = value; }
        }

       


    }
}
