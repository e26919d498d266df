/*
 * Carries slot, message length, type and tag, a text type, and exchange and segment codes.
 * MessageLength is stored as given, not computed.
 */
namespace CommonFrontEnd.Model.BOWMessageStructure
{
    public class PDRequest
    {
        public int SlotNum { get; set; }
        public int MessageLength { get; set; }
        public int MessageType { get; set; }
        public int MessageTag { get; set; }
        public string PDType { get; set; }

        public int ExchangeType { get; set; }

        public int SegmentType { get; set; }


    }

}
