/*
 * Tool window for theme colours, bound to ThemeColorVM.GetInstance and owned by the main window.
 * Closing is turned into hiding, and focus is returned to the owner.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel.Profiling;
using System.Windows;
using System.Windows.Interactivity;

namespace CommonFrontEnd.View.Profiling
{
    /// <summary>
    /// Interaction logic for ThemeColor.xaml
    /// </summary>
    public partial class ThemeColor : Window
    {
        public ThemeColor()
        {
            this.InitializeComponent();
            this.DataContext = ThemeColorVM.GetInstance;
            // Owning the main window keeps this window above it and minimises it along with the
            // main window.
            this.Owner = Application.Current.MainWindow;
            // The window handle exists only from SourceInitialized on, so the title bar buttons
            // are hidden there.
            this.SourceInitialized += (x, y) =>
            {
                this.HideMinimizeAndMaximizeButtons();
            };
        }
        #region
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            // Cancelling the close and hiding the window instead keeps this window object alive so
            // it can be shown again.
            e.Cancel = true;
            this.SetWindowsLocation();
            if (Owner != null)
            {
                // The owner is re-enabled and activated so input goes back to it.
                this.Owner.IsEnabled = true;
                this.Owner.Focus();
                this.Owner.Activate();
            }
            // The window's Name is the key removed from the shared windows dictionary.
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            Hide();
            ViewModel.MainWindowVM.FocusOnMainWindow();
        }
        #endregion
    }
}
