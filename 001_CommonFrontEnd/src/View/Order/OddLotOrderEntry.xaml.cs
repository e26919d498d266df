/*
 * Code-behind for the odd-lot order window, bound to OddLotOrderEntryVM.GetInstance. On close it
 * clears the view model's error message and calls EnableDisableOddLotBtn(true), then hides rather
 * than closes and restores the owner window.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Order;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace CommonFrontEnd.View.Order
{
    /// <summary>
    /// Interaction logic for OddLotOrderEntry.xaml
    /// </summary>
    public partial class OddLotOrderEntry : TitleBarHelperClass
    {
        public OddLotOrderEntry()
        {
            InitializeComponent();
            DataContext = OddLotOrderEntryVM.GetInstance; ;
            Owner = Application.Current.MainWindow;
            this.SourceInitialized += (x, y) =>
            {
                this.HideMinimizeAndMaximizeButtons();
            };
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // The window is only hidden, so stale error text would otherwise still be bound when
            // it is shown again.
            OddLotOrderEntryVM.GetInstance.ErrorMsg = string.Empty;
            OddLotOrderEntryVM.GetInstance.EnableDisableOddLotBtn(true);


            base.OnClosing(e);
            // Cancelling keeps this instance for reuse; Hide below takes the place of closing.
            e.Cancel = true;
            CommonFunctions.SetWindowsLocation(this);
            if (Owner != null)
            {
                Owner.IsEnabled = true;
                Owner.Focus();
                Owner.Activate();
            }
            this.Name.RemoveFromWindowsDict();
            this.Hide();
            MainWindowVM.FocusOnMainWindow();


        }

        private void ODDLOTORDERDLG_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Registers this window under its name again on each left-button release.
            this.Name.RemoveFromWindowsDict();
            this.AddInWindowsDict();
        }
    }
}
