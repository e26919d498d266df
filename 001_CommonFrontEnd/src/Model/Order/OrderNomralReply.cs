/*
 * Reply that adds a 16-bit reply code to the message tag inherited from orderBaseReply.
 */
using System;

namespace CommonFrontEnd.Model.Order {
    public class OrderNomralReply : orderBaseReply {
        private Int16 _ReplyCode;

        public Int16 ReplyCode {
            get { return _ReplyCode; }
            set { _ReplyCode = value; }
        }
    }

}
