/*
 * Drives a WPF window that allocates a parent instruction's split instructions to one scheme at a
 * time and submits those allocations one request after another. Changing SelectedScheme rebuilds
 * the grid rows from MainWindowVM.SplitInstructionMemory and restores earlier entries from the
 * static objFullListDict, which is keyed "parentID_scheme_splitID". Submit runs a chain of
 * validators, copies the rows that have an assigned quantity into SubmitList, and sends the first
 * one through INSTAuthenticationProcessor. Each "Allocation" reply arrives through the
 * SplitReceived event at TakeActionOnResponseSplit. That handler adds the acknowledged quantity to
 * the split, parent and scheme totals, marks the row submitted, and sends the row at the static
 * orderId, so only one request is in flight at a time.
 * MemoryManager.DummySplitAllocationDictionary holds the request being sent and later
 * acknowledged, and ParentID and SchemeNameList must be filled before SelectedScheme is set.
 */
#region using

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.Processor.INST;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View.Institution;
using MessageBox = System.Windows.Forms.MessageBox;
using Application = System.Windows.Application;
using DataGrid = System.Windows.Controls.DataGrid;
using System.Windows.Forms;

#endregion
#region namespace

namespace CommonFrontEnd.ViewModel.Institution
{
    /// <summary>
    /// View model shared through the lazily created GetInstance. Its constructor is public, so any
    /// other instance built with new is a separate object that also subscribes to SplitReceived.
    /// </summary>
    internal class SplitAllocationVM : BaseViewModel
    {
        //views
        public static Splitallocation objSplitallocation = null;
        
        //dictionary for carrying full list after assigning quantity
        public static Dictionary<string,MainInstructionModel> objFullListDict;
        /// <summary>
        /// Index in SubmitList of the row whose reply is awaited. Submit resets it to 0 and each
        /// "Allocation" reply increments it; it is static, so every instance shares one position.
        /// </summary>
        public static int orderId = 0;
        /// <summary>
        /// Counts replies only while index is non-empty, and Submit resets it to 0. The final
        /// message reports SubmitList.Count, not this value.
        /// </summary>
        public int submitcount = 0;
        /// <summary>
        /// Only read, in TakeActionOnResponseSplit: a non-empty value makes replies increment
        /// submitcount, and an empty one clears ReplyMessage instead.
        /// </summary>
        public string index;
        /// <summary>
        /// Window title passed as the screen name to every validation error log entry.
        /// </summary>
        public static string Title = "Split Instruction Allocation";
        /// <summary>
        /// Backing field for GetInstance, created on first access.
        /// </summary>
        public static SplitAllocationVM _getinstance;
        /// <summary>
        /// These four strings are the detail lines handed to WriteIntoInstitueErrorLogFile; each
        /// validator overwrites them just before logging.
        /// </summary>
        private string propertyNameAndValueText1 = string.Empty;
        private string propertyNameAndValueText2 = string.Empty;
        private string propertyNameAndValueText3 = string.Empty;
        private string propertyNameAndValueText4 = string.Empty;
        /// <summary>
        /// Parent instruction ID logged with the current validation error, taken from the offending
        /// row or from ParentID.
        /// </summary>
        private int _parentInstructionIDSubmit = 0;
        //Relay Commands
        private RelayCommand _modifySplitInstructionCommand;
        /// <summary>
        /// Split ID argument of the error log calls; no code in this class assigns it after
        /// initialisation.
        /// </summary>
        private int _splitInstructionIDSubmit = 0;
        private RelayCommand _closeWindowOnEscCommand;
        /// <summary>
        /// Backing field for Enabledvisiblity, which is false while a submit batch is being sent.
        /// </summary>
        private bool _Enabledvisiblity;
        /// <summary>
        /// Grid row index captured whenever a split row becomes selected.
        /// </summary>
        public int dgIndex = 0;

        //properties
        public static SplitAllocationVM GetInstance
        {
            // Creates the instance on first read and returns the same object afterwards.
            get
            {
                if (_getinstance == null)
                {
                    _getinstance = new SplitAllocationVM();
                }
                return _getinstance;
            }
        }

        /// <summary>
        /// Command bound to the submit action; it runs Submit and, because no can-execute predicate
        /// is given, is always enabled.
        /// </summary>
        public RelayCommand ModifySplitInstructionCommand
        {
            get
            {
                return _modifySplitInstructionCommand ?? (_modifySplitInstructionCommand
                           = new RelayCommand(e => Submit()));
            }
        }

        /// <summary>
        /// Command that hides the window and hands focus back, built once and cached like the
        /// submit command.
        /// </summary>
        public RelayCommand CloseWindowOnEscCommand
        {
            get
            {
                return _closeWindowOnEscCommand ?? (_closeWindowOnEscCommand
                           = new RelayCommand(e => CloseWindowOnEsc()));
            }
        }
        /// <summary>
        /// Goes false when Submit starts and true again on a failed validation, an exception, an
        /// empty submit list or the final reply of the batch.
        /// </summary>
        public bool Enabledvisiblity
        {
            get { return _Enabledvisiblity; }
            set { _Enabledvisiblity = value; NotifyPropertyChanged("Enabledvisiblity"); }
        }
        /// <summary>
        /// Static collection of parent instruction models; its setter raises the static
        /// property-change notification instead of the instance one.
        /// </summary>
        public static ObservableCollection<global::CommonFrontEnd.Model.Institution.ParentInstructionModel> obj
        {
            get { return _obj; }
            set { _obj = value; NotifyStaticPropertyChanged("obj"); }
        }
        /// <summary>
        /// Absolute quantity of the current parent and scheme, read from
        /// AllocationVM.objAllocationDict. It is kept as a string and parsed with Convert.ToInt64
        /// when balances are computed, so a null value counts as 0.
        /// </summary>
        public string TotalSchemeQty
        {
            get { return _TotalSchemeQty; }
            set { _TotalSchemeQty = value; NotifyPropertyChanged("TotalSchemeQty"); }
        }
        /// <summary>
        /// Scheme quantity minus the sum of the assigned quantities typed into the current rows,
        /// recomputed by CalculateBalanceQuantity.
        /// </summary>
        public string TotalBalanceQty
        {
            get { return _TotalBalanceQty; }
            set { _TotalBalanceQty = value; NotifyPropertyChanged("TotalBalanceQty"); }
        }

        /// <summary>
        /// Plain bindable string with change notification; none of the logic here reads it.
        /// </summary>
        public string Quantity
        {
            get { return _Quantity; }
            set { _Quantity = value; NotifyPropertyChanged("Quantity"); }
        }

        /// <summary>
        /// Parent instruction ID as a string. The SelectedScheme setter passes it through
        /// Convert.ToInt32, and every dictionary key here starts with it, so it must be set before
        /// a scheme is chosen.
        /// </summary>
        public string ParentID
        {
            get { return _ParentID; }
            set { _ParentID = value; NotifyPropertyChanged("ParentID"); }
        }

        /// <summary>
        /// A non-null value rebuilds the rows for ParentID and this scheme, copies back saved
        /// values from objFullListDict, refreshes the scheme and balance totals, then fills the
        /// cumulative column. The order matters: restored values need the rebuilt rows, and the
        /// balance needs the restored values. A null value keeps the old rows.
        /// </summary>
        public string SelectedScheme
        {
            get { return _SelectedScheme; }
            set
            {
                _SelectedScheme = value;
                if (value != null)
                {
                    LoadSplitInstructionListForSelectedParentInstruction(Convert.ToInt32(ParentID));
                    UpdateAssignedValue();
                    PopulateDataonschemechange();
                    UpdateCumalativeAssignedQty();
                }
                NotifyPropertyChanged("SelectedScheme");
            }
        }

