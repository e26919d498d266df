namespace CommonFrontEnd.Model
{
    /// <summary>
    /// Based on the Exchange's business message for 'Error Message'
    /// </summary>
    public class ErrorMessage
    {
        public ushort Exchange { get; set; }
        public ushort Market { get; set; }
        public uint MessageTag { get; set; }
        public ushort ReasonCode { get; set; }
        /// <summary>
        /// ReasonTextLength is set separately from ReasonText; this class does not derive one from
        /// the other.
        /// </summary>
        public ushort ReasonTextLength { get; set; }
        public string ReasonText { get; set; }
    }
}
