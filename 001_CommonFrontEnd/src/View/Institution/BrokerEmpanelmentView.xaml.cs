/*
 * Code-behind for a window bound to the shared BrokerEmpanelmentVM instance. Closing is refused
 * while the static isProcessing flag is set; otherwise upload state, buttons and error message are
 * reset, and the window is hidden rather than destroyed, restoring its owner and leaving the
 * window dictionary. Mouse-ups re-register it, and one text box accepts digits only.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Institution;
using System.Windows;
using System.Windows.Input;

namespace CommonFrontEnd.View.Institution
{
    /// <summary>
    /// Interaction logic for BrokerEmpanelmentView.xaml
    /// </summary>
    public partial class BrokerEmpanelmentView : TitleBarHelperClass
    {
        public BrokerEmpanelmentView()
        {
            InitializeComponent();
            DataContext = BrokerEmpanelmentVM.GetInstance;
            Owner = Application.Current.MainWindow;
            SourceInitialized += (x, y) =>
            {
                this.HideMinimizeAndMaximizeButtons();
            };
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling keeps the window open, even when the user presses close, until the flag
            // clears.
            if (BrokerEmpanelmentVM.isProcessing)
            {
                e.Cancel = true;
            }
            else
            {
                // Because the same view model instance persists, resetting here means the next
                // Show starts with buttons enabled, no uploaded file and an empty error message.
                BrokerEmpanelmentVM.GetInstance.EnableButtonsOnSubmit();
                BrokerEmpanelmentVM.GetInstance.EnableButtonsOnUpload();
                BrokerEmpanelmentVM.FileUploadSubmitStatus = false;
                BrokerEmpanelmentVM.IsFileUploaded = false;
                BrokerEmpanelmentVM.GetInstance.ErrorMessage = string.Empty;
                base.OnClosing(e);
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
                MainWindowVM.FocusOnMainWindow();
            }
        }

        private void Window_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            CommonFunctions.AddInWindowsDict(this);
        }

        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            // Matches any run of non-digit characters; '7' passes, while 'a' or '-' is handled and
            // dropped.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[^0-9]+");
            e.Handled = regex.IsMatch(e.Text);
        }
    }
}
