/*
 * Binds a window to the shared LimitManagementVM instance and hides the window instead of closing
 * it, so the window and its view model state survive for reuse. On close it clears ReplyBox, saves
 * its location, re-enables any owner and gives focus back to the main window.
 */
#region Using Directives

using System.Windows;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Institution;

#endregion

namespace CommonFrontEnd.View.Institution
{
    public partial class LimitManagementView : Window
    {
        #region constructor

        public LimitManagementView()
        {
            InitializeComponent();
            DataContext = LimitManagementVM.GetInstance;
            SourceInitialized += (x, y) =>
            {
                this.HideMinimizeAndMaximizeButtons();
            };
        }

        #endregion

        #region Functions
        /// <summary>
        /// Hides the form instead of closing it
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            // Cancelling the close keeps the window object alive, so the steps below only hide it.
            e.Cancel = true;
            LimitManagementVM.GetInstance.ReplyBox = string.Empty;
            this.SetWindowsLocation();
            if (Owner != null)
            {
                this.Owner.IsEnabled = true;
                this.Owner.Focus();
                this.Owner.Activate();
            }
            Name.RemoveFromWindowsDict();
            Hide();
            MainWindowVM.FocusOnMainWindow();

        }
        #endregion

    }
}
