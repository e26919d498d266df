/*
 * Query and reply pair for odd-lot lookup. The request holds a message tag, a scrip code and an
 * upper quantity limit, and the reply holds its own tag with a reply code and text.
 */
using CommonFrontEnd.Common;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EOddLotQueryRequest : EBaseRequest
    {
        private int _msgTag_l;
        public int MsgTag_l
        {
            get { return _msgTag_l; }
            set { _msgTag_l = value; }
        }

        private int _ScripCode_l;

        public int ScripCode_l
        {
            get { return _ScripCode_l; }
            set { _ScripCode_l = value; }
        }

        /// <summary>
        /// This is an int upper bound with no check that it is positive, so 0 or a negative value
        /// is stored as given.
        /// </summary>
        private int _UpperLmtQty_l;

        public int UpperLmtQty_l
        {
            get { return _UpperLmtQty_l; }
            set { _UpperLmtQty_l = value; }
        }
    }

    public class EOddLotQueryReply : EBaseRequest
    {
        private int _msgTag_l;
        public int MsgTag_l
        {
            get { return _msgTag_l; }
            set { _msgTag_l = value; }
        }
        private int _ReplyCode_s;

        public int ReplyCode_s
        {
            get { return _ReplyCode_s; }
            set { _ReplyCode_s = value; }
        }

        private string _ReplyText_ca;

        public string ReplyText_ca
        {
            get { return _ReplyText_ca; }
            set { _ReplyText_ca = value; }
        }
    }
}
