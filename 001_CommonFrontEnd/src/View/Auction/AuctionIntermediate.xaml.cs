/*
 * Code-behind for an auction window bound to the shared AuctionIntermediateVM instance, with its
 * minimize and maximize buttons hidden.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel.Auction;

namespace CommonFrontEnd.View.Auction
{
    /// <summary>
    /// Interaction logic for AuctionIntermediate.xaml
    /// </summary>
    public partial class AuctionIntermediate : Window
    {
        public AuctionIntermediate()
        {
            InitializeComponent();
            this.DataContext = AuctionIntermediateVM.GetInstance;
            Owner = Application.Current.MainWindow;
            SourceInitialized += (x, y) =>
            {
                this.HideMinimizeAndMaximizeButtons();
			};
        }
        /// <summary>
        /// The close is left to go ahead: the window's name is dropped from the registry and focus
        /// is handed back to the main window.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            MainWindowVM.FocusOnMainWindow.Invoke();
        }

        /// <summary>
        /// A left click re-registers the window by removing its name and adding it back.
        /// </summary>
        private void Window_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            CommonFunctions.AddInWindowsDict(this);
        }
    }
}
