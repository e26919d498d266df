/*
 * Window bound to the ScripInfoVM.GetInstance object and owned by the application's main window.
 * Closing is cancelled and replaced by hiding, after its location is saved, the owner is restored
 * and its dictionary entry is dropped. MainWindowVM.ScripInfoFlag is cleared before focus returns
 * to the main window.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.View
{
    /// <summary>
    /// Interaction logic for ScripInfo.xaml
    /// </summary>

    public partial class ScripInfo : Window
    {
        public ScripInfo()
        {
            InitializeComponent();
            this.DataContext = ScripInfoVM.GetInstance;
            // Setting the owner here means the Owner check in OnClosing normally finds the main
            // window to re-enable.
            Owner = System.Windows.Application.Current.MainWindow;

            SourceInitialized += (x, y) =>
            {
                Common.WindowExtensions.HideMinimizeAndMaximizeButtons(this);
            };
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            e.Cancel = true;

            CommonFrontEnd.Common.CommonFunctions.SetWindowsLocation(this);

            if (Owner != null)
            {
                Owner.IsEnabled = true;
                Owner.Focus();
                Owner.Activate();
            }

            CommonFrontEnd.Common.CommonFunctions.RemoveFromWindowsDict(Name);

            Hide();
            MainWindowVM.ScripInfoFlag = false;
            MainWindowVM.FocusOnMainWindow.Invoke();
        }

        /// <summary>
        /// Each left-button release removes the entry under this window's Name and then adds this
        /// window again.
        /// </summary>
        private void SCRIPINFODLG_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CommonFrontEnd.Common.CommonFunctions.RemoveFromWindowsDict(Name);
            CommonFrontEnd.Common.CommonFunctions.AddInWindowsDict(this);
        }
    }
}
