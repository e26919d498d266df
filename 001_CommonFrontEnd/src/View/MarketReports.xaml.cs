/*
 * Code-behind that gives each new window its own MarketReportsVM; closing is left to default WPF
 * behaviour.
 */
using CommonFrontEnd.ViewModel;
using System.Windows;

namespace CommonFrontEnd.View
{
    /// <summary>
    /// Interaction logic for MarketReports.xaml
    /// </summary>
    public partial class MarketReports : Window
    {
        public MarketReports()
        {
            InitializeComponent();
            this.DataContext = new MarketReportsVM();
        }
    }
}
