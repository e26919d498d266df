// Stand-in server (TradingServer.cs) as the institution server for its users and reports: the
// brokers each institution empanels, its broker limits, its dealers' rights, its file settings
// and custom reports are kept and downloaded (4016-4018); MIS reports are computed from the
// parents and splits it holds (TradingServer.InstitutionInstructions.cs); the EOD/BOD reply gives the session's times
// from TradingServer.ini.
using System;
using System.Collections.Generic;
using System.Linq;
using CommonFrontEnd.Model.ETIMessageStructure;

namespace TradingServer
{
    public partial class TradingServer
    {
        private static readonly bool InstitutionUserHandlers =
            Handle(4016, (session, request, tag) => session.Server.EmpanelmentDownload(session, tag)) &&
            Handle(4017, (session, request, tag) => session.Server.SettingsDownload(session, tag)) &&
            Handle(4018, (session, request, tag) => session.Server.ReportsDownload(session, tag)) &&
            Handle(4025, (session, request, tag) => session.Server.EmpanelBroker(session, (EInstituteBrokerEmpanelmentRequest)request, tag)) &&
            Handle(4026, (session, request, tag) => session.Server.BrokerLimits(session, (EInstituteBrokerLimitsRequest)request, tag)) &&
            Handle(4028, (session, request, tag) => session.Server.UserRights(session, (InstAdminUserRightsRequest)request, tag)) &&
            Handle(4029, (session, request, tag) => session.Server.InstitutionSettings(session, (EInstitutionSettingsRequest)request, tag)) &&
            Handle(4069, (session, request, tag) => session.Server.CustomReport(session, (EInstitutionCustomReportRequest)request, tag)) &&
            Handle(4070, (session, request, tag) => session.Server.MISReport(session, (EINSTMISRequest)request, tag)) &&
            Handle(4071, (session, request, tag) => session.Server.EODBOD(session, tag));

        /// <summary>Empanelled brokers by institution and broker member ID.</summary>
        public readonly Dictionary<int, Dictionary<int, EInstituteBrokerEmpanelmentRequest>> Empanelled = new Dictionary<int, Dictionary<int, EInstituteBrokerEmpanelmentRequest>>();
        /// <summary>Broker limits by institution (crore).</summary>
        public readonly Dictionary<int, EInstituteBrokerLimitsRequest> Limits = new Dictionary<int, EInstituteBrokerLimitsRequest>();
        /// <summary>Rights mask by (institution, dealer).</summary>
        public readonly Dictionary<Tuple<int, int>, int> Rights = new Dictionary<Tuple<int, int>, int>();
        /// <summary>File settings by institution.</summary>
        public readonly Dictionary<int, EInstitutionSettingsRequest> InstitutionFileSettings = new Dictionary<int, EInstitutionSettingsRequest>();
        /// <summary>Custom reports by (institution, report name).</summary>
        public readonly Dictionary<Tuple<int, string>, EInstitutionCustomReportRequest> CustomReports = new Dictionary<Tuple<int, string>, EInstitutionCustomReportRequest>();

        // Message tags the limits screen sets: 0 saves, 1 asks for the limits held.
        private const uint SaveLimits = 0, FetchLimits = 1;

        #region Brokers and limits
        private Dictionary<int, EInstituteBrokerEmpanelmentRequest> EmpanelledOf(int institution)
        {
            Dictionary<int, EInstituteBrokerEmpanelmentRequest> brokers;
            if (!Empanelled.TryGetValue(institution, out brokers))
                Empanelled[institution] = brokers = new Dictionary<int, EInstituteBrokerEmpanelmentRequest>();
            return brokers;
        }

