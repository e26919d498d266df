/*
 * Feeds one online auction trade through the auction reply processor and checks both of its
 * effects. The trade lands in MainWindowVM.AuctionTradeMemory with its scrip id looked up in
 * AuctionMaster and its numbers rendered as text. Exactly one AuctionOrderResponseReceived event
 * carries that same model with the status "AuctionTrade". The scrip is registered in the master
 * first, because the listed ScripId is read from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonFrontEnd.Model.Auction;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Processor.Auction;
using CommonFrontEnd.ViewModel;
using Xunit;

namespace CommonFrontEnd.Tests.Auction
{
    /// <summary>
    /// Auction trades as the auction trade reply path keeps them for the auction trade window and
    /// tells the pending offers window.
    /// </summary>
    [Collection("Auction memories")]
    public class AuctionTradeTests
    {
        [Fact]
        public void AnOnlineAuctionTradeIsListedAndReachesItsOffer()
        {
            MainWindowVM.AuctionMaster[500111] = new AuctionScripMasterModel { ScripCode_l = 500111, ScripId_ca = "AUCSCRIP" };
            var told = new List<Tuple<object, string>>();
            Action<object, string> listener = (model, status) => told.Add(Tuple.Create(model, status));
            // The event is static, so the listener is removed in the finally block; otherwise it
            // would keep collecting events in later tests.
            AuctionOrderBaseProcessor.AuctionOrderResponseReceived += listener;
            try
            {
                var trade = new EOnlineTradeUMS
                {
                    NoOfRecords_l = 1,
                    lstD_AUCTRADEDETAILS = new List<object>
                    {
                        new ED_AUCTRADEDETAILS { TraderId_l = 7, ScripCode_l = 500111, OfferId_l = 41, Rate_l = 12550, ExecQty_l = 300,
                            Hour_c = "11", Minute_c = "05", Second_c = "09", ClientId_ca = "C1", NoticeNo = "N1", AuctionNo_s = 12 }
                    }
                };
                new AuctionOrderResponseProcessor(new AuctionTradeProcessor()).ProcessResponse(trade);

                // The key joins scrip code and offer id: 500111 and 41 give "500111_41". The time
                // joins the hour, minute and second fields with colons, giving "11:05:09".
                Auction_Trade_Model listed = Assert.Single(MainWindowVM.AuctionTradeMemory.Values, x => x.Key == "500111_41");
                Assert.Equal("AUCSCRIP", listed.ScripId);
                Assert.Equal("300", listed.ExeQty);
                Assert.Equal("12550", listed.Rate);
                Assert.Equal("11:05:09", listed.Time);
                Tuple<object, string> toPending = Assert.Single(told);
                Assert.Same(listed, toPending.Item1);
                Assert.Equal("AuctionTrade", toPending.Item2);
            }
            finally
            {
                AuctionOrderBaseProcessor.AuctionOrderResponseReceived -= listener;
            }
        }
    }
}
