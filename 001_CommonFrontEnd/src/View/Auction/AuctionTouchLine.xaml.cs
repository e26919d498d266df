/*
 * Code-behind for the auction touchline window, a data grid bound to the shared AuctionTouchLineVM
 * instance. Cell handlers let a single click or a typed character act on a cell at once, selecting
 * check box cells or opening combo box cells, by walking up the visual tree to the owning grid or
 * row. Dragging a single selected row starts a copy drag of its item, and sorting resets the view
 * model's dgIndex. Closing hides the window instead of destroying it and also closes any open
 * IntermediateforMarketWatch window.
 */
using CommonFrontEnd.ViewModel;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel.Auction;
using System.ComponentModel;

namespace CommonFrontEnd.View.Auction
{
    /// <summary>
    /// Interaction logic for AuctionTouchLine.xaml
    /// </summary>
    public partial class AuctionTouchLine : Window
    {
        public AuctionTouchLine()
        {
            this.InitializeComponent();
            this.DataContext = AuctionTouchLineVM.GetInstance;
            Owner = Application.Current.MainWindow;
            SourceInitialized += (x, y) =>
            {
                this.HideMinimizeAndMaximizeButtons();
			};
        }
        private void DataGridCell_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var cell = sender as DataGridCell;
            GridColumnFastEdit(cell, e);
        }
        private void DataGridCell_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var cell = sender as DataGridCell;
            GridColumnFastEdit(cell, e);
        }
        /// <summary>
        /// Shared by the mouse-down and text-input handlers. It does nothing for a null cell, one
        /// already editing, a read-only cell, or one that is not inside a DataGrid.
        /// </summary>
        private static void GridColumnFastEdit(DataGridCell cell, RoutedEventArgs e)
        {
            if (cell == null || cell.IsEditing || cell.IsReadOnly) return;
            var dataGrid = FindVisualParent<DataGrid>(cell); if (dataGrid == null) return;

            if (cell.IsFocused == false)
            {
                cell.Focus();
            }
            // For a check box cell only the selection changes: the cell itself in cell selection
            // modes, or its whole row under FullRow selection.
            if (cell.Content is CheckBox)
            {
                if (dataGrid.SelectionUnit != DataGridSelectionUnit.FullRow)
                {
                    if (!cell.IsSelected) cell.IsSelected = true;
                }
                else
                {
                    DataGridRow row = FindVisualParent<DataGridRow>(cell);
                    if (row != null && !row.IsSelected)
                    {
                        row.IsSelected = true;
                    }
                }
            }
            else
            {
                ComboBox cb = cell.Content as ComboBox;
                if (cb != null)
                {
                    // After BeginEdit, the empty Invoke at Background priority blocks until the
                    // dispatcher has run pending higher-priority work, so the edit has been
                    // processed before the drop-down is opened.
                    dataGrid.BeginEdit(e);
                    cell.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() => { }));
                    cb.IsDropDownOpen = true;
                    return;
                }
            }
        }
        /// <summary>
        /// Starts with the element itself, so an element already of type T is returned as is.
        /// Returns null when the top of the visual tree is reached without a match.
        /// </summary>
        private static T FindVisualParent<T>(UIElement element) where T : UIElement
        {
            UIElement parent = element;
            while (parent != null)
            {
                T correctlyTyped = parent as T;
                if (correctlyTyped != null)
                {
                    return correctlyTyped;
                }
                parent = VisualTreeHelper.GetParent(parent) as UIElement;
            }
            return null;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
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
            // Besides hiding this window, it finds the first open IntermediateforMarketWatch
            // window, drops it from the registry and closes it. The null-conditional calls let the
            // close be skipped when no such window is open.
            var inter = Application.Current.Windows.OfType<IntermediateforMarketWatch>().FirstOrDefault();
            CommonFunctions.RemoveFromWindowsDict(inter?.Name);
            inter?.Close();
            MainWindowVM.FocusOnMainWindow.Invoke();
        }

        private void AUCTIONTOUCHLINE_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            CommonFunctions.AddInWindowsDict(this);
        }

        private void Touchline_Sorting(object sender, DataGridSortingEventArgs e)
        {
            // Every sort resets dgIndex to 0 on the view model behind the grid, then puts focus
            // back on the grid.
            AuctionTouchLineVM VM = (AuctionTouchLineVM)((System.Windows.FrameworkElement)sender).DataContext;
            VM.dgIndex = 0;
            DataGrid dgTouch = sender as DataGrid;
            if (dgTouch != null)
                dgTouch.Focus();
        }
        private void DataGrid_DragOver(object sender, DragEventArgs e)
        {
            DataGrid dgBestPrice = sender as DataGrid;
            // Drops over the grid show as copy or move; DragLeave resets the effect to none.
            e.Effects = DragDropEffects.Copy | DragDropEffects.Move;
        }

        private void DataGrid_MouseMove(object sender, MouseEventArgs e)
        {
            DataGrid dg = sender as DataGrid;
            // With no selection, the first row's container is the one checked.
            int index = dg.SelectedIndex == -1 ? 0 : dg.SelectedIndex;
            if (index != -1)
            {
                if (dg != null
                && dg.SelectedItems.Count == 1
                && dg.SelectedItem != null
                && e.LeftButton == MouseButtonState.Pressed)
                {
                    DataGridRow item = (DataGridRow)((ItemsControl)e.Source).ItemContainerGenerator.ContainerFromIndex(index);
                    if (item != null)
                    {
                        double dgRowWidth = Convert.ToDouble(item.ActualWidth);
                        double screenX = ((FrameworkElement)e.MouseDevice.DirectlyOver).ActualWidth;
                        double screenY = ((FrameworkElement)e.MouseDevice.DirectlyOver).ActualHeight;
                        // The drag starts only when exactly one item is selected, the left button
                        // is held, and the element directly under the pointer is wider and taller
                        // than 17 with a width that differs from the row's width.
                        if (screenY > 17 && screenX > 17)
                        {
                            if (dgRowWidth != screenX)
                                DragDrop.DoDragDrop(dg, dg.SelectedItem, DragDropEffects.Copy);
                        }
                    }
                }
            }
        }

        private void DataGrid_DragEnter(object sender, DragEventArgs e)
        {
            DataGrid dg = sender as DataGrid;
            if (dg != null)
            {
                e.Effects = DragDropEffects.Copy | DragDropEffects.Move;
            }
        }

        private void DataGrid_DragLeave(object sender, DragEventArgs e)
        {
            DataGrid dg = sender as DataGrid;
            if (dg != null)
            {
                e.Effects = DragDropEffects.None;
            }
        }
    }
}