        /// <summary>
        /// Split mode and traded mode exclude each other: setting one to true sets the other to
        /// false. Setting either to false leaves the other alone, so both can end up false, and
        /// then ValidateAssignQuantity checks nothing.
        /// </summary>
        public bool SplitQuantity
        {
            get { return _SplitQuantity; }
            set
            {
                _SplitQuantity = value;
                if (value)
                {
                    TradedQuantity = false;
                }
                NotifyPropertyChanged("SplitQuantity");
            }
        }

        /// <summary>
        /// Setting this to true clears SplitQuantity, whose setter receives true and clears this
        /// one back only if it is true. No endless loop occurs because a false value never triggers
        /// the other setter.
        /// </summary>
        public bool TradedQuantity
        {
            get { return _TradedQuantity; }
            set
            {
                _TradedQuantity = value;
                if (value)
                {
                    SplitQuantity = false;
                }
                NotifyPropertyChanged("TradedQuantity");
            }
        }

        /// <summary>
        /// Scheme names of the parent. The summing validators build one "parent_scheme_split" key
        /// per entry to total a split's allocations across schemes.
        /// </summary>
        public ObservableCollection<string> SchemeNameList
        {
            get { return _SchemeNameList; }
            set { _SchemeNameList = value; NotifyPropertyChanged("SchemeNameList"); }
        }

        /// <summary>
        /// Split IDs of the current parent in ascending order, cleared and refilled by
        /// SplitIDcheck.
        /// </summary>
        public ObservableCollection<string> SplitIDList
        {
            get { return _SplitIDList; }
            set { _SplitIDList = value; NotifyPropertyChanged("SplitIDList"); }
        }

        /// <summary>
        /// Grid rows for the current parent and scheme, holding one row per visible split
        /// instruction.
        /// </summary>
        public ObservableCollection<MainInstructionModel> SplitInstructionList
        {
            get { return _splitInstructionList; }
            set
            {
                _splitInstructionList = value;
                NotifyPropertyChanged("SplitInstructionList");
            }
        }

        /// <summary>
        /// Rows from SplitInstructionList with a non-empty Assignedqty, in grid order. Reply
        /// handling reads it by orderId, so it must not change while a batch is in flight.
        /// </summary>
        public ObservableCollection<MainInstructionModel> SubmitList
        {
            get { return _SubmitList; }
            set { _SubmitList = value; NotifyPropertyChanged("SubmitList"); }
        }

        /// <summary>
        /// The window must be open here: when no Splitallocation window is found, reading its
        /// DataGridSInstruction dereferences null.
        /// </summary>
        public MainInstructionModel SelectedSplitInstruction
        {
            get { return _selectedSplitInstruction; }
            set
            {
                _selectedSplitInstruction = value;
                if (SelectedSplitInstruction != null)
                {
                    if (objSplitallocation == null)
                        objSplitallocation = Application.Current.Windows.OfType<Splitallocation>().FirstOrDefault();
                    dgIndex = objSplitallocation.DataGridSInstruction.SelectedIndex;
                }
                NotifyPropertyChanged("SelectedSplitInstruction");
            }
        }

        /// <summary>
        /// Status or error text shown to the user; validators set it before returning false.
        /// </summary>
        public string ReplyMessage
        {
            get { return _replyMessage; }
            set
            {
                _replyMessage = value;
                NotifyPropertyChanged("ReplyMessage");
            }
        }

        //Constructor
        public SplitAllocationVM()
        {
            // Looks up the window before the lists are created, because the key-event wiring below
            // needs its grid and buttons.
            objSplitallocation = Application.Current.Windows.OfType<Splitallocation>().FirstOrDefault();
            // Created only when absent, so entries typed for other schemes survive later instances
            // of the view model.
            if (objFullListDict == null)
                objFullListDict = new Dictionary<string, MainInstructionModel>();
            SchemeNameList = new ObservableCollection<string>();
            SplitIDList = new ObservableCollection<string>();
            Enabledvisiblity = true;
            // Subscribes to the static reply event; nothing in this class removes the handler, so
            // each constructed instance receives every reply.
            INSTAuthenticationProcessor.SplitReceived += TakeActionOnResponseSplit;
            SplitInstructionList = new ObservableCollection<MainInstructionModel>();
            SubmitList = new ObservableCollection<MainInstructionModel>();
            // Keyboard handling between the grid, the Traded control and the submit button is
            // wired only when the window already exists.
            if (objSplitallocation != null)
            {
                CommonFrontEnd.Common.CommonFunctions.SubscribeDatagridKeyEvents(objSplitallocation.DataGridSInstruction
                             , objSplitallocation.Traded
                             , objSplitallocation.splitAllocationSubmit
                             , null
                             , null
                             , null);
            }

            // A new view model starts in split-quantity mode with no message.
            SplitQuantity = true;
            TradedQuantity = false;
            ReplyMessage = string.Empty;
        }

