/*
 * Window code-behind for split allocation, bound to a shared view-model instance and owned by the
 * main window. Grid selection and focused typing in a row's quantity box both pass the row index
 * to SplitAllocationVM.ItemSetFocus, so the active row follows either path. Closing hides the
 * window, and Shift+Tab on the price-condition combo jumps to submit.
 */
namespace CommonFrontEnd.View.Institution
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Common;
    using ViewModel;
    using ViewModel.Institution;



    /// <summary>
    /// Interaction logic for Splitallocation.xaml
    /// </summary>
    public partial class Splitallocation : Window
    {

        public Splitallocation()
        {
            InitializeComponent();
            this.DataContext = SplitAllocationVM.GetInstance;
            this.Owner = Application.Current.MainWindow;

            this.SourceInitialized += (x, y) => this.HideMinimizeAndMaximizeButtons();
        }


        #region Events
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            // Cancelled so the instance stays reusable. The position is saved, the owner
            // re-enabled and activated, and the window hidden.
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

        private void Window_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Re-registers this window under its Name after each left-button release by removing
            // the entry and adding it back.
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            CommonFunctions.AddInWindowsDict(this);
        }
        #endregion

        private void qty_SelectionChanged(object sender, RoutedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            // Acts only when this box holds keyboard focus, so selection changes in an unfocused
            // box are ignored.
            if (tb.IsKeyboardFocused)
            {
                if (tb != null)
                {
                    DataGridRow rw = DataGridRow.GetRowContainingElement(tb);
                    if (rw != null)
                    {
                        int rowindex = rw.GetIndex();
                        int selectedIndex = DataGridSInstruction.SelectedIndex;
                        if (rowindex > -1)
                        {
                            // For example, typing in row 3 while row 1 is selected calls
                            // ItemSetFocus with 3; if the rows already match, nothing is called.
                            if (rowindex != selectedIndex)
                            {
                                SplitAllocationVM.ItemSetFocus(DataGridSInstruction, rowindex);
                            }
                        }
                    }
                }
            }
        }
        private void DataGridSInstruction_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int rowIndex = DataGridSInstruction.SelectedIndex;
            // SelectedIndex is -1 when no row is selected, so that case is skipped.
            if (rowIndex > -1)
                SplitAllocationVM.ItemSetFocus(DataGridSInstruction, rowIndex);
        }

        private void ComboBoxPriceConditionType_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Modifiers must equal Shift exactly, so Ctrl+Shift+Tab is not caught. Setting Handled
            // stops WPF's own backward focus move.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.Tab)
            {
                splitAllocationSubmit.Focus();
                e.Handled = true;
            }
        }
    }
}
