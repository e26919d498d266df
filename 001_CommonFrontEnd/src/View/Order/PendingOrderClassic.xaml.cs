/*
 * Runs a window that lists pending orders from the shared PendingOrderClassicVM instance and swaps
 * the data grid's own keyboard navigation for custom handling. The constructor binds the view
 * model, sets the main window as owner, and lets a toggle button switch the window between two
 * heights. Closing is cancelled: the window is hidden and kept for reuse, and any open
 * BulkPriceChnage window is closed. A left click on a grid header turns the header's caption into
 * a column name on the view model. Arrow, Home, End and Space keys use the static
 * PrevSelectedIndex to restore the last row when the selection has been lost.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel.Order;
using System.Text.RegularExpressions;
namespace CommonFrontEnd.View.Order
{
    /// <summary>
    /// Interaction logic for PendingOrderClassic.xaml
    /// </summary>
    public partial class PendingOrderClassic : TitleBarHelperClass
    {
        /// <summary>
        /// Static, so every instance shares it. It holds the last row index reached by keyboard
        /// navigation and is read back when SelectedIndex is -1, clamped to the last row if the
        /// grid has since shrunk.
        /// </summary>
        public static int PrevSelectedIndex = 0;
        public PendingOrderClassic()
        {
            InitializeComponent();
            // The view model is a single shared instance, so a window shown again keeps the same
            // orders and state.
            this.DataContext = PendingOrderClassicVM.GETInstance;
            Owner = Application.Current.MainWindow;
            // Show without a minimize or maximize button.
            SourceInitialized += (x, y) =>
            {
                WindowExtensions.HideMinimizeAndMaximizeButtons(this);
            };
            dropDownPanelButton.Click += new RoutedEventHandler((a, b) =>
            {
                bool? dropCheck = dropDownPanelButton.IsChecked;
                bool check = true;
                // The nullable value is compared with true, so an unchecked or indeterminate
                // (null) toggle both give the taller 450 height.
                if (dropCheck == check)
                {
                    this.Height = 330.00;
                }
                else
                {
                    this.Height = 450.00;
                }
            });
        }
        protected override void OnClosing(CancelEventArgs e)
        {
            // Reply is cleared before hiding so the next showing does not start with the old
            // message.
            PendingOrderClassicVM.GETInstance.Reply = string.Empty;
            base.OnClosing(e);
            // Cancelling keeps this window instance alive. It is only hidden below, so the same
            // object can be shown again.
            e.Cancel = true;
            CommonFunctions.SetWindowsLocation(this);
            if (Owner != null)
            {
                Owner.IsEnabled = true;
                Owner.Focus();
                Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            CommonFunctions.SetWindowsLocation(this);
            this.Hide();
            // Also closes the bulk price change window if one is open, removing its dictionary
            // entry first. The null-conditional calls do nothing when none is open.
            var win = Application.Current.Windows.OfType<BulkPriceChnage>().FirstOrDefault();
            CommonFunctions.RemoveFromWindowsDict(win?.Name);
            win?.Close();
            MainWindowVM.FocusOnMainWindow();
        }
        private void textBox1_Copy7_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The pattern is tested against the text as it would read after the keystroke. Text
            // "AB" with the caret at 1 and input "x" tests "AxB", and the key is rejected when
            // that fails.
            Regex re = new Regex(@"^[a-zA-Z0-9.#\s-$]*$");
            e.Handled = !re.IsMatch((sender as TextBox).Text.Insert(((sender as TextBox).SelectionStart), e.Text));
        }

        private void dataGrid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // On a data row the element's DataContext is a PendingOrder, whose string form is the
            // type name, so row clicks are skipped. Only clicks on other elements, such as header
            // captions, change the selected column.
            if (Convert.ToString((e.MouseDevice.DirectlyOver as FrameworkElement).DataContext) != "CommonFrontEnd.Model.Order.PendingOrder")
            {
                // Maps the caption to a view-model column name: "Rate" becomes "Price", "Qty"
                // becomes "TotalQty", and "Client" becomes "ClientID". Any caption not listed, for
                // example an empty area, falls through to "ScripID".
                PendingOrderClassicVM.GETInstance.selectedColoumnName = ((Convert.ToString((e.MouseDevice.DirectlyOver as FrameworkElement).DataContext) == "Client") ? "ClientID" :
                (Convert.ToString((e.MouseDevice.DirectlyOver as FrameworkElement).DataContext) == "Time" ? "Time" :
                (Convert.ToString((e.MouseDevice.DirectlyOver as FrameworkElement).DataContext) == "Scrip" ? "ScripID" :
                (Convert.ToString((e.MouseDevice.DirectlyOver as FrameworkElement).DataContext) == "SCode" ? "SCode" :
                (Convert.ToString((e.MouseDevice.DirectlyOver as FrameworkElement).DataContext) == "Rev Qty" ? "RevQty" :
                (Convert.ToString((e.MouseDevice.DirectlyOver as FrameworkElement).DataContext) == "Rate" ? "Price" :
                (Convert.ToString((e.MouseDevice.DirectlyOver as FrameworkElement).DataContext) == "CltType" ? "ClientType" :
                (Convert.ToString((e.MouseDevice.DirectlyOver as FrameworkElement).DataContext) == "Retain" ? "RetainTill" :
                (Convert.ToString((e.MouseDevice.DirectlyOver as FrameworkElement).DataContext) == "B/S" ? "BuySell" :
                (Convert.ToString((e.MouseDevice.DirectlyOver as FrameworkElement).DataContext) == "Ord Id" ? "OrdId" :
                (Convert.ToString((e.MouseDevice.DirectlyOver as FrameworkElement).DataContext) == "OCO Trg" ? "OCOTrgPrice" :
                (Convert.ToString((e.MouseDevice.DirectlyOver as FrameworkElement).DataContext) == "CP Code" ? "CPCode" :
                (Convert.ToString((e.MouseDevice.DirectlyOver as FrameworkElement).DataContext) == "Yield" ? "Yield" :
                (Convert.ToString((e.MouseDevice.DirectlyOver as FrameworkElement).DataContext) == "DirtyPrice" ? "DirtyPrice" :
                (Convert.ToString((e.MouseDevice.DirectlyOver as FrameworkElement).DataContext) == "Qty" ? "TotalQty" :
                (Convert.ToString((e.MouseDevice.DirectlyOver as FrameworkElement).DataContext) == "Segment" ? "Segment" :
                 (Convert.ToString((e.MouseDevice.DirectlyOver as FrameworkElement).DataContext) == "Scrip" ? "ScripID" : "ScripID"
                )))))))))))))))));
                PendingOrderClassicVM.Pendingcount = 0;
            }
            // Every left click in the grid also empties this text box.
            if (!string.IsNullOrEmpty(textBox1_Copy8.Text)) textBox1_Copy8.Text = "";
        }

        /// <summary>
        /// Each key handled here is marked Handled, so the grid's built-in behaviour never runs for
        /// it. Any other key, or a key with other modifiers, passes through untouched.
        /// </summary>
        private void dataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            //Up Key
            if (e.KeyboardDevice.Modifiers == ModifierKeys.None && e.Key == Key.Up)
            {
                var val = (sender as DataGrid).SelectedIndex;
                int c = dataGrid.Items.Count;
                var count = (sender as CustomDataGrid).SelectedItemsList.Count;
                // With several rows selected, the last item in SelectedItemsList becomes the
                // anchor and the selection collapses to the single row above it. An anchor at
                // index 5 gives index 4.
                if (count > 1)
                {
                    (sender as DataGrid).SelectedItem = (sender as CustomDataGrid).SelectedItemsList[count - 1];
                    (sender as DataGrid).SelectedIndex = (sender as DataGrid).SelectedIndex < 0 ? 0 : (sender as DataGrid).SelectedIndex - 1;
                }
                else
                {
                    // With no selection, the remembered index comes back. If PrevSelectedIndex is
                    // 7 but only 5 rows remain, row 4 is chosen, and an empty grid gives -1.
                    if (val == -1)
                    {
                        if (PrevSelectedIndex < c)
                        {
                            (sender as DataGrid).SelectedIndex = PrevSelectedIndex;
                        }
                        else
                        {
                            (sender as DataGrid).SelectedIndex = c - 1;
                        }
                    }
                    else if (val > 0)
                        (sender as DataGrid).SelectedIndex = val - 1;
                }
                // ContainerFromIndex returns null for a row that virtualization has not generated
                // yet, so the code scrolls by the selected item instead.
                if ((sender as DataGrid).SelectedIndex != -1)
                {
                    PrevSelectedIndex = (sender as DataGrid).SelectedIndex;
                    var row = dataGrid.ItemContainerGenerator.ContainerFromIndex((sender as DataGrid).SelectedIndex) as DataGridRow;
                    if (row == null)
                        dataGrid.ScrollIntoView((sender as DataGrid).SelectedItem);
                    else
                        dataGrid.ScrollIntoView(row.Item);
                }
                e.Handled = true;
            }

            //Down Key
            else if (e.KeyboardDevice.Modifiers == ModifierKeys.None && e.Key == Key.Down)
            {
                int val = (sender as DataGrid).SelectedIndex;
                int c = dataGrid.Items.Count;
                var count = (sender as CustomDataGrid).SelectedItemsList.Count;
                // This mirrors the Up branch, moving one row below the last selected item and
                // clamping to the last index c - 1.
                if (count > 1)
                {
                    (sender as DataGrid).SelectedItem = (sender as CustomDataGrid).SelectedItemsList[count - 1];
                    (sender as DataGrid).SelectedIndex = (sender as DataGrid).SelectedIndex > c - 1 ? c - 1 : (sender as DataGrid).SelectedIndex + 1;
                }
                else
                {
                    if (val == -1)
                    {
                        if (PrevSelectedIndex < c)
                        {
                            (sender as DataGrid).SelectedIndex = PrevSelectedIndex;
                        }
                        else
                        {
                            (sender as DataGrid).SelectedIndex = c - 1;
                        }
                    }
                    else if (val < c)
                        (sender as DataGrid).SelectedIndex = val + 1;
                }
                if ((sender as DataGrid).SelectedIndex != -1)
                {
                    PrevSelectedIndex = (sender as DataGrid).SelectedIndex;
                    var row = dataGrid.ItemContainerGenerator.ContainerFromIndex((sender as DataGrid).SelectedIndex) as DataGridRow;
                    if (row == null)
                        dataGrid.ScrollIntoView((sender as DataGrid).SelectedItem);
                    else
                        dataGrid.ScrollIntoView(row.Item);
                }
                e.Handled = true;
            }

            //END and HOME key
            else if (e.KeyboardDevice.Modifiers == ModifierKeys.None && (e.Key == Key.Home || e.Key == Key.End))
            {
                var val = (sender as DataGrid).SelectedIndex;
                int c = dataGrid.Items.Count;
                var count = (sender as CustomDataGrid).SelectedItemsList.Count;
                // Jumps to the first or last row. An empty grid keeps its current selection.
                if (e.Key == Key.Home)
                {
                    if (c != 0)
                    {
                        (sender as DataGrid).SelectedIndex = 0;
                    }
                }
                else if (e.Key == Key.End)
                {
                    if (c != 0)
                    {
                        (sender as DataGrid).SelectedIndex = c - 1;
                    }
                }
                if ((sender as DataGrid).SelectedIndex != -1)
                {
                    PrevSelectedIndex = (sender as DataGrid).SelectedIndex;
                    var row = dataGrid.ItemContainerGenerator.ContainerFromIndex((sender as DataGrid).SelectedIndex) as DataGridRow;
                    if (row == null)
                        dataGrid.ScrollIntoView((sender as DataGrid).SelectedItem);
                    else
                        dataGrid.ScrollIntoView(row.Item);
                }
                e.Handled = true;
            }

            //Space key
            else if (e.KeyboardDevice.Modifiers == ModifierKeys.None && e.Key == Key.Space)
            {
                var val = (sender as DataGrid).SelectedIndex;
                int c = dataGrid.Items.Count;
                // Space selects no new row. It either restores the remembered row when nothing is
                // selected or keeps the current row and records it. It does not scroll.
                if (val == -1)
                {
                    if (PrevSelectedIndex < c)
                    {
                        (sender as DataGrid).SelectedIndex = PrevSelectedIndex;
                    }
                    else
                    {
                        (sender as DataGrid).SelectedIndex = c - 1;
                    }
                }
                else
                {
                    (sender as DataGrid).SelectedIndex = val;
                    PrevSelectedIndex = val;
                }
                e.Handled = true;
            }

            //shift + Down key
            else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.Down)
            {
                var val = (sender as DataGrid).SelectedIndex;
                int c = dataGrid.Items.Count;
                // The selection is treated as a contiguous block starting at SelectedIndex, and
                // the row just below it is added. With row 2 selected and 3 rows chosen (2, 3, 4),
                // nest is 6 and Items[5] is added.
                var nest = val + ((sender as CustomDataGrid).SelectedItems.Count + 1);
                // nest may equal Items.Count, since the added index is nest - 1. With 6 rows, nest
                // 6 adds the last row and nest 7 adds nothing.
                if (!(nest > dataGrid.Items.Count))
                {
                    (sender as CustomDataGrid).SelectedItems.Add(dataGrid.Items[nest - 1]);
                    (sender as CustomDataGrid).ScrollIntoView(dataGrid.Items[nest - 1]);
                }
                e.Handled = true;
            }

            //shift + Up key
            else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.Up)
            {
                // Shift+Up is swallowed with no action, so the keyboard cannot extend the
                // selection upward.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Each time the left button is released over the window, this window's entry in the shared
        /// window dictionary is removed and added again under its Name.
        /// </summary>
        private void PENDINGORDERDLG_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            CommonFunctions.AddInWindowsDict(this);
        }

        private void dropDownPanelButton_LostFocus(object sender, RoutedEventArgs e)
        {
            // Losing focus on the toggle resets the view model's IgnoreTotQtyFocus flag to false.
            PendingOrderClassicVM.GETInstance.IgnoreTotQtyFocus = false;
        }
    }
}
