/*
 * Code-behind for a window that creates its own BrokerLimitsVM per window instance instead of
 * sharing one. Its close is cancelled and the window hidden, so that view model and its data stay
 * with the hidden window; closing also restores the owner and drops it from the window dictionary,
 * and a mouse-up re-registers it.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Institution;
using System.Windows;
using System.Windows.Input;

namespace CommonFrontEnd.View.Institution
{
    /// <summary>
    /// Interaction logic for BrokerLimits.xaml
    /// </summary>
    public partial class BrokerLimits
    {
        public BrokerLimits()
        {
            InitializeComponent();
            DataContext = new BrokerLimitsVM();
            Owner = Application.Current.MainWindow;
            SourceInitialized += (x, y) =>
            {
                this.HideMinimizeAndMaximizeButtons();
            };
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            // Set after base.OnClosing, so it overrides any Closing handler's choice.
            e.Cancel = true;
            CommonFrontEnd.Common.CommonFunctions.SetWindowsLocation(this);
            if (Owner != null)
            {
                Owner.IsEnabled = true;
                Owner.Focus();
                Owner.Activate();
            }
            CommonFrontEnd.Common.CommonFunctions.RemoveFromWindowsDict(Name);
            Hide();
            MainWindowVM.FocusOnMainWindow();
        }

        private void BrokerLimits_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            CommonFunctions.AddInWindowsDict(this);
        }
    }
}
