/*
 * Code-behind for an index details window that gets its own indexDetailsVM per instance rather
 * than a shared one. Closing hides it instead of destroying it, and a left mouse release
 * re-registers it in the shared windows dictionary.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CommonFrontEnd.View
{
    /// <summary>
    /// Interaction logic for IndexDetails.xaml
    /// </summary>
    public partial class IndexDetails : Window
    {
        public IndexDetails()
        {
            InitializeComponent();
            DataContext = new indexDetailsVM();
            SourceInitialized += (x, y) =>
            {
                this.HideMinimizeAndMaximizeButtons();
            };
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // Cancelling keeps the window object alive, so the Hide call below leaves it reusable
            // rather than closed.
            e.Cancel = true;
            CommonFunctions.SetWindowsLocation(this);
            if (Owner != null)
            {
                Owner.IsEnabled = true;
                Owner.Focus();
                Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(Name);
            Hide();
            ViewModel.MainWindowVM.FocusOnMainWindow();
        }
        private void INDEXDETAILDLG_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Removed first so the add starts from no entry under this Name.
            CommonFunctions.RemoveFromWindowsDict(Name);
            CommonFunctions.AddInWindowsDict(this);
        }
    }
}
