/*
 * A ticker window owned by the main window and bound to the shared TradeTickerVM.GetInstance;
 * closing only hides it, so the instance survives.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CommonFrontEnd.View.TradeTicker
{
    /// <summary>
    /// Interaction logic for TradeTicker.xaml
    /// </summary>
    public partial class TradeTicker : Window
    {
        public TradeTicker()
        {
            InitializeComponent();
            Owner = App.Current.MainWindow;
            DataContext = ViewModel.TradeTicker.TradeTickerVM.GetInstance;
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Runs from MouseLeftButtonDown, where DragMove's need for a pressed left button is
            // met, so the window can be dragged from wherever this handler is wired.
            DragMove();
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            e.Cancel = true;
            Hide();
        }
    }
}
