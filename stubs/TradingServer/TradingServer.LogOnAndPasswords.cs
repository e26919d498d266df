// Stand-in server (TradingServer.cs): the session of the exchange and of the institution server:
// logon against the users file, logoff (ends the session), own password change and an admin's
// reset of another user's password, and the server's own logoff of a user (ForceLogOff).
using System;
using System.Linq;
using CommonFrontEnd.Model.BOWMessageStructure;
using CommonFrontEnd.Model.ETIMessageStructure;

namespace TradingServer
{
    public partial class TradingServer
    {
        public const short Accepted = 0;
        public const short Rejected = 1;

        /// <summary>
        /// The text the program's LogOn processor shows as "Incorrect Password".
        /// </summary>
        public const string AuthenticationFailed = "Connection Authentication Failed";

        private static readonly bool SessionHandlers =
            Handle(1131, (session, request, tag) => session.Server.LogOn(session, (ELogonRequest)request, tag)) &&
            Handle(1133, (session, request, tag) => session.Server.LogOff(session, tag)) &&
            Handle(1134, (session, request, tag) => session.Server.ChangePassword(session, (EChangePwdRequest)request, tag)) &&
            Handle(1135, (session, request, tag) => session.Server.ResetTraderPassword(session, (ETraderPwdResetRequest)request, tag)) &&
            Handle(4010, (session, request, tag) => session.Server.INSTLogOn(session, (EAuthenticationINSTRequest)request, tag)) &&
            Handle(4012, (session, request, tag) => session.Server.INSTChangePassword(session, (EChangePWDINSTRequest)request, tag)) &&
            Handle(4013, (session, request, tag) => session.Server.INSTLogOff(session, (ELogOffINSTRequest)request, tag)) &&
            Handle(6001, (session, request, tag) => session.Server.BowLogOn(session, (BowLogonRequest)request, tag)) &&
            Handle(6002, (session, request, tag) => session.Server.BowLogOff(session, tag)) &&
            Handle(6003, (session, request, tag) => session.Server.BowChangePassword(session, (BowCHGPasswordRequest)request, tag));

        #region Exchange
        private void LogOn(Session session, ELogonRequest request, uint tag)
        {
            if (RegisteredOwnMobile(session, request))
                return;
            User user = session.User;
            DateTime now = DateTime.Now;
            var reply = new ELogonReply();
            reply.TWSCurVersion = Setting("Version.TWSCurVersion", "1");
            reply.TWSCurRelease = Setting("Version.TWSCurRelease", "0");
            if (user == null || user.Password != request.Password)
            {
                if (user != null)
                    user.FailureCount++;
                reply.ReplyCode = Rejected;
                reply.ReplyMsg = AuthenticationFailed;
                reply.FailureCount = (ushort)(user == null ? 0 : user.FailureCount);
                session.Send(reply, tag);
                return;
            }
            DateTime last = user.LastLogon == DateTime.MinValue ? now : user.LastLogon;
            user.LastLogon = now;
            user.FailureCount = 0;
            session.LoggedOn = true;
            reply.ReplyCode = Accepted;
            reply.ReplyMsg = "Logon successful";
            reply.MessageOftheDay = "";
            reply.Cent = (now.Year / 100).ToString();
            reply.Year = now.Year.ToString();
            reply.Month = now.Month.ToString();
            reply.Day = now.Day.ToString();
            reply.Hour = now.Hour.ToString();
            reply.Minute = now.Minute.ToString();
            reply.Second = now.Second.ToString();
            reply.LastLogonYear = last.Year.ToString();
            reply.LastLogonMonth = last.Month.ToString();
            reply.LastLogonDay = last.Day.ToString();
            reply.LastLogonHour = last.Hour.ToString();
            reply.LastLogonMinute = last.Minute.ToString();
            reply.LastLogonSecond = last.Second.ToString();
            reply.NormSettNo = (ushort)now.DayOfYear;
            // The site this server is ([Site] Primary): the program then uploads its entitlement
            // file to the primary extranet (1) or the secondary one (0).
            reply.RollSettNo = ushort.Parse(Setting("Site.Primary", "1"));
            SendOTPIfRegistered(session);
            session.Send(reply, tag);
        }

