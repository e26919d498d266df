/*
 * Code-behind for a window bound to the shared OtherTerminalPositionVM instance, owned by the main
 * window, with its minimize and maximize buttons hidden. Closing does not destroy it: the close is
 * cancelled, its location is saved, the owner is re-enabled and focused, and the window is hidden.
 * After hiding, six filter text properties on the view model are emptied in two groups of three.
 * Because the view model is a single shared instance, this leaves the filters blank the next time
 * the window is shown. A left-button release re-registers the window with CommonFunctions.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.OtherTerminal;
using System.Windows;
using System.Windows.Controls;

namespace CommonFrontEnd.View.OtherTerminal
{
    /// <summary>
    /// Interaction logic for OtherTerminalPosition.xaml
    /// </summary>
    public partial class OtherTerminalPosition
    {
        #region constructor
        public OtherTerminalPosition()
        {
            InitializeComponent();
            this.DataContext = OtherTerminalPositionVM.GetInstance;
            this.Owner = System.Windows.Application.Current.MainWindow;
            // The handler waits for SourceInitialized because the buttons can only be hidden once
            // the window's native handle exists.
            SourceInitialized += ((x, y) =>
            {
                WindowExtensions.HideMinimizeAndMaximizeButtons(this);
            });
        }
        #endregion

        #region methods
        /// <summary>
        /// this method is used to reset all existing params.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            // Setting Cancel after calling the base keeps this instance alive, so it can be shown
            // again later.
            e.Cancel = true;
            CommonFunctions.SetWindowsLocation(this);
            if (this.Owner != null)
            {
                this.Owner.IsEnabled = true;
                this.Owner.Focus();
                this.Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            this.Hide();
            MainWindowVM.FocusOnMainWindow();
            // Both filter resets run after Hide, so the clearing happens while the window is no
            // longer visible.
            ModifyClearFilter();
            ModifyFilter();
        }


        private void ModifyClearFilter()
        {
            // The three fields are reset only when at least one is non-empty. If only
            // BrokerNametextbox holds "ABC", all three become empty. If all are null or empty,
            // nothing is written and null values stay null.
            if ((!string.IsNullOrEmpty(OtherTerminalPositionVM.GetInstance.SplitIDFilterTxt) || !string.IsNullOrEmpty(OtherTerminalPositionVM.GetInstance.BrokerNametextbox)) || !string.IsNullOrEmpty(OtherTerminalPositionVM.GetInstance.DealerNametextbox))
            {
                OtherTerminalPositionVM.GetInstance.SplitIDFilterTxt = string.Empty;
                OtherTerminalPositionVM.GetInstance.BrokerNametextbox = string.Empty;
                OtherTerminalPositionVM.GetInstance.DealerNametextbox = string.Empty;
            }
        }
        private void ModifyFilter()
        {
            // This follows the same rule for the scrip, instrument short name and buy/sell fields:
            // any one non-empty value causes all three to be set to string.Empty.
            if ((!string.IsNullOrEmpty(OtherTerminalPositionVM.GetInstance.ScripIDtextbox) || !string.IsNullOrEmpty(OtherTerminalPositionVM.GetInstance.InstShortnametextbox)) || !string.IsNullOrEmpty(OtherTerminalPositionVM.GetInstance.BuySelltextbox))
            {
                OtherTerminalPositionVM.GetInstance.ScripIDtextbox = string.Empty;
                OtherTerminalPositionVM.GetInstance.InstShortnametextbox = string.Empty;
                OtherTerminalPositionVM.GetInstance.BuySelltextbox = string.Empty;
            }

        }


        private void OtherTerminalPosition_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Removing the entry by name before adding the window again re-registers it on every
            // click release.
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            CommonFunctions.AddInWindowsDict(this);
        }
        #endregion
    }
}
