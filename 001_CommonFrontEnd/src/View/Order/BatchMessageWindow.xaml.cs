/*
 * Confirmation dialog for batch order submission. It works only on the BatchOrderVM singleton. Yes
 * queues the submit on the UI dispatcher and locks the grid. No puts the time entry and buttons
 * back into an editable state, turns auto-submit off and stops the auto-submit background thread
 * if it is running. Both buttons close the dialog.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Order;
using System;
using System.Windows;
using System.Windows.Controls;

namespace CommonFrontEnd.View.Order
{
    /// <summary>
    /// Interaction logic for BatchMessageWindow.xaml
    /// </summary>
    public partial class BatchMessageWindow : Window
    {
        public BatchMessageWindow()
        {
            InitializeComponent();
            SourceInitialized += (x, y) => { this.HideMinimizeAndMaximizeButtons(); };
        }

        private void YesButton_Click(object sender, RoutedEventArgs e)
        {
            // BeginInvoke only queues the submit, so the grid is locked and the dialog closes
            // before OnClickOfSubmitButton runs.
            Application.Current.Dispatcher.BeginInvoke((Action)(() =>
            {
                BatchOrderVM.GetInstance.OnClickOfSubmitButton();

            }));
            BatchOrderVM.GetInstance.IsDataGridReadOnly = true;
            this.Close();
        }

        private void NoButton_Click(object sender, RoutedEventArgs e)
        {
            // Clears the HH, MM and SS time boxes and re-enables them with Set Time, so a new time
            // can be entered.
            BatchOrderVM.GetInstance.txtHH = string.Empty;
            BatchOrderVM.GetInstance.txtMM = string.Empty;
            BatchOrderVM.GetInstance.txtSS = string.Empty;
            BatchOrderVM.GetInstance.IsTxtHHEnabled = true;
            BatchOrderVM.GetInstance.IsTxtMMEnabled = true;
            BatchOrderVM.GetInstance.IsTxtSSEnabled = true;
            BatchOrderVM.GetInstance.IsSetTimeEnabled = true;
            BatchOrderVM.GetInstance.isFastEntryEnabled = true;
            BatchOrderVM.GetInstance.EnableMainStackButtons(false, true);
            BatchOrderVM.GetInstance.EnableDisableModButtons(true);
            BatchOrderVM.GetInstance.isBulkPriceCheckEnable = true;
            BatchOrderVM.GetInstance.IsBulkPriceChkd = false;
            BatchOrderVM.GetInstance.IsAutoSubmitCheckEnable = true;
            // Visibility is set with strings, showing Set Time and hiding Reset Time.
            BatchOrderVM.GetInstance.IsSetTimeVisible = "Visible";
            BatchOrderVM.GetInstance.IsResetTimeVisible = "Hidden";
            BatchOrderVM.GetInstance.IsDataGridReadOnly = true;
            BatchOrderVM.GetInstance.EnableDisableBatchOrderButtons(true);
            BatchOrderVM.GetInstance.IsAutoSubmitChecked = false;
            BatchOrderVM.GetInstance.IsAutoSubmitCheckEnable = true;
            BatchOrderVM.GetInstance.isbatchInProcess = false;
            // Abort is only called when the thread exists and is still running, so a null or
            // finished thread is skipped.
            if(BatchOrderVM.GetInstance.AutoSubmitBatchBackGroundThread != null && BatchOrderVM.GetInstance.AutoSubmitBatchBackGroundThread.IsAlive)
            {
                BatchOrderVM.GetInstance.AutoSubmitBatchBackGroundThread.Abort();
            }
            this.Close();
        }
    }
}
