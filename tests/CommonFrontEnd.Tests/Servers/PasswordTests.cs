using System.IO;
using CommonFrontEnd.Controller;
using CommonFrontEnd.Global;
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
        private static void LogOn(ServerSession session, int memberId, int traderId, string password)
        {
            session.Connect(ServerKind.Exchange, memberId, traderId);
            UtilityLoginDetails.GETInstance.MemberId = memberId;
            UtilityLoginDetails.GETInstance.TraderId = traderId;
            UtilityLoginDetails.GETInstance.IsInstTerminal = false;
            SenderController.GetInstance.CheckAvailableMemory(new ELogonRequest { Password = password, EmailId = "", PriMobileNo = "", SecMobileNo = "", RequestType = "" });
            Assert.Equal(0, session.Next<ELogonReply>(1131).ReplyCode);
        }

        [Fact]
        public void ChangePasswordWindowChangesItAndTheNewOneLogsOn()
        {
            using (var session = new ServerSession())
            {
                LogOn(session, 1001, 1, "Pass@123");
                var vm = new ChangePasswordVM();
                ServerSession.OnWindowThread(() => vm.ChangePassword("Pass@123", "New@4567", "New@4567"));

                Assert.True(ServerSession.Eventually(() => vm.txtReply == "Password changed successfully"));
                Assert.Equal("New@4567", UtilityLoginDetails.GETInstance.DecryptedPassword);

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
                LogOn(session, 1001, 1, "Pass@123");
                var vm = new ChangePasswordVM();
                ServerSession.OnWindowThread(() => vm.ChangePassword("wrong", "New@4567", "New@4567"));

                Assert.True(ServerSession.Eventually(() => vm.txtReply == "Old password is incorrect"));
                Assert.Contains("1001,1,Pass@123,Trader", File.ReadAllLines(session.UsersFile));
            }
        }

        [Fact]
        public void ChangePasswordWindowSendsNothingWhenTheConfirmationDiffers()
        {
            using (var session = new ServerSession())
            {
                LogOn(session, 1001, 1, "Pass@123");
                var vm = new ChangePasswordVM();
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
                LogOn(session, 1001, 0, "Admin@123");
                var vm = new TraderPasswordResetVM { TraderId = "1" };
                TraderPasswordResetVM.btnChangeDefaultPasswordEnabled = true.ToString();
                ServerSession.OnWindowThread(() => vm.ResetPassword("Reset@111", "", ""));

                Assert.True(ServerSession.Eventually(() => TraderPasswordResetVM.txtReply == "Password reset for trader 1"));
                Assert.Contains("1001,1,Reset@111,Trader", File.ReadAllLines(session.UsersFile));
            }
        }

        [Fact]
        public void AnInstitutionAdminSetsADealersNewPassword()
        {
            using (var session = new ServerSession("20000,200,Inst@123,InstAdmin"))
            {
                session.Connect(ServerKind.INST, 20000, 200);
                SenderController.GetInstance.CheckAvailableMemory(new EAuthenticationINSTRequest { SourceMember = 20000, SourceTrader = 200, Password = "Inst@123" });
                Assert.Equal(0, session.Next<EAuthenticationINSTResponse>(4010).ReplyCode);
                UtilityLoginDetails.GETInstance.InstId = 20000;
                UtilityLoginDetails.GETInstance.DealerId = 200;
                var vm = new DealerPasswordResetVM { TraderId = "201" };
                TraderPasswordResetVM.btnChangeDefaultPasswordEnabled = false.ToString();
                ServerSession.OnWindowThread(() => vm.ResetPassword("", "Deal@999", "Deal@999"));

                Assert.True(ServerSession.Eventually(() => TraderPasswordResetVM.txtReply == "Dealer Password Reset Successful"));
                Assert.Contains("20000,201,Deal@999,InstDealer", File.ReadAllLines(session.UsersFile));
            }
        }

        [Fact]
        public void ATraderCannotResetAnotherTradersPassword()
        {
            using (var session = new ServerSession())
            {
                LogOn(session, 1001, 1, "Pass@123");
                var vm = new TraderPasswordResetVM { TraderId = "0" };
                TraderPasswordResetVM.btnChangeDefaultPasswordEnabled = true.ToString();
                ServerSession.OnWindowThread(() => vm.ResetPassword("Reset@111", "", ""));

                Assert.True(ServerSession.Eventually(() => TraderPasswordResetVM.txtReply == "Not allowed"));
                Assert.Contains("1001,0,Admin@123,Admin", File.ReadAllLines(session.UsersFile));
            }
        }
    }
}
