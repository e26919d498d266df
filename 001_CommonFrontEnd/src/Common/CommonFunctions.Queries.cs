using BroadcastMaster;
using BroadcastReceiver;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.Processor.Order;
using CommonFrontEnd.ViewModel;
using System.Collections.Generic;

namespace CommonFrontEnd.Common
{
    /// <summary>
    /// Market picture queries sent for scrips whose broadcast has not come yet, one by one for
    /// the runs of the basket and batch windows.
    /// </summary>
    public static partial class CommonFunctions
    {
        #region Market picture queries
        /// <summary>
        /// Sends the market information query of one scrip (message tag by segment: 601 equity,
        /// 602 derivatives, 603 currency, 607 commodity).
        /// </summary>
        private static void SendMarketInfoQuery(int scripCode)
        {
            QUERYPCASMKTINFOREQ query = new QUERYPCASMKTINFOREQ();
            UtilityOrderDetails.GETInstance.OddLotBestFiveQuery = false;
            switch (GetSegmentFromScripCode(scripCode))
            {
                case 2: query.MessageTag = 602; query.NoOfScrips_s = 1; break;
                case 3: query.MessageTag = 603; query.NoOfScrips_s = 1; break;
                case 4: query.MessageTag = 607; query.NoOfScrips_s = 1; break;
                default: query.MessageTag = 601; query.NoOfScrips_s = 1; break;
            }
            query.ScripCodes_la = scripCode;
            new MemberQueryRequestProcessor(new MemberQuery()).ProcessRequest(query);
        }

        /// <summary>
        /// Queries the market picture of a scrip whose broadcast has not come yet; true when a
        /// query was sent (its reply is awaited).
        /// </summary>
        public static bool MarketPicQuery(int scripCode)
        {
            ScripDetails details = BroadcastOf(scripCode);
            if (details != null && details.HasBroadcastCome)
                return false;
            SendMarketInfoQuery(scripCode);
            return true;
        }

        /// <summary>Queries the market picture of the next scrip of a basket or batch run.</summary>
        public static void AuctionMemberQueryBF(int scripCode)
        {
            SendMarketInfoQuery(scripCode);
        }

        /// <summary>
        /// Starts a basket run: the market pictures of the scrips are queried one after another
        /// (each reply sends the next, see MemberQuery), then the basket window goes on.
        /// </summary>
        public static void RequestLTPOrClosePrice(List<int> scripCodes, string requestFor)
        {
            if (scripCodes == null || scripCodes.Count == 0)
            {
                MainWindowVM.IsMarketRequestCompleted = true;
                return;
            }
            ScripCodeLists = new List<int>(scripCodes);
            BasketOERequest = requestFor == Enumerations.Order.RequestFor.BasketOE.ToString();
            BasketProfRequest = requestFor == Enumerations.Order.RequestFor.BasketProf.ToString();
            BasketOERequestCount = 0;
            BasketProfRequestCount = 0;
            MainWindowVM.isRequestFromBasket = true;
            MainWindowVM.isReqSendingContinue = true;
            AuctionMemberQueryBF(ScripCodeLists[0]);
        }
        #endregion
    }
}
