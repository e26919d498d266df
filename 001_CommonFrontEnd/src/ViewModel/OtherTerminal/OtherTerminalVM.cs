/*
 * Backs the Other Terminal window, where the user adds, updates or deletes other-terminal quantity
 * against a split instruction, opens its position window and exports the grid to CSV. Picking a
 * grid row, or a call to PassToOtherTerminal, fills the bound text fields and enable flags.
 * SubmitButtonClick checks those fields against MainWindowVM.InstructionMemory and
 * OtherTerminalInstructionMemory, then builds a MainInstructionModel copy and an
 * EOtherTerminalOrderRequest. It parks the copy in MemoryManager.DummyOrderOtherTerminalDictionary
 * and sends the request through INSTAuthenticationProcessor. Changes come back through that
 * processor's objAddOrUpdateOTCollection event, which the parameterless constructor hooks to
 * UpdateOtherTerminalCollection. Each failed check sets TxtReply and writes an error log entry
 * tagged with the instruction IDs saved by the last submit.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.Processor.INST;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View.OtherTerminal;
using CommonFrontEnd.ViewModel.Institution;
using CommonFrontEnd.ViewModel.Order;
using Microsoft.Win32;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace CommonFrontEnd.ViewModel.OtherTerminal
{

    public class OtherTerminalVM :  BaseViewModel
    {

        #region Variables

        /// <summary>
        /// Used as the screen name in every error log entry this class writes.
        /// </summary>
        public static string Title = "Other Terminal";

        // Log File
        string propertyNameAndValueText1 = string.Empty;
        /// <summary>
        /// Only propertyNameAndValueText1 is ever assigned in this class, so this field and the two
        /// below always reach the error log as empty strings.
        /// </summary>
        string propertyNameAndValueText2 = string.Empty;
        string propertyNameAndValueText3 = string.Empty;
        string propertyNameAndValueText4 = string.Empty;
        /// <summary>
        /// Parent and split instruction IDs attached to every error log entry. SubmitButtonClick
        /// sets them once it has parsed the instruction ID, so errors raised earlier in a submit,
        /// or from other methods, log the IDs left by the previous submit (0 before any).
        /// </summary>
        int _parentInstructionIDSubmit = 0;
        int _splitInstructionIDSubmit = 0;

        /// <summary>
        /// Backing field for GetInstance. It is public, and the constructors are public too, so
        /// instances created elsewhere are not this one.
        /// </summary>
        public static OtherTerminalVM _getinstance;
        /// <summary>
        /// Rows shown in the grid: filled from OtherTerminalInstructionMemory when the view model
        /// is built, then kept current by UpdateOtherTerminalCollection.
        /// </summary>
        ObservableCollection<MainInstructionModel> _OtherTerminalCollection = new ObservableCollection<MainInstructionModel>();
        private List<string> _ActionCollection;

        private MainInstructionModel _SelectedMainInstructionModel;
        bool _IsEnableQty = true;
        /// <summary>
        /// Shared handle to the open Other Terminal window, looked up again by the constructor and
        /// by CloseWindowOnEsc; it is null when no such window exists.
        /// </summary>
        public static CommonFrontEnd.View.OtherTerminal.OtherTerminal OtherTerminalView = null;

        #endregion

        #region  Getters/Setters

        /// <summary>
        /// Lazily creates the shared instance with no locking. The constructor reads
        /// Application.Current.Windows, so the first access has to run on the UI thread.
        /// </summary>
        public static OtherTerminalVM GetInstance
        {
            get
            {
                if (_getinstance == null)
                {
                    _getinstance = new OtherTerminalVM();

                }
                return _getinstance;
            }
        }
        /// <summary>
        /// The setter raises no change notice, so swapping in a new collection does not refresh a
        /// grid already bound to the old one.
        /// </summary>
        public ObservableCollection<MainInstructionModel> OtherTerminalCollection
        {
            get { return _OtherTerminalCollection; }
            set { _OtherTerminalCollection = value; }
        }
        public List<string> ActionCollection
        {
            get { return _ActionCollection; }
            set
            {
                _ActionCollection = value;
            }
        }
        public bool IsEnableQty
        {
            get { return _IsEnableQty; }
            set { _IsEnableQty = value; NotifyPropertyChanged("IsEnableQty"); }
        }
        bool _IsEnableSubmit = true;
        /// <summary>
        /// No change notice is raised here, so a bound control only picks up a new value when it
        /// reads the property again.
        /// </summary>
        public bool IsEnableSubmit
        {
            get { return _IsEnableSubmit; }
            set { _IsEnableSubmit = value; }
        }
        bool _isEnableActionList = true;
        /// <summary>
        /// As with IsEnableSubmit, setting this raises no change notice.
        /// </summary>
        public bool isEnableActionList
        {
            get { return _isEnableActionList; }
            set { _isEnableActionList = value; }
        }
        /// <summary>
        /// The selected grid row. Setting it, even to null, runs UpdateFields, which rewrites every
        /// entry field and enable flag. PassToOtherTerminal depends on this.
        /// </summary>
        public MainInstructionModel SelectedOtherTerminalRecord
        {
            get { return _SelectedMainInstructionModel; }

            set
            {
                _SelectedMainInstructionModel = value;
                // The notice goes out before UpdateFields runs, so bindings see the new selection
                // while the text fields still hold the old values.
                NotifyPropertyChanged("SelectedOtherTerminalRecord");
                UpdateFields(value);
            }
        }
        private string _txtBoxMktVolume;
        public string TxtBoxMktVolume
        {
            get { return _txtBoxMktVolume; }
            set
            {
                _txtBoxMktVolume = value;
                NotifyPropertyChanged("TxtBoxMktVolume");
            }
        }
        /// <summary>
        /// Controls whether the market-volume box can be edited. UpdateFields and
        /// PassToOtherTerminal recompute it from IsOTPositionAvailable and the position ID.
        /// </summary>
        private bool _IsMktVolEnabled;
        public bool IsMktVolEnabled
        {
            get { return _IsMktVolEnabled; }
            set { _IsMktVolEnabled = value; NotifyPropertyChanged("IsMktVolEnabled"); }
        }
        private bool _IsEnableAdd = false;
        public bool IsEnableAdd
        {
            get { return _IsEnableAdd; }
            set { _IsEnableAdd = value; NotifyPropertyChanged("IsEnableAdd"); }
        }
        private bool _IsEnableUpdateDelete = false;
        public bool IsEnableUpdateDelete
        {
            get { return _IsEnableUpdateDelete; }
            set { _IsEnableUpdateDelete = value; NotifyPropertyChanged("IsEnableUpdateDelete"); }
        }
        /// <summary>
        /// Cleared by SubmitButtonClick just before a request is sent; nothing in this class sets
        /// it back to true.
        /// </summary>
        private bool _isEnableOtherTerminalScreen = true;
        public bool isEnableOtherTerminalScreen
        {
            get
            {

                return _isEnableOtherTerminalScreen;

            }
            set
            {
                _isEnableOtherTerminalScreen = value;
                NotifyPropertyChanged("isEnableOtherTerminalScreen");
            }
        }
        /// <summary>
        /// Split instruction ID as text. SubmitButtonClick and ValidateFields parse it with
        /// Convert.ToInt32, so any text that is not a number makes those calls throw a
        /// FormatException.
        /// </summary>
        private string _txtInstructionId;
        public string txtInstructionId
        {
            get { return _txtInstructionId; }
            set
            {
                _txtInstructionId = value;
                NotifyPropertyChanged("txtInstructionId");
            }
        }

        private string _txtScripId;
        public string txtScripId
        {
            get { return _txtScripId; }
            set
            {
                _txtScripId = value;
                NotifyPropertyChanged("txtScripId");
            }
        }


        /// <summary>
        /// Quantity as text. TotalQtyValidation strips it to digits only, and SubmitButtonClick
        /// reads it as the new total for Add and Update.
        /// </summary>
        private string _quantity;
        public string txtQuantity
        {
            get { return _quantity; }
            set
            {
                _quantity = value;
                NotifyPropertyChanged("txtQuantity");
            }
        }

        private string _txtTerminalName;
        public string txtTerminalName
        {
            get { return _txtTerminalName; }
            set
            {
                _txtTerminalName = value;
                NotifyPropertyChanged("txtTerminalName");
            }
        }

        /// <summary>
        /// The latest validation or status message. It is cleared when a record is selected and
        /// when a submit gets past the connection checks.
        /// </summary>
        string _TxtReply = string.Empty;
        public string TxtReply
        {
            get { return _TxtReply; }
            set
            {
                _TxtReply = value;
                NotifyPropertyChanged("TxtReply");
            }
        }

        private string _txtRemark;
        public string txtRemark
        {
            get { return _txtRemark; }
            set
            {
                _txtRemark = value;
                NotifyPropertyChanged("txtRemark");
            }
        }

        #endregion

        #region Commands Declaration

        /// <summary>
        /// Each command is created the first time its property is read and reused after that.
        /// </summary>
        RelayCommand _txtTotlQty_TextChanged;
        RelayCommand _txtMktVolTextChanged;
        RelayCommand _ExportExcel;
        RelayCommand _closeWindowOnEscCommand;
        RelayCommand _btnSubmit;
        RelayCommand _otherTerminalPositionCommand;

        /// <summary>
        /// Bound to the quantity box's text change; keeps the box to digits only.
        /// </summary>
        public RelayCommand txtTotlQty_TextChanged
        {
            get
            {
                return _txtTotlQty_TextChanged
                        ?? (_txtTotlQty_TextChanged = new RelayCommand(e => TotalQtyValidation(e)));
            }
        }
        /// <summary>
        /// Bound to the market-volume box's text change; keeps the box to digits only.
        /// </summary>
        public RelayCommand txtMktVolTextChanged
        {
            get
            {
                return _txtMktVolTextChanged
                        ?? (_txtMktVolTextChanged = new RelayCommand(e => RestrictOTMktVolInputValidation(e)));
            }
        }
        public RelayCommand ExportExcel
        {
            get
            {
                return _ExportExcel
                        ?? (_ExportExcel = new RelayCommand(e => ExportToExcel()));
            }
        }

        public RelayCommand CloseWindowsOnEscape
        {
            get
            {
                return _closeWindowOnEscCommand
                        ?? (_closeWindowOnEscCommand = new RelayCommand(e => CloseWindowOnEsc()));
            }
        }

        /// <summary>
        /// The command parameter is the requested action. SubmitButtonClick compares its ToString()
        /// with the ActionEnum Add, Update and Delete names.
        /// </summary>
        public RelayCommand btnSubmit
        {
            get
            {
                return _btnSubmit
                    ?? (_btnSubmit = new RelayCommand(e => SubmitButtonClick(e)));
            }
        }

        public RelayCommand OtherTerminalPositionCommand
        {
            get
            {
                return _otherTerminalPositionCommand
                        ?? (_otherTerminalPositionCommand = new RelayCommand(e => OtherTerminalPosition()));
            }
        }

        /// <summary>
        /// Opens the position window for the selected record. Checks run in this order: server
        /// connection, then order slicing on the same instruction ID, then a selection, then
        /// whether OtherTerminalInstructionMemory holds that split ID. The first check that fails
        /// shows its message and stops.
        /// </summary>
        private void OtherTerminalPosition()
        {
            if (!UtilityLoginDetails.GETInstance.IsInstServerConnected)
            {
                CommonFunctions.IsInstServerConnectedCheck();
            }
            else if (UtilityLoginDetails.GETInstance.IsOrderSlicingCompleted && txtInstructionId == Convert.ToString(OrderSlicingViewModel.GetInstance.SelectedInstructionIdentifier))
            {
                // Only blocks when slicing is flagged and the slicing screen's selected identifier
                // equals the ID in the form, so other instructions can still open their positions.
                CommonFunctions.IsOrderSlicingRunningMessage();
            }
            else if (SelectedOtherTerminalRecord != null)
            {
                // Key into OtherTerminalPositionDictionary: the split ID plus "_1". For split 1234
                // the key is "1234_1", so only that first position entry is checked.
                string str = SelectedOtherTerminalRecord.SplitInstructionID.ToString() + "_" + 1;

                if (!MainWindowVM.GetInstance.OtherTerminalInstructionMemory.ContainsKey(SelectedOtherTerminalRecord.SplitInstructionID))
                {
                    MessageBox.Show(string.Format("Selected instruction {0} is not having other terminal orders.", SelectedOtherTerminalRecord.SplitInstructionID), "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
                else
                {
                    // An existing position window is reused. A new one is made only when none is
                    // open, and only a new one has its saved screen location restored.
                    OtherTerminalPosition objOtherTerminalPosition = Application.Current.Windows.OfType<OtherTerminalPosition>().FirstOrDefault();
                    if (objOtherTerminalPosition != null)
                    {

                        #region Code To Open

                        objOtherTerminalPosition.Owner = Application.Current.MainWindow;
                        // When a first position entry exists, IsOTPositionAvailable becomes true
                        // only if a market volume was entered. It is written to both the memory
                        // entry and the selected record. UpdateFields later uses it to lock or
                        // unlock the volume box.
                        if (MainWindowVM.GetInstance.OtherTerminalPositionDictionary.ContainsKey(str))
                        {
                            if (SelectedOtherTerminalRecord.OTMktVolumel == MainWindowVM.BLANKVALUE)
                            {
                                MainWindowVM.GetInstance.OtherTerminalInstructionMemory[SelectedOtherTerminalRecord.SplitInstructionID].IsOTPositionAvailable = false;
                                SelectedOtherTerminalRecord.IsOTPositionAvailable = false;
                            }
                            else
                            {
                                MainWindowVM.GetInstance.OtherTerminalInstructionMemory[SelectedOtherTerminalRecord.SplitInstructionID].IsOTPositionAvailable = true;
                                SelectedOtherTerminalRecord.IsOTPositionAvailable = true;
                            }
                        }
                        ((OtherTerminalPositionVM)objOtherTerminalPosition.DataContext).PassToOtherTerminal(SelectedOtherTerminalRecord.SplitInstructionID);
                        // Show comes before Focus because a window that is not yet shown cannot
                        // take focus.
                        objOtherTerminalPosition.Show();
                        objOtherTerminalPosition.Focus();
                        #endregion
                    }

                    else
                    {
                        #region  Code To Open
                        // Creating the window builds its DataContext, which is cast to
                        // OtherTerminalPositionVM just below.
                        objOtherTerminalPosition = new OtherTerminalPosition();
                        if (MainWindowVM.GetInstance.OtherTerminalPositionDictionary.ContainsKey(str))
                        {
                            if (SelectedOtherTerminalRecord.OTMktVolumel == MainWindowVM.BLANKVALUE)
                            {
                                MainWindowVM.GetInstance.OtherTerminalInstructionMemory[SelectedOtherTerminalRecord.SplitInstructionID].IsOTPositionAvailable = false;
                                SelectedOtherTerminalRecord.IsOTPositionAvailable = false;
                            }
                            else
                            {
                                MainWindowVM.GetInstance.OtherTerminalInstructionMemory[SelectedOtherTerminalRecord.SplitInstructionID].IsOTPositionAvailable = true;
                                SelectedOtherTerminalRecord.IsOTPositionAvailable = true;
                            }
                        }
                        ((OtherTerminalPositionVM)objOtherTerminalPosition.DataContext).PassToOtherTerminal(SelectedOtherTerminalRecord.SplitInstructionID);
                        // The owner is set after the data is passed in; GetWindowsLocation places
                        // the new window before it is activated and shown.
                        objOtherTerminalPosition.Owner = Application.Current.MainWindow;
                        CommonFunctions.GetWindowsLocation(objOtherTerminalPosition);
                        objOtherTerminalPosition.Activate();
                        objOtherTerminalPosition.Show();

                        #endregion
                    }

                    // Removing by name before adding keeps a single entry for this window in the
                    // shared windows dictionary.
                    CommonFunctions.RemoveFromWindowsDict(objOtherTerminalPosition?.Name);
                    CommonFunctions.AddInWindowsDict(objOtherTerminalPosition);

                }
            }
            else
            {
                // Reached when the server is connected, slicing is not blocking, and no grid row
                // is selected.
                MessageBox.Show("Please Select Instruction to Open Other Terminal Position.", "Alert !", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Writes the grid rows to a CSV file chosen in a save dialog. The file opens in overwrite
        /// mode with UTF-8 encoding. If the dialog is cancelled, nothing is written.
        /// </summary>
        private void ExportToExcel()
        {
            StreamWriter file = null;
            SaveFileDialog sfd = new SaveFileDialog();

            // Set Initial Directory 
            sfd.InitialDirectory = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(Path.Combine(Environment.CurrentDirectory, "User/"))));

            // To Check Directory Exist or not 
            if (!Directory.Exists(sfd.InitialDirectory)) Directory.CreateDirectory(sfd.InitialDirectory);

            // DefaultExt adds ".csv" when the user types a name with no extension.
            sfd.DefaultExt = ".csv";
            sfd.Filter = "CSV Files (.csv)|*.csv";

            // ShowDialog returns a nullable bool, and only an explicit true, meaning Save was
            // pressed, leads to writing.
            if (sfd.ShowDialog() == true)
            {
                try
                {
                    // The false argument truncates any existing file instead of appending to it.
                    file = new StreamWriter(sfd.FileName, false, System.Text.Encoding.UTF8);

                    // Header Row  :  Write in CSV File
                    file.Write("InstMember - Dealer ID, Instruction ID, Institution Short Name, B/S, Scrip ID , Quantity, Other Terminal Pending Qty, Traded Qty, Avg Price, Time, Scrip Code, Terminal Name, Initial Market Volume");
                    // The header has 13 columns, and every row below writes the same 13 values in
                    // the same order, ending with the market volume as shown in the grid.
                    file.Write(file.NewLine);

                    // Reads the backing collection, so rows come out in insertion order, not in
                    // any sort applied in the grid view.
                    foreach (var item in _OtherTerminalCollection)
                    {
                        file.Write(item.InstMemberDealer + "," + item.SplitInstructionID.ToString() +"," + item.InstShortName + "," + item.BuyOrSell + "," + item.ScripID + ","
                           + item.Quantity + "," + item.PendingQuantity.ToString() + "," + item.TradedQuantity.ToString() + "," + item.AvgPriceInString + ","
                           + item.LastUpdateInDateTimeFormat + "," + item.ScripCode + "," + item.TerminalName + "," + item.DGOTMktVolumes);

                        file.Write(file.NewLine);
                    }

                    MessageBox.Show("Other Terminal Details  Saved in file :" + sfd.FileName.ToString(), "Information", MessageBoxButton.OK, MessageBoxImage.Asterisk);

                }
                catch (IOException IOExc)
                {
                    // Only IOException is caught, and it is shown as a locked file; any other
                    // exception leaves this method.
                    ExceptionUtility.LogError(IOExc, -1);
                    MessageBox.Show("The File is already open in an application. please close it and try again", " Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                finally
                {
                    // The finally block flushes and closes the writer on success and on
                    // IOException, so a failure partway leaves a partly written file on disk.
                    if (file != null)
                    {
                        file.Flush();
                        file.Close();
                    }
                }
            }
        }

        // Terminal Name validation : If Terminal Name start with space
        public bool ValidateTerminalName()
        {
            // Only a leading space character is tested. " ABC" fails, while "ABC " and a name
            // starting with a tab pass. In SubmitButtonClick this runs after ValidateFields has
            // rejected empty and all-space names.
            if (!txtTerminalName.StartsWith(" "))
                return true;
            else
            {
                TxtReply = "Terminal Name cannot start with space";
                string errorReply = TxtReply;
                propertyNameAndValueText1 = "Terminal Name : " + txtTerminalName;
                CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, errorReply, _parentInstructionIDSubmit, _splitInstructionIDSubmit);

                return false;
            }
        }

        /// <summary>
        /// Handler for INSTAuthenticationProcessor.objAddOrUpdateOTCollection; rows are matched by
        /// SplitInstructionID. Flags other than "A", "U" and "D" are ignored.
        /// </summary>
        private void UpdateOtherTerminalCollection(MainInstructionModel objMainInstructionModel)
        {
            if (objMainInstructionModel.AUDFlag == "A")
            {

                // "A" adds a row only if none has the same split ID, so a repeated add notice does
                // not create a duplicate row.
                if (!OtherTerminalCollection.Any(x => x.SplitInstructionID == objMainInstructionModel.SplitInstructionID))
                {
                    OtherTerminalCollection.Add(objMainInstructionModel);
                }
            }
            else if (objMainInstructionModel.AUDFlag == "U")
            {
                // When no row matches, FirstOrDefault gives null and IndexOf gives -1, so an
                // update for an unknown ID changes nothing.
                int idx = GetInstance.OtherTerminalCollection.IndexOf(GetInstance.OtherTerminalCollection.FirstOrDefault(x => x.SplitInstructionID == objMainInstructionModel.SplitInstructionID));
                if (idx >= 0)
                {
                    GetInstance.OtherTerminalCollection[idx] = objMainInstructionModel;
                }
            }
            else if (objMainInstructionModel.AUDFlag == "D")
            {
                // A "D" notice replaces the row in place, just like "U", so the deleted record
                // stays in the grid with the values it arrived with.
                int idx = GetInstance.OtherTerminalCollection.IndexOf(GetInstance.OtherTerminalCollection.FirstOrDefault(x => x.SplitInstructionID == objMainInstructionModel.SplitInstructionID));
                if (idx >= 0)
                {
                    GetInstance.OtherTerminalCollection[idx] = objMainInstructionModel;
                }
            }
        }

        /// <summary>
        /// Copies every value from OtherTerminalInstructionMemory, which is keyed by split ID, into
        /// the grid. Values already present by the model's own equality are skipped.
        /// </summary>
        private void LoadOtherTerminalCollection()
        {
            if (MainWindowVM.GetInstance.OtherTerminalInstructionMemory != null)
            {
                if (OtherTerminalCollection != null)
                {
                    foreach (KeyValuePair<int, MainInstructionModel> kv in MainWindowVM.GetInstance.OtherTerminalInstructionMemory)
                    {
                        if (!OtherTerminalCollection.Contains(kv.Value))
                        {
                            OtherTerminalCollection.Add(kv.Value);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Resets the entry fields and re-enables the quantity box. The selected record and the
        /// other enable flags keep their values.
        /// </summary>
        public void ClearForm()
        {
            txtInstructionId = string.Empty;
            txtQuantity = string.Empty;
            txtRemark = string.Empty;
            txtScripId = string.Empty;
            TxtReply = string.Empty;
            txtTerminalName = string.Empty;
            IsEnableQty = true;
            TxtBoxMktVolume = string.Empty;
        }

        //Constructor
        public OtherTerminalVM()
        {
            if (ConfigurationMasterMemory.ConfigurationDict.ContainsKey("WindowsPosition"))
            {
                BoltAppSettingsWindowsPosition objWndPos = new CommonFrontEnd.Model.BoltAppSettingsWindowsPosition();
                objWndPos = (BoltAppSettingsWindowsPosition)ConfigurationMasterMemory.ConfigurationDict["WindowsPosition"];
            }

            // Null when the view model is built before the window is open; in that case no key
            // events are wired.
            OtherTerminalView = Application.Current.Windows.OfType<CommonFrontEnd.View.OtherTerminal.OtherTerminal>().FirstOrDefault();
            // Each instance built with this constructor adds one more handler to the processor's
            // static event, so a second instance would apply every notice again.
            INSTAuthenticationProcessor.objAddOrUpdateOTCollection += UpdateOtherTerminalCollection;

            LoadOtherTerminalCollection();  // it will load othet terminal collection in DataGrid

            if (OtherTerminalView != null)
            {

                if (IsEnableAdd)
                {
                    IsMktVolEnabled = true;
                    // Wires keyboard handling between the instruction grid, the position button
                    // and the quantity box; the last three slots are passed as null.
                    CommonFunctions.SubscribeDatagridKeyEvents(OtherTerminalView.DataGridInstruction, OtherTerminalView.ButtonOtherTerminalPosition, OtherTerminalView.txtQuantity, null, null, null);
                }
                else
                {
                    CommonFunctions.SubscribeDatagridKeyEvents(OtherTerminalView.DataGridInstruction, OtherTerminalView.ButtonOtherTerminalPosition, OtherTerminalView.txtQuantity, null, null, null);
                }
            }
        }
        /// <summary>
        /// Sets up nothing: it subscribes to no event, loads no collection and looks up no window,
        /// so the instance keeps default field values.
        /// </summary>
        public OtherTerminalVM(MainInstructionModel objMainInstructionModel)
        {
        }

        /// <summary>
        /// Removes every character that is not a digit, so "1,2a3" becomes "123". A minus sign is
        /// removed too, so a negative quantity cannot be typed.
        /// </summary>
        private void TotalQtyValidation(object e)
        {
            txtQuantity = Regex.Replace(txtQuantity, "[^0-9]+", "");
        }

        /// <summary>
        /// Same digit-only filter for the market volume: "10 000" becomes "10000".
        /// </summary>
        private void RestrictOTMktVolInputValidation(object e)
        {
            TxtBoxMktVolume = Regex.Replace(TxtBoxMktVolume, "[^0-9]+", "");
        }

        /// <summary>
        /// Hides the window instead of closing it, so this shared view model and the window are
        /// reused when the screen opens again. It also re-enables the instruction list and the
        /// owner window and returns focus to them.
        /// </summary>
        private void CloseWindowOnEsc()
        {
            InstitutionInstructionListViewModel.GetInstance.IsEnableInstInstructionList = true;
            OtherTerminalView = Application.Current.Windows.OfType<CommonFrontEnd.View.OtherTerminal.OtherTerminal>().FirstOrDefault();

            // Saves the window's current location before hiding, so the next open can restore it.
            CommonFunctions.SetWindowsLocation(OtherTerminalView);
            if (OtherTerminalView.Owner != null)
            {
                OtherTerminalView.Owner.IsEnabled = true;
                OtherTerminalView.Owner.Focus();
                OtherTerminalView.Owner.Activate();

            }
            // Taken out of the open-windows dictionary because the window is only hidden.
            CommonFunctions.RemoveFromWindowsDict(OtherTerminalView?.Name);
            OtherTerminalView?.Hide();
            MainWindowVM.FocusOnMainWindow();
        }

        /// <summary>
        /// Sends one add, update or delete request for the instruction in the form. Each guard
        /// below returns early after setting TxtReply or logging. Only when all pass are the model
        /// copy and wire request built and the request sent.
        /// </summary>
        private void SubmitButtonClick(object action)
        {
            bool isToZeroTermOTMktVol = false;
            MainInstructionModel dummyInsObj;
            EOtherTerminalOrderRequest etiOTRequestObj;


            #region Instrcuton empty check
            // Compared to string.Empty only; a null ID is left to the checks further down.
            if (txtInstructionId == string.Empty)
            {
                TxtReply = "Instruction is not selected.";
                string errorReply = TxtReply;
                propertyNameAndValueText1 = "Instruction Id : " + txtInstructionId;

                CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, errorReply, _parentInstructionIDSubmit, _splitInstructionIDSubmit);
                return;
            }
            #endregion

            #region  Validations


            isToZeroTermOTMktVol = false;

            #region Server Connection/Status Message Check
            // Checked first, so a disconnected session is never sent a request. This failure is
            // logged but does not set TxtReply.
            if (!UtilityLoginDetails.GETInstance.IsInstServerConnected)  // Institution is got disconnected.
            {
                CommonFunctions.IsInstServerConnectedCheck();
                string errorReply = "You are disconnected from BITS Server.";
                propertyNameAndValueText1 = "Inst Server Connected : " + UtilityLoginDetails.GETInstance.IsInstServerConnected.ToString();
                CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, errorReply, _parentInstructionIDSubmit, _splitInstructionIDSubmit);

                return;
            }
            else if (UtilityLoginDetails.GETInstance.IsOrderSlicingCompleted && txtInstructionId == Convert.ToString(OrderSlicingViewModel.GetInstance.SelectedInstructionIdentifier))
            {
                // Order slicing is placing orders on this very instruction, so a manual change now
                // is refused.
                CommonFunctions.IsOrderSlicingRunningMessage();

                // Log File
                int splitInstIDKeyTemp1 = Convert.ToInt32(txtInstructionId);
                // The log IDs are updated here, before the error below is written, so this entry
                // carries the current instruction's IDs.
                _splitInstructionIDSubmit = splitInstIDKeyTemp1;
                _parentInstructionIDSubmit = MainWindowVM.GetInstance.InstructionMemory[splitInstIDKeyTemp1].ParentInstructionID;

                string errorReply = "Orders are being placed against this instruction through order slicing. Please wait till it is over.";
                propertyNameAndValueText1 = "Order Slicing Completed : " + UtilityLoginDetails.GETInstance.IsOrderSlicingCompleted.ToString();

                CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, errorReply, _parentInstructionIDSubmit, _splitInstructionIDSubmit);

                return;
            }

            #endregion Server Connection/Status Message Check

            // Cleared only after the connection checks, so a message from an earlier failed submit
            // stays visible when the session is disconnected.
            TxtReply = "";
            dummyInsObj = new MainInstructionModel();
            etiOTRequestObj = new EOtherTerminalOrderRequest();

            // The split ID has to be in InstructionMemory, because every later step reads fields
            // of the main instruction from it. When it is missing, the parent ID is logged as 0.
            if (!MainWindowVM.GetInstance.InstructionMemory.ContainsKey(Convert.ToInt32(txtInstructionId)))
            {
                // Log File
                int splitInstIDKeyTemp2 = Convert.ToInt32(txtInstructionId);
                _splitInstructionIDSubmit = splitInstIDKeyTemp2;
                _parentInstructionIDSubmit = 0;

                string errorReply = "Instruction Memory does not contain split Id : " + txtInstructionId;
                propertyNameAndValueText1 = "InstructionMemory : " + txtInstructionId;

                CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, errorReply, _parentInstructionIDSubmit, _splitInstructionIDSubmit);

                return;
            }


            // Log File
            int splitInstIDKeyTemp = Convert.ToInt32(txtInstructionId);
            // From here on, every error log entry in this submit carries this split ID and its
            // parent ID.
            _splitInstructionIDSubmit = splitInstIDKeyTemp;
            _parentInstructionIDSubmit = MainWindowVM.GetInstance.InstructionMemory[splitInstIDKeyTemp].ParentInstructionID;

            if (!ValidateFields(txtInstructionId, txtQuantity, txtTerminalName, action)) // Validation check for 'txtInstructionId' , 'txtQuantity' and 'txtTerminalName'
            {
                return;
            }

            if (!ValidateTerminalName()) // Ensures that terminal name doesnot start with space.
            {
                return;
            }

            #region State Check


            #region AUDFlag is "D"

            // A record that OtherTerminalInstructionMemory already flags "D" cannot be changed
            // again.
            if (MainWindowVM.GetInstance.OtherTerminalInstructionMemory.ContainsKey(splitInstIDKeyTemp))
            {
                if (MainWindowVM.GetInstance.OtherTerminalInstructionMemory[splitInstIDKeyTemp].AUDFlag == "D")
                {
                    TxtReply = "Record is already deleted";
                    string errorReply = TxtReply;
                    propertyNameAndValueText1 = "OtherTerminalInstructionMemory AUDFlag : " + MainWindowVM.GetInstance.OtherTerminalInstructionMemory[splitInstIDKeyTemp].AUDFlag;

                    CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, errorReply, _parentInstructionIDSubmit, _splitInstructionIDSubmit);

                    return;
                }
            }

            #endregion AUDFlag is "D"


            // State checks on the main instruction; the first one that matches stops the submit.
            if (MainWindowVM.GetInstance.InstructionMemory.ContainsKey(splitInstIDKeyTemp))
            {
                #region  Variation1: DeletedQty>0 and AUDFlag is "D"
                // Both conditions are needed: a "D" flag with DeletedQuantity of 0 does not stop
                // the submit here.
                if (MainWindowVM.GetInstance.InstructionMemory[splitInstIDKeyTemp].DeletedQuantity > 0 && MainWindowVM.GetInstance.InstructionMemory[splitInstIDKeyTemp].AUDFlag == "D")
                {
                    TxtReply = "Record is already deleted";
                    string errorReply = TxtReply;
                    propertyNameAndValueText1 = "Deleted Quantity : " + MainWindowVM.GetInstance.InstructionMemory[splitInstIDKeyTemp].DeletedQuantity.ToString();

                    CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, errorReply, _parentInstructionIDSubmit, _splitInstructionIDSubmit);

                    return;
                }
                #endregion Variation1: DeletedQty>0 and AUDFlag is "D"
                #region Variation2: Instruction status is  FE
                else if (MainWindowVM.GetInstance.InstructionMemory[splitInstIDKeyTemp].InstructionStatus == InstructionStatus.FE)
                {
                    // Once the main instruction is fully executed, it takes no other-terminal
                    // change.
                    TxtReply = "Record is already fully executed";
                    string errorReply = TxtReply;
                    propertyNameAndValueText1 = "Instruction Status : " + MainWindowVM.GetInstance.InstructionMemory[splitInstIDKeyTemp].InstructionStatus.ToString();

                    CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, errorReply, _parentInstructionIDSubmit, _splitInstructionIDSubmit);

                    return;
                }
                #endregion Variation2: Instruction status is  FE
                #region  Variation3: Rejected and Add Action


                else if (MainWindowVM.GetInstance.InstructionMemory[Convert.ToInt32(txtInstructionId)].InstructionStatus == InstructionStatus.Rejected && MainWindowVM.GetInstance.InstructionMemory[Convert.ToInt32(txtInstructionId)].AUDFlag == "A")
                {
                    // Only a rejected instruction whose last action was an add is blocked here.
                    TxtReply = "Record is Rejected.";
                    string errorReply = TxtReply;
                    propertyNameAndValueText1 = "Instruction Rejected : " + MainWindowVM.GetInstance.InstructionMemory[Convert.ToInt32(txtInstructionId)].InstructionStatus.ToString();

                    CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, errorReply, _parentInstructionIDSubmit, _splitInstructionIDSubmit);

                    return;
                }
                #endregion Variation3: Rejected and Add Action
                #region  Variation4: Inactive mode for Add and Update actions
                else if (!MainWindowVM.GetInstance.InstructionMemory[splitInstIDKeyTemp].IsInstructionActive && action.ToString() == ActionEnum.Add.ToString())
                {
                    // An inactive main instruction cannot take a new other-terminal record.
                    TxtReply = "Selected " + splitInstIDKeyTemp.ToString() + " Instruction id is in Inactive Mode.\nPlease check the Instruction Acknowledgement Screen.";
                    string errorReply = TxtReply;
                    propertyNameAndValueText1 = "Inactive mode";

                    CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, errorReply, _parentInstructionIDSubmit, _splitInstructionIDSubmit);

                    return;
                }
                else if (!MainWindowVM.GetInstance.InstructionMemory[splitInstIDKeyTemp].IsInstructionActive && action.ToString() == ActionEnum.Update.ToString())
                {
                    // On an inactive instruction, an update may keep or lower the quantity but not
                    // raise it. With a current quantity of 500, entering 400 passes and 600 is
                    // refused.
                    if (Convert.ToInt64(txtQuantity) > Convert.ToInt64(MainWindowVM.GetInstance.OtherTerminalInstructionMemory[splitInstIDKeyTemp].Quantity))  // Qty incr
                    {
                        TxtReply = "Selected " + splitInstIDKeyTemp.ToString() + " Instruction id is in Inactive Mode.\nPlease check the Instruction Acknowledgement Screen.";
                        string errorReply = TxtReply;
                        propertyNameAndValueText1 = "Inactive mode";

                        CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, errorReply, _parentInstructionIDSubmit, _splitInstructionIDSubmit);

                        return;
                    }
                }
                #endregion Variation4: Inactive mode for Add and Update actions
            }


            #endregion State Check

            // BLANKVALUE marks "no market volume entered". It travels in OTMktVolumel and
            // MarketVolOT in place of a number.
            long OTMktVolume = MainWindowVM.BLANKVALUE;
            // A blank or whitespace box means no volume: the marker is used and the box is
            // emptied. Otherwise the text is parsed and written back normalised, so "007" becomes
            // "7".
            if (string.IsNullOrWhiteSpace(TxtBoxMktVolume) || string.IsNullOrEmpty(TxtBoxMktVolume))
            {
                isToZeroTermOTMktVol = true;
                OTMktVolume = MainWindowVM.BLANKVALUE;
                TxtBoxMktVolume = string.Empty;
            }
            else
            {
                isToZeroTermOTMktVol = false;
                OTMktVolume = Convert.ToInt64(TxtBoxMktVolume);
                TxtBoxMktVolume = Convert.ToString(OTMktVolume);
            }

            #region Setting AUDFlag
            // The action is matched by enum name. An action that matches none leaves AUDFlag
            // unset, so none of the three build blocks below run.
            if (action.ToString() == ActionEnum.Add.ToString())
                dummyInsObj.AUDFlag = "A";
            else if (action.ToString() == ActionEnum.Update.ToString())
                dummyInsObj.AUDFlag = "U";
            else if (action.ToString() == ActionEnum.Delete.ToString())
            {
                dummyInsObj.AUDFlag = "D";
            }
            #endregion Setting AUDFlag

            // For an update, the change is the new total minus the record's current quantity. From
            // 500, a total of 800 gives +300 and a total of 200 gives -300.
            if (dummyInsObj.AUDFlag == "U")
            {
                long lngTxtQty = Convert.ToInt64(txtQuantity);
                long variation = lngTxtQty - Convert.ToInt64(SelectedOtherTerminalRecord.Quantity);


                // ValidateQtyUpdation checks that change against the main and other-terminal
                // pending quantities.
                if (!ValidateQtyUpdation(variation, SelectedOtherTerminalRecord.SplitInstructionID)) // If validation is not successful
                {
                    return;
                }


                dummyInsObj.InstructionStatusDescription = "Update";
                dummyInsObj.SplitIncreamentalQuantity = variation;

                // The copy carries the old quantity as pending and accepted, and the new total as
                // Quantity, so the change can be read from the pair.
                dummyInsObj.PendingQuantity = Convert.ToInt64(SelectedOtherTerminalRecord.Quantity);
                dummyInsObj.AcceptedQuantity = dummyInsObj.PendingQuantity;

                dummyInsObj.Quantity = lngTxtQty.ToString();

                dummyInsObj.TradedQuantity = SelectedOtherTerminalRecord.TradedQuantity;
                dummyInsObj.DeletedQuantity = 0;

                if (isToZeroTermOTMktVol)
                {
                    dummyInsObj.OTMktVolumel = MainWindowVM.BLANKVALUE;
                }
                else
                {
                    dummyInsObj.OTMktVolumel = Convert.ToInt64(TxtBoxMktVolume);
                }
            }
            
            // An add starts fully pending: with 400 entered, Quantity, PendingQuantity and
            // AcceptedQuantity are all 400, and traded, deleted and incremental are 0.
            if (dummyInsObj.AUDFlag == "A")
            {
                dummyInsObj.InstructionStatusDescription = "Add";

                dummyInsObj.Quantity = txtQuantity;
                dummyInsObj.PendingQuantity = Convert.ToInt64(txtQuantity);
                dummyInsObj.AcceptedQuantity = dummyInsObj.PendingQuantity;

                dummyInsObj.DeletedQuantity = 0;
                dummyInsObj.TradedQuantity = 0;
                dummyInsObj.SplitIncreamentalQuantity = 0;

                if (isToZeroTermOTMktVol)
                {
                    dummyInsObj.OTMktVolumel = MainWindowVM.BLANKVALUE;
                }
                else
                {
                    dummyInsObj.OTMktVolumel = Convert.ToInt64(TxtBoxMktVolume);
                }
            }
            // A delete cancels whatever is still pending and keeps the rest as Quantity. A record
            // of 500 with 120 pending is sent as Quantity 380 with DeletedQuantity 120.
            if (dummyInsObj.AUDFlag == "D")
            {
                dummyInsObj.InstructionStatusDescription = "Delete";
                dummyInsObj.SplitIncreamentalQuantity = 0;

                dummyInsObj.PendingQuantity = 0;
                dummyInsObj.AcceptedQuantity = 0;

                dummyInsObj.TradedQuantity = SelectedOtherTerminalRecord.TradedQuantity;
                dummyInsObj.DeletedQuantity = SelectedOtherTerminalRecord.PendingQuantity;
                dummyInsObj.Quantity = (Convert.ToInt64(SelectedOtherTerminalRecord.Quantity) - SelectedOtherTerminalRecord.PendingQuantity).ToString();

                if (isToZeroTermOTMktVol)
                {
                    dummyInsObj.OTMktVolumel = MainWindowVM.BLANKVALUE;
                }
                else
                {
                    dummyInsObj.OTMktVolumel = Convert.ToInt64(TxtBoxMktVolume);
                }
            }

            // Fields shared by all three actions come from the main instruction. The key was
            // confirmed in InstructionMemory earlier in this method, so these reads find it.
            dummyInsObj.BuyOrSell = MainWindowVM.GetInstance.InstructionMemory[splitInstIDKeyTemp].BuyOrSell;
            dummyInsObj.DisclosedQuantity = "0";
            dummyInsObj.Instruction = string.Empty;
            dummyInsObj.IsOnlineUMS = "N";
            dummyInsObj.IsManualInstruction = "N";

            dummyInsObj.ParentInstructionID = MainWindowVM.GetInstance.InstructionMemory[splitInstIDKeyTemp].ParentInstructionID;
            dummyInsObj.PriceInDecimal = MainWindowVM.GetInstance.InstructionMemory[splitInstIDKeyTemp].PriceInDecimal;
            dummyInsObj.ScripCode = MainWindowVM.GetInstance.InstructionMemory[splitInstIDKeyTemp].ScripCode;
            dummyInsObj.SplitInstructionID = splitInstIDKeyTemp;
            dummyInsObj.InstMember = MainWindowVM.GetInstance.InstructionMemory[splitInstIDKeyTemp].InstMember;
            dummyInsObj.InstDealer = MainWindowVM.GetInstance.InstructionMemory[splitInstIDKeyTemp].InstDealer;
            // The terminal name is taken from the form, not the main instruction, so it can change
            // on update.
            dummyInsObj.TerminalName = txtTerminalName;

            dummyInsObj.Scheme = MainWindowVM.GetInstance.InstructionMemory[splitInstIDKeyTemp].Scheme;
            dummyInsObj.ConditionPrice = MainWindowVM.GetInstance.InstructionMemory[splitInstIDKeyTemp].ConditionPrice;
            dummyInsObj.DealerInstName = MainWindowVM.GetInstance.InstructionMemory[splitInstIDKeyTemp].DealerInstName;
            dummyInsObj.DealerName = MainWindowVM.GetInstance.InstructionMemory[splitInstIDKeyTemp].DealerName;
            dummyInsObj.Duration = MainWindowVM.GetInstance.InstructionMemory[splitInstIDKeyTemp].Duration;
            dummyInsObj.EndTime = MainWindowVM.GetInstance.InstructionMemory[splitInstIDKeyTemp].EndTime;
            dummyInsObj.InstMemberDealer = MainWindowVM.GetInstance.InstructionMemory[splitInstIDKeyTemp].InstMemberDealer;

            if (MainWindowVM.GetInstance.InstructionMemory.ContainsKey(splitInstIDKeyTemp))
                dummyInsObj.InstShortName = MainWindowVM.GetInstance.InstructionMemory[splitInstIDKeyTemp].InstShortName;
            dummyInsObj.Interval = MainWindowVM.GetInstance.InstructionMemory[splitInstIDKeyTemp].Interval;
            dummyInsObj.MaxVolume = MainWindowVM.GetInstance.InstructionMemory[splitInstIDKeyTemp].MaxVolume;
            dummyInsObj.ScripID = MainWindowVM.GetInstance.InstructionMemory[splitInstIDKeyTemp].ScripID;
            dummyInsObj.StartTime = MainWindowVM.GetInstance.InstructionMemory[splitInstIDKeyTemp].StartTime;
            dummyInsObj.TraderName = MainWindowVM.GetInstance.InstructionMemory[splitInstIDKeyTemp].TraderName;

            //copy in ETI OT Request Object
            etiOTRequestObj.Quantity = Convert.ToInt64(dummyInsObj.Quantity);
            // From here the request mirrors the copy's quantities and flag. Fields this screen
            // does not use are set to empty strings or 0.
            etiOTRequestObj.TradedQuantity = dummyInsObj.TradedQuantity;
            etiOTRequestObj.DeletedQuantity = dummyInsObj.DeletedQuantity;
            etiOTRequestObj.AcceptedQuantity = dummyInsObj.AcceptedQuantity;
            etiOTRequestObj.IncreamentalQuantity = dummyInsObj.SplitIncreamentalQuantity;

            etiOTRequestObj.AUDFlag = dummyInsObj.AUDFlag;
            etiOTRequestObj.BuyOrSell = dummyInsObj.BuyOrSell;
            etiOTRequestObj.CharFiller1 = string.Empty;
            etiOTRequestObj.CharFiller2 = string.Empty;
            etiOTRequestObj.DisclosedQuantity = Convert.ToInt32(dummyInsObj.DisclosedQuantity);
            etiOTRequestObj.Filler = 0;
            etiOTRequestObj.Filler4 = string.Empty;
            etiOTRequestObj.IncreamentalQuantity = dummyInsObj.SplitIncreamentalQuantity;
            etiOTRequestObj.Instruction = dummyInsObj.Instruction;
            etiOTRequestObj.InstructionStatus = string.Empty;
            etiOTRequestObj.InstructionTimeStamp = string.Empty;
            etiOTRequestObj.IsOnlineUMS = dummyInsObj.IsOnlineUMS;
            etiOTRequestObj.IntFiller1 = 0;
            etiOTRequestObj.IntFiller2 = 0;
            etiOTRequestObj.IsManualInstruction = dummyInsObj.IsManualInstruction;
            etiOTRequestObj.LocalTimeStamp = string.Empty;
            // When no volume was entered, MarketVolOT carries the BLANKVALUE marker, not 0.
            etiOTRequestObj.MarketVolOT = dummyInsObj.OTMktVolumel;
            etiOTRequestObj.IncrMarketVolOT = 0;
            // Each request holds exactly one record.
            etiOTRequestObj.NoOfRecords = 1;

            if (MainWindowVM.GetInstance.InstructionMemory.ContainsKey(splitInstIDKeyTemp))
                dummyInsObj.InstShortName = MainWindowVM.GetInstance.InstructionMemory[splitInstIDKeyTemp].InstShortName;

            // The grid's display text for market volume: empty when no volume was entered,
            // otherwise the normalised box text.
            if (isToZeroTermOTMktVol)
            {
                dummyInsObj.DGOTMktVolumes = string.Empty;
            }
            else
            {
                dummyInsObj.DGOTMktVolumes = TxtBoxMktVolume;
            }
            
            etiOTRequestObj.ParentInstructionID = dummyInsObj.ParentInstructionID;
            // The price goes out as an integer in hundredths: 123.45 becomes 12345.
            // Convert.ToInt32 on a decimal rounds half to even, so 12345.5 becomes 12346, and a
            // value beyond the int range throws OverflowException.
            decimal decTemPrice = dummyInsObj.PriceInDecimal * 100;
            etiOTRequestObj.Price = Convert.ToInt32(decTemPrice);
            etiOTRequestObj.RandomKey = 0;
            etiOTRequestObj.Reason2 = "";
            etiOTRequestObj.ReplyText = "";
            etiOTRequestObj.ScripCode = Convert.ToInt32(dummyInsObj.ScripCode);
            // The source is the logged-in member and trader, parsed to int.
            etiOTRequestObj.SourceMember = Convert.ToInt32(UtilityLoginDetails.GETInstance.MemberId);
            etiOTRequestObj.SourceTrader = Convert.ToInt32(UtilityLoginDetails.GETInstance.TraderId);
            etiOTRequestObj.ShortFiller1 = 0;
            etiOTRequestObj.ShortFiller2 = 0;
            etiOTRequestObj.SplitInstructionID = splitInstIDKeyTemp;
            // The target is the institution member and dealer of the main instruction.
            etiOTRequestObj.TargetMember = dummyInsObj.InstMember;
            etiOTRequestObj.TargetTrader = dummyInsObj.InstDealer;
            etiOTRequestObj.TerminalName = dummyInsObj.TerminalName;

            // The screen is disabled once the request is committed and stays that way until
            // something outside this class enables it again.
            isEnableOtherTerminalScreen = false;
            // A new dictionary replaces the old one each time, so it only ever holds the copy for
            // the latest request. An earlier copy that was still waiting is dropped.
            SharedMemories.MemoryManager.DummyOrderOtherTerminalDictionary = new ConcurrentDictionary<int, MainInstructionModel>();
            SharedMemories.MemoryManager.DummyOrderOtherTerminalDictionary.TryAdd(splitInstIDKeyTemp, dummyInsObj);

            // The request goes out before the copy is shown in the common messaging window.
            INSTAuthenticationProcessor.OtherTerminalOrderRequest(etiOTRequestObj);
            // Show in Common Message Window
            CommonMessagingWindowVM.CMWOtherTerminal(dummyInsObj,"Req","4037");
            #endregion
        }
        /// <summary>
        /// Checks an update's quantity change against pending amounts; qty here is the signed
        /// difference, not the new total. If the instruction is not in InstructionMemory, it
        /// returns false with no message.
        /// </summary>
        private bool ValidateQtyUpdation(long qty, int splitInstructionID)
        {
            if (MainWindowVM.GetInstance.InstructionMemory.ContainsKey(splitInstructionID))
            {
                // The main instruction's pending quantity has to cover an increase. With 200
                // pending, +150 passes and +300 is refused. A negative change always passes this
                // test and is checked below.
                if (MainWindowVM.GetInstance.InstructionMemory[splitInstructionID].PendingQuantity >= qty)
                {
                    if (qty < 0)
                    {
                        // A decrease cannot remove more than the other-terminal record still has
                        // pending. With 150 pending, -100 passes and -200 is refused.
                        if (((qty) * -1) > MainWindowVM.GetInstance.OtherTerminalInstructionMemory[splitInstructionID].PendingQuantity)
                        {
                            TxtReply = "Quantity should be more than or equal to Cumulative Traded quantity of other terminal instruction";
                            string errorReply = TxtReply;
                            propertyNameAndValueText1 = "Quantity : " + txtQuantity;

                            CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, errorReply, _parentInstructionIDSubmit, _splitInstructionIDSubmit);

                            return false;
                        }
                    }
                    return true;
                }
                else
                {
                    TxtReply = "Quantity exceeds the balance quantity of main instruction.";
                    string errorReply = TxtReply;
                    propertyNameAndValueText1 = "Quantity : " + txtQuantity;

                    CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, errorReply, _parentInstructionIDSubmit, _splitInstructionIDSubmit);

                    return false;
                }
            }
            else
                return false;
        }
        /// <summary>
        /// Checks the form fields in order: instruction ID, quantity, quantity against the main
        /// instruction, then terminal name. It stops at the first failure. The parameters hide the
        /// properties with the same names.
        /// </summary>
        private bool ValidateFields(string instructionId, string txtQuantity, string txtTerminalName, object action)
        {
            //instruction
            if (string.IsNullOrEmpty(instructionId))
            {
                TxtReply = "Instruction is not selected.";
                string errorReply = TxtReply;
                propertyNameAndValueText1 = "Instruction Id : " + instructionId;

                CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, errorReply, _parentInstructionIDSubmit, _splitInstructionIDSubmit);

                return false;
            }
            else if (string.IsNullOrEmpty(txtQuantity))
            {
                // An empty quantity is caught here, before any Convert.ToInt64 call below reads
                // it.
                TxtReply = "Please enter Quantity.";
                string errorReply = TxtReply;
                propertyNameAndValueText1 = "Quantity : " + txtQuantity;

                CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, errorReply, _parentInstructionIDSubmit, _splitInstructionIDSubmit);

                return false;
            }
            else
            {

                // An update may set the quantity to 0 but not below. Add and Delete need a
                // quantity of at least 1.
                if (action.ToString() == ActionEnum.Update.ToString())
                {
                    if (Convert.ToInt64(txtQuantity) < 0)
                    {
                        TxtReply = "Invalid Quantity - Too Small";
                        string errorReply = TxtReply;
                        propertyNameAndValueText1 = "Quantity : " + txtQuantity;

                        CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, errorReply, _parentInstructionIDSubmit, _splitInstructionIDSubmit);

                        return false;
                    }
                }

                else if (!(Convert.ToInt64(txtQuantity) > 0))
                {
                    TxtReply = "Invalid Quantity - Too Small";
                    string errorReply = TxtReply;
                    propertyNameAndValueText1 = "Quantity : " + txtQuantity;

                    CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, errorReply, _parentInstructionIDSubmit, _splitInstructionIDSubmit);

                    return false;
                }

                // Add only: the quantity cannot exceed the main instruction's pending quantity.
                // With 1000 pending, 1200 is refused and 1000 passes.
                if (MainWindowVM.GetInstance.InstructionMemory.ContainsKey(Convert.ToInt32(instructionId)))
                {
                    if (action.ToString() == ActionEnum.Add.ToString())
                    {
                        if (Convert.ToInt64(txtQuantity) > MainWindowVM.GetInstance.InstructionMemory[Convert.ToInt32(instructionId)].PendingQuantity)
                        {
                            TxtReply = "Quantity exceeds the balance quantity of main instruction.";
                            string errorReply = TxtReply;
                            propertyNameAndValueText1 = "Quantity : " + txtQuantity;

                            CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, errorReply, _parentInstructionIDSubmit, _splitInstructionIDSubmit);

                            return false;
                        }
                    }
                    if (Convert.ToInt64(txtQuantity) < 0)
                    {
                        if (MainWindowVM.GetInstance.InstructionMemory[Convert.ToInt32(instructionId)].OtherTerminalQuantity > 0)
                        {
                            long quantityAfterModification = MainWindowVM.GetInstance.InstructionMemory[Convert.ToInt32(instructionId)].OtherTerminalQuantity + Convert.ToInt64(txtQuantity);
                            if (quantityAfterModification < 0)
                            {
                                TxtReply = "Quantity should not be less than Other Terminal Pending Quantity of Main Instruction.";
                                string errorReply = TxtReply;
                                propertyNameAndValueText1 = "Quantity : " + txtQuantity;

                                CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, errorReply, _parentInstructionIDSubmit, _splitInstructionIDSubmit);

                                return false;
                            }
                        }
                    }
                }

                // The terminal name is required. A name made only of spaces is refused next, and a
                // name with a leading space is refused later by ValidateTerminalName.
                if (string.IsNullOrEmpty(txtTerminalName))
                {
                    TxtReply = "Please enter Terminal Name.";
                    string errorReply = TxtReply;
                    propertyNameAndValueText1 = "Terminal Name : " + txtTerminalName;

                    CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, errorReply, _parentInstructionIDSubmit, _splitInstructionIDSubmit);

                    return false;
                }

                else if (Regex.IsMatch(txtTerminalName, "^[ ]+$"))
                {
                    TxtReply = "Terminal Name should not have only space";
                    string errorReply = TxtReply;
                    propertyNameAndValueText1 = "Terminal Name : " + txtTerminalName;

                    CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, errorReply, _parentInstructionIDSubmit, _splitInstructionIDSubmit);

                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Fills the form from the selected row. A null row resets the form for a fresh add, with
        /// Submit disabled and Add enabled.
        /// </summary>
        private void UpdateFields(MainInstructionModel value)
        {
            if (value != null)
            {

                txtInstructionId = Convert.ToString(value.SplitInstructionID);
                // A negative quantity on the record falls back to the main instruction's quantity
                // for the same split ID.
                if (Convert.ToInt64(value.Quantity) >= 0)
                {
                    txtQuantity = value.Quantity;
                }
                else
                {
                    txtQuantity = MainWindowVM.GetInstance.InstructionMemory[value.SplitInstructionID].Quantity;
                }

                txtScripId = value.ScripID;
                txtTerminalName = value.TerminalName;
                TxtReply = string.Empty;

                // The BLANKVALUE marker is shown as an empty box, not as a number.
                if (value.OTMktVolumel == MainWindowVM.BLANKVALUE)
                    TxtBoxMktVolume = string.Empty;
                else
                    TxtBoxMktVolume = Convert.ToString(value.OTMktVolumel);
                // A selected record can be updated or deleted but not added again.
                IsEnableAdd = false;
                IsEnableUpdateDelete = true;
                IsEnableSubmit = true;
                // The volume box is locked once a position is marked available for the record.
                IsMktVolEnabled = !value.IsOTPositionAvailable;

                #region For unlock
                // The box is unlocked again when no volume has been entered and the position ID is
                // 1 after the decrement below, which means the helper returned 2.
                int uid = 0;
                uid = CommonFunctions.GetOTPositionUniqueID(value.SplitInstructionID);
                uid--; // '-1' is used because in frontend we are using 1,2.. in backend its 0,1...
                if (value.OTMktVolumel == MainWindowVM.BLANKVALUE && uid == 1)
                    IsMktVolEnabled = true;
                #endregion For unlock
            }
            else
            {
                txtInstructionId = string.Empty;
                txtQuantity = string.Empty;
                txtScripId = string.Empty;
                txtTerminalName = string.Empty;

                TxtReply = string.Empty;
                TxtBoxMktVolume = string.Empty;
                IsEnableSubmit = false;
                IsEnableAdd = true;
                IsEnableUpdateDelete = false;
                IsMktVolEnabled = true;
            }
        }
        /// <summary>
        /// Loads an instruction picked on another screen into the form. It takes one of three
        /// paths: the instruction already has other-terminal quantity, it has an entry in
        /// OtherTerminalInstructionMemory, or it is a new add. A null argument changes nothing.
        /// </summary>
        internal void PassToOtherTerminal(MainInstructionModel selectedInstitutionInstruction)
        {
            if (selectedInstitutionInstruction != null)
            {
                if (selectedInstitutionInstruction.OtherTerminalQuantity > 0)
                {
                    // With other-terminal quantity present, only update or delete is offered, and
                    // the volume box is locked or unlocked by the same rule as in UpdateFields.
                    IsEnableUpdateDelete = true;
                    IsEnableAdd = false;
                    IsMktVolEnabled = !selectedInstitutionInstruction.IsOTPositionAvailable;

                    #region For lock/unlock
                    int uid = 0;
                    uid = CommonFunctions.GetOTPositionUniqueID(selectedInstitutionInstruction.SplitInstructionID);
                    uid--; // '-1' is used because in frontend we are using 1,2.. in backend its 0,1...
                    if (selectedInstitutionInstruction.OTMktVolumel == MainWindowVM.BLANKVALUE && uid == 1)
                        IsMktVolEnabled = true;
                    #endregion For lock/unlock

                    // This quantity is shown only briefly. When the memory holds a record,
                    // assigning SelectedOtherTerminalRecord below runs UpdateFields, which
                    // replaces it with that record's Quantity and recomputes the flags.
                    txtQuantity = Convert.ToString(selectedInstitutionInstruction.OtherTerminalQuantity);

                    if (MainWindowVM.GetInstance.OtherTerminalInstructionMemory.ContainsKey(selectedInstitutionInstruction.SplitInstructionID))
                    {
                        SelectedOtherTerminalRecord = MainWindowVM.GetInstance.OtherTerminalInstructionMemory[selectedInstitutionInstruction.SplitInstructionID];
                    }
                }
                else if (MainWindowVM.GetInstance.OtherTerminalInstructionMemory.ContainsKey(selectedInstitutionInstruction.SplitInstructionID))
                {
                    // Zero other-terminal quantity but an existing memory record, such as a fully
                    // traded or deleted one: the form still opens in update/delete mode.
                    IsEnableUpdateDelete = true;
                    IsEnableAdd = false;
                    IsMktVolEnabled = !selectedInstitutionInstruction.IsOTPositionAvailable;

                    #region For lock/unlock
                    int uid = 0;
                    uid = CommonFunctions.GetOTPositionUniqueID(selectedInstitutionInstruction.SplitInstructionID);
                    uid--; // '-1' is used because in frontend we are using 1,2.. in backend its 0,1...
                    if (selectedInstitutionInstruction.OTMktVolumel == MainWindowVM.BLANKVALUE && uid == 1)
                        IsMktVolEnabled = true;
                    #endregion For lock/unlock

                    txtQuantity = Convert.ToString(selectedInstitutionInstruction.OtherTerminalQuantity);
                    if (MainWindowVM.GetInstance.OtherTerminalInstructionMemory.ContainsKey(selectedInstitutionInstruction.SplitInstructionID))
                    {
                        SelectedOtherTerminalRecord = MainWindowVM.GetInstance.OtherTerminalInstructionMemory[selectedInstitutionInstruction.SplitInstructionID];
                    }
                }
                else
                {
                    // No record exists yet, so the form opens in add mode. The quantity defaults
                    // to the main instruction's pending quantity: with 750 pending, the box shows
                    // "750".
                    IsEnableUpdateDelete = false;
                    IsEnableAdd = true;
                    IsMktVolEnabled = true;

                    txtQuantity = Convert.ToString(selectedInstitutionInstruction.PendingQuantity);
                    txtTerminalName = string.Empty;
                    TxtBoxMktVolume = string.Empty;
                }
                // Set last, after any UpdateFields run above, so the ID, scrip and remark always
                // come from the instruction passed in, and any earlier message is cleared.
                txtInstructionId = Convert.ToString(selectedInstitutionInstruction.SplitInstructionID);
                txtScripId = selectedInstitutionInstruction.ScripID;
                txtRemark = selectedInstitutionInstruction.Scheme;
                TxtReply = string.Empty;
            }
        }



        #endregion
    }
}
