/*
 * Code-behind for a transaction window bound to ViewTransactionVM and owned by the main window. It
 * hides instead of closing so it can be reused, saving its position and handing focus back to the
 * owner and the main window.
 */
using System.ComponentModel;
using System.Windows;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Institution;

namespace CommonFrontEnd.View.Institution
{
    /// <summary>
    /// Interaction logic for ViewTransaction.xaml
    /// </summary>
    public partial class ViewTransaction : Window
    {
        public ViewTransaction()
        {
            InitializeComponent();
            DataContext = ViewTransactionVM.GETInstance;
            Owner = Application.Current.MainWindow;
            SourceInitialized += (x, y) =>
            {
                WindowExtensions.HideMinimizeAndMaximizeButtons(this);
            };
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // Without this the window would be destroyed and could not be shown again after Hide.
            e.Cancel = true;

            CommonFunctions.SetWindowsLocation(this);
            if (Owner != null)
            {
                Owner.IsEnabled = true;
                Owner.Focus();
                Owner.Activate();
            }
            // The dictionary entry is removed by Name, so a later show can register the window
            // again.
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            Hide();
            MainWindowVM.FocusOnMainWindow();
        }
    }
}
