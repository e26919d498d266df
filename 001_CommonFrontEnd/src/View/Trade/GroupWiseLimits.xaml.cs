/*
 * Code-behind for a window whose data context is the shared GroupWiseLimitsVM instance, so every
 * opening of it sees the same state. Closing unregisters it by name and refocuses the main window,
 * and a left click re-registers it.
 */
using CommonFrontEnd.Common;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace CommonFrontEnd.View.Trade
{
    /// <summary>
    /// Interaction logic for GroupWiseLimits.xaml
    /// </summary>
    public partial class GroupWiseLimits : Window
    {
        public GroupWiseLimits()
        {
            InitializeComponent();
            DataContext = ViewModel.Trade.GroupWiseLimitsVM.GetInstance;

            SourceInitialized += (x, y) =>
            {
                this.HideMinimizeAndMaximizeButtons();
            };
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            ViewModel.MainWindowVM.FocusOnMainWindow.Invoke();
        }

        private void GRPWISWLIMITS_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Removing first keeps a single registry entry under this window's Name when it is
            // added again.
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            CommonFunctions.AddInWindowsDict(this);
        }
    }
}
