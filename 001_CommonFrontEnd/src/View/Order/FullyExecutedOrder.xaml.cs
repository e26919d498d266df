/*
 * Code-behind for the fully executed orders window, which creates its own view model per instance.
 * Closing is cancelled and the window hidden, with its location saved and its owner restored, and
 * a click re-registers it in the shared window dictionary.
 */
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Input;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Order;

namespace CommonFrontEnd.View.Order
{
    /// <summary>
    /// Interaction logic for FullyExecutedOrder.xaml
    /// </summary>
    public partial class FullyExecutedOrder
    {
        public FullyExecutedOrder()
        {
            InitializeComponent();
            // Unlike the singleton-bound windows, this window gets a fresh view model per
            // instance.
            DataContext = new FullyExecutedOrderVM();
            SourceInitialized += (x, y) =>
            {
                WindowExtensions.HideMinimizeAndMaximizeButtons(this);
            };
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // Cancelling keeps the window object alive, so Hide below takes it off screen and it
            // can be shown again.
            e.Cancel = true;
            CommonFunctions.SetWindowsLocation(this);
            if (Owner != null)
            {
                Owner.IsEnabled = true;
                Owner.Focus();
                Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            Hide();
            MainWindowVM.FocusOnMainWindow();
        }

        private void FULLYEXEORDDLG_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            CommonFunctions.AddInWindowsDict(this);
        }
    }
}
