/*
 * Groups eight int fields, four for the buy side and four for the sell side.
 */
namespace BroadcastReceiver
{
    public struct BestFive_st
    {
        public int BuyRateL;
        public int BuyQtyL;
        public int NoOfBidBuyL;
        public int FillerBuyL;
        public int SellRateL;
        public int SellQtyL;
        public int NoOfBidSellL;
        public int FillerSellL;
    }
}
