/*
 * Holds the split instruction form's state in a singleton created on first use, whose fields the
 * parent/split workspace and the reply handlers read and write. Setting some properties runs
 * follow-up work: the parent ID fills the parent's values, the scrip ID looks up the scrip code,
 * the broker name picks the member trader, and the member trader shows its limits. Quick splits
 * and bulk price changes are built row by row into queues; each Submit call sends only the head,
 * and the status update for its reply sends the next one, so a queue sends one request at a time.
 * MemoryManager.DummySplitInstructionModel holds the request last sent, which is how a reply is
 * matched to its row. An empty queue ends the run and sets IsSplitInstructionSubmited true.
 */
using CommonFrontEnd.Global;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.Processor.INST;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View.Institution;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using static CommonFrontEnd.Common.Enumerations.Order;

namespace CommonFrontEnd.ViewModel.Institution
{
    /// <summary>
    /// The state of the split instruction form (the fields the other pieces read and write),
    /// its lists of parents, brokers and fund managers, and the queues of the quick split and
    /// the bulk price change, which send one split at a time and go on at each reply.
    /// </summary>
    public partial class InstitutionSplitInstructionViewModel
    {
        /// <summary>
        /// Created on the first read of GetInstance, without any locking.
        /// </summary>
        private static InstitutionSplitInstructionViewModel _getInstance;
        public static InstitutionSplitInstructionViewModel GetInstance
        {
            get
            {
                if (_getInstance == null)
                    _getInstance = new InstitutionSplitInstructionViewModel();
                return _getInstance;
            }
        }

        /// <summary>Set by the member query; refreshes the LTP of the scrip on the form.</summary>
        public static Action<ScripDetails> LTPValueForSplitInstruction;

        public enum EnumParentQuickSplit { Dummy, Error }
        public enum EnumSplitBulk { Dummy, Error }

        /// <summary>
        /// Heads ParentInstructionIdList; choosing it sets IsCreateSplitInstruction.
        /// </summary>
        public readonly string newParentInstructionConstant = "New Parent";
        public INSTAuthenticationProcessor EInstituteSplitInstructionProcessor;
        /// <summary>
        /// The split request last sent; GenerateDeleteRequest and both queues set it just before
        /// sending.
        /// </summary>
        public MainInstructionModel localDummySplitInstructionModel;
        public ParentInstructionModel localDummyParentInstructionModel;
        /// <summary>
        /// Every bulk change built and queued, kept until the bulk queue runs empty.
        /// </summary>
        public List<MainInstructionModel> localDummyBulkSplitInstructionModel = new List<MainInstructionModel>();
        /// <summary>
        /// First in, first out: the head is sent, and the next split is taken off only when the
        /// reply to the last one is handled.
        /// </summary>
        private readonly Queue<MainInstructionModel> _quickSplitQueue = new Queue<MainInstructionModel>();
        private readonly Queue<MainInstructionModel> _bulkSplitQueue = new Queue<MainInstructionModel>();
        /// <summary>
        /// The queues set this back to true when they run empty.
        /// </summary>
        public bool IsSplitInstructionSubmited = true;
        public Window mWindow;
        public string propertyNameAndValueText1 = string.Empty;
        public string propertyNameAndValueText2 = string.Empty;
        public string propertyNameAndValueText3 = string.Empty;
        public string propertyNameAndValueText4 = string.Empty;
        private long _scripCode;
        private long ParentSplitNSEScripcode;
        private long _actualSplitQuantity;
        /// <summary>
        /// -1 means no broker stored yet; the quick split's "Same_Broker" choice only uses the
        /// stored name once this is above 0.
        /// </summary>
        private int _randomizationBrokerId = -1;
        private string _randomizationBrokerName;

        /// <summary>
        /// The collections are made before the loaders fill them, since each loader clears and adds
        /// to its collection.
        /// </summary>
        public InstitutionSplitInstructionViewModel()
        {
            ExchangeList = new ObservableCollection<string>();
            FundManagerList = new ObservableCollection<FundManagerLookup>();
            MemberNameList = new ObservableCollection<BrokerLookup>();
            ParentInstructionIdList = new ObservableCollection<string>();
            Exchangelist();
            // The static callback is pointed at this instance, so each new instance takes it over.
            LTPValueForSplitInstruction = UpdateLTPSplitValue;
            // Fund managers load only on the institution's terminal, for the logged-in InstId.
            if (UtilityLoginDetails.GETInstance.IsInstTerminal)
                LoadFundManager(UtilityLoginDetails.GETInstance.InstId);
            LoadMemberTraderList();
            LoadParentInstructionIdList();
        }

