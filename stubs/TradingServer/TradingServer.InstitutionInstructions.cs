// Stand-in server (TradingServer.cs) as the institution server: parent and split instructions
// kept, added, modified and deleted; each split pushed (4033) to the broker it names, the
// broker's accept or reject answered (4034) and pushed back to the institution; a split the
// broker has not answered recalled; the splits and
// each split's versions downloaded (4042); other-terminal
// hand-overs and positions; chat relayed between the users named; news broadcast to every
// institution session; scheme allocations of parents and splits; dealer/trader registration,
// mappings and clones, empanelled brokers,
// limits and rights kept, and the users' personal download: the member's users (the users file's
// and those registered), the brokers to an institution (4019), its parents (4041) and their
// allocations (4061), a broker's hand-overs to other terminals and their positions (4043,
// 4044), the day's news (4047) and the user's chat (4074).
using System;
using System.Collections.Generic;
using System.Linq;
using CommonFrontEnd.ETILib;
using CommonFrontEnd.Model.ETIMessageStructure;

namespace TradingServer
{
    public partial class TradingServer
    {
        private static readonly bool InstitutionHandlers =
            Handle(4014, (session, request, tag) => session.Server.RegisterDealer(session, (EInstDealerRegistrationRequest)request, tag)) &&
            Handle(4015, (session, request, tag) => session.Server.DealerDownload(session, tag)) &&
            Handle(4019, (session, request, tag) => session.Server.MemberDownload(session, tag)) &&
            Handle(4041, (session, request, tag) => session.Server.ParentDownload(session, (EInstitutePersonalDownloadParentInstructionRequest)request, tag)) &&
            Handle(4043, (session, request, tag) => session.Server.OtherTerminalDownload(session, tag)) &&
            Handle(4044, (session, request, tag) => session.Server.OtherTerminalPositionDownload(session, tag)) &&
            Handle(4047, (session, request, tag) => session.Server.NewsDownload(session, tag)) &&
            Handle(4061, (session, request, tag) => session.Server.AllocationDownload(session, (EInstitutePersonalDownloadParentAllocationRequest)request, tag)) &&
            Handle(4074, (session, request, tag) => session.Server.ChatDownload(session, tag)) &&
            Handle(4020, (session, request, tag) => session.Server.MapDealerTrader(session, (EInstituteDealerTraderMappingRequest)request, tag)) &&
            Handle(4021, (session, request, tag) => session.Server.MappedTraders(session, (EInstituteSelectedDealerMappedTraderRequest)request, tag)) &&
            Handle(4024, (session, request, tag) => session.Server.CloneMapping(session, (EInstituteDealerCloneMappingRequest)request, tag)) &&
            Handle(4031, (session, request, tag) => session.Server.ParentInstruction(session, (EInstituteParentInstructionRequest)request, tag)) &&
            Handle(4032, (session, request, tag) => session.Server.SplitInstruction(session, (EInstituteSplitInstructionRequest)request, tag)) &&
            Handle(4034, (session, request, tag) => session.Server.AcceptRejectSplit(session, (ETraderSplitInstructionRequest)request, tag)) &&
            Handle(4042, (session, request, tag) => session.Server.SplitDownload(session, (EInstitutePersonalDownloadSplitInstructionRequest)request, tag)) &&
            Handle(4037, (session, request, tag) => session.Server.OtherTerminalOrder(session, (EOtherTerminalOrderRequest)request, tag)) &&
            Handle(4038, (session, request, tag) => session.Server.OtherTerminalPosition(session, (EOtherTerminalPositionRequest)request, tag)) &&
            Handle(4046, (session, request, tag) => session.Server.BroadcastNews(session, (EBCastINSTNewsRequest)request, tag)) &&
            Handle(4051, (session, request, tag) => session.Server.Allocate(session, (EOTParentAllocationRequest)request, tag)) &&
            Handle(4073, (session, request, tag) => session.Server.RelayChat(session, (InstChatRequest)request, tag));