        /// <summary>
        /// A (add), U (update) and D (delete) one broker; R (file read) and F (file submitted)
        /// carry no broker and are acknowledged, R with reply code 2 as the program expects.
        /// </summary>
        private void EmpanelBroker(Session session, EInstituteBrokerEmpanelmentRequest request, uint tag)
        {
            var reply = new EInstituteBrokerEmpanelmentResponse { SourceMember = session.MemberId, SourceTrader = session.TraderId };
            lock (_institutionLock)
            {
                Dictionary<int, EInstituteBrokerEmpanelmentRequest> brokers = EmpanelledOf(session.MemberId);
                switch (request.AUDFlag)
                {
                    case "R":
                        reply.ReplyCode = 2;
                        reply.ReplyText = "File read.";
                        break;
                    case "F":
                        reply.ReplyCode = Accepted;
                        reply.ReplyText = "Broker master uploaded.";
                        break;
                    case "A":
                    case "U":
                        if (request.BrokerID <= 0 || (request.AUDFlag == "U" && !brokers.ContainsKey(request.BrokerID)))
                        {
                            reply.ReplyCode = Rejected;
                            reply.ReplyText = "Broker " + request.BrokerID + " is not empanelled.";
                        }
                        else
                        {
                            brokers[request.BrokerID] = request;
                            reply.ReplyCode = Accepted;
                            reply.ReplyText = "Broker " + request.BrokerID + " empanelled.";
                        }
                        break;
                    case "D":
                        reply.ReplyCode = brokers.Remove(request.BrokerID) ? Accepted : Rejected;
                        reply.ReplyText = reply.ReplyCode == Accepted ? "Broker " + request.BrokerID + " de-empanelled." : "Broker " + request.BrokerID + " is not empanelled.";
                        if (reply.ReplyCode == Accepted)
                            foreach (List<int> mapped in Mappings.Where(m => m.Key / 10000 == session.MemberId).Select(m => m.Value))
                                mapped.Remove(request.BrokerID);
                        break;
                    default:
                        reply.ReplyCode = Rejected;
                        reply.ReplyText = "Unknown flag " + request.AUDFlag + ".";
                        break;
                }
                reply.LoginStatusCount = Sessions(ServerKind.INST).Count(s => s.LoggedOn && s.MemberId == request.BrokerID && brokers.ContainsKey(s.MemberId));
            }
            session.Send(reply, tag);
        }

        /// <summary>
        /// The brokers the session's institution has empanelled, named as their admins are, with
        /// what the institution's live splits to each use of its limit (quantity by condition
        /// price, in paise).
        /// </summary>
        private void EmpanelmentDownload(Session session, uint tag)
        {
            var reply = new EINSTPersonalDownloadBrokerEmpanelmentUMSResponse { lstEINSTBrokerEmpanelmentPersonalDownloadUMS = new List<object>() };
            List<EInstDealerRegistrationRequest> users = KnownUsers();
            lock (_institutionLock)
            {
                foreach (EInstituteBrokerEmpanelmentRequest broker in EmpanelledOf(session.MemberId).Values)
                {
                    EInstDealerRegistrationRequest admin = users.FirstOrDefault(u => u.MemberID == broker.BrokerID && u.UserType == 1);
                    reply.lstEINSTBrokerEmpanelmentPersonalDownloadUMS.Add(new EINSTBrokerEmpanelmentPersonalDownloadUMS
                    {
                        BrokerID = broker.BrokerID, BrokerEmpanelShortName = broker.BrokerEmpanelShortName, Exchange = broker.Exchange, ValueLimit = broker.ValueLimit,
                        EmpaneledBrokerStatus = broker.EmpaneledBrokerStatus, EmpaneledBrokerType = broker.EmpaneledBrokerType, Rank = broker.Rank,
                        BrokerName = admin == null ? string.Empty : admin.InstName, SebiRegNo = admin == null ? string.Empty : admin.SebiRegNo, AudFlag = "A",
                        UtilizedLimit = Splits.Values.Where(s => s.InstMember == session.MemberId && s.BoltMember == broker.BrokerID && new[] { "AR", "Accepted" }.Contains(s.InstructionStatus)).Sum(s => s.Quantity * s.ConditionPrice),
                    });
                }
            }
            reply.NoOfRec = (short)reply.lstEINSTBrokerEmpanelmentPersonalDownloadUMS.Count;
            session.Send(reply, tag);
        }

