/*
 * Shows a dialog bound to the single shared ScripInfo2VM instance and owned by the main window.
 * Closing never destroys it: the close is cancelled, the owner is re-enabled and focused, the
 * window leaves the shared windows dictionary and is hidden, and the main window's ScripInfoFlag
 * is cleared.
 */
#region using directives

using System.Windows;
using System.ComponentModel;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;
using System.Windows.Input;

#endregion

namespace CommonFrontEnd.View
{
    /// <summary>
    /// Interaction logic for ScripInfo2.xaml
    /// </summary>
    public partial class ScripInfo2
    {
        #region Constructors
        public ScripInfo2()
        {
            InitializeComponent();

            DataContext = ScripInfo2VM.GetInstance;

            Owner = Application.Current.MainWindow;

            SourceInitialized += (x,y) => this.HideMinimizeAndMaximizeButtons();
        }
        #endregion

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            // Cancelling keeps this window object alive so it can be shown again later; Hide below
            // takes the place of the close.
            e.Cancel = true;
            if (Owner != null)
            {
                Owner.IsEnabled = true;
                Owner.Focus();
                Owner.Activate();
            }

	        CommonFunctions.RemoveFromWindowsDict(Name);
            Hide();

            MainWindowVM.ScripInfoFlag = false;
            MainWindowVM.FocusOnMainWindow();
        }

        private void SCRIPINFODLG2_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Removing and then adding refreshes this window's entry in the shared windows
            // dictionary on every left click.
            CommonFunctions.RemoveFromWindowsDict(Name);
            CommonFunctions.AddInWindowsDict(this);
        }
    }
}