        #region Lists and commands
        public ObservableCollection<string> ExchangeList { get; set; }
        public ObservableCollection<FundManagerLookup> FundManagerList { get; set; }
        public ObservableCollection<BrokerLookup> MemberNameList { get; set; }
        public ObservableCollection<string> ParentInstructionIdList { get; set; }
        /// <summary>
        /// Each read builds a new array of the enum's values.
        /// </summary>
        public Array BuySellList => Enum.GetValues(typeof(BuySellFlag));
        public Array PriceConditionList => Enum.GetValues(typeof(PriceConditionType));
        public Array RetentionList => Enum.GetValues(typeof(RetType));
        public Array OrderTypeList => Enum.GetValues(typeof(OrderPriceType));

        private RelayCommand _SubmitCommand, _ClearCommand, _AccountChangedCommand;
        /// <summary>
        /// Each command is created on its first read and reused afterwards.
        /// </summary>
        public RelayCommand SubmitCommand => _SubmitCommand ?? (_SubmitCommand = new RelayCommand(e => Submit()));
        public RelayCommand ClearCommand => _ClearCommand ?? (_ClearCommand = new RelayCommand(e => Clear()));
        public RelayCommand AccountChangedCommand => _AccountChangedCommand ?? (_AccountChangedCommand = new RelayCommand(txtSplitAccountChange));
        #endregion

