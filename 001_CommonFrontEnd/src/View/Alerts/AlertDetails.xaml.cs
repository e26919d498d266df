/*
 * A details window bound to the shared AlertDetailsVM instance, so every AlertDetails window shows
 * the same view-model state. Unlike the admin windows, closing is not cancelled: the window really
 * closes and a new one must be created to show it again.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Alerts;
using System.Windows;
using System.Windows.Controls;

namespace CommonFrontEnd.View.Alerts
{
    /// <summary>
    /// Interaction logic for AlertDetails.xaml
    /// </summary>
    public partial class AlertDetails : Window
    {
        public AlertDetails()
        {
            InitializeComponent();
            this.DataContext = AlertDetailsVM.GetInstance;
            // Owner is assigned without checking whether the main window is loaded.
            Owner = Application.Current.MainWindow;
            SourceInitialized += (x, y) =>
            {
                this.HideMinimizeAndMaximizeButtons();
            };
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            this.SetWindowsLocation();
            this.RemoveFromWindowsDict();
            MainWindowVM.FocusOnMainWindow();
        }

    }
}
