using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel.Institution;

namespace CommonFrontEnd.View.Institution
{
    /// <summary>
    /// Interaction logic for InstitutionParentSplitInstructionView.xaml
    /// </summary>
    public partial class InstitutionParentSplitInstructionView
    {
        public InstitutionParentSplitInstructionView()
        {
            InitializeComponent();
            // The view model comes from GetInstance, so any reopened view binds to the same
            // filters and totals.
            DataContext = InstitutionParentSplitInstructionViewModel.GetInstance;
            // When the Pop up window was opening, Mainwindow was not covered. This code is fixing that issue
            Owner = Application.Current.MainWindow;
            // The buttons are hidden on SourceInitialized because the native window handle exists
            // only from that point.
            SourceInitialized += (x, y) => { this.HideMinimizeAndMaximizeButtons(); };
        }

        /// <summary>
        /// Overridden OnClosing(). Operations when user closes this View.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // Cancelling keeps this instance alive so it can be shown again; closing only hides
            // it.
            e.Cancel = true;
            CommonFunctions.SetWindowsLocation(this);
            if (Owner != null)
            {
                Owner.IsEnabled = true;
                Owner.Focus();
                Owner.Activate();
            }
            // Unregisters by Name before hiding, so a hidden window is not counted among the open
            // ones.
            CommonFunctions.RemoveFromWindowsDict(Name);
            Hide();
            ViewModel.MainWindowVM.FocusOnMainWindow();
        }

        /// <summary>
        /// Re-registers this View in the windows dictionary when the user clicks on it.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Removing before adding means repeated clicks leave this window registered only once.
            CommonFunctions.RemoveFromWindowsDict(Name);
            CommonFunctions.AddInWindowsDict(this);
        }
    }
}
