/*
 * Code-behind for a bulletins board window owned by the main window, with a new
 * ZALVITROBulletinsBoardVM per instance. Unlike the other dialogs, closing neither saves the
 * window location nor touches the owner; it only hides the window, calls RemoveFromWindowsDict and
 * refocuses the main window.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.ZALVITROBulletin;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CommonFrontEnd.View.ZALVITROBulletin
{
    /// <summary>
    /// Interaction logic for ZALVITROBulletinsBoard.xaml
    /// </summary>
    public partial class ZALVITROBulletinsBoard : Window
    {
        public ZALVITROBulletinsBoard()
        {
            InitializeComponent();
            DataContext = new ZALVITROBulletinsBoardVM();
            this.Owner = Application.Current.MainWindow;
            SourceInitialized += (x, y) =>
            {
                // Waits for SourceInitialized since the native handle is created only then.
                WindowExtensions.HideMinimizeAndMaximizeButtons(this);
            };
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            // Cancelled so the instance is hidden, not destroyed.
            e.Cancel = true;
            CommonFrontEnd.Common.CommonFunctions.RemoveFromWindowsDict(this.Name);
            this.Hide();
            ViewModel.MainWindowVM.FocusOnMainWindow();
        }

        private void Bulletein_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CommonFrontEnd.Common.CommonFunctions.RemoveFromWindowsDict(this.Name);
            CommonFrontEnd.Common.CommonFunctions.AddInWindowsDict(this);
        }
    }
}
