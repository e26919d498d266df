/*
 * Declares data holders for several exchange messages: a block variant of the online return order,
 * capital information with its per-record details, broker suspension and reactivation notices, and
 * member level position alerts with their detail records. Every property passes straight through
 * to its backing field, so values are stored exactly as assigned, with no range checks or
 * conversions and no defaults beyond the language's zero and null. The two summary classes,
 * ECapitalInfoUMS and EMemLevelPosUMS, keep their repeating records in untyped lists whose names
 * point to ECapitalInfoUMSDet and EMemLevelPosDetailUMSGrp, and each carries a separate record
 * count beside the list. Timestamps are split into separate string parts rather than held as one
 * date value.
 */
using System;
using CommonFrontEnd.Common;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    /// <summary>
    /// Adds no members, so an instance holds exactly what EOnlineReturnOrderUMS holds. Only the
    /// runtime type differs, and that is what code checking the type can use to tell the two apart.
    /// </summary>
    public class EOnlineBlockReturnOrderUMS : EOnlineReturnOrderUMS
    {
    }

    /// <summary>
    /// Response For Capita
    /// </summary>
    public class ECapitalInfoUMS
    {
        /// <summary>
        /// Unsigned, so the tag ranges from 0 to 4,294,967,295. ECapitalInfoUMS inherits from
        /// nothing, so this field is the only tag it carries.
        /// </summary>
        private uint _msgTag;
        /// <summary>
        /// Count of detail records, kept apart from lstCapitalInfoUMSDet. Assigning one does not
        /// change the other, so a producer setting 3 here must also place three items in the list
        /// for the two to agree.
        /// </summary>
        private short _noOfRecs;
        private short _queryType;
        private short _alertType;
        private short _filler;
        /// <summary>
        /// Null until assigned, because there is no initializer. Items are Object, so a reader
        /// casts each one; ECapitalInfoUMSDet is the class whose name the property matches.
        /// </summary>
        private System.Collections.Generic.List<Object> _lstCapitalInfoUMSDet;

        public uint MsgTag
        {
            get { return _msgTag; }
            set { _msgTag = value; }
        }

        public short NoOfRecs
        {
            get { return _noOfRecs; }
            set { _noOfRecs = value; }
        }

        public short QueryType
        {
            get { return _queryType; }
            set { _queryType = value; }
        }

        public short AlertType
        {
            get { return _alertType; }
            set { _alertType = value; }
        }

        public short Filler
        {
            get { return _filler; }
            set { _filler = value; }
        }

        public System.Collections.Generic.List<Object> lstCapitalInfoUMSDet
        {
            get { return _lstCapitalInfoUMSDet; }
            set { _lstCapitalInfoUMSDet = value; }
        }

    }

    /// <summary>
    /// GROUP PART IN RESPONSE OF CAPITAL INFO UMS
    /// </summary>
    public class ECapitalInfoUMSDet
    {
        /// <summary>
        /// TMCode and InstCode are ints. Like every numeric field here they default to zero, so a
        /// zero may be either a real value or one never set.
        /// </summary>
        private int _tMCode;
        private int _instCode;
        private int _filler0;
        /// <summary>
        /// An int, so only whole numbers fit; a value like 12.5 cannot be stored as is.
        /// </summary>
        private int _percentage;
        /// <summary>
        /// The three collateral amounts are independent Int64 fields and nothing computes one from
        /// the others. Setting 1000 total and 400 utilized leaves unutilized at whatever was
        /// assigned, which is zero by default.
        /// </summary>
        private Int64 _totalCollateral;
        private Int64 _utilizedCollateral;
        private Int64 _unutilizedCollateral;
        private Int64 _filler;
        private short _filler1;
        /// <summary>
        /// Capitalstatus and CapitalStatusNew are two separate shorts; setting one leaves the other
        /// untouched.
        /// </summary>
        private short _capitalstatus;
        private short _capitalStatusNew;
        private short _clientType;
        private short _filler3;
        private short _filler4;
        private short _filler5;
        private short _filler6;
        private string _segmentType;
        private string _rRMStatus;
        private string _status;
        private string _flag;
        private string _productType;
        /// <summary>
        /// Year through Sec are separate strings, so a consumer must join and parse them itself.
        /// Any part left unassigned is null, which parsing code must allow for.
        /// </summary>
        private string _year;
        private string _month;
        private string _day;
        private string _hour;
        private string _min;
        private string _sec;
        private string _filler7;
        private string _message;
        private string _cPCode;
        private string _clientID;
        private string _filler8;

        public int TMCode
        {
            get { return _tMCode; }
            set { _tMCode = value; }
        }

        public int InstCode
        {
            get { return _instCode; }
            set { _instCode = value; }
        }

        public int Filler0
        {
            get { return _filler0; }
            set { _filler0 = value; }
        }

        public int Percentage
        {
            get { return _percentage; }
            set { _percentage = value; }
        }

        public long TotalCollateral
        {
            get { return _totalCollateral; }
            set { _totalCollateral = value; }
        }

        public long UtilizedCollateral
        {
            get { return _utilizedCollateral; }
            set { _utilizedCollateral = value; }
        }

        public long UnutilizedCollateral
        {
            get { return _unutilizedCollateral; }
            set { _unutilizedCollateral = value; }
        }

        public long Filler
        {
            get { return _filler; }
            set { _filler = value; }
        }

        public short Filler1
        {
            get { return _filler1; }
            set { _filler1 = value; }
        }

        public short Capitalstatus
        {
            get { return _capitalstatus; }
            set { _capitalstatus = value; }
        }

        public short CapitalStatusNew
        {
            get { return _capitalStatusNew; }
            set { _capitalStatusNew = value; }
        }

        public short ClientType
        {
            get { return _clientType; }
            set { _clientType = value; }
        }

        public short Filler3
        {
            get { return _filler3; }
            set { _filler3 = value; }
        }

        public short Filler4
        {
            get { return _filler4; }
            set { _filler4 = value; }
        }

        public short Filler5
        {
            get { return _filler5; }
            set { _filler5 = value; }
        }

        public short Filler6
        {
            get { return _filler6; }
            set { _filler6 = value; }
        }

        public string SegmentType
        {
            get { return _segmentType; }
            set { _segmentType = value; }
        }

        public string RRMStatus
        {
            get { return _rRMStatus; }
            set { _rRMStatus = value; }
        }

        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public string Flag
        {
            get { return _flag; }
            set { _flag = value; }
        }

        public string ProductType
        {
            get { return _productType; }
            set { _productType = value; }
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

        public string Min
        {
            get { return _min; }
            set { _min = value; }
        }

        public string Sec
        {
            get { return _sec; }
            set { _sec = value; }
        }

        public string Filler7
        {
            get { return _filler7; }
            set { _filler7 = value; }
        }

        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }

        public string CPCode
        {
            get { return _cPCode; }
            set { _cPCode = value; }
        }

        public string ClientID
        {
            get { return _clientID; }
            set { _clientID = value; }
        }

        public string Filler8
        {
            get { return _filler8; }
            set { _filler8 = value; }
        }
    }

    /// <summary>
    /// Broker suspension notice with no base class. Its time is split across the Day, Month, Year,
    /// Hour, Minute and Second strings, each null until set, and Reason is stored as given.
    /// </summary>
    public class EBrokerSuspension
    {
        private string _day;
        /// <summary>
        /// An int declared between the Day and Month strings. It is independent of the date parts
        /// and holds zero unless assigned.
        /// </summary>
        private int _Filler;
        private string _month;
        private string _year;
        private string _hour;
        private string _minute;
        private string _second;
        private string _reason;
        private string _fillerA;

        public string Day
        {
            get { return _day; }
            set { _day = value; }
        }

        public int Filler
        {
            get { return _Filler; }
            set { _Filler = value; }
        }

        public string Month
        {
            get { return _month; }
            set { _month = value; }
        }

        public string Year
        {
            get { return _year; }
            set { _year = value; }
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

        public string Reason
        {
            get { return _reason; }
            set { _reason = value; }
        }

        public string FillerA
        {
            get { return _fillerA; }
            set { _fillerA = value; }
        }
    }

    /// <summary>
    /// Reactivation notice with no base class. Filler1, TraderId and Filler2 are Int64 and Message
    /// is a string, all stored as assigned.
    /// </summary>
    public class EBrokerReactivation
    {
        private Int64 _filler1;
        private string _message;
        /// <summary>
        /// Int64 here, so trader identifiers above the int limit of 2,147,483,647 still fit.
        /// </summary>
        private Int64 _traderId;
        private Int64 _filler2;

        public long Filler1
        {
            get { return _filler1; }
            set { _filler1 = value; }
        }

        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }

        public long TraderId
        {
            get { return _traderId; }
            set { _traderId = value; }
        }

        public long Filler2
        {
            get { return _filler2; }
            set { _filler2 = value; }
        }
    }



    /// <summary>
    /// Derives from EorderBaseReply, so that base's members come with each instance. NoOfRecs is a
    /// short stored apart from the list, so a caller must keep it and the list's Count in step by
    /// hand.
    /// </summary>
    public class EMemLevelPosUMS : EorderBaseReply
    {
        private short _noOfRecs;
        private short _reservedField;
        /// <summary>
        /// Null until assigned. Items are Object and the property name matches
        /// EMemLevelPosDetailUMSGrp, so readers cast each element.
        /// </summary>
        private System.Collections.Generic.List<Object> _lstMemLevelPosDetailUMSGrp;

        public short NoOfRecs
        {
            get { return _noOfRecs; }
            set { _noOfRecs = value; }
        }

        public short ReservedField
        {
            get { return _reservedField; }
            set { _reservedField = value; }
        }

        public System.Collections.Generic.List<Object> lstMemLevelPosDetailUMSGrp
        {
            get { return _lstMemLevelPosDetailUMSGrp; }
            set { _lstMemLevelPosDetailUMSGrp = value; }
        }
    }

    public class EMemLevelPosDetailUMSGrp
    {
        private int _scripCode;
        /// <summary>
        /// ScripCode, AlertType, Percentage and SegType are ints here. ECapitalInfoUMS holds its
        /// alert type as a short and ECapitalInfoUMSDet holds its segment type as a string, so
        /// values moved between these classes need converting.
        /// </summary>
        private int _alertType;
        private int _percentage;
        private int _filler1;
        private int _filler2;
        private int _reservedField;
        private int _segType;
        private int _filler3;
        /// <summary>
        /// ProdType is a short, while ECapitalInfoUMSDet keeps its product type as a string, so the
        /// two cannot be copied across without conversion.
        /// </summary>
        private short _prodType;
        private short _filler4;
        private short _filler5;
        private short _clientType;
        /// <summary>
        /// Filler7, Filler8, Filler9 and Filler11 are Int64 while the other fillers are int, short
        /// or string, so each keeps its own declared width.
        /// </summary>
        private Int64 _filler7;
        private Int64 _filler8;
        private Int64 _filler9;
        /// <summary>
        /// A string, although it sits among numeric fields; callers must use the lower-case
        /// property name chMemberId.
        /// </summary>
        private string _chMemberId;
        private short _filler10;
        private Int64 _filler11;
        /// <summary>
        /// The time is again split into Year, Month, Day, Hour, Minute and Second strings, each
        /// null when unassigned, so any consumer that needs a date must build and parse it.
        /// </summary>
        private string _year;
        private string _month;
        private string _day;
        private string _hour;
        private string _minute;
        private string _second;
        private string _filler12;
        private string _filler13;
        private string _filler14;
        /// <summary>
        /// Message, Cpcode and ClientId are strings held as assigned; nothing trims them or limits
        /// their length.
        /// </summary>
        private string _message;
        private string _cpcode;
        private string _filler15;
        private string _clientId;

        public int ScripCode
        {
            get { return _scripCode; }
            set { _scripCode = value; }
        }

        public int AlertType
        {
            get { return _alertType; }
            set { _alertType = value; }
        }

        public int Percentage
        {
            get { return _percentage; }
            set { _percentage = value; }
        }

        public int Filler1
        {
            get { return _filler1; }
            set { _filler1 = value; }
        }

        public int Filler2
        {
            get { return _filler2; }
            set { _filler2 = value; }
        }

        public int ReservedField
        {
            get { return _reservedField; }
            set { _reservedField = value; }
        }

        public int SegType
        {
            get { return _segType; }
            set { _segType = value; }
        }

        public int Filler3
        {
            get { return _filler3; }
            set { _filler3 = value; }
        }

        public short ProdType
        {
            get { return _prodType; }
            set { _prodType = value; }
        }

        public short Filler4
        {
            get { return _filler4; }
            set { _filler4 = value; }
        }

        public short Filler5
        {
            get { return _filler5; }
            set { _filler5 = value; }
        }

        public short ClientType
        {
            get { return _clientType; }
            set { _clientType = value; }
        }

        public long Filler7
        {
            get { return _filler7; }
            set { _filler7 = value; }
        }

        public long Filler8
        {
            get { return _filler8; }
            set { _filler8 = value; }
        }

        public long Filler9
        {
            get { return _filler9; }
            set { _filler9 = value; }
        }

        public string chMemberId
        {
            get { return _chMemberId; }
            set { _chMemberId = value; }
        }

        public short Filler10
        {
            get { return _filler10; }
            set { _filler10 = value; }
        }

        public long Filler11
        {
            get { return _filler11; }
            set { _filler11 = value; }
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

        public string Filler12
        {
            get { return _filler12; }
            set { _filler12 = value; }
        }

        public string Filler13
        {
            get { return _filler13; }
            set { _filler13 = value; }
        }

        public string Filler14
        {
            get { return _filler14; }
            set { _filler14 = value; }
        }

        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }

        public string Cpcode
        {
            get { return _cpcode; }
            set { _cpcode = value; }
        }

        public string Filler15
        {
            get { return _filler15; }
            set { _filler15 = value; }
        }

        public string ClientId
        {
            get { return _clientId; }
            set { _clientId = value; }
        }
        
    }
}
