/*
 * Code-behind for a basket window bound to the shared BasketProfilingVM singleton. Selection
 * changes in its list box are passed to the view model as scrip add ("a") or remove ("r") calls.
 * Closing the window is cancelled so the same instance is hidden and can be shown again; its
 * location is saved and the view model is reset. Clicking the window re-registers it in the common
 * windows dictionary.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Order;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CommonFrontEnd.View.Order
{
    /// <summary>
    /// Interaction logic for BasketProfiling.xaml
    /// </summary>
    public partial class BasketProfiling : Window
    {
        /// <summary>
        /// Takes the singleton view model as DataContext and the application's main window as
        /// Owner, which OnClosing later activates.
        /// </summary>
        public BasketProfiling()
        {
            InitializeComponent();
            this.DataContext = BasketProfilingVM.GetInstance;
            this.Owner = Application.Current.MainWindow;
            SourceInitialized += (x, y) => { this.HideMinimizeAndMaximizeButtons(); };
        }//End of constructor

        private void listBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListBox LB = (sender as ListBox);
            // Both flags are raised on every selection change, removal included, before the view
            // model is called.
            MainWindowVM.isRequestFromBasket = true;
            MainWindowVM.isReqSendingContinue = true;
            // No removed items means the change was a selection, so the newest pick is read from
            // the end of SelectedItems. With three items selected, index 3 - 1 = 2 is used.
            if(e.RemovedItems.Count == 0)
            {
                int selectedCount = LB.SelectedItems.Count;
                if(LB.SelectedItem != null)
                    BasketProfilingVM.GetInstance.AddScripsClick(((Model.Order.BasketProfilingModel)LB.SelectedItems[selectedCount - 1]).ScripCodeID, ((Model.Order.BasketProfilingModel)LB.SelectedItems[selectedCount - 1]).Shares, "a");
             }
             else
             {
                // Only the first removed item is passed on, tagged "r".
                BasketProfilingVM.GetInstance.AddScripsClick(((Model.Order.BasketProfilingModel)e.RemovedItems[0]).ScripCodeID, ((Model.Order.BasketProfilingModel)e.RemovedItems[0]).Shares, "r");
            }
        }//End of method

        /// <summary>
        /// Hides the window instead of closing it and resets the basket values
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // Finds the first open BasketProfiling window so its current location can be stored
            // before it is hidden.
            BasketProfiling Win = Application.Current.Windows.OfType<BasketProfiling>().FirstOrDefault();
            CommonFunctions.SetWindowsLocation(Win);
            BasketProfilingVM.GetInstance.ResetValues();
            Owner.Activate();
            MainWindowVM.isRequestFromBasket = false;
            // Cancelling the close keeps this instance alive; the window is then only hidden.
            e.Cancel = true;

            CommonFunctions.RemoveFromWindowsDict(this.Name);
            this.Hide();
            MainWindowVM.FocusOnMainWindow();
        }//End of method

        private void BasketProf_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Removes this window from the dictionary before adding it back, so a click
            // re-registers it under its Name rather than adding a second entry.
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            CommonFunctions.AddInWindowsDict(this);
        }//End of method
    }
}//End of namespace
