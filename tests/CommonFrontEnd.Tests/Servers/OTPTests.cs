using System.Linq;
using CommonFrontEnd.Controller;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.OTP;
using Xunit;

namespace CommonFrontEnd.Tests.Servers
{
    /// <summary>
    /// An admin registers a trader's mobile number and e-mail for the logon OTP
    /// (AdminOTPVM), and the registered trader's logon asks for the OTP (OTPVerificationVM), whose
    /// verification goes to the stand-in. OTPSend.ProcessResponse names Windows Forms, which isn't
    /// here, so the verified state is checked on the stand-in's reply.
    /// </summary>
    [Collection("Servers")]
    public class OTPTests
    {
        private static void LogOnAsAdmin(ServerSession session)
        {
            // The logon starts the personal download: it goes out on this connection before the next.
            TradingServer.Session server = LoginScreenTests.LogOn(session, LoginScreenTests.Screen(session, "1001", "0"), "Admin@123");
            // Passes once 1173 and at least one of 1095 or 50004 are among the received messages.
            // The lock is taken as at every read of Received in these tests.
            Assert.True(ServerSession.Eventually(() => { lock (server.Received) return server.Received.Contains(1173L) && (server.Received.Contains(1095L) || server.Received.Contains(50004L)); }));
        }

        /// <summary>
        /// Fills a valid ten-digit number, the same confirmation, an e-mail and Bypass 0, then
        /// submits for the trader typed. ReplyTextBox is cleared first, so a later wait on the
        /// reply text can't pass on the message of an earlier submit.
        /// </summary>
        private static void Register(AdminOTPVM admin, string traderId)
        {
            admin.TraderIdSearch = traderId;
            admin.MobileNumber = "9876543210";
            admin.ConfirmMobileNumber = "9876543210";
            admin.EmailID = "trader1@member.com";
            admin.Bypass = 0;
            admin.ReplyTextBox = "";
            admin.OnClickOfSubmitButton.Execute(null);
        }

        [Fact]
        public void AnAdminRegistersATradersMobileAndReadsItBack()
        {
            using (var session = new ServerSession())
            {
                LogOnAsAdmin(session);
                AdminOTPVM admin = AdminOTPVM.GETInstance;
                Register(admin, "1");
                Assert.True(ServerSession.Eventually(() => admin.ReplyTextBox == "Details submitted successfully."));
                Assert.Equal("9876543210", session.Server.OTPRegistrations["1001/1"].MobileNo);

                // Clearing the fields means only the Get's reply can fill them again.
                admin.MobileNumber = admin.ConfirmMobileNumber = admin.EmailID = "";
                admin.OnClickOfGetButton.Execute(null);
                Assert.True(ServerSession.Eventually(() => admin.MobileNumber == "9876543210" && AdminOTPVM.isGetEnable));
                Assert.Equal("trader1@member.com", admin.EmailID);

                // An unknown trader is refused by the exchange; a short number before sending.
                Register(admin, "77");
                // Trader 77 passes the local checks, so the request is sent and the exchange
                // refuses it.
                Assert.True(ServerSession.Eventually(() => admin.ReplyTextBox == "Details could not be submitted."));
                admin.TraderIdSearch = "1";
                // A five-digit number is refused before anything is sent, so the message is there
                // at once, without waiting.
                admin.MobileNumber = admin.ConfirmMobileNumber = "98765";
                admin.OnClickOfSubmitButton.Execute(null);
                Assert.Equal("Mobile number is not valid.", admin.ReplyTextBox);
                Assert.False(session.Server.OTPRegistrations.ContainsKey("1001/77"));
            }
        }

        [Fact]
        public void AMistypedTraderIdIsReportedAndTheAdminGetsTheTraderOnceItIsCorrected()
        {
            using (var session = new ServerSession())
            {
                LogOnAsAdmin(session);
                AdminOTPVM admin = AdminOTPVM.GETInstance;
                Register(admin, "1a");
                // A non-numeric trader id is refused synchronously, before any request.
                Assert.Equal("Trader Id is not valid.", admin.ReplyTextBox);
                Register(admin, "1");
                Assert.True(ServerSession.Eventually(() => admin.ReplyTextBox == "Details submitted successfully."));

                admin.MobileNumber = admin.ConfirmMobileNumber = admin.EmailID = "";
                admin.TraderIdSearch = "1a";
                admin.OnClickOfGetButton.Execute(null);
                Assert.Equal("Trader Id is not valid.", admin.ReplyTextBox);
                // A refused Get leaves the Get button enabled.
                Assert.True(AdminOTPVM.isGetEnable);
                admin.TraderIdSearch = "1";
                admin.OnClickOfGetButton.Execute(null);
                Assert.True(ServerSession.Eventually(() => admin.MobileNumber == "9876543210" && AdminOTPVM.isGetEnable));
            }
        }

