using BroadcastMaster;
using CommonFrontEnd.Controller;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.Tests.Servers;
using CommonFrontEnd.ViewModel;
using Xunit;

namespace CommonFrontEnd.Tests.Market
{
    /// <summary>
    /// The best five of a scrip whose broadcast has not come: the market-picture query goes to the
    /// stand-in, which answers from its book, and the reply fills the window.
    /// </summary>
    [Collection("Market")]
    public class MarketPictureQueryTests
    {
        [Fact]
        public void TheBestFiveOfAScripWithNoBroadcastIsAskedOfTheServer()
        {
            MasterSharedMemory.ReadMarketMasters();
            using (var session = new ServerSession())
            {
                session.Connect(ServerKind.Exchange, 1001, 1);
                SenderController.GetInstance.CheckAvailableMemory(new ELogonRequest { Password = "Pass@123", EmailId = "", PriMobileNo = "", SecMobileNo = "", RequestType = "" });
                Assert.Equal(0, session.Next<ELogonReply>(1131).ReplyCode);
                BroadcastMasterMemory.objScripDetailsConDict.TryRemove(500010, out _);
                session.Server.Market.AddOrder(500010, true, 274000, 40);
                session.Server.Market.AddOrder(500010, false, 276000, 25);
                session.Server.Market.AddOrder(500010, false, 276000, 5);
                session.Server.Market.AddOrder(500010, false, 277500, 10);

                BestFiveVM bestFive = BestFiveVM.GetInstance;
                BestFiveVM.SelectedScripCode = 500010;
                BestFiveVM.MemberQueryBF();

                Assert.True(ServerSession.Eventually(() => bestFive.BestFiveCollection[0].BuyRate == "2740.00"));
                Assert.Equal((40L, "2760.00", 30L, 2L), (bestFive.BestFiveCollection[0].BuyQualtity, bestFive.BestFiveCollection[0].OfferRate, bestFive.BestFiveCollection[0].OfferQty, bestFive.BestFiveCollection[0].NoOfSellOrder));
                Assert.Equal(("", "2775.00"), (bestFive.BestFiveCollection[1].BuyRate, bestFive.BestFiveCollection[1].OfferRate));
                Assert.Equal("2750.00", bestFive.ScripSummary.PreviousCloseRate);
                Assert.False(BroadcastMasterMemory.objScripDetailsConDict[500010].HasBroadcastCome);
            }
        }
    }
}
