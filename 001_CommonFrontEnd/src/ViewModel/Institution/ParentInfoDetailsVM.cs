/*
 * View model for a window that lists parent instruction rows and exports them to a CSV file. The
 * row collection, its change event and the window reference are static, so every instance shares
 * them, and each new instance replaces the list with an empty one. The Esc command finds the open
 * window, hands focus back to its owner and hides it. The export command asks for a file name,
 * then writes a header and one comma-joined line per row.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.Common;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.IO;
using CommonFrontEnd.View.Institution;
using Microsoft.Win32;

namespace CommonFrontEnd.ViewModel.Institution
{
    public class ParentInfoDetailsVM : BaseViewModel
    {
        //privates

        private static ObservableCollection<ParentInstructionModel> _ParentInfoList;

        /// <summary>
        /// Commands are built on first read and reused for the life of this instance.
        /// </summary>
        RelayCommand _closeWindowOnEscCommand;

        /// <summary>
        /// Shared InstitutionParentSplitInstructionViewModel, created on the first read of
        /// GetInstance.
        /// </summary>
        public static InstitutionParentSplitInstructionViewModel _getinstance;

        /// <summary>
        /// Reassigned on each Esc close to the first open ParentInfoDetails window.
        /// </summary>
        public static ParentInfoDetails parentInfoDetails;

        RelayCommand _ExportExcel;


        /// <summary>
        /// WPF hears the grid's binding of ParentInfoList through the change event of this class
        /// itself, not BaseViewModel's.
        /// </summary>
        public static new event EventHandler<System.ComponentModel.PropertyChangedEventArgs> StaticPropertyChanged = delegate { };

        public static ObservableCollection<ParentInstructionModel> ParentInfoList
        {
            get { return _ParentInfoList; }
            set
            {
                _ParentInfoList = value;
                // Raised with a null sender because the property is static; the event name
                // StaticPropertyChanged is what WPF binding looks for on static properties.
                StaticPropertyChanged(null, new System.ComponentModel.PropertyChangedEventArgs(nameof(ParentInfoList)));
            }
        }

        public RelayCommand CloseWindowOnEscCommand
        {
            get
            {
                return _closeWindowOnEscCommand ?? (_closeWindowOnEscCommand = new RelayCommand(e => CloseWindowOnEsc()));
            }
        }

        public RelayCommand ExportExcel
        {
            get
            {
                return _ExportExcel ?? (_ExportExcel = new RelayCommand(e => ExportToExcel()));
            }
        }


        public static InstitutionParentSplitInstructionViewModel GetInstance
        {
            get
            {
                if (_getinstance == null)
                {
                    _getinstance = new InstitutionParentSplitInstructionViewModel();
                }
                return _getinstance;
            }
        }

        void CloseWindowOnEsc()
        {
            parentInfoDetails = Application.Current.Windows.OfType<ParentInfoDetails>().FirstOrDefault();
            CommonFunctions.SetWindowsLocation(parentInfoDetails);
            // The owner is enabled and activated before this window hides, so focus lands on it.
            if (parentInfoDetails.Owner != null)
            {
                parentInfoDetails.Owner.IsEnabled = true;
                parentInfoDetails.Owner.Focus();
                parentInfoDetails.Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(parentInfoDetails?.Name);
            // Hiding rather than closing keeps the window object in Application.Current.Windows,
            // where the next Esc can find it.
            parentInfoDetails?.Hide();
            MainWindowVM.FocusOnMainWindow();
        }

        void ExportToExcel()
        {
            StreamWriter WriteFile = null;
            var dlg = new SaveFileDialog();
            // For a current directory of C:\App, the full path is C:\App\User\ and
            // GetDirectoryName drops the trailing separator, giving C:\App\User.
            dlg.InitialDirectory = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(Path.Combine(Environment.CurrentDirectory, @"User/"))));
            if (!Directory.Exists(dlg.InitialDirectory))
                Directory.CreateDirectory(dlg.InitialDirectory);
            dlg.DefaultExt = ".csv";
            dlg.Filter = "CSV Files (.csv)|*.csv";
            // ShowDialog returns a nullable bool, and only true means a file was chosen; false or
            // null skips the export.
            Nullable<bool> result = dlg.ShowDialog();
            if (result == true)
            {
                try
                {
                    // The false argument overwrites any existing file rather than appending to it.
                    WriteFile = new StreamWriter(dlg.FileName, false, Encoding.UTF8);
                    // The 26 header columns must stay in the same order as the 26 values written
                    // per row; for example, Account is written under Scheme.
                    WriteFile.Write("Action,Status, ParentID, B/S, Scrip ID, Qty,Incremental Qty,Price,Price Cond.,Cond. Price,ParentPendingQuantity,DeletedQty,Scheme,Last Updated,Broker Remarks," +
                        "Internal Remarks,Scrip Code,CreatedBy Member,CreatedBy User,UpdatedBy Member,UpdatedBy User,Fund Manager, On Behalf Dealer,Split ID,Broker Name,Trader Name");
                    WriteFile.Write(WriteFile.NewLine);

                    // An empty list produces a file holding only the header line.
                    foreach (var x in _ParentInfoList)
                    {
                        // Only the free-text fields pass through CommonFunctions.CsvField; ids,
                        // quantities, prices and dates are concatenated as they are.
                        WriteFile.Write(x.InstructionStatus + "," + x.ParentSplitStatus + "," + x.ParentInstructionID.ToString() + "," + x.BuyOrSell + "," + x.ScripID + "," + x.Quantity + "," + x.SplitIncrementalQty.ToString() + "," + x.Price + "," + x.PriceCondition.ToString() + "," + Convert.ToDouble(x.ConditionPrice).ToString() + "," +
                            x.PendingQuantity + "," + x.DeletedQuantity.ToString() + "," + CommonFunctions.CsvField(x.Account) + "," + x.LastUpdated + "," + CommonFunctions.CsvField(x.Remarks) + "," + CommonFunctions.CsvField(x.InternalRemarks) + "," + x.ScripCode + "," + CommonFunctions.CsvField(x.DisplayCreatedMemberBy) + "," + CommonFunctions.CsvField(x.DisplayCreatedTraderBy) + "," + CommonFunctions.CsvField(x.DisplayUpdatedMemberBy) + "," + CommonFunctions.CsvField(x.DisplayUpdatedTraderBy) + "," + CommonFunctions.CsvField(x.FundManagerName) + "," + CommonFunctions.CsvField(x.OnBehalfDealer) + "," + x.SplitID+ "," + CommonFunctions.CsvField(x.MemberName) + "," + CommonFunctions.CsvField(x.Tradername));
                        WriteFile.Write(WriteFile.NewLine);
                    }
                    MessageBox.Show("Parent Info Details Saved in file :" + dlg.FileName.ToString(), "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                catch (IOException ex)
                {
                    ExceptionUtility.LogError(ex);
                    MessageBox.Show("The File is already open in an application. please close it and try again", " Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                finally
                {
                    // WriteFile stays null when opening the file threw, so there is nothing to
                    // flush.
                    if (WriteFile != null)
                    {
                        WriteFile.Flush();
                        WriteFile.Close();
                    }

                }
            }
        }

        public ParentInfoDetailsVM()
        {
            // The setter raises the static change event, so grids bound to the shared list rebind
            // to the new empty collection.
            ParentInfoList = new ObservableCollection<ParentInstructionModel>();
        }

    }
}
