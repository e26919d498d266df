/*
 * Code-behind for a history window bound to the ViewHistoryVM instance and owned by the main
 * window. Closing is cancelled and turned into hiding, so the same window object can be shown
 * again. The window's entry in the shared windows dictionary is managed by its Name when it is
 * clicked and when it is closed.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel.Institution;
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.View.Institution
{
    /// <summary>
    /// Interaction logic for ViewHistory.xaml
    /// </summary>
    public partial class ViewHistory : Window
    {
        public ViewHistory()
        {
            InitializeComponent();

            DataContext = ViewHistoryVM.GetInstance;
            Owner = Application.Current.MainWindow;
            SourceInitialized += (x, y) =>
            {
                WindowExtensions.HideMinimizeAndMaximizeButtons(this);
            };

        }

        protected override void OnClosing(CancelEventArgs e)
        {
            //Removing from Dictionary
            base.OnClosing(e);
            // Cancelling keeps the window alive. Hide below makes it disappear, and the owner is
            // re-enabled and focused instead.
            e.Cancel = true;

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

        private void Window_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Removing by Name before adding re-registers this instance under its name.
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            CommonFunctions.AddInWindowsDict(this);
        }

    }
}