        private void LogOff(Session session, uint tag)
        {
            session.Send(new ELogOffReply { ReplyCode = Accepted, ReplyMsg = "Logged off" }, tag);
            session.End();
        }

        /// <summary>
        /// The server logs a user off on its own: the sessions of the user on the server get the
        /// logoff message (reply code -7) and are closed. Returns how many were.
        /// </summary>
        public int ForceLogOff(ServerKind kind, int memberId, int traderId)
        {
            int count = 0;
            foreach (Session session in Sessions(kind).Where(s => s.MemberId == memberId && s.TraderId == traderId))
            {
                session.Send(new ELogOffUMS { ReplyCode = -7, ReplyMsg = "Logged off by the server" }, 0);
                session.End();
                count++;
            }
            return count;
        }

        private void ChangePassword(Session session, EChangePwdRequest request, uint tag)
        {
            User user = session.User;
            var reply = new EChangePwdReply();
            if (user == null || user.Password != request.OldPassword)
            {
                reply.ReplyCode = Rejected;
                reply.ReplyMsg = "Old password is incorrect";
            }
            else
            {
                user.Password = request.NewPassword;
                SaveUsers();
                reply.ReplyCode = Accepted;
                reply.ReplyMsg = "Password changed successfully";
            }
            session.Send(reply, tag);
        }

        /// <summary>
        /// An admin of the member sets the password of one of its traders.
        /// </summary>
        private void ResetTraderPassword(Session session, ETraderPwdResetRequest request, uint tag)
        {
            User admin = session.User;
            User trader = FindUser(session.MemberId, (int)request.ReqTraderId);
            var reply = new ETraderPwdResetReply();
            if (admin == null || !session.LoggedOn || admin.Role != "Admin" || trader == null)
            {
                reply.ReplyCode = Rejected;
                reply.ReplyMsg = trader == null ? "Trader not found" : "Not allowed";
            }
            else
            {
                trader.Password = request.Password;
                SaveUsers();
                reply.ReplyCode = Accepted;
                reply.ReplyMsg = "Password reset for trader " + trader.TraderId;
            }
            session.Send(reply, tag);
        }
        #endregion

        #region Institution
        private void INSTLogOn(Session session, EAuthenticationINSTRequest request, uint tag)
        {
            if (session.MemberId < 0)
            {
                session.MemberId = request.SourceMember;
                session.TraderId = request.SourceTrader;
            }
            User user = session.User;
            var reply = new EAuthenticationINSTResponse();
            reply.SourceMember = session.MemberId;
            reply.SourceTrader = session.TraderId;
            reply.ExchangeTimestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff");
            if (user == null || user.Password != request.Password)
            {
                if (user != null)
                    user.FailureCount++;
                reply.ReplyCode = Rejected;
                reply.ReplyText = AuthenticationFailed;
                session.Send(reply, tag);
                return;
            }
            reply.LastLoginTime = (user.LastLogon == DateTime.MinValue ? DateTime.Now : user.LastLogon).ToString("yyyy-MM-dd HH:mm:ss");
            user.LastLogon = DateTime.Now;
            user.FailureCount = 0;
            session.LoggedOn = true;
            reply.ReplyCode = Accepted;
            reply.ReplyText = "Logon successful";
            reply.ResetPassword = "\0";
            reply.LoginMode = "0";
            reply.ByPassLogin = "0";
            reply.Role = DealerRoleOf(user.Role);
            // Filler2: "R" first asks a dealer not yet registered (4014) to register itself; then
            // the dealer's state, suspended or active. The rights are those last stored (4028).
            EInstDealerRegistrationRequest registration;
            int rights;
            lock (_institutionLock)
            {
                Registrations.TryGetValue(Tuple.Create(user.MemberId, user.TraderId), out registration);
                Rights.TryGetValue(Tuple.Create(user.MemberId, user.TraderId), out rights);
            }
            bool dealer = user.Role == "InstDealer" || user.Role == "FundManager";
            reply.Filler2 = (dealer && registration == null ? "R" : "N") + (registration != null && registration.UserStatus == 2 ? '\x1F' : '\x1E');
            reply.Rights = rights;
            reply.UserRights = rights.ToString();
            session.Send(reply, tag);
        }

