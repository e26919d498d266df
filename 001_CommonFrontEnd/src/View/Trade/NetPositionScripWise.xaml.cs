/*
 * Net position by scrip window that cancels its own closing and hides itself so it can be shown
 * again, first saving its location and handing focus back to its owner. It also limits typed text
 * in an input box to digits.
 */
using CommonFrontEnd.Common;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace CommonFrontEnd.View.Trade
{
    /// <summary>
    /// Interaction logic for NetPositionScripWise.xaml
    /// </summary>
    public partial class NetPositionScripWise : TitleBarHelperClass
    {
        public NetPositionScripWise()
        {
            InitializeComponent();
            DataContext = new ViewModel.Trade.NetPositionScripWiseVM();
            this.Owner = Application.Current.MainWindow;

            SourceInitialized += (x, y) =>
            {
                this.HideMinimizeAndMaximizeButtons();
            };
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            e.Cancel = true;
            CommonFunctions.SetWindowsLocation(this);
            if (Owner != null)
            {
                // The owner is re-enabled before Focus and Activate, since a disabled window
                // cannot take focus.
                Owner.IsEnabled = true;
                Owner.Focus();
                Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            Hide();
            ViewModel.MainWindowVM.FocusOnMainWindow.Invoke();
        }
        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            // Matches any run of non-digits: typed "7" gives no match and is kept, while "a" or
            // "-" matches, so setting Handled blocks it.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[^0-9]+");
            e.Handled = regex.IsMatch(e.Text);
        }
    }
}
