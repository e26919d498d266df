/*
 * Shows the BowSettings dialog owned by the main window, backed by a new BowSettingsVM that is
 * handed this window through LoadScreen. On close the window is hidden rather than destroyed, its
 * position is saved, focus returns to the owner and main window, and it is dropped from the shared
 * window registry.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.View.UserControls;
using CommonFrontEnd.ViewModel.Settings; using System; using BroadcastHelper; using System.Collections.Generic; using System.Linq; using System.Net; using System.Reflection; using System.Text; using System.Text.RegularExpressions; using System.Threading.Tasks; using System.Windows; using System.Windows.Controls; using System.Windows.Input; using System.Windows.Shapes;
namespace CommonFrontEnd.View.Settings
{


    public partial class BowSettings : Window
    {

        #region Constructor
        public BowSettings()
        {
            InitializeComponent();
            DataContext = new BowSettingsVM();
            ((BowSettingsVM)DataContext).LoadScreen(this);
            Owner = Application.Current.MainWindow;
            // The handler runs at SourceInitialized, when the native window handle first exists,
            // before the window is shown.
            this.SourceInitialized += (x, y) =>
            {
                this.HideMinimizeAndMaximizeButtons();
            };
        }
        #endregion

        #region Functions


        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            // Cancelling the close keeps this instance alive, so it can be shown again with its
            // state intact.
            e.Cancel = true;
            CommonFunctions.SetWindowsLocation(this);
            if (Owner != null)
            {
                Owner.IsEnabled = true;
                Owner.Focus();
                Owner.Activate();
            }
            // The registry entry is removed by Name, so the window's Name must match the one it
            // was added under.
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            this.Hide();
            ViewModel.MainWindowVM.FocusOnMainWindow();
        }
        private void BowSettings_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Removing the entry by Name before adding the window again refreshes its registration
            // on each click instead of adding a second entry.
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            CommonFunctions.AddInWindowsDict(this);
        }

        #endregion
    }
}