        private readonly object _institutionLock = new object();
        private int _lastParentID;
        private int _lastSplitID;
        /// <summary>Parent instructions by ID.</summary>
        public readonly Dictionary<int, EInstituteParentInstructionRequest> Parents = new Dictionary<int, EInstituteParentInstructionRequest>();
        /// <summary>Split instructions by ID, as last pushed.</summary>
        public readonly Dictionary<int, SplitInstructionDetailsUMSGrp> Splits = new Dictionary<int, SplitInstructionDetailsUMSGrp>();
        /// <summary>Every version of each split (added, changed, deleted, answered), oldest first.</summary>
        public readonly Dictionary<int, List<SplitInstructionDetailsUMSGrp>> SplitHistory = new Dictionary<int, List<SplitInstructionDetailsUMSGrp>>();
        /// <summary>Registered dealers and traders by (member, dealer/trader).</summary>
        public readonly Dictionary<Tuple<int, int>, EInstDealerRegistrationRequest> Registrations = new Dictionary<Tuple<int, int>, EInstDealerRegistrationRequest>();
        /// <summary>The brokers (member IDs) mapped to each dealer identifier.</summary>
        public readonly Dictionary<int, List<int>> Mappings = new Dictionary<int, List<int>>();
        /// <summary>Scheme allocations by "parentID_splitID_scheme" (split -1 for a parent's own).</summary>
        public readonly Dictionary<string, EOTParentAllocationRequest> Allocations = new Dictionary<string, EOTParentAllocationRequest>();
        /// <summary>Other-terminal positions by "splitID_identifier".</summary>
        public readonly Dictionary<string, EOtherTerminalPositionRequest> Positions = new Dictionary<string, EOtherTerminalPositionRequest>();
        /// <summary>Hand-overs to other terminals by split ID, as last taken.</summary>
        public readonly Dictionary<int, EOtherTerminalOrderRequest> OtherTerminalOrders = new Dictionary<int, EOtherTerminalOrderRequest>();
        /// <summary>Every version of each parent (added, changed, deleted), oldest first.</summary>
        public readonly Dictionary<int, List<EInstitutePersonalDownloadParentInstruction>> ParentHistory = new Dictionary<int, List<EInstitutePersonalDownloadParentInstruction>>();
        /// <summary>The day's news and chat messages, in order.</summary>
        public readonly List<EBCastINSTNewsRequestUMS> News = new List<EBCastINSTNewsRequestUMS>();
        public readonly List<InstChatRequestUMS> Chats = new List<InstChatRequestUMS>();

        private static string Stamp()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }

        private IEnumerable<Session> INSTSessionsOf(int memberId, int traderId)
        {
            return Sessions(ServerKind.INST).Where(s => s.MemberId == memberId && (traderId < 0 || s.TraderId == traderId));
        }

        #region Users
        private void RegisterDealer(Session session, EInstDealerRegistrationRequest request, uint tag)
        {
            var reply = new EInstDealerRegistrationResponse { DealerID = request.DealerID, SourceMember = session.MemberId, SourceTrader = session.TraderId };
            var key = Tuple.Create(request.MemberID, request.DealerID);
            lock (_institutionLock)
            {
                if (request.AUDFlag == "A" && Registrations.ContainsKey(key))
                {
                    reply.ReplyCode = Rejected;
                    reply.ReplyText = "User " + request.DealerID + " already exists.";
                }
                else if ((request.AUDFlag == "U" || request.AUDFlag == "D") && !Registrations.ContainsKey(key))
                {
                    reply.ReplyCode = Rejected;
                    reply.ReplyText = "User " + request.DealerID + " does not exist.";
                }
                else
                {
                    if (request.AUDFlag == "D")
                        Registrations.Remove(key);
                    else
                        Registrations[key] = request;
                    reply.ReplyCode = Accepted;
                    reply.ReplyText = request.AUDFlag == "A" ? "User registered successfully." : request.AUDFlag == "U" ? "User updated successfully." : "User deleted successfully.";
                }
            }
            session.Send(reply, tag);
        }

        /// <summary>
        /// The users the server knows: those registered (4014), and the other users of the users
        /// file by their ids (type and dealer role from the file's role).
        /// </summary>
        private List<EInstDealerRegistrationRequest> KnownUsers()
        {
            var known = new Dictionary<Tuple<int, int>, EInstDealerRegistrationRequest>();
            lock (Users)
                foreach (User user in Users)
                    known[Tuple.Create(user.MemberId, user.TraderId)] = new EInstDealerRegistrationRequest
                    {
                        MemberID = user.MemberId, DealerID = user.TraderId, UserStatus = 1, UserType = UserTypeOf(user.Role), Role = DealerRoleOf(user.Role),
                        InstName = "Member " + user.MemberId, DealerName = "User " + user.MemberId + "-" + user.TraderId, ShortName = "U" + user.MemberId + "-" + user.TraderId,
                        SebiRegNo = "INZ" + user.MemberId.ToString("000000000"), Branch = "", EmailID = "", PriMobileNo = "", SecondaryMobNo = "", ConnIP1 = "", ConnIP2 = "", InternalID = "", UserRights = "",
                    };
            lock (_institutionLock)
                foreach (KeyValuePair<Tuple<int, int>, EInstDealerRegistrationRequest> registered in Registrations)
                    known[registered.Key] = registered.Value;
            return known.Values.OrderBy(u => u.MemberID).ThenBy(u => u.DealerID).ToList();
        }

        /// <summary>UserType: 1 and 2 a broker's admin and trader, 3 an institution's admin, 4 its dealer.</summary>
        private static short UserTypeOf(string role)
        {
            return (short)(role == "Admin" ? 1 : role == "Trader" ? 2 : role == "InstAdmin" ? 3 : 4);
        }

        /// <summary>The dealer role of the logon reply and the user download: 0 dealer, 1 chief dealer, 2 fund manager.</summary>
        private static short DealerRoleOf(string role)
        {
            return (short)(role == "InstAdmin" ? 1 : role == "FundManager" ? 2 : 0);
        }