        /// <summary>
        /// Tag 0 saves the four limits (each at most 1000 crore), tag 1 answers the limits held.
        /// A save gives every empanelled broker its type's daily limit and tells the institution's
        /// other users the daily limits (4027).
        /// </summary>
        private void BrokerLimits(Session session, EInstituteBrokerLimitsRequest request, uint tag)
        {
            var reply = new EInstituteBrokerLimitsResponse();
            lock (_institutionLock)
            {
                EInstituteBrokerLimitsRequest held;
                Limits.TryGetValue(session.MemberId, out held);
                if (tag == FetchLimits)
                {
                    reply.ReplyCode = held == null ? Rejected : Accepted;
                    reply.ReplyText = held == null ? "No limits set." : "Limits downloaded.";
                    held = held ?? request;
                }
                else if (new[] { request.DefaultInstBroker, request.DailyInstBroker, request.DefaultNonInstBroker, request.DailyNonInstBroker }.Any(x => x < 0 || x > 1000))
                {
                    reply.ReplyCode = Rejected;
                    reply.ReplyText = "Limits must be between 0 and 1000 Cr.";
                    held = held ?? request;
                }
                else
                {
                    Limits[session.MemberId] = held = request;
                    foreach (EInstituteBrokerEmpanelmentRequest broker in EmpanelledOf(session.MemberId).Values)
                        broker.ValueLimit = broker.EmpaneledBrokerType == 1 ? request.DailyInstBroker : broker.EmpaneledBrokerType == 2 ? request.DailyNonInstBroker : broker.ValueLimit;
                    reply.ReplyCode = Accepted;
                    reply.ReplyText = "Limits saved successfully.";
                }
                reply.DefaultInstBroker = held.DefaultInstBroker;
                reply.DailyInstBroker = held.DailyInstBroker;
                reply.DefaultNonInstBroker = held.DefaultNonInstBroker;
                reply.DailyNonInstBroker = held.DailyNonInstBroker;
            }
            session.Send(reply, tag);
            if (tag == FetchLimits || reply.ReplyCode != Accepted)
                return;
            var ums = new EInstituteBrokerLimitsUMS { NoOfRecords = 1, lstEInstituteBrokerLimitsUMSGrp = new List<object> { new EInstituteBrokerLimitsUMSGrp { DailyInstBroker = request.DailyInstBroker, DailyNonInstBroker = request.DailyNonInstBroker } } };
            foreach (Session other in INSTSessionsOf(session.MemberId, -1).Where(s => s != session).ToList())
                other.Send(ums, 0);
        }
        #endregion

        #region Rights and settings
        private void UserRights(Session session, InstAdminUserRightsRequest request, uint tag)
        {
            var reply = new InstAdminUserRightsResponse();
            lock (_institutionLock)
            {
                Rights[Tuple.Create(request.InstId, request.DealerId)] = request.Rights;
                reply.Rights = request.Rights;
            }
            reply.ReplyCode = Accepted;
            reply.ReplyText = "Rights updated successfully.";
            session.Send(reply, tag);
        }

        private void InstitutionSettings(Session session, EInstitutionSettingsRequest request, uint tag)
        {
            var reply = new EInstitutionSettingsResponse();
            if (request.AutoRecallTimer < 0 || (request.IsSFTP == 1 && string.IsNullOrEmpty(request.SFTPAddress)))
            {
                reply.ReplyCode = Rejected;
                reply.ReplyText = request.AutoRecallTimer < 0 ? "Invalid auto recall timer." : "SFTP address missing.";
            }
            else
            {
                lock (_institutionLock)
                    InstitutionFileSettings[session.MemberId] = request;
                reply.ReplyCode = Accepted;
                reply.ReplyText = "Institution settings updated.";
            }
            session.Send(reply, tag);
        }
        /// <summary>The institution's file settings (4017), as last saved, with the session's end time; none saved, none listed.</summary>
        private void SettingsDownload(Session session, uint tag)
        {
            EInstitutionSettingsRequest held;
            lock (_institutionLock)
                InstitutionFileSettings.TryGetValue(session.MemberId, out held);
            var reply = new EINSTSettingsPersonalDownloadUMSResponse { lstEINSTSettingsPersonalDownloadUMS = new List<object>() };
            if (held != null)
                reply.lstEINSTSettingsPersonalDownloadUMS.Add(new EINSTSettingsPersonalDownloadUMS
                {
                    BrokerMasterDailyUpload = held.BrokerMasterDailyUpload, AutoRecallTimer = held.AutoRecallTimer, InputFilePath = held.InputFilePath, DealerReferenceID = held.DealerReferenceID,
                    OutputFilePath = held.OutputFilePath, AutoReportGenIntervalTime = held.AutoReportGenIntervalTime, ParentFileUploadMethod = held.ParentFileUploadMethod,
                    SessionEndTime = Setting("Session.SessionEndTime", "23:59:59"), IsRandomization = held.IsRandomization, IsSFTP = held.IsSFTP, SFTPAddress = held.SFTPAddress,
                    SFTPPort = held.SFTPPort, SFTPUserName = held.SFTPUserName, SFTPPassword = held.SFTPPassword, SFTPInputFilePath = held.SFTPInputFilePath,
                    SFTPOutputFilePath = held.SFTPOutputFilePath, IsSFTPPasswordless = held.IsSFTPPasswordless,
                });
            reply.NoOfRec = (short)reply.lstEINSTSettingsPersonalDownloadUMS.Count;
            session.Send(reply, tag);
        }
        #endregion

