/*
 * Abstract base for replies, holding only the unsigned 32-bit message tag that each derived reply
 * inherits.
 */
using System;

namespace CommonFrontEnd.Model.Order {
    public abstract class orderBaseReply {
        private UInt32 _messageTag;
        public UInt32 MessageTag {
            get { return _messageTag; }
            set { _messageTag = value; }
        }
    }

}
