using System;
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Processor.INST;

namespace CommonFrontEnd.ViewModel.PersonalDownload
{
    /// <summary>
    /// The institution server's requests of the personal download.
    /// </summary>
    public partial class PersonalDownloadVM
    {
        /// <summary>
        /// After the institution's logon (an exchange terminal's exchange logon started the
        /// exchange's own download): the institution's members; on the institution's terminal its
        /// brokers, empanelled brokers, file settings, custom reports, parents, splits and
        /// allocations, on a broker's its splits, hand-overs to other terminals and their
        /// positions; then chat and news. A forced password change comes first.
        /// </summary>
        public static void QueryINSTPersonalDownload()
        {
            try
            {
                UtilityLoginDetails login = UtilityLoginDetails.GETInstance;
                if (login.IsGraceLoggedIn)
                    autoReset.WaitOne();
                var members = new EINSTPersonalDownloadRequest();
                members.SourceMember = login.InstId;
                members.SourceTrader = login.DealerId;
                INSTAuthenticationProcessor.ProcessPersonalDownloadRequest(members);
                if (login.IsInstTerminal)
                {
                    INSTAuthenticationProcessor.ProcessPersonalDownloadMemberRequest(Own(new EINSTPersonalDownloadMemberRequest()));
                    INSTAuthenticationProcessor.ProcessPersonalDownloadBrokerEmpanelmentRequest(Own(new EINSTPersonalDownloadBrokerEmpanelmentRequest()));
                    INSTAuthenticationProcessor.ProcessPersonalDownloadInstitutionSettingsRequest(Own(new EINSTSettingsPersonalDownloadRequest()));
                    INSTAuthenticationProcessor.ProcessPersonalDownloadInstitutionReportsRequest(Own(new EINSTReportsPersonalDownloadRequest()));
                    INSTAuthenticationProcessor.ProcessPersonalDownloadParentInstructionRequest(Own(new EInstitutePersonalDownloadParentInstructionRequest()));
                    INSTAuthenticationProcessor.ProcessPersonalDownloadSplitInstructionRequest(Own(new EInstitutePersonalDownloadSplitInstructionRequest()));
                    SharedMemories.MemoryManager.AllocationPD();
                }
                else
                {
                    INSTAuthenticationProcessor.ProcessPersonalDownloadSplitInstructionRequest(Own(new EInstitutePersonalDownloadSplitInstructionRequest()));
                    INSTAuthenticationProcessor.OtherTerminalPDOrderRequest(Own(new EOtherTerminalOrderPDRequest()));
                    INSTAuthenticationProcessor.OtherTerminalPDOrderPositionRequest(Own(new EOtherTerminalPositionPDRequest()));
                }

                var chat = new InstChatPersonDownloadRequest();
                chat.SourceMember = login.InstId;
                chat.SourceTrader = login.DealerId;
                INSTAuthenticationProcessor.InstChatPersonDownloadRequestSend(chat);

                var news = new BCastINSTNewsPDRequest();
                news.SourceMember = login.InstId;
                news.SourceTrader = login.DealerId;
                INSTAuthenticationProcessor.BCastInstNewsPDReqSend(news);
                MainWindowVM.LoadNPProgressBar(false);
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }

        /// <summary>A download request of the user logged on, for itself (target -1).</summary>
        private static T Own<T>(T request) where T : EInstitutionInstructionBaseRequest
        {
            request.SourceMember = UtilityLoginDetails.GETInstance.InstId;
            request.SourceTrader = UtilityLoginDetails.GETInstance.DealerId;
            request.TargetMember = -1;
            request.TargetTrader = -1;
            return request;
        }
    }
}
