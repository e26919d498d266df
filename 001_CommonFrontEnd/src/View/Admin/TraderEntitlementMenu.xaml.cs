/*
 * Code-behind for the trader entitlement menu window. Its DataContext is a TraderEntitlementMenuVM
 * and its owner is the main window. Closing does not destroy the window; it saves the location,
 * restores the owner, drops the registry entry, hides the window and returns focus to the main
 * window.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.Admin;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Admin;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace CommonFrontEnd.View.Admin
{
    /// <summary>
    /// Interaction logic for TraderEntitlementMenu.xaml
    /// </summary>
    public partial class TraderEntitlementMenu : Window
    {
        public TraderEntitlementMenu()
        {
            InitializeComponent();
            DataContext = new TraderEntitlementMenuVM();
            Owner = Application.Current.MainWindow;
        }
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            // The close is cancelled so the window is only hidden and the same instance stays
            // usable.
            e.Cancel = true;
            CommonFunctions.SetWindowsLocation(this);
            if (Owner != null)
            {
                // The owner is re-enabled and brought forward before this window hides.
                Owner.IsEnabled = true;
                Owner.Focus();
                Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            this.Hide();
            MainWindowVM.FocusOnMainWindow();
        }

        private void TEMenu_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // A click re-registers the window: its entry is removed and then added again.
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            CommonFunctions.AddInWindowsDict(this);
        }
    }
}
