namespace CommonFrontEnd.Model
{
    /// <summary>
    /// Institution Authentication Request/Reply Base class for API's 
    /// </summary>
    public class InstitutionAuthenticationModel
    {
        /// <summary>
        /// Identity fields shared by the request and the reply. The request adds Password; the
        /// reply adds ReplyCode and RequestID.
        /// </summary>
        public uint MessageTag { get; set; }
        public uint Member { get; set; }
        public uint TraderID { get; set; }
        public uint InstTraderID { get; set; }
        public uint InstId { get; set; }
    }
    /// <summary>
    /// Reply class for Institution Authentication Reply class
    /// </summary>
    public class InstitutionAuthenticationReplyModel : InstitutionAuthenticationModel
    {
        public int ReplyCode { get; set; }
        public string RequestID { get; set; }
    }

    /// <summary>
    /// Request class for Institution Authentication class
    /// </summary>
    public class InstitutionAuthenticationRequestModel : InstitutionAuthenticationModel
    {
        public string Password { get; set; }
    }
}
