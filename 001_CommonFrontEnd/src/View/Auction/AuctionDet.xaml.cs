/*
 * Code-behind for an auction window that binds to one shared view model, hides its minimize and
 * maximize buttons, and makes its editable combo box take upper-case input. Closing is turned into
 * hiding, so the same window object stays alive and can be shown again. When it closes, the owner
 * window is re-enabled and focus goes back to the main window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Auction;
using System.ComponentModel;

namespace CommonFrontEnd.View.Auction
{
    /// <summary>
    /// Interaction logic for AuctionDet.xaml
    /// </summary>
    public partial class AuctionDet : Window
    {
        public AuctionDet()
        {
            InitializeComponent();
            // Every instance binds to the same object from GetInstance, so all of them share one
            // view model state.
            this.DataContext = AuctionDetVM.GetInstance;
            Owner = Application.Current.MainWindow;
            SourceInitialized += (x, y) =>
            {
                this.HideMinimizeAndMaximizeButtons();
			};
        }
        private void ComboBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Any key except Enter closes the drop-down. Backspace is also marked handled so it
            // goes no further along the event route.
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
            TextBox txt = comboBox1.Template.FindName("PART_EditableTextBox", comboBox1) as TextBox;
            txt.CharacterCasing = CharacterCasing.Upper;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // Cancelling keeps the window object alive; it is hidden below instead of destroyed.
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
        private void AUCTION_MP_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            CommonFunctions.AddInWindowsDict(this);
        }
    }
}
