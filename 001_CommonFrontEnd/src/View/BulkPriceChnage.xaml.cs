using CommonFrontEnd.ViewModel.Order;
using System.Windows;

namespace CommonFrontEnd.View
{
    /// <summary>
    /// Bulk price change of the orders selected in the pending book.
    /// </summary>
    public partial class BulkPriceChnage : Window
    {
        public BulkPriceChnage()
        {
            InitializeComponent();
            DataContext = BulkPriceChnageVM.GETInstance;
            Owner = Application.Current.MainWindow;
        }
    }
}
