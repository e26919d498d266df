/*
 * Holds the fields of a reply to an odd buy order update as plain properties over private fields,
 * and derives from EorderBaseReply. It has the same fields as EAddOddBuyOrderReply, but its reply
 * code property is named ReplyCode_s. Mapping code keyed on property names must treat the two
 * types differently.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EUpdateOddBuyOrderReply : EorderBaseReply
    {
        private int _msgTag_l;

        public int MsgTag_l
        {
            get { return _msgTag_l; }
            set { _msgTag_l = value; }
        }
        private short _replyCode_s;

        public short ReplyCode_s
        {
            get { return _replyCode_s; }
            set { _replyCode_s = value; }
        }

        /// <summary>
        /// RateDiff_s is a short, so it holds values from -32768 to 32767 and is stored without any
        /// sign or range check.
        /// </summary>
        private short _rateDiff_s;

        public short RateDiff_s
        {
            get { return _rateDiff_s; }
            set { _rateDiff_s = value; }
        }
        private long _transactionId_l;

        public long TransactionId_l 
        {
            get { return _transactionId_l; }
            set { _transactionId_l = value; }
        }
        /// <summary>
        /// The six time parts stay null until assigned and are never combined here.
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
        /// <summary>
        /// ReplyText_ca accepts any string, including null.
        /// </summary>
        private string _replyText_ca;

        public string ReplyText_ca
        {
            get { return _replyText_ca; }
            set { _replyText_ca = value; }
        }

       


    }
}
