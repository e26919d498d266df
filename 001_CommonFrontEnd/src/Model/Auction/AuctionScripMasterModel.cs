/*
 * Holds one auction scrip master record, covering scrip identity, auction quantity, market lot,
 * tick, settlement number and several rates as integers. All members are auto-properties, so
 * despite the BaseViewModel base none of them raises a change notification.
 */
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.Model.Auction
{
    public class AuctionScripMasterModel : BaseViewModel
    {
        public int ScripCode_l { get; set; }
        public int CutOffRate_l { get; set; }
        public int HawalaRate_l { get; set; }
        public int ClosingRate_l { get; set; }
        public int CloseOutRate_l { get; set; }
        public int FloorPrice_l { get; set; }
        public int AuctionQty_l { get; set; }
        public int MktLot_l { get; set; }
        public short Tick_s { get; set; }
        public string ScripId_ca { get; set; }
        public string ScripName_ca { get; set; }
        public string GroupName_c { get; set; }
        public int SettlementNo_s { get; set; }
    }
}