        /// <summary>
        /// A user changes its own password (RequestInstTraderId is itself), or an institution admin
        /// sets a dealer's; with no new password the admin's reset gives the dealer a default one,
        /// answered with ResetPassword "I".
        /// </summary>
        private void INSTChangePassword(Session session, EChangePWDINSTRequest request, uint tag)
        {
            User user = session.User;
            bool own = request.RequestInstTraderId == session.TraderId;
            bool toDefault = !own && string.IsNullOrEmpty(request.NewPassword);
            User target = own ? user : FindUser(session.MemberId, request.RequestInstTraderId);
            var reply = new EChangePWDINSTResponse { SourceMember = session.MemberId, SourceTrader = session.TraderId, ResetPassword = toDefault ? "I" : "\0" };
            if (target == null || (own ? user.Password != request.OldPassword : user == null || user.Role != "InstAdmin"))
            {
                reply.ReplyCode = Rejected;
                reply.ReplyText = target == null ? "User not found" : own ? "Old password is incorrect" : "Not allowed";
            }
            else
            {
                target.Password = toDefault ? "Def@" + target.TraderId.ToString("0000") : request.NewPassword;
                SaveUsers();
                reply.ReplyCode = Accepted;
                reply.ReplyText = toDefault ? "Password of " + target.TraderId + " reset to " + target.Password : "Password changed successfully";
            }
            session.Send(reply, tag);
        }

        private void INSTLogOff(Session session, ELogOffINSTRequest request, uint tag)
        {
            session.Send(new ELogOffINSTResponse { SourceMember = session.MemberId, SourceTrader = session.TraderId, ReplyCode = Accepted, ReplyText = "Logged off" }, tag);
            session.End();
        }
        #endregion

        #region BOW
        /// <summary>
        /// BOW users are the users of the BOW members (20000, 20001); the user id is the trader id.
        /// </summary>
        private User BowUser(string userId)
        {
            lock (Users)
                return Users.FirstOrDefault(u => (u.MemberId == 20000 || u.MemberId == 20001) && u.TraderId.ToString() == userId);
        }

        private void BowLogOn(Session session, BowLogonRequest request, uint tag)
        {
            User user = BowUser(request.BowUserID);
            var reply = new BowLogonReply();
            if (user == null || user.Password != request.BowPassword)
            {
                reply.ReplyCode = Rejected;
                reply.ReplyMsg = AuthenticationFailed;
            }
            else
            {
                session.MemberId = user.MemberId;
                session.TraderId = user.TraderId;
                session.LoggedOn = true;
                reply.ReplyCode = Accepted;
                reply.ReplyMsg = "Logon successful";
                reply.SessionKey = Guid.NewGuid().ToString("N");
            }
            session.Send(reply, tag);
            if (session.LoggedOn)
                SendBowMasters(session);
        }

        private void BowLogOff(Session session, uint tag)
        {
            session.Send(new BowLogOffReply { ReplyCode = Accepted, StatusMsg = "Logged off" }, tag);
            session.End();
        }

        private void BowChangePassword(Session session, BowCHGPasswordRequest request, uint tag)
        {
            User user = session.User;
            var reply = new BowCHGPasswordReply();
            if (user == null || !session.LoggedOn || user.Password != request.OldPassword || request.NewPassword != request.ConfirmPassword)
            {
                reply.ReplyCode = Rejected;
                reply.ErrorMsg = user == null || !session.LoggedOn ? "Not logged on" : "Old password is incorrect or the new ones differ";
            }
            else
            {
                user.Password = request.NewPassword;
                SaveUsers();
                reply.ReplyCode = Accepted;
            }
            session.Send(reply, tag);
        }
        #endregion
    }
}
