/*
 * Holds records as plain property bags: debt instrument details, price and circuit values, index
 * names, settlement rows, corporate actions, and grid column, chat and report list settings. No
 * method here computes or validates anything: every setter stores its value as given and every
 * getter returns it, and the types share no state and need no call order. TouchlineWindow,
 * CustomReportWindow, its nested MappedReportWindow and ReportList implement
 * INotifyPropertyChanged themselves. ChatWindowModel instead calls a NotifyPropertyChanged it
 * inherits. Setters that notify store the new value first and then pass their own property name,
 * so a bound view re-reads the new value.
 */
using System;
using System.Timers;
using CommonFrontEnd.ViewModel;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media.Animation;
using CommonFrontEnd.SharedMemories;
using System.Windows.Threading;
using CommonFrontEnd.Controls;

namespace CommonFrontEnd.SharedMemories
{
    #region Scrip Master Debt Information
    /// <summary>
    /// Flat record of debt instrument attributes. Every backing field starts at string.Empty or
    /// zero, so reading a member that was never set yields "" or 0 rather than null. A caller can
    /// still store null through any string setter, because no setter checks its input.
    /// </summary>
    public class ScripMasterDebtInfo
    {
        #region variable declarations
        /// <summary>
        /// Stored as int, unlike the long and Int64 codes in ScripMasterSpnIndices,
        /// ScripMasterNSEIndices and CorporateAction. Values copied from those types need an
        /// explicit cast, and anything above 2147483647 cannot be held here.
        /// </summary>
        int _scripCodeDebt = 0;
        string _isinNumber = string.Empty;
        string _typeOfOwnership = string.Empty;
        string _natureOfBusiness = string.Empty;
        /// <summary>
        /// The three amounts are whole longs and the record keeps no decimal position of its own,
        /// so any scaling of these values has to be agreed outside this type.
        /// </summary>
        long _issuePrice = 0;
        long _faceValue = 0;
        long _redemptionValue = 0;
        /// <summary>
        /// Dates in this class are kept as text with no parsing or format check. An empty string is
        /// the unset state, and comparing two dates compares characters unless the caller converts
        /// them first.
        /// </summary>
        string _redemptionRecordDate = string.Empty;
        string _redemptionExDate = string.Empty;
        /// <summary>
        /// The DDMMYYYY suffix is not enforced, because the setter accepts any text. Ordering such
        /// strings by character sorts by day first: "02012020" comes before "15121999".
        /// </summary>
        string _allotmentDateDDMMYYYY = string.Empty;
        string _maturityConversionDateDDMMYYYY = string.Empty;
        /// <summary>
        /// Unsigned, so zero is the smallest value. A negative long cast into it in an unchecked
        /// context wraps, so (ulong)(-1) becomes 18446744073709551615.
        /// </summary>
        ulong _issueSize = 0;
        string _creditAgencyandRating1 = string.Empty;
        string _creditAgencyandRating2 = string.Empty;
        string _creditAgencyandRating3 = string.Empty;
        string _typeofCoupon = string.Empty;
        /// <summary>
        /// Coupon rate, accrued interest and the flag fields are text, so any arithmetic on them
        /// needs the caller to parse them first. The unset value "" makes a numeric Parse throw
        /// FormatException.
        /// </summary>
        string _couponRateInPerc = string.Empty;
        string _couponType = string.Empty;
        string _couponFrequency = string.Empty;
        string _dayCountConvention = string.Empty;
        string _lastIntPaymentDate = string.Empty;
        string _nextIntPaymentDate = string.Empty;
        string _nextIntPaymentRec = string.Empty;
        string _nextIntPaymentEx = string.Empty;
        string _stepUpStepDown = string.Empty;
        /// <summary>
        /// Each put and call option carries three separate strings, and setting one does not update
        /// the others.
        /// </summary>
        string _putOptionFlagandDate = string.Empty;
        string _putOptionFlagRecordDate = string.Empty;
        string _putOptionFlagExDate = string.Empty;
        string _callOptionFlagandDate = string.Empty;
        string _callOptionFlagRecordDate = string.Empty;
        string _callOptionFlagExDate = string.Empty;
        string _exchangeListed = string.Empty;
        string _seniority = string.Empty;
        string _redemption = string.Empty;
        string _modeofIssue = string.Empty;
        string _securityStatus = string.Empty;
        string _whetherTaxFree = string.Empty;
        string _infraCategory = string.Empty;
        string _guaranteed = string.Empty;
        string _convertibility = string.Empty;
        string _convertibilityRecordDate = string.Empty;
        string _convertibilityExDate = string.Empty;
        string _registrar = string.Empty;
        string _debentureTrustee = string.Empty;
        string _complianceCompanySecretary = string.Empty;
        string _arranger = string.Empty;
        string _remarks = string.Empty;
        string _accruedInterest = string.Empty;
        string _tradeDate = string.Empty;
        string _settelementDate = string.Empty;