        #region Form fields
        private string _titleValue = "Split Instruction";
        public string Title
        {
            get { return _titleValue; }
            set { _titleValue = value; NotifyPropertyChanged("Title"); }
        }
        private string _replyMessageValue = null;
        public string ReplyMessage
        {
            get { return _replyMessageValue; }
            set { _replyMessageValue = value; NotifyPropertyChanged("ReplyMessage"); }
        }
        private string _selectedParentInstructionIdValue = null;
        public string SelectedParentInstructionId
        {
            get { return _selectedParentInstructionIdValue; }
            // Setting the parent ID fills the form from that parent through OnParentSelected, so
            // code that sets a split's own values has to set this first or have them overwritten.
            set { _selectedParentInstructionIdValue = value; NotifyPropertyChanged("SelectedParentInstructionId"); OnParentSelected(); }
        }
        private string _splitInstructionIdentifierValue = null;
        public string SplitInstructionIdentifier
        {
            get { return _splitInstructionIdentifierValue; }
            set { _splitInstructionIdentifierValue = value; NotifyPropertyChanged("SplitInstructionIdentifier"); }
        }
        private int _selectedSplitInstructionIdValue = 0;
        public int SelectedSplitInstructionId
        {
            get { return _selectedSplitInstructionIdValue; }
            set { _selectedSplitInstructionIdValue = value; NotifyPropertyChanged("SelectedSplitInstructionId"); }
        }
        private BuySellFlag? _selectedBuySellFlagValue = null;
        public BuySellFlag? SelectedBuySellFlag
        {
            get { return _selectedBuySellFlagValue; }
            set { _selectedBuySellFlagValue = value; NotifyPropertyChanged("SelectedBuySellFlag"); }
        }
        private bool? _isBuySelectedValue = null;
        public bool? IsBuySelected
        {
            get { return _isBuySelectedValue; }
            set { _isBuySelectedValue = value; NotifyPropertyChanged("IsBuySelected"); }
        }
        private string _selectedScripIdValue = null;
        public string SelectedScripId
        {
            get { return _selectedScripIdValue; }
            // Setting the scrip ID runs OnScripSelected, which may update _scripCode.
            set { _selectedScripIdValue = value; NotifyPropertyChanged("SelectedScripId"); OnScripSelected(); }
        }
        private string _companyNameValue = null;
        public string CompanyName
        {
            get { return _companyNameValue; }
            set { _companyNameValue = value; NotifyPropertyChanged("CompanyName"); }
        }
        private string _priceValue = null;
        public string Price
        {
            get { return _priceValue; }
            set { _priceValue = value; NotifyPropertyChanged("Price"); }
        }
        private string _conditionPriceValue = null;
        public string ConditionPrice
        {
            get { return _conditionPriceValue; }
            set { _conditionPriceValue = value; NotifyPropertyChanged("ConditionPrice"); }
        }
        /// <summary>
        /// A new form starts with the CAP price condition, EOD retention and the Limit order type.
        /// </summary>
        private PriceConditionType? _selectedPriceConditionTypeValue = PriceConditionType.CAP;
        public PriceConditionType? SelectedPriceConditionType
        {
            get { return _selectedPriceConditionTypeValue; }
            set { _selectedPriceConditionTypeValue = value; NotifyPropertyChanged("SelectedPriceConditionType"); }
        }
        private RetType _selectedRetaintionTypeValue = RetType.EOD;
        public RetType SelectedRetaintionType
        {
            get { return _selectedRetaintionTypeValue; }
            set { _selectedRetaintionTypeValue = value; NotifyPropertyChanged("SelectedRetaintionType"); }
        }
        private OrderPriceType _selectedOrderTypeValue = OrderPriceType.Limit;
        public OrderPriceType SelectedOrderType
        {
            get { return _selectedOrderTypeValue; }
            set { _selectedOrderTypeValue = value; NotifyPropertyChanged("SelectedOrderType"); }
        }
        private string _parentQuantityValue = null;
        public string ParentQuantity
        {
            get { return _parentQuantityValue; }
            set { _parentQuantityValue = value; NotifyPropertyChanged("ParentQuantity"); }
        }
        private string _parentPendingQuantityValue = null;
        public string ParentPendingQuantity
        {
            get { return _parentPendingQuantityValue; }
            set { _parentPendingQuantityValue = value; NotifyPropertyChanged("ParentPendingQuantity"); }
        }
        private string _splitQuantityValue = null;
        public string SplitQuantity
        {
            get { return _splitQuantityValue; }
            set { _splitQuantityValue = value; NotifyPropertyChanged("SplitQuantity"); }
        }
        private string _disclosedQuantityValue = null;
        public string DisclosedQuantity
        {
            get { return _disclosedQuantityValue; }
            set { _disclosedQuantityValue = value; NotifyPropertyChanged("DisclosedQuantity"); }
        }
        private string _tradedQuantityValue = null;
        public string TradedQuantity
        {
            get { return _tradedQuantityValue; }
            set { _tradedQuantityValue = value; NotifyPropertyChanged("TradedQuantity"); }
        }
        private string _accountValue = null;
        public string Account
        {
            get { return _accountValue; }
            set { _accountValue = value; NotifyPropertyChanged("Account"); }
        }
        private string _instructionValue = null;
        public string Instruction
        {
            get { return _instructionValue; }
            set { _instructionValue = value; NotifyPropertyChanged("Instruction"); }
        }
        private string _internalRemarksForSplitValue = null;
        public string InternalRemarksForSplit
        {
            get { return _internalRemarksForSplitValue; }
            set { _internalRemarksForSplitValue = value; NotifyPropertyChanged("InternalRemarksForSplit"); }
        }
        private bool _isStartTimeValue = true;
        public bool IsStartTime
        {
            get { return _isStartTimeValue; }
            set { _isStartTimeValue = value; NotifyPropertyChanged("IsStartTime"); }
        }
        private bool _isStartTimeNowValue = true;
        public bool IsStartTimeNow
        {
            get { return _isStartTimeNowValue; }
            set { _isStartTimeNowValue = value; NotifyPropertyChanged("IsStartTimeNow"); }
        }
        private bool _isEndTimeEODValue = true;
        public bool IsEndTimeEOD
        {
            get { return _isEndTimeEODValue; }
            set { _isEndTimeEODValue = value; NotifyPropertyChanged("IsEndTimeEOD"); }
        }
        private bool _isEndTimeCustomValue = false;
        public bool IsEndTimeCustom
        {
            get { return _isEndTimeCustomValue; }
            set { _isEndTimeCustomValue = value; NotifyPropertyChanged("IsEndTimeCustom"); }
        }
        private string _durationValue = null;
        public string Duration
        {
            get { return _durationValue; }
            set { _durationValue = value; NotifyPropertyChanged("Duration"); }
        }
        private string _intervalValue = null;
        public string Interval
        {
            get { return _intervalValue; }
            set { _intervalValue = value; NotifyPropertyChanged("Interval"); }
        }
        private bool _isNoneVolumeValue = true;
        public bool IsNoneVolume
        {
            get { return _isNoneVolumeValue; }
            // Each set also runs IsNoneVolumeChanged.
            set { _isNoneVolumeValue = value; NotifyPropertyChanged("IsNoneVolume"); IsNoneVolumeChanged(); }
        }
        private string _maxVolumeValue = null;
        public string MaxVolume
        {
            get { return _maxVolumeValue; }
            set { _maxVolumeValue = value; NotifyPropertyChanged("MaxVolume"); }
        }
        private string _lTPValue = null;
        public string LTP
        {
            get { return _lTPValue; }
            set { _lTPValue = value; NotifyPropertyChanged("LTP"); }
        }
        private string _lTPNSEValue = null;
        public string LTPNSE
        {
            get { return _lTPNSEValue; }
            set { _lTPNSEValue = value; NotifyPropertyChanged("LTPNSE"); }
        }
        private string _setLimitValue = null;
        public string SetLimit
        {
            get { return _setLimitValue; }
            set { _setLimitValue = value; NotifyPropertyChanged("SetLimit"); }
        }
        private string _utilisedLimitValue = null;
        public string UtilisedLimit
        {
            get { return _utilisedLimitValue; }
            set { _utilisedLimitValue = value; NotifyPropertyChanged("UtilisedLimit"); }
        }
        private string _balanceLimitValue = null;
        public string BalanceLimit
        {
            get { return _balanceLimitValue; }
            set { _balanceLimitValue = value; NotifyPropertyChanged("BalanceLimit"); }
        }
        private string _selectedMemberNameValue = null;
        public string SelectedMemberName
        {
            get { return _selectedMemberNameValue; }
            // Each set looks up the broker by name and may replace SelectedMemberTrader, which in
            // turn refreshes the limits.
            set { _selectedMemberNameValue = value; NotifyPropertyChanged("SelectedMemberName"); MemberTraderListFromMemberTraderName(); }
        }
        private string _selectedTraderNameValue = null;
        public string SelectedTraderName
        {
            get { return _selectedTraderNameValue; }
            set { _selectedTraderNameValue = value; NotifyPropertyChanged("SelectedTraderName"); }
        }
        private DealerTraderModel _selectedMemberTraderValue = null;
        public DealerTraderModel SelectedMemberTrader
        {
            get { return _selectedMemberTraderValue; }
            // Each set refreshes SetLimit, UtilisedLimit and BalanceLimit through
            // ShowBrokerLimits.
            set { _selectedMemberTraderValue = value; NotifyPropertyChanged("SelectedMemberTrader"); ShowBrokerLimits(); }
        }
        private FundManagerLookup _selectedFundManagerValue = null;
        public FundManagerLookup SelectedFundManager
        {
            get { return _selectedFundManagerValue; }
            set { _selectedFundManagerValue = value; NotifyPropertyChanged("SelectedFundManager"); }
        }
        private string _selectedExchangeValue = "BOTH";
        public string selectedExchange
        {
            get { return _selectedExchangeValue; }
            set { _selectedExchangeValue = value; NotifyPropertyChanged("selectedExchange"); }
        }
        private string _exchVisibilityValue = "Collapsed";
        public string ExchVisibility
        {
            get { return _exchVisibilityValue; }
            set { _exchVisibilityValue = value; NotifyPropertyChanged("ExchVisibility"); }
        }
        private bool _isCreateSplitInstructionValue = false;
        public bool IsCreateSplitInstruction
        {
            get { return _isCreateSplitInstructionValue; }
            set { _isCreateSplitInstructionValue = value; NotifyPropertyChanged("IsCreateSplitInstruction"); }
        }
        private bool _isCopyParentInstructionValue = false;
        public bool IsCopyParentInstruction
        {
            get { return _isCopyParentInstructionValue; }
            set { _isCopyParentInstructionValue = value; NotifyPropertyChanged("IsCopyParentInstruction"); }
        }
        private bool _isUpdateSplitInstructionValue = false;
        public bool IsUpdateSplitInstruction
        {
            get { return _isUpdateSplitInstructionValue; }
            set { _isUpdateSplitInstructionValue = value; NotifyPropertyChanged("IsUpdateSplitInstruction"); }
        }
        private bool _isPriceEnabledValue = true;
        public bool IsPriceEnabled
        {
            get { return _isPriceEnabledValue; }
            set { _isPriceEnabledValue = value; NotifyPropertyChanged("IsPriceEnabled"); }
        }
        private bool _isSplitquantityEnabledValue = true;
        public bool IsSplitquantityEnabled
        {
            get { return _isSplitquantityEnabledValue; }
            set { _isSplitquantityEnabledValue = value; NotifyPropertyChanged("IsSplitquantityEnabled"); }
        }
        private bool _isParentquantityEnabledValue = true;
        public bool IsParentquantityEnabled
        {
            get { return _isParentquantityEnabledValue; }
            set { _isParentquantityEnabledValue = value; NotifyPropertyChanged("IsParentquantityEnabled"); }
        }
        #endregion

