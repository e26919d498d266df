/*
 * Holds one trade record as plain auto-properties with no logic. It has no base class and no
 * change notification, so a view bound to an instance does not see values changed after it first
 * reads them. Nothing here validates or derives any field.
 */
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.Model.Trade
{
    public class TradeBowModel
    {
        public int TransactionCode { get; set; }

        public string TradeID { get; set; }

        public string Exchange { get; set; }

        public string Market { get; set; }

        public string Token { get; set; }

        public string LogTime { get; set; }

        public string ErrorCode { get; set; }

        public string TradeNumber { get; set; }

        /// <summary>
        /// Counts such as Volume and RemainingVolume are ints, while VolumeFilledToday, TradeNumber
        /// and TotalValue are strings, so a caller must parse those before doing arithmetic with
        /// them.
        /// </summary>
        public int Volume { get; set; }

        /// <summary>
        /// Price and StrikePrice are longs stored exactly as assigned; no scaling or conversion
        /// happens here.
        /// </summary>
        public long Price { get; set; }

        public string OrderNumber { get; set; }

        public int RemainingVolume { get; set; }

        public int DisclosedVolumeRemaining { get; set; }

        public string VolumeFilledToday { get; set; }

        public string TradeTime { get; set; }

        public string AdminUSId { get; set; }

        public string AdminUSBackOfficeId { get; set; }

        public string CreatedBy { get; set; }

        public string CreatedByLoginId { get; set; }

        public string CreatedAt { get; set; }

        public string LastUpdatedBy { get; set; }

        public string LastUpdatedByLoginId { get; set; }

        public string LastUpdatedAt { get; set; }

        public string FIELD1 { get; set; }

        public string FIELD2 { get; set; }

        public string FIELD3 { get; set; }

        public long Remarks { get; set; }

        public string ROWSTATE { get; set; }

        public string ErrorMessage { get; set; }

        public string OEID { get; set; }

        public string UserID { get; set; }

        public string NewBackOfficeId { get; set; }

        public string OldParticipantCode { get; set; }

        public string NewParticipantCode { get; set; }

        public string Size { get; set; }

        public string InstrumentType { get; set; }

        public string IntraDayFlag { get; set; }

        public string Symbol { get; set; }

        public string BuySellIndicator { get; set; }

        public long StrikePrice { get; set; }

        public long Scripcode { get; set; }

        public string ScripName { get; set; }

        /// <summary>
        /// Not computed from Volume and Price; it holds only what a caller assigns.
        /// </summary>
        public string TotalValue { get; set; }
    }
}
