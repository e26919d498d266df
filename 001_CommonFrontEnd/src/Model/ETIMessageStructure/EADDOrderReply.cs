/*
 * Holds the fields of a reply to an add-order request as plain mutable properties. Each property
 * is backed by a private field and has no checks, conversion or change notification. It derives
 * from EAuctionOrderBaseReply, so it can be handled wherever that base type is expected. Until
 * they are set, the integer fields read as 0 and the string fields read as null.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EADDOrderReply:EAuctionOrderBaseReply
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
        private int _XActionId_l;

        public int XActionId_l
        {
            get { return _XActionId_l; }
            set { _XActionId_l = value; }
        }
        /// <summary>
        /// The timestamp is kept as six separate strings, day through second, with no parsing or
        /// range check. A consumer must assemble and validate them itself, and any of them may be
        /// null.
        /// </summary>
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
        private string _replyText_ca;

        public string ReplyText_ca
        {
            get { return _replyText_ca; }
            set { _replyText_ca = value; }
        }
        private string _aUDCode;

        public string AUDCode
        {
            get { return _aUDCode; }
            set { _aUDCode = value; }
        }
        


    }
}