        /// <summary>The users of the member or institution of the session.</summary>
        private void DealerDownload(Session session, uint tag)
        {
            var reply = new EINSTPersonalDownloadUMSResponse { lstEINSTDealerPErsonalDownloadUMS = new List<object>() };
            foreach (EInstDealerRegistrationRequest user in KnownUsers().Where(r => r.MemberID == session.MemberId))
            {
                reply.lstEINSTDealerPErsonalDownloadUMS.Add(new EINSTDealerPErsonalDownloadUMS
                {
                    MemberID = user.MemberID, DealerID = user.DealerID, UserStatus = user.UserStatus, UserType = user.UserType, InstName = user.InstName,
                    DealerName = user.DealerName, ShortName = user.ShortName, Branch = user.Branch, EmailID = user.EmailID, PriMobileNo = user.PriMobileNo,
                    SecondaryMobNo = user.SecondaryMobNo, ConnIP1 = user.ConnIP1, ConnIP2 = user.ConnIP2, Role = user.Role, InternalID = user.InternalID, UserRights = user.UserRights,
                });
            }
            reply.NoOfRec = (short)reply.lstEINSTDealerPErsonalDownloadUMS.Count;
            session.Send(reply, tag);
        }

        /// <summary>The brokers' users (their admins and traders), whether logged on here, with their SEBI registrations.</summary>
        private void MemberDownload(Session session, uint tag)
        {
            var reply = new EINSTPersonalDownloadMemberUMSResponse { lstEINSTMemberPersonalDownloadUMS = new List<object>() };
            foreach (EInstDealerRegistrationRequest user in KnownUsers().Where(r => r.UserType == 1 || r.UserType == 2))
            {
                reply.lstEINSTMemberPersonalDownloadUMS.Add(new EINSTMemberPersonalDownloadUMS
                {
                    MemberID = user.MemberID, DealerID = user.DealerID, UserStatus = user.UserStatus, UserType = user.UserType, InstName = user.InstName,
                    DealerName = user.DealerName, ShortName = user.ShortName, Branch = user.Branch, EmailID = user.EmailID, PriMobileNo = user.PriMobileNo,
                    SecondaryMobNo = user.SecondaryMobNo, ConnIP1 = user.ConnIP1, ConnIP2 = user.ConnIP2, SebiRegNo = user.SebiRegNo, InternalID = user.InternalID,
                    IsLoggedIn = INSTSessionsOf(user.MemberID, user.DealerID).Any(s => s.LoggedOn) ? "1" : "0",
                });
            }
            reply.NoOfRec = (short)reply.lstEINSTMemberPersonalDownloadUMS.Count;
            session.Send(reply, tag);
        }

        private void MapDealerTrader(Session session, EInstituteDealerTraderMappingRequest request, uint tag)
        {
            var reply = new EInstituteDealerTraderMappingResponse();
            lock (_institutionLock)
            {
                List<int> brokers;
                if (!Mappings.TryGetValue(request.MapDealerID, out brokers))
                    Mappings[request.MapDealerID] = brokers = new List<int>();
                if (request.Flag == "D")
                {
                    reply.ReplyCode = brokers.Remove(request.MapSessionID) ? Accepted : Rejected;
                }
                else if (brokers.Contains(request.MapSessionID))
                {
                    reply.ReplyCode = Rejected;
                }
                else
                {
                    brokers.Add(request.MapSessionID);
                    reply.ReplyCode = Accepted;
                }
            }
            session.Send(reply, tag);
        }

        private void MappedTraders(Session session, EInstituteSelectedDealerMappedTraderRequest request, uint tag)
        {
            var reply = new EInstituteSelectedDealerMappedTraderUMSResponse { MappedTraderList = new List<object>() };
            lock (_institutionLock)
            {
                List<int> brokers;
                if (Mappings.TryGetValue(request.MapDealerID, out brokers))
                {
                    foreach (int broker in brokers)
                        reply.MappedTraderList.Add(new EInstituteSelectedDealerMappedTrader { SessionID = broker, EmpaneledBrokerStatus = 1, EmpaneledBrokerType = 1 });
                }
            }
            session.Send(reply, tag);
        }

