/*
 * Allocation report window bound to a shared view model instance and owned by the main window;
 * closing it hides the window instead of destroying it.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Institution;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace CommonFrontEnd.View.Institution
{
    /// <summary>
    /// Interaction logic for AllocationReport.xaml
    /// </summary>
    public partial class AllocationReport : Window
    {
        public AllocationReport()
        {
            InitializeComponent();
            DataContext = AllocationReportVM.GetInstance;
            Owner = Application.Current.MainWindow;
            SourceInitialized += (x, y) =>
            {
                this.HideMinimizeAndMaximizeButtons();
            };
        }

        protected override void OnClosing(CancelEventArgs cancelEventArgs)
        {
            base.OnClosing(cancelEventArgs);
            // Cancelling the close keeps this instance alive so it can be shown again. The
            // window's position is saved, the owner is re-enabled and activated, and the window is
            // removed from the window dictionary by its Name before hiding, then focus returns to
            // the main window.
            cancelEventArgs.Cancel = true;
            CommonFunctions.SetWindowsLocation(this);
            if (Owner != null)
            {
                Owner.IsEnabled = true;
                Owner.Focus();
                Owner.Activate();
            }

            CommonFunctions.RemoveFromWindowsDict(this.Name);
            Hide();
            MainWindowVM.FocusOnMainWindow();
        }

        private void RadioButtonSplitID_Checked(object sender, RoutedEventArgs e)
        {

        }
    }
}
