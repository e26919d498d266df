using System;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Order;
using CommonFrontEnd.ViewModel.Profiling;
using Xunit;

namespace CommonFrontEnd.Tests.Orders
{
    /// <summary>
    /// The order profile's order entry (Preferences, Order Profiling) names the entry the buy
    /// and sell commands open, and its keystroke the one that sends a fast order entry order.
    /// Fast order entry's window can't be made here (its view model wires the window's keys and
    /// submit button, Application.Current is null), so the command stops where it looks for it.
    /// </summary>
    [Collection("Servers")]
    public class FastOrderEntryTests
    {
        /// <summary>
        /// After a trader's logon, fast order entry takes a scrip chosen in its Scrip Id box and one
        /// chosen in its Scrip Code box (the masters' id-to-code map) and sends each with its code and
        /// id, to the client of the order profile. Its view model is its constructor's, which stops
        /// where it wires the window's keys (NetPositionWindowTests); the submit key runs its command.
        /// </summary>
        [Fact]
        public void FastOrderEntryTakesAScripByIdAndByCodeAndSendsIt()
        {
            OrderProfilingVM profile = OrderProfilingVM.GetInstance;
            string before = profile.ZALVITROClientId;
            try
            {
                profile.ZALVITROClientId = "C001";
                Assert.True(profile.SaveOrderProfile_Click(), profile.Message);
                using (OrderFlowTests.LoggedOn())
                {
                    FastOrderEntryVM entry = Trades.NetPositionWindowTests.FastOrderEntry();
                    entry.FOESelectedScripId = "TCS";
                    Assert.Equal(532540, entry.FOESelectedScripCode);
                    entry.Rate = "4500.00";
                    // The profiled keystroke: ENTER, or ENTER then CTRL.
                    entry.SubmitKeyCommand.Execute("ENTER");
                    entry.SubmitKeyCommand.Execute("CTRL");
                    OrderModel tcs = OrderFlowTests.InBook(o => o.ScripCode == 532540);

                    entry.FOESelectedScripCode = 500112;
                    Assert.Equal("SBIN", entry.FOESelectedScripId);
                    entry.Rate = "2500.00";
                    entry.SubmitKeyCommand.Execute("ENTER");
                    entry.SubmitKeyCommand.Execute("CTRL");
                    OrderModel sbin = OrderFlowTests.InBook(o => o.ScripCode == 500112);

                    Assert.Equal(new[] { "TCS", "C001" }, new[] { tcs.Symbol, tcs.ClientId });
                    Assert.Equal(new[] { "SBIN", "C001" }, new[] { sbin.Symbol, sbin.ClientId });
                }
            }
            finally
            {
                profile.ZALVITROClientId = before;
                profile.SaveOrderProfile_Click();
            }
        }

        [Fact]
        public void WithFastOrderEntryInTheOrderProfileTheSellCommandOpensFastOrderEntry()
        {
            OrderProfilingVM profile = OrderProfilingVM.GetInstance;
            string before = profile.OrderEntryType, beforeKey = profile.KeystroketoSubmitOrder;
            try
            {
                profile.OrderEntryType = "Fast";
                profile.KeystroketoSubmitOrder = "ENTER+CTRL";
                Assert.True(profile.SaveOrderProfile_Click(), profile.Message);
                Assert.Equal("Fast", UtilityOrderDetails.GETInstance.CurrentOrderEntry);
                Assert.Equal("ENTER+CTRL", new IniParser(MainWindowVM.TwsINIPath.ToString()).GetSetting("Order Profiling", "KeystroketoSubmitOrder"));
                Assert.Equal("ENTER+CTRL", UtilityOrderDetails.GETInstance.SelectedKeystroketoSubmitOrder);
                NormalOrderEntryVM.GetInstance.BuySellWindow("Buy");

                Exception stopped = Record.Exception(() => MainWindowVM.GetInstance.OrderEntrySellCommand.Execute(null));

                Assert.StartsWith("at CommonFrontEnd.ViewModel.MainWindowVM.OpenFastOrderEntry()", stopped.StackTrace.Trim());
                Assert.True(NormalOrderEntryVM.GetInstance.BuyChecked);
            }
            finally
            {
                profile.OrderEntryType = before;
                profile.KeystroketoSubmitOrder = beforeKey;
                profile.SaveOrderProfile_Click();
            }
        }
    }
}
