/*
 * Backs a window that edits quick-split rows, with the shared ParentQuickSplitVM instance as its
 * data context. When a row's quantity or condition price text changes, it turns the two values
 * into a total-value string for that row, or sets the row's instruction status to say which value
 * is zero. Focusing a text box selects the grid row it belongs to, and keys other than Enter close
 * a combo box's drop-down. Closing is cancelled and the window is hidden instead, so the same
 * window and its state can be shown again.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Controller;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Institution;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CommonFrontEnd.View.Institution
{
    /// <summary>
    /// Interaction logic for ParentQuickSplit.xaml
    /// </summary>
    public partial class ParentQuickSplit : Window
    {
        public ParentQuickSplit()
        {
            InitializeComponent();
            // All instances bind to one shared view model, so rows and flags outlive any single
            // showing of the window.
            this.DataContext = ParentQuickSplitVM.GetInstance;
        }
        #region UpdateTotalValue_Event
        /// <summary>
        /// The signature matches a text-changed handler, so it runs on each edit and not only when
        /// focus leaves.
        /// </summary>
        private void UpdateTotalValue_OnLostFocus(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Text boxes that are not visible are skipped, so they never change a row's total
                // or status.
                if (!((UIElement)sender).IsVisible) return;
                ((TextBox)sender).SelectionLength = 0;
                double quantity = 0;
                double price = 0;

                // When either string is null, nothing is recomputed and the previous total and
                // status stay as they were.
                if (((ParentQuickSplitModel)((FrameworkElement)sender).DataContext).Quantity != null && ((ParentQuickSplitModel)((FrameworkElement)sender).DataContext).ConditionPrice != null)
                {
                    // TryParse leaves the value at 0 on failure, so text such as "abc" counts as
                    // zero and leads to the zero-value messages below.
                    if (double.TryParse(((ParentQuickSplitModel)((FrameworkElement)sender).DataContext).Quantity, out quantity))
                    {
                        quantity = Convert.ToDouble(((ParentQuickSplitModel)((FrameworkElement)sender).DataContext).Quantity);
                    }
                    if (double.TryParse(((ParentQuickSplitModel)((FrameworkElement)sender).DataContext).ConditionPrice, out price))
                    {
                        price = Convert.ToDouble(((ParentQuickSplitModel)((FrameworkElement)sender).DataContext).ConditionPrice);
                    }
                    // For example, quantity "100" and price "25.5" give GetValueInWords(100,
                    // 25.5m). Convert.ToInt64 rounds a fractional quantity to the nearest whole
                    // number, and the status is then cleared.
                    if (quantity != 0 && price != 0)
                    {
                        ((ParentQuickSplitModel)((FrameworkElement)sender).DataContext).TotalValue = CommonFunctions.GetValueInWords(Convert.ToInt64(quantity), Convert.ToDecimal(price));
                        ((ParentQuickSplitModel)((FrameworkElement)sender).DataContext).InstructionStatus = string.Empty;
                    }
                    else if (quantity == 0 && ParentQuickSplitVM.GetInstance != null && ParentQuickSplitVM.GetInstance.ParentQuickSplitEnable)
                    {
                        ((ParentQuickSplitModel)((FrameworkElement)sender).DataContext).InstructionStatus = "Quantity cannot be zero or empty";
                    }
                    else if (price == 0 && ParentQuickSplitVM.GetInstance != null && ParentQuickSplitVM.GetInstance.ParentQuickSplitEnable)
                    {
                        ((ParentQuickSplitModel)((FrameworkElement)sender).DataContext).InstructionStatus = " Price cannot be zero or empty";
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and the user sees only a generic error box.
                ExceptionUtility.LogError(ex);
                MessageBox.Show("Error");
            }
        }
        #endregion


        private void ComboBoxScripID_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter leaves the drop-down as it is, while any other key closes it.
            if (e.Key != Key.Return)
            {
                ComboBox comboScripID = sender as ComboBox;
                comboScripID.IsDropDownOpen = false;
            }
        }
        private void ClickSelectTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // A cell's text box has the row item as its DataContext, so selecting that item keeps
            // the grid selection on the row being edited.
            Object selectedRow = ((FrameworkElement)sender).DataContext;
            if (selectedRow != null)
                DataGridQuickParentSplit.SelectedItem = selectedRow;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // Cancelling the close keeps the window object alive; it is hidden below so it can be
            // reopened.
            e.Cancel = true;
            CommonFunctions.SetWindowsLocation(this);
            // Re-enables and activates the owner, since it may have been disabled while this
            // window was open.
            if (Owner != null)
            {
                Owner.IsEnabled = true;
                Owner.Focus();
                Owner.Activate();
            }
            // Removes the entry keyed by this window's Name from the shared window dictionary.
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            Hide();
            MainWindowVM.FocusOnMainWindow();
        }
    }
}
