/*
 * Backs a user-defined report window that has one shared instance. GenarateReports turns a named
 * report's pipe-separated field keys into column mappings in MappedReportsLists, taking each from
 * ReportColumnEditorVM's master column memory. SaveCsv writes the grid's headers and rendered cell
 * text to a CSV file the user picks. Esc hides the active report window and returns focus to the
 * main window.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Collections.ObjectModel;
using System.Linq;
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.View.Institution;
using static CommonFrontEnd.SharedMemories.CustomReportWindow;
using CommonFrontEnd.SharedMemories;

namespace CommonFrontEnd.ViewModel.Institution
{
    class UserCustomReportsVM : BaseViewModel
    {
        public static UserCustomReportsVM _getinstanceGetInstanceUserReport;
        /// <summary>
        /// Static and shared by all instances; GenarateReports only appends to it, so clearing
        /// before a new report is up to the caller.
        /// </summary>
        private static ObservableCollection<MappedReportWindow> _MappedReportsLists = new ObservableCollection<MappedReportWindow>();
        public static UserCustomReports mWindow = null;
       
        public static UserCustomReportsVM GetInstanceUserReport
        {
            get
            {
                if (_getinstanceGetInstanceUserReport == null)
                {
                    _getinstanceGetInstanceUserReport = new UserCustomReportsVM();
                }
                return _getinstanceGetInstanceUserReport;

            }
        }
        public static ObservableCollection<MappedReportWindow> MappedReportsLists
        {
            get { return _MappedReportsLists; }
            set

            {
                _MappedReportsLists = value;
                NotifyStaticPropertyChanged("MappedReportsLists");
            }

        }
        RelayCommand _DataGridDoubleClick;

        public RelayCommand DataGridDoubleClick
        {
            get
            {
                return _DataGridDoubleClick ?? (_DataGridDoubleClick = new RelayCommand(e => DataGrid_DoubleClick()));
            }
        }
        

        string _totalRecords;

        public string TotalRecords
        {
            get
            {
                return _totalRecords;
            }
            set
            {
                _totalRecords = value;
                NotifyPropertyChanged("TotalRecords");
            }
        }

        string _title;

        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
                NotifyPropertyChanged("Title");
            }
        }

        RelayCommand _CloseWindowsOnEscape;
        public RelayCommand CloseWindowsOnEscape
        {
            get
            {
                return _CloseWindowsOnEscape ?? (_CloseWindowsOnEscape = new RelayCommand(e => CloseWindowsOnEscape_Click(e)));
            }
        }

        RelayCommand _SaveCsv;
        public RelayCommand SaveCsv
        {
            get
            {
                return _SaveCsv ?? (_SaveCsv = new RelayCommand(e => ExecuteMyCommand()));
            }
        }

        /// <summary>
        /// The folder starts as the User folder under the current directory; GetDirectoryName of a
        /// path ending in a separator returns that folder itself. The folder is created if missing
        /// so the dialog can open there.
        /// </summary>
        private void ExecuteMyCommand()
        {
            var dlg = new Microsoft.Win32.SaveFileDialog
            {
                InitialDirectory = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(System.IO.Path.Combine(Environment.CurrentDirectory, "User/")))),
                DefaultExt = ".csv",
                Filter = "CSV Files (.csv)|*.csv"
            };
            if (!System.IO.Directory.Exists(dlg.InitialDirectory)) System.IO.Directory.CreateDirectory(dlg.InitialDirectory);
            bool? result = dlg.ShowDialog();

            if (result == true)
            {
                SaveInCsv(dlg.FileName,false);
            }
        }

        /// <summary>
        /// Writes one header line of column headers, then one line per grid item from the text each
        /// cell renders, with values joined by commas as they appear. Log = true skips the
        /// confirmation box. Any exception is logged and shown, and the finally block flushes and
        /// closes whatever was written up to that point.
        /// </summary>
        void SaveInCsv(string FileName, bool Log)
        {
            System.IO.StreamWriter streamWriter = null;

            try
            {
                // Exports whichever report window is active; with none active, mWindow is null and
                // the export fails into the catch.
                mWindow = Application.Current.Windows.OfType<UserCustomReports>().SingleOrDefault(x => x.IsActive);
                streamWriter = new System.IO.StreamWriter(FileName, false, System.Text.Encoding.UTF8);
                string stringLine = "";
                int ColumnCount = mWindow.UserCustomGrid.Columns.Count();
                int j = 0;
                for (int i = 0; i < ColumnCount; i++)
                {
                    j++;

                    stringLine += mWindow.UserCustomGrid.Columns[i].Header?.ToString();

                    // j counts the columns written, so no comma follows the last one; three
                    // headers A, B, C give "A,B,C".
                    if (j != ColumnCount) stringLine += ",";
                }

                streamWriter.WriteLine(stringLine);

                for (int k = 0; k < mWindow.UserCustomGrid.Items.Count; k++)
                {
                    string stringLine2 = "";
                    j = 0;
                    // Each item is scrolled into view and the layout updated before its cells are
                    // read, because a virtualized grid has no cell content for rows that were
                    // never shown.
                    mWindow.UserCustomGrid.ScrollIntoView(mWindow.UserCustomGrid.Items[k]);
                    mWindow.UserCustomGrid.UpdateLayout();

                    for (int i = 0; i < ColumnCount; i++)
                    {
                        // The cast assumes every column renders a TextBlock; a cell of another
                        // kind fails the export.
                        stringLine2 += ((TextBlock)mWindow.UserCustomGrid.Columns[i].GetCellContent(mWindow.UserCustomGrid.Items[k])).Text;
                        j++;
                        // The line is written when the last column is reached; with zero columns
                        // the inner loop never runs and only the empty header line is written.
                        if (j != ColumnCount) stringLine2 += ","; else { streamWriter.WriteLine(stringLine2); break; }
                    }
                }
                if (!Log) MessageBox.Show("Report Saved in file :" + FileName.ToString(), "Information", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
                MessageBox.Show(ex.Message, " Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                if (streamWriter != null)
                {
                    streamWriter.Flush();
                    streamWriter.Close();
                }
            }
        }

        /// <summary>
        /// Every report whose name matches contributes its fields, so duplicate names append their
        /// columns twice. A key missing from the master column memory throws inside the inner try
        /// and is logged, which skips only that field.
        /// </summary>
        public void GenarateReports(string SelectedReport)
        {
            foreach (var reports in MasterSharedMemory.CustomReportList)
            {
                if (SelectedReport == reports.ReportName)
                {
                    string[] values = reports.Fields.Split('|');

                    foreach (string s in values)
                    {

                        try
                        {
                            MappedReportWindow report = new MappedReportWindow();
                            report.MappedColumn = ReportColumnEditorVM.MasterReportsColumnsMemory[s].ColumnName;
                            report.Binding = ReportColumnEditorVM.MasterReportsColumnsMemory[s].Binding;
                            report.ScreenFlag = ReportColumnEditorVM.MasterReportsColumnsMemory[s].ScreenFlag;
                            report.Identifier = ReportColumnEditorVM.MasterReportsColumnsMemory[s].Identifier;
                            MappedReportsLists.Add(report);
                        }

                        catch (Exception ex) { ExceptionUtility.LogError(ex, -1); }
                    }
                }
            }
        }
        
        private void CloseWindowsOnEscape_Click(object e)
        {
            // Only an active report window is found; if none is active, mWindow is null here.
            mWindow = Application.Current.Windows.OfType<UserCustomReports>().SingleOrDefault(x => x.IsActive);
            CommonFunctions.SetWindowsLocation(mWindow);
            if (mWindow.Owner != null)
            {
                mWindow.Owner.IsEnabled = true;
                mWindow.Owner.Focus();
                mWindow.Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(mWindow?.Name);
            // Hidden rather than closed, so the window instance survives for the next time it is
            // shown.
            mWindow?.Hide();
            MainWindowVM.FocusOnMainWindow();
        }

        private void DataGrid_DoubleClick()
        {
            try
            {
                MessageBox.Show("Double click event is triggered.");
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message);
            }
        }

    }
}
