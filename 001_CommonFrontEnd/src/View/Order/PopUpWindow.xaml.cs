/*
 * Shows a pop-up bound to the shared PopUpWindowVM instance, with no minimize or maximize buttons.
 * Closing is cancelled: the position is saved, the owner is re-enabled and activated, and the
 * window is hidden so the same instance can be shown again.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using CommonFrontEnd.ViewModel.Order;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.Common;

namespace CommonFrontEnd.View.Order
{
    /// <summary>
    /// Interaction logic for PopUpWindow.xaml
    /// </summary>
    public partial class PopUpWindow : Window
    {
        public PopUpWindow()
        {
            InitializeComponent();
            this.DataContext = PopUpWindowVM.GetInstance;
            SourceInitialized += (x, y) =>
            {
                WindowExtensions.HideMinimizeAndMaximizeButtons(this);
            };
        }
        protected override void OnClosing(CancelEventArgs e)
        {
            // Cancelling keeps this instance and its bound state alive, and only Hide runs.
            e.Cancel = true;
            CommonFunctions.SetWindowsLocation(this);
            if (Owner != null)
            {
                Owner.IsEnabled = true;
                Owner.Focus();
                Owner.Activate();
            }
            this.Hide();
        }
    }
}