        #region Lists
        /// <summary>"New Parent" and the IDs of the parents kept (ParentInstructionMemory).</summary>
        public void LoadParentInstructionIdList()
        {
            // The list is rebuilt from scratch: "New Parent" first, then the kept parent IDs in
            // ascending numeric order, e.g. keys 12, 3 and 7 give New Parent, 3, 7, 12 rather than
            // the text order 12, 3, 7.
            ParentInstructionIdList.Clear();
            ParentInstructionIdList.Add(newParentInstructionConstant);
            foreach (int parentID in MainWindowVM.GetInstance.ParentInstructionMemory.Keys.OrderBy(x => x))
                ParentInstructionIdList.Add(parentID.ToString());
        }

        /// <summary>
        /// The brokers the user may split to: on the institution's terminal those mapped to the
        /// dealer (MappedDealersTraders), else every trader admin kept in TraderMemory.
        /// </summary>
        public void LoadMemberTraderList()
        {
            MemberNameList.Clear();
            // Only entries with DealerTraderId 0 are taken.
            IEnumerable<DealerTraderModel> brokers = MainWindowVM.GetInstance.TraderMemory.Values.Where(x => x.DealerTraderId == 0);
            // On the institution's terminal the brokers are narrowed to MappedDealersTraders, but
            // only when that list has entries; an empty mapping leaves every broker in.
            if (UtilityLoginDetails.GETInstance.IsInstTerminal && MainWindowVM.GetInstance.MappedDealersTraders.Count > 0)
                brokers = brokers.Where(x => MainWindowVM.GetInstance.MappedDealersTraders.Contains(x.UserMemberId));
            foreach (DealerTraderModel broker in brokers.OrderBy(x => x.InstituteName))
            {
                // A broker ID already added is skipped, so each broker appears once even when
                // TraderMemory holds several matching entries.
                if (MemberNameList.Any(x => x.BrokerId == broker.UserMemberId))
                    continue;
                // The logged-in flag is "1" when the broker's empanelment has a LoginStatusCount
                // above 0, and "0" when it has none or no empanelment is found.
                BrokerEmpanelmentModel empanelment = MainWindowVM.GetInstance.BrokerEmpanelmentMemory.Values.FirstOrDefault(x => x.BrokerId == broker.UserMemberId);
                MemberNameList.Add(new BrokerLookup
                {
                    BrokerId = broker.UserMemberId,
                    BrokerName = broker.InstituteName,
                    IsBrokerLoggedIn = empanelment != null && empanelment.LoginStatusCount > 0 ? "1" : "0",
                });
            }
        }

