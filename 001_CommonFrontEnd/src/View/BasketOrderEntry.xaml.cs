/*
 * Code-behind for a window bound to the shared BasketOrderEntryVM singleton and owned by the main
 * window. Closing is intercepted: it resets basket and batch request state on the view model and
 * MainWindowVM, cancels the close and hides the window, so the same instance can be shown again. A
 * mouse-up re-registers the window in the CommonFunctions window dictionary under its Name.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using CommonFrontEnd.Common;
using System.Linq;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Order;

namespace CommonFrontEnd.View
{
    /// <summary>
    /// Interaction logic for BasketOrderEntry.xaml
    /// </summary>
    public partial class BasketOrderEntry : Window
    {
        public BasketOrderEntry()
        {
            InitializeComponent();
            DataContext = BasketOrderEntryVM.GetInstance;
            Owner = Application.Current.MainWindow;
            // Deferred to SourceInitialized, which WPF raises once the native window exists.
            this.SourceInitialized += (x, y) => {
                this.HideMinimizeAndMaximizeButtons();
            };
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            BasketOrderEntry BasketOE = Application.Current.Windows.OfType<BasketOrderEntry>().FirstOrDefault();
            CommonFunctions.SetWindowsLocation(BasketOE);

            // The view model is a singleton that outlives this window, so these resets keep a
            // later opening from inheriting the last reply, request flags and message-box answer.
            BasketOrderEntryVM.GetInstance.ViewReply = string.Empty;
            MainWindowVM.isRequestFromBasket = false;
            MainWindowVM.isRequestFromBatch = false;
            BasketOrderEntryVM.GetInstance.lastStoredResult = MessageBoxResult.Yes;
            BasketOrderEntryVM.GetInstance.DisplayMessageBoxForTEClientValidation = false;
            
            
            e.Cancel = true;
            CommonFunctions.SetWindowsLocation(this);
            if (Owner != null)
            {
                Owner.IsEnabled = true;
                Owner.Focus();
                Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            this.Hide();
            MainWindowVM.FocusOnMainWindow();
        }

        private void BasketOE_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Removing before adding means the add never finds an existing entry for this Name.
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            CommonFunctions.AddInWindowsDict(this);
        }
    }
}