        #endregion

        #region Properties
        /// <summary>
        /// The properties below are bare get/set pairs over the fields above and raise no change
        /// notification, so a view bound to this type does not see later updates.
        /// </summary>
        public int ScripCodeDebt
        {
            set { _scripCodeDebt = value; }
            get { return _scripCodeDebt; }
        }
        public string ISINNumber
        {
            set { _isinNumber = value; }
            get { return _isinNumber; }
        }
        public string TypeOfOwnership
        {
            set { _typeOfOwnership = value; }
            get { return _typeOfOwnership; }
        }
        public string NatureOfBusiness
        {
            set { _natureOfBusiness = value; }
            get { return _natureOfBusiness; }
        }
        public long IssuePrice
        {
            set { _issuePrice = value; }
            get { return _issuePrice; }
        }
        public long FaceValue
        {
            set { _faceValue = value; }
            get { return _faceValue; }
        }
        public long RedemptionValue
        {
            set { _redemptionValue = value; }
            get { return _redemptionValue; }
        }
        public string RedemptionRecordDate
        {
            set { _redemptionRecordDate = value; }
            get { return _redemptionRecordDate; }
        }
        public string RedemptionExDate
        {
            set { _redemptionExDate = value; }
            get { return _redemptionExDate; }
        }
        public string AllotmentDateDDMMYYYY
        {
            set { _allotmentDateDDMMYYYY = value; }
            get { return _allotmentDateDDMMYYYY; }
        }
        public string MaturityConversionDateDDMMYYYY
        {
            set { _maturityConversionDateDDMMYYYY = value; }
            get { return _maturityConversionDateDDMMYYYY; }
        }
        public ulong IssueSize
        {
            set { _issueSize = value; }
            get { return _issueSize; }
        }
        public string CreditAgencyandRating1
        {
            set { _creditAgencyandRating1 = value; }
            get { return _creditAgencyandRating1; }
        }
        public string CreditAgencyandRating2
        {
            set { _creditAgencyandRating2 = value; }
            get { return _creditAgencyandRating2; }
        }
        public string CreditAgencyandRating3
        {
            set { _creditAgencyandRating3 = value; }
            get { return _creditAgencyandRating3; }
        }
        public string TypeofCoupon
        {
            set { _typeofCoupon = value; }
            get { return _typeofCoupon; }
        }
        public string CouponRateINPerc
        {
            set { _couponRateInPerc = value; }
            get { return _couponRateInPerc; }
        }
        public string CouponType
        {
            set { _couponType = value; }
            get { return _couponType; }
        }
        public string CouponFrequency
        {
            set { _couponFrequency = value; }
            get { return _couponFrequency; }
        }
        public string DayCountConvention
        {
            set { _dayCountConvention = value; }
            get { return _dayCountConvention; }
        }
        public string LastIntPaymentDate
        {
            set { _lastIntPaymentDate = value; }
            get { return _lastIntPaymentDate; }
        }
        public string NextIntPaymentDate
        {
            set { _nextIntPaymentDate = value; }
            get { return _nextIntPaymentDate; }
        }
        public string NextIntPaymentRec
        {
            set { _nextIntPaymentRec = value; }
            get { return _nextIntPaymentRec; }
        }
        public string NextIntPaymentEx
        {
            set { _nextIntPaymentEx = value; }
            get { return _nextIntPaymentEx; }
        }
        public string StepUpStepDown
        {
            set { _stepUpStepDown = value; }
            get { return _stepUpStepDown; }
        }
        public string PutOptionFlagandDate
        {
            set { _putOptionFlagandDate = value; }
            get { return _putOptionFlagandDate; }
        }
        public string PutOptionFlagRecordDate
        {
            set { _putOptionFlagRecordDate = value; }
            get { return _putOptionFlagRecordDate; }
        }
        public string PutOptionFlagExDate
        {
            set { _putOptionFlagExDate = value; }
            get { return _putOptionFlagExDate; }
        }
        public string CallOptionFlagandDate
        {
            set { _callOptionFlagandDate = value; }
            get { return _callOptionFlagandDate; }
        }
        public string CallOptionFlagRecordDate
        {
            set { _callOptionFlagRecordDate = value; }
            get { return _callOptionFlagRecordDate; }
        }
        public string CallOptionFlagExDate
        {
            set { _callOptionFlagExDate = value; }
            get { return _callOptionFlagExDate; }
        }
        public string ExchangeListed
        {
            set { _exchangeListed = value; }
            get { return _exchangeListed; }
        }
        public string Seniority
        {
            set { _seniority = value; }
            get { return _seniority; }
        }
        public string Redemption
        {
            set { _redemption = value; }
            get { return _redemption; }
        }
        public string ModeofIssue
        {
            set { _modeofIssue = value; }
            get { return _modeofIssue; }
        }
        public string SecurityStatus
        {
            set { _securityStatus = value; }
            get { return _securityStatus; }
        }
        public string WhetherTaxFree
        {
            set { _whetherTaxFree = value; }
            get { return _whetherTaxFree; }
        }
        public string InfraCategory
        {
            set { _infraCategory = value; }
            get { return _infraCategory; }
        }
        public string Guaranteed
        {
            set { _guaranteed = value; }
            get { return _guaranteed; }
        }
        public string Convertibility
        {
            set { _convertibility = value; }
            get { return _convertibility; }
        }
        public string ConvertibilityRecordDate
        {
            set { _convertibilityRecordDate = value; }
            get { return _convertibilityRecordDate; }
        }
        public string ConvertibilityExDate
        {
            set { _convertibilityExDate = value; }
            get { return _convertibilityExDate; }
        }
        public string Registrar
        {
            set { _registrar = value; }
            get { return _registrar; }
        }
        public string DebentureTrustee
        {
            set { _debentureTrustee = value; }
            get { return _debentureTrustee; }
        }
        public string ComplianceCompanySecretary
        {
            set { _complianceCompanySecretary = value; }
            get { return _complianceCompanySecretary; }
        }
        public string Arranger
        {
            set { _arranger = value; }
            get { return _arranger; }
        }
        public string Remarks
        {
            set { _remarks = value; }
            get { return _remarks; }
        }
        public string AccruedInterest
        {
            set { _accruedInterest = value; }
            get { return _accruedInterest; }
        }
        public string TradeDate
        {
            set { _tradeDate = value; }
            get { return _tradeDate; }
        }
        /// <summary>
        /// The property keeps its field's spelling. Any reference by name, including a binding path
        /// string, must use this exact spelling, so renaming it means updating every such
        /// reference.
        /// </summary>
        public string SettelementDate
        {
            set { _settelementDate = value; }
            get { return _settelementDate; }
        }
        #endregion

    }
    #endregion

#region DP
    /// <summary>
    /// Record of price, circuit and 52-week values for one security code. Numeric fields start at
    /// zero, the date fields at string.Empty and CircuitRelaxFlag at a space, so an unset flag
    /// reads ' ' rather than '\0'. Nothing here applies DecimalLocator to the prices: every price
    /// getter returns exactly what was stored.
    /// </summary>
    public class DP
    {
        int _securityCode = 0;
        char _circuitRelaxFlag = ' ';
        /// <summary>
        /// Previous close and the two circuit prices are long, while the circuit values and 52-week
        /// prices are int. Comparing across them promotes the int side to long. Moving a long into
        /// an int field needs an explicit cast, and unchecked 2147483648 becomes -2147483648.
        /// </summary>
        long _previousClosePrice = 0;
        int _lowerCircuit = 0;
        int _upperCircuit = 0;
        long _lowerCircuitPrice = 0;
        long _upperCircuitPrice = 0;
        /// <summary>
        /// Field names may put digits after the underscore, so these keep the 52. Their properties
        /// cannot begin with a digit, so WeeksHighprice and WeeksLowprice drop it.
        /// </summary>
        int _52weeksHighprice = 0;
        int _52weeksLowprice = 0;
        String _Dateof52weeksHighprice = string.Empty;
        String _dateof52weeksLowprice = string.Empty;
        String _lastTradeDate = string.Empty;
        int _decimalLocator = 0;
        /// <summary>
        /// The three filler values are stored and returned like any other field, and nothing in
        /// this class reads them.
        /// </summary>
        int _filler2 = 0;
        int _filler3 = 0;
        int _filler4 = 0;

      

