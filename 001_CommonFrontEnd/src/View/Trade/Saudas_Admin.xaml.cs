using System.ComponentModel;
using System.Windows;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel.Trade;

namespace CommonFrontEnd.View.Trade
{
    /// <summary>
    /// The trades window (Saudas); its filter boxes also choose the trades the trade file holds.
    /// </summary>
    public partial class Saudas_Admin : TitleBarHelperClass
    {
        public Saudas_Admin()
        {
            InitializeComponent();
            Comboxsegment.SelectedIndex = 0;
            DataContext = AdminTradeViewVM.GetInstance;
            Owner = Application.Current.MainWindow;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            e.Cancel = true;
            Hide();
        }
    }
}
