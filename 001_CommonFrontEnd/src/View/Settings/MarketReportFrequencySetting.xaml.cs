/*
 * Opens the market report frequency settings window as a child of the main window, bound to a new
 * MarketReportFrequencyVM.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel.Settings; using System; using System.Collections.Generic; using System.Linq; using System.Windows; using System.Windows.Controls;
namespace CommonFrontEnd.View.Settings
{
    /// <summary>
    /// Interaction logic for MarketReportFrequencySetting.xaml
    /// </summary>
    public partial class MarketReportFrequencySetting : Window
    {


        #region Constructor
        public MarketReportFrequencySetting()
        {
            InitializeComponent();
            DataContext = new MarketReportFrequencyVM();
            // No SourceInitialized handler is attached here, so unlike the other settings windows
            // this one keeps its minimize and maximize buttons.
            Owner = Application.Current.MainWindow;
        }
        #endregion

    }
}