        /// <summary>
        /// A trader the exchange asks for an OTP without a number registers its own in the mobile
        /// registration (MobileRegistrationVM, opened by MainWindowVM.ShowOTPVerification on Windows),
        /// and is sent the OTP at the number. The submit closes its window after sending: there is
        /// none here.
        /// </summary>
        [Fact]
        public void ATraderNoAdminRegisteredRegistersItsOwnMobileAndIsSentTheOTP()
        {
            using (var session = new ServerSession())
            {
                session.Server.Settings["OTP.Required"] = "1";
                try
                {
                    OTPVerificationVM otp = OTPVerificationVM.GetInstance;
                    LoginScreenTests.Screen(session, "1001", "1").LogOn("Pass@123");

                    // The first OTP message carries no registered mobile number.
                    Assert.True(string.IsNullOrEmpty(session.Next<EOTPgenerationUMS>(1136).DBMobileNo));
                    Assert.True(ServerSession.Eventually(() => MainWindowVM.OTPRequired && UtilityLoginDetails.GETInstance.IsLoggedIN));

                    var registration = new MobileRegistrationVM { PriMobileNo = "9876543210", ConformationMobileNo = "9876543210", EmailId = "trader1@member.com" };
                    Assert.Throws<System.NullReferenceException>(() => registration.OnClickOfSubmitButton.Execute(null));

                    // The registration's submit sends a second OTP message, now carrying the
                    // number just entered.
                    Assert.Equal("9876543210", session.Next<EOTPgenerationUMS>(1136).DBMobileNo);
                    // The prompt shows the number masked.
                    Assert.True(ServerSession.Eventually(() => otp.ReplyOTPBox == "You will receive an SMS on 98xxxxx210 with verification code."));
                    Assert.Equal("trader1@member.com", session.Server.OTPRegistrations["1001/1"].EmailId);
                }
                finally
                {
                    // Put back, because these are statics that later tests would see.
                    MainWindowVM.OTPRequired = false;
                    MobileRegistrationVM.isSubmitEnable = true;
                }
            }
        }

        [Fact]
        public void ARegisteredTradersLogonAsksForTheOTPAndHoldsTheTradeDownloadUntilItIsVerified()
        {
            using (var session = new ServerSession())
            {
                try
                {
                    LogOnAsAdmin(session);
                    Register(AdminOTPVM.GETInstance, "1");
                    Assert.True(ServerSession.Eventually(() => session.Server.OTPRegistrations.ContainsKey("1001/1")));

                    OTPVerificationVM otp = OTPVerificationVM.GetInstance;
                    LoginScreenTests.Screen(session, "1001", "1").LogOn("Pass@123");

                    session.Next<EOTPgenerationUMS>(1136);
                    Assert.True(ServerSession.Eventually(() => otp.ReplyOTPBox == "You will receive an SMS on 98xxxxx210 with verification code."));
                    // The admin's connection, which the trader's replaced, may not be closed at the stand-in yet.
                    TradingServer.Session server = session.Server.Sessions(TradingServer.ServerKind.Exchange).Single(s => s.TraderId == 1);
                    // Waits for 1173, which the download sends before the OTP is verified.
                    Assert.True(ServerSession.Eventually(() => { lock (server.Received) return server.Received.Contains(1173L); }));
                    Assert.True(MainWindowVM.OTPRequired);
                    // 1095 is held back while the OTP is unverified.
                    lock (server.Received)
                        Assert.DoesNotContain(1095L, server.Received);

                    int sent = session.Server.OTPOf(1001, 1);
                    // A wrong code that keeps six digits: sent + 1, or 100000 when sent is 999999;
                    // for example 123456 gives 123457.
                    otp.EnterOTP = (sent == 999999 ? 100000 : sent + 1).ToString();
                    otp.OnClickOfVerifyButton.Execute(null);
                    // The reply's OTP field is 1 for the wrong code here and 0 for the right one
                    // below.
                    Assert.Equal(1, session.Next<EOTPValidationResponse>(1137).OTP);
                    otp.EnterOTP = sent.ToString();
                    otp.OnClickOfVerifyButton.Execute(null);
                    Assert.Equal(0, session.Next<EOTPValidationResponse>(1137).OTP);
                }
                finally
                {
                    MainWindowVM.OTPRequired = false;
                }
            }
        }
    }
}
