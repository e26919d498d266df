/*
 * Online trade replies and downloaded trade-query replies both run through one AddTrade path, so
 * both produce the same Auction_Trade_Model record, with the same key scheme and the same two
 * event notifications.
 */
using System.Collections.Generic;
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.Auction;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.Processor.Auction
{
    /// <summary>
    /// Auction trades, online (EOnlineTradeUMS) and downloaded (ETradeQueryUMS): each is kept in
    /// MainWindowVM.AuctionTradeMemory and handed to the auction trade and pending windows.
    /// </summary>
    public class AuctionTradeProcessor : IOrderRsProcessor
    {
        public AuctionTradeProcessor() { }

        public void ProcessOrderResponse(EAuctionOrderBaseReply oOrderReply)
        {
            // Replies of any other type, or with a null detail list, are ignored.
            if (oOrderReply is EOnlineTradeUMS online && online.lstD_AUCTRADEDETAILS != null)
            {
                foreach (ED_AUCTRADEDETAILS d in online.lstD_AUCTRADEDETAILS)
                    AddTrade(d.TraderId_l, d.ScripCode_l, d.OfferId_l, d.Rate_l, d.ExecQty_l, d.Hour_c, d.Minute_c, d.Second_c, d.ClientId_ca, d.NoticeNo, d.Delvtype_ca, d.AuctionNo_s);
            }
            else if (oOrderReply is ETradeQueryUMS query && query.lstTQ_AUCTRADEDETAILS != null)
            {
                foreach (ETQ_AUCTRADEDETAILS d in query.lstTQ_AUCTRADEDETAILS)
                    AddTrade(d.TraderId_l, d.ScripCode_l, d.OfferId_l, d.Rate_l, d.ExecQty_l, d.Hour_c, d.Minute_c, d.Second_c, d.ClientId_ca, d.NoticeNo, d.Delvtype_ca, d.AuctionNo_s);
            }
        }

        /// <summary>
        /// Copies each value into both of the model's parallel properties as text, for example
        /// Scode and ScripCode_l, and then stores and announces the trade.
        /// </summary>
        private static void AddTrade(int traderId, int scripCode, int offerId, int rate, int execQty, string hour, string minute, string second,
            string clientId, string noticeNo, string delvType, short auctionNo)
        {
            Auction_Trade_Model trade = new Auction_Trade_Model();
            // Scrip code and offer id form the trade key, for example scrip 500112 with offer 7
            // gives "500112_7", the same form as the offer key in AuctionOrderMemory.
            trade.Key = string.Format("{0}_{1}", scripCode, offerId);
            trade.TId = traderId.ToString();
            trade.TraderId_l = traderId.ToString();
            trade.Scode = scripCode.ToString();
            trade.ScripCode_l = scripCode.ToString();
            trade.OfferId = offerId.ToString();
            trade.OfferId_l = offerId.ToString();
            trade.Rate = rate.ToString();
            trade.Rate_l = rate.ToString();
            trade.ExeQty = execQty.ToString();
            trade.Client = clientId;
            trade.ClientId_ca = clientId;
            trade.NoticeNo = noticeNo;
            trade.Delvtype_ca = delvType;
            trade.AuctionNo_s = auctionNo.ToString();
            trade.Hour_c = hour; trade.Minute_c = minute; trade.Second_c = second;
            trade.Time = string.Format("{0}:{1}:{2}", hour, minute, second);
            // ScripId stays unset when the scrip is not in AuctionMaster.
            if (MainWindowVM.AuctionMaster.ContainsKey(scripCode))
                trade.ScripId = MainWindowVM.AuctionMaster[scripCode].ScripId_ca;

            // The current memory count is appended so that several fills of one offer get distinct
            // keys. For example, with three trades stored, "500112_7" becomes "500112_7_3". This
            // also means the same fill arriving both online and by download is stored twice.
            string memoryKey = string.Format("{0}_{1}", trade.Key, MainWindowVM.AuctionTradeMemory.Count);
            MainWindowVM.AuctionTradeMemory.TryAdd(memoryKey, trade);

            // Both the trade windows and the order windows are told, each with the AuctionTrade
            // status text. A hook with no subscriber is skipped.
            AuctionTradeRequestProcessor.AuctionTradeResponseReceived?.Invoke(trade, Enumerations.OrderExecutionStatus.AuctionTrade.ToString());
            AuctionOrderBaseProcessor.AuctionOrderResponseReceived?.Invoke(trade, Enumerations.OrderExecutionStatus.AuctionTrade.ToString());
        }
    }
}
