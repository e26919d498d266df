/*
 * Backs a window where a user splits selected parent instructions across brokers by editing rows
 * in a grid and submitting them. A single shared instance is used, and the grid rows live in a
 * static collection. AddIntoQuickSplitGrid fills the rows from parent instructions and shows the
 * window. Choosing a broker refreshes the limit figures and clears row statuses.
 * SubmitParentQuickSplit checks each row for price, quantity and exchange, gathers the rows that
 * pass into ValidSplits, and hands them to InstitutionSplitInstructionViewModel. The remove and
 * escape commands shrink or clear the same collection and recompute the total.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.Processor.INST;
using CommonFrontEnd.View.Institution;

namespace CommonFrontEnd.ViewModel.Institution
{
    internal class ParentQuickSplitVM : BaseViewModel
    {
        #region Singleton

        /// <summary>
        /// Lazily created on the first GetInstance read, then reused for the life of the
        /// application, so broker list and limits persist between openings of the window.
        /// </summary>
        public static ParentQuickSplitVM _GetInstance = null;
        public static ParentQuickSplitVM GetInstance
        {
            get
            {
                if (_GetInstance == null)
                {
                    _GetInstance = new ParentQuickSplitVM();
                }
                return _GetInstance;
            }
        }
        #endregion

        #region Declaration Region

        /// <summary>
        /// Refreshed from the open application windows in the constructor and again on escape, so
        /// it holds whichever ParentQuickSplit window currently exists, or null.
        /// </summary>
        public static ParentQuickSplit mWindow = null;
        /// <summary>
        /// Static backing store for the grid rows; every method here reads and mutates this one
        /// collection rather than a per-instance copy.
        /// </summary>
        static ObservableCollection<ParentQuickSplitModel> _ParentQuickSplitCollection = new ObservableCollection<ParentQuickSplitModel>();
        private ObservableCollection<BrokerLookup> _BrokerNameList;
        private BrokerLookup _SelectedBroker;
        string ErrorMessage = string.Empty;
        /// <summary>
        /// Rows the user has highlighted in the grid; RemoveParentInstruction removes these from
        /// the grid collection.
        /// </summary>
        private List<ParentQuickSplitModel> _SelectedQuickSplitInstructionList = new List<ParentQuickSplitModel>();
        private bool _isEnableDealer;
        /// <summary>
        /// Rows that passed every check in the last submit; cleared at the start of each submit and
        /// filled before the split view model is asked to send.
        /// </summary>
        public static List<ParentQuickSplitModel> ValidSplits = new List<ParentQuickSplitModel>();
        /// <summary>
        /// Passed to the price and quantity validators as the screen name.
        /// </summary>
        private string _title = "parent quick split entry";
        private string _totalValueSum;
        private bool _parentQuickSplitEnable = true;
        private string _setLimit;
        private string _utilisedLimit;
        private string _balanceLimit;

        #endregion

        #region Common Region

        /// <summary>
        /// Finds an already open window if there is one and loads the broker choices at once, so
        /// the combo box has items before any broker is selected.
        /// </summary>
        public ParentQuickSplitVM()
        {
            mWindow = Application.Current.Windows.OfType<ParentQuickSplit>().FirstOrDefault();
            BrokerNameList = new ObservableCollection<BrokerLookup>();
            FillBrokerList();
        }

        /// <summary>
        /// Static so the grid can bind to it without the instance; the setter raises a static
        /// change notice so bindings see a replaced collection.
        /// </summary>
        public static ObservableCollection<ParentQuickSplitModel> ParentQuickSplitCollection
        {
            get => _ParentQuickSplitCollection;
            set
            {
                _ParentQuickSplitCollection = value;
                NotifyStaticPropertyChanged("ParentQuickSplitCollection");
            }
        }

       
        #endregion

        #region Binding Properties Region 

        public ObservableCollection<BrokerLookup> BrokerNameList
        {
            get => _BrokerNameList;
            set
            {
                _BrokerNameList = value;
                NotifyPropertyChanged("BrokerNameList");
            }
        }
        /// <summary>
        /// The setter raises no change notice, so the view is expected to push its selection in
        /// rather than read it back.
        /// </summary>
        public List<ParentQuickSplitModel> SelectedQuickSplitInstructionList
        {
            get => _SelectedQuickSplitInstructionList;
            set
            {
                _SelectedQuickSplitInstructionList = value;
            }
        }
        /// <summary>
        /// Changing the broker recomputes the limit figures first and then clears row error
        /// statuses, so both reflect the new broker before the user submits.
        /// </summary>
        public BrokerLookup SelectedBroker
        {
            get => _SelectedBroker;
            set
            {
                _SelectedBroker = value;
                NotifyPropertyChanged("SelectedBroker");
                UpdateLimits();
                OnSelectedBrokerChanged();
            }
        }
        public bool IsEnableDealer
        {
            get => _isEnableDealer;
            set
            {
                _isEnableDealer = value;
                NotifyPropertyChanged("IsEnableDealer");
            }
        }

        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                NotifyPropertyChanged("Title");
            }
        }
        public string TotalValueSum
        {
            get => _totalValueSum;
            set
            {
                _totalValueSum = value;
                NotifyPropertyChanged("TotalValueSum");
            }
        }

        public bool ParentQuickSplitEnable
        {
            get => _parentQuickSplitEnable;
            set
            {
                _parentQuickSplitEnable = value;
                NotifyPropertyChanged("ParentQuickSplitEnable");
            }
        }

        public string SetLimit 
        {
            get => _setLimit;
            set
            {
                _setLimit = value;
                NotifyPropertyChanged("SetLimit");
            }
        }

        public string UtilisedLimit
        {
            get => _utilisedLimit;
            set
            {
                _utilisedLimit = value;
                NotifyPropertyChanged("UtilisedLimit");
            }
        }

        public string BalanceLimit
        {
            get => _balanceLimit;
            set
            {
                _balanceLimit = value;
                NotifyPropertyChanged("BalanceLimit");
            }
        }

        #endregion

        #region Command Region
        private RelayCommand _submitCommand;
        private RelayCommand _removeCommand;
        /// <summary>
        /// Commands are built on first access and cached, so each binding gets the same
        /// RelayCommand instance.
        /// </summary>
        public RelayCommand SubmitCommand
        {
            get => _submitCommand ?? (_submitCommand = new RelayCommand(e => SubmitParentQuickSplit()));
        }
        public RelayCommand RemoveCommand
        {
            get => _removeCommand ?? (_removeCommand = new RelayCommand(e => RemoveParentInstruction()));
        }
        private RelayCommand _CloseWindowsOnEscape;
        public RelayCommand CloseWindowsOnEscape
        {
            get => _CloseWindowsOnEscape ?? (_CloseWindowsOnEscape = new RelayCommand(e => CloseWindowsOnEscape_Click(e)));
        }
        #endregion  

        #region Functionality

        /// <summary>
        /// This function is used to add a list of available Parent Splits to the
        /// quick manual split entry grid to allow the user to manually split the contracts
        /// to brokers.
        /// </summary>
        public void AddIntoQuickSplitGrid(List<ParentInstructionModel> SelectedParentInstructionList)
        {
            // Rows from an earlier opening are dropped so the grid shows only the instructions
            // just passed in.
            if (ParentQuickSplitCollection.Count > 0)
            {
                ParentQuickSplitCollection.Clear();
            }

            try
            {
                // Each parent becomes one row whose split quantity starts at the parent's pending
                // quantity, so an untouched row asks for the whole remaining amount.
                foreach (var parent in SelectedParentInstructionList)
                {
                    ParentQuickSplitModel ParentQuickSplit_Model = new ParentQuickSplitModel();
                    // When IsRandomization is 1 the per-row exchange choice is collapsed; any
                    // other value leaves it visible.
                    if (INSTAuthenticationProcessor.iNSTFilesettingsModel.IsRandomization == 1)
                    {
                        ParentQuickSplit_Model.isExecuteExchangeVisible = ConstantMessages.Collapsed;
                    }
                    else
                    {
                        ParentQuickSplit_Model.isExecuteExchangeVisible = ConstantMessages.Visible;
                    }
                    ParentQuickSplit_Model.BuyOrSell = parent.BuyOrSell;
                    ParentQuickSplit_Model.InstructionStatus = string.Empty;
                    ParentQuickSplit_Model.ConditionPrice = parent.ConditionPrice;
                    ParentQuickSplit_Model.ParentInstructionID = parent.ParentInstructionID;
                    ParentQuickSplit_Model.Quantity = parent.PendingQuantity;
                    // Row value is quantity times condition price, turned into text by
                    // GetValueInWords; for example 100 at "12.5" passes 100 and 12.5.
                    ParentQuickSplit_Model.TotalValue = CommonFunctions.GetValueInWords(Convert.ToInt64(ParentQuickSplit_Model.Quantity), Convert.ToDecimal(ParentQuickSplit_Model.ConditionPrice));
                    ParentQuickSplit_Model.ScripID = parent.ScripID;
                    ParentQuickSplit_Model.UserInstId = parent.UserInstId;
                    ParentQuickSplit_Model.ScripCode = parent.ScripCode;
                    ParentQuickSplit_Model.Account = parent.Account;
                    string exchangeValue = CommonFunctions.GetExchangeFromScripcode(Convert.ToInt64(parent.ScripCode));
                    // Any exchange other than ZALVITRO or NSE is shown as BOTH and coded "A". A ZALVITRO
                    // listing gives "B" and an NSE listing gives "N".
                    ParentQuickSplit_Model.DisplayListedExch = (exchangeValue == Enumerations.Exchange.ZALVITRO.ToString() || exchangeValue == Enumerations.Exchange.NSE.ToString()) ? exchangeValue : "BOTH";
                    // The chosen exchange starts equal to the listed one, so the exchange check in
                    // submit passes unless the user changes it.
                    ParentQuickSplit_Model.selectedExchange = ParentQuickSplit_Model.DisplayListedExch;
                    ParentQuickSplit_Model.ListedExch = exchangeValue == Enumerations.Exchange.ZALVITRO.ToString() ? "B" : exchangeValue == Enumerations.Exchange.NSE.ToString() ? "N" : "A";
                    ParentQuickSplit_Model.ZalvitroLTP = parent.ParentLTPBSE;
                    ParentQuickSplit_Model.NseLTP = parent.ParentLTPNSE;
                    ParentQuickSplitCollection.Add(ParentQuickSplit_Model);
                }
                // Recomputes the grid total once after all rows are added, not per row.
                TotalValueChanged();
                // An existing window is reused and its broker combo is reset to empty so a broker
                // picked earlier is not carried over; otherwise a new window is created and placed
                // using the saved location.
                ParentQuickSplit _mParentQuickSplit = Application.Current.Windows.OfType<ParentQuickSplit>().FirstOrDefault();
                if (_mParentQuickSplit != null)
                {
                    _mParentQuickSplit.Owner = Application.Current.MainWindow;
                    _mParentQuickSplit.Show();
                    _mParentQuickSplit.Focus();
                    _mParentQuickSplit.ComboBoxBroker.SelectedValue = "";
                }
                else
                {
                    _mParentQuickSplit = new ParentQuickSplit();
                    _mParentQuickSplit.Owner = Application.Current.MainWindow;
                    CommonFunctions.GetWindowsLocation(_mParentQuickSplit);
                    _mParentQuickSplit.Activate();
                    _mParentQuickSplit.Show();
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
                // On any failure while building rows the partly filled grid is emptied so no half
                // list is left showing.
                if (ParentQuickSplitCollection != null && ParentQuickSplitCollection.Count > 0)
                {
                    ParentQuickSplitCollection.Clear();
                }
            }
        }

        /// <summary>
        /// This function validates and checks for the manual-splits for any errors and
        /// add it to the list of valid splits accordingly.
        /// </summary>
        public void SubmitParentQuickSplit()
        {
            try
            {
                // Holds the exchange code of the first row, used only when every split must go to
                // the same broker.
                string foundCommonExchange = string.Empty;
                ValidSplits.Clear();
                // Sending is blocked entirely until the broker master upload flag is set.
                if (UtilityLoginDetails.GETInstance.BrokerMasterUpload == false)
                {
                    MessageBox.Show("Broker Master has not yet been uploaded. Please upload Broker Master to send split Instruction.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                // Row checks run only when there are rows and a broker with a non-empty name is
                // chosen; if the grid is empty but a broker is chosen, neither branch below runs
                // and nothing is shown.
                if (ParentQuickSplitCollection != null && ParentQuickSplitCollection.Count > 0 && SelectedBroker != null && SelectedBroker.BrokerName != null && SelectedBroker.BrokerName != string.Empty)
                {
                    // The broker status check applies only to an institution terminal logged in as
                    // InstDealer with IsRandomization equal to the False value; a failed check
                    // ends the submit with nothing sent.
                    bool VerifyBrokerStatus = (UtilityLoginDetails.GETInstance.IsInstTerminal && UtilityLoginDetails.GETInstance.Role == Model.Institution.UserType.InstDealer.ToString() && INSTAuthenticationProcessor.iNSTFilesettingsModel.IsRandomization == Convert.ToInt16(Enumerations.IsRandomization.False));
                    if (VerifyBrokerStatus)
                    {
                        if (!InstitutionSplitInstructionViewModel.GetInstance.VerifySelectedBrokerStatus(SelectedBroker.BrokerName)) return;
                    }
                    // For the Same_Broker choice every row must share the first row's listed
                    // exchange code; for example codes "B" then "A" stop the submit before any row
                    // is checked.
                    if (INSTAuthenticationProcessor.iNSTFilesettingsModel.IsRandomization == 1 && SelectedBroker.BrokerName == Enumerations.SendTo.Same_Broker.ToString())
                    {
                        foundCommonExchange = ParentQuickSplitCollection[0].ListedExch;

                        foreach (var moveNext in ParentQuickSplitCollection)
                        {
                            if (foundCommonExchange != moveNext.ListedExch)
                            {
                                MessageBox.Show("In order to send all the splits to the same broker, all the selected instruments should be listed on the same exchange", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                                return;
                            }
                        }
                    }

                    // Each row is checked in turn for price, quantity and exchange; its
                    // InstructionStatus receives the first error found, and only rows with no
                    // error and both flags true go on to be sent.
                    for (int i = 0; i < ParentQuickSplitCollection.Count; i++)
                    {
                        bool isPriceValid = true;
                        bool isQuantityValid = false;

                        ParentQuickSplitCollection[i].InstructionStatus = string.Empty;
                        // Reset per row so an error on one row does not block the rows after it.
                        ErrorMessage = string.Empty;
                        if (string.IsNullOrEmpty(ErrorMessage))
                        {
                            // An empty price is reported, but ErrorMessage stays empty, so the
                            // quantity check still runs; the row is still held back because it
                            // can't pass the final check without a price.
                            if (string.IsNullOrEmpty(ParentQuickSplitCollection[i].ConditionPrice))
                            {
                                ParentQuickSplitCollection[i].InstructionStatus = "Please enter price";
                            }
                            else
                            {
                                string ErrCode = string.Empty;
                                string ErrValue = string.Empty;
                                if (!string.IsNullOrWhiteSpace(ParentQuickSplitCollection[i].ScripCode))
                                {
                                    // The price is validated against the scrip using the row's
                                    // parent ID; any returned error code becomes the row status.
                                    isPriceValid = Validations.ValidateInstitutionConditionPrice(ParentQuickSplitCollection[i].ScripCode.ToString(), ParentQuickSplitCollection[i].ConditionPrice, ref ErrCode, ref ErrValue, Title, ParentQuickSplitCollection[i].ParentInstructionID, 0, 'R');

                                    if (!string.IsNullOrWhiteSpace(ErrCode))
                                    {
                                        ErrorMessage = ErrCode;
                                        ParentQuickSplitCollection[i].InstructionStatus = ErrorMessage;
                                    }
                                }
                                if (string.IsNullOrEmpty(ErrorMessage))
                                {
                                    // A price that passed is rewritten with two decimals, so
                                    // "12.5" becomes "12.50" in the grid.
                                    ParentQuickSplitCollection[i].ConditionPrice = string.Format("{0:0.00}", Convert.ToDouble(ParentQuickSplitCollection[i].ConditionPrice));
                                }
                            }
                        }
                        if (string.IsNullOrEmpty(ErrorMessage))
                        {
                            string ErrCode = string.Empty;
                            string ErrValue = string.Empty;
                            if (!string.IsNullOrWhiteSpace(ParentQuickSplitCollection[i].ScripCode))
                            {
                                // isQuantityValid stays false when the row has no scrip code,
                                // which keeps such a row out of ValidSplits.
                                isQuantityValid = Validations.ValidateInstituteQuantity(ParentQuickSplitCollection[i].ScripCode.ToString(), ParentQuickSplitCollection[i].Quantity, false, Title, ParentQuickSplitCollection[i].ParentInstructionID, 0, ref ErrCode, ref ErrValue);
                            }
                            if (!string.IsNullOrWhiteSpace(ErrCode))
                            {
                                ErrorMessage = ErrCode;
                                ParentQuickSplitCollection[i].InstructionStatus = ErrorMessage;
                            }
                            else if (Convert.ToInt64(ParentQuickSplitCollection[i].Quantity) > Convert.ToInt64(MainWindowVM.GetInstance.ParentInstructionMemory[ParentQuickSplitCollection[i].ParentInstructionID].PendingQuantity))
                            {
                                ErrorMessage = "Split Quantity should be less than or equal to Parent Pending Quantity";
                                ParentQuickSplitCollection[i].InstructionStatus = ErrorMessage;
                            }
                        }

                        // A chosen exchange that differs from the listing is an error only when
                        // the scrip is listed on a single exchange; a BOTH listing accepts either
                        // choice.
                        if (string.IsNullOrEmpty(ErrorMessage) && !(ParentQuickSplitCollection[i].selectedExchange.Equals(ParentQuickSplitCollection[i].DisplayListedExch))
                            && !(ParentQuickSplitCollection[i].DisplayListedExch.Equals("BOTH")))
                        {
                            ErrorMessage = string.Format("Selected scrip is not listed in {0}", ParentQuickSplitCollection[i].selectedExchange);
                            ParentQuickSplitCollection[i].InstructionStatus = ErrorMessage;
                        }
                        // The exchange to execute on is derived from the listing, not from the
                        // user's choice: "B" for ZALVITRO, "N" for NSE, "A" for BOTH.
                        ParentQuickSplitCollection[i].executeExchange = ParentQuickSplitCollection[i].DisplayListedExch == Enumerations.Exchange.ZALVITRO.ToString() ? "B" : ParentQuickSplitCollection[i].DisplayListedExch == Enumerations.Exchange.NSE.ToString() ? "N" : "A";
                        if (string.IsNullOrEmpty(ErrorMessage) && isPriceValid && isQuantityValid)
                        {
                            // Each passing row is handed to the split view model first; if it
                            // declines a row the loop stops, and rows already accepted stay in
                            // ValidSplits and are still sent.
                            if (!InstitutionSplitInstructionViewModel.GetInstance.ParentQuickSplitModelList(ParentQuickSplitCollection[i]))
                            {
                                break;
                            }
                            ValidSplits.Add(ParentQuickSplitCollection[i]);
                        }
                    }
                    // If any row passed, the grid is disabled, the split view model's submitted
                    // flag is reset, and its submit is started; otherwise one message reports the
                    // whole row count as failed.
                    if (ValidSplits != null && ValidSplits.Count > 0)
                    {
                        ParentQuickSplitEnable = false;
                        InstitutionSplitInstructionViewModel.GetInstance.IsSplitInstructionSubmited = false;
                        InstitutionSplitInstructionViewModel.GetInstance.SubmitParentQuickSplit();
                    }
                    else
                    {
                        string msg = "Failed to send " + ParentQuickSplitCollection.Count.ToString() + " instructions";
                        CustomMessageBoxVM.GetInstance.INSTShowDialog(msg, "Information", "MainwindowDisconnection");
                        return;
                    }
                }
                else if (SelectedBroker == null || SelectedBroker.BrokerName == null || SelectedBroker.BrokerName == string.Empty)
                {
                    // The wording depends on the randomization setting, because in that mode the
                    // list holds send-to types instead of broker names.
                    if (INSTAuthenticationProcessor.iNSTFilesettingsModel.IsRandomization == Convert.ToInt16(Enumerations.IsRandomization.False))
                        MessageBox.Show("Please select a broker", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    else
                        MessageBox.Show("Please select a broker type", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
                // A failure mid-submit empties the grid and clears the broker, which through the
                // setter also resets the limits to "0".
                if (ParentQuickSplitCollection != null && ParentQuickSplitCollection.Count > 0)
                {
                    ParentQuickSplitCollection.Clear();
                }
                if (SelectedBroker != null && SelectedBroker.BrokerName != null)
                {
                    SelectedBroker = null;
                }
            }
        }

        /// <summary>
        /// This function is used to remove the selected instructions from
        /// the split quick entry Grid.
        /// </summary>
        private void RemoveParentInstruction()
        {
            // Buttons are disabled while rows are removed and re-enabled afterwards, on both
            // success and failure.
            if (SelectedQuickSplitInstructionList != null && SelectedQuickSplitInstructionList.Count > 0)
            {
                ParentQuickSplitEnable = false;
                try
                {
                    // Always removes the first selected item from the grid; the total is
                    // recomputed once at the end.
                    while (SelectedQuickSplitInstructionList.Count > 0)
                    {
                        int itemIndex = -1;
                        itemIndex = ParentQuickSplitCollection.IndexOf(SelectedQuickSplitInstructionList[0]);
                        if (itemIndex != -1)
                        {
                            ParentQuickSplitCollection.RemoveAt(itemIndex);
                        }
                    }
                    TotalValueChanged();
                }
                catch (Exception ex)
                {
                    ExceptionUtility.LogError(ex, -1);
                    MessageBox.Show("Failed to remove some instructions from the Quick Spit list", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    ParentQuickSplitEnable = true;
                }
            }
            else
            {
                // Without a selection nothing changes and the method returns early.
                MessageBox.Show("please select instructions to remove", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            ParentQuickSplitEnable = true;
        }

        /// <summary>
        /// This function fills the available broker list that can be
        /// selected by the user according to the randomization setting.
        /// </summary>
        public void FillBrokerList()
        {
            // Starts from a new empty list each time, so calling it again rebuilds the choices
            // rather than appending to them.
            BrokerNameList = new ObservableCollection<BrokerLookup>();
            try
            {
                BrokerLookup _tempObj;
                long Key = 0;
                // With IsRandomization 2 the choices are the mapped dealers that are empanelled
                // for this institution; with 1 they are the SendTo names; any other value leaves
                // the list empty.
                if (BrokerNameList != null && (MainWindowVM.GetInstance.MappedDealersTraders != null) && INSTAuthenticationProcessor.iNSTFilesettingsModel.IsRandomization == 2)
                {
                    foreach (int id in MainWindowVM.GetInstance.MappedDealersTraders)
                    {
                        DealerTraderModel dealerModel = null;
                        // A dealer is looked up only on an institution terminal; elsewhere
                        // dealerModel stays null and no broker is added.
                        if (UtilityLoginDetails.GETInstance.IsInstTerminal)
                        {
                            dealerModel = MainWindowVM.GetInstance.TraderMemory.Values.Where(x => x.UserMemberId == id).FirstOrDefault();
                        }
                        if (dealerModel != null)
                        {
                            // The empanelment key joins the institution ID and member ID as text
                            // and parses the result; for example 12 and 345 give 12345.
                            Key = Convert.ToInt64(UtilityLoginDetails.GETInstance.InstId.ToString() + dealerModel.UserMemberId.ToString());
                            if (MainWindowVM.GetInstance.BrokerEmpanelmentMemory != null && MainWindowVM.GetInstance.BrokerEmpanelmentMemory.ContainsKey(Key))
                            {
                                // A broker counts as logged in when its empanelment record has a
                                // login count above zero; Contains relies on BrokerLookup's own
                                // equality to skip repeats.
                                _tempObj = new BrokerLookup() { BrokerId = dealerModel.UserMemberId, BrokerName = dealerModel.InstituteName, IsBrokerLoggedIn = MainWindowVM.GetInstance.BrokerEmpanelmentMemory[Key].LoginStatusCount > 0 ? "1" : "0" };
                                if (!BrokerNameList.Contains(_tempObj))
                                {
                                    BrokerNameList.Add(_tempObj);
                                }
                            }
                        }
                    }
                }
                else if (INSTAuthenticationProcessor.iNSTFilesettingsModel.IsRandomization == 1)
                {
                    foreach (var name in Enum.GetNames(typeof(Enumerations.SendTo)))
                    {
                        // Send-to entries carry BrokerId -1 and always show as logged in, since
                        // they name a sending mode rather than a real broker.
                        _tempObj = new BrokerLookup() { BrokerId = -1, BrokerName = name, IsBrokerLoggedIn = "1" };
                        BrokerNameList.Add(_tempObj);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
            finally
            {
                // Runs even after an error, sorting whatever was gathered by name and assigning a
                // new collection so the setter notifies the combo box.
                if (BrokerNameList != null && BrokerNameList.Count > 0)
                {
                    BrokerNameList = new ObservableCollection<BrokerLookup>(BrokerNameList.OrderBy(x => x.BrokerName));
                }
            }
        }

        /// <summary>
        /// This function is used to caluculate the total lumpsum amount for all the splits
        /// in the grid.
        /// </summary>
        public void TotalValueChanged()
        {
            // TotalValueSum is set to "0" first, so the shown total starts over even if a later
            // conversion fails.
            if (ParentQuickSplitCollection != null)
            {
                TotalValueSum = "0";
                double totalSum = 0;
                for (int i = 0; i < ParentQuickSplitCollection.Count; i++)
                {
                    // Rows with an empty quantity or price are skipped rather than counted as
                    // zero; for example 100 at 12.50 plus 50 at 20 gives 2250, passed with a
                    // quantity of 1.
                    if (ParentQuickSplitCollection[i].Quantity != string.Empty && ParentQuickSplitCollection[i].ConditionPrice != string.Empty)
                    {
                        totalSum += Convert.ToDouble(ParentQuickSplitCollection[i].Quantity) * Convert.ToDouble(ParentQuickSplitCollection[i].ConditionPrice);
                    }
                }
                TotalValueSum = CommonFunctions.GetValueInWords(1, Convert.ToDecimal(totalSum));
            }
        }

        /// <summary>
        /// This function updates the brokers limits and also the utilized and total
        /// amount for the brokers.
        /// </summary>
        public void UpdateLimits()
        {
            try
            {
                // Limits are taken from the first empanelment record whose broker name matches the
                // selection; with no selection or no match all three figures become "0".
                if (SelectedBroker != null && !String.IsNullOrWhiteSpace(SelectedBroker.BrokerName))
                {
                    foreach (var broker in MainWindowVM.GetInstance.BrokerEmpanelmentMemory)
                    {
                        if (Convert.ToString(SelectedBroker.BrokerName) == broker.Value.BrokerName)
                        {
                            SetLimit = Convert.ToString(broker.Value.ValueLimit);
                            // Utilised is scaled down by 10^7 and set is scaled up by 100 before
                            // subtracting; for example UtilizedLimit 250000000 and ValueLimit 5
                            // give 25 and 500, so balance is built from 475.
                            long utlzVal = broker.Value.UtilizedLimit / ((long)Math.Pow(10, 7));
                            UtilisedLimit = utlzVal > 0 ? CommonFunctions.GetValueInDecimal(utlzVal, 2) : "0";
                            long setVal = broker.Value.ValueLimit * 100;
                            BalanceLimit = CommonFunctions.GetValueInDecimal(setVal - utlzVal, 2);
                            return;
                        }
                    }
                }
                SetLimit = "0";
                UtilisedLimit = "0";
                BalanceLimit = "0";
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
        }
        
        /// <summary>
        /// This function is used to updated the login status of the broker whenever
        /// the broker login status is changed by corresponding broker.
        /// </summary>
        public void updateloginstatus(BrokerEmpanelmentModel BrokerEmpanelment)
        {
            BrokerLookup brokerLookup;
            // Same key as in FillBrokerList: institution ID text followed by broker ID text,
            // parsed as a long.
            long compKey = Convert.ToInt64(UtilityLoginDetails.GETInstance.InstId.ToString() + BrokerEmpanelment.BrokerId.ToString());
            try
            {
                // Nothing changes while the broker list is empty; a missing key in the empanelment
                // memory throws inside the try and is only logged.
                if (BrokerNameList != null && BrokerNameList.Count > 0)
                {
                    brokerLookup = new BrokerLookup { BrokerId = BrokerEmpanelment.BrokerId, BrokerName = BrokerEmpanelment.BrokerName, IsBrokerLoggedIn = (MainWindowVM.GetInstance.BrokerEmpanelmentMemory[compKey].LoginStatusCount > 0) ? "1" : "0" };
                    for (int i = 0; i < BrokerNameList.Count; i++)
                    {
                        // Matching is by broker name, and only the first match is replaced;
                        // assigning through the indexer makes the collection raise a replace
                        // notice so the bound list redraws that entry.
                        if (BrokerNameList[i].BrokerName == brokerLookup.BrokerName)
                        {
                            BrokerNameList[i] = brokerLookup;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
        }

        #endregion

        #region Events Region

        private void CloseWindowsOnEscape_Click(object e)
        {
            // Escape clears the total and the grid, saves the window position, gives focus back to
            // the owner and hides the window instead of closing it, so AddIntoQuickSplitGrid can
            // show it again.
            TotalValueSum = String.Empty;
            mWindow = Application.Current.Windows.OfType<ParentQuickSplit>().FirstOrDefault();
            CommonFunctions.SetWindowsLocation(mWindow);
            ParentQuickSplitCollection.Clear();
            if (mWindow.Owner != null)
            {
                mWindow.Owner.IsEnabled = true;
                mWindow.Owner.Focus();
                mWindow.Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(mWindow?.Name);
            mWindow?.Hide();
            MainWindowVM.FocusOnMainWindow();
        }

        private void OnSelectedBrokerChanged()
        {
            try
            {
                // Only row statuses are cleared; rows whose price or quantity is exactly "0" keep
                // their status.
                if (ParentQuickSplitCollection != null && ParentQuickSplitCollection.Count > 0 && SelectedBroker != null)
                {
                    foreach (var splitModel in ParentQuickSplitCollection)
                    {
                        if (splitModel.ConditionPrice != "0" && splitModel.Quantity != "0")
                        {
                            splitModel.InstructionStatus = String.Empty;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
        }

        #endregion
    }
}