        /// <summary>Takes the broker named on the form as the split's member trader.</summary>
        public void MemberTraderListFromMemberTraderName()
        {
            // An empty or null name leaves the current member trader as it is.
            if (string.IsNullOrEmpty(SelectedMemberName))
                return;
            DealerTraderModel broker = FindBroker(SelectedMemberName);
            // The reference check avoids setting the same broker again, which would rerun
            // ShowBrokerLimits; an unknown name changes nothing.
            if (broker != null && !ReferenceEquals(broker, SelectedMemberTrader))
                SelectedMemberTrader = broker;
        }

        /// <summary>The same for a quick-split row: the broker chosen on the quick split.</summary>
        public void MemberTraderListFromMemberTraderName_SplitBatch(string brokerName)
        {
            // The "Same_Broker" choice is replaced with the name stored by
            // SetBrokerForRadnomization once a broker has been stored; before that, the text
            // "Same_Broker" is itself looked up as a name.
            if (brokerName == Common.Enumerations.SendTo.Same_Broker.ToString() && _randomizationBrokerId > 0)
                brokerName = _randomizationBrokerName;
            DealerTraderModel broker = FindBroker(brokerName);
            // A name that matches no broker leaves SelectedMemberTrader unchanged.
            if (broker != null)
                SelectedMemberTrader = broker;
        }

