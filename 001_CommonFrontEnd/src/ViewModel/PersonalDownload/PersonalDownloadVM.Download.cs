using System;
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.Processor.Order;

namespace CommonFrontEnd.ViewModel.PersonalDownload
{
    /// <summary>
    /// The exchange's requests of the personal download.
    /// </summary>
    public partial class PersonalDownloadVM
    {
        /// <summary>
        /// Asks the exchange for the day's normal, returned, stop-loss and returned stop-loss orders,
        /// then for the trades unless an OTP must be verified first, for the auction's scrips, pending
        /// offers and trades, and for the trader's limits. A forced password change comes first.
        /// </summary>
        static partial void QueryPersonalDownload()
        {
            try
            {
                if (UtilityLoginDetails.GETInstance.IsGraceLoggedIn)
                    autoReset.WaitOne();
                new OrderRequestProcessor(new OrderNormalPersonalDownload()).ProcessRequest(DownloadRequest(), 1092);
                new OrderRequestProcessor(new OrderRetPersonalDownload()).ProcessRequest(DownloadRequest(), 1170);
                new OrderRequestProcessor(new OrderStopLossPersonalDownload()).ProcessRequest(DownloadRequest(), 1097);
                new OrderRequestProcessor(new OrderRetStopPersonalDownload()).ProcessRequest(DownloadRequest(), 1173);
                if (!MainWindowVM.OTPRequired || MainWindowVM.IsOTPVerified)
                    MainWindowVM.SendTradeRequest();
                MainWindowVM.SendAuctionDownloadRequest();
                // The trader's limits, which the logon status counts with the download.
                Processor.Trade.TradeLimitProcessor.SendTradeLimitRequest();
                Processor.Trade.TradeLimitProcessor.SendGroupWiseLimitRequest();
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }

        /// <summary>
        /// Asks from the start of the day.
        /// </summary>
        private static OrderNomralRequest DownloadRequest()
        {
            var request = new OrderNomralRequest();
            request.Hour = "0";
            request.Minute = "0";
            request.Second = "0";
            request.Filler = "";
            return request;
        }
    }
}
