/*
 * Shows a user-defined report window whose grid is filled on refresh from one of two in-memory
 * instruction sources. The refresh handler asks the shared report view model to generate reports
 * for the window title. It then scans MappedReportsLists to choose the source by ScreenFlag, fills
 * the active window's grid and writes a record total back to the view model. Rows get numbered
 * headers as they load.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.ViewModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using CommonFrontEnd.ViewModel.Institution;
using System.Windows.Controls;
using System;

namespace CommonFrontEnd.View.Institution
{
    /// <summary>
    /// Interaction logic for UserCustomReports.xaml
    /// </summary>
    public partial class UserCustomReports : Window
    {
        public UserCustomReports()
        {
            InitializeComponent();
            // Binds to the static GetInstanceUserReport instance, which the refresh handler also
            // updates through its TotalRecords.
            DataContext = UserCustomReportsVM.GetInstanceUserReport;
            // The window chrome buttons can only be changed after SourceInitialized, once the
            // window handle exists.
            SourceInitialized += (x, y) =>
            {
                WindowExtensions.HideMinimizeAndMaximizeButtons(this);
            };
        }

        /// <summary>
        /// Performing operation based on users selection and refreshing the datagrid rows
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonRefresh_Click(object sender, RoutedEventArgs e)
        {
            // a counts records for the total, and m indexes MappedReportsLists in step with the
            // grid's columns.
            int a = 0;
            int m = 0;
            string header = Title;
            UserCustomReportsVM.GetInstanceUserReport.GenarateReports(header);
            UserCustomReports window = Application.Current.Windows.OfType<UserCustomReports>().SingleOrDefault(x => x.IsActive);
            window.UserCustomGrid.Items.Clear();
            // The column count only limits how many mapped entries are checked. With 3 columns and
            // flags "0","2", m=0 is skipped and m=1 loads the split instruction memory. The first
            // entry flagged "1" or "2" decides the source and ends the loop.
            foreach (DataGridColumn c in window.UserCustomGrid.Columns.ToList())
            {
                if (m >= UserCustomReportsVM.MappedReportsLists.Count)
                {
                    break;
                }
                if (UserCustomReportsVM.MappedReportsLists[m].ScreenFlag == "1")
                {

                    foreach (ParentInstructionModel item in InstitutionParentSplitInstructionViewModel.GetInstance.ParentInstructionList.ToList())
                    {
                        if (!window.UserCustomGrid.Items.Contains(item))
                        {
                            window.UserCustomGrid.Items.Add(item);

                        }
                        // This is counted even when the item was already in the grid, so the total
                        // equals the size of the parent instruction list.
                        a++;

                    }
                    break;

                }
                if (UserCustomReportsVM.MappedReportsLists[m].ScreenFlag == "2")
                {
                    foreach (MainInstructionModel item in MainWindowVM.GetInstance.SplitInstructionMemory.Values)
                    {
                        // Instructions in these five rejected, recalled or deleted states are
                        // neither shown nor counted.
                        if (item.NewInstructionStatusDescription != "Rejected-Not Executed" && item.NewInstructionStatusDescription != "Rejected-Partially Executed" && item.NewInstructionStatusDescription != "Recalled-Not Executed" && item.NewInstructionStatusDescription != "Auto Recalled-Not Executed" && item.NewInstructionStatusDescription !="Deleted" )
                        {
                            if (!window.UserCustomGrid.Items.Contains(item))
                            {
                                window.UserCustomGrid.Items.Add(item);
                            }
                            a++;
                        }
                       
                    }
                    break;
                }
                m++;
            }
            UserCustomReportsVM._getinstanceGetInstanceUserReport.TotalRecords = "Total Records : " + (a).ToString();
            // The mapped list is emptied after each refresh, so the next refresh works only from
            // what GenarateReports leaves in it.
            UserCustomReportsVM.MappedReportsLists.Clear();
        }
        /// <summary>
        /// event to number the rows
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void UserCustomGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                MessageBox.Show("Double click event is triggered.");
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message);

            }

        }
    }

}