        #region Reports
        /// <summary>The custom reports (4018) of the session's dealer and those its institution shares.</summary>
        private void ReportsDownload(Session session, uint tag)
        {
            var reply = new EINSTReportsPersonalDownloadUMSResponse { lstEINSTReportsPersonalDownloadUMS = new List<object>() };
            lock (_institutionLock)
                foreach (EInstitutionCustomReportRequest report in CustomReports.Values.Where(r => r.InstId == session.MemberId && (r.DealerId == session.TraderId || r.ShareFlag == "Y")))
                    reply.lstEINSTReportsPersonalDownloadUMS.Add(new EINSTReportsPersonalDownloadUMS
                    {
                        InstId = report.InstId, DealerId = report.DealerId, AUDFlag = report.AUDFlag, ShareFlag = report.ShareFlag ?? string.Empty,
                        LastUpdatedTime = report.LastUpdatedTime ?? string.Empty, ReportName = report.ReportName, Fields = report.Fields,
                    });
            reply.NoOfRec = (short)reply.lstEINSTReportsPersonalDownloadUMS.Count;
            session.Send(reply, tag);
        }

        /// <summary>
        /// A report name belongs to the dealer who made it: adding a name another dealer of the
        /// institution holds gives reply code 1. The flag comes back as its character code.
        /// </summary>
        private void CustomReport(Session session, EInstitutionCustomReportRequest request, uint tag)
        {
            var reply = new EInstitutionCustomReportResponse { AUDFlag = ((int)(string.IsNullOrEmpty(request.AUDFlag) ? ' ' : request.AUDFlag[0])).ToString() };
            var key = Tuple.Create(request.InstId, request.ReportName ?? string.Empty);
            lock (_institutionLock)
            {
                EInstitutionCustomReportRequest held;
                CustomReports.TryGetValue(key, out held);
                if (request.AUDFlag == "A" && held != null)
                {
                    reply.ReplyCode = Rejected;
                    reply.ReplyText = "Report " + request.ReportName + " already exists.";
                }
                else if ((request.AUDFlag == "U" || request.AUDFlag == "D") && (held == null || held.DealerId != request.DealerId))
                {
                    reply.ReplyCode = 2;
                    reply.ReplyText = "Report " + request.ReportName + " is not yours.";
                }
                else if (request.AUDFlag == "A" || request.AUDFlag == "U" || request.AUDFlag == "D")
                {
                    if (request.AUDFlag == "D")
                        CustomReports.Remove(key);
                    else
                        CustomReports[key] = request;
                    reply.ReplyCode = Accepted;
                    reply.ReplyText = "Report " + request.ReportName + (request.AUDFlag == "A" ? " saved." : request.AUDFlag == "U" ? " updated." : " deleted.");
                }
                else
                {
                    reply.ReplyCode = Rejected;
                    reply.ReplyText = "Unknown flag " + request.AUDFlag + ".";
                }
            }
            session.Send(reply, tag);
        }

