/*
 * Plain record classes whose public fields are read and written directly, with no methods, checks
 * or links between them. ScripDataInfo and ScripMasterAll repeat several fields by name
 * (ScripCode, ScripId, ScripName, segmentNo, Precision, GroupName, PartitionId, MarketSegmentID),
 * but nothing keeps their values in step.
 */
using System;

namespace CommonFrontEnd.SharedMemories
{
    public class ScripDataInfo
    {
        public long ScripCode;
        /// <summary>
        /// long here, while ZALVITRO_FIFTYTWOWEEK_INFO_CFE holds 52-week figures as decimal. Moving
        /// a decimal into these fields needs an explicit cast, and that cast drops any fraction.
        /// </summary>
        public long High52Week;
        /// <summary>
        /// Same long type as High52Week, so a decimal 52-week low also loses its fraction when cast
        /// into it; for example, 99.75 becomes 99.
        /// </summary>
        public long Low52Week;
        public int segmentNo;
        public int Precision;
        public string GroupName;
        public string ScripId;
        public string ScripName;
        public string PartitionId;
        public string MarketSegmentID;
    }

    public class ZALVITRO_FIFTYTWOWEEK_INFO_CFE
    {
        public long ScripCode;
        public decimal FiftyTwoWeekHigh;
        public decimal FiftyTwoWeekLow;

        public DateTime FiftyTwoWeekHighDate;
        public DateTime FiftyTwoWeekLowDate;
    }

    public class ScripMasterAll
    {
        public long ScripCode;
        public string ScripId;
        public string ScripName;
        public int segmentNo;
        public int Precision;
        public int statergyID;
        public int MarketLot;
        public long QuantityMultiplier;
        public double TradableLotValue;
        public double TickSize;
        public string GroupName;
        public string PartitionId;
        public string MarketSegmentID;
        public string ExpiryDate;
        public char InstrumentType;

        public int SettlementType;
    }

    public class MktMoverBase
    {
        public long ScripCode;
        public string ScripId;
        /// <summary>
        /// Prices are int while PerChange is double; dividing two int prices gives an int, so the
        /// fraction is lost unless one side is converted first.
        /// </summary>
        public int PrevClosePrice;
        public int LastTradeRate;
        public int IndicativeEqPrice;
        public double PerChange;
        public long TradedVolume;
        public long TradedValue;
        public string Unit;
        public string ScripGroup;
    }

    public class CommonDictMap
    {
        public string ISINCode_str;
        public long ScripCode_1;
        public string ScripId_str;
        public string Exchange_str;
    }
}
