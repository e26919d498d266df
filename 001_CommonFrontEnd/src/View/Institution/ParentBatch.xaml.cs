/*
 * Binds a window owned by the main window to the shared ParentBatchVM instance. A close becomes a
 * hide after the window saves its location, re-enables and refocuses the owner, and drops its Name
 * from the windows dictionary.
 */
#region Using Directives

using System.Windows;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Institution;

#endregion

namespace CommonFrontEnd.View.Institution
{
    public partial class ParentBatch : Window
    {
        #region Constructor

        public ParentBatch()
        {
            InitializeComponent();
            DataContext = ParentBatchVM.GetInstance;
            Owner = Application.Current.MainWindow;
            // The buttons are hidden in SourceInitialized because the window handle they belong to
            // does not exist yet during the constructor.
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
