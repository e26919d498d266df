using System.ComponentModel;
using System.Windows;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel.Order;

namespace CommonFrontEnd.View.Order
{
    /// <summary>
    /// Odd-lot book of a scrip (bids and offers) with the openers of odd-lot and grab order entry.
    /// </summary>
    public partial class GrabOddLotOrderEntry : TitleBarHelperClass
    {
        public GrabOddLotOrderEntry()
        {
            InitializeComponent();
            DataContext = GrabOddLotOrderEntryVM.GetInsatance;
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