        public int SecurityCode
        {
            set { _securityCode = value; }
            get { return _securityCode; }
        }
        public char CircuitRelaxFlag
        {
            set { _circuitRelaxFlag = value; }
            get { return _circuitRelaxFlag; }
        }
        public long PreviousClosePrice
        {
            set { _previousClosePrice = value; }
            get { return _previousClosePrice; }
        }
        public int LowerCircuit
        {
            set { _lowerCircuit = value; }
            get { return _lowerCircuit; }
        }
        public int UpperCircuit
        {
            set { _upperCircuit = value; }
            get { return _upperCircuit; }
        }
        public long LowerCircuitPrice
        {
            set { _lowerCircuitPrice = value; }
            get { return _lowerCircuitPrice; }
        }
        /// <summary>
        /// Backed by _upperCircuitPrice even though the property is spelled differently, so
        /// references must use UpperCircuitePrice exactly.
        /// </summary>
        public long UpperCircuitePrice
        {
            set { _upperCircuitPrice = value; }
            get { return _upperCircuitPrice; }
        }
        public int WeeksHighprice
        {
            set { _52weeksHighprice = value; }
            get { return _52weeksHighprice; }
        }
        public int WeeksLowprice
        {
            set { _52weeksLowprice = value; }
            get { return _52weeksLowprice; }
        }
        public String Dateof52weeksHighprice
        {
            set { _Dateof52weeksHighprice = value; }
            get { return _Dateof52weeksHighprice; }
        }
        public String Dateof52weeksLowprice
        {
            set { _dateof52weeksLowprice = value; }
            get { return _dateof52weeksLowprice; }
        }
        public String LastTradeDate
        {
            set { _lastTradeDate = value; }
            get { return _lastTradeDate; }
        }
        public int DecimalLocator
        {
            set { _decimalLocator = value; }
            get { return _decimalLocator; }
        }
        public int Filler2
        {
            set { _filler2 = value; }
            get { return _filler2; }
        }
        public int Filler3
        {
            set { _filler3 = value; }
            get { return _filler3; }
        }
        public int Filler4
        {
            set { _filler4 = value; }
            get { return _filler4; }
        }



    
    }
    #endregion

#region SPAN

#region SpanIndices
    /// <summary>
    /// Index code plus two name strings. No field has an initializer, so IndexCode reads 0 and both
    /// names read null until assigned; code that formats or compares the names must allow for null.
    /// </summary>
    public class ScripMasterSpnIndices
	{
        private Int64 _indexCode;
        private string _existingShortName_ca;
        private string _rebrandedLongName_ca;


