using System;
using System.Threading;
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.Processor.INST;
using CommonFrontEnd.Processor.Order;

namespace CommonFrontEnd.ViewModel.PersonalDownload
{
    /// <summary>
    /// The requests of the personal download.
    /// </summary>
    public partial class PersonalDownloadVM
    {
        /// <summary>
        /// Asks the exchange for the day's normal, returned, stop-loss and returned stop-loss orders,
        /// then for the trades unless an OTP must be verified first. A forced password change
        /// comes first.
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

        /// <summary>
        /// After the institution's logon: the exchange orders when connected there too, then the
        /// institution's members, chat and news. A forced password change comes first.
        /// </summary>
        public static void QueryINSTPersonalDownload()
        {
            try
            {
                UtilityLoginDetails login = UtilityLoginDetails.GETInstance;
                if (login.IsGraceLoggedIn)
                    autoReset.WaitOne();
                if (login.IsEqConnected && login.IsLoggedIN && !login.IsInstTerminal)
                    QueryPersonalDownload();

                var members = new EINSTPersonalDownloadRequest();
                members.SourceMember = login.InstId;
                members.SourceTrader = login.DealerId;
                INSTAuthenticationProcessor.ProcessPersonalDownloadRequest(members);

                var chat = new InstChatPersonDownloadRequest();
                chat.SourceMember = login.InstId;
                chat.SourceTrader = login.DealerId;
                INSTAuthenticationProcessor.InstChatPersonDownloadRequestSend(chat);

                var news = new BCastINSTNewsPDRequest();
                news.SourceMember = login.InstId;
                news.SourceTrader = login.DealerId;
                INSTAuthenticationProcessor.BCastInstNewsPDReqSend(news);
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
    }
}
