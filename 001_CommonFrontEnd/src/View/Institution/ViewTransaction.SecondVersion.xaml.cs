/*
 * Closing handler for the transaction window. When no earlier handler has cancelled the close, it
 * saves the window location, re-enables and focuses the owner, removes the window from the
 * open-windows dictionary by name and returns focus to the main window.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Institution;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;

namespace CommonFrontEnd.View.Institution
{
    /// <summary>
    /// Interaction logic for ViewTransaction.xaml
    /// </summary>
    public partial class ViewTransaction : Window
    {
        private void viewTransactionWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // If another handler already cancelled the close, the owner stays disabled and the
            // window stays registered.
            if (e.Cancel)
                return;

            CommonFunctions.SetWindowsLocation(this);
            // The owner is enabled before Focus and Activate, because a disabled window cannot
            // take focus.
            Owner.IsEnabled = true;
            Owner.Focus();
            Owner.Activate();
            CommonFunctions.RemoveFromWindowsDict(this.Name);

            MainWindowVM.FocusOnMainWindow();
        }
    }
}
