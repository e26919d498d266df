/*
 * Holds the bindable state of the order slicing window for the partial OrderSlicingViewModel:
 * drop-down lists, order and slicing fields, working flags and counts, and the button commands.
 * Most setters with side effects store the value, raise NotifyPropertyChanged and then call an
 * On...Changed handler, so a value set from code runs the same recalculation as user input. The
 * constructor raises _isInitialLoad while it seeds the defaults. It loads the saved slicing
 * settings before those defaults are assigned, and only then subscribes to order replies and
 * client-profile changes. The Slice command validates the entries and then prepares the slices
 * into OrderSlicedList.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.Processor.Order;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using static CommonFrontEnd.Common.Enumerations;
using static CommonFrontEnd.Common.Enumerations.Order;

namespace CommonFrontEnd.ViewModel.Order
{
    /// <summary>
    /// The order slicing window's state: the fields it shows, the counts of the slicing, the
    /// commands of its buttons, and the handlers each field's change runs.
    /// </summary>
    public partial class OrderSlicingViewModel
    {
        #region Instance
        private static OrderSlicingViewModel _getInstance;
        /// <summary>
        /// Created on first read and kept for the life of the process. Any instance built directly
        /// through the public constructor adds its own reply and profile subscriptions.
        /// </summary>
        public static OrderSlicingViewModel GetInstance
        {
            get
            {
                if (_getInstance == null)
                    _getInstance = new OrderSlicingViewModel();
                return _getInstance;
            }
        }

        /// <summary>
        /// Message category of the slicing checks.
        /// </summary>
        private const string OrdSlice = "ORDER SLICING";

        /// <summary>
        /// Shortest time between two time-based slices.
        /// </summary>
        private static readonly TimeSpan MinimumTimeSpan = TimeSpan.FromSeconds(20);

        /// <summary>
        /// Reloads the settings after the slicing settings window saved them.
        /// </summary>
        public Action refreshDelegate;

        public OrderSlicingViewModel()
        {
            // Raised before any default is assigned, so handlers that check IsInitialLoad, such as
            // OnQuantityChanged, can tell they are running during construction.
            _isInitialLoad = true;
            // Only these two segments are offered. The same ZALVITRO value is selected further
            // down.
            SegmentList = new List<string> { SegmentId.ZALVITRO.ToString(), SegmentId.BOWNSE.ToString() };
            BuySellList = Enum.GetValues(typeof(BuySellFlag)).Cast<BuySellFlag>().ToList();
            SliceTypeList = Enum.GetValues(typeof(SliceType)).Cast<SliceType>().ToList();
            OrderTypeList = Enum.GetValues(typeof(OrderPriceType)).Cast<OrderPriceType>().ToList();
            RetentionList = Enum.GetValues(typeof(RetType)).Cast<RetType>().ToList();
            OrderSlicedList = new ObservableCollection<OrderModel>();
            PopulateCLientType();
            // The delegate points at the settings reload, so a caller that invokes refreshDelegate
            // re-reads MaxValue, the disclosed percentage and the retention.
            refreshDelegate = RefreshOrderSlicingSettings;
            // Runs before the defaults below, so CustomDisclosedQuantity and
            // SelectedRetaintionType come from the saved settings and _maxValue is ready for the
            // value limits.
            RefreshOrderSlicingSettings();
            // Goes through the setter, so ControlEnableDisable and PopulateClientIdInputInstant
            // already run for the initial segment.
            SelectedSegment = SegmentId.ZALVITRO.ToString();
            SelectedBuySellFlag = BuySellFlag.B;
            SelectedOrderType = OrderPriceType.Limit;
            SelectedSliceType = SliceType.Normal;
            // The field starts false and the setter skips unchanged values, so this assignment
            // does run OnIsQuantityChanged.
            IsQuantity = true;
            IsAuto = true;
            // Lowered only after every default is set. Later field changes run their handlers in
            // full.
            _isInitialLoad = false;
            // Subscribed last, so replies and profile changes cannot reach a half-initialised
            // instance. Neither subscription is removed in this class.
            OrderProcessor.OnOrderResponse += ProcessOrderSliceResponce;
            ViewModel.Profiling.ClientProfilingVM.OnClientProfilingChange += PopulateClientIdInputInstant;
        }
        #endregion

        #region Lists
        public List<string> SegmentList { get; }
        public List<BuySellFlag> BuySellList { get; }
        public List<SliceType> SliceTypeList { get; }
        public List<OrderPriceType> OrderTypeList { get; }
        public List<RetType> RetentionList { get; }
        public ObservableCollection<int> InstructionIdentifierList { get; } = new ObservableCollection<int>();

        private ObservableCollection<OrderModel> _orderSlicedList;
        /// <summary>
        /// The slices made, as the grid shows them.
        /// </summary>
        public ObservableCollection<OrderModel> OrderSlicedList { get { return _orderSlicedList; } set { _orderSlicedList = value; NotifyPropertyChanged("OrderSlicedList"); } }

        private List<string> _clientIDinputlst, _bowClientIDinputlst;
        public List<string> ClientIDinputlst { get { return _clientIDinputlst; } set { _clientIDinputlst = value; NotifyPropertyChanged("ClientIDinputlst"); } }
        public List<string> BOWClientIDinputlst { get { return _bowClientIDinputlst; } set { _bowClientIDinputlst = value; NotifyPropertyChanged("BOWClientIDinputlst"); } }

        private BindingList<string> _clienttypelst;
        public BindingList<string> Clienttypelst { get { return _clienttypelst; } set { _clienttypelst = value; NotifyPropertyChanged("Clienttypelst"); } }

        /// <summary>
        /// Scrip ids the segment allows; empty when any scrip of the masters is allowed.
        /// </summary>
        private List<string> _scripSymLst = new List<string>();
        #endregion

        #region Order fields
        private string _selectedSegment;
        public string SelectedSegment
        {
            get { return _selectedSegment; }
            // The value is stored and announced before ControlEnableDisable and
            // PopulateClientIdInputInstant run. PopulateClientIdInputInstant takes no argument, so
            // it can read the new segment from the property.
            set
            {
                _selectedSegment = value;
                NotifyPropertyChanged("SelectedSegment");
                ControlEnableDisable(value);
                PopulateClientIdInputInstant();
            }
        }

        private bool _isInstituteInstruction;
        public bool IsInstituteInstruction { get { return _isInstituteInstruction; } set { _isInstituteInstruction = value; NotifyPropertyChanged("IsInstituteInstruction"); } }

        private int? _selectedInstructionIdentifier;
        public int? SelectedInstructionIdentifier { get { return _selectedInstructionIdentifier; } set { _selectedInstructionIdentifier = value; NotifyPropertyChanged("SelectedInstructionIdentifier"); } }

        private BuySellFlag _selectedBuySellFlag;
        /// <summary>
        /// Each change of side empties the slice grid and both slicing messages, so slices made
        /// before the change are not kept.
        /// </summary>
        public BuySellFlag SelectedBuySellFlag { get { return _selectedBuySellFlag; } set { _selectedBuySellFlag = value; NotifyPropertyChanged("SelectedBuySellFlag"); ClearOrderSliceList(); } }

        private string _scripCodeId;
        /// <summary>
        /// The scrip code or scrip id entered.
        /// </summary>
        public string ScripCodeId
        {
            get { return _scripCodeId; }
            set
            {
                _scripCodeId = value;
                NotifyPropertyChanged("ScripCodeId");
                // Runs on every assignment, including an empty or unchanged value.
                OnScripCodeIdChanged();
            }
        }

        private string _lastTradedPrice;
        public string LastTradedPrice
        {
            get { return _lastTradedPrice; }
            set
            {
                _lastTradedPrice = value;
                NotifyPropertyChanged("LastTradedPrice");
                OnLastTradedPriceChanged();
            }
        }

        private decimal? _price;
        public decimal? Price { get { return _price; } set { _price = value; NotifyPropertyChanged("Price"); } }

        private bool _isQuantity;
        /// <summary>
        /// True when the order is entered as a quantity, false when as a value (in lacs).
        /// </summary>
        public bool IsQuantity
        {
            get { return _isQuantity; }
            set
            {
                // An unchanged value returns early without notifying or rerunning
                // OnIsQuantityChanged. The other setters here that call a handler rerun it on
                // every assignment.
                if (_isQuantity == value)
                    return;
                _isQuantity = value;
                NotifyPropertyChanged("IsQuantity");
                OnIsQuantityChanged();
            }
        }

        private string _quantity;
        public string Quantity
        {
            get { return _quantity; }
            set
            {
                _quantity = value;
                NotifyPropertyChanged("Quantity");
                // OnQuantityChanged does nothing while IsInitialLoad is true; otherwise it
                // revalidates the text and recomputes the limits.
                OnQuantityChanged();
            }
        }

        private string _value;
        /// <summary>
        /// The order value in lacs.
        /// </summary>
        public string Value
        {
            get { return _value; }
            set
            {
                _value = value;
                NotifyPropertyChanged("Value");
                OnValueChanged();
            }
        }

        private string _clientCodeId;
        public string ClientCodeId
        {
            get { return _clientCodeId; }
            set
            {
                _clientCodeId = value;
                NotifyPropertyChanged("ClientCodeId");
                OnClientCodeIdChanged();
            }
        }

        private string _bowShortClientSelectedText;
        public string BOWShortClientSelectedText
        {
            get { return _bowShortClientSelectedText; }
            set
            {
                _bowShortClientSelectedText = value;
                NotifyPropertyChanged("BOWShortClientSelectedText");
                // Runs the same handler as ClientCodeId, so both client inputs feed one check.
                OnClientCodeIdChanged();
            }
        }

        private string _selectedClientType;
        public string SelectedClientType { get { return _selectedClientType; } set { _selectedClientType = value; NotifyPropertyChanged("SelectedClientType"); } }

        private string _cpCode;
        public string CPCode { get { return _cpCode; } set { _cpCode = value; NotifyPropertyChanged("CPCode"); } }

        /// <summary>
        /// Client type and CP code as the CP code check returned them.
        /// </summary>
        public string ValidClientType;
        public string ValidCPCode;

        private RetType _selectedRetaintionType;
        public RetType SelectedRetaintionType { get { return _selectedRetaintionType; } set { _selectedRetaintionType = value; NotifyPropertyChanged("SelectedRetaintionType"); } }

        private int? _marketLot;
        public int? MarketLot { get { return _marketLot; } set { _marketLot = value; NotifyPropertyChanged("MarketLot"); } }

        private int? _customDisclosedQuantity;
        /// <summary>
        /// Disclosed quantity of each slice, in percent of the slice.
        /// </summary>
        public int? CustomDisclosedQuantity { get { return _customDisclosedQuantity; } set { _customDisclosedQuantity = value; NotifyPropertyChanged("CustomDisclosedQuantity"); } }

        private OrderPriceType _selectedOrderType;
        public OrderPriceType SelectedOrderType
        {
            get { return _selectedOrderType; }
            set
            {
                _selectedOrderType = value;
                NotifyPropertyChanged("SelectedOrderType");
                // Runs on every assignment, like the other handler-backed setters.
                OnSelectedOrderPriceTypeChanged();
            }
        }

        private bool _isMarket, _isLimit, _isFixNatureOfPrice;
        public bool IsMarket { get { return _isMarket; } set { _isMarket = value; NotifyPropertyChanged("IsMarket"); } }
        public bool IsLimit { get { return _isLimit; } set { _isLimit = value; NotifyPropertyChanged("IsLimit"); } }
        public bool IsFixNatureOfPrice { get { return _isFixNatureOfPrice; } set { _isFixNatureOfPrice = value; NotifyPropertyChanged("IsFixNatureOfPrice"); } }

        private string _marketProtection;
        public string MarketProtection
        {
            get { return _marketProtection; }
            set
            {
                _marketProtection = value;
                NotifyPropertyChanged("MarketProtection");
                OnMarketProtectionChanged();
            }
        }
        #endregion

        #region Slicing fields
        private SliceType _selectedSliceType;
        public SliceType SelectedSliceType
        {
            get { return _selectedSliceType; }
            set
            {
                _selectedSliceType = value;
                NotifyPropertyChanged("SelectedSliceType");
                // The slice type handler runs even when the same type is chosen again.
                OnSelectedSliceTypeChanged();
            }
        }

        private string _selectedSliceTypeName;
        public string SelectedSliceTypeName { get { return _selectedSliceTypeName; } set { _selectedSliceTypeName = value; NotifyPropertyChanged("SelectedSliceTypeName"); } }

        private bool _isAuto;
        /// <summary>
        /// True: the slices follow from the limits; false: the user gives their number or size.
        /// </summary>
        public bool IsAuto
        {
            get { return _isAuto; }
            set
            {
                _isAuto = value;
                NotifyPropertyChanged("IsAuto");
                // Unlike IsQuantity, this setter has no equality check, so setting the same value
                // reruns OnIsAutoChanged.
                OnIsAutoChanged();
            }
        }

        private bool _isManualSlice, _isSlicing, _isTimeBased, _isVolumeBased, _isTimeBasedTimer, _canSliceAuto;
        /// <summary>
        /// In manual slicing: true when the number of slices is given, false when their quantity.
        /// </summary>
        public bool IsManualSlice { get { return _isManualSlice; } set { _isManualSlice = value; NotifyPropertyChanged("IsManualSlice"); } }
        public bool IsSlicing { get { return _isSlicing; } set { _isSlicing = value; NotifyPropertyChanged("IsSlicing"); } }
        public bool IsTimeBased { get { return _isTimeBased; } set { _isTimeBased = value; NotifyPropertyChanged("IsTimeBased"); } }
        public bool IsVolumeBased { get { return _isVolumeBased; } set { _isVolumeBased = value; NotifyPropertyChanged("IsVolumeBased"); } }
        public bool IsTimeBasedTimer { get { return _isTimeBasedTimer; } set { _isTimeBasedTimer = value; NotifyPropertyChanged("IsTimeBasedTimer"); } }
        public bool CanSliceAuto { get { return _canSliceAuto; } set { _canSliceAuto = value; NotifyPropertyChanged("CanSliceAuto"); } }

        private string _sliceCount;
        public string SliceCount
        {
            get { return _sliceCount; }
            set
            {
                _sliceCount = value;
                NotifyPropertyChanged("SliceCount");
                OnSliceCountChanged();
            }
        }

        private string _sliceQuantity;
        public string SliceQuantity
        {
            get { return _sliceQuantity; }
            set
            {
                _sliceQuantity = value;
                NotifyPropertyChanged("SliceQuantity");
                OnSliceQuantityChanged();
            }
        }

        /// <summary>
        /// Kept as text for the bound boxes. Consumers parse them, as
        /// getPossibleNumberOfSlicesInterval does with the duration and interval.
        /// </summary>
        private string _durationInSeconds, _intervalInSeconds, _maxVolume, _displayIntervalMessage;
        public string DurationInSeconds { get { return _durationInSeconds; } set { _durationInSeconds = value; NotifyPropertyChanged("DurationInSeconds"); } }
        public string IntervalInSeconds { get { return _intervalInSeconds; } set { _intervalInSeconds = value; NotifyPropertyChanged("IntervalInSeconds"); } }
        public string MaxVolume { get { return _maxVolume; } set { _maxVolume = value; NotifyPropertyChanged("MaxVolume"); } }
        public string DisplayIntervalMessage { get { return _displayIntervalMessage; } set { _displayIntervalMessage = value; NotifyPropertyChanged("DisplayIntervalMessage"); } }

        /// <summary>
        /// The number of time-based slices the duration and the interval give.
        /// </summary>
        private string getPossibleNumberOfSlicesInterval
        {
            get
            {
                int duration, interval;
                // Integer division: 125 seconds with a 20-second interval gives "6". A missing or
                // non-numeric value, or an interval of zero or less, gives "0".
                if (int.TryParse(DurationInSeconds, out duration) && int.TryParse(IntervalInSeconds, out interval) && interval > 0)
                    return (duration / interval).ToString();
                return "0";
            }
        }

        private string _minimumNumberOfSlices, _maximumQuantityPerSlice, _fullSlicedMessage, _partialSlicedMessage;
        public string MinimumNumberOfSlices { get { return _minimumNumberOfSlices; } set { _minimumNumberOfSlices = value; NotifyPropertyChanged("MinimumNumberOfSlices"); } }
        public string MaximumQuantityPerSlice { get { return _maximumQuantityPerSlice; } set { _maximumQuantityPerSlice = value; NotifyPropertyChanged("MaximumQuantityPerSlice"); } }
        public string FullSlicedMessage { get { return _fullSlicedMessage; } set { _fullSlicedMessage = value; NotifyPropertyChanged("FullSlicedMessage"); } }
        public string PartialSlicedMessage { get { return _partialSlicedMessage; } set { _partialSlicedMessage = value; NotifyPropertyChanged("PartialSlicedMessage"); } }

        private string _errorMessage;
        public string ErrorMessage { get { return _errorMessage; } set { _errorMessage = value; NotifyPropertyChanged("ErrorMessage"); } }

        /// <summary>
        /// Visibility is bound as text. The window starts with the first client box and the EQ part
        /// shown and the other two hidden.
        /// </summary>
        private string _shortClientDdVisible = "Visible", _bowShortClientDdVisible = "Hidden", _isEQvisible = "Visible", _isNsevisible = "Hidden";
        public string ShortClient_ddVisible { get { return _shortClientDdVisible; } set { _shortClientDdVisible = value; NotifyPropertyChanged("ShortClient_ddVisible"); } }
        public string BOWShortClient_ddVisible { get { return _bowShortClientDdVisible; } set { _bowShortClientDdVisible = value; NotifyPropertyChanged("BOWShortClient_ddVisible"); } }
        public string IsEQvisible { get { return _isEQvisible; } set { _isEQvisible = value; NotifyPropertyChanged("IsEQvisible"); } }
        public string IsNsevisible { get { return _isNsevisible; } set { _isNsevisible = value; NotifyPropertyChanged("IsNsevisible"); } }

        private bool _segmentListEnabled = true;
        /// <summary>
        /// False while an institution instruction fixes the segment.
        /// </summary>
        public bool SegmentListEnabled { get { return _segmentListEnabled; } set { _segmentListEnabled = value; NotifyPropertyChanged("SegmentListEnabled"); } }

        public bool IsScripCodeChanged { get; set; }
        public bool IsCalledFromMenuBar { get; set; }
        public bool IsSettingChanged { get; set; }
        #endregion

        #region Working state
        /// <summary>
        /// Public message and category pair beside the private pair and the temporary pairs below
        /// for the fully and partially sliced lists.
        /// </summary>
        public string Validate_Message = string.Empty;
        public string Message_Category = string.Empty;
        private string _validateMessage = string.Empty;
        private string _messageCategory = string.Empty;
        private string tempFullySliceList_Validate_Message = string.Empty;
        private string tempFullySliceList_Message_Category = string.Empty;
        private string tempPartialSliceList_Validate_Message = string.Empty;
        private string tempPartialSliceList_Message_Category = string.Empty;
        /// <summary>
        /// Both start true and are only meant to turn false when a check on the matching temporary
        /// list fails.
        /// </summary>
        private bool validateTempFullySliceListOrderSetting = true;
        private bool validateTempPartialSliceListOrderSetting = true;

        private string _scripCode, _scripId, _scripCodeForMarketLot, _actualScripCode, _actualScripId, _actualScripCodeId, _clientName, _maximumNumberOfSlices;
        private decimal? _lastTradedPriceConverted;
        private bool _scripChanged, _isScripCode, _isValidScipCodeId, _isClear, _isDontChangeValue, _isValueChangedAfterError, _isReduceParentOrderQauntity;
        private bool _isInitialLoad, _isBusyLoading, _isRetainClientZalvitro, _ShortClientIDNseCheck;
        /// <summary>
        /// Nullable, so the window can show no message state as well as success or failure.
        /// </summary>
        private bool? _isSuccessMessage;
        private bool sliceCountUpgrade, slicequantityUpgrade;

        private int _fullySlicedCount, _partialSlicedCount, _sliceCountAsPerSliceQuantity, _finalOrderSliceCount;
        /// <summary>
        /// Quantity totals are long while slice counts are int, so summed quantities have the wider
        /// range.
        /// </summary>
        private long _fullySlicedQuantityCount, _partialSlicedQuantityCount;
        private int busyLoadCount, itemNotRemoveCount, counter;

        /// <summary>
        /// The slicing settings: the largest value of one order (in lacs, and in rupees) and the
        /// disclosed quantity in percent.
        /// </summary>
        private long _maxValue, getMaxValue, _disclosedQuanity;

        private OrderRequestProcessor orderRequestProcessor;
        #endregion

        #region Commands
        private RelayCommand _sliceCommand, _submitCommand, _clearCommand, _settingCommand, _bestFiveCommand, _timeBasedExecutionCommand;
        /// <summary>
        /// Each command is created on first read and then reused, so the view always binds to the
        /// same instance.
        /// </summary>
        public RelayCommand SliceCommand => _sliceCommand ?? (_sliceCommand = new RelayCommand(e => SliceOrder()));
        /// <summary>
        /// Passes the command parameter straight to Submit, unlike SliceCommand, which ignores it.
        /// </summary>
        public RelayCommand SubmitCommand => _submitCommand ?? (_submitCommand = new RelayCommand(e => Submit(e)));
        public RelayCommand ClearCommand => _clearCommand ?? (_clearCommand = new RelayCommand(e => ClearField()));
        public RelayCommand SettingCommand => _settingCommand ?? (_settingCommand = new RelayCommand(e => Setting(e)));
        public RelayCommand BestFiveCommand => _bestFiveCommand ?? (_bestFiveCommand = new RelayCommand(e => BestFive(e)));
        public RelayCommand TimeBasedExecutionCommand => _timeBasedExecutionCommand ?? (_timeBasedExecutionCommand = new RelayCommand(e => OpenTimeBasedSlicesExecutionScreen()));
        #endregion

        #region Handlers
        /// <summary>
        /// Makes the slices of the order entered (the Slice button): validated first, then sliced
        /// as the mode says.
        /// </summary>
        public void SliceOrder()
        {
            // Any earlier error is cleared first. If Validate returns false, nothing is sliced and
            // OrderSlicedList is left as it was.
            ErrorMessage = string.Empty;
            if (!Validate())
                return;
            PrepareSliceOrder();
        }

        /// <summary>
        /// A new quantity recomputes the slice limits and drops the slices made for the old one.
        /// </summary>
        private void OnQuantityChanged()
        {
            // Skipped while IsInitialLoad is true, so the defaults set in the constructor do not
            // trigger a recalculation.
            if (IsInitialLoad)
                return;
            // ClearOnIsAutoChanged runs before the text is checked, so it runs even for a quantity
            // that is then refused.
            ClearOnIsAutoChanged();
            ErrorMessage = string.Empty;
            // Empty or whitespace text passes and still recomputes the limits. Text such as "12a",
            // "-5" or "1.5" fails char.IsDigit and stops here.
            if (!string.IsNullOrWhiteSpace(Quantity) && !Quantity.All(char.IsDigit))
            {
                ErrorMessage = "Please enter valid quantity.";
                return;
            }
            // The per-order value limit is computed before the quantity limits and slice counts.
            GetMaxValueLimitPerOrder();
            GetMaxQuantityAndMaxMinSlices();
        }

        /// <summary>
        /// Empties the slice grid.
        /// </summary>
        private void ClearOrderSliceList()
        {
            // The null check covers a null list set through the public setter. Both messages are
            // reset even when the grid is already empty.
            if (OrderSlicedList != null && OrderSlicedList.Any())
                OrderSlicedList.Clear();
            FullSlicedMessage = string.Empty;
            PartialSlicedMessage = string.Empty;
        }

        /// <summary>
        /// Clears the window (Clear button; also after the settings change or a refused block).
        /// </summary>
        public void ClearField()
        {
            // The fields are reset first, then the slice grid and its messages.
            Clear();
            ClearOrderSliceList();
        }

        /// <summary>
        /// Takes the saved slicing settings: largest value of one order, disclosed quantity and
        /// retention.
        /// </summary>
        private void RefreshOrderSlicingSettings()
        {
            // Read from the shared AdvanceOrderUtility instance each time, so a save in the
            // settings window takes effect when refreshDelegate runs.
            _maxValue = Global.AdvanceOrderUtility.GetInstance.MaxValue;
            _disclosedQuanity = Global.AdvanceOrderUtility.GetInstance.DisclosedQuantityPercentage;
            SelectedRetaintionType = Global.AdvanceOrderUtility.GetInstance.SelectedRetaintionType;
            // _disclosedQuanity is a long. Convert.ToInt32 throws OverflowException for a value
            // outside the Int32 range.
            CustomDisclosedQuantity = Convert.ToInt32(_disclosedQuanity);
            // Recomputes the per-order value limit from the _maxValue just read.
            GetMaxValueLimitPerOrder();
        }

        /// <summary>
        /// Time-based slices handed to the scheduler leave the grid; the window is ready for the
        /// next order.
        /// </summary>
        private void TimeBasedSliceListAction(ObservableCollection<OrderModel> slices)
        {
            // The count is read before the grid is cleared, so it is right even when slices is
            // OrderSlicedList itself. A null list counts as 0 and shows "0 slices scheduled".
            int count = slices == null ? 0 : slices.Count;
            ClearOrderSliceList();
            // Flags the text as a success message rather than an error, although it is written to
            // ErrorMessage.
            IsSuccessMessage = true;
            ErrorMessage = count + " slices scheduled";
        }
        #endregion
    }
}
