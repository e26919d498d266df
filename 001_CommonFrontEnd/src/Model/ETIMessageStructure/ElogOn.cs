/*
 * Holds the logon exchange and its OTP steps: ELogonRequest and ELogonReply, OTP generation data,
 * an admin lookup and submission of a trader's OTP contact details, and OTP validation. Each
 * request extends EBaseRequest and each reply or UMS extends EBaseReply, so all of them carry a
 * MessageTag. The classes only hold values, and nothing in them enforces an order of use.
 */
using System;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    /// <summary>
    /// Has the same property set as ElogOffRequest, so the two stay interchangeable only while
    /// their members match.
    /// </summary>
    public class ELogonRequest : EBaseRequest
    {
        private String _password;
        /// <summary>
        /// This char defaults to '\0' if it is never set.
        /// </summary>
        private char _filler_c;
        /// <summary>
        /// The primary and secondary mobile numbers are strings, so leading zeros and plus signs
        /// survive, and no format check is made.
        /// </summary>
        private String _PriMobileNo;

        private String _SecMobileNo;

        private string _RequestType;

        private string _RejectionReason;

        private string _EmailId;
        public string RequestType
        {
            get { return _RequestType; }
            set { _RequestType = value; }
        }

        public string RejectionReason
        {
            get { return _RejectionReason; }
            set { _RejectionReason = value; }
        }

        public string EmailId
        {
            get { return _EmailId; }
            set { _EmailId = value; }
        }

        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }
        /// <summary>
        /// Spare
        /// </summary>
        public char Filler_c
        {
            get { return _filler_c; }
            set { _filler_c = value; }
        }

        public string PriMobileNo
        {
            get { return _PriMobileNo; }
            set { _PriMobileNo = value; }
        }

        public string SecMobileNo
        {
            get { return _SecMobileNo; }

            set { _SecMobileNo = value; }

        }
    }

    /// <summary>
    /// Holds a user id, two mobile numbers, an email and a bypass flag; it extends EBaseReply but
    /// has no reply code of its own.
    /// </summary>
    public class EOTPgenerationUMS : EBaseReply
    {

        /// <summary>
        /// This is int, whereas EAdminTraderOTPDetailRequest uses long ids, so a long above
        /// 2147483647 does not fit here without overflow.
        /// </summary>
        private int _UserId;
        private string _DBMobileNo;
        private string _DBMobileNo1;
        private string _EmailId;
        /// <summary>
        /// This is short and defaults to 0 when unset; it is the same type as BypassFlag in the
        /// admin OTP classes, so it copies without a cast.
        /// </summary>
        private short _BypassFlag;

        public int UserId
        {
            get { return _UserId; }
            set { _UserId = value; }
        }

        public string DBMobileNo
        {
            get { return _DBMobileNo; }
            set { _DBMobileNo = value; }
        }

        public string DBMobileNo1
        {
            get { return _DBMobileNo1; }
            set { _DBMobileNo1 = value; }
        }

        public string EmailId
        {
            get { return _EmailId; }
            set { _EmailId = value; }
        }

        public short BypassFlag
        {
            get { return _BypassFlag; }
            set { _BypassFlag = value; }
        }
    }
    public class EAdminTraderOTPDetailRequest : EBaseRequest
    {
        /// <summary>
        /// These long ids are wider than the int TraderId and MemberId of
        /// EAdminTraderOTPDetailResponse; a value of 3000000000 fits here but not in that response.
        /// </summary>
        private long _traderId;
        private long _memberId;

        public long TraderId
        {
            get { return _traderId; }
            set { _traderId = value; }
        }

        public long MemberId
        {
            get { return _memberId; }
            set { _memberId = value; }
        }
    }

    /// <summary>
    /// Has the same members as EAdminSubmitOTPRequest except for the id types: the ids are int here
    /// and long there. Copying this response into that request widens implicitly, because int to
    /// long never loses data.
    /// </summary>
    public class EAdminTraderOTPDetailResponse : EBaseReply
    {
        private int _traderId;
        private int _memberId;
        private short _bypassFlag;
        /// <summary>
        /// Filler1 and Filler are ordinary settable members that default to 0 and null.
        /// </summary>
        private short _filler1;
        /// <summary>
        /// The mobile numbers and email are strings with no format check, so any text that is set
        /// is kept as it is.
        /// </summary>
        private string _mobileNo;
        private string _altMobileNo;
        private string _emailId;
        private string _filler;

        public int TraderId
        {
            get { return _traderId; }
            set { _traderId = value; }
        }

        public int MemberId
        {
            get { return _memberId; }
            set { _memberId = value; }
        }

        public short BypassFlag
        {
            get { return _bypassFlag; }
            set { _bypassFlag = value; }
        }

        public short Filler1
        {
            get { return _filler1; }
            set { _filler1 = value; }
        }

        public string MobileNo
        {
            get { return _mobileNo; }
            set { _mobileNo = value; }
        }

        public string AltMobileNo
        {
            get { return _altMobileNo; }
            set { _altMobileNo = value; }
        }

        public string EmailId
        {
            get { return _emailId; }
            set { _emailId = value; }
        }

        public string Filler
        {
            get { return _filler; }
            set { _filler = value; }
        }
    }

    /// <summary>
    /// Has the same members as EAdminTraderOTPDetailResponse, but with long ids and with Filler
    /// declared before AltMobileNo; declaration order does not change access to properties by name.
    /// </summary>
    public class EAdminSubmitOTPRequest : EBaseRequest
    {
        /// <summary>
        /// Going from this request back to the int ids of the detail response needs an explicit
        /// cast, and values above 2147483647 overflow.
        /// </summary>
        private long _traderId;
        private long _memberId;
        /// <summary>
        /// This is short, matching EOTPgenerationUMS.BypassFlag, so flags copy between them without
        /// conversion.
        /// </summary>
        private short _bypassFlag;
        private short _filler1;
        private string _mobileNo;
        private string _filler;
        private string _altMobileNo;
        private string _emailId;

        public long TraderId
        {
            get { return _traderId; }
            set { _traderId = value; }
        }

        public long MemberId
        {
            get { return _memberId; }
            set { _memberId = value; }
        }

        public short BypassFlag
        {
            get { return _bypassFlag; }
            set { _bypassFlag = value; }
        }

        public short Filler1
        {
            get { return _filler1; }
            set { _filler1 = value; }
        }

        public string MobileNo
        {
            get { return _mobileNo; }
            set { _mobileNo = value; }
        }

        public string Filler
        {
            get { return _filler; }
            set { _filler = value; }
        }

        public string AltMobileNo
        {
            get { return _altMobileNo; }

            set { _altMobileNo = value; }
        }

        public string EmailId
        {
            get { return _emailId; }
            set { _emailId = value; }
        }
    }

    /// <summary>
    /// Holds only a short ReplyCode beside the inherited MessageTag, and carries no message text,
    /// unlike ELogonReply and ELogOffReply.
    /// </summary>
    public class EAdminSubmitOTPResponse : EBaseReply
    {
        private short _replyCode;
        public short ReplyCode
        {
            get { return _replyCode; }
            set { _replyCode = value; }
        }
    }

    public class EOTPValidationRequest : EBaseRequest
    {
        /// <summary>
        /// An int OTP keeps no leading zeros: a code typed as 012345 is stored as 12345, so a
        /// display or a comparison against text must pad or parse it.
        /// </summary>
        private int _OTP;

        public int OTP
        {
            get { return _OTP; }
            set { _OTP = value; }
        }
    }

    public class EOTPValidationResponse : EBaseReply
    {
        /// <summary>
        /// This is the same int type as the request's OTP, so the two compare directly with ==.
        /// </summary>
        private int _OTP;

        public int OTP
        {
            get { return _OTP; }
            set { _OTP = value; }
        }

    }



    /// <summary>
    /// Carries the logon result: a reply code and message, the current date and time and the last
    /// logon as string parts, version and release strings, network addresses, and several ushort
    /// flags and settlement numbers.
    /// </summary>
    public class ELogonReply:EBaseReply
    {
        private short _replyCode;

        /// <summary>
        /// This is a ushort, so it ranges from 0 to 65535; this class fixes no unit for it.
        /// </summary>
        private ushort _tLQueryInterval;

        /// <summary>
        /// This uint session value is not linked to MessageTag, which is a separate uint inherited
        /// from EBaseReply.
        /// </summary>
        private uint _session;

        /// <summary>
        /// This is a single uint, and this class does not split or decode it.
        /// </summary>
        private uint _txPermitted;

        private String _replyMsg;

        private String _messageOftheDay;

        /// <summary>
        /// The current time comes as seven strings, Cent through Second, while the last logon uses
        /// six, with no Cent part. Building a DateTime from either means joining and parsing the
        /// parts.
        /// </summary>
        private String _cent;
        private String _year;
        private String _month;
        private String _day;
        private String _hour;
        private String _minute;
        private String _second;

        private String _lastLogonYear;
        private String _lastLogonMonth;
        private String _lastLogonDay;
        private String _lastLogonHour;
        private String _lastLogonMinute;
        private String _lastLogonSecond;

        /// <summary>
        /// The version and release pairs are strings, so comparing them as text orders "10" before
        /// "9"; parse them before comparing them as numbers.
        /// </summary>
        private String _tWSCurVersion;
        private String _tWSCurRelease;
        private String _scripMasterVersion;
        private String _scripMasterRelease;

        /// <summary>
        /// BCastIndexId is a string and IndexValue is a uint, so the value holds no sign or
        /// fraction, and any scale is applied by the code that reads it.
        /// </summary>
        private String _bCastIndexId;

        private uint _indexValue;

        /// <summary>
        /// This is a ushort count of at most 65535; it is only set here, never incremented.
        /// </summary>
        private ushort _failureCount;

        private ushort _deptId;

        /// <summary>
        /// The addresses are strings, so IPAddress.Parse or TryParse is needed before use, and an
        /// unset address is null.
        /// </summary>
        private String _primaryIpAdd;

        private String _secondaryIpAdd;

        private String _multicastIpAdd;

        /// <summary>
        /// The three HFLF flags and Port3 are ushort, so each holds 0 to 65535 and defaults to 0.
        /// </summary>
        private ushort _EquityHFLFFlag;

        private ushort _DerHFLFFlag;

        private ushort _port3;

        private ushort _CurrHFLFFlag;

        /// <summary>
        /// The settlement numbers are ushort, so a value above 65535 cannot be stored, and an
        /// unchecked cast from the int 65536 gives 0.
        /// </summary>
        private ushort _normSettNo;

        private ushort _rollSettNo;



        public short ReplyCode
        {
            get { return _replyCode; }
            set { _replyCode = value; }
        }
        public ushort TLQueryInterval
        {
            get { return _tLQueryInterval; }
            set { _tLQueryInterval = value; }
        }

        public uint Session
        {
            get { return _session; }
            set { _session = value; }
        }
        public uint TxPermitted
        {
            get { return _txPermitted; }
            set { _txPermitted = value; }
        }

        public string ReplyMsg
        {
            get { return _replyMsg; }
            set { _replyMsg = value; }
        }
        public string MessageOftheDay
        {
            get { return _messageOftheDay; }
            set { _messageOftheDay = value; }
        }

        public string Cent
        {
            get { return _cent; }
            set { _cent = value; }
        }
        public string Year
        {
            get { return _year; }
            set { _year = value; }
        }

        public string Month
        {
            get { return _month; }
            set { _month = value; }
        }
        public string Day
        {
            get { return _day; }
            set { _day = value; }
        }
        public string Hour
        {
            get { return _hour; }
            set { _hour = value; }
        }
        public string Minute
        {
            get { return _minute; }
            set { _minute = value; }
        }
        public string Second
        {
            get { return _second; }
            set { _second = value; }
        }

        public string LastLogonYear
        {
            get { return _lastLogonYear; }
            set { _lastLogonYear = value; }
        }

        public string LastLogonMonth
        {
            get { return _lastLogonMonth; }
            set { _lastLogonMonth = value; }
        }
        public string LastLogonDay
        {
            get { return _lastLogonDay; }
            set { _lastLogonDay = value; }
        }
        public string LastLogonHour
        {
            get { return _lastLogonHour; }
            set { _lastLogonHour = value; }
        }
        public string LastLogonMinute
        {
            get { return _lastLogonMinute; }
            set { _lastLogonMinute = value; }
        }
        public string LastLogonSecond
        {
            get { return _lastLogonSecond; }
            set { _lastLogonSecond = value; }
        }

        public string TWSCurVersion
        {
            get { return _tWSCurVersion; }
            set { _tWSCurVersion = value; }
        }

        public string TWSCurRelease
        {
            get { return _tWSCurRelease; }
            set { _tWSCurRelease = value; }
        }

        public string ScripMasterVersion
        {
            get { return _scripMasterVersion; }
            set { _scripMasterVersion = value; }
        }

        public string ScripMasterRelease
        {
            get { return _scripMasterRelease; }
            set { _scripMasterRelease = value; }
        }

        public string BCastIndexId
        {
            get { return _bCastIndexId; }
            set { _bCastIndexId = value; }
        }

        public uint IndexValue
        {
            get { return _indexValue; }
            set { _indexValue = value; }
        }

        public ushort FailureCount
        {
            get { return _failureCount; }
            set { _failureCount = value; }
        }

        public ushort DeptId
        {
            get { return _deptId; }
            set { _deptId = value; }
        }

        public string PrimaryIpAdd
        {
            get { return _primaryIpAdd; }
            set { _primaryIpAdd = value; }
        }

        public string SecondaryIpAdd
        {
            get { return _secondaryIpAdd; }
            set { _secondaryIpAdd = value; }
        }

        public string MulticastIpAdd
        {
            get { return _multicastIpAdd; }
            set { _multicastIpAdd = value; }
        }
        public ushort EquityHFLFFlag
        {
            get { return _EquityHFLFFlag; }
            set { _EquityHFLFFlag = value; }
        }
        public ushort DerHFLFFlag
        {
            get { return _DerHFLFFlag; }
            set { _DerHFLFFlag = value; }
        }
        public ushort Port3
        {
            get { return _port3; }
            set { _port3 = value; }
        }
        public ushort CurrHFLFFlag
        {
            get { return _CurrHFLFFlag; }
            set { _CurrHFLFFlag = value; }
        }

        public ushort NormSettNo
        {
            get { return _normSettNo; }
            set { _normSettNo = value; }
        }
        public ushort RollSettNo
        {
            get { return _rollSettNo; }
            set { _rollSettNo = value; }
        }

    }
}
