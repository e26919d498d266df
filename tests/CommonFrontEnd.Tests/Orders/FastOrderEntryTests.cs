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
    /// and sell commands open. Fast order entry's window can't be made here, so the command stops
    /// where it opens it.
    /// </summary>
    [Collection("Servers")]
    public class FastOrderEntryTests
    {
        [Fact]
        public void WithFastOrderEntryInTheOrderProfileTheSellCommandOpensFastOrderEntry()
        {
            OrderProfilingVM profile = OrderProfilingVM.GetInstance;
            string before = profile.OrderEntryType;
            try
            {
                profile.OrderEntryType = "Fast";
                Assert.True(profile.SaveOrderProfile_Click(), profile.Message);
                Assert.Equal("Fast", UtilityOrderDetails.GETInstance.CurrentOrderEntry);
                NormalOrderEntryVM.GetInstance.BuySellWindow("Buy");

                Exception stopped = Record.Exception(() => MainWindowVM.GetInstance.OrderEntrySellCommand.Execute(null));

                Assert.Contains("MainWindowVM.OpenFastOrderEntry", stopped.StackTrace);
                Assert.True(NormalOrderEntryVM.GetInstance.BuyChecked);
            }
            finally
            {
                profile.OrderEntryType = before;
                profile.SaveOrderProfile_Click();
            }
        }
    }
}
