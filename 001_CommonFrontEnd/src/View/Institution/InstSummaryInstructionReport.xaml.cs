/*
 * Shows the summary instruction report, bound to the object from InstSummaryReportVM.GetInstance
 * and owned by the application's main window. Closing hides the window rather than destroying it,
 * so the same instance can be shown again with its view model state intact.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel.Institution;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using static CommonFrontEnd.ViewModel.MainWindowVM;

namespace CommonFrontEnd.View.Institution
{
    /// <summary>
    /// Interaction logic for InstSummaryInstructionReport.xaml
    /// </summary>
    public partial class InstSummaryInstructionReport : Window
    {
        public InstSummaryInstructionReport()
        {
            InitializeComponent();
            this.DataContext = ViewModel.Institution.InstSummaryReportVM.GetInstance;
            this.Owner = Application.Current.MainWindow;
            this.SourceInitialized += (x, y) =>
            {
                this.HideMinimizeAndMaximizeButtons();
            };
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // Cancelling the close keeps this window alive; the steps below save its position,
            // hand focus back to the owner and then hide it.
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
            FocusOnMainWindow?.Invoke();
        }

    }
}