        private static DealerTraderModel FindBroker(string brokerName)
        {
            // Matches the full name or the short name, ignoring case; among several matches the
            // lowest DealerTraderId wins, so an entry with 0 is taken before higher IDs.
            return MainWindowVM.GetInstance.TraderMemory.Values
                .Where(x => string.Equals(x.InstituteName, brokerName, StringComparison.OrdinalIgnoreCase) || string.Equals(x.ShortName, brokerName, StringComparison.OrdinalIgnoreCase))
                .OrderBy(x => x.DealerTraderId)
                .FirstOrDefault();
        }

        /// <summary>Keeps the broker a quick split went to, for the "Same_Broker" choice.</summary>
        private void SetBrokerForRadnomization(int brokerId, string brokerName)
        {
            _randomizationBrokerId = brokerId;
            _randomizationBrokerName = brokerName;
        }

        /// <summary>Shows the value limit, the utilised limit and the balance of the broker chosen.</summary>
        private void ShowBrokerLimits()
        {
            DealerTraderModel broker = SelectedMemberTrader;
            // With no broker, or no empanelment for it, all three limits show "0".
            BrokerEmpanelmentModel empanelment = broker == null ? null : MainWindowVM.GetInstance.BrokerEmpanelmentMemory.Values.FirstOrDefault(x => x.BrokerId == broker.UserMemberId);
            if (empanelment == null)
            {
                SetLimit = UtilisedLimit = BalanceLimit = "0";
                return;
            }
            SetLimit = Convert.ToString(empanelment.ValueLimit);
            UtilisedLimit = Convert.ToString(empanelment.UtilizedLimit);
            // The balance is the value limit minus the utilised limit, e.g. 1000000 and 250000
            // give 750000.
            BalanceLimit = Convert.ToString(empanelment.ValueLimit - empanelment.UtilizedLimit);
        }

        /// <summary>
        /// Lets other classes redo ShowBrokerLimits for the broker already chosen.
        /// </summary>
        public void UpdateLimits()
        {
            ShowBrokerLimits();
        }

        /// <summary>Fills the parent's values when a parent is chosen ("New Parent" clears them).</summary>
        private void OnParentSelected()
        {
            int parentID;
            ParentInstructionModel parent;
            // IsCreateSplitInstruction is true only while "New Parent" is chosen.
            IsCreateSplitInstruction = SelectedParentInstructionId == newParentInstructionConstant;
            // "New Parent", text that is not a number, or an ID not kept only unlocks the parent
            // quantity and leaves the earlier values on the form.
            if (!int.TryParse(SelectedParentInstructionId, out parentID) || !MainWindowVM.GetInstance.ParentInstructionMemory.TryGetValue(parentID, out parent) || parent == null)
            {
                IsParentquantityEnabled = true;
                return;
            }
            // Setting SelectedScripId runs OnScripSelected first; the parent's ScripCode then
            // overwrites _scripCode, and TryParse sets it to 0 when that text does not parse.
            SelectedScripId = parent.ScripID;
            long.TryParse(parent.ScripCode, out _scripCode);
            ParentQuantity = parent.Quantity;
            ParentPendingQuantity = parent.PendingQuantity;
            // Any BuyOrSell other than "S" counts as a buy.
            SelectedBuySellFlag = parent.BuyOrSell == "S" ? BuySellFlag.S : BuySellFlag.B;
            Price = parent.Price;
            ConditionPrice = parent.ConditionPrice;
            SelectedPriceConditionType = parent.PriceCondition;
            Account = parent.Account;
            // The parent quantity locks while a kept parent is chosen.
            IsParentquantityEnabled = false;
        }

