/*
 * Drives the password windows' view models (change, trader reset, institution dealer reset,
 * default reset) against a TradingServer started by ServerSession. Each test checks two things:
 * the reply text the view model shows, and whether the users file still holds the old password or
 * now holds the new one. Each test opens its own session, logs on through the LoginScreenTests
 * helpers and wraps the window action in ServerSession.OnWindowThread. That call holds the receive
 * queue's lock, so the reply is handled only after the action returns. Replies arrive on the
 * receive loop, so the text checks poll with ServerSession.Eventually.
 */
using System.IO;
using System.Runtime.CompilerServices;
using CommonFrontEnd.Controller;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.BOWMessageStructure;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Login;
using Xunit;

namespace CommonFrontEnd.Tests.Servers
{
    /// <summary>
    /// The password windows' view models against the stand-in: their requests go out through the
    /// send path and the replies come back by their message type to the processors, which hand
    /// them to the view models. The windows tell that a request was sent after sending it: they
    /// run as on the window thread, where the reply is handled after them.
    /// </summary>
    [Collection("Servers")]
    public class PasswordTests
    {
        /// <summary>
        /// Extra users-file lines in the member,trader,password,role layout of ServerSession's
        /// seeded lines: an institution admin 200 and a dealer 301 under member 30000.
        /// </summary>
        private const string InstAdmin = "30000,200,Inst@123,InstAdmin", Dealer = "30000,301,Deal@123,InstDealer";

        /// <summary>
        /// Logs on to exchange member 1001 as the given trader through the login screen, so the
        /// program's own logon state is filled before any window acts.
        /// </summary>
        private static void LogOn(ServerSession session, string traderId, string password)
        {
            LoginScreenTests.LogOn(session, LoginScreenTests.Screen(session, "1001", traderId), password);
        }

        [Fact]
        public void ChangePasswordWindowChangesItAndTheNewOneLogsOn()
        {
            using (var session = new ServerSession())
            {
                LogOn(session, "1", "Pass@123");
                var vm = new ChangePasswordVM();
                // Run under the receive lock so ChangePassword completes before its reply can be
                // processed, as on the real window thread.
                ServerSession.OnWindowThread(() => vm.ChangePassword("Pass@123", "New@4567", "New@4567"));

                // The reply is handled after the lock is released, so the text is polled: up to
                // 250 tries 20 ms apart, about five seconds.
                Assert.True(ServerSession.Eventually(() => vm.txtReply == "Password changed successfully"));
                // A successful change also replaces the password held in the login details.
                Assert.Equal("New@4567", UtilityLoginDetails.GETInstance.DecryptedPassword);

                // A fresh exchange connection and logon with the new password show the server now
                // accepts it; reply code 0 means accepted.
                session.Connect(ServerKind.Exchange, 1001, 1);
                SenderController.GetInstance.CheckAvailableMemory(new ELogonRequest { Password = "New@4567", EmailId = "", PriMobileNo = "", SecMobileNo = "", RequestType = "" });
                Assert.Equal(0, session.Next<ELogonReply>(1131).ReplyCode);
            }
        }

        [Fact]
        public void ChangePasswordWindowShowsTheRejectOfAWrongOldPassword()
        {
            using (var session = new ServerSession())
            {
                LogOn(session, "1", "Pass@123");
                var vm = new ChangePasswordVM();
                ServerSession.OnWindowThread(() => vm.ChangePassword("wrong", "New@4567", "New@4567"));

                Assert.True(ServerSession.Eventually(() => vm.txtReply == "Old password is incorrect"));
                // The original line is still in the users file, so the rejected change kept the
                // password.
                Assert.Contains("1001,1,Pass@123,Trader", File.ReadAllLines(session.UsersFile));
            }
        }

        [Fact]
        public void ChangePasswordWindowSendsNothingWhenTheConfirmationDiffers()
        {
            using (var session = new ServerSession())
            {
                LogOn(session, "1", "Pass@123");
                var vm = new ChangePasswordVM();
                // Called directly, not under OnWindowThread: the mismatch is caught before
                // anything is sent, so the text is already set on return and no wait is needed.
                vm.ChangePassword("Pass@123", "New@4567", "New@4568");

                Assert.Equal("New Password and Confirm Password don't match", vm.txtReply);
                Assert.Contains("1001,1,Pass@123,Trader", File.ReadAllLines(session.UsersFile));
            }
        }

