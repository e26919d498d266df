/*
 * Declares BaseReply, which holds the fields common to reply messages, and Header, which holds
 * slot, length and message-type fields. Both are plain property bags with no logic.
 */
namespace CommonFrontEnd.Model
{
    #region Reply Model
    /// <summary>
    /// Base reply model containing the common attributes of a reply message.
    /// </summary>
    public class BaseReply
    {
        public ushort Exchange { get; set; }
        public ushort Market { get; set; }
        public ulong ThrottleTimeInterval { get; set; }
        public uint MessageTag { get; set; }
        public uint ThrottleNoMsgs { get; set; }
        /// <summary>
        /// The timestamp is split into separate strings, from milliseconds up to year, rather than
        /// held as a DateTime, so any date arithmetic needs each part parsed first.
        /// </summary>
        public string Msecond { get; set; }
        public string Year { get; set; }
        public string Month { get; set; }
        public string Day { get; set; }
        public string Hour { get; set; }
        public string Minute { get; set; }
        public string Second { get; set; }
        public byte NoOfPartition { get; set; }
        public byte Filler { get; set; }
        public byte SessionMode { get; set; }
        public byte TradSesMode { get; set; }
        public string Filler_c { get; set; }
        public short ReplyCode { get; set; }
        public string ReplyMsg { get; set; }
    }
    #endregion Reply Model

    #region Header
    public class Header
    {
        public ushort SlotNo { get; set; }
        public ushort Filler { get; set; }
        /// <summary>
        /// BodyLength is unsigned, so it cannot hold a negative length.
        /// </summary>
        public uint BodyLength { get; set; }
        public ushort MessageType { get; set; }
        public short Filler1 { get; set; }
    }
    #endregion Header
} // End of namespace CommonFrontEnd.Model
