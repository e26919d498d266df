/*
 * A window for the client master screen: it binds to a new ClientMasterVM, restricts what can be
 * typed, and closes on Escape. Closing is cancelled and the window is hidden instead, so the
 * instance and its view model can be shown again. Before hiding, the owner is re-enabled and
 * activated and focus goes back to the main window.
 */
using System.Windows;
using System.Text.RegularExpressions;
using System.Windows.Input;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Admin;

namespace CommonFrontEnd.View.Admin
{
    /// <summary>
    /// Interaction logic for ClientMaster.xaml
    /// </summary>
    public partial class ClientMaster : Window
    {
        #region ClientMaster
        public ClientMaster()
        {
            InitializeComponent();
            // Owner is set only if the main window has already loaded; otherwise it stays null and
            // OnClosing skips the owner steps.
            if (Application.Current.MainWindow.IsLoaded)
                Owner = Application.Current.MainWindow;
            this.DataContext = new ClientMasterVM();
            this.PreviewKeyDown += HandleEsc;
            // Deferred to SourceInitialized because the native window handle first exists then.
            SourceInitialized += (x, y) =>
            {
                this.HideMinimizeAndMaximizeButtons();
            };
        }
        #endregion

        #region OnClosing
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            // Keeps the window object alive; the Hide at the end replaces the real close.
            e.Cancel = true;
            this.SetWindowsLocation();
            if (Owner != null)
            {
                Owner.IsEnabled = true;
                Owner.Focus();
                Owner.Activate();
            }
            this.RemoveFromWindowsDict();
            MainWindowVM.FocusOnMainWindow();
            Hide();
        }
        #endregion


        #region NumberValidationTextBox
        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            // Matches any run of characters other than digits and commas: typing "7" or ","
            // passes, "a" or "." sets Handled and the character is dropped.
            Regex regex = new Regex("[^0-9,]+");    
            e.Handled = regex.IsMatch(e.Text);
        }
        #endregion     

        #region textBox1_Copy1_PreviewKeyDown
        private void textBox1_Copy1_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Space is stopped at the key level rather than in text-input filtering.
            if (e.Key == Key.Space)
                e.Handled = true;
        }
        #endregion

        #region ClientMasterAdmin_MouseLeftButtonUp
        private void ClientMasterAdmin_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Removed before being re-added on every click, so AddInWindowsDict never runs on an
            // existing entry.
            this.RemoveFromWindowsDict();
            this.AddInWindowsDict();
        }
        #endregion

        #region HandleEsc
        private void HandleEsc(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Close then raises OnClosing, which calls RemoveFromWindowsDict again.
                this.RemoveFromWindowsDict();
                Close();
            }

        }
        #endregion        
    }
}
