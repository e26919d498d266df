/*
 * Code-behind for an order-slicing window whose DataContext is the view model's GetInstance value
 * and whose owner is the main window. Closing never destroys it: the close is cancelled, its
 * location saved, the owner re-enabled and activated, its Name removed from the windows
 * dictionary, and the window hidden. A left mouse-up registers it in that dictionary again.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Model;
using CommonFrontEnd.Utility;
using CommonFrontEnd.ViewModel.Order;
using System.Windows;
using System.Windows.Controls;

namespace CommonFrontEnd.View.Order
{
    /// <summary>
    /// Interaction logic for OrderSliceTimeBasedExecution.xaml
    /// </summary>
    public partial class OrderSliceTimeBasedExecution : Window
    {
        #region Constructor
        public OrderSliceTimeBasedExecution()
        {
            InitializeComponent();
            this.DataContext = OrderSliceTimeBasedExecutionVM.GetInstance;
            Owner = Application.Current.MainWindow;
            // SourceInitialized fires once the native window handle exists, so the minimize and
            // maximize buttons are hidden then.
            SourceInitialized += delegate
            {
                this.HideMinimizeAndMaximizeButtons();
            };
        }
        #endregion

        #region Overridden Events
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);

            // Cancelling keeps this window object alive, so Hide below leaves it ready to be shown
            // again.
            e.Cancel = true;
            CommonFunctions.SetWindowsLocation(this);

            if (Owner != null)
            {
                Owner.IsEnabled = true;
                Owner.Focus();
                Owner.Activate();
            }

            CommonFunctions.RemoveFromWindowsDict(this.Name);
            this.Hide();
            ViewModel.MainWindowVM.FocusOnMainWindow();
        }

        private void WindowOrderSlicingView_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Removing by Name before adding re-registers this window on every left mouse-up.
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            CommonFunctions.AddInWindowsDict(this);
        }
        #endregion
    }
}