        //function to handle the reply of a split allocation request and send the next one
        private void TakeActionOnResponseSplit(object Order, string status)
        {
            // Only replies with status "Allocation" are handled; any other status leaves all state
            // unchanged.
            if (status == "Allocation")
            {
                if (!String.IsNullOrEmpty(index))
                    submitcount++;
                else
                    ReplyMessage = string.Empty;

                // Passes the request just acknowledged, still held in
                // DummySplitAllocationDictionary, to the messaging window before the next request
                // replaces it.
                CommonMessagingWindowVM.CMWSplitAllocation(MemoryManager.DummySplitAllocationDictionary, "Res", "4051");

                // Guards the index so a reply after the batch has ended does not index past
                // SubmitList.
                if (SubmitList.Count > orderId)
                {
                    // submittedKey names the saved entry for the acknowledged row; splitID finds
                    // its split instruction in memory.
                    int splitID = Convert.ToInt32(SubmitList[orderId].SplitIDcol);
                    string submittedKey = SubmitList[orderId].ParentInstructionID.ToString() + "_" + SubmitList[orderId].SchemeName + "_" + SubmitList[orderId].SplitIDcol;
                    // Totals are updated only when the split is present in SplitInstructionMemory;
                    // the submitted flags below are set either way.
                    if (MainWindowVM.GetInstance.SplitInstructionMemory != null && MainWindowVM.GetInstance.SplitInstructionMemory.ContainsKey(splitID))
                    {
                        MainInstructionModel splitModel = MainWindowVM.GetInstance.SplitInstructionMemory[splitID];
                        // AllocationVM.objAllocationDict is keyed "parent_scheme" without the
                        // split ID, so this key reaches the scheme-wide totals.
                        string schemeKey = MemoryManager.DummySplitAllocationDictionary.ParentInstructionID.ToString() + "_" + MemoryManager.DummySplitAllocationDictionary.SchemeName;
                        // For an add ("A") the full assigned quantity is added to the split,
                        // parent and scheme totals. For example, "100" raises all three by 100.
                        if (MemoryManager.DummySplitAllocationDictionary.AUDFlag == "A")
                        {
                            if (!String.IsNullOrEmpty(SubmitList[orderId].Assignedqty))
                                splitModel.TotalSplitAssignedQty += Convert.ToInt64(SubmitList[orderId].Assignedqty);
                            if (MainWindowVM.GetInstance.ParentInstructionMemory != null && MainWindowVM.GetInstance.ParentInstructionMemory.ContainsKey(splitModel.ParentInstructionID))
                                MainWindowVM.GetInstance.ParentInstructionMemory[splitModel.ParentInstructionID].ParentTotalAssignedQuantity += Convert.ToInt64(SubmitList[orderId].Assignedqty);
                            if (AllocationVM.objAllocationDict != null && AllocationVM.objAllocationDict.ContainsKey(schemeKey))
                                AllocationVM.objAllocationDict[schemeKey].SchemewiseSplitAssignedQuantity += Convert.ToInt64(SubmitList[orderId].Assignedqty);
                        }
                        else if (MemoryManager.DummySplitAllocationDictionary.AUDFlag == "U")
                        {
                            long incrementalQty = MemoryManager.DummySplitAllocationDictionary.SplitIncreamentalQuantity;
                            splitModel.TotalSplitAssignedQty += incrementalQty;
                            if (MainWindowVM.GetInstance.ParentInstructionMemory != null && MainWindowVM.GetInstance.ParentInstructionMemory.ContainsKey(splitModel.ParentInstructionID))
                                MainWindowVM.GetInstance.ParentInstructionMemory[splitModel.ParentInstructionID].ParentTotalAssignedQuantity += incrementalQty;
                            if (AllocationVM.objAllocationDict != null && AllocationVM.objAllocationDict.ContainsKey(schemeKey))
                                AllocationVM.objAllocationDict[schemeKey].SchemewiseSplitAssignedQuantity += incrementalQty;
                        }
                    }

                    // The indexer requires an entry under submittedKey in objFullListDict; it
                    // throws KeyNotFoundException when none exists.
                    SubmitList[orderId].IsSubmitted = "Y";
                    objFullListDict[submittedKey].IsSubmitted = "Y";
                    // Flagging the row "U" makes any later submit of it send an update that
                    // carries a delta instead of a fresh add.
                    objFullListDict[submittedKey].AUDFlag = "U";
                    // Matches by split ID alone, which is enough because all rows in the grid
                    // belong to one scheme.
                    for (int i = 0; i < SplitInstructionList.Count; i++)
                    {
                        if (SubmitList[orderId].SplitIDcol == SplitInstructionList[i].SplitIDcol)
                        {
                            SplitInstructionList[i].IsSubmitted = "Y";
                            SplitInstructionList[i].AUDFlag = "U";
                        }
                    }
                }

                // Advances past the acknowledged row whether or not it was found, so the next
                // reply belongs to the next request.
                orderId++;
                if (orderId < SubmitList.Count)
                {
                    // Each request gets a new model, so the previous request object is no longer
                    // touched.
                    MemoryManager.DummySplitAllocationDictionary = new MainInstructionModel();
                    string key = SubmitList[orderId].ParentInstructionID.ToString() + "_" + SubmitList[orderId].SchemeName + "_" + SubmitList[orderId].SplitIDcol;

                    MemoryManager.DummySplitAllocationDictionary.ParentInstructionID = SubmitList[orderId].ParentInstructionID;
                    MemoryManager.DummySplitAllocationDictionary.Splitquantitycol = SubmitList[orderId].Splitquantitycol;
                    MemoryManager.DummySplitAllocationDictionary.SchemeName = SubmitList[orderId].SchemeName;
                    MemoryManager.DummySplitAllocationDictionary.TradedQuantitycol = SubmitList[orderId].TradedQuantitycol;
                    MemoryManager.DummySplitAllocationDictionary.Status = SubmitList[orderId].Status;
                    MemoryManager.DummySplitAllocationDictionary.Assignedqty = SubmitList[orderId].Assignedqty;
                    MemoryManager.DummySplitAllocationDictionary.AUDFlag = SubmitList[orderId].AUDFlag;
                    // For an update, the delta is the new value minus the saved one. New "150"
                    // over saved "100" gives 50, a blank value over saved "100" gives -100, and
                    // with nothing saved the whole new value is sent.
                    if (MemoryManager.DummySplitAllocationDictionary.AUDFlag == "U")
                    {
                        if (!String.IsNullOrEmpty(SubmitList[orderId].Assignedqty))
                        {
                            if (objFullListDict.ContainsKey(key) && !String.IsNullOrEmpty(objFullListDict[key].Assignedqty))
                                MemoryManager.DummySplitAllocationDictionary.SplitIncreamentalQuantity = (Convert.ToInt64(SubmitList[orderId].Assignedqty) - Convert.ToInt64(objFullListDict[key].Assignedqty));
                            else
                                MemoryManager.DummySplitAllocationDictionary.SplitIncreamentalQuantity = Convert.ToInt64(SubmitList[orderId].Assignedqty);
                        }
                        else
                        {
                            if (objFullListDict.ContainsKey(key) && !String.IsNullOrEmpty(objFullListDict[key].Assignedqty))
                                MemoryManager.DummySplitAllocationDictionary.SplitIncreamentalQuantity = (0 - Convert.ToInt64(objFullListDict[key].Assignedqty));
                            else
                                MemoryManager.DummySplitAllocationDictionary.SplitIncreamentalQuantity = 0;
                        }
                    }

                    MemoryManager.DummySplitAllocationDictionary.IsSubmitted = SubmitList[orderId].IsSubmitted;
                    MemoryManager.DummySplitAllocationDictionary.SplitIDcol = SubmitList[orderId].SplitIDcol;
                    MemoryManager.DummySplitAllocationDictionary.Tradername = SubmitList[orderId].Tradername;
                    MemoryManager.DummySplitAllocationDictionary.MemberName = SubmitList[orderId].MemberName;
                    // Sends the next row with mode "S"; its reply comes back through SplitReceived
                    // into this method, which continues the chain.
                    INSTAuthenticationProcessor.ProcessInstitueParentAllocationRequest(null, null, MemoryManager.DummySplitAllocationDictionary, "S");
                }
                else
                {
                    // Reached once every row has been acknowledged. It refreshes the cumulative
                    // column from the updated split totals and re-enables submitting.
                    ReplyMessage = "Split Instruction Allocation Submitted. Submit Count: " + SubmitList.Count.ToString();
                    UpdateCumalativeAssignedQty();
                    Enabledvisiblity = true;
                }
            }
        }

        //Function to validate for less value for partial split instruction
        public bool PartialDeleteValidate()
        {
            // For each row, sums the split's allocation over all schemes. Other schemes use the
            // value saved in objFullListDict, and the row's own scheme uses the value currently
            // typed in the grid, whether or not it was saved.
            for (int i = 0; i < SplitInstructionList.Count(); i++)
            {
                long parentinstuctionassignedqty = 0;
                for (int j = 0; j < SchemeNameList.Count(); j++)
                {
                    string key = ParentID + "_" + SchemeNameList[j] + "_" + SplitInstructionList[i].SplitIDcol;
                    if (objFullListDict.ContainsKey(key))
                    {
                        if (SplitInstructionList[i].SchemeName != objFullListDict[key].SchemeName)
                        {
                            if (!String.IsNullOrEmpty(objFullListDict[key].Assignedqty))
                            {
                                // A saved entry for another scheme counts with its stored
                                // quantity, while a blank one counts as zero.
                                parentinstuctionassignedqty = parentinstuctionassignedqty + Convert.ToInt64(objFullListDict[key].Assignedqty);
                            }
                        }
                        else
                        {
                            if (!String.IsNullOrEmpty(SplitInstructionList[i].Assignedqty))
                            {
                                parentinstuctionassignedqty = parentinstuctionassignedqty + Convert.ToInt64(SplitInstructionList[i].Assignedqty);
                            }
                        }
                    }
                    else
                    {
                        // Without a saved entry, only the column matching the row's own scheme
                        // counts, using the typed value.
                        if (!String.IsNullOrEmpty(SplitInstructionList[i].Assignedqty) && (SplitInstructionList[i].SchemeName == SchemeNameList[j]))
                        {
                            parentinstuctionassignedqty = parentinstuctionassignedqty + Convert.ToInt64(SplitInstructionList[i].Assignedqty);
                        }
                    }
                }

                // Reads SplitInstructionMemory without a ContainsKey check, so every row's split
                // ID must still be present in memory.
                int splitid = Convert.ToInt32(SplitInstructionList[i].SplitIDcol);
                // Applies only to splits flagged "D" and described "Fully Executed". Their
                // allocations may not exceed SplitQuantity minus SplitDeletedQuantity: with 500
                // split, 200 deleted, 150 saved for scheme A and 200 typed for scheme B, 350 > 300
                // fails.
                if (MainWindowVM.GetInstance.SplitInstructionMemory[splitid].AUDFlag == "D" && MainWindowVM.GetInstance.SplitInstructionMemory[splitid].NewInstructionStatusDescription == "Fully Executed")
                {
                    if (parentinstuctionassignedqty > Convert.ToInt64(MainWindowVM.GetInstance.SplitInstructionMemory[Convert.ToInt32(SplitInstructionList[i].SplitIDcol)].SplitQuantity)
                                - MainWindowVM.GetInstance.SplitInstructionMemory[Convert.ToInt32(SplitInstructionList[i].SplitIDcol)].SplitDeletedQuantity)
                    {
                        ReplyMessage = "Assigned Quantity is more than Traded Quantity for Fully executed Split ID " + SplitInstructionList[i].SplitIDcol;
                        propertyNameAndValueText1 = "Split Instruction ID: " + SplitInstructionList[i].SplitIDcol;
                        propertyNameAndValueText2 = "Scheme Name: " + SplitInstructionList[i].SchemeName;
                        propertyNameAndValueText3 = "Split Quantity: " + SplitInstructionList[i].Splitquantitycol;
                        propertyNameAndValueText4 = "Assigned Quantity: " + SplitInstructionList[i].Assignedqty;
                        _parentInstructionIDSubmit = SplitInstructionList[i].ParentInstructionID;
                        CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2
                                                                           , propertyNameAndValueText3, propertyNameAndValueText4, ReplyMessage, _parentInstructionIDSubmit, _splitInstructionIDSubmit);
                        return false;
                    }
                }
            }
            return true;
        }

