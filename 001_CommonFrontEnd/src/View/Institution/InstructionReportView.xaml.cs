/*
 * Instruction report window bound to InstructionReportViewModel.GetInstance and owned by the main
 * window. A left click re-registers it in the shared window dictionary, and closing is turned into
 * hiding so the same instance and its data remain for the next show.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel.Institution;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using static CommonFrontEnd.ViewModel.MainWindowVM;

namespace CommonFrontEnd.View.Institution
{
    /// <summary>
    /// Interaction logic for InstructionReportView.xaml
    /// </summary>
    public partial class InstructionReportView : Window
    {
        public InstructionReportView()
        {
            InitializeComponent();
            this.DataContext = ViewModel.Institution.InstructionReportViewModel.GetInstance;
            this.Owner = Application.Current.MainWindow;
            this.SourceInitialized += (x, y) =>
            {
                this.HideMinimizeAndMaximizeButtons();
            };
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // Cancelling the close keeps the window object; its location is saved and the owner
            // re-enabled and activated before it is hidden.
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

        private void Window_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Drops any entry under this window's Name and then adds the window again, on every
            // left mouse-button release.
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            CommonFunctions.AddInWindowsDict(this);
        }
    }
}
