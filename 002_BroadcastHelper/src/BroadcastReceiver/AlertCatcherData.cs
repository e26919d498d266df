namespace BroadcastReceiver
{
    /// <summary>
    /// One alert raised from the broadcast: a trade that crossed a value or quantity setting, or a
    /// rate that crossed a high, low, circuit or own price setting.
    /// </summary>
    public class AlertCatcherData
    {
        public string AlertType;
        public long ScripCode;
        public string Group;
        public string BuySellInd;
        public ulong Value;
        public ulong DiffValue;
        public long Quantity;
        public long DiffQuantity;
        public double LTP;
        public long LTQ;
        public int High;
        public int Low;
        public double TimeBandPerChg;
    }
}
