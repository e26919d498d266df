/*
 * Window bound to ScripInfo3VM.GetInstance and owned by the main window. A close request is
 * cancelled, the owner is re-enabled and activated, the window's dictionary entry is removed and
 * the window is hidden, and focus then goes to the main window. Unlike ScripHelp and ScripInfo, no
 * window location is saved on closing.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.View
{
    /// <summary>
    /// Interaction logic for ScripInfo3.xaml
    /// </summary>
    public partial class ScripInfo3 : Window
    {
        public ScripInfo3()
        {
            InitializeComponent();
            this.DataContext = ScripInfo3VM.GetInstance;
            Owner = System.Windows.Application.Current.MainWindow;

            SourceInitialized += (x, y) =>
            {
                Common.WindowExtensions.HideMinimizeAndMaximizeButtons(this);
            };
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // With Cancel set, the window object survives and can be shown again later.
            e.Cancel = true;

            if (Owner != null)
            {
                Owner.IsEnabled = true;
                Owner.Focus();
                Owner.Activate();
            }

            CommonFrontEnd.Common.CommonFunctions.RemoveFromWindowsDict(Name);

            Hide();
            MainWindowVM.FocusOnMainWindow.Invoke();
        }

        private void SCRIPINFODLG3_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CommonFrontEnd.Common.CommonFunctions.RemoveFromWindowsDict(Name);
            CommonFrontEnd.Common.CommonFunctions.AddInWindowsDict(this);
        }
    }
}
