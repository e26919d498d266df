using System;
using CommonFrontEnd.Global;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Order;
using CommonFrontEnd.ViewModel.Profiling;
using Xunit;

namespace CommonFrontEnd.Tests.Orders
{
    /// <summary>
    /// O2: the order profile's order entry (Preferences, Order Profiling) names the entry the buy
    /// and sell commands open, and its keystroke the one that sends a fast order entry order.
    /// Fast order entry's window can't be made here (its view model wires the window's keys and
    /// submit button, Application.Current is null), so the command stops where it looks for it.
    /// </summary>
    [Collection("Servers")]
    public class FastOrderEntryTests
    {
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