        public Int64 IndexCode
        {
            set { _indexCode = value; }
            get { return _indexCode; }
        }
        public string ExistingShortName_ca
        {
            set { _existingShortName_ca = value; }
            get { return _existingShortName_ca; }
        }
        public string RebrandedLongName_ca
        {
            set { _rebrandedLongName_ca = value; }
            get { return _rebrandedLongName_ca; }
        }

    }
    #endregion

#region NseIndices
    /// <summary>
    /// Same shape as ScripMasterSpnIndices plus IndicesCurrentValue. Because long and Int64 are the
    /// same type, IndexCode values move between the two classes without conversion. The current
    /// value is a string, null until set, and must be parsed before any arithmetic.
    /// </summary>
    public class ScripMasterNSEIndices
    {
        private long _indexCode;
        private string _existingShortName_ca;
        private string _rebrandedLongName_ca;
        private string _IndicesCurrentValue;


        public long IndexCode
        {
            set { _indexCode = value; }
            get { return _indexCode; }
        }
        public string ExistingShortName_ca
        {
            set { _existingShortName_ca = value; }
            get { return _existingShortName_ca; }
        }
        public string RebrandedLongName_ca
        {
            set { _rebrandedLongName_ca = value; }
            get { return _rebrandedLongName_ca; }
        }
        public string IndicesCurrentValue
        {
            set { _IndicesCurrentValue = value; }
            get { return _IndicesCurrentValue; }
        }

       
    }
    #endregion

#region SetlMas
    /// <summary>
    /// Settlement row of eleven string slots with no initializers, so every slot reads null until
    /// assigned. The class attaches no format or validation to any of them.
    /// </summary>
    public class SetlMas
    {
        private string _field1;
        private string _fy;
        private string _field2;
        private string _field3;
        private string _field4;
        private string _field5;
        private string _field6;
        private string _field7;
        private string _field8;
        private string _field9;
        private string _field11;

