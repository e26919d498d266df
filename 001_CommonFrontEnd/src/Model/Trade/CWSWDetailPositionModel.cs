namespace CommonFrontEnd.Model.Trade
{
    /// <summary>
    /// One row of the client-wise and scrip-wise net position details.
    /// </summary>
    public class CWSWDetailPositionModel
    {
        public string ClientID { get; set; }
        public string ClientType { get; set; }
        public long ScripCode { get; set; }
        public string ScripId { get; set; }
        public string ScripName { get; set; }
        public string Segment { get; set; }
        public int BuyQty { get; set; }
        public int SellQty { get; set; }
        public int NetQty { get; set; }
        public double BuyValue { get; set; }
        public double SellValue { get; set; }
        public long NetValue { get; set; }
        public string AvgBuyRateString { get; set; }
        public string AvgSellRateString { get; set; }
        public long BEP { get; set; }
        public string ISINNum { get; set; }
        public string SettlementNo { get; set; }
        public string SettlementType { get; set; }
    }

    /// <summary>
    /// One client's position in a scrip, as the scrip-wise net position details show it.
    /// </summary>
    public class ScripWiseDetailPositionModel : CWSWDetailPositionModel
    {
    }

    /// <summary>
    /// A scrip's net position over all its clients, for fast order entry: the net quantity and
    /// the net value at the scrip's own precision.
    /// </summary>
    public class ScripNetPosition
    {
        public long ScripCode { get; set; }
        public int NetQty { get; set; }
        public double NetValue_d { get; set; }
    }
}
