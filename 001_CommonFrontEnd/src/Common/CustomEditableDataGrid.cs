/*
 * Extends the WPF DataGrid so that arrow keys move between editable cells and start editing them.
 * It also mirrors the grid's selection into a bindable list. The preview key handler reads the
 * current row and the current column's display index. Left and Right then use
 * FindNextOrPreviousEditableColumn and GetCell to skip read-only cells within the row, while Up
 * and Down use GetCell and SelectRowByIndex to change the selected row. Every successful move ends
 * in SetFocus, which selects and focuses the cell and begins an edit. GetCell and GetVisualChild
 * only find cells in rows the grid has generated, so a null cell stops the move.
 */
using System.Collections;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace CommonFrontEnd.Common
{
    class CustomEditableDataGrid : DataGrid
    {
        public CustomEditableDataGrid()
        {
            this.PreviewKeyDown += new KeyEventHandler(BoltProDataGrid_PreviewKeyDown);
            // Selection changes are copied into SelectedItemsList so that a bound collection
            // tracks the grid's SelectedItems.
            SelectionChanged += BoltProDataGrid_SelectionChanged;
        }

        void BoltProDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs eventArgs)
        {
            // Clearing first and then re-adding every selected item keeps the list equal to
            // SelectedItems after each change; when no list is bound, the null checks make this do
            // nothing.
            SelectedItemsList?.Clear();

            foreach (var dataGridSelectedItem in SelectedItems)
            {
                SelectedItemsList?.Add(dataGridSelectedItem);
            }
        }

        void BoltProDataGrid_PreviewKeyDown(object sender, KeyEventArgs eventArgs)
        {
            // Without a current item and cell there is no position to move from, so the key falls
            // through to the grid's default handling.
            if (Items != null && CurrentItem != null && CurrentCell != null)
            {
                int totalRows = Items.Count;
                int currentRowIndex = Items.IndexOf(CurrentItem);
                // Column positions are display indexes, so navigation follows on-screen order;
                // GetCell maps them back to the Columns collection.
                int currentColumnIndex = CurrentCell.Column.DisplayIndex;
                int totalColumns = Columns.Count;
                DataGridCell nextCell;

                try
                {
                    if (eventArgs.Key == Key.Right)
                    {
                        // Handled is set before a target is looked for, so Right never reaches the
                        // default handling, even when no editable cell is found and focus stays
                        // where it is.
                        eventArgs.Handled = true;

                        /// Move Right, but if already at last column can move down but stay at same column.
                        int nextColumnIndex = currentColumnIndex + 1 >= totalColumns ? currentColumnIndex : currentColumnIndex + 1;
                        int nextEditableColumn = FindNextOrPreviousEditableColumn(this, currentRowIndex, nextColumnIndex, Key.Right);

                        // The search returns Columns.Count when every cell to the right is
                        // read-only; the code then falls back to nextColumnIndex, which is also
                        // read-only, so the check below leaves focus alone. Example: with 4
                        // columns and the cursor at 0, if columns 1 to 3 are read-only the search
                        // gives 4, cell 1 is fetched, and nothing moves.
                        nextCell = GetCell(this, currentRowIndex, nextEditableColumn == Columns.Count ? nextColumnIndex : nextEditableColumn);
                        if (nextCell != null && !nextCell.IsReadOnly)
                        {
                            SetFocus(nextCell);
                        }
                    }
                    else if (eventArgs.Key == Key.Left)
                    {
                        eventArgs.Handled = true;

                        int prevColumnIndex = currentColumnIndex - 1 == -1 ? currentColumnIndex : currentColumnIndex - 1;
                        int prevEditableColumn = FindNextOrPreviousEditableColumn(this, currentRowIndex, prevColumnIndex, Key.Left);

                        // Mirror of Right: -1 means every cell to the left is read-only, so the
                        // read-only neighbour is fetched and not focused.
                        nextCell = GetCell(this, currentRowIndex, prevEditableColumn == -1 ? prevColumnIndex : prevEditableColumn);
                        if (nextCell != null && !nextCell.IsReadOnly)
                        {
                            SetFocus(nextCell);
                        }
                    }
                    else if (eventArgs.Key == Key.Down)
                    {
                        // Move Down, but if already at last row, do not scroll from list, stay at same row.
                        int nextRowIndex = currentRowIndex + 1 >= totalRows ? currentRowIndex : currentRowIndex + 1;
                        // Up and Down keep the display column and set Handled only once a cell is
                        // found, so a row without a generated container leaves the key to the
                        // grid.
                        nextCell = GetCell(this, nextRowIndex, currentColumnIndex);
                        if (nextCell != null)
                        {
                            SelectRowByIndex(this, nextRowIndex, nextCell);
                            eventArgs.Handled = true;
                        }
                    }
                    else if (eventArgs.Key == Key.Up)
                    {
                        int previousRowIndex = currentRowIndex - 1 == -1 ? currentRowIndex : currentRowIndex - 1;
                        nextCell = GetCell(this, previousRowIndex, currentColumnIndex);
                        if (nextCell != null)
                        {
                            SelectRowByIndex(this, previousRowIndex, nextCell);
                            eventArgs.Handled = true;
                        }
                    }
                }
                catch (Exception e)
                {
                    // ArgumentExceptions from SelectRowByIndex, for example when SelectionUnit is
                    // not FullRow, end up here as an alert box.
                    MessageBox.Show(e.Message, "Alert", MessageBoxButton.OK);
                }
            }
        }

        /// <summary>
        /// Finds the next Editable Column using recursion.
        /// </summary>
        int FindNextOrPreviousEditableColumn(DataGrid dataGridEmployee, int currentRowIndex, int nextOrPreviousColumnIndex, Key keyNaviagtion)
        {
            // Walks recursively from the given display index in the key's direction, where Right
            // steps forward and any other key steps back. It returns the first index whose cell is
            // editable or has no generated container, or the out-of-range index (-1 or
            // Columns.Count) once it runs off the row. Example with 4 columns, moving Right from 1
            // where column 1 is read-only and column 2 is editable: 1 recurses to 2 and returns 2.
            var nextColumnIndex = nextOrPreviousColumnIndex;
            if (nextColumnIndex >= 0 && nextColumnIndex < dataGridEmployee.Columns.Count)
            {
                var cell = GetCell(this, currentRowIndex, nextOrPreviousColumnIndex);
                if (cell != null && cell.IsReadOnly)
                {
                    if (nextColumnIndex != dataGridEmployee.Columns.Count)
                    {
                        nextColumnIndex =
                            FindNextOrPreviousEditableColumn(dataGridEmployee, currentRowIndex, keyNaviagtion == Key.Right ? nextOrPreviousColumnIndex + 1 : nextOrPreviousColumnIndex - 1, keyNaviagtion);
                    }
                }
            }
            return nextColumnIndex;
        }

        void SelectRowByIndex(DataGrid dataGrid, int rowIndex, DataGridCell cell)
        {
            // Only full-row selection is supported; any other unit throws, and the catch in
            // PreviewKeyDown turns that into a message box.
            if (!dataGrid.SelectionUnit.Equals(DataGridSelectionUnit.FullRow))
                throw new ArgumentException("The SelectionUnit of the DataGrid must be set to FullRow.");

            if (rowIndex < 0 || rowIndex > (dataGrid.Items.Count - 1))
                throw new ArgumentException(string.Format("{0} is an invalid row index.", rowIndex));

            // Clearing first leaves exactly one selected row, even after a multi-row selection.
            dataGrid.SelectedItems.Clear();

            object item = dataGrid.Items[rowIndex];
            dataGrid.SelectedItem = item;
            DataGridRow row = dataGrid.ItemContainerGenerator.ContainerFromIndex(rowIndex) as DataGridRow;
            // If the row has no container yet, it is scrolled into view so that one can be
            // generated.
            if (row == null)
            {
                dataGrid.ScrollIntoView(item);
            }

            if (cell != null)
            {
                SetFocus(cell);
            }
        }

        public static readonly DependencyProperty SelectedItemsListProperty = DependencyProperty.Register("SelectedItemsList",
            typeof(IList), typeof(CustomEditableDataGrid), new PropertyMetadata(default(IList)));

        /// <summary>
        /// Bindable target for the selection mirror; it defaults to null, which turns mirroring
        /// off.
        /// </summary>
        public IList SelectedItemsList
        {
            get { return (IList)GetValue(SelectedItemsListProperty); }
            set { SetValue(SelectedItemsListProperty, value); }
        }

        void SetFocus(DataGridCell cell)
        {
            // Selecting and focusing come before BeginEdit, which acts on the grid's current cell.
            cell.IsSelected = true;
            cell.Focus();
            cell.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next)); //I added this for ensure the validation.
            BeginEdit(); //I added this call so that you don't need to hit F2 to begin editing for any cell that has 
            //UpdateSourceOnTrigger property set to True for its binding.
        }

        public DataGridCell GetCell(DataGrid dataGrid, int row, int column)
        {
            // Returns null for a negative column, for a row without a generated container, or for
            // a row whose cells presenter is not found.
            if (column >= 0)
            {
                Visual rowContainer = dataGrid.ItemContainerGenerator.ContainerFromIndex(row) as Visual;
                if (rowContainer != null)
                {
                    var presenter = GetVisualChild<DataGridCellsPresenter>(rowContainer);

                    if (presenter != null)
                    {
                        int dataGridColumnIndex = 0;
                        // Maps the display index to its position in Columns; if no column has that
                        // display index, index 0 is used.
                        foreach (DataGridColumn dgColumn in dataGrid.Columns)
                        {
                            if (dgColumn.DisplayIndex == column)
                            {
                                dataGridColumnIndex = dataGrid.Columns.IndexOf(dgColumn);
                            }
                        }
                        var cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(dataGridColumnIndex);
                        
                        // A null cell container means the column has not been generated, so the
                        // code scrolls and asks again; the result may still be null.
                        if (cell == null)
                        {
                            dataGrid.ScrollIntoView(rowContainer, dataGrid.Columns[dataGridColumnIndex]);
                            cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(dataGridColumnIndex);
                        }
                        return cell;
                    }
                }
            }
            return null;
        }

        public T GetVisualChild<T>(Visual parent) where T : Visual
        {
            // Depth-first search that returns the first descendant of type T in visual-tree order,
            // or null when there is none.
            var child = default(T);
            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for ( int i = 0; i < numVisuals; i++ )
            {
                Visual vChild = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = vChild as T;
                if (child == null)
                    child = GetVisualChild<T>(vChild);
                if (child != null)
                {
                    break;
                }
            }
            return child;
        }
    }
}
