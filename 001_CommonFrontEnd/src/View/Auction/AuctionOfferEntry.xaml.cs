/*
 * Code-behind for the auction offer entry window, bound to the shared AuctionOfferEntryVM
 * instance. It makes an editable combo box and a client id text box take upper-case input, and
 * keeps drop-downs closed while keys other than Enter are pressed. On close it hides itself rather
 * than being destroyed, re-enables its owner and returns focus to the main window. Clicking the
 * window re-registers it in the window registry.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Auction;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CommonFrontEnd.View.Auction
{
    /// <summary>
    /// Interaction logic for AuctionOfferEntry.xaml
    /// </summary>
    public partial class AuctionOfferEntry : Window
    {
        public AuctionOfferEntry()
        {
            InitializeComponent();
            this.DataContext = AuctionOfferEntryVM.GetInstance;
            Owner = Application.Current.MainWindow;
            SourceInitialized += (x, y) =>
            {
                this.HideMinimizeAndMaximizeButtons();
			};
        }
        /// <summary>
        /// Keys other than Enter close the drop-down; Backspace is marked handled so it is not
        /// processed further along the route.
        /// </summary>
        private void ComboBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return)
            {
                ComboBox cbo = sender as ComboBox;
                cbo.IsDropDownOpen = false;
            }
            if (e.Key == Key.Back)
            {
                e.Handled = true;
            }
        }
        private void TitleBarHelperClass_Loaded(object sender, RoutedEventArgs e)
        {
            // The editable text box exists only inside the combo box template, so it is looked up
            // by its template part name once the element has loaded.
            TextBox txt = drpdwnShortClien1t_Copy1.Template.FindName("PART_EditableTextBox", drpdwnShortClien1t_Copy1) as TextBox;
            txt.CharacterCasing = CharacterCasing.Upper;
            Client_id_text.CharacterCasing = CharacterCasing.Upper;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // Cancelling the close keeps the window object for reuse; it is hidden further down.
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
            MainWindowVM.FocusOnMainWindow.Invoke();
        }

        private void AUCTIONORDERDLG_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            CommonFunctions.AddInWindowsDict(this);
        }
    }
}
