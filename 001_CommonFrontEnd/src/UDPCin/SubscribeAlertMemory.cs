using System.Collections.Concurrent;

namespace CommonFrontEnd.UDPCin.Request.Signon
{
    /// <summary>
    /// The alert settings the broadcast checks each trade and rate against, set by the alert
    /// settings window: on/off flags by name, value/quantity limits by group and by market-watch
    /// scrip, high/low settings by group and own price limits by scrip.
    /// </summary>
    public static class SubscribeAlertMemory
    {
        public static ConcurrentDictionary<string, bool> objAlertCatcherSet = new ConcurrentDictionary<string, bool>();
        public static ConcurrentDictionary<string, ValueQtyDataClass> objValueQtyGroup = new ConcurrentDictionary<string, ValueQtyDataClass>();
        public static ConcurrentDictionary<long, ValueQtyDataClass> objValueQtyMktWatch = new ConcurrentDictionary<long, ValueQtyDataClass>();
        public static ConcurrentDictionary<string, HighLowDataClass> objHighLowGroup = new ConcurrentDictionary<string, HighLowDataClass>();
        public static ConcurrentDictionary<long, CustomScripDataClass> objCustomScrip = new ConcurrentDictionary<long, CustomScripDataClass>();
    }

    /// <summary>
    /// Value (rupees) and quantity limits of a trade; BothCheck asks for both to be crossed.
    /// </summary>
    public class ValueQtyDataClass
    {
        public long Value;
        public long Quantity;
        public bool BothCheck;
    }

    /// <summary>
    /// Which high/low alerts a group wants.
    /// </summary>
    public class HighLowDataClass
    {
        public bool HighLow;
        public bool HighLowPerChg;
        public decimal HighLowPerChgValue;
        public bool HighLow52Wk;
        public bool UpperLower;
    }

    /// <summary>
    /// Own limits of one scrip: prices (paise) when PriceSelected, else percentage changes.
    /// </summary>
    public class CustomScripDataClass
    {
        public double LowerPercentage;
        public double UpperPercentage;
        public long LowerPrice;
        public long UpperPrice;
        public bool PriceSelected;
    }
}
