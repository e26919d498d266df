/*
 * A trade feed window bound to the shared TradeFeedVM.GetInstance, so every instance shows the
 * same view-model state. Closing is cancelled: the location is saved, the owner is re-enabled and
 * activated, the window leaves the window dictionary and is hidden, and focus returns to the main
 * window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.ViewModel.Trade;

namespace CommonFrontEnd.View.Trade
{
    /// <summary>
    /// Interaction logic for TradeFeed.xaml
    /// </summary>
    public partial class TradeFeed : TitleBarHelperClass
    {
        public TradeFeed()
        {
            InitializeComponent();
            DataContext = TradeFeedVM.GetInstance;
            Owner = App.Current.MainWindow;
        }
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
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
            ViewModel.MainWindowVM.FocusOnMainWindow();
            
        }

        /// <summary>
        /// Removing then adding re-registers this instance under its Name on each left-button
        /// release.
        /// </summary>
        private void TradeFeedWindow_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            CommonFunctions.AddInWindowsDict(this);
        }
    }
}
