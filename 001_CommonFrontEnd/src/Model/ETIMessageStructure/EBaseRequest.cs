/*
 * Base for request messages that holds only a MessageTag, the same uint field that EBaseReply
 * carries.
 */
using CommonFrontEnd.Common;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public abstract class EBaseRequest
    {
        private uint _messageTag;

        public uint MessageTag
        {
            get { return _messageTag; }
            set { _messageTag = value; }
        }

    }
}
