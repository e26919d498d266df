/*
 * Describes one derivative contract for lookup or display: contract and asset token numbers, the
 * scrip id, instrument and option details, expiry and strike, lot, tick and precision settings,
 * and partition, product and capacity identifiers. For strategies it also holds the two leg
 * tokens, a strategy id and a leg count. Every property stores its value in a private field and
 * then raises PropertyChanged with its own name through the private NotifyPropertyChanged. Several
 * values are held twice, once as text and once as a number or DateTime, and the class never
 * derives one from the other, so callers must keep each pair in step.
 */
using System;
using System.ComponentModel;

namespace CommonFrontEnd.Model
{
    public class ScripHelpZALVITRODerivativeCO : INotifyPropertyChanged
    {
        /// <summary>
        /// BOWID and NTAScripCode are the only long identifiers; the token numbers are int.
        /// </summary>
        private long _BOWID;
        private int _ContractTokenNum;
        private string _ScripID;
        /// <summary>
        /// AssestTokenNum is an int like ContractTokenNum, while OptionCalculatorModel keeps
        /// AssetTokenNumber as a long, so copying from there into here needs an explicit narrowing
        /// cast.
        /// </summary>
        private int _AssestTokenNum;
        private string _InstrumentType;
        private string _AssetCd;
        private string _UnderlyingAsset;
        /// <summary>
        /// ExpiryDate and ExpiryDateTime are separate. An unset ExpiryDateTime holds
        /// DateTime.MinValue, which sorts before every real date.
        /// </summary>
        private string _ExpiryDate;
        private DateTime _ExpiryDateTime;
        /// <summary>
        /// StrikePriceSort is an int, so it holds whole numbers only. Nothing here fills it from
        /// StrikePrice, so the caller must set both.
        /// </summary>
        private string _StrikePrice;
        private int _StrikePriceSort;
        private string _OptionType;
        /// <summary>
        /// Precision is an int with no range check, and nothing in this class applies it when
        /// formatting prices.
        /// </summary>
        private int _Precision;
        private int _PartitionID;
        private int _ProductID;
        private int _CapacityGroupID;
        private int _MinimumLotSize;
        /// <summary>
        /// TickSize and BasePrice are decimal here, unlike the double TickSize in ScripHelpModel,
        /// so exact base-ten steps such as 0.05 are kept without rounding.
        /// </summary>
        private decimal _TickSize;
        private string _InstrumentName;
        private int _QuantityMultiplier;
        private string _UnderlyingMarket;
        private string _ContractType;
        private string _ProductCode;
        private decimal _BasePrice;
        private string _DeleteFlag;
        /// <summary>
        /// ProductIdSort is a double while ProductID is an int, and neither is computed from the
        /// other.
        /// </summary>
        private double _ProductIdSort;
        /// <summary>
        /// The leg token numbers and their Sort twins are four separate ints. Nothing checks that
        /// the number of filled legs matches NoofLegsinStrategy.
        /// </summary>
        private int _ContractTokenNum_Leg1;
        private int _ContractTokenNumLeg1Sort;
        private int _ContractTokenNum_Leg2;
        private int _ContractTokenNumLeg2Sort;
        /// <summary>
        /// NTAScripCode is a long separate from ContractTokenNum, and nothing here links the two.
        /// </summary>
        private long _NTAScripCode;
        private int _StrategyID;
        private int _NoofLegsinStrategy;
        private string _Eligibility;


