namespace BroadcastReceiver
{
    /// <summary>
    /// One best cut-off rate of an auction's market picture broadcast.
    /// </summary>
    public class AMPBESTCUT_OFF_RATES
    {
        public int CutOffRate_l;
        public long OfferQty_l;
    }
}
