/*
 * Code-behind for the batch window that collects auction touch-line rows, bound to the shared
 * IntermediateforMarketWatchVM. Its handlers keep the title's batch count current on Delete,
 * filter typed input, and sync the client id while retain is checked. They also select the grid
 * row whose text box was touched. Closing empties the batch, re-enables the add-to-batch button on
 * AuctionTouchLineVM, and hides the window.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel.Auction;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CommonFrontEnd.View.Auction
{
    /// <summary>
    /// Interaction logic for IntermediateforMarketWatch.xaml
    /// </summary>
    public partial class IntermediateforMarketWatch
    {
        public IntermediateforMarketWatch()
        {
            InitializeComponent();
            this.DataContext = IntermediateforMarketWatchVM.GetInstance;
            this.SourceInitialized += (x, y) => this.HideMinimizeAndMaximizeButtons();

        }
        private void dataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                // PreviewKeyDown runs before the grid removes the row, so one is subtracted: with
                // 5 rows the title reads "MarketWatch-Batch count: 4".
                this.Title = "MarketWatch-Batch count: " + (IntermediateforMarketWatchVM.GetInstance.AucTouchLineIntermediateData.Count - 1);
            }
        }
        protected override void OnClosing(CancelEventArgs e)
        {
            // Clearing the shared collection first means the next showing starts with an empty
            // batch.
            if (IntermediateforMarketWatchVM.GetInstance.AucTouchLineIntermediateData != null) { IntermediateforMarketWatchVM.GetInstance.AucTouchLineIntermediateData.Clear(); }
            AuctionTouchLineVM.GetInstance.AddinItermediateButtonEnabled = true;
            base.OnClosing(e);
            e.Cancel = true;
            CommonFunctions.SetWindowsLocation(this);
            if (Owner != null)
            {
                Owner.IsEnabled = true;
                Owner.Focus();
                Owner.Activate();
            }
            Hide();
        }
        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            // A match blocks the input by marking it handled: "a" or "5x" is rejected, while "5"
            // or a space goes through.
            Regex regex = new Regex("[^0-9 ]+$"); //regex that matches disallowed text
            e.Handled = regex.IsMatch(e.Text);
        }
        private void Text_changedinReatinClient(object sender, TextChangedEventArgs e)
        {
            // The client id follows each edit only while the retain-client check is on.
            if (IntermediateforMarketWatchVM.GetInstance.ClientRetainCheck)
                IntermediateforMarketWatchVM.GetInstance.UpdateClientId();
        }
        private void MwatchINtermediateDLG_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            CommonFunctions.AddInWindowsDict(this);
        }
        private void ClickSelectTextBox_SelectionChanged(object sender, RoutedEventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox != null)
            {
                // The row holding the box is found, and it is selected through ItemSetFocus only
                // when it has a valid index and is not already selected.
                var row = DataGridRow.GetRowContainingElement(textBox);
                if (row != null)
                {
                    int rowIndex = row.GetIndex();
                    int selectedIndex = TouchLineBatch.SelectedIndex;
                    if (rowIndex > -1 && rowIndex != selectedIndex)
                    {
                        IntermediateforMarketWatchVM.ItemSetFocus(TouchLineBatch, rowIndex);
                    }
                }
            }
        }

        private void ClickSelectTextBox_SelectionChanged1(object sender, RoutedEventArgs e)
        {
            var textBox1 = sender as TextBox;
            // Unlike the handler above, this one acts only while the box has keyboard focus, so
            // selection changes in an unfocused box leave the row alone.
            if (textBox1.IsKeyboardFocused)
            {

                if (textBox1 != null)
                {
                    var row = DataGridRow.GetRowContainingElement(textBox1);
                    if (row != null)
                    {
                        int rowIndex = row.GetIndex();
                        int selectedIndex = TouchLineBatch.SelectedIndex;
                        if (rowIndex > -1 && rowIndex != selectedIndex)
                        {
                            IntermediateforMarketWatchVM.ItemSetFocus(TouchLineBatch, rowIndex);
                        }
                    }
                }



            }
        }
    }
}
