/*
 * Shows split instruction details in a window and exports them to a CSV file. The rows live in a
 * static observable collection announced through a static change event, so all instances and
 * bindings share one list. Constructing an instance replaces that list with an empty one. The
 * constructor also reads the split instruction selected in the parent split view model and copies
 * its first and last trade times from the main window's split instruction memory. CloseWindowOnEsc
 * closes the window and hands input back to its owner. The export writes the shared list row by
 * row to a file the user picks.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.View.Institution;

namespace CommonFrontEnd.ViewModel.Institution
{
    public class SplitInfoDetailsVM : BaseViewModel
    {
        /// <summary>
        /// WPF hears a static property's change through this event of the class that declares it.
        /// </summary>
        public static event EventHandler<System.ComponentModel.PropertyChangedEventArgs> StaticPropertyChanged = delegate { };
        public static void NotifyStaticPropertyChanged(string propertyName) => StaticPropertyChanged(null, new System.ComponentModel.PropertyChangedEventArgs(propertyName));

        /// <summary>
        /// Replacing the collection raises a notification. Adding or removing items relies on the
        /// collection's own change events.
        /// </summary>
        private static ObservableCollection<MainInstructionModel> _SplitInfoList;
        public static ObservableCollection<MainInstructionModel> SplitInfoList
        {
            get { return _SplitInfoList; }
            set { _SplitInfoList = value; NotifyStaticPropertyChanged("SplitInfoList"); }
        }

        #region "First Trade & Last Trade Time"

        private string _FirstTradeTime;
        public string FirstTradeTime
        {
            get { return _FirstTradeTime; }
            set { _FirstTradeTime = value; NotifyPropertyChanged("FirstTradeTime"); }
        }
        private string _LastTradeTime;
        public string LastTradeTime
        {
            get { return _LastTradeTime; }
            set { _LastTradeTime = value; NotifyPropertyChanged("LastTradeTime"); }
        }

        #endregion

        private RelayCommand _closeWindowOnEscCommand;

        public RelayCommand CloseWindowOnEscCommand
        {
            get
            {
                return _closeWindowOnEscCommand ?? (_closeWindowOnEscCommand = new RelayCommand(e =>
                  CloseWindowOnEsc()
                ));
            }
        }

        private RelayCommand _ExportExcel;
        public RelayCommand ExportExcel
        {
            get
            {
                return _ExportExcel ?? (_ExportExcel = new RelayCommand(e =>
                  ExportToExcel()
                ));
            }
        }
        /// <summary>
        /// Created on first access. The constructor reads the parent's selected split instruction,
        /// so that selection must be set before first access or construction fails.
        /// </summary>
        public static SplitInfoDetailsVM _getinstance;
        public static SplitInfoDetailsVM GetInstance { get { if (_getinstance == null) { _getinstance = new SplitInfoDetailsVM(); } return _getinstance; } }
        /// <summary>
        /// Reassigned each time CloseWindowOnEsc runs, to the first open SplitInfoDetails window.
        /// </summary>
        public static SplitInfoDetails splitInfoDetails;

        public void CloseWindowOnEsc()
        {
            splitInfoDetails = Application.Current.Windows.OfType<SplitInfoDetails>().FirstOrDefault();
            CommonFunctions.SetWindowsLocation(splitInfoDetails);
            // The owner is re-enabled, focused and activated before this window closes, so input
            // goes back to it.
            if (splitInfoDetails.Owner != null)
            {
                splitInfoDetails.Owner.IsEnabled = true;
                splitInfoDetails.Owner.Focus();
                splitInfoDetails.Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(splitInfoDetails?.Name);
            // Closed, not hidden, after its position is saved and its dictionary entry removed.
            splitInfoDetails?.Close();
            MainWindowVM.FocusOnMainWindow();
        }
        void ExportToExcel()
        {
            StreamWriter outputFile = null;
            var dlg = new Microsoft.Win32.SaveFileDialog();
            // Combining with "User/" leaves a trailing separator, so GetDirectoryName returns the
            // User folder itself: a current directory of C:\App gives C:\App\User. The
            // single-argument outer Combine returns that path unchanged.
            dlg.InitialDirectory = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(Path.Combine(Environment.CurrentDirectory, "User/"))));
            if (!Directory.Exists(dlg.InitialDirectory)) Directory.CreateDirectory(dlg.InitialDirectory);
            dlg.DefaultExt = ".csv";
            dlg.Filter = "CSV Files (.csv)|*.csv";
            // Cancelling the dialog returns false, so nothing is written and no message appears.
            var result = dlg.ShowDialog();
            if (result == true)
            {
                try
                {
                    // Append is false, so an existing file is overwritten. The header and each row
                    // are ended with the writer's NewLine.
                    outputFile = new StreamWriter(dlg.FileName, false, Encoding.UTF8);
                    // The header lists 33 columns in the same order as the fields written per row
                    // below. Adding or moving a column means changing both at the same position.
                    outputFile.Write("Broker-Name, Trader-Name, B/S, Scrip ID, Price , Qty, Incremental Qty, Status, Action, Deleted Qty, Scheme, Price Condition, Broker-Trader ID,"
                                        + " Last Updated, SplitInst ID, ParentID, Start Time, End Time, Duration, Interval, Volume, Broker Remarks, Split Internal Remarks, Inst. Type,"
                                        + " Retention, Disc. Qty%, Scrip Code, CreatedBy Member, CreatedBy User, UpdatedBy Member, UpdatedBy User, On Behalf Dealer, RejectionReason");

                    outputFile.Write(outputFile.NewLine);
                    // Rows come from the static backing field, so the export holds whatever the
                    // shared list contains at that moment, in collection order.
                    foreach (MainInstructionModel item in _SplitInfoList)
                    {
                        int memId = item.MemberID;
                        int trdId = item.TraderID;
                        // The display member-trader ID fills the Broker-Trader ID column.
                        string memTrdId = item.DisplayMemTrdId;
                        // Values are joined with raw commas. Remarks and rejection reason are quoted
                        // when needed; other fields are written without quoting.
                        outputFile.Write(
                                        item.MemberName + ","
                                            + item.TraderName + ","
                                            + item.BuyOrSell + ","
                                            + item.ScripID + ","
                                            + item.ConditionPrice + ","
                                            + item.SplitQuantity + ","
                                            + item.SplitIncreamentalQuantity.ToString() + ","
                                            + item.InstructionStatusDescription + ","
                                            + item.RequestType + ","
                                            + item.SplitDeletedQuantity.ToString() + ","
                                            + item.Scheme + ","
                                            + item.PriceCondition.ToString() + ","
                                            + memTrdId + ","
                                            + item.LastUpdated + ","
                                            + item.SplitInstructionID.ToString() + ","
                                            + item.ParentInstructionID.ToString() + ","
                                            + item.StartTime + ","
                                            + item.EndTime + ","
                                            + item.Duration + ","
                                            + item.Interval + ","
                                            + item.MaxVolume + ","
                                            + CommonFunctions.CsvField(item.Instruction) + ","
                                            + CommonFunctions.CsvField(item.InternalRemarksForSplit) + ","
                                            + item.InstructionType.ToString() + ","
                                            + item.Retention.ToString() + ","
                                            + item.DisclosedQuantity + ","
                                             + item.ScripCode + ","
                                             + item.DisplayCreatedMemberBy + ","
                                             + item.DisplayCreatedTraderBy + ","
                                             + item.DisplayUpdatedMemberBy + ","
                                             + item.DisplayUpdatedTraderBy + ","
                                             + item.OnBehalfDealer + ","
                                             + CommonFunctions.CsvField(item.RejectionReason)
                                            );
                        outputFile.Write(outputFile.NewLine);
                    }
                    MessageBox.Show("Split Info Details Saved in file :" + dlg.FileName.ToString(), "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                catch (IOException ex)
                {
                    // Only an IOException reaches this handler. It is logged and reported as the
                    // file being open elsewhere.
                    ExceptionUtility.LogError(ex);
                    MessageBox.Show("The File is already open in an application. please close it and try again", " Error", MessageBoxButton.OK,
                                        MessageBoxImage.Hand);
                }
                finally
                {
                    // The writer is flushed and closed whenever it was created, even after a
                    // failed write. If opening the file threw, the writer is still null and is
                    // skipped.
                    if (outputFile != null)
                    {
                        outputFile.Flush();
                        outputFile.Close();
                    }
                }
            }
        }

        public SplitInfoDetailsVM()
        {
            SplitInfoList = new ObservableCollection<MainInstructionModel>();
            // The split ID read from the parent's selection is the key for the trade-time lookup.
            int splitid = InstitutionParentSplitInstructionViewModel.GetInstance.SelectedSplitInstruction.SplitInstructionID;
            #region "First Trade & Last Trade Time"

            SplitInfoFirstLastTradeTime(splitid);

            #endregion
        }
        #region "Gets First Trade & Last Trade Time"
        //Function to get the First Trade & Last Trade Realtime for SplitInfoDetails
        public void SplitInfoFirstLastTradeTime(int SplitID)
        {
            // On a missing key both times keep their previous values, which for a newly built
            // instance are null.
            if (MainWindowVM.GetInstance.SplitInstructionMemory.ContainsKey(SplitID))
            {
                FirstTradeTime = MainWindowVM.GetInstance.SplitInstructionMemory[SplitID].FirstTradeTime;
                LastTradeTime = MainWindowVM.GetInstance.SplitInstructionMemory[SplitID].LastTradeTime;
            }
        }

        #endregion
    }
}
