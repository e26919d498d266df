/*
 * Shows the instrument-file settings dialog bound to the shared INSTFileSettingsVM instance.
 * Closing only hides the window, records its location, gives focus back to the owner and main
 * window, and takes it out of the window registry.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.View.UserControls;
using CommonFrontEnd.ViewModel.Settings; using System; using BroadcastHelper; using System.Collections.Generic; using System.Linq; using System.Net; using System.Reflection; using System.Text; using System.Text.RegularExpressions; using System.Threading.Tasks; using System.Windows; using System.Windows.Controls; using System.Windows.Input; using System.Windows.Shapes;
namespace CommonFrontEnd.View.Settings
{
    public partial class InstFileSettings : Window
    {

        #region Constructor
        public InstFileSettings()
        {
            InitializeComponent();
            // Every InstFileSettings window binds to this same view-model instance, so values
            // entered in one window carry over to later windows.
            DataContext = INSTFileSettingsVM.GetInstance;
            Owner = Application.Current.MainWindow;
            this.SourceInitialized += (x, y) => { this.HideMinimizeAndMaximizeButtons(); };
        }
        #endregion

        #region Functions


        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            // With the close cancelled, the rest of this method does the cleanup a real close
            // would need, then hides the window.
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

        #endregion


    }
}
