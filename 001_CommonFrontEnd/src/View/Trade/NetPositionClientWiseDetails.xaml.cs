/*
 * Tool window over a new NetPositionCWSWDetailsVM that is hidden rather than destroyed when the
 * user closes it, so the same instance and its view model can be shown again. A left click
 * re-registers it in the window registry.
 */
using CommonFrontEnd.Common;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace CommonFrontEnd.View.Trade
{
    /// <summary>
    /// Interaction logic for NetPositionCWSWDetails.xaml
    /// </summary>
    public partial class NetPositionClientWiseDetails : TitleBarHelperClass
    {
        public NetPositionClientWiseDetails()
        {
            InitializeComponent();
            DataContext = new ViewModel.Trade.NetPositionCWSWDetailsVM();
            this.Owner = Application.Current.MainWindow;

            SourceInitialized += (x, y) =>
            {
                this.HideMinimizeAndMaximizeButtons();
            };
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // Set after base.OnClosing so this cancel overrides whatever Closing handlers chose,
            // leaving the window hidden but alive.
            e.Cancel = true;
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            Hide();
            ViewModel.MainWindowVM.FocusOnMainWindow.Invoke();
        }

        private void NPCWSWDLG_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            CommonFunctions.AddInWindowsDict(this);
        }
    }
}
