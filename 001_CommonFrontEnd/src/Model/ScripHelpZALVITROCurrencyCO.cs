/*
 * Holds one instrument record of 31 values as notifying properties, including strategy leg tokens
 * and parallel sort keys. Each setter stores its field and then raises PropertyChanged with its
 * own name. There is no equality check, validation or cross-property update, so paired values such
 * as a display string and its sort key change only when each one is assigned.
 */
using System;
using System.ComponentModel;

namespace CommonFrontEnd.Model
{
    /// <summary>
    /// Internal by default with only the implicit constructor. Until set, numbers are 0, strings
    /// null, Precision '\0' and ExpiryDateTime DateTime.MinValue.
    /// </summary>
    class ScripHelpZALVITROCurrencyCO: INotifyPropertyChanged
    {
        /// <summary>
        /// BOWID is Int32 here but long in the NSE records, so moving a value from those needs a
        /// narrowing cast and a range check.
        /// </summary>
        private Int32 _BOWID;
        private String _ScripID;
        private Int32 _ContractTokenNum;
        private Int32 _AssestTokenNum;
        private String _InstrumentType;
        private String _AssetCD;
        /// <summary>
        /// ExpiryDate as text and ExpiryDateTime as a DateTime are separate fields. The class never
        /// converts one to the other, so a loader must fill both to keep display and date ordering
        /// consistent.
        /// </summary>
        private String _ExpiryDate;
        private DateTime _ExpiryDateTime;
        /// <summary>
        /// StrikePrice text and StrikePriceSort decimal are likewise independent. Sorting on the
        /// text puts "1000" before "250", while sorting on the decimal gives 250 then 1000, so the
        /// decimal must be set whenever the text is.
        /// </summary>
        private String _StrikePrice;
        private String _OptionType;
        private Char _Precision;
        private Int32 _PartitionID;
        private Int32 _ProductID;
        private Int32 _CapacityGroupID;
        private Int32 _MinimumLotSize;
        private Double _TickSize;
        private String _InstrumentName;
        private Int32 _QuantityMultiplier;
        private Int32 _UnderlyingMarket;
        private String _ContractType;
        private Double _BasePrice;
        private String _DeleteFlag;
        private Decimal _StrikePriceSort;
        /// <summary>
        /// Each leg token has a separate int sort field, and no code here copies between them.
        /// ContractTokenNum_Leg1 and ContractTokenNumLeg1Sort can therefore differ unless the
        /// caller assigns both.
        /// </summary>
        private int _ContractTokenNum_Leg1;
        private int _ContractTokenNumLeg1Sort;
        private int _ContractTokenNum_Leg2;
        private int _ContractTokenNumLeg2Sort;
        /// <summary>
        /// NTAScripCode is Int64, wider than the Int32 contract tokens, and matches the Int64
        /// ScripCode of the spread records.
        /// </summary>
        private Int64 _NTAScripCode;
        /// <summary>
        /// StrategyID and NoofLegsinStrategy are plain ints with no range check. A leg count of
        /// zero or one is stored as given, even though two leg token fields exist.
        /// </summary>
        private int _StrategyID;
        private int _NoofLegsinStrategy;
        /// <summary>
        /// Eligibility is a string here but a char in the spread records, so copying across needs a
        /// conversion the class does not provide.
        /// </summary>
        private String _Eligibility;

        public Int32 BOWID
        {
            get { return _BOWID; }
            set { _BOWID = value; NotifyPropertyChanged("BOWID"); }
        }

        public String ScripID
        {
            get { return _ScripID; }
            set { _ScripID = value; NotifyPropertyChanged("ScripID"); }
        }

        public Int32 ContractTokenNum
        {
            get { return _ContractTokenNum; }
            set { _ContractTokenNum = value; NotifyPropertyChanged("ContractTokenNum"); }
        }

        public Int32 AssestTokenNum
        {
            get { return _AssestTokenNum; }
            set { _AssestTokenNum = value; NotifyPropertyChanged("AssestTokenNum"); }
        }

        public String InstrumentType
        {
            get { return _InstrumentType; }
            set { _InstrumentType = value; NotifyPropertyChanged("InstrumentType"); }
        }

        public String AssetCD
        {
            get { return _AssetCD; }
            set { _AssetCD = value; NotifyPropertyChanged("AssetCD"); }
        }

        public String ExpiryDate
        {
            get { return _ExpiryDate; }
            set { _ExpiryDate = value; NotifyPropertyChanged("ExpiryDate"); }
        }

        public DateTime ExpiryDateTime
        {
            get { return _ExpiryDateTime; }
            set { _ExpiryDateTime = value; NotifyPropertyChanged("ExpiryDateTime"); }
        }

