/*
 * Lists returned orders through a ReturnedOrderVM created for each window, in a dialog owned by
 * the main window. When it loads, text typed into the client combo box is forced to upper case.
 * Closing hides the dialog instead of destroying it, and a mouse release re-registers it in the
 * windows dictionary.
 */
namespace CommonFrontEnd.View.Order
{
    using Common;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using ViewModel.Order;

    /// <summary>
    /// Interaction logic for ReturnedOrders.xaml
    /// </summary>
    public partial class ReturnedOrders : TitleBarHelperClass
    {
        public ReturnedOrders()
        {
            this.InitializeComponent();
            // Each instance gets its own view model, unlike the shared one used by QuoteEntry.
            this.DataContext = new ReturnedOrderVM();
            this.Owner = Application.Current.MainWindow;

            this.SourceInitialized += (x, y) => this.HideMinimizeAndMaximizeButtons();
        }

        private void TitleBarHelperClass_Loaded(object sender, RoutedEventArgs e)
        {
            // This runs in Loaded because the editable text box is a template part and only exists
            // once the ComboBox template has been applied.
            var cmbTextBox = (TextBox)drpdwnShortClient.Template.FindName("PART_EditableTextBox", drpdwnShortClient);
            cmbTextBox.CharacterCasing = CharacterCasing.Upper;
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            // Cancelling the close and hiding the window keeps this instance and its view model
            // for later reuse.
            e.Cancel = true;

            Common.CommonFunctions.SetWindowsLocation(this);

            if (this.Owner != null)
            {
                this.Owner.IsEnabled = true;
                this.Owner.Focus();
                this.Owner.Activate();
            }

            Common.CommonFunctions.RemoveFromWindowsDict(this.Name);
            this.Hide();
            ViewModel.MainWindowVM.FocusOnMainWindow();
        }

        private void RETURNDLG_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Common.CommonFunctions.RemoveFromWindowsDict(this.Name);
            Common.CommonFunctions.AddInWindowsDict(this);
        }
    }
}
