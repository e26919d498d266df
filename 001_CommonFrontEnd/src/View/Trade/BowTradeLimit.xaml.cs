/*
 * Dialog window owned by the main window with its own new view model; on close it records its
 * location, drops its registry entry and returns focus to the main window.
 */
using CommonFrontEnd.Common;
using System.ComponentModel;
using System.Windows;

namespace CommonFrontEnd.View.Trade
{
    /// <summary>
    /// Interaction logic for BowTradeLimit.xaml
    /// </summary>
    public partial class BowTradeLimit : Window
    {
        public BowTradeLimit()
        {
            InitializeComponent();
            DataContext = new ViewModel.Trade.BowTradeLimitVM();
            this.Owner = Application.Current.MainWindow;

            // Window-style changes need the native handle, which exists only once
            // SourceInitialized fires.
            SourceInitialized += (x, y) =>
            {
                this.HideMinimizeAndMaximizeButtons();
            };
        }
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            CommonFunctions.SetWindowsLocation(this);
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            ViewModel.MainWindowVM.FocusOnMainWindow.Invoke();
        }
    }
}
