/*
 * Code-behind for a window bound to the OpenInterestVM singleton. Closing hides the window rather
 * than destroying it and, unlike the sibling windows, touches no Owner; a mouse-up re-registers it
 * in the window dictionary.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.View
{
    /// <summary>
    /// Interaction logic for OpenInterest.xaml
    /// </summary>
    public partial class OpenInterest : Window
    {
        public OpenInterest()
        {
            InitializeComponent();
            DataContext = OpenInterestVM.GetInstance;
            this.SourceInitialized += (x, y) => {
                this.HideMinimizeAndMaximizeButtons();
            };
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // Cancelling keeps this instance alive for reuse; the shared view model is left as it
            // is.
            e.Cancel = true;
            CommonFunctions.SetWindowsLocation(this);
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            Hide();
            MainWindowVM.FocusOnMainWindow();
        }

        private void OPENINTERESTDLG_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            CommonFunctions.AddInWindowsDict(this);
        }
    }
}
