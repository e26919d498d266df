/*
 * Code-behind for a custom report window bound to the instance from
 * GenarateCustomReportVM.GetInstance. Once the native window exists, its minimize and maximize
 * buttons are hidden. It sets no owner and keeps the default closing.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel.Institution;
using System.Windows;

namespace CommonFrontEnd.View.Institution
{
    /// <summary>
    /// Interaction logic for GenerateCustomReport.xaml
    /// </summary>
    public partial class GenerateCustomReport : Window
    {
        public GenerateCustomReport()
        {
            InitializeComponent();
            this.DataContext = GenarateCustomReportVM.GetInstance;
            this.SourceInitialized += (x, y) =>
            {
                WindowExtensions.HideMinimizeAndMaximizeButtons(this);
            };
        }
    }
}
