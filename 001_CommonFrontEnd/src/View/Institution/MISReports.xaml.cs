/*
 * Binds a window to the shared MISReportsVM instance and removes its minimize and maximize
 * buttons. A close becomes a hide: the window saves its location, re-enables and refocuses any
 * owner, removes its Name from the windows dictionary and hands focus back to the main window.
 */
#region Using Directives
using System.Windows;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Institution;

#endregion

namespace CommonFrontEnd.View.Institution
{
    public partial class MISReports : Window
    {
        #region Constructor
        public MISReports()
        {
            InitializeComponent();
            DataContext = MISReportsVM.GetInstance;
            SourceInitialized += (x, y) =>
            {
                this.HideMinimizeAndMaximizeButtons();
            };
        }
        /// <summary>
        /// Hides the form instead of closing it
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            // Without this the window would be destroyed and could not be shown again.
            e.Cancel = true;
            this.SetWindowsLocation();
            if (Owner != null)
            {
                Owner.IsEnabled = true;
                Owner.Focus();
                Owner.Activate();
            }
            Name.RemoveFromWindowsDict();
            Hide();
            MainWindowVM.FocusOnMainWindow();
        }
        #endregion
    }
}