        public string Field1
        {
            set { _field1 = value; }
            get { return _field1; }
        }

        public string Fy
        {
            set { _fy = value; }
            get { return _fy; }
        }

        public string Field2
        {
            set { _field2 = value; }
            get { return _field2; }
        }

        public string Field3
        {
            set { _field3 = value; }
            get { return _field3; }
        }

        public string Field4
        {
            set { _field4 = value; }
            get { return _field4; }
        }

        public string Field5
        {
            set { _field5 = value; }
            get { return _field5; }
        }

        public string Field6
        {
            set { _field6 = value; }
            get { return _field6; }
        }


        public string Field7
        {
            set { _field7 = value; }
            get { return _field7; }
        }

        public string Field8
        {
            set { _field8 = value; }
            get { return _field8; }
        }

        public string Field9
        {
            set { _field9 = value; }
            get { return _field9; }
        }

        public string Field11
        {
            set { _field11 = value; }
            get { return _field11; }
        }
    }
    #endregion

#region PrevSetlMas
    /// <summary>
    /// Holds a single string, Field2, which is null until set. It shares that property name with
    /// SetlMas.Field2 but is a separate type with no inheritance, so a SetlMas cannot be passed
    /// where a PrevSetlMas is expected.
    /// </summary>
    public class PrevSetlMas
    {
        private string _field2;

        public string Field2
        {
            set { _field2 = value; }
            get { return _field2; }
        }
    }
    #endregion

#endregion

#region CorporateAction
    /// <summary>
    /// Corporate action record keyed by an Int64 scripCode; every other value is a string that
    /// reads null until assigned. Property names mix initial casing, for example scripCode, ScripID
    /// and ndEndDate. C# is case-sensitive, so every reference, including a binding path string,
    /// must match the casing exactly.
    /// </summary>
    public class CorporateAction
    {
        private Int64 _scripCode; 
        private string _scripID;
        private string _bookClosureFrom;
        private string _bookClosureTo;
        private string _purposeOrEvent;
        /// <summary>
        /// exDate and the ExDateD, ExDateD1, ExDateB and ExDateR fields are independent. Nothing
        /// copies or derives one from another, so each must be set on its own.
        /// </summary>
        private string _exDate;
        private string _scripName;
        private string _bcOrRdFlag;
        private string _applicableFor;
        private string _NDStartSetlNumber;
        private string _NDEndSetlNumber;
        private string _deliverySettlement;
        /// <summary>
        /// Two pairs of ND date fields exist, NdStartDate/ndEndDate and NDSDate/NDEDate, each
        /// backed by separate fields, so writing one pair leaves the other unchanged. The same
        /// holds for bookClosureFrom/bookClosureTo versus BCStartDate/BCEndDate.
        /// </summary>
        private string _NdStartDate;
        private string _ndEndDate;
        private string _NdOrNDAndExFlag;
        private string _ExDateD;
        private string _ExDateD1;
        private string _RecordDate;
        private string _ExDateB;
        private string _ExDateR;
        /// <summary>
        /// Rating1 and Rating are separate values, and neither falls back to the other when empty.
        /// </summary>
        private string _Rating1;
        private string _Rating;
        private string _BCStartDate;
        private string _BCEndDate;
        private string _NDSDate;
        private string _NDEDate;