        /// <summary>Takes the scrip code of the scrip ID entered.</summary>
        private void OnScripSelected()
        {
            if (string.IsNullOrEmpty(SelectedScripId))
                return;
            long code = Common.CommonFunctions.GetScripCodeFromScripID(SelectedScripId);
            // A code of 0 or less keeps the earlier _scripCode.
            if (code > 0)
                _scripCode = code;
        }

        /// <summary>Reads the last traded prices of the scrip from the broadcast memory.</summary>
        private void GetTouchline()
        {
            // With no scrip code there is no lookup, and LTP keeps its earlier value.
            if (_scripCode <= 0)
                return;
            LTP = Common.CommonFunctions.GetLTPBCast(Convert.ToInt32(_scripCode));
            // Item1 of the returned tuple is kept in ParentSplitNSEScripcode.
            ParentSplitNSEScripcode = Common.CommonFunctions.GetNSEScripCodeForZALVITROScripCode(_scripCode).Item1;
        }
        #endregion

        #region Checks before sending
        /// <summary>Set by ValidationForStartTimetoCurrentTime: the custom times are usable.</summary>
        private bool CurrentTimeIsGraterthanStartTime;

        /// <summary>
        /// A split may go to an empanelled broker only while its empanelment is active.
        /// </summary>
        public bool VerifySelectedBrokerStatus(string brokerName)
        {
            // A name that matches no broker fails with "Select a broker.".
            DealerTraderModel broker = FindBroker(brokerName);
            if (broker == null)
            {
                ReplyMessage = "Select a broker.";
                return false;
            }
            BrokerEmpanelmentModel empanelment = MainWindowVM.GetInstance.BrokerEmpanelmentMemory.Values.FirstOrDefault(x => x.BrokerId == broker.UserMemberId);
            // A broker without an empanelment record passes; one with a record passes only when
            // its status equals Active, and otherwise ReplyMessage gets SplitToSusBroker.
            if (empanelment != null && empanelment.EmpaneledBrokerStatus != (short)Common.Enumerations.Order.EmpanelmentStatus.Active)
            {
                ReplyMessage = SplitToSusBroker;
                return false;
            }
            return true;
        }

        /// <summary>
        /// A custom start time must lie ahead of now, and a custom end time after the start.
        /// </summary>
        private void ValidationForStartTimetoCurrentTime(int parentInstructionID, int splitInstructionID)
        {
            // Starts true and either failed check sets it false, so callers read it after this
            // returns.
            CurrentTimeIsGraterthanStartTime = true;
            TimeSpan now = DateTime.Now.TimeOfDay;
            // With IsStartTime the start is taken as now, so a custom end time is checked against
            // the current time.
            TimeSpan start = now;
            if (!IsStartTime)
            {
                // A custom start must parse as a time of day and be later than now, e.g. at 10:30
                // a start of 10:15 fails; having no view also fails, and the end time is then not
                // checked.
                if (institutionSplitInstructionView == null || !TimeSpan.TryParse(institutionSplitInstructionView.CustomTimerStartTime.Text, out start) || start <= now)
                {
                    ReplyMessage = "Start time should be greater than current time.";
                    CurrentTimeIsGraterthanStartTime = false;
                    return;
                }
            }
            // A custom end must be later than the start; e.g. a start and an end both of 10:45
            // fail because equal is not later.
            if (IsEndTimeCustom)
            {
                TimeSpan end;
                if (institutionSplitInstructionView == null || !TimeSpan.TryParse(institutionSplitInstructionView.CustomTimerEndTime.Text, out end) || end <= start)
                {
                    ReplyMessage = "End time should be greater than start time.";
                    CurrentTimeIsGraterthanStartTime = false;
                }
            }
        }
        #endregion

        #region Quick split and bulk change queues
        /// <summary>Builds the split of one quick-split row and queues it; false when it can't be built.</summary>
        public bool ParentQuickSplitModelList(ParentQuickSplitModel row)
        {
            // A row that CreateQuickSplitInstructionModel cannot turn into a split returns false
            // and is not queued.
            MainInstructionModel split = CreateQuickSplitInstructionModel(row);
            if (split == null)
                return false;
            _quickSplitQueue.Enqueue(split);
            return true;
        }

