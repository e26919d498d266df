/*
 * Base for reply messages that holds only a MessageTag, which each derived reply inherits
 * unchanged.
 */
using CommonFrontEnd.Common;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public abstract class EBaseReply
    {
        private uint _messageTag;

        public uint MessageTag
        {
            get { return _messageTag; }
            set { _messageTag = value; }
        }
    }
}
