/*
 * Declares the request types for logon, logoff and password change, which all share BaseRequest's
 * exchange, member, trader, password and contact fields. It also declares the matching reply types
 * built on BaseReply. Logon and logoff requests add per-segment check flags, while the
 * password-change request and reply and the logoff reply add nothing.
 */
namespace CommonFrontEnd.Model
{
    #region Request Model
    /// <summary>
    /// Base request model.
    /// </summary>
    public class BaseRequest
    {
        public ushort Exchange { get; set; }
        public ushort Market { get; set; }
        public uint MemberID { get; set; }
        public uint TraderID { get; set; }
        public uint MessageTag { get; set; }
        public string Password { get; set; }
        public string NewPassword { get; set; }
        public string Filler_c { get; set; }
        /// <summary>
        /// These are held as char, a single UTF-16 character, not as a numeric type, so any
        /// arithmetic on them works on the character code.
        /// </summary>
        public char DaysLeftForPasswdExpiry { get; set; }
        public char GraceLoginsLeft { get; set; }
        public string EmailId { get; set; }
        public string PriMobileNo { get; set; }
        public string SecMobileNo { get; set; }
        public string RequestType { get; set; }
    }

    /// <summary>
    /// LogonRequest class
    /// </summary>
    public class LogonRequest : BaseRequest
    {
        public bool EquitySegChk { get; set; }
        public bool COMSegChk { get; set; }
        public bool CurSegChk { get; set; }
        public bool DerSegChk { get; set; }
    }

    /// <summary>
    /// LogOffRequest class
    /// </summary>
    public class LogOffRequest : BaseRequest
    {
        /// <summary>
        /// Carries the same Equity, COM and Cur flags as LogonRequest but has no DerSegChk, so a
        /// logoff request cannot express a Der segment choice.
        /// </summary>
        public bool EquitySegChk { get; set; }
        public bool COMSegChk { get; set; }
        public bool CurSegChk { get; set; }
    }

    /// <summary>
    /// ChangePasswordRequest class
    /// </summary>
    public class ChangePasswordRequest : BaseRequest
    { }

    #endregion Request Model

    #region Reply Model
    /// <summary>
    /// LogonReply class
    /// </summary>
    public class LogonReply : BaseReply
    {
        /// <summary>
        /// The explicit backing fields behave exactly like auto-properties; the getters and setters
        /// add no checks.
        /// </summary>
        private ushort _normSettNo;
        public ushort NormSettNo
        {
            get { return _normSettNo; }
            set { _normSettNo = value; }
        }

        private ushort _failureCount;
        public ushort FailureCount
        {
            get { return _failureCount; }
            set { _failureCount = value; }
        }
    }

    /// <summary>
    /// LogOffReply class
    /// </summary>
    public class LogOffReply : BaseReply
    { }

    /// <summary>
    /// ChangePasswordReply class
    /// </summary>
    public class ChangePasswordReply : BaseReply
    { }


    #endregion Reply Model
} // End of namespace CommonFrontEnd.Model
