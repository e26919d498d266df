// Stand-in server (TradingServer.cs): the exchange's logon OTP. An admin registers a trader's
// mobile number, e-mail and bypass flag (1139) and reads them back (1138); a registered trader
// without the bypass gets a fresh six-digit OTP at logon (1136, sent before the logon reply) and
// verifies it (1137; OTP 0 asks for a new one). A trader registers its own number with a logon of
// request type "M". The OTP, which the exchange would send by SMS, is printed on the console and can be read with OTPOf.
using System;
using System.Collections.Concurrent;
using CommonFrontEnd.Model.ETIMessageStructure;

namespace TradingServer
{
    /// <summary>
    /// A trader's registration for the logon OTP.
    /// </summary>
    public class OTPRegistration
    {
        public string MobileNo;
        public string AltMobileNo;
        public string EmailId;
        public short BypassFlag;
    }

    public partial class TradingServer
    {
        private static readonly bool OTPHandlers =
            Handle(1137, (session, request, tag) => session.Server.ValidateOTP(session, (EOTPValidationRequest)request, tag)) &&
            Handle(1138, (session, request, tag) => session.Server.OTPDetails(session, (EAdminTraderOTPDetailRequest)request, tag)) &&
            Handle(1139, (session, request, tag) => session.Server.RegisterOTP(session, (EAdminSubmitOTPRequest)request, tag));

        public readonly ConcurrentDictionary<string, OTPRegistration> OTPRegistrations = new ConcurrentDictionary<string, OTPRegistration>();
        private readonly ConcurrentDictionary<string, int> _otps = new ConcurrentDictionary<string, int>();
        private readonly Random _otpRandom = new Random();

        private static string UserKey(long memberId, long traderId)
        {
            return memberId + "/" + traderId;
        }

        /// <summary>
        /// The OTP last sent to the trader, or 0.
        /// </summary>
        public int OTPOf(int memberId, int traderId)
        {
            int otp;
            return _otps.TryGetValue(UserKey(memberId, traderId), out otp) ? otp : 0;
        }

        /// <summary>
        /// At logon: a registered trader without the bypass is sent a new OTP. With [OTP]
        /// Required=1 a trader no admin registered is asked to register its own: the OTP message
        /// carries no number.
        /// </summary>
        private void SendOTPIfRegistered(Session session)
        {
            OTPRegistration registration;
            if (!OTPRegistrations.TryGetValue(UserKey(session.MemberId, session.TraderId), out registration))
            {
                if (Setting("OTP.Required", "0") == "1" && session.User.Role == "Trader")
                    session.Send(new EOTPgenerationUMS { UserId = session.TraderId, DBMobileNo = "", DBMobileNo1 = "", EmailId = "" }, 0);
                return;
            }
            if (registration.BypassFlag != 0)
                return;
            SendOTP(session, registration);
        }

        /// <summary>
        /// A logged-on trader's own registration, a logon of request type "M": its mobile numbers
        /// and e-mail are kept and the OTP is sent to the number.
        /// </summary>
        private bool RegisteredOwnMobile(Session session, ELogonRequest request)
        {
            if (request.RequestType != "M" || !session.LoggedOn)
                return false;
            var registration = new OTPRegistration { MobileNo = request.PriMobileNo, AltMobileNo = request.SecMobileNo, EmailId = request.EmailId };
            OTPRegistrations[UserKey(session.MemberId, session.TraderId)] = registration;
            SendOTP(session, registration);
            return true;
        }

        private void SendOTP(Session session, OTPRegistration registration)
        {
            int otp;
            lock (_otpRandom)
                otp = _otpRandom.Next(100000, 1000000);
            _otps[UserKey(session.MemberId, session.TraderId)] = otp;
            Console.WriteLine("OTP for " + session.MemberId + "/" + session.TraderId + " (SMS to " + registration.MobileNo + "): " + otp);
            session.Send(new EOTPgenerationUMS { UserId = session.TraderId, DBMobileNo = registration.MobileNo, DBMobileNo1 = registration.AltMobileNo, EmailId = registration.EmailId, BypassFlag = registration.BypassFlag }, 0);
        }

        private void ValidateOTP(Session session, EOTPValidationRequest request, uint tag)
        {
            string key = UserKey(session.MemberId, session.TraderId);
            OTPRegistration registration;
            if (request.OTP == 0 && OTPRegistrations.TryGetValue(key, out registration))
            {
                SendOTP(session, registration);
                return;
            }
            int otp;
            bool match = _otps.TryGetValue(key, out otp) && otp == request.OTP;
            if (match)
                _otps.TryRemove(key, out otp);
            session.Send(new EOTPValidationResponse { OTP = match ? 0 : 1 }, tag);
        }

        private void OTPDetails(Session session, EAdminTraderOTPDetailRequest request, uint tag)
        {
            OTPRegistration registration;
            OTPRegistrations.TryGetValue(UserKey(request.MemberId, request.TraderId), out registration);
            registration = registration ?? new OTPRegistration { MobileNo = "", AltMobileNo = "", EmailId = "" };
            session.Send(new EAdminTraderOTPDetailResponse
            {
                MemberId = (int)request.MemberId, TraderId = (int)request.TraderId, MobileNo = registration.MobileNo, AltMobileNo = registration.AltMobileNo,
                EmailId = registration.EmailId, BypassFlag = registration.BypassFlag, Filler = "",
            }, tag);
        }

        /// <summary>
        /// Only an admin of the member registers one of its traders.
        /// </summary>
        private void RegisterOTP(Session session, EAdminSubmitOTPRequest request, uint tag)
        {
            User admin = session.User;
            bool allowed = admin != null && session.LoggedOn && admin.Role == "Admin" && request.MemberId == session.MemberId
                && FindUser((int)request.MemberId, (int)request.TraderId) != null;
            if (allowed)
                OTPRegistrations[UserKey(request.MemberId, request.TraderId)] = new OTPRegistration { MobileNo = request.MobileNo, AltMobileNo = request.AltMobileNo, EmailId = request.EmailId, BypassFlag = request.BypassFlag };
            session.Send(new EAdminSubmitOTPResponse { ReplyCode = allowed ? Accepted : Rejected }, tag);
        }
    }
}