        public String StrikePrice
        {
            get { return _StrikePrice; }
            set { _StrikePrice = value; NotifyPropertyChanged("StrikePrice"); }
        }

        public String OptionType
        {
            get { return _OptionType; }
            set { _OptionType = value; NotifyPropertyChanged("OptionType"); }
        }

        public Char Precision
        {
            get { return _Precision; }
            set { _Precision = value; NotifyPropertyChanged("Precision"); }
        }

        public Int32 PartitionID
        {
            get { return _PartitionID; }
            set { _PartitionID = value; NotifyPropertyChanged("PartitionID"); }
        }

        public Int32 ProductID
        {
            get { return _ProductID; }
            set { _ProductID = value; NotifyPropertyChanged("ProductID"); }
        }

        public Int32 CapacityGroupID
        {
            get { return _CapacityGroupID; }
            set { _CapacityGroupID = value; NotifyPropertyChanged("CapacityGroupID"); }
        }

        public Int32 MinimumLotSize
        {
            get { return _MinimumLotSize; }
            set { _MinimumLotSize = value; NotifyPropertyChanged("MinimumLotSize"); }
        }

        public Double TickSize
        {
            get { return _TickSize; }
            set { _TickSize = value; NotifyPropertyChanged("TickSize"); }
        }

        public String InstrumentName
        {
            get { return _InstrumentName; }
            set { _InstrumentName = value; NotifyPropertyChanged("InstrumentName"); }
        }

        public Int32 QuantityMultiplier
        {
            get { return _QuantityMultiplier; }
            set { _QuantityMultiplier = value; NotifyPropertyChanged("QuantityMultiplier"); }
        }

        public Int32 UnderlyingMarket
        {
            get { return _UnderlyingMarket; }
            set { _UnderlyingMarket = value; NotifyPropertyChanged("UnderlyingMarket"); }
        }

        public String ContractType
        {
            get { return _ContractType; }
            set { _ContractType = value; NotifyPropertyChanged("ContractType"); }
        }

        public Double BasePrice
        {
            get { return _BasePrice; }
            set { _BasePrice = value; NotifyPropertyChanged("BasePrice"); }
        }

        public String DeleteFlag
        {
            get { return _DeleteFlag; }
            set { _DeleteFlag = value; NotifyPropertyChanged("DeleteFlag"); }
        }

        public Decimal StrikePriceSort
        {
            get { return _StrikePriceSort; }
            set { _StrikePriceSort = value; NotifyPropertyChanged("StrikePriceSort"); }
        }

        /// <summary>
        /// The property is declared Int32 over an int field; both name System.Int32, so no
        /// conversion happens.
        /// </summary>
        public Int32 ContractTokenNum_Leg1
        {
            get { return _ContractTokenNum_Leg1; }
            set { _ContractTokenNum_Leg1 = value; NotifyPropertyChanged("ContractTokenNum_Leg1"); }
        }

        public int ContractTokenNumLeg1Sort
        {
            get { return _ContractTokenNumLeg1Sort; }
            set { _ContractTokenNumLeg1Sort = value; NotifyPropertyChanged("ContractTokenNumLeg1Sort"); }
        }

        public Int32 ContractTokenNum_Leg2
        {
            get { return _ContractTokenNum_Leg2; }
            set { _ContractTokenNum_Leg2 = value; NotifyPropertyChanged("ContractTokenNum_Leg2"); }
        }

        public int ContractTokenNumLeg2Sort
        {
            get { return _ContractTokenNumLeg2Sort; }
            set { _ContractTokenNumLeg2Sort = value; NotifyPropertyChanged("ContractTokenNumLeg2Sort"); }
        }

        public Int64 NTAScripCode
        {
            get { return _NTAScripCode; }
            set { _NTAScripCode = value; NotifyPropertyChanged("NTAScripCode"); }
        }

        public int StrategyID
        {
            get { return _StrategyID; }
            set { _StrategyID = value; NotifyPropertyChanged("StrategyID"); }
        }

        public int NoofLegsinStrategy
        {
            get { return _NoofLegsinStrategy; }
            set { _NoofLegsinStrategy = value; NotifyPropertyChanged("NoofLegsinStrategy"); }
        }

        public String Eligibility
        {
            get { return _Eligibility; }
            set { _Eligibility = value; NotifyPropertyChanged("Eligibility"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Calling this with the empty-string default would signal that every property changed, but
        /// every setter here passes its own name instead.
        /// </summary>
        private void NotifyPropertyChanged(string propertyName = "")
        {
            // The event is raised only while at least one handler is attached, since the field is
            // null otherwise.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