        public Int64 scripCode
        {
            set { _scripCode = value; }
            get { return _scripCode; }
        }

        public string ScripID
        {
            set { _scripID = value; }
            get { return _scripID; }
        }

        public string bookClosureFrom
        {
            set { _bookClosureFrom = value; }
            get { return _bookClosureFrom; }
        }

        public string bookClosureTo
        {
            set { _bookClosureTo = value; }
            get { return _bookClosureTo; }
        }

        public string purposeOrEvent
        {
            set { _purposeOrEvent = value; }
            get { return _purposeOrEvent; }
        }

        public string exDate
        {
            set { _exDate = value; }
            get { return _exDate; }
        }

        public string scripName
        {
            set { _scripName = value; }
            get { return _scripName; }
        }

        public string bcOrRdFlag
        {
            set { _bcOrRdFlag = value; }
            get { return _bcOrRdFlag; }
        }

        public string applicableFor
        {
            set { _applicableFor = value; }
            get { return _applicableFor; }
        }

        public string NDStartSetlNumber
        {
            set { _NDStartSetlNumber = value; }
            get { return _NDStartSetlNumber; }
        }

        public string NDEndSetlNumber
        {
            set { _NDEndSetlNumber = value; }
            get { return _NDEndSetlNumber; }
        }

        public string deliverySettlement
        {
            set { _deliverySettlement = value; }
            get { return _deliverySettlement; }
        }

        public string NdStartDate
        {
            set { _NdStartDate = value; }
            get { return _NdStartDate; }
        }

        public string ndEndDate
        {
            set { _ndEndDate = value; }
            get { return _ndEndDate; }
        }

        public string NdOrNDAndExFlag
        {
            set { _NdOrNDAndExFlag = value; }
            get { return _NdOrNDAndExFlag; }
        }

        public string ExDateD
        {
            set { _ExDateD = value; }
            get { return _ExDateD; }
        }

        public string ExDateD1
        {
            set { _ExDateD1 = value; }
            get { return _ExDateD1; }
        }

        public string RecordDate
        {
            set { _RecordDate = value; }
            get { return _RecordDate; }
        }


        public string ExDateB
        {
            set { _ExDateB = value; }
            get { return _ExDateB; }
        }

        public string ExDateR
        {
            set { _ExDateR = value; }
            get { return _ExDateR; }
        }

        public string Rating1
        {
            set { _Rating1 = value; }
            get { return _Rating1; }
        }

        public string Rating
        {
            set { _Rating = value; }
            get { return _Rating; }
        }

        public string BCStartDate
        {
            set { _BCStartDate = value; }
            get { return _BCStartDate; }
        }

        public string BCEndDate
        {
            set { _BCEndDate = value; }
            get { return _BCEndDate; }
        }

        public string NDSDate
        {
            set { _NDSDate = value; }
            get { return _NDSDate; }
        }

