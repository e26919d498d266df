/*
 * A trade-limits window bound to the shared TradeLimitsVM.GetInstance and owned by the main
 * window. Closing is cancelled, the window is removed from the window dictionary and hidden, and
 * focus goes back to the main window. Its location is not saved and its owner is not re-enabled
 * here.
 */
using System.Windows;
using System.Windows.Input;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel.Trade;

namespace CommonFrontEnd.View.Trade
{
    /// <summary>
    /// Interaction logic for TradeLimits.xaml
    /// </summary>
    public partial class TradeLimits : Window
    {
        public TradeLimits()
        {
            InitializeComponent();
            DataContext = TradeLimitsVM.GetInstance;
            Owner = App.Current.MainWindow;
        }


        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            e.Cancel = true;
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            Hide();
            ViewModel.MainWindowVM.FocusOnMainWindow();
        }

        private void TRADELIMITSDLG_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            CommonFunctions.AddInWindowsDict(this);
        }


    }
}
