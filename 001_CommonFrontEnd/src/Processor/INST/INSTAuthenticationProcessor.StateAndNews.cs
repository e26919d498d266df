/*
 * Handles institution-side responses for trade MIS records, personal-download custom reports and
 * broadcast news. Trade MIS records are tagged with the sending member and trader, then queued in
 * MISTradeDataQueue for a later consumer. Personal-download reports are copied into
 * MasterSharedMemory.CustomReportList. The three news handlers build NewsWindowModel entries whose
 * text starts with a sender name from NewsSender, skip any entry already held with the same text
 * and time, and append lines to the news window's MessageTxt. Live news is flagged "Y" until it
 * has been appended and is then set to "N", while downloaded news is stored as "N" and appended at
 * once.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Threading;
using CommonFrontEnd.Common;
using CommonFrontEnd.Controller;
using CommonFrontEnd.Controls;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Institution;
using CommonFrontEnd.View;
using CommonFrontEnd.View.Institution;
using System.Windows.Controls;

namespace CommonFrontEnd.Processor.INST
{
    public partial class INSTAuthenticationProcessor : BaseRequest
    {
        public static ConcurrentQueue<EINSTMISUMS> MISDataQueue = new ConcurrentQueue<EINSTMISUMS>();
        /// <summary>
        /// Filled by ProcessTradeMISUMSResponse. A ConcurrentQueue lets one thread enqueue and
        /// another dequeue without extra locking.
        /// </summary>
        public static ConcurrentQueue<EInstituteInstructionTradeDetailsMIS> MISTradeDataQueue = new ConcurrentQueue<EInstituteInstructionTradeDetailsMIS>();

        public static Action<MainInstructionModel> objAddOrUpdateOTCollection = null;
        public static Action<OTPositionModel> objAddOrUpdateOTPositionCollection = null;
        public static string AUDFlag = string.Empty;
        public static bool IsInstAuthResponse = false;
        private static Boolean _isMappingView = false;

        private static bool _isBrokerEmpanelment = false;
        public static bool InstPersonalDLoad = false;
        /// <summary>
        /// Captured when the class is first initialised, so it holds the context of whichever
        /// thread touches the class first; on a thread with no context this is null.
        /// </summary>
        internal static System.Threading.SynchronizationContext uiContext = System.Threading.SynchronizationContext.Current;
        public static string SelfRegistrationFlag = string.Empty;

        public static System.IO.StreamWriter objWrite = null;

        public static Boolean IsOnlyBowFirstResponse = true;
        public static EAuthenticationINSTResponse ParkedOnlyBowAuthReponse = null;
        public static INSTFilesettingsModel iNSTFilesettingsModel = new INSTFilesettingsModel();
        public static INSTFilesettingsModel dummyiNSTFilesettingsModel = new INSTFilesettingsModel();
        public static CustomReportWindow dummyCustomReportmodel = null;
        public static List<ChatWindowModel> dummyChatList = new List<ChatWindowModel>();

        internal static void ProcessTradeMISUMSResponse(EInstituteInstructionTradeMISUMS eInstituteInstructionTradeMISUMS)
        {
            try
            {
                if (eInstituteInstructionTradeMISUMS != null)
                {
                    // The loop count comes from NoOfRecords, not from the list length. If the
                    // count is larger than the list, the indexer throws and the catch logs it, and
                    // records already enqueued stay queued.
                    for (int iLoop = 0; iLoop < eInstituteInstructionTradeMISUMS.NoOfRecords; iLoop++)
                    {
                        EInstituteInstructionTradeDetailsMIS obejctEInstituteInstructionTradeDetailsMIS = new EInstituteInstructionTradeDetailsMIS();
                        obejctEInstituteInstructionTradeDetailsMIS = (EInstituteInstructionTradeDetailsMIS)eInstituteInstructionTradeMISUMS.InstructionTradeList[iLoop];
                        // The filler fields carry the message's source member and trader, so a
                        // consumer of the queue can tell which sender each record came from.
                        obejctEInstituteInstructionTradeDetailsMIS.LongFiller1 = eInstituteInstructionTradeMISUMS.SourceMember;
                        obejctEInstituteInstructionTradeDetailsMIS.LongFiller2 = eInstituteInstructionTradeMISUMS.SourceTrader;
                        MISTradeDataQueue.Enqueue(obejctEInstituteInstructionTradeDetailsMIS);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
        }

        internal static void ProcessPersonalDownloadInstitutionReportsUMSResponse(EINSTReportsPersonalDownloadUMSResponse oEINSTReportsPersonalDownloadUMSResponse)
        {
            try
            {
                if (oEINSTReportsPersonalDownloadUMSResponse != null)
                {
                    // A count of zero adds nothing. Each entry is appended to CustomReportList
                    // with no check for an existing report of the same name.
                    int iLoop = oEINSTReportsPersonalDownloadUMSResponse.NoOfRec;
                    for (int i = 0; i < iLoop; i++)
                    {
                        EINSTReportsPersonalDownloadUMS oEINSTReportsPersonalDownload = new EINSTReportsPersonalDownloadUMS();
                        oEINSTReportsPersonalDownload = (EINSTReportsPersonalDownloadUMS)oEINSTReportsPersonalDownloadUMSResponse.lstEINSTReportsPersonalDownloadUMS[i];

                        ReportList oReportList = new ReportList();
                        oReportList.InstId = oEINSTReportsPersonalDownload.InstId;
                        oReportList.DealerId = oEINSTReportsPersonalDownload.DealerId;
                        oReportList.AUDFlag = oEINSTReportsPersonalDownload.AUDFlag;
                        oReportList.ReportName = oEINSTReportsPersonalDownload.ReportName;
                        oReportList.Fields = oEINSTReportsPersonalDownload.Fields;
                        oReportList.LastUpdatedTime = oEINSTReportsPersonalDownload.LastUpdatedTime;
                        oReportList.ShareFlag = oEINSTReportsPersonalDownload.ShareFlag;
                        MasterSharedMemory.CustomReportList.Add(oReportList);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
        }

        /// <summary>The short name of the news sender the user download listed, else the sender's ids.</summary>
        private static string NewsSender(int identifier, string ids)
        {
            // DealerMemory is keyed by a combined member/trader number built by the callers. An
            // unknown key falls back to the caller's plain id text.
            DealerTraderModel sender;
            return MainWindowVM.GetInstance.DealerMemory.TryGetValue(identifier, out sender) ? sender.ShortName : ids;
        }

        internal static void ProcessBCastNewsRequest(EBCastINSTNewsRequest objEBCastINSTNewsRequest)
        {
            // The request is handed to SenderController unchanged; this class does no other work
            // on it.
            SenderController.GetInstance.CheckAvailableMemory(objEBCastINSTNewsRequest);
        }
        public void ProcessBCastNewsResponse(EBCastINSTNewsResponse eBCastINSTNewsResponse)
        {
            NewsWindowVM.GetInstance.ReplyMsg = string.Empty;
            NewsWindowVM.GetInstance.ReplyMsg = eBCastINSTNewsResponse.ReplyText;
            NewsWindowModel objNewsWindowModel = new NewsWindowModel();
            // The lookup key is member * 10000 + trader. For example, member 12 and trader 34 give
            // key 120034, and the fallback text is "12-34".
            objNewsWindowModel.NewsTxt = NewsSender(eBCastINSTNewsResponse.SourceMember * 10000 + eBCastINSTNewsResponse.SourceTrader, eBCastINSTNewsResponse.SourceMember + "-" + eBCastINSTNewsResponse.SourceTrader) + " - " + eBCastINSTNewsResponse.BCastNews;
            objNewsWindowModel.Time = eBCastINSTNewsResponse.BCastNewsDate;
            objNewsWindowModel.isOnline = "Y";
            // An entry counts as a duplicate only when both the text and the time match, so the
            // same text sent at another time is kept.
            bool blnDuplicateFound = NewsWindowVM.InstNewsCollection.Where(x => x.NewsTxt == objNewsWindowModel.NewsTxt && x.Time == objNewsWindowModel.Time).Any();
            if (!blnDuplicateFound)
            {
                NewsWindowVM.InstNewsCollection.Add(objNewsWindowModel);
            }

            // The sort key is only the first character of Time's string form, so times starting
            // "1" come before times starting "0". LINQ ordering is stable, so entries with the
            // same first character keep their collection order.
            var objList = NewsWindowVM.InstNewsCollection.Where(y => y.isOnline == "Y").OrderByDescending(x => x.Time.ToString().FirstOrDefault());

            // OrderByDescending buffers the filtered items before yielding any, so setting
            // isOnline inside this loop does not change what the loop visits.
            foreach (var objNews in objList)
            {
                NewsWindowVM.GetInstance.MessageTxt += objNews.Time + " - " + objNews.NewsTxt + "\n";
                // Marking the entry "N" keeps the next call's "Y" filter from appending it to
                // MessageTxt again.
                objNews.isOnline = "N";
            }
            // The outgoing message text is cleared only after the news has been written.
            NewsWindowVM.GetInstance.SendMsgText = string.Empty;
        }

        public void ProcessUMSBCastInstResponse(EBCastINSTNewsRequestUMS bCastINSTNewsReqUMS)
        {
            try
            {
                // A null message skips building the entry, but the news window is still opened
                // below.
                if (bCastINSTNewsReqUMS != null)
                {
                    NewsWindowModel objNewsWindowModel = new NewsWindowModel();
                    objNewsWindowModel.NewsTxt = NewsSender(bCastINSTNewsReqUMS.SourceMember * 10000 + bCastINSTNewsReqUMS.SourceTrader, bCastINSTNewsReqUMS.SourceMember + "-" + bCastINSTNewsReqUMS.SourceTrader) + " - " + bCastINSTNewsReqUMS.BCastNews;
                    objNewsWindowModel.Time = bCastINSTNewsReqUMS.BCastNewsDate;
                    objNewsWindowModel.isOnline = "Y";
                    bool blnDuplicateFound = NewsWindowVM.InstNewsCollection.Where(x => x.NewsTxt == objNewsWindowModel.NewsTxt && x.Time == objNewsWindowModel.Time).Any();
                    if (!blnDuplicateFound)
                    {
                        NewsWindowVM.InstNewsCollection.Add(objNewsWindowModel);
                    }

                    // Same first-character ordering as the live response handler, so older "Y"
                    // entries left from earlier calls are appended here too.
                    var objList = NewsWindowVM.InstNewsCollection.Where(y => y.isOnline == "Y").OrderByDescending(x => x.Time.ToString().FirstOrDefault());

                    foreach (var objNews in objList)
                    {
                        NewsWindowVM.GetInstance.MessageTxt += objNews.Time + " - " + objNews.NewsTxt + "\n";
                        objNews.isOnline = "N";
                    }
                }

                // Runs whether or not a message was added, so every broadcast of this kind brings
                // the news window up.
                MainWindowVM.GetInstance.OpenNewsWindow(null);
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
        }

        public void ProcessPDBCastNewsResponse(BCastINSTNewsPDUMSRepeat eBcastInstNewsPDUMS)
        {
            try
            {
                if (eBcastInstNewsPDUMS != null)
                {
                    NewsWindowModel newsWindow = new NewsWindowModel();
                    // Only the member is used, so the key has a trader part of zero. For example,
                    // member 12 gives key 120000 and fallback text "12".
                    newsWindow.NewsTxt = NewsSender(eBcastInstNewsPDUMS.SourceMember * 10000, eBcastInstNewsPDUMS.SourceMember.ToString()) + " - " + eBcastInstNewsPDUMS.BCastNews;
                    newsWindow.Time = eBcastInstNewsPDUMS.BCastNewsDate;
                    // Stored as "N" because it is appended directly below; the "Y" passes in the
                    // live handlers therefore never append it a second time.
                    newsWindow.isOnline = "N";
                    bool blnDuplicateFound = NewsWindowVM.InstNewsCollection.Where(x => x.NewsTxt == newsWindow.NewsTxt && x.Time == newsWindow.Time).Any();
                    if (!blnDuplicateFound)
                    {
                        NewsWindowVM.InstNewsCollection.Add(newsWindow);
                        // Appended only when the entry is new, so a repeated download adds no
                        // duplicate lines to MessageTxt.
                        NewsWindowVM.GetInstance.MessageTxt += newsWindow.Time + " - " + newsWindow.NewsTxt + "\n";
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
        }

    }
}