        public string NDEDate
        {
            set { _NDEDate = value; }
            get { return _NDEDate; }
        }
    }
    #endregion

#region TouchlineWindow
    /// <summary>
    /// One column setting row. Only width, LstColumnIsChecked, IsLstColumnEnabled and FileName
    /// raise PropertyChanged. ScreenName, FieldName, DefaultColumns and FEColumns store silently,
    /// so a bound view keeps their old values until something raises the event for them or for all
    /// properties.
    /// </summary>
    public class TouchlineWindow : System.ComponentModel.INotifyPropertyChanged
    {
        int _width;
        string _ScreenName;
        string _FieldName;
        /// <summary>
        /// DefaultColumns and FEColumns are Int16 and hold -32768 to 32767. Assigning an int needs
        /// an explicit cast, and 40000 cast unchecked becomes -25536.
        /// </summary>
        Int16 _DefaultColumns;
        Int16 _FEColumns;
        bool _LstColumnIsChecked;
        bool _IsLstColumnEnabled;
        string _FileName;

        public int width
        {
            get { return _width; }
            // The field is written before the event is raised, so handlers that read width see the
            // new value; swapping the two statements would hand them the old one. The event fires
            // even when the value did not change.
            set { _width = value; NotifyPropertyChanged("width"); }
        }

        public string ScreenName
        {
            get { return _ScreenName; }
            set { _ScreenName = value; }
        }

        public string FieldName
        {
            get { return _FieldName; }
            set { _FieldName = value; }
        }

        public Int16 DefaultColumns
        {
            get { return _DefaultColumns; }
            set { _DefaultColumns = value; }
        }

        public Int16 FEColumns
        {
            get { return _FEColumns; }
            set { _FEColumns = value; }
        }

        public bool LstColumnIsChecked
        {
            get { return _LstColumnIsChecked; }
            set { _LstColumnIsChecked = value; NotifyPropertyChanged("LstColumnIsChecked"); }
        }

        public bool IsLstColumnEnabled
        {
            get { return _IsLstColumnEnabled; }
            set { _IsLstColumnEnabled = value; NotifyPropertyChanged("IsLstColumnEnabled"); }
        }