        /// <summary>Sends the next queued quick split; the reply sends the one after.</summary>
        public void SubmitParentQuickSplit()
        {
            // An empty queue ends the run: IsSplitInstructionSubmited and ParentQuickSplitEnable
            // are set true again.
            if (_quickSplitQueue.Count == 0)
            {
                IsSplitInstructionSubmited = true;
                ParentQuickSplitVM.GetInstance.ParentQuickSplitEnable = true;
                return;
            }
            // The split taken off the queue is kept both locally and in MemoryManager before
            // sending, because ParentQuickSplitStatusUpdate reads MemoryManager to find the row
            // the reply belongs to.
            localDummySplitInstructionModel = _quickSplitQueue.Dequeue();
            MemoryManager.DummySplitInstructionModel = localDummySplitInstructionModel;
            SendETI4032(localDummySplitInstructionModel);
        }

        /// <summary>Builds the changed split of one bulk-change row and queues it.</summary>
        public void Bulk_ConditionPrice_List(SplitBulkChangeModel row)
        {
            MainInstructionModel split = CreateBulkSplitInstructionModel(row);
            if (split == null)
                return;
            // Kept in the list as well as the queue; the list is emptied only when the queue runs
            // out.
            localDummyBulkSplitInstructionModel.Add(split);
            _bulkSplitQueue.Enqueue(split);
        }

        /// <summary>Sends the next queued bulk change; the reply sends the one after.</summary>
        public void SubmitBulkSplit()
        {
            // An empty queue ends the bulk run and clears the list of queued changes.
            if (_bulkSplitQueue.Count == 0)
            {
                IsSplitInstructionSubmited = true;
                localDummyBulkSplitInstructionModel.Clear();
                return;
            }
            // Stored locally and in MemoryManager before sending, where SplitBulkStatusUpdate
            // finds the row by split ID.
            localDummySplitInstructionModel = _bulkSplitQueue.Dequeue();
            MemoryManager.DummySplitInstructionModel = localDummySplitInstructionModel;
            SendETI4032(localDummySplitInstructionModel);
        }

        /// <summary>
        /// Shows the reply of the quick split just answered on its row (a rejection shows the
        /// server's text, an accepted split its status) and sends the next one.
        /// </summary>
        private void ParentQuickSplitStatusUpdate(short status, string text)
        {
            MainInstructionModel sent = MemoryManager.DummySplitInstructionModel;
            // The first quick split row with the sent split's ParentInstructionID receives the
            // reply; with nothing stored, no row is updated.
            ParentQuickSplitModel row = sent == null ? null : ParentQuickSplitVM.ParentQuickSplitCollection.FirstOrDefault(x => x.ParentInstructionID == sent.ParentInstructionID);
            if (row != null)
            {
                bool accepted = status == (short)EnumParentQuickSplit.Error && sent.SplitInstructionID > 0 && MainWindowVM.GetInstance.SplitInstructionMemory.ContainsKey(sent.SplitInstructionID);
                // The row shows either "Split <ID> submitted" or the reply's own text.
                row.InstructionStatus = accepted ? "Split " + sent.SplitInstructionID + " submitted" : text;
            }
            // The next queued split is sent whether or not a row was found or the reply was an
            // acceptance, so one rejection does not stop the run.
            SubmitParentQuickSplit();
        }

        /// <summary>The same for the bulk price change: the row's reply, then the next change.</summary>
        private void SplitBulkStatusUpdate(short status, string text)
        {
            MainInstructionModel sent = MemoryManager.DummySplitInstructionModel;
            // Bulk rows are matched by the sent split's ID rather than by parent.
            SplitBulkChangeModel row = sent == null ? null : SplitPriceBulkChangeVM.SplitBulkChangeCollection.FirstOrDefault(x => x.SplitInstructionId == sent.SplitInstructionID);
            if (row != null)
            {
                bool accepted = status == (short)EnumSplitBulk.Error && MainWindowVM.GetInstance.SplitInstructionMemory.ContainsKey(sent.SplitInstructionID);
                row.Reply = accepted ? "Updated" : text;
            }
            // As with quick splits, the next change is sent whatever this reply was.
            SubmitBulkSplit();
        }
        #endregion
    }
}