        [Fact]
        public void AnAdminResetsATradersPassword()
        {
            using (var session = new ServerSession())
            {
                // Trader 0 is the seeded admin of member 1001.
                LogOn(session, "0", "Admin@123");
                var vm = new TraderPasswordResetVM { TraderId = "1" };
                // A static string flag holding the text of true, paired with a reset that fills
                // only the first argument; the dealer test sets it to false and fills the other
                // two instead.
                TraderPasswordResetVM.btnChangeDefaultPasswordEnabled = true.ToString();
                ServerSession.OnWindowThread(() => vm.ResetPassword("Reset@111", "", ""));

                // The reply text is static and shared by every instance, so it is read from the
                // type.
                Assert.True(ServerSession.Eventually(() => TraderPasswordResetVM.txtReply == "Password reset for trader 1"));
                // Trader 1's line now carries the reset password.
                Assert.Contains("1001,1,Reset@111,Trader", File.ReadAllLines(session.UsersFile));
            }
        }

        /// <summary>
        /// The window the menu's PasswordResetCommand opens on an institution terminal.
        /// </summary>
        [Fact]
        public void AnInstitutionAdminSetsADealersNewPassword()
        {
            using (var session = new ServerSession(InstAdmin, Dealer))
            {
                // The institution logon as admin 200 must be accepted (reply code 0) before the
                // reset is tried.
                Assert.Equal(0, LoginScreenTests.LogOnToTheInstitution(session, LoginScreenTests.Screen(session, "30000", "200", BowLoginModel.UserType.INST), "Inst@123").ReplyCode);
                var vm = new DealerPasswordResetVM { TraderId = "301" };
                TraderPasswordResetVM.btnChangeDefaultPasswordEnabled = false.ToString();
                ServerSession.OnWindowThread(() => vm.ResetPassword("", "Deal@999", "Deal@999"));

                // The dealer view model's reply lands in the same static text the trader reset
                // uses.
                Assert.True(ServerSession.Eventually(() => TraderPasswordResetVM.txtReply == "Dealer Password Reset Successful"));
                Assert.Contains("30000,301,Deal@999,InstDealer", File.ReadAllLines(session.UsersFile));
            }
        }

        /// <summary>
        /// The window opened by the menu's AdminDealerPasswordResetCommand sets a dealer's
        /// password to the default. Its view model looks its window up when made (here it is made
        /// without one), and so does the reply's handler: the test stops at the reply received.
        /// </summary>
        [Fact]
        public void AnInstitutionAdminResetsADealerToADefaultPassword()
        {
            using (var session = new ServerSession(InstAdmin, Dealer))
            {
                LoginScreenTests.LogOnToTheInstitution(session, LoginScreenTests.Screen(session, "30000", "200", BowLoginModel.UserType.INST), "Inst@123");
                // Made without running its constructor, so no window is needed; any state that
                // constructor would set stays at its default.
                var vm = (AdmDealerPasswordResetVM)RuntimeHelpers.GetUninitializedObject(typeof(AdmDealerPasswordResetVM));
                // The letter O in place of a zero makes the id non-numeric, which is refused at
                // once with nothing sent.
                vm.TraderId = "3O1";
                vm.btnGenerateClick.Execute(null);
                Assert.Equal("Please Enter Numeric Trader Id", vm.txtReply);
                // The admin's own id is refused at once too, so the text can be read without
                // waiting.
                vm.TraderId = "200";
                vm.btnGenerateClick.Execute(null);
                Assert.Equal("Cannot change Password for 200 Dealer Id", vm.txtReply);
                vm.TraderId = "301";
                vm.btnGenerateClick.Execute(null);

                // No window handles this reply here, so it is taken straight from the session's
                // received messages by its type, 4012.
                EChangePWDINSTResponse reply = session.Next<EChangePWDINSTResponse>(4012);
                Assert.Equal(0, reply.ReplyCode);
                Assert.Equal("I", reply.ResetPassword);
                // The server rewrote the dealer's line with its default password.
                Assert.Contains("30000,301,Def@0301,InstDealer", File.ReadAllLines(session.UsersFile));
            }
        }

        [Fact]
        public void ATraderCannotResetAnotherTradersPassword()
        {
            using (var session = new ServerSession())
            {
                LogOn(session, "1", "Pass@123");
                // Trader 1, not an admin, asks to reset the admin's password.
                var vm = new TraderPasswordResetVM { TraderId = "0" };
                TraderPasswordResetVM.btnChangeDefaultPasswordEnabled = true.ToString();
                ServerSession.OnWindowThread(() => vm.ResetPassword("Reset@111", "", ""));

                Assert.True(ServerSession.Eventually(() => TraderPasswordResetVM.txtReply == "Not allowed"));
                // The admin's line is unchanged after the refusal.
                Assert.Contains("1001,0,Admin@123,Admin", File.ReadAllLines(session.UsersFile));
            }
        }
    }
}
