/*
 * Window code-behind for a split delete-reason dialog, owned by the application's main window and
 * bound to a shared view-model instance. Closing it only hides it.
 */
namespace CommonFrontEnd.View.Institution
{
    using System.Windows;
    using Common;
    using ViewModel;
    using ViewModel.Institution;

    /// <summary>
    /// Interaction logic for SplitDeleteReason.xaml
    /// </summary>
    public partial class SplitDeleteReason : Window
    {
        public SplitDeleteReason()
        {
            InitializeComponent();
            this.DataContext = SplitDeleteReasonVM.GetInstance;
            this.Owner = Application.Current.MainWindow;

            this.SourceInitialized += (x, y) => this.HideMinimizeAndMaximizeButtons();
        }


        #region Events
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            // The close is cancelled and the window hidden, so the same instance survives. The
            // owner is re-enabled and activated, and focus returns to the main window.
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
            MainWindowVM.FocusOnMainWindow();
        }
        #endregion

    }
}
