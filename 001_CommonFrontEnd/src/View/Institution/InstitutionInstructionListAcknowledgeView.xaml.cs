/*
 * Code-behind for a WPF dialog whose data context is the object returned by
 * InstitutionInstructionListAcknowledgeViewModel.GetInstance. A close request is cancelled and the
 * window is hidden instead, so the same window object can be shown again. On close it clears the
 * view-model's fields, hands focus back to the owner and main window, and drops its entry from the
 * windows dictionary, which a left-button release adds back.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel.Institution;

namespace CommonFrontEnd.View.Institution
{
    /// <summary>
    /// Interaction logic for InstitutionInstructionListAcknowledgeView.xaml
    /// </summary>
    public partial class InstitutionInstructionListAcknowledgeView : TitleBarHelperClass
    {
        public InstitutionInstructionListAcknowledgeView()
        {
            InitializeComponent();
            DataContext = InstitutionInstructionListAcknowledgeViewModel.GetInstance;
            Owner = Application.Current.MainWindow;
            SourceInitialized += (x, y) =>
            {
                this.HideMinimizeAndMaximizeButtons();
            };
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // The view-model's fields are cleared on each close because the hidden window keeps
            // the same data context when it is shown again.
            InstitutionInstructionListAcknowledgeViewModel.GetInstance.ClearFields();
            base.OnClosing(e);
            // Cancelling the close keeps the window alive; Hide below takes the place of closing
            // it.
            e.Cancel = true;
            this.SetWindowsLocation();

            if (Owner != null)
            {
                Owner.IsEnabled = true;
                Owner.Focus();
                Owner.Activate();
            }

            CommonFunctions.RemoveFromWindowsDict(Name);
            Hide();
            CommonFrontEnd.ViewModel.MainWindowVM.FocusOnMainWindow();
        }

        private void Window_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Any entry for this Name is removed before the add, so the add does not meet an
            // existing entry.
            CommonFunctions.RemoveFromWindowsDict(Name);
            CommonFunctions.AddInWindowsDict(this);
        }
    }
}