        public long BOWID
        {
            get
            {
                return _BOWID;
            }
            set
            {
                _BOWID = value;
                NotifyPropertyChanged("BOWID");
            }
        }
        public int ContractTokenNum
        {
            get
            {
                return _ContractTokenNum;
            }
            set
            {
                _ContractTokenNum = value;
                NotifyPropertyChanged("ContractTokenNum");
            }
        }
        /// <summary>
        /// ScripID is spelled with a capital ID here and with Id in the other scrip models, and a
        /// binding path must match this spelling.
        /// </summary>
        public string ScripID
        {
            get
            {
                return _ScripID;
            }
            set
            {
                _ScripID = value;
                NotifyPropertyChanged("ScripID");
            }
        }
        /// <summary>
        /// The setter and notification use the name AssestTokenNum as spelled, so a binding must
        /// use that exact spelling.
        /// </summary>
        public int AssestTokenNum
        {
            get
            {
                return _AssestTokenNum;
            }
            set
            {
                _AssestTokenNum = value;
                NotifyPropertyChanged("AssestTokenNum");
            }
        }
        public string InstrumentType
        {
            get
            {
                return _InstrumentType;
            }
            set
            {
                _InstrumentType = value;
                NotifyPropertyChanged("InstrumentType");
            }
        }
        public string AssetCd
        {
            get
            {
                return _AssetCd;
            }
            set
            {
                _AssetCd = value;
                NotifyPropertyChanged("AssetCd");
            }
        }
        public string UnderlyingAsset
        {
            get
            {
                return _UnderlyingAsset;
            }
            set
            {
                _UnderlyingAsset = value;
                NotifyPropertyChanged("UnderlyingAsset");
            }
        }
        /// <summary>
        /// ExpiryDate is text and is not parsed into ExpiryDateTime when set.
        /// </summary>
        public string ExpiryDate
        {
            get
            {
                return _ExpiryDate;
            }
            set
            {
                _ExpiryDate = value;
                NotifyPropertyChanged("ExpiryDate");
            }
        }
        public DateTime ExpiryDateTime
        {
            get
            {
                return _ExpiryDateTime;
            }
            set
            {
                _ExpiryDateTime = value;
                NotifyPropertyChanged("ExpiryDateTime");
            }
        }
        /// <summary>
        /// Stored as given; the setter does not update StrikePriceSort.
        /// </summary>
        public string StrikePrice
        {
            get
            {
                return _StrikePrice;
            }
            set
            {
                _StrikePrice = value;
                NotifyPropertyChanged("StrikePrice");
            }
        }
        public int StrikePriceSort
        {
            get
            {
                return _StrikePriceSort;
            }
            set
            {
                _StrikePriceSort = value;
                NotifyPropertyChanged("StrikePriceSort");
            }
        }
        /// <summary>
        /// OptionType is free text, and the class does not check its content.
        /// </summary>
        public string OptionType
        {
            get
            {
                return _OptionType;
            }
            set
            {
                _OptionType = value;
                NotifyPropertyChanged("OptionType");
            }
        }
        public int Precision
        {
            get
            {
                return _Precision;
            }
            set
            {
                _Precision = value;
                NotifyPropertyChanged("Precision");
            }
        }
        /// <summary>
        /// PartitionID, ProductID and CapacityGroupID are ints here, whereas ScripHelpModel stores
        /// PartitionId, ProductId and CapacityGroupID as strings.
        /// </summary>
        public int PartitionID
        {
            get
            {
                return _PartitionID;
            }
            set
            {
                _PartitionID = value;
                NotifyPropertyChanged("PartitionID");
            }
        }
        public int ProductID
        {
            get
            {
                return _ProductID;
            }
            set
            {
                _ProductID = value;
                NotifyPropertyChanged("ProductID");
            }
        }
        public int CapacityGroupID
        {
            get
            {
                return _CapacityGroupID;
            }
            set
            {
                _CapacityGroupID = value;
                NotifyPropertyChanged("CapacityGroupID");
            }
        }
        /// <summary>
        /// MinimumLotSize and QuantityMultiplier are ints with no check for zero or negative
        /// values, so a caller dividing or multiplying by them must guard against that.
        /// </summary>
        public int MinimumLotSize
        {
            get
            {
                return _MinimumLotSize;
            }
            set
            {
                _MinimumLotSize = value;
                NotifyPropertyChanged("MinimumLotSize");
            }
        }
        public decimal TickSize
        {
            get
            {
                return _TickSize;
            }
            set
            {
                _TickSize = value;
                NotifyPropertyChanged("TickSize");
            }
        }
        public string InstrumentName
        {
            get
            {
                return _InstrumentName;
            }
            set
            {
                _InstrumentName = value;
                NotifyPropertyChanged("InstrumentName");
            }
        }
        public int QuantityMultiplier
        {
            get
            {
                return _QuantityMultiplier;
            }
            set
            {
                _QuantityMultiplier = value;
                NotifyPropertyChanged("QuantityMultiplier");
            }
        }
        public string UnderlyingMarket
        {
            get
            {
                return _UnderlyingMarket;
            }
            set
            {
                _UnderlyingMarket = value;
                NotifyPropertyChanged("UnderlyingMarket");
            }
        }
        /// <summary>
        /// ContractType, ProductCode and UnderlyingMarket are plain strings, with no check on their
        /// content.
        /// </summary>
        public string ContractType
        {
            get
            {
                return _ContractType;
            }
            set
            {
                _ContractType = value;
                NotifyPropertyChanged("ContractType");
            }
        }
        public string ProductCode
        {
            get
            {
                return _ProductCode;
            }
            set
            {
                _ProductCode = value;
                NotifyPropertyChanged("ProductCode");
            }
        }
        /// <summary>
        /// BasePrice accepts any decimal, and no check ties it to TickSize.
        /// </summary>
        public decimal BasePrice
        {
            get
            {
                return _BasePrice;
            }
            set
            {
                _BasePrice = value;
                NotifyPropertyChanged("BasePrice");
            }
        }
        /// <summary>
        /// DeleteFlag is text; setting it only stores and reports the value and does not remove
        /// anything.
        /// </summary>
        public string DeleteFlag
        {
            get
            {
                return _DeleteFlag;
            }
            set
            {
                _DeleteFlag = value;
                NotifyPropertyChanged("DeleteFlag");
            }
        }
        public double ProductIdSort
        {
            get
            {
                return _ProductIdSort;
            }
            set
            {
                _ProductIdSort = value;
                NotifyPropertyChanged("ProductIdSort");
            }
        }
        /// <summary>
        /// The leg setters follow the same pattern, and setting a leg token does not update its
        /// Sort twin.
        /// </summary>
        public int ContractTokenNum_Leg1
        {
            get
            {
                return _ContractTokenNum_Leg1;
            }
            set
            {
                _ContractTokenNum_Leg1 = value;
                NotifyPropertyChanged("ContractTokenNum_Leg1");
            }
        }
        public int ContractTokenNumLeg1Sort
        {
            get
            {
                return _ContractTokenNumLeg1Sort;
            }
            set
            {
                _ContractTokenNumLeg1Sort = value;
                NotifyPropertyChanged("ContractTokenNumLeg1Sort");
            }
        }
        public int ContractTokenNum_Leg2
        {
            get
            {
                return _ContractTokenNum_Leg2;
            }
            set
            {
                _ContractTokenNum_Leg2 = value;
                NotifyPropertyChanged("ContractTokenNum_Leg2");
            }
        }
        public int ContractTokenNumLeg2Sort
        {
            get
            {
                return _ContractTokenNumLeg2Sort;
            }
            set
            {
                _ContractTokenNumLeg2Sort = value;
                NotifyPropertyChanged("ContractTokenNumLeg2Sort");
            }
        }
        public long NTAScripCode
        {
            get
            {
                return _NTAScripCode;
            }
            set
            {
                _NTAScripCode = value;
                NotifyPropertyChanged("NTAScripCode");
            }
        }
        /// <summary>
        /// StrategyID and NoofLegsinStrategy are ints that stay at 0 until set.
        /// </summary>
        public int StrategyID
        {
            get
            {
                return _StrategyID;
            }
            set
            {
                _StrategyID = value;
                NotifyPropertyChanged("StrategyID");
            }
        }
        public int NoofLegsinStrategy
        {
            get
            {
                return _NoofLegsinStrategy;
            }
            set
            {
                _NoofLegsinStrategy = value;
                NotifyPropertyChanged("NoofLegsinStrategy");
            }
        }
        /// <summary>
        /// Eligibility is stored as text, without parsing.
        /// </summary>
        public string Eligibility
        {
            get
            {
                return _Eligibility;
            }
            set
            {
                _Eligibility = value;
                NotifyPropertyChanged("Eligibility");
            }
        }


        /// <summary>
        /// One event is raised per property assignment, even when the new value equals the old one.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Private and null-checked, so it does nothing until a handler subscribes.
        /// </summary>
        private void NotifyPropertyChanged(String propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