        private void CloneMapping(Session session, EInstituteDealerCloneMappingRequest request, uint tag)
        {
            var reply = new EInstituteDealerCloneMappingResponse();
            lock (_institutionLock)
            {
                List<int> source;
                if (!Mappings.TryGetValue(request.SourceDealerID, out source))
                {
                    reply.ReplyCode = Rejected;
                    reply.ReplyText = "No mapping exists.";
                }
                else
                {
                    // The targets are dealer IDs (the last four digits of an identifier,
                    // institution * 10000 + dealer), comma separated.
                    int institution = request.SourceDealerID / 10000;
                    foreach (string target in (request.TargetDealerID ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        int dealer;
                        if (int.TryParse(target.Trim(), out dealer))
                            Mappings[institution * 10000 + dealer] = new List<int>(source);
                    }
                    reply.ReplyCode = Accepted;
                    reply.ReplyText = "Mapping cloned successfully.";
                }
            }
            session.Send(reply, tag);
        }
        #endregion

        #region Instructions
        private void ParentInstruction(Session session, EInstituteParentInstructionRequest request, uint tag)
        {
            var reply = new EInstituteParentInstructionResponse { InstructionTimeStamp = Stamp() };
            lock (_institutionLock)
            {
                if (request.AUDFlag == "A")
                {
                    request.ParentInstructionID = ++_lastParentID;
                    Parents[request.ParentInstructionID] = request;
                    reply.ReplyCode = Accepted;
                    reply.ReplyText = "Parent instruction added.";
                }
                else if (!Parents.ContainsKey(request.ParentInstructionID))
                {
                    reply.ReplyCode = Rejected;
                    reply.ReplyText = "Parent instruction " + request.ParentInstructionID + " does not exist.";
                }
                else if (request.AUDFlag == "D" && Splits.Values.Any(s => s.ParentInstructionID == request.ParentInstructionID && s.InstructionStatus == "AR"))
                {
                    reply.ReplyCode = Rejected;
                    reply.ReplyText = "Splits of the parent are awaiting response.";
                }
                else
                {
                    Parents[request.ParentInstructionID] = request;
                    reply.ReplyCode = Accepted;
                    reply.ReplyText = request.AUDFlag == "D" ? "Parent instruction deleted." : "Parent instruction updated.";
                }
                if (reply.ReplyCode == Accepted)
                    KeepVersion(request, reply.InstructionTimeStamp);
            }
            reply.ParentInstructionID = request.ParentInstructionID;
            session.Send(reply, tag);
        }

        /// <summary>
        /// Keeps the split (a new one gets its ID; a change or delete must name a kept one; a
        /// recall, status ARR, one the broker has not answered, which becomes R or, auto, ARS),
        /// answers the institution with the broker it went to and pushes it to that broker: the
        /// one it names, or under randomization (no broker named) one mapped to the dealer.
        /// </summary>
        private void SplitInstruction(Session session, EInstituteSplitInstructionRequest request, uint tag)
        {
            var reply = new EInstituteSplitInstructionResponse { InstructionTimeStamp = Stamp(), ParentInstructionID = request.ParentInstructionID };
            SplitInstructionDetailsUMSGrp split = null;
            lock (_institutionLock)
            {
                EInstituteParentInstructionRequest parent;
                if (!Parents.TryGetValue(request.ParentInstructionID, out parent))
                {
                    reply.ReplyCode = Rejected;
                    reply.ReplyText = "Parent instruction " + request.ParentInstructionID + " does not exist.";
                    session.Send(reply, tag);
                    return;
                }
                if (request.InstructionStatus == "ARR")
                {
                    // A recall (auto: AutoRecallStatus 1) of a split the broker has not answered.
                    if (!Splits.TryGetValue(request.SplitInstructionID, out split) || split.InstructionStatus != "AR")
                    {
                        reply.ReplyCode = Rejected;
                        reply.ReplyText = "Split instruction " + request.SplitInstructionID + " is not awaiting the broker's response.";
                        session.Send(reply, tag);
                        return;
                    }
                }
                else if (request.AUDFlag == "A")
                {
                    long split_ = Splits.Values.Where(s => s.ParentInstructionID == parent.ParentInstructionID && s.InstructionStatus != "Rejected").Sum(s => s.Quantity - s.DeletedQuantity);
                    if (split_ + request.Quantity > parent.Quantity)
                    {
                        reply.ReplyCode = Rejected;
                        reply.ReplyText = "Split quantity exceeds the parent's pending quantity.";
                        session.Send(reply, tag);
                        return;
                    }
                    if (request.BoltMember <= 0)
                    {
                        // Randomization: the broker mapped to the dealer with the fewest splits.
                        List<int> brokers;
                        if (!Mappings.TryGetValue(request.InstMember * 10000 + request.InstTrader, out brokers) || brokers.Count == 0)
                        {
                            reply.ReplyCode = Rejected;
                            reply.ReplyText = "No broker is mapped to the dealer.";
                            session.Send(reply, tag);
                            return;
                        }
                        request.BoltMember = brokers.OrderBy(b => Splits.Values.Count(x => x.BoltMember == b)).First();
                        request.BoltTrader = -1;
                    }
                    request.SplitInstructionID = ++_lastSplitID;
                }
                else if (!Splits.ContainsKey(request.SplitInstructionID))
                {
                    reply.ReplyCode = Rejected;
                    reply.ReplyText = "Split instruction " + request.SplitInstructionID + " does not exist.";
                    session.Send(reply, tag);
                    return;
                }
                if (request.InstructionStatus == "ARR")
                {
                    split.InstructionStatus = request.AutoRecallStatus == 1 ? "ARS" : "R";
                    split.AutoRecallStatus = request.AutoRecallStatus;
                }
                else
                {
                    split = ToSplitRecord(request);
                    split.InstructionStatus = "AR";
                }
                split.InstructionTimeStamp = reply.InstructionTimeStamp;
                Splits[split.SplitInstructionID] = split;
                KeepVersion(split);
            }
            reply.SplitInstructionID = split.SplitInstructionID;
            reply.TargetMember = split.BoltMember;
            reply.TargetTrader = split.BoltTrader;
            reply.ReplyCode = Accepted;
            reply.ReplyText = "Split instruction sent to the broker.";
            session.Send(reply, tag);
            var ums = new SplitInstructionDetailsUMS { NoOfRecords = 1, lstSplitInstructionDetailsUMSGrp = new List<object> { split } };
            foreach (Session broker in INSTSessionsOf(split.BoltMember, split.BoltTrader > 0 ? split.BoltTrader : -1))
                broker.Send(ums, 0);
        }

        private static SplitInstructionDetailsUMSGrp ToSplitRecord(EInstituteSplitInstructionRequest r)
        {
            return new SplitInstructionDetailsUMSGrp
            {
                ParentInstructionID = r.ParentInstructionID, SplitInstructionID = r.SplitInstructionID, ScripCode = r.ScripCode,
                DisclosedQuantity = r.DisclosedQuantity, Duration = r.Duration, Interval = r.Interval, MaxVolume = r.MaxVolume,
                ConditionPrice = r.ConditionPrice, InstMember = r.InstMember, InstTrader = r.InstTrader, BoltMember = r.BoltMember,
                BoltTrader = r.BoltTrader, RetentionType = r.RetentionType, Quantity = r.Quantity, SplitIncreamentalQuantity = r.SplitIncreamentalQuantity,
                AcceptedQuantity = r.AcceptedQuantity, DeletedQuantity = r.DeletedQuantity, TradedQuantity = r.TradedQuantity,
                IsStartTime = r.IsStartTime, IsEndTimeEOD = r.IsEndTimeEOD, IsEndTimeCustom = r.IsEndTimeCustom, IsMaxVolume = r.IsMaxVolume,
                IsOnlineUMS = "Y", PriceCondition = r.PriceCondition, InstructionType = r.InstructionType, BuyOrSell = r.BuyOrSell,
                CopyParentInst = r.CopyParentInst, AUDFlag = r.AUDFlag, IsManualInstruction = r.IsManualInstruction, StartTime = r.StartTime,
                EndTime = r.EndTime, Account = r.Account, Instruction = r.Instruction, ReplyText = string.Empty, Filler4 = r.Filler4,
                IsDeleted = r.AUDFlag == "D" ? "Y" : "N", CreatedMemberBy = r.CreatedMemberBy, CreatedTraderBy = r.CreatedTraderBy,
                UpdatedMemberBy = r.UpdatedMemberBy, UpdatedTraderBy = r.UpdatedTraderBy, FundManagerId = r.FundManagerId, ISIN = r.ISIN,
                ExecuteExch = r.ExecuteExch, ListedExch = r.ListedExch, Priority = r.Priority, IsRandomization = r.IsRandomization,
                CharFiller1 = string.Empty, CharFiller2 = string.Empty, Reason2 = string.Empty, FirstTradeTime = string.Empty,
                LastTradeTime = string.Empty, RejectionReason = string.Empty,
            };
        }

        /// <summary>
        /// The broker accepts or rejects a split pushed to it: the split takes the status, the
        /// broker gets the reply and the institution the split with its new status.
        /// </summary>
        private void AcceptRejectSplit(Session session, ETraderSplitInstructionRequest request, uint tag)
        {
            var reply = new ETraderSplitInstructionResponse { InstructionTimeStamp = Stamp(), SplitInstructionID = request.SplitInstructionID, ParentInstructionID = request.ParentInstructionID };
            SplitInstructionDetailsUMSGrp split;
            lock (_institutionLock)
            {
                if (!Splits.TryGetValue(request.SplitInstructionID, out split) || split.BoltMember != session.MemberId)
                {
                    reply.ReplyCode = Rejected;
                    reply.ReplyText = "Split instruction " + request.SplitInstructionID + " is not with this broker.";
                    session.Send(reply, tag);
                    return;
                }
                if (split.InstructionStatus != "AR")
                {
                    reply.ReplyCode = Rejected;
                    reply.ReplyText = "Split instruction already answered.";
                    session.Send(reply, tag);
                    return;
                }
                split.InstructionStatus = request.InstructionStatus == "Accepted" ? "Accepted" : "Rejected";
                split.AcceptedQuantity = split.InstructionStatus == "Accepted" ? split.Quantity : 0;
                split.RejectionReason = request.RejectionReason ?? string.Empty;
                split.InstructionTimeStamp = reply.InstructionTimeStamp;
                KeepVersion(split);
            }
            reply.ReplyCode = Accepted;
            reply.ReplyText = "Split instruction " + split.InstructionStatus.ToLower() + ".";
            session.Send(reply, tag);
            var ums = new SplitInstructionDetailsUMS { NoOfRecords = 1, lstSplitInstructionDetailsUMSGrp = new List<object> { split } };
            foreach (Session institution in INSTSessionsOf(split.InstMember, split.InstTrader))
                institution.Send(ums, 0);
        }

        /// <summary>Keeps the parent as the server took it, stamped, among its versions.</summary>
        private void KeepVersion(EInstituteParentInstructionRequest parent, string stamp)
        {
            parent.InstructionTimeStamp = stamp;
            List<EInstitutePersonalDownloadParentInstruction> versions;
            if (!ParentHistory.TryGetValue(parent.ParentInstructionID, out versions))
                ParentHistory[parent.ParentInstructionID] = versions = new List<EInstitutePersonalDownloadParentInstruction>();
            versions.Add(CopyAs<EInstitutePersonalDownloadParentInstruction>(parent));
        }

        /// <summary>A download record with the fields of the request it was kept from.</summary>
        private static T CopyAs<T>(object held) where T : new()
        {
            var record = new T();
            foreach (System.Reflection.PropertyInfo field in typeof(T).GetProperties())
            {
                System.Reflection.PropertyInfo from = held.GetType().GetProperty(field.Name);
                if (from != null && from.PropertyType == field.PropertyType && field.CanWrite)
                    field.SetValue(record, from.GetValue(held));
            }
            return record;
        }

        /// <summary>
        /// The parent download (4041) of the institution: every version of the parent named (its
        /// Parent Info), else its parents as they stand; one message, tagged as the request.
        /// </summary>
        private void ParentDownload(Session session, EInstitutePersonalDownloadParentInstructionRequest request, uint tag)
        {
            List<object> records;
            lock (_institutionLock)
            {
                List<EInstitutePersonalDownloadParentInstruction> versions;
                IEnumerable<EInstitutePersonalDownloadParentInstruction> found = request.ParentInstructionID > 0
                    ? (ParentHistory.TryGetValue(request.ParentInstructionID, out versions) ? versions : Enumerable.Empty<EInstitutePersonalDownloadParentInstruction>())
                    : ParentHistory.Values.Select(v => PendingNow((EInstitutePersonalDownloadParentInstruction)CloneMessage.Invoke(v.Last(), null)));
                records = found.Where(p => p.InstMember == session.MemberId).Cast<object>().ToList();
            }
            session.Send(new ParentInstructionDetailsUMS { NoOfRecords = (short)records.Count, ParentInstructionList = records }, tag);
        }

        /// <summary>A parent's pending quantity: what its splits (but those rejected) have not taken.</summary>
        private EInstitutePersonalDownloadParentInstruction PendingNow(EInstitutePersonalDownloadParentInstruction parent)
        {
            parent.PendingQuantity = parent.Quantity - Splits.Values.Where(s => s.ParentInstructionID == parent.ParentInstructionID && s.InstructionStatus != "Rejected").Sum(s => s.Quantity - s.DeletedQuantity);
            return parent;
        }

        private static SplitInstructionDetailsUMSGrp Copy(SplitInstructionDetailsUMSGrp split)
        {
            return (SplitInstructionDetailsUMSGrp)ETIMessage.Decode(ETIMessage.Encode(0, 0, split, false), typeof(SplitInstructionDetailsUMSGrp));
        }

        private void KeepVersion(SplitInstructionDetailsUMSGrp split)
        {
            List<SplitInstructionDetailsUMSGrp> versions;
            if (!SplitHistory.TryGetValue(split.SplitInstructionID, out versions))
                SplitHistory[split.SplitInstructionID] = versions = new List<SplitInstructionDetailsUMSGrp>();
            versions.Add(Copy(split));
        }

        /// <summary>
        /// The split download (4042) of the institution or the broker of the splits: every
        /// version of the split named (its history) in one message, else the splits as they
        /// stand, of the parent named or of all parents, one record a message (IsOnlineUMS "N");
        /// tagged as the request.
        /// </summary>
        private void SplitDownload(Session session, EInstitutePersonalDownloadSplitInstructionRequest request, uint tag)
        {
            List<SplitInstructionDetailsUMSGrp> records;
            lock (_institutionLock)
            {
                IEnumerable<SplitInstructionDetailsUMSGrp> found;
                List<SplitInstructionDetailsUMSGrp> versions;
                if (request.SplitInstructionID > 0)
                    found = SplitHistory.TryGetValue(request.SplitInstructionID, out versions) ? versions : Enumerable.Empty<SplitInstructionDetailsUMSGrp>();
                else
                    found = Splits.Values.Where(s => request.ParentInstructionID <= 0 || s.ParentInstructionID == request.ParentInstructionID);
                records = found.Where(s => s.InstMember == session.MemberId || s.BoltMember == session.MemberId).Select(Copy).ToList();
            }
            foreach (SplitInstructionDetailsUMSGrp record in records)
                record.IsOnlineUMS = "N";
            if (request.SplitInstructionID > 0 && records.Count > 0)
            {
                session.Send(new SplitInstructionDetailsUMS { NoOfRecords = (short)records.Count, lstSplitInstructionDetailsUMSGrp = records.Cast<object>().ToList() }, tag);
                return;
            }
            foreach (SplitInstructionDetailsUMSGrp record in records)
                session.Send(new SplitInstructionDetailsUMS { NoOfRecords = 1, lstSplitInstructionDetailsUMSGrp = new List<object> { record } }, tag);
        }

        private void OtherTerminalOrder(Session session, EOtherTerminalOrderRequest request, uint tag)
        {
            var reply = new EOtherTerminalOrderResponse { SplitInstructionID = request.SplitInstructionID, InstructionTimeStamp = Stamp() };
            lock (_institutionLock)
            {
                SplitInstructionDetailsUMSGrp split;
                bool known = Splits.TryGetValue(request.SplitInstructionID, out split) && split.InstructionStatus == "Accepted";
                reply.ReplyCode = known ? Accepted : Rejected;
                reply.ReplyText = known ? "Quantity assigned to the other terminal." : "Split instruction is not accepted.";
                if (known)
                {
                    request.InstructionTimeStamp = reply.InstructionTimeStamp;
                    OtherTerminalOrders[request.SplitInstructionID] = request;
                }
            }
            session.Send(reply, tag);
        }

        /// <summary>The hand-overs of the broker's splits to other terminals (4043).</summary>
        private void OtherTerminalDownload(Session session, uint tag)
        {
            List<object> records;
            lock (_institutionLock)
                records = OtherTerminalOrders.Values.Where(o => Splits.ContainsKey(o.SplitInstructionID) && Splits[o.SplitInstructionID].BoltMember == session.MemberId)
                    .Select(o => (object)CopyAs<EOtherTerminalOrderPDUMSRepeat>(o)).ToList();
            session.Send(new EOtherTerminalOrderPDUMS { NoOfRecords = (short)records.Count, EOtherTerminalOrderPDUMSRepeat = records }, tag);
        }

        /// <summary>The other terminals' positions of the broker's splits (4044).</summary>
        private void OtherTerminalPositionDownload(Session session, uint tag)
        {
            List<object> records;
            lock (_institutionLock)
                records = Positions.Values.Where(p => Splits.ContainsKey(p.SplitInstructionID) && Splits[p.SplitInstructionID].BoltMember == session.MemberId)
                    .Select(p => (object)CopyAs<EOtherTerminalPositionPDUMSRepeat>(p)).ToList();
            session.Send(new EOtherTerminalPositionPDUMS { NoOfRecords = (short)records.Count, EOtherTerminalPositionPDUMSRepeat = records }, tag);
        }

        private void OtherTerminalPosition(Session session, EOtherTerminalPositionRequest request, uint tag)
        {
            var reply = new EOtherTerminalPositionResponse { SplitInstructionID = request.SplitInstructionID, InstructionTimeStamp = Stamp() };
            lock (_institutionLock)
            {
                SplitInstructionDetailsUMSGrp split;
                if (!Splits.TryGetValue(request.SplitInstructionID, out split) || request.Qty > split.Quantity)
                {
                    reply.ReplyCode = Rejected;
                    reply.ReplyText = "Position exceeds the split instruction.";
                }
                else
                {
                    Positions[request.SplitInstructionID + "_" + request.UniqueIdentifierID] = request;
                    split.TradedQuantity = Positions.Where(p => p.Value.SplitInstructionID == request.SplitInstructionID).Sum(p => p.Value.Qty);
                    reply.ReplyCode = Accepted;
                    reply.ReplyText = "Position kept.";
                }
            }
            session.Send(reply, tag);
        }
        #endregion

        #region Allocations
        /// <summary>
        /// Allocates a parent's quantity (split -1) or a split's to a scheme: added, changed or
        /// deleted; what all schemes hold may not pass the parent's or the split's quantity.
        /// </summary>
        private void Allocate(Session session, EOTParentAllocationRequest request, uint tag)
        {
            string key = request.ParentInstructionID + "_" + request.SplitInstructionID + "_" + request.SchemeName;
            var reply = new EOTParentAllocationResponse { InstructionTimeStamp = Stamp(), charFiller1 = string.Empty };
            lock (_institutionLock)
            {
                EInstituteParentInstructionRequest parent;
                SplitInstructionDetailsUMSGrp split = null;
                long limit = 0;
                if (!Parents.TryGetValue(request.ParentInstructionID, out parent))
                    reply.ReplyText = "Parent instruction " + request.ParentInstructionID + " does not exist.";
                else if (request.SplitInstructionID > 0 && (!Splits.TryGetValue(request.SplitInstructionID, out split) || split.ParentInstructionID != parent.ParentInstructionID))
                    reply.ReplyText = "Split instruction " + request.SplitInstructionID + " does not exist.";
                else
                    limit = split != null ? split.Quantity : parent.Quantity;
                if (reply.ReplyText == null)
                {
                    long others = Allocations.Where(a => a.Key != key && a.Value.ParentInstructionID == request.ParentInstructionID && a.Value.SplitInstructionID == request.SplitInstructionID).Sum(a => a.Value.AllocatedQuantity);
                    if (request.AUDFlag == "D")
                    {
                        if (Allocations.Remove(key))
                            reply.ReplyText = "Allocation deleted.";
                        else
                            reply.ReplyText = "No allocation of " + request.SchemeName + ".";
                    }
                    else if (request.AllocatedQuantity <= 0 || others + request.AllocatedQuantity > limit)
                        reply.ReplyText = "Allocated quantity exceeds the instruction's quantity of " + limit + ".";
                    else
                    {
                        Allocations[key] = request;
                        reply.ReplyText = "Allocation saved.";
                    }
                }
                reply.ReplyCode = reply.ReplyText == "Allocation saved." || reply.ReplyText == "Allocation deleted." ? Accepted : Rejected;
            }
            session.Send(reply, tag);
        }
        /// <summary>
        /// The allocations (4061) of the institution's parents and splits, or of the broker's
        /// splits, of the parent or split named (0: all).
        /// </summary>
        private void AllocationDownload(Session session, EInstitutePersonalDownloadParentAllocationRequest request, uint tag)
        {
            var records = new List<object>();
            lock (_institutionLock)
            {
                foreach (EOTParentAllocationRequest allocation in Allocations.Values)
                {
                    EInstituteParentInstructionRequest parent;
                    if (!Parents.TryGetValue(allocation.ParentInstructionID, out parent) || (request.ParentInstructionID > 0 && allocation.ParentInstructionID != request.ParentInstructionID)
                        || (request.SplitInstructionID > 0 && allocation.SplitInstructionID != request.SplitInstructionID)
                        || (parent.InstMember != session.MemberId && allocation.BoltMember != session.MemberId))
                        continue;
                    records.Add(new EInstitutePersonalDownloadParentInstructionAllocation
                    {
                        ParentInstructionID = allocation.ParentInstructionID, SplitInstructionID = allocation.SplitInstructionID, InstMember = parent.InstMember, InstTrader = parent.InstTrader,
                        BoltMember = allocation.BoltMember, BoltTrader = allocation.BoltTrader, AUDFlag = allocation.AUDFlag, charFiller = allocation.charFiller ?? string.Empty,
                        AllocatedQuantity = allocation.AllocatedQuantity, SchemeName = allocation.SchemeName, InstructionTimeStamp = Stamp(),
                    });
                }
            }
            session.Send(new ParentInstructionAllocationDetailsUMS { NoOfRecords = (short)records.Count, ParentAllocationList = records }, tag);
        }
        #endregion

        #region Chat and news
        /// <summary>
        /// Passes the message to the user it names (TargetMember/TargetTrader) and echoes it to
        /// the sender, who shows its own line from the echo.
        /// </summary>
        private void RelayChat(Session session, InstChatRequest request, uint tag)
        {
            var ums = new InstChatRequestUMS
            {
                SourceMember = session.MemberId, SourceTrader = session.TraderId, TargetMember = request.TargetMember, TargetTrader = request.TargetTrader,
                ChatMessageType = request.ChatMessageType, ChatMessage = request.ChatMessage,
                ChatMessageTimeStamp = string.IsNullOrEmpty(request.ChatMessageTimeStamp) ? DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss") : request.ChatMessageTimeStamp,
            };
            lock (Chats)
                Chats.Add(ums);
            foreach (Session target in INSTSessionsOf(request.TargetMember, request.TargetTrader).ToList())
                target.Send(ums, 0);
            session.Send(ums, tag);
        }

        /// <summary>The day's chat of the session's user (4074), one message each, in order.</summary>
        private void ChatDownload(Session session, uint tag)
        {
            List<InstChatRequestUMS> chats;
            lock (Chats)
                chats = Chats.Where(c => (c.SourceMember == session.MemberId && c.SourceTrader == session.TraderId) || (c.TargetMember == session.MemberId && c.TargetTrader == session.TraderId)).ToList();
            foreach (InstChatRequestUMS chat in chats)
                session.Send(new InstChatPDUMSRepeat
                {
                    SourceMember = chat.SourceMember, SourceTrader = chat.SourceTrader, TargetMember = chat.TargetMember, TargetTrader = chat.TargetTrader,
                    ChatMessageType = chat.ChatMessageType, ChatMessage = chat.ChatMessage, ChatMessageTimeStamp = chat.ChatMessageTimeStamp,
                }, tag);
        }

        /// <summary>The day's news (4047), one message each, in order.</summary>
        private void NewsDownload(Session session, uint tag)
        {
            List<EBCastINSTNewsRequestUMS> news;
            lock (News)
                news = News.ToList();
            foreach (EBCastINSTNewsRequestUMS item in news)
                session.Send(new BCastINSTNewsPDUMSRepeat { SourceMember = item.SourceMember, BCastNews = item.BCastNews, BCastNewsDate = item.BCastNewsDate }, tag);
        }

        /// <summary>News from one user goes to every other institution session.</summary>
        private void BroadcastNews(Session session, EBCastINSTNewsRequest request, uint tag)
        {
            string date = string.IsNullOrEmpty(request.BCastNewsDate) ? Stamp() : request.BCastNewsDate;
            session.Send(new EBCastINSTNewsResponse { SourceMember = session.MemberId, SourceTrader = session.TraderId, ReplyCode = Accepted, ReplyText = "News sent.", BCastNews = request.BCastNews, BCastNewsDate = date }, tag);
            var ums = new EBCastINSTNewsRequestUMS { SourceMember = session.MemberId, SourceTrader = session.TraderId, BCastNews = request.BCastNews, BCastNewsDate = date };
            lock (News)
                News.Add(ums);
            foreach (Session other in Sessions(ServerKind.INST).Where(s => s != session).ToList())
                other.Send(ums, 0);
        }
        #endregion
    }
}
