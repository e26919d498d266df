/*
 * Shows quote entries from a shared QuoteEntryVM in a grid inside a dialog owned by the main
 * window. A left click on a grid row writes that row's QuoteEntryModel into the view model's
 * SelectedQuoteEntry. Three buttons act as tabs: the clicked one turns light blue and picks which
 * rate, quantity and reason columns are visible. Closing is cancelled and the dialog is hidden, so
 * the same instance and its column state can be shown again. A mouse release anywhere on the
 * dialog re-registers it in the shared windows dictionary under its Name.
 */
namespace CommonFrontEnd.View.Order
{
    using Common;
    using Controls;
    using Model.Order;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using ViewModel.Order;

    /// <summary>
    /// Interaction logic for QuoteEntry.xaml
    /// </summary>
    public partial class QuoteEntry : Window
    {
        /// <summary>
        /// These are compared with the clicked button's Name, so each must equal the x:Name of its
        /// button; a button whose name matches none of them only gets recoloured.
        /// </summary>
        readonly string pendingOrd = "BtnPending";
        readonly string fullyExecutedOrd = "BtnFullyExecuted";
        readonly string returnOrd = "BtnReturn";

        public QuoteEntry()
        {
            this.InitializeComponent();
            // GetInstance is shared, so selection changes made here are seen by every other user
            // of that instance.
            this.DataContext = QuoteEntryVM.GetInstance;
            this.Owner = Application.Current.MainWindow;

            // SourceInitialized fires once the native window handle exists, which is when
            // title-bar buttons can be changed.
            this.SourceInitialized += (x, y) => this.HideMinimizeAndMaximizeButtons();
        }

        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[^0 - 9] + ");
            e.Handled = regex.IsMatch(e.Text);
        }

        private void Datagrid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var dataGrid = sender as DataGrid;

            if (dataGrid != null)
            {
                // ContainerFromElement walks up from the clicked element to its row container;
                // clicks on headers or empty space give null and leave the selection unchanged.
                var row = ItemsControl.ContainerFromElement(dataGrid, e.OriginalSource as DependencyObject) as DataGridRow;

                if (row != null)
                {
                    // An item that is not a QuoteEntryModel sets the selection to null.
                    QuoteEntryVM.GetInstance.SelectedQuoteEntry = row.Item as QuoteEntryModel;
                }
            }
        }

        private void Button_Click_Event(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;

            if (button != null)
            {
                // The chained assignment gives all three buttons the same grey brush before the
                // clicked one is highlighted, so only one button is blue at a time.
                BtnPending.Background = BtnFullyExecuted.Background = BtnReturn.Background = (Brush)new BrushConverter().ConvertFromString("#FFDDDDDD");
                button.Background = Brushes.LightBlue;

                // For example, pressing BtnPending shows buy and sell quantity and rate, and hides
                // the average rates and the reason.
                if (button.Name == pendingOrd)
                {
                    DataGridTextColumnBuyQty.Visibility = Visibility.Visible;
                    DataGridTextColumnBuyRate.Visibility = Visibility.Visible;
                    DataGridTextSellQty.Visibility = Visibility.Visible;
                    DataGridTextColumnSellRate.Visibility = Visibility.Visible;
                    DataGridTextColumnAvgBuyRate.Visibility = Visibility.Collapsed;
                    DataGridTextColumnAvgSellRate.Visibility = Visibility.Collapsed;
                    DataGridTextColumnReason.Visibility = Visibility.Collapsed;
                }
                else if (button.Name == fullyExecutedOrd)
                {
                    DataGridTextColumnBuyQty.Visibility = Visibility.Collapsed;
                    DataGridTextColumnBuyRate.Visibility = Visibility.Collapsed;
                    DataGridTextSellQty.Visibility = Visibility.Collapsed;
                    DataGridTextColumnSellRate.Visibility = Visibility.Collapsed;
                    DataGridTextColumnAvgBuyRate.Visibility = Visibility.Visible;
                    DataGridTextColumnAvgSellRate.Visibility = Visibility.Visible;
                    DataGridTextColumnReason.Visibility = Visibility.Collapsed;
                }
                else if (button.Name == returnOrd)
                {
                    DataGridTextColumnBuyQty.Visibility = Visibility.Visible;
                    DataGridTextColumnBuyRate.Visibility = Visibility.Visible;
                    DataGridTextSellQty.Visibility = Visibility.Visible;
                    DataGridTextColumnSellRate.Visibility = Visibility.Visible;
                    DataGridTextColumnAvgBuyRate.Visibility = Visibility.Collapsed;
                    DataGridTextColumnAvgSellRate.Visibility = Visibility.Collapsed;
                    // Reason is visible only under the returned view.
                    DataGridTextColumnReason.Visibility = Visibility.Visible;
                }
            }
        }

        private void QUOTEORDERDLG_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The removal comes before the add, so any entry under this Name is dropped before the
            // window is registered again.
            Common.CommonFunctions.RemoveFromWindowsDict(this.Name);
            Common.CommonFunctions.AddInWindowsDict(this);
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            // Cancelling the close keeps the window object alive for reuse; it is hidden below
            // instead of destroyed.
            e.Cancel = true;

            // The position is saved before hiding, while the window is still on screen.
            Common.CommonFunctions.SetWindowsLocation(this);

            if (this.Owner != null)
            {
                // The constructor sets Owner to the main window, so this normally re-enables and
                // activates it.
                this.Owner.IsEnabled = true;
                this.Owner.Focus();
                this.Owner.Activate();
            }

            Common.CommonFunctions.RemoveFromWindowsDict(this.Name);
            this.Hide();
            ViewModel.MainWindowVM.FocusOnMainWindow();
        }
    }
}