        //Function to validate for more value for Assigned Qty
        public bool ValidateAssignQuantity()
        {
            // Uses the same cross-scheme sum as PartialDeleteValidate. In split mode the sum is
            // compared with the row's split quantity, in traded mode with its traded quantity, and
            // the first row over its limit stops the check.
            if (SplitQuantity)
            {
                for (int i = 0; i < SplitInstructionList.Count(); i++)
                {
                    long parentinstuctionassignedqty = 0;
                    for (int j = 0; j < SchemeNameList.Count(); j++)
                    {
                        string key = ParentID + "_" + SchemeNameList[j] + "_" + SplitInstructionList[i].SplitIDcol;
                        if (objFullListDict.ContainsKey(key))
                        {
                            if (SplitInstructionList[i].SchemeName != objFullListDict[key].SchemeName)
                            {
                                if (!String.IsNullOrEmpty(objFullListDict[key].Assignedqty))
                                {
                                    parentinstuctionassignedqty = parentinstuctionassignedqty + Convert.ToInt64(objFullListDict[key].Assignedqty);
                                }
                            }
                            else
                            {
                                if (!String.IsNullOrEmpty(SplitInstructionList[i].Assignedqty))
                                {
                                    parentinstuctionassignedqty = parentinstuctionassignedqty + Convert.ToInt64(SplitInstructionList[i].Assignedqty);
                                }
                            }
                        }
                        else
                        {
                            if (!String.IsNullOrEmpty(SplitInstructionList[i].Assignedqty) && (SplitInstructionList[i].SchemeName == SchemeNameList[j]))
                            {
                                parentinstuctionassignedqty = parentinstuctionassignedqty + Convert.ToInt64(SplitInstructionList[i].Assignedqty);
                            }
                        }
                    }
                    // Example: split quantity 400 with 250 saved for one scheme and 200 typed for
                    // this one gives 450 > 400, so validation fails for that split ID.
                    if (parentinstuctionassignedqty > Convert.ToInt64(SplitInstructionList[i].Splitquantitycol))
                    {
                        ReplyMessage = "Assigned Quantity is more than Split Quantity for Split ID " + SplitInstructionList[i].SplitIDcol;
                        propertyNameAndValueText1 = "Split Instruction ID: " + SplitInstructionList[i].SplitIDcol;
                        propertyNameAndValueText2 = "Scheme Name: " + SplitInstructionList[i].SchemeName;
                        propertyNameAndValueText3 = "Split Quantity: " + SplitInstructionList[i].Splitquantitycol;
                        propertyNameAndValueText4 = "Assigned Quantity: " + SplitInstructionList[i].Assignedqty;
                        _parentInstructionIDSubmit = SplitInstructionList[i].ParentInstructionID;
                        CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2
                                                                           , propertyNameAndValueText3, propertyNameAndValueText4, ReplyMessage, _parentInstructionIDSubmit, _splitInstructionIDSubmit);
                        return false;
                    }
                }
            }
            else if (TradedQuantity)
            {
                for (int i = 0; i < SplitInstructionList.Count(); i++)
                {
                    long parentinstuctionassignedqty = 0;
                    for (int j = 0; j < SchemeNameList.Count(); j++)
                    {
                        string key = ParentID + "_" + SchemeNameList[j] + "_" + SplitInstructionList[i].SplitIDcol;
                        if (objFullListDict.ContainsKey(key))
                        {
                            if (SplitInstructionList[i].SchemeName != objFullListDict[key].SchemeName)
                            {
                                if (!String.IsNullOrEmpty(objFullListDict[key].Assignedqty))
                                {
                                    parentinstuctionassignedqty = parentinstuctionassignedqty + Convert.ToInt64(objFullListDict[key].Assignedqty);
                                }
                            }
                            else
                            {
                                if (!String.IsNullOrEmpty(SplitInstructionList[i].Assignedqty))
                                {
                                    parentinstuctionassignedqty = parentinstuctionassignedqty + Convert.ToInt64(SplitInstructionList[i].Assignedqty);
                                }
                            }
                        }
                        else
                        {
                            if (!String.IsNullOrEmpty(SplitInstructionList[i].Assignedqty) && (SplitInstructionList[i].SchemeName == SchemeNameList[j]))
                            {
                                parentinstuctionassignedqty = parentinstuctionassignedqty + Convert.ToInt64(SplitInstructionList[i].Assignedqty);
                            }
                        }
                    }
                    // In traded mode, only the quantity traded on the split may be allocated. For
                    // example, traded 300 against a total of 350 fails.
                    if (parentinstuctionassignedqty > Convert.ToInt64(SplitInstructionList[i].TradedQuantitycol))
                    {
                        ReplyMessage = "Assigned quantity is more than split traded quantity for split ID " + SplitInstructionList[i].SplitIDcol;
                        propertyNameAndValueText1 = "Split Instruction ID: " + SplitInstructionList[i].SplitIDcol;
                        propertyNameAndValueText2 = "Scheme Name: " + SplitInstructionList[i].SchemeName;
                        propertyNameAndValueText3 = "Traded Quantity: " + SplitInstructionList[i].TradedQuantitycol;
                        propertyNameAndValueText4 = "Assigned Quantity: " + SplitInstructionList[i].Assignedqty;
                        _parentInstructionIDSubmit = SplitInstructionList[i].ParentInstructionID;
                        CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2
                                                                           , propertyNameAndValueText3, propertyNameAndValueText4, ReplyMessage, _parentInstructionIDSubmit, _splitInstructionIDSubmit);
                        return false;
                    }
                }
            }
            return true;
        }

        //function to validate if each and every Assigned quantity is zero or not
        public bool ValidateZero()
        {
            // Returns true unconditionally, so it never stops the validation chain in Submit.
            return true;
        }

        //function to calculate Balance Quantity
        public void CalculateBalanceQuantity()
        {
            // Starts from the scheme quantity and subtracts the sum of non-blank Assignedqty
            // values in the current rows. For example, scheme 1000 with rows "200", "" and "300"
            // gives balance 500. Non-numeric text throws FormatException from Convert.
            String tempbalenceQty = TotalSchemeQty;
            string tempAssignedQty = String.Empty;
            for (int i = 0; i < SplitInstructionList.Count(); i++)
            {
                // The running sum is kept as a string that stays empty until the first non-blank
                // row, so with no entries at all the balance is left equal to TotalSchemeQty.
                if (!String.IsNullOrEmpty(SplitInstructionList[i].Assignedqty) && !String.IsNullOrEmpty(tempAssignedQty))
                    tempAssignedQty = (Convert.ToInt64(tempAssignedQty) + Convert.ToInt64(SplitInstructionList[i].Assignedqty)).ToString();
                else if (String.IsNullOrEmpty(tempAssignedQty) && !String.IsNullOrEmpty(SplitInstructionList[i].Assignedqty))
                    tempAssignedQty = Convert.ToInt64(SplitInstructionList[i].Assignedqty).ToString();
            }

            if (!String.IsNullOrEmpty(tempAssignedQty))
                tempbalenceQty = (Convert.ToInt64(tempbalenceQty) - Convert.ToInt64(tempAssignedQty)).ToString();
            TotalBalanceQty = tempbalenceQty;
        }

        //function to check that total assigned qty does not exceed FIFO Balance Quantity
        public bool CheckBalanceQty()
        {
            //validate FIFO for sum of all schemename
            String tempbalenceQty = TotalSchemeQty;
            // Repeats the CalculateBalanceQuantity sum without storing the result, and fails when
            // the typed quantities exceed the scheme quantity. For example, 1000 against 1200
            // assigned gives -200.
            string tempAssignedQty = String.Empty;
            for (int i = 0; i < SplitInstructionList.Count(); i++)
            {
                if (!String.IsNullOrEmpty(SplitInstructionList[i].Assignedqty) && !String.IsNullOrEmpty(tempAssignedQty))
                    tempAssignedQty = (Convert.ToInt64(tempAssignedQty) + Convert.ToInt64(SplitInstructionList[i].Assignedqty)).ToString();
                else if (String.IsNullOrEmpty(tempAssignedQty) && !String.IsNullOrEmpty(SplitInstructionList[i].Assignedqty))
                    tempAssignedQty = Convert.ToInt64(SplitInstructionList[i].Assignedqty).ToString();
            }

            if (!String.IsNullOrEmpty(tempAssignedQty))
                tempbalenceQty = (Convert.ToInt64(tempbalenceQty) - Convert.ToInt64(tempAssignedQty)).ToString();
            if (Convert.ToInt64(tempbalenceQty) < 0)
            {
                // The user message is set only when a row is selected. Without a selection the
                // previous ReplyMessage is logged, and false is still returned.
                if (SelectedSplitInstruction != null)
                    ReplyMessage = "Sum of All Assigned Quantity for Split IDs is more than Balance Quantity";
                propertyNameAndValueText1 = "Total Scheme Quantity" + TotalSchemeQty;
                propertyNameAndValueText2 = "Scheme Name: " + SelectedScheme;
                propertyNameAndValueText3 = String.Empty;
                propertyNameAndValueText4 = String.Empty;
                _parentInstructionIDSubmit = Convert.ToInt32(ParentID);
                CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2
                                                                           , propertyNameAndValueText3, propertyNameAndValueText4, ReplyMessage, _parentInstructionIDSubmit, _splitInstructionIDSubmit);
                return false;
            }
            return true;
        }

        //function to Populate full block of data while launching window
        public void PopulateData()
        {
            // Used when the window is launched: resets the mode to split quantity and clears the
            // message. AllocationVM.objAllocationDict must be non-null, because ContainsKey is
            // called on it directly.
            SplitQuantity = true;
            TradedQuantity = false;
            ReplyMessage = String.Empty;
            // When no entry exists for "parent_scheme", both totals keep their previous values
            // before the balance is recomputed.
            if (AllocationVM.objAllocationDict.ContainsKey(ParentID + "_" + SelectedScheme))
            {
                TotalSchemeQty = AllocationVM.objAllocationDict[ParentID + "_" + SelectedScheme].AbsoluteQuantity;
                TotalBalanceQty = AllocationVM.objAllocationDict[ParentID + "_" + SelectedScheme].AbsoluteQuantity;
            }
            CalculateBalanceQuantity();
        }

        //function to Populate full block of data with selectionchanged
        public void PopulateDataonschemechange()
        {
            // Same refresh as PopulateData but keeps the chosen split or traded mode; the
            // SelectedScheme setter calls it.
            ReplyMessage = String.Empty;
            if (AllocationVM.objAllocationDict.ContainsKey(ParentID + "_" + SelectedScheme))
            {
                TotalSchemeQty = AllocationVM.objAllocationDict[ParentID + "_" + SelectedScheme].AbsoluteQuantity;
                TotalBalanceQty = AllocationVM.objAllocationDict[ParentID + "_" + SelectedScheme].AbsoluteQuantity;
            }
            CalculateBalanceQuantity();
        }

        /// <summary>
        /// Refills GetInstance.SplitIDList with the IDs of every split in memory whose parent
        /// matches, ordered by SplitInstructionID, and returns how many there are. It always writes
        /// to the singleton's list, whichever instance calls it.
        /// </summary>
        public int SplitIDcheck(int ParentINSTID)
        {
            var count = 0;
            GetInstance.SplitIDList.Clear();
            MainInstructionModel splitinstructionmodel;
            if (MainWindowVM.GetInstance != null && MainWindowVM.GetInstance.SplitInstructionMemory != null)
            {
                // Iterates over an ordered snapshot taken with ToList, then reads each model back
                // by key.
                foreach (var object1 in MainWindowVM.GetInstance.SplitInstructionMemory.OrderBy(x => x.Value.SplitInstructionID).ToList())
                {
                    splitinstructionmodel = null;
                    MainWindowVM.GetInstance.SplitInstructionMemory.TryGetValue(object1.Key, out splitinstructionmodel);

                    if (splitinstructionmodel.ParentInstructionID == ParentINSTID)
                    {
                        count = count + 1;
                        GetInstance.SplitIDList.Add(splitinstructionmodel.SplitInstructionID.ToString());
                    }
                }
            }

            return count;
        }

        //function to validate after Rejection of split id
        public bool RejectSplitValidate()
        {
            for (int i = 0; i < SplitInstructionList.Count; i++)
            {
                if (MainWindowVM.GetInstance.SplitInstructionMemory != null && MainWindowVM.GetInstance.SplitInstructionMemory.ContainsKey(Convert.ToInt32(SplitInstructionList[i].SplitIDcol)))
                {
                    if (MainWindowVM.GetInstance.SplitInstructionMemory[Convert.ToInt32(SplitInstructionList[i].SplitIDcol)].AUDFlag == "A" && MainWindowVM.GetInstance.SplitInstructionMemory[Convert.ToInt32(SplitInstructionList[i].SplitIDcol)].InstructionStatusDescription == "Rejected")
                    {
                        if (String.IsNullOrEmpty(SplitInstructionList[i].Assignedqty))
                        {
                            return true;
                        }
                        else if (Convert.ToInt64(SplitInstructionList[i].Assignedqty) == 0)
                            return true;
                        else
                        {
                            ReplyMessage = "Split Instruction Id " + SplitInstructionList[i].SplitIDcol + " is Rejected, Cannot Assign quantity.";
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        //function to validate after Deletion of split id
        public bool DeletesplitValidate()
        {
            for (int i = 0; i < SplitInstructionList.Count; i++)
            {
                if (MainWindowVM.GetInstance.SplitInstructionMemory != null && MainWindowVM.GetInstance.SplitInstructionMemory.ContainsKey(Convert.ToInt32(SplitInstructionList[i].SplitIDcol)))
                {
                    if (MainWindowVM.GetInstance.SplitInstructionMemory[Convert.ToInt32(SplitInstructionList[i].SplitIDcol)].AUDFlag == "D"
                        && MainWindowVM.GetInstance.SplitInstructionMemory[Convert.ToInt32(SplitInstructionList[i].SplitIDcol)].InstructionStatusDescription == "Accepted"
                        && (Convert.ToInt64(MainWindowVM.GetInstance.SplitInstructionMemory[Convert.ToInt32(SplitInstructionList[i].SplitIDcol)].SplitQuantity) == MainWindowVM.GetInstance.SplitInstructionMemory[Convert.ToInt32(SplitInstructionList[i].SplitIDcol)].SplitDeletedQuantity))
                    {
                        if (String.IsNullOrEmpty(SplitInstructionList[i].Assignedqty))
                        {
                            return true;
                        }
                        else if (Convert.ToInt64(SplitInstructionList[i].Assignedqty) == 0)
                            return true;
                        else
                        {
                            ReplyMessage = "Split Instruction Id " + SplitInstructionList[i].SplitIDcol + " is deleted, Cannot Assign quantity.";
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        //Function to find all blank values in AssignedQty manage for rejected split
        public bool FindAssignedQty(string key)
        {
            if (objFullListDict.ContainsKey(key))
            {
                if (!String.IsNullOrEmpty(objFullListDict[key].Assignedqty))
                {
                    return true;
                }
            }
            return false;
        }

        //Function to find all blank values in AssignedQty manage for rejected split for a scheme only for submit
        public bool FindAssignedQtyonsubmit(MainInstructionModel obj)
        {
            // True for a non-blank, non-zero quantity, so "0" counts as nothing assigned. It
            // parses with Convert.ToInt32, so values outside the int range throw
            // OverflowException.
            if (!String.IsNullOrEmpty(obj.Assignedqty))
            {
                if (Convert.ToInt32(obj.Assignedqty) == 0)
                    return false;
                else
                    return true;
            }
            return false;
        }

        //Function to Load list of SplitInstructionIDwise for Selected ParentInstruction ID
        public void LoadSplitInstructionListForSelectedParentInstruction(int ParentINSTID)
        {
            // Clears the rows, refills SplitIDList for the parent through SplitIDcheck, then reads
            // IDs from this instance's SplitIDList while looping to the singleton's count. The two
            // lists are the same only when this runs on GetInstance.
            SplitInstructionList.Clear();
            int count = SplitIDcheck(Convert.ToInt32(ParentINSTID));
            if (count > 0)
            {
                for (int i = 0; i < GetInstance.SplitIDList.Count; i++)
                {
                    int ID = Convert.ToInt32(SplitIDList[i]);
                    string key = ParentID + "_" + SelectedScheme + "_" + SplitIDList[i];
                    if (MainWindowVM.GetInstance.SplitInstructionMemory.ContainsKey(ID))
                    {
                        if (MainWindowVM.GetInstance.SplitInstructionMemory[ID].ParentInstructionID == ParentINSTID)
                        {
                            // Hides a fully deleted split, and an added split that was rejected,
                            // unless a non-blank quantity is already saved for it under this
                            // scheme.
                            if ((Convert.ToInt64(MainWindowVM.GetInstance.SplitInstructionMemory[ID].SplitQuantity) == MainWindowVM.GetInstance.SplitInstructionMemory[ID].SplitDeletedQuantity) && !FindAssignedQty(key))
                                { }
                            else if (MainWindowVM.GetInstance.SplitInstructionMemory[ID].AUDFlag == "A" && MainWindowVM.GetInstance.SplitInstructionMemory[ID].InstructionStatusDescription == "Rejected" && !FindAssignedQty(key))
                                { }
                            else
                            {
                                // Each row starts blank, flagged "A" and unsubmitted.
                                // UpdateAssignedValue then overwrites the quantity, flag and
                                // submitted state from any saved entry.
                                MainInstructionModel obj = new MainInstructionModel();
                                obj.ParentInstructionID = ParentINSTID;
                                obj.Splitquantitycol = MainWindowVM.GetInstance.SplitInstructionMemory[ID].SplitQuantity;
                                obj.SchemeName = SelectedScheme;
                                obj.TradedQuantitycol = MainWindowVM.GetInstance.SplitInstructionMemory[ID].SplitTradedQuantity.ToString();
                                obj.Status = MainWindowVM.GetInstance.SplitInstructionMemory[ID].NewInstructionStatusDescription;
                                obj.Assignedqty = string.Empty;
                                obj.AUDFlag = "A";
                                obj.IsSubmitted = "N";

                                obj.SplitInstructionID = MainWindowVM.GetInstance.SplitInstructionMemory[ID].SplitInstructionID;
                                obj.SplitIDcol = MainWindowVM.GetInstance.SplitInstructionMemory[ID].SplitInstructionID.ToString();
                                obj.Tradername = MainWindowVM.GetInstance.SplitInstructionMemory[ID].TraderName;
                                obj.MemberName = MainWindowVM.GetInstance.SplitInstructionMemory[ID].MemberName;
                                SplitInstructionList.Add(obj);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Scrolls the row at SelIndex into view, selects it as a full row and moves keyboard focus
        /// into it. The guard skips empty grids and indexes past the end, but it does not exclude a
        /// negative SelIndex.
        /// </summary>
        public static void ItemSetFocus(DataGrid Dg, int SelIndex)
        {
            if (Dg.Items.Count >= 1 && SelIndex < Dg.Items.Count)
            {
                Dg.ScrollIntoView(Dg.Items.GetItemAt(SelIndex));
                Dg.SelectionMode = DataGridSelectionMode.Extended;
                Dg.SelectionUnit = DataGridSelectionUnit.FullRow;
                Dg.SelectedIndex = SelIndex;
                // ContainerFromIndex returns null when the row is not realized yet; focus then
                // stays where it is.
                DataGridRow dataGridRow = (DataGridRow)Dg.ItemContainerGenerator.ContainerFromIndex(SelIndex);
                dataGridRow?.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
        }
        /// <summary>
        /// Copies saved quantity, AUD flag and submitted state onto each row that has an entry
        /// under "parent_scheme_split". Rows without one keep the blank defaults from loading.
        /// </summary>
        public void UpdateAssignedValue()
        {
            for (int i = 0; i < SplitInstructionList.Count; i++)
            {
                string key = SplitInstructionList[i].ParentInstructionID.ToString() + "_" + SplitInstructionList[i].SchemeName + "_" + SplitInstructionList[i].SplitIDcol;
                if (objFullListDict.ContainsKey(key))
                {
                    string Qty = objFullListDict[key].Assignedqty;
                    SplitInstructionList[i].Assignedqty = Qty;
                    SplitInstructionList[i].AUDFlag = objFullListDict[key].AUDFlag;
                    SplitInstructionList[i].IsSubmitted = objFullListDict[key].IsSubmitted;
                }
            }
        }

        //Function to validate for explicit assignment if split is rejected
        public bool ValidateRejectedSplit()
        {
            // Blocks submitting while an added-then-rejected split still carries a non-zero
            // quantity. A blank or "0" quantity passes, so typing 0 clears such an allocation.
            for (int i = 0; i < SplitInstructionList.Count; i++)
            {
                if (MainWindowVM.GetInstance.SplitInstructionMemory != null && MainWindowVM.GetInstance.SplitInstructionMemory.ContainsKey(Convert.ToInt32(SplitInstructionList[i].SplitIDcol)))
                {
                    string key = ParentID + "_" + SelectedScheme + "_" + SplitInstructionList[i].SplitIDcol;
                    if (MainWindowVM.GetInstance.SplitInstructionMemory[Convert.ToInt32(SplitInstructionList[i].SplitIDcol)].AUDFlag == "A" && MainWindowVM.GetInstance.SplitInstructionMemory[Convert.ToInt32(SplitInstructionList[i].SplitIDcol)].InstructionStatusDescription == "Rejected" && FindAssignedQtyonsubmit(SplitInstructionList[i]))
                    {
                        ReplyMessage = "Split Instruction Id " + SplitInstructionList[i].SplitIDcol + " is Rejected, Make Allocation quantity to 0";
                        propertyNameAndValueText1 = "Split Instruction ID: " + SplitInstructionList[i].SplitIDcol;
                        propertyNameAndValueText2 = "Scheme Name: " + SplitInstructionList[i].SchemeName;
                        propertyNameAndValueText3 = "Split Quantity: " + SplitInstructionList[i].Splitquantitycol;
                        propertyNameAndValueText4 = "Assigned Quantity: " + SplitInstructionList[i].Assignedqty;
                        _parentInstructionIDSubmit = SplitInstructionList[i].ParentInstructionID;
                        CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2
                                                                           , propertyNameAndValueText3, propertyNameAndValueText4, ReplyMessage, _parentInstructionIDSubmit, _splitInstructionIDSubmit);
                        return false;
                    }
                }
            }
            return true;
        }

        //Function to validate for explicit assignment if split is deleted
        public bool ValidateDeleteSplit()
        {
            // Blocks submitting while a fully deleted split, where SplitQuantity equals
            // SplitDeletedQuantity, carries a non-zero quantity. Its flag and status are not
            // checked.
            for (int i = 0; i < SplitInstructionList.Count; i++)
            {
                if (MainWindowVM.GetInstance.SplitInstructionMemory != null && MainWindowVM.GetInstance.SplitInstructionMemory.ContainsKey(Convert.ToInt32(SplitInstructionList[i].SplitIDcol)))
                {
                    string key = ParentID + "_" + SelectedScheme + "_" + SplitInstructionList[i].SplitIDcol;
                    int ID = Convert.ToInt32(SplitInstructionList[i].SplitIDcol);
                    if ((Convert.ToInt64(MainWindowVM.GetInstance.SplitInstructionMemory[ID].SplitQuantity) == MainWindowVM.GetInstance.SplitInstructionMemory[ID].SplitDeletedQuantity) && FindAssignedQtyonsubmit(SplitInstructionList[i]))
                    {
                        ReplyMessage = "Split Instruction Id " + SplitInstructionList[i].SplitIDcol + " is Deleted, Make Allocation quantity to 0";
                        propertyNameAndValueText1 = "Split Instruction ID: " + SplitInstructionList[i].SplitIDcol;
                        propertyNameAndValueText2 = "Scheme Name: " + SplitInstructionList[i].SchemeName;
                        propertyNameAndValueText3 = "Split Quantity: " + SplitInstructionList[i].Splitquantitycol;
                        propertyNameAndValueText4 = "Assigned Quantity: " + SplitInstructionList[i].Assignedqty;
                        _parentInstructionIDSubmit = SplitInstructionList[i].ParentInstructionID;
                        CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2
                                                                           , propertyNameAndValueText3, propertyNameAndValueText4, ReplyMessage, _parentInstructionIDSubmit, _splitInstructionIDSubmit);
                        return false;

                    }
                }
            }
            return true;
        }

        //Function to Create SubmitList
        public void CreateSubmitList()
        {
            // Includes every row with non-blank text, "0" included, so zero quantities are sent
            // too, for example to clear an earlier allocation.
            SubmitList.Clear();
            for (int i = 0; i < SplitInstructionList.Count; i++)
            {
                if (!String.IsNullOrEmpty(SplitInstructionList[i].Assignedqty))
                    SubmitList.Add(SplitInstructionList[i]);
            }
        }

        //Function to modify quantity in all split allocation
        public void Submit()
        {
            // Re-enables submitting on every early exit, whereas after a successful send it stays
            // disabled until the final reply.
            try
            {
                Enabledvisiblity = false;
                // The validators run in this order and short-circuit, so only the first failure
                // sets ReplyMessage. The request chain starts only with at least one row.
                if (SplitInstructionList.Count() > 0 && ValidateZero() && CheckBalanceQty() && ValidateAssignQuantity() && ValidateDeleteSplit() && ValidateRejectedSplit() && PartialDeleteValidate())
                {
                    CreateSubmitList();
                    if (SubmitList.Count() > 0)
                    {
                        CalculateBalanceQuantity();
                        // Resets the shared counters before the first request, because the reply
                        // handler uses orderId to find the acknowledged row.
                        submitcount = 0;
                        orderId = 0;
                        MemoryManager.DummySplitAllocationDictionary = new MainInstructionModel();
                        // Builds the request for row 0 the same way TakeActionOnResponseSplit
                        // builds the following ones; a field added in one place must be added in
                        // the other.
                        string key = SubmitList[0].ParentInstructionID.ToString() + "_" + SubmitList[0].SchemeName + "_" + SubmitList[0].SplitIDcol;

                        MemoryManager.DummySplitAllocationDictionary.ParentInstructionID = SubmitList[0].ParentInstructionID;
                        MemoryManager.DummySplitAllocationDictionary.Splitquantitycol = SubmitList[0].Splitquantitycol;
                        MemoryManager.DummySplitAllocationDictionary.SchemeName = SubmitList[0].SchemeName;
                        MemoryManager.DummySplitAllocationDictionary.TradedQuantitycol = SubmitList[0].TradedQuantitycol;
                        MemoryManager.DummySplitAllocationDictionary.Status = SubmitList[0].Status;
                        MemoryManager.DummySplitAllocationDictionary.Assignedqty = SubmitList[0].Assignedqty;
                        MemoryManager.DummySplitAllocationDictionary.AUDFlag = SubmitList[0].AUDFlag;
                        if (MemoryManager.DummySplitAllocationDictionary.AUDFlag == "U")
                        {
                            if (!String.IsNullOrEmpty(SubmitList[0].Assignedqty))
                            {
                                if (objFullListDict.ContainsKey(key) && !String.IsNullOrEmpty(objFullListDict[key].Assignedqty))
                                    MemoryManager.DummySplitAllocationDictionary.SplitIncreamentalQuantity = (Convert.ToInt64(SubmitList[0].Assignedqty) - Convert.ToInt64(objFullListDict[key].Assignedqty));
                                else
                                    MemoryManager.DummySplitAllocationDictionary.SplitIncreamentalQuantity = Convert.ToInt64(SubmitList[0].Assignedqty);
                            }
                            else
                            {
                                if (objFullListDict.ContainsKey(key) && !String.IsNullOrEmpty(objFullListDict[key].Assignedqty))
                                    MemoryManager.DummySplitAllocationDictionary.SplitIncreamentalQuantity = (0 - Convert.ToInt64(objFullListDict[key].Assignedqty));
                                else
                                    MemoryManager.DummySplitAllocationDictionary.SplitIncreamentalQuantity = 0;
                            }
                        }

                        MemoryManager.DummySplitAllocationDictionary.IsSubmitted = SubmitList[0].IsSubmitted;
                        MemoryManager.DummySplitAllocationDictionary.SplitIDcol = SubmitList[0].SplitIDcol;
                        MemoryManager.DummySplitAllocationDictionary.Tradername = SubmitList[0].Tradername;
                        MemoryManager.DummySplitAllocationDictionary.MemberName = SubmitList[0].MemberName;
                        // Only the first row is sent here; each reply then sends the next row.
                        INSTAuthenticationProcessor.ProcessInstitueParentAllocationRequest(null, null, MemoryManager.DummySplitAllocationDictionary, "S");
                    }
                    else
                    {
                        // All rows were blank, so nothing is sent; the case is logged against the
                        // selected scheme.
                        ReplyMessage = "Assigned Quantity is blank for all Split IDs";
                        propertyNameAndValueText2 = String.Empty;
                        propertyNameAndValueText1 = "Scheme Name: " + SelectedScheme;
                        propertyNameAndValueText3 = String.Empty;
                        propertyNameAndValueText4 = String.Empty;
                        _parentInstructionIDSubmit = Convert.ToInt32(ParentID);
                        CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2
                                                                           , propertyNameAndValueText3, propertyNameAndValueText4, ReplyMessage, _parentInstructionIDSubmit, _splitInstructionIDSubmit);
                        Enabledvisiblity = true;
                    }
                }
                else
                {
                    Enabledvisiblity = true;
                }
            }
            catch (Exception ex)
            {
                // Covers only the synchronous part of the submit; exceptions thrown later while
                // handling replies are not caught here.
                ExceptionUtility.LogError(ex, -1);
                Enabledvisiblity = true;
            }
            finally
            {
            }
        }
        /// <summary>
        /// Fills each row's cumulative column with the split's TotalSplitAssignedQty from memory;
        /// rows whose split is missing keep their old value.
        /// </summary>
        public void UpdateCumalativeAssignedQty()
        {
            for (int i = 0; i < SplitInstructionList.Count(); i++)
            {
                if (MainWindowVM.GetInstance != null && MainWindowVM.GetInstance.SplitInstructionMemory != null)
                {
                    if (MainWindowVM.GetInstance.SplitInstructionMemory.ContainsKey(Convert.ToInt32(SplitInstructionList[i].SplitIDcol)))
                    {
                        SplitInstructionList[i].CuAssignedQty = MainWindowVM.GetInstance.SplitInstructionMemory[Convert.ToInt32(SplitInstructionList[i].SplitIDcol)].TotalSplitAssignedQty.ToString();
                    }
                }
            }
        }
        /// <summary>
        /// Scans every split in memory, for all parents, and shows one informational dialog for
        /// each split whose earlier allocation now needs adjusting. The dialog results are not
        /// used.
        /// </summary>
        public static void ValidateSplitQuanity()
        {
            if (MainWindowVM.GetInstance.SplitInstructionMemory != null)
            {
                // Looks entries up by SplitInstructionID, which assumes SplitInstructionMemory is
                // keyed by that ID. The loop works on a ToList snapshot of the values.
                foreach (MainInstructionModel instructionModel in MainWindowVM.GetInstance.SplitInstructionMemory.Values.ToList())
                {
                    // With a split quantity present, it warns about a deleted split that still has
                    // allocations, a rejected added split that still has allocations, or
                    // allocations above the current split quantity. For example, 600 allocated
                    // against a split now 500 gives the "modified" message.
                    if (!string.IsNullOrEmpty(MainWindowVM.GetInstance.SplitInstructionMemory[instructionModel.SplitInstructionID].SplitQuantity))
                    {
                        if (MainWindowVM.GetInstance.SplitInstructionMemory[instructionModel.SplitInstructionID].AUDFlag == "D"
                                && MainWindowVM.GetInstance.SplitInstructionMemory[instructionModel.SplitInstructionID].TotalSplitAssignedQty > 0)
                        {
                            DialogResult messageResult = System.Windows.Forms.MessageBox.Show("Split instruction(" + instructionModel.SplitInstructionID.ToString() + ") quantity has been deleted. Please adjust your allocation quantity against it.",
                                                                        "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else if (MainWindowVM.GetInstance.SplitInstructionMemory[instructionModel.SplitInstructionID].AUDFlag == "A"
                                && MainWindowVM.GetInstance.SplitInstructionMemory[instructionModel.SplitInstructionID].InstructionStatusDescription == "Rejected"
                                && MainWindowVM.GetInstance.SplitInstructionMemory[instructionModel.SplitInstructionID].TotalSplitAssignedQty > 0)
                        {
                            DialogResult messageResult = System.Windows.Forms.MessageBox.Show("Split instruction(" + instructionModel.SplitInstructionID.ToString() + ") quantity has been rejected. Please adjust your allocation quantity against it.",
                                                                        "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else if (MainWindowVM.GetInstance.SplitInstructionMemory[instructionModel.SplitInstructionID].TotalSplitAssignedQty
                            > Convert.ToInt64(MainWindowVM.GetInstance.SplitInstructionMemory[instructionModel.SplitInstructionID].SplitQuantity))
                        {
                            DialogResult messageResult = System.Windows.Forms.MessageBox.Show("Split instruction(" + instructionModel.SplitInstructionID.ToString() + ") quantity has been modified. Please adjust your allocation quantity against it.",
                                                                        "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    else
                    {
                        // Without a split quantity, any allocation above zero triggers a warning,
                        // and the flag and status decide whether it says deleted, rejected or
                        // modified.
                        if (MainWindowVM.GetInstance.SplitInstructionMemory[instructionModel.SplitInstructionID].TotalSplitAssignedQty > 0)
                        {
                            if (MainWindowVM.GetInstance.SplitInstructionMemory[instructionModel.SplitInstructionID].AUDFlag == "D")
                            {
                                DialogResult messageResult = System.Windows.Forms.MessageBox.Show("Split instruction(" + instructionModel.SplitInstructionID.ToString() + ") quantity has been deleted. Please adjust your allocation quantity against it.",
                                                                                "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else if (MainWindowVM.GetInstance.SplitInstructionMemory[instructionModel.SplitInstructionID].AUDFlag == "A"
                                && MainWindowVM.GetInstance.SplitInstructionMemory[instructionModel.SplitInstructionID].InstructionStatusDescription == "Rejected")
                            {
                                DialogResult messageResult = System.Windows.Forms.MessageBox.Show("Split instruction(" + instructionModel.SplitInstructionID.ToString() + ") quantity has been rejected. Please adjust your allocation quantity against it.",
                                                                        "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else
                            {
                                DialogResult messageResult = System.Windows.Forms.MessageBox.Show("Split instruction(" + instructionModel.SplitInstructionID.ToString() + ") quantity has been modified. Please adjust your allocation quantity against it.",
                                                                        "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                    }
                }
            }
        }
        //function to close the split allocationwindow
        private void CloseWindowOnEsc()
        {
            // Looks the window up again before use. SetWindowsLocation runs before the owner is
            // touched, and the window is only hidden, not closed, so it and its view model can be
            // shown again.
            objSplitallocation = Application.Current.Windows.OfType<Splitallocation>().FirstOrDefault();
            CommonFunctions.SetWindowsLocation(objSplitallocation);
            // Re-enables and activates the owner window, which the split window leaves disabled
            // while it is open.
            if (objSplitallocation.Owner != null)
            {
                objSplitallocation.Owner.IsEnabled = true;
                objSplitallocation.Owner.Focus();
                objSplitallocation.Owner.Activate();
            }
            // Removes the window's entry by name from the shared window dictionary before hiding
            // it.
            CommonFunctions.RemoveFromWindowsDict(objSplitallocation?.Name);
            objSplitallocation?.Hide();
            // Returns focus to the main window through its shared callback once the split window
            // is hidden.
            MainWindowVM.FocusOnMainWindow.Invoke();
        }

        #region prviate member

        /// <summary>
        /// Static backing field for obj, shared by every instance, unlike the instance fields
        /// below.
        /// </summary>
        private static ObservableCollection<global::CommonFrontEnd.Model.Institution.ParentInstructionModel> _obj;
        private string _TotalSchemeQty;
        private string _TotalBalanceQty;
        private string _Quantity;
        private string _ParentID;
        private string _SelectedScheme;
        private bool _SplitQuantity;
        private bool _TradedQuantity;
        private ObservableCollection<string> _SchemeNameList;
        private ObservableCollection<string> _SplitIDList;
        private ObservableCollection<MainInstructionModel> _splitInstructionList;
        private ObservableCollection<MainInstructionModel> _SubmitList;
        private MainInstructionModel _selectedSplitInstruction;
        private string _replyMessage;
        #endregion
    }
}
#endregion
