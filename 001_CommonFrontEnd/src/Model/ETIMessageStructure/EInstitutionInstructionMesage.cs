/*
 * Concrete institution-instruction messages built on the two abstract bases: an internal-error
 * notice, a login request and response, a log-off request and response, a password-change request
 * and a personal-download request. Requests derive from EInstitutionInstructionBaseRequest and
 * responses from EInstitutionInstructionBaseReply, so each inherits the routing header and adds
 * only its own payload. Every member is a plain property over a private field with no checks, so a
 * new message holds zero or null in each field until it is set.
 */
using CommonFrontEnd.Common;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    /// <summary>
    /// This type derives from the request base rather than the reply base, so it takes the request
    /// header with its unsigned tag. Category and the four generic Value strings hold free-form
    /// detail, and nothing here constrains which slots are filled.
    /// </summary>
    public class EInstituteInternalErrorUMS : EInstitutionInstructionBaseRequest
    {
        private int _parentInstructionID;

        public int ParentInstructionID
        {
            get { return _parentInstructionID; }
            set { _parentInstructionID = value; }
        }
        private int _splitInstructionID;

        public int SplitInstructionID
        {
            get { return _splitInstructionID; }
            set { _splitInstructionID = value; }
        }
        private string _screenName;

        public string ScreenName
        {
            get { return _screenName; }
            set { _screenName = value; }
        }
        private string _errorText;

        public string ErrorText
        {
            get { return _errorText; }
            set { _errorText = value; }
        }
        private string _category;

        public string Category
        {
            get { return _category; }
            set { _category = value; }
        }
        private string _value1;

        public string Value1
        {
            get { return _value1; }
            set { _value1 = value; }
        }
        private string _value2;

        public string Value2
        {
            get { return _value2; }
            set { _value2 = value; }
        }
        private string _value3;

        public string Value3
        {
            get { return _value3; }
            set { _value3 = value; }
        }
        private string _value4;

        public string Value4
        {
            get { return _value4; }
            set { _value4 = value; }
        }
    }

    /// <summary>
    /// Login payload: password, version number, a heartbeat int, an application name and two IP
    /// strings. The heartbeat is a bare int whose unit is not fixed by this type.
    /// </summary>
    public class EAuthenticationINSTRequest : EInstitutionInstructionBaseRequest
    {
        private string _password;
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }
        private int _versionNumber;
        public int VersionNumber
        {
            get { return _versionNumber; }
            set { _versionNumber = value; }
        }
        private int _heartbeat;
        public int Heartbeat
        {
            get { return _heartbeat; }
            set { _heartbeat = value; }
        }
        private string _appName;
        public string AppName
        {
            get { return _appName; }
            set { _appName = value; }
        }
        private string _iP1;
        public string IP1
        {
            get { return _iP1; }
            set { _iP1 = value; }
        }
        private string _iP2;
        public string IP2
        {
            get { return _iP2; }
            set { _iP2 = value; }
        }
    }

    /// <summary>
    /// Login answer: ReplyCode and ReplyText give the outcome, and the remaining fields describe
    /// the session, such as throttle settings, heartbeat, days left, grace logins, last login time
    /// and IP, login mode, role and rights. Rights exists both as an int and as the string
    /// UserRights; neither is derived from the other, so a consumer must read whichever one the
    /// sender filled.
    /// </summary>
    public class EAuthenticationINSTResponse : EInstitutionInstructionBaseReply
    {
        private int _replyCode;
        public int ReplyCode
        {
            get { return _replyCode; }
            set { _replyCode = value; }
        }
        private string _resetPassword;
        public string ResetPassword
        {
            get { return _resetPassword; }
            set { _resetPassword = value; }
        }

        private string _filler2;

        public string Filler2
        {
            get { return _filler2; }
            set { _filler2 = value; }
        }

        private string _replyText;
        public string ReplyText
        {
            get { return _replyText; }
            set { _replyText = value; }
        }

        private string _exchangeTimestamp;
        public string ExchangeTimestamp
        {
            get { return _exchangeTimestamp; }
            set { _exchangeTimestamp = value; }
        }
        private int _throttleTimeInterval;
        public int ThrottleTimeInterval
        {
            get { return _throttleTimeInterval; }
            set { _throttleTimeInterval = value; }
        }
        private int _throttleCount;
        public int ThrottleCount
        {
            get { return _throttleCount; }
            set { _throttleCount = value; }
        }
        private int _heartBit;

        public int HeartBit
        {
            get { return _heartBit; }
            set { _heartBit = value; }
        }
        /// <summary>
        /// DaysLeftPE and GraceLoginLeft are shorts, so each tops out at 32767. A wider source
        /// value wraps on an unchecked cast instead of being rejected.
        /// </summary>
        private short _daysLeftPE;
        public short DaysLeftPE
        {
            get { return _daysLeftPE; }
            set { _daysLeftPE = value; }
        }
        private short _graceLoginLeft;
        public short GraceLoginLeft
        {
            get { return _graceLoginLeft; }
            set { _graceLoginLeft = value; }
        }
        private string _lLastLoginTime;
        public string LastLoginTime
        {
            get { return _lLastLoginTime; }
            set { _lLastLoginTime = value; }
        }
        private string _lastLoginIP;
        public string LastLoginIP
        {
            get { return _lastLoginIP; }
            set { _lastLoginIP = value; }
        }
        private string _loginMode;
        public string LoginMode
        {
            get { return _loginMode; }
            set { _loginMode = value; }
        }

        private string _byPassLogin;

        public string ByPassLogin
        {
            get { return _byPassLogin; }
            set { _byPassLogin = value; }
        }
        private short _role;

        public short Role
        {
            get { return _role; }
            set { _role = value; }
        }
        private int _rights;

        public int Rights
        {
            get { return _rights; }
            set { _rights = value; }
        }
        private string _UserRights;

        public string UserRights
        {
            get { return _UserRights; }
            set { _UserRights = value; }
        }
    }

    /// <summary>
    /// Beyond the header, log-off carries only the password. ELogOffINSTResponse holds the first
    /// five fields of the login response (code, reset-password string, filler, text and timestamp)
    /// without the session details.
    /// </summary>
    public class ELogOffINSTRequest : EInstitutionInstructionBaseRequest
    {
        private string _password;
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }
    }

    public class ELogOffINSTResponse : EInstitutionInstructionBaseReply
    {
        private int _replyCode;
        public int ReplyCode
        {
            get { return _replyCode; }
            set { _replyCode = value; }
        }
        private string _resetPassword;
        public string ResetPassword
        {
            get { return _resetPassword; }
            set { _resetPassword = value; }
        }
        private string _filler2;

        public string Filler2
        {
            get { return _filler2; }
            set { _filler2 = value; }
        }
        private string _replyText;
        public string ReplyText
        {
            get { return _replyText; }
            set { _replyText = value; }
        }
        private string _exchangeTimestamp;
        public string ExchangeTimestamp
        {
            get { return _exchangeTimestamp; }
            set { _exchangeTimestamp = value; }
        }
    }

    /// <summary>
    /// RequestInstTraderId is held apart from the header's SourceTrader, so the two values can
    /// differ. The old and new passwords are plain strings with no length or content check here.
    /// </summary>
    public class EChangePWDINSTRequest : EInstitutionInstructionBaseRequest
    {
        private int _requestInstTraderId;
        public int RequestInstTraderId
        {
            get { return _requestInstTraderId; }
            set { _requestInstTraderId = value; }
        }
        private string _oldPassword;
        public string OldPassword
        {
            get { return _oldPassword; }
            set { _oldPassword = value; }
        }
        private string _newPassword;
        public string NewPassword
        {
            get { return _newPassword; }
            set { _newPassword = value; }
        }
    }

    /// <summary>
    /// Beyond the header this request has only an int filler, so what it asks for is carried by
    /// header fields such as MessageType.
    /// </summary>
    public class EINSTPersonalDownloadRequest : EInstitutionInstructionBaseRequest
    {
        private int _Filler1;

        public int Filler1
        {
            get { return _Filler1; }
            set { _Filler1 = value; }
        }
    }
}