        public string FileName
        {
            get { return _FileName; }
            set { _FileName = value; NotifyPropertyChanged("FileName"); }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Public, so callers can raise the event for any name, including properties whose setters
        /// do not notify. The default empty name is the standard INotifyPropertyChanged signal that
        /// all properties changed. Handlers run synchronously on the calling thread before this
        /// returns, and with no subscribers the null check makes the call do nothing.
        /// </summary>
        public void NotifyPropertyChanged(string propertyName = "")
        {
           
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

    }
    #endregion

#region ChatWindow
    /// <summary>
    /// One chat entry held as four strings. Unlike the other notifying types here, it declares no
    /// event of its own and calls the NotifyPropertyChanged it inherits from BaseViewModel. Each
    /// setter stores first and then passes its own property name, so renaming a property means
    /// changing that string too.
    /// </summary>
    public class ChatWindowModel : BaseViewModel
    {
        string _chatSourceTarget;
        string _Text;        
        string _ChatFlag;
        string _Time;

        public string ChatSourceTarget
        {
            get { return _chatSourceTarget; }
            set { _chatSourceTarget = value; NotifyPropertyChanged("ChatSourceTarget"); }
        }
        public string Text
        {
            get { return _Text; }
            set { _Text = value;NotifyPropertyChanged("Text"); }
        }
        public string ChatFlag
        {
            get { return _ChatFlag; }
            set { _ChatFlag = value; NotifyPropertyChanged("ChatFlag"); }
        }
        public string Time
        {
            get { return _Time; }
            set { _Time = value; NotifyPropertyChanged("Time"); }
        }


    }
#endregion

#region CustomReportWindow
    /// <summary>
    /// Column description for a custom report, made of four strings that all notify on set. This
    /// event and NotifyPropertyChanged belong to the outer instance only. The nested
    /// MappedReportWindow keeps its own pair, so a subscription to one never delivers changes from
    /// the other.
    /// </summary>
    public class CustomReportWindow : System.ComponentModel.INotifyPropertyChanged
    {
        string _ColumnName;
        string _ScreenFlag;
        string _Binding;        
        string _Identifier;

        /// <summary>
        /// Each setter passes its own name as a literal, which must match the property name
        /// exactly. Otherwise listeners waiting for that name are not told of the change.
        /// </summary>
        public string ColumnName
        {
            get { return _ColumnName; }
            set { _ColumnName = value; NotifyPropertyChanged("ColumnName"); }
        }
        public string ScreenFlag
        {
            get { return _ScreenFlag; }
            set { _ScreenFlag = value; NotifyPropertyChanged("ScreenFlag"); }
        }
        public string Binding
        {
            get { return _Binding; }
            set { _Binding = value; NotifyPropertyChanged("Binding"); }
        }
        public string Identifier
        {
            get { return _Identifier; }
            set { _Identifier = value; NotifyPropertyChanged("Identifier"); }
        }

        #region Mapped Report Class

        /// <summary>
        /// Nested public type, named from outside as CustomReportWindow.MappedReportWindow. It
        /// holds no reference to an outer instance, so a mapped row carries no link to any report
        /// column object.
        /// </summary>
        public class MappedReportWindow : System.ComponentModel.INotifyPropertyChanged
        {
            string _ScreenFlag;
            string _MappedColumn;
            string _Binding;
            string _Identifier;

            public string ScreenFlag
            {
                get { return _ScreenFlag; }
                set { _ScreenFlag = value; NotifyPropertyChanged("ScreenFlag"); }
            }

            public string MappedColumn
            {
                get { return _MappedColumn; }
                set { _MappedColumn = value; NotifyPropertyChanged("MappedColumn"); }
            }
            public string Binding
            {
                get { return _Binding; }
                set { _Binding = value; NotifyPropertyChanged("Binding"); }
            }
            public string Identifier
            {
                get { return _Identifier; }
                set { _Identifier = value; NotifyPropertyChanged("Identifier"); }
            }

            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
            public void NotifyPropertyChanged(string propertyName = "")
            {

                if (PropertyChanged != null)
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }

        }
        #endregion

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        public void NotifyPropertyChanged(string propertyName = "")
        {
            
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

    }

#endregion

#region ReportList
    /// <summary>
    /// Report list entry whose nine properties all raise PropertyChanged on every set, even when
    /// the new value equals the old one. DealerId and InstId read 0 and the seven strings read null
    /// until assigned.
    /// </summary>
    public class ReportList : System.ComponentModel.INotifyPropertyChanged
    {
        string _AUDFlag;
        string _ShareFlag;
        string _LastUpdatedTime;
        int _DealerId;
        string _Source;
        string _Fields;
        int _InstId;
        string _ReportName;
        string _DeleteColumn;

        public string AUDFlag
        {
            get { return _AUDFlag; }
            set { _AUDFlag = value; NotifyPropertyChanged("AUDFlag"); }
        }
        public string ShareFlag
        {
            get { return _ShareFlag; }
            set { _ShareFlag = value; NotifyPropertyChanged("ShareFlag"); }
        }
        public string LastUpdatedTime
        {
            get { return _LastUpdatedTime; }
            // LastUpdatedTime is text, so ordering entries by it compares characters rather than
            // times unless the caller parses it.
            set { _LastUpdatedTime = value; NotifyPropertyChanged("LastUpdatedTime"); }
        }

        public int DealerId
        {
            get { return _DealerId; }
            set { _DealerId = value; NotifyPropertyChanged("DealerId"); }
        }

        public string Source
        {
            get { return _Source; }
            set { _Source = value; NotifyPropertyChanged("Source"); }
        }
        public string Fields
        {
            get { return _Fields; }
            set { _Fields = value; NotifyPropertyChanged("Fields"); }
        }

        public int InstId
        {
            get { return _InstId; }
            set { _InstId = value; NotifyPropertyChanged("InstId"); }
        }
        public string ReportName
        {
            get { return _ReportName; }
            set { _ReportName = value; NotifyPropertyChanged("ReportName"); }
        }
        public string DeleteColumn
        {
            get { return _DeleteColumn; }
            set { _DeleteColumn = value; NotifyPropertyChanged("DeleteColumn"); }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        public void NotifyPropertyChanged(string propertyName = "")
        {
            
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
    #endregion

}
