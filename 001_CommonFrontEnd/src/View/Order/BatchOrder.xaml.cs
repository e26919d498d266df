/*
 * Code-behind for the batch order window, which binds to the shared BatchOrderVM singleton and
 * forwards grid, filter and closing events to it. Because that view model outlives the window,
 * closing is turned into a hide that resets its order type and buttons, so the same window can be
 * shown again later. A click on a grid column header is translated from the caption text into the
 * model property name, which is stored on the view model as selectedColoumnName.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CommonFrontEnd.Common;
using static CommonFrontEnd.Common.Enumerations.Order;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Order;

namespace CommonFrontEnd.View.Order
{
    /// <summary>
    /// Interaction logic for BatchOrder.xaml
    /// </summary>
    public partial class BatchOrder
    {
        public BatchOrder()
        {
            InitializeComponent();
            DataContext = BatchOrderVM.GetInstance;
            // Whenever the grid takes focus, the view model refreshes its rows; null is passed as
            // the argument.
            BatchGrid.GotFocus += (sender, e) =>
            {
                ((BatchOrderVM) DataContext).UpdateDataGrid(null);
            };

            SourceInitialized += (x, y) =>
            {
                WindowExtensions.HideMinimizeAndMaximizeButtons(this);
            };

            // Each of the three mode toggles sets SizeToContent again, so the window re-fits to
            // the newly shown panel even after a user resize has switched it to manual sizing.
            ToggleButtonFastEntry.Click += (a, b) =>
            {
                SizeToContent = SizeToContent.WidthAndHeight;
            };

            ToggleButtonModification.Click += (a, b) =>
            {
                SizeToContent = SizeToContent.WidthAndHeight;
            };

            ToggleButtonBulk.Click += (a, b) =>
            {
                SizeToContent = SizeToContent.WidthAndHeight;
            };
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            BatchOrderVM.GetInstance.EscapeUsingUserControl(e);
            // The order type is reset to the batch limit type, with underscores turned into
            // hyphens, so "LIMIT_L" becomes "LIMIT-L" on the next showing.
            BatchOrderVM.GetInstance.FEOrderTypeSelected = OrderTypesBatch.LIMIT_L.ToString().Replace("_", "-");
            BatchOrderVM.GetInstance.EnableDisableModButtons(true);
            // Cancel is set after the view model calls, so the close is always cancelled; the
            // window object survives, and Hide below only takes it off screen.
            e.Cancel = true;       
            CommonFunctions.SetWindowsLocation(this);
            if (Owner != null)
            {
                // The owner is re-enabled and brought forward, so that an owner disabled while
                // this window was up is usable again.
                Owner.IsEnabled = true;
                Owner.Focus();
                Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(Name);
            Hide(); 
            MainWindowVM.FocusOnMainWindow();
        }

        private void Filter_TextChanged(object sender, TextChangedEventArgs e)
        {
            BatchOrderVM.GetInstance.FilterData();
        }

        private void BuySelltxt_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            BatchOrderVM.GetInstance.FilterData();
        }

        /// <summary>
        /// Removing the entry by Name and then adding this instance re-registers the window in the
        /// shared dictionary after each click.
        /// </summary>
        private void BATCHORDERDLG_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CommonFunctions.RemoveFromWindowsDict(Name);
            CommonFunctions.AddInWindowsDict(this);
        }

        private void BatchGrid_Sorting(object sender, DataGridSortingEventArgs e)
        {
            // A new sort resets the view model's dgIndex to 0, but only when the grid's data
            // context really is a BatchOrderVM.
            var obj = ((FrameworkElement) sender).DataContext as BatchOrderVM;
            if (obj != null) obj.dgIndex = 0;
        }

        private void BatchGrid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Clicks on row cells are skipped, because their data context text is the order
            // model's type name, the default ToString of an object; a header click yields the
            // caption text instead.
            if (Convert.ToString(((FrameworkElement) e.MouseDevice.DirectlyOver).DataContext) != "CommonFrontEnd.Model.Order.OrderModel")
            {
                this.Replytxt.Text = string.Empty;
                // Captions map to property names; for example, "Trg Rate" gives "TriggerPrice",
                // and any caption not listed gives an empty string.
                BatchOrderVM.GetInstance.selectedColoumnName = Convert.ToString(((FrameworkElement)e.MouseDevice.DirectlyOver).DataContext) == "Client" ? "ClientId" : Convert.ToString(((FrameworkElement)e.MouseDevice.DirectlyOver).DataContext) == "Reply" ? "ReplyText"
                    : Convert.ToString(((FrameworkElement)e.MouseDevice.DirectlyOver).DataContext) == "Trg Rate" ? "TriggerPrice"
                    : Convert.ToString(((FrameworkElement)e.MouseDevice.DirectlyOver).DataContext) == "Type" ? "OrderType"
                    : Convert.ToString(((FrameworkElement)e.MouseDevice.DirectlyOver).DataContext) == "Rate" ? "Price"
                    : Convert.ToString(((FrameworkElement)e.MouseDevice.DirectlyOver).DataContext) == "Client Type" ? "ClientType"
                    : Convert.ToString(((FrameworkElement)e.MouseDevice.DirectlyOver).DataContext) == "Retention" ? "OrderRetentionStatus"
                    : Convert.ToString(((FrameworkElement)e.MouseDevice.DirectlyOver).DataContext) == "Client" ? "ClientId"
                    : Convert.ToString(((FrameworkElement)e.MouseDevice.DirectlyOver).DataContext) == "LTP/CL" ? "BatchLTP"
                    : Convert.ToString(((FrameworkElement)e.MouseDevice.DirectlyOver).DataContext) == "Scrip ID" ? "ScripCodeID"
                    : Convert.ToString(((FrameworkElement)e.MouseDevice.DirectlyOver).DataContext) == "CP Code" ? "ParticipantCode"
                    : Convert.ToString(((FrameworkElement)e.MouseDevice.DirectlyOver).DataContext) == "Rev Qty" ? "RevealQty"
                    : Convert.ToString(((FrameworkElement)e.MouseDevice.DirectlyOver).DataContext) == "Qty" ? "OriginalQty"
                    : Convert.ToString(((FrameworkElement)e.MouseDevice.DirectlyOver).DataContext) == "B/S" ? "BuySellIndicator" : "";
            }
        }
    }
}
