/*
 * Shows net positions client-wise, with a new view model for each window and the main window as
 * owner. Closing hides the window so the same one is reused.
 */
using System.ComponentModel;
using System.Windows;
using CommonFrontEnd.Common;

namespace CommonFrontEnd.View.Trade
{
    /// <summary>
    /// Net position client-wise; details open NetPositionClientWiseDetails.
    /// </summary>
    public partial class NetPositionClientWise : TitleBarHelperClass
    {
        public NetPositionClientWise()
        {
            InitializeComponent();
            DataContext = new ViewModel.Trade.NetPositionClientWiseVM();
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
