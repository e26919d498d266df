/*
 * Message header holding a slot number, a body length and a message type as settable values with
 * no checks.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EHeader
    {
        private uint _messageType;

        public int SlotNo
        {
            get;
            set;
        }

        public uint BodyLength
        {
            get;
            set;
        }

        public uint MessageType
        {
            get { return _messageType; }
            set { _messageType = value; }
        }
    }
}
