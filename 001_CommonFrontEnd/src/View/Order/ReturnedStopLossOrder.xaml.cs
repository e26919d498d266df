/*
 * Hosts the returned stop-loss orders view with a ReturnedStopLossOrderVM created for each window.
 * Closing is cancelled: the position is saved, any owner is re-enabled and the dialog is hidden. A
 * mouse release re-registers it in the windows dictionary.
 */
namespace CommonFrontEnd.View.Order
{
    using Common;
    using System.Windows.Input;
    using ViewModel.Order;

    /// <summary>
    /// Interaction logic for ReturnedStopLossOrder.xaml
    /// </summary>
    public partial class ReturnedStopLossOrder : TitleBarHelperClass
    {
        public ReturnedStopLossOrder()
        {
            this.InitializeComponent();
            this.DataContext = new ReturnedStopLossOrderVM();
            // Unlike the other order dialogs, this constructor sets no Owner.
            this.SourceInitialized += (x, y) => this.HideMinimizeAndMaximizeButtons();
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            e.Cancel = true;

            Common.CommonFunctions.SetWindowsLocation(this);

            // Owner is not set in the constructor, so this branch runs only if the code that opens
            // the window assigned one.
            if (this.Owner != null)
            {
                this.Owner.IsEnabled = true;
                this.Owner.Focus();
                this.Owner.Activate();
            }

            Common.CommonFunctions.RemoveFromWindowsDict(this.Name);
            this.Hide();
            ViewModel.MainWindowVM.FocusOnMainWindow();
        }

        private void RETSLDLG_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Common.CommonFunctions.RemoveFromWindowsDict(this.Name);
            Common.CommonFunctions.AddInWindowsDict(this);
        }
    }
}
