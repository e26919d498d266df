/*
 * A block/unblock scrip window that follows the same hide-instead-of-close pattern as
 * ClientMaster, with a ScripBlockUnblockVM as its data context. It has no Escape handler. On
 * closing, it hides before the owner and focus steps, whereas ClientMaster hides last.
 */
using CommonFrontEnd.ViewModel.Admin;
using System.Windows;
using System.Windows.Input;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.View.Admin
{
    /// <summary>
    /// Interaction logic for Scrip_Block_Unblock.xaml
    /// </summary>
    public partial class Scrip_Block_Unblock : Window
    {
        public Scrip_Block_Unblock()
        {
            InitializeComponent();
            // Without a loaded main window, Owner stays null and the owner steps in OnClosing are
            // skipped.
            if (Application.Current.MainWindow.IsLoaded)
                Owner = Application.Current.MainWindow;
            this.DataContext = new ScripBlockUnblockVM();

            SourceInitialized += (x, y) =>
            {
                this.HideMinimizeAndMaximizeButtons();
            };
            // The window starts hidden, so it appears only when a caller shows it.
            Hide();
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            // Cancelled so the window and its view model survive for reuse; as in ClientMaster,
            // the window is hidden instead.
            e.Cancel = true;
            this.Hide();
            this.SetWindowsLocation();
            if (Owner != null)
            {
                Owner.IsEnabled = true;
                Owner.Focus();
                Owner.Activate();
            }
            this.RemoveFromWindowsDict();
            MainWindowVM.FocusOnMainWindow();
        }

        private void txtScripCdID_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Same space filter as in ClientMaster, applied to the scrip code box.
            if (e.Key == Key.Space)
                e.Handled = true;
        }

        private void ScripBlockUnblockAdmin_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Remove-then-add, as in ClientMaster, so no entry is added twice.
            this.RemoveFromWindowsDict();
            this.AddInWindowsDict();
        }
    }
}
