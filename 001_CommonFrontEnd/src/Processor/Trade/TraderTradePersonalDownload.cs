/*
 * Builds trader trade download requests and handles the trader replies. The end-of-download reply
 * stores the exchange's record count in MemoryManager and hides the personal download progress
 * window.
 */
using System;
using System.Linq;
using CommonFrontEnd.Model.Trade;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.View.Trade;
using System.Windows;

namespace CommonFrontEnd.Processor.Trade
{
    /// <summary>
    /// Trader counterpart of AdminTradePersonalDownload; unlike the admin version, Convert here
    /// also copies Filler.
    /// </summary>
    public class TraderTradePersonalDownload : IRequestProcessor, IResponseProcessor
    {
        /// <summary>
        /// The request must be a TradeRequest. Otherwise the as cast yields null and the first
        /// field read throws.
        /// </summary>
        public EBaseTradeRequest Convert(BaseTradeRequest oBaseTradeRequest)
        {
            ETraderTradeRequest message = new ETraderTradeRequest();
            TradeRequest oPersonalDownloadReq = (oBaseTradeRequest as TradeRequest);

            message.Hour = oPersonalDownloadReq.Hour;
            message.Minute = oPersonalDownloadReq.Minute;
            message.Second = oPersonalDownloadReq.Second;
            message.MessageTag = oPersonalDownloadReq.MessageTag;
            message.Filler = oPersonalDownloadReq.Filler;
            return message;
        }

        /// <summary>
        /// Only ReplyCode and MessageTag are read from the reply, and the reply is assumed to be an
        /// ETraderTradeReply.
        /// </summary>
        public void ProcessResponse(EBaseTradeReply oEBaseTraderTradeReply)
        {
            TradeResponse personalDownloadResponse = new TradeResponse();
            // Get Values From BaseHeader
            ETraderTradeReply traderTradeReply = (oEBaseTraderTradeReply as ETraderTradeReply);

            personalDownloadResponse.ReplyCode = traderTradeReply.ReplyCode;
            personalDownloadResponse.MessageTag = traderTradeReply.MessageTag;
        }

    }

    /// <summary>
    /// Ends a trader trade download: records the total and hides the progress window.
    /// </summary>
    public class TraderTradeEndOfDownload : IResponseProcessor
    {
        public void ProcessResponse(EBaseTradeReply oEBaseTraderTradeReply)
        {
            EndOfDownload EODResponse = new EndOfDownload();

            ETraderTradeEndOfDownload traderTradeReply = (oEBaseTraderTradeReply as ETraderTradeEndOfDownload);

            EODResponse.NoofRecords = traderTradeReply.NoOfRecords;
            // This is the same MemoryManager.EndOfDownloadCount that the admin end-of-download
            // handler sets, so whichever download finishes last decides its value.
            SharedMemories.MemoryManager.EndOfDownloadCount = traderTradeReply.NoOfRecords;
            EODResponse.MessageTag = traderTradeReply.MessageTag;
            // Looks up whichever progress window is open, if any. Hide is used rather than Close,
            // so the window can be shown again later.
            // The window lookup runs through UiThread (at once where no application runs, its failure kept here).
            ViewModel.UiThread.Run(() =>
            {
                PersonalDownloadProgessWindow PDWindow = Application.Current.Windows.OfType<PersonalDownloadProgessWindow>().FirstOrDefault();
                if (PDWindow != null)
                {
                    PDWindow.Hide();
                }
            });

        }
    }
}