        /// <summary>
        /// Report 1: the institution's parents; 2: its splits; 3: its splits with trades. Records
        /// (4072), their count (4076) and the reply (4070). Detailed trades (4) are not kept here.
        /// </summary>
        private void MISReport(Session session, EINSTMISRequest request, uint tag)
        {
            var records = new List<object>();
            var reply = new EINSTMISResponse();
            lock (_institutionLock)
            {
                if (request.ReportFlag == 1)
                {
                    foreach (EInstituteParentInstructionRequest parent in Parents.Values.Where(p => p.InstMember == session.MemberId))
                        records.Add(new EINSTMISUMS
                        {
                            ParentInstructionID = parent.ParentInstructionID, ScripCode = parent.ScripCode, TotalParentQuantity = parent.Quantity, ConditionPriceParent = parent.ConditionPrice,
                            TradedQuantity = parent.TradedQuantity, BuyOrSell = parent.BuyOrSell, ISIN = parent.ISIN ?? string.Empty, InstructionTimeStamp = parent.InstructionTimeStamp ?? string.Empty,
                            InstDealerName = DealerName(parent.InstMember, parent.InstTrader), BrokerName = string.Empty, SpiltStatus = string.Empty, TradeTime = string.Empty,
                        });
                }
                else if (request.ReportFlag == 2 || request.ReportFlag == 3)
                {
                    foreach (SplitInstructionDetailsUMSGrp split in Splits.Values.Where(s => s.InstMember == session.MemberId && (request.ReportFlag == 2 || s.TradedQuantity > 0)))
                    {
                        EInstituteParentInstructionRequest parent;
                        Parents.TryGetValue(split.ParentInstructionID, out parent);
                        records.Add(new EINSTMISUMS
                        {
                            SplitInstructionID = split.SplitInstructionID, ParentInstructionID = split.ParentInstructionID, ScripCode = split.ScripCode, TotalSplitQuantity = split.Quantity,
                            TotalParentQuantity = parent == null ? 0 : parent.Quantity, ConditionPriceParent = parent == null ? 0 : parent.ConditionPrice, ConditionPriceSplit = split.ConditionPrice,
                            TradedQuantity = split.TradedQuantity, BuyOrSell = split.BuyOrSell, SpiltStatus = split.InstructionStatus ?? string.Empty, ISIN = string.Empty,
                            InstructionTimeStamp = split.InstructionTimeStamp ?? string.Empty, InstDealerName = DealerName(split.InstMember, split.InstTrader), BrokerName = split.BoltMember.ToString(), TradeTime = string.Empty,
                        });
                    }
                }
            }
            if (request.ReportFlag < 1 || request.ReportFlag > 3)
            {
                reply.ReplyCode = Rejected;
                reply.ReplyText = "No records for report " + request.ReportFlag + ".";
                session.Send(reply, tag);
                return;
            }
            for (int i = 0; i < records.Count; i += 50)
            {
                var page = new EINSTMISUMSResponse { lstEINSTMISUMS = records.Skip(i).Take(50).ToList() };
                page.NoOfRec = (short)page.lstEINSTMISUMS.Count;
                session.Send(page, tag);
            }
            session.Send(new EEndOfDownloadMISDetails { NoOfRecords = records.Count }, tag);
            reply.ReplyCode = Accepted;
            reply.ReplyText = records.Count + " records.";
            session.Send(reply, tag);
        }

        private string DealerName(int institution, int dealer)
        {
            EInstDealerRegistrationRequest user;
            return Registrations.TryGetValue(Tuple.Create(institution, dealer), out user) ? user.DealerName : dealer.ToString();
        }

        private void EODBOD(Session session, uint tag)
        {
            session.Send(new EApplicationEODBODReply
            {
                ReplyCode = Accepted,
                NextTrading = DateTime.Today.AddDays(1).ToString("yyyy-MM-dd"),
                BODStartTime = DateTime.Today.ToString("yyyy-MM-dd") + " " + Setting("Session.BODStartTime", "08:00:00"),
                SessionStartTime = DateTime.Today.ToString("yyyy-MM-dd") + " " + Setting("Session.SessionStartTime", "00:00:00"),
                SessionEndTime = DateTime.Today.ToString("yyyy-MM-dd") + " " + Setting("Session.SessionEndTime", "23:59:59"),
                EODStartTime = DateTime.Today.ToString("yyyy-MM-dd") + " " + Setting("Session.EODStartTime", "23:59:59"),
            }, tag);
        }
        #endregion
    }
}
