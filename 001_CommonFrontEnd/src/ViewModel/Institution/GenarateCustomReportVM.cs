/*
 * Backs the window that lists custom reports and opens the chosen one as a separate grid window.
 * On construction it fills ReportsBinding from MasterSharedMemory.CustomReportList, creates a
 * hidden ReportColumnEditor and preselects the first report name. GenerateReport asks
 * UserCustomReportsVM to prepare the report, builds grid columns from
 * UserCustomReportsVM.MappedReportsLists, fills rows from either the parent instruction list or
 * the split instruction memory, then clears that mapping list. SelectedReportName is static and
 * announces changes through StaticPropertyChanged, the event WPF listens to for bindings to static
 * properties.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.SharedMemories;
using static CommonFrontEnd.SharedMemories.CustomReportWindow;
using CommonFrontEnd.View.Institution;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace CommonFrontEnd.ViewModel.Institution
{
    class GenarateCustomReportVM
    {
        public static GenarateCustomReportVM _getinstance;

        /// <summary>
        /// Starts with an empty handler so NotifyStaticPropertyChanged can invoke it without a null
        /// check; the sender passed is null because the property is static.
        /// </summary>
        public static event EventHandler<PropertyChangedEventArgs> StaticPropertyChanged = (a, b) => { };
        public static GenerateCustomReport mWindow = null;
        public static bool Flag = false;

        public static GenarateCustomReportVM GetInstance
        {
            get
            {
                if (_getinstance == null)
                {
                    _getinstance = new GenarateCustomReportVM();
                }
                return _getinstance;
            }
        }

        public GenarateCustomReportVM()
        {
            Initialize();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChanged(string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                PropertyChanged.Invoke(this, e);
            }
        }

        private static void NotifyStaticPropertyChanged(string propertyName)
               => StaticPropertyChanged(null, new PropertyChangedEventArgs(propertyName));


        private RelayCommand _CloseWindowsOnEscape;
        public RelayCommand CloseWindowsOnEscape => _CloseWindowsOnEscape ?? (_CloseWindowsOnEscape = new RelayCommand(e => CloseWindowsOnEscape_Click(e)));

        private BindingList<string> _ReportsBinding;
        public BindingList<string> ReportsBinding
        {
            get
            {
                return _ReportsBinding;
            }
            set
            {
                _ReportsBinding = value;
                NotifyPropertyChanged("ReportsBinding");
            }
        }

        private static string _SelectedReportName;

        public static string SelectedReportName
        {
            get { return _SelectedReportName; }
            set
            {
                _SelectedReportName = value;
                NotifyStaticPropertyChanged(nameof(SelectedReportName));
            }
        }

        private RelayCommand _GenerateReportCommand;

        public RelayCommand GenerateReportCommand => _GenerateReportCommand ?? (_GenerateReportCommand = new RelayCommand(obj => GenerateReport()));

        /// <summary>
        /// LoadReports has to run first because the selection step reads ReportsBinding, which
        /// LoadReports creates. With no custom reports, SelectedReportName stays as it was, null on
        /// first use, and GenerateReport then shows the alert.
        /// </summary>
        public void Initialize()
        {
            LoadReports();
            OpenInstructionCustomReport();
            if (ReportsBinding.Count != 0)
            {
                SelectedReportName = ReportsBinding[0];
            }
        }

        /// <summary>
        /// Creates a new ReportColumnEditor on each call, owned by the main window, activated and
        /// then hidden, so it exists without being shown.
        /// </summary>
        public void OpenInstructionCustomReport()
        {
            var mWindow = Application.Current.Windows.OfType<ReportColumnEditor>().FirstOrDefault();
            mWindow = new ReportColumnEditor();            
            mWindow.Owner = Application.Current.MainWindow;
            mWindow.Activate();
            mWindow.Hide();
        }

        public void GenerateReport()
        {
            // SLM-3221- 'Please select a valid report' popup added to alert user for not selecting report. Validation added.
            if (SelectedReportName == null)
            {
                MessageBox.Show("Please select a valid report", "Alert", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            // Closes any open report window titled with the same report name, so regenerating a
            // report replaces its window instead of adding another.
            var UserCustomReportslst = Application.Current.Windows.OfType<View.Institution.UserCustomReports>().ToList();
            foreach (var CloseCustomReportWindow in UserCustomReportslst)
            {
                if (CloseCustomReportWindow.Title == SelectedReportName)
                {
                    CloseCustomReportWindow.Close();
                }
            }

            int PointerMappedReport = 0;
            // The column loop below reads UserCustomReportsVM.MappedReportsLists after this call;
            // if that list is empty, the grid gets no columns and no rows, and the total reads 0.
            UserCustomReportsVM.GetInstanceUserReport.GenarateReports(SelectedReportName);
            UserCustomReports UserCustomReportsWindow = null;
            UserCustomReportsWindow = new UserCustomReports();
            UserCustomReportsWindow.Owner = Application.Current.MainWindow;
            UserCustomReportsWindow.Title = SelectedReportName;

            // One text column per mapped entry: MappedColumn becomes the header and Binding the
            // property path read from each row object.
            foreach (MappedReportWindow data in UserCustomReportsVM.MappedReportsLists)
            {
                DataGridTextColumn textColumn = new DataGridTextColumn();
                textColumn.Header = data.MappedColumn;
                textColumn.Binding = new Binding(data.Binding);
                UserCustomReportsWindow.UserCustomGrid.Columns.Add(textColumn);
            }
            /*to FIX PARENT AND INSTRUCTION DATA MAPPPING*/
            foreach (DataGridColumn column in UserCustomReportsWindow.UserCustomGrid.Columns)
            {
                // SLM-2512 - Getting blank report for other user other than Admin.CustomReport_Grid_Parent is a static grid & a grid with same name is being listed for 
                // Other users as well. So screen flag 1 was executed twice resulting in dupliacte rows. Using Break & doing loading of 2 grids separately.

                if (UserCustomReportsVM.MappedReportsLists[PointerMappedReport].ScreenFlag == "1")
                {
                    // Only the first mapped entry's ScreenFlag picks the row source, because
                    // PointerMappedReport is still 0 whenever the flag is tested and both branches
                    // break after one pass. Flag "1" adds every parent instruction.
                    foreach (ParentInstructionModel item in InstitutionParentSplitInstructionViewModel.GetInstance.ParentInstructionList.ToList())
                    {
                        UserCustomReportsWindow.UserCustomGrid.Items.Add(item);
                        // From here PointerMappedReport counts rows added, not mapped entries; for
                        // 3 parent instructions it ends at 3 and the total reads "Total Records :
                        // 3".
                        PointerMappedReport = PointerMappedReport + 1;
                    }
                    break;
                }
                else if (UserCustomReportsVM.MappedReportsLists[PointerMappedReport].ScreenFlag == "2")
                {
                    // Flag "2" adds split instructions from SplitInstructionMemory, skipping those
                    // whose status text is one of the five rejected, recalled or deleted
                    // descriptions below; only added rows are counted.
                    foreach (MainInstructionModel item in MainWindowVM.GetInstance.SplitInstructionMemory.Values)
                    {
                        if(!(item.NewInstructionStatusDescription == "Rejected-Not Executed"
                            || item.NewInstructionStatusDescription == "Rejected-Partially Executed"
                            || item.NewInstructionStatusDescription == "Recalled-Not Executed"
                            || item.NewInstructionStatusDescription == "Auto Recalled-Not Executed" 
                            || item.NewInstructionStatusDescription == "Deleted"))
                        {
                            UserCustomReportsWindow.UserCustomGrid.Items.Add(item);
                            PointerMappedReport = PointerMappedReport + 1;
                        }
                    }
                    break;
                }
            }

            UserCustomReportsVM.GetInstanceUserReport.TotalRecords = "Total Records : " + PointerMappedReport;
            // The mapping list is emptied once the grid is built, so a later GenerateReport starts
            // with no mappings left over from this one.
            UserCustomReportsVM.MappedReportsLists.Clear();
            UserCustomReportsWindow.Activate();
            // Restores the saved position before showing the window, then records it in the shared
            // window registry.
            CommonFunctions.GetWindowsLocation(UserCustomReportsWindow);
            UserCustomReportsWindow.Focus();
            UserCustomReportsWindow.Show();
            CommonFunctions.AddInWindowsDict(UserCustomReportsWindow);
        }

        /// <summary>
        /// Reuses the existing BindingList when there is one, so views bound to it see a clear and
        /// re-add rather than a new list; names follow the order of CustomReportList, and repeated
        /// names appear repeatedly.
        /// </summary>
        public void LoadReports()
        {
            if (ReportsBinding == null)
            {
                ReportsBinding = new BindingList<string>();
            }
            else
            {
                ReportsBinding.Clear();
            }

            foreach (ReportList item in MasterSharedMemory.CustomReportList)
            {
                ReportsBinding.Add(item.ReportName);
            }

        }

        /// <summary>
        /// Hides the report picker rather than closing it, keeps the found window in the static
        /// mWindow, re-enables its owner and resets the static Flag to false.
        /// </summary>
        private void CloseWindowsOnEscape_Click(object e)
        {
            mWindow = Application.Current.Windows.OfType<GenerateCustomReport>().FirstOrDefault();
            CommonFunctions.SetWindowsLocation(mWindow);
            if (mWindow.Owner != null)
            {
                mWindow.Owner.IsEnabled = true;
                mWindow.Owner.Focus();
                mWindow.Owner.Activate();
            }
            Flag = false;
            CommonFunctions.RemoveFromWindowsDict(mWindow?.Name);
            mWindow?.Hide();
            MainWindowVM.FocusOnMainWindow();
        }
    }
}
