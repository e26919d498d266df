/*
 * Drives the auction offer entry window: it keeps the chosen scrip name and scrip code in step
 * using MainWindowVM.AuctionMaster, fills the read-only scrip fields from that master, and sends a
 * validated offer through AuctionOrderRequestProcessor. The name and code setters call each other
 * through UpdateWindowFields, and each also mirrors its choice into AuctionDetVM and the global
 * UtilityAuctionDetails.AuctionScripCode. Broadcast memory feeds the touchline, equity LTP and
 * premium/discount values, which are also pushed to the auction touchline grid and the
 * pending-order grid. The constructor does its setup only when AuctionMaster already has entries,
 * and it hooks two static events: the order-response event and AuctionOfferEntryTouchLine. The
 * submit button is disabled while an offer is in flight, and UpdateOrderResponse enables it again
 * on the reply for screen 16.
 */
using AUCTIONMPBDETNFCAST = BroadcastReceiver.AUCTIONMPBDETNFCAST;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.Model;
using System.Windows.Input;
using CommonFrontEnd.Global;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel.Profiling;
using CommonFrontEnd.View.Auction;
using CommonFrontEnd.Processor.Auction;
using System.Windows;
using CommonFrontEnd.Model.Auction;
using CommonFrontEnd.Model.Profiling;
using CommonFrontEnd.ViewModel.Order;
using System.Collections.Concurrent;
using BroadcastReceiver;
using static BroadcastMaster.BroadcastMasterMemory;
using static CommonFrontEnd.SharedMemories.MemoryManager;
using static SubscribeList.SubscribeScripMemory;
using CommonFrontEnd.View;
using ScripDetails = CommonFrontEnd.Model.ScripDetails;

namespace CommonFrontEnd.ViewModel.Auction
{
    /// <summary>
    /// Shared through the static _getinstance, which GetInstance creates lazily; the constructor is
    /// public, so a caller can also build its own instance.
    /// </summary>
    public class AuctionOfferEntryVM : BaseViewModel
    {
        /// <summary>
        /// Window cached by the rate and quantity key handlers on their first call; nothing in this
        /// class clears it afterwards.
        /// </summary>
        private static AuctionOfferEntry mWindow;
        private static AuctionOfferEntryVM _getinstance; 
        /// <summary>
        /// Static multicast hook for touchline updates. Each constructed instance adds its own
        /// UpdateTouchlineValueinAuctionScreen, and that handler ignores any ScripDetails whose
        /// code is not the current selection.
        /// </summary>
        public static Action<ScripDetails> AuctionOfferEntryTouchLine;

        /// <summary>
        /// Scrip ids and scrip codes are filled in the same AuctionMaster order, so the same index
        /// in both collections refers to the same master entry.
        /// </summary>
        private ObservableCollection<string> _ScripNameCollection = new ObservableCollection<string>();
        private ObservableCollection<string> _ScripCodeCollection = new ObservableCollection<string>();

        /// <summary>
        /// Digit-typing search state used by EqFiveLachCalculatorCheck: a keystroke counter, a
        /// timer that ends a typing burst, the buffered digits, and the code built from them.
        /// </summary>
        private int TimeResetCounter = 0;
        private System.Timers.Timer TimerCombo = new System.Timers.Timer();
        private string AppendedChar = string.Empty;
        private long num;
        private string _AuctionOfferEntryHeader;
        private string _TouchlineValue;
        private string _SelectedScripCode;
        private string _SelectedScripName;
        private string _AuctionTouchLine;
        private string _AuctionQty;
        private string _AuctionMktLot;
        private string _TickSizeAuction;
        private string _ClosingRateAuction;
        private string _FloorRateAuction;
        private string _CeilingRateAuction;
        private string _TotalOfferQty;
        private string _EQLTP;
        private string _OfferQty;
        private string _OfferRate;
        private bool _ClientRetainCheck_OfferEntry;
        private string _ShortClientId;
        private string _ScripNameAuction;
        private string _ErrorMsg = string.Empty;
        private int _DecimalPoint;
        /// <summary>
        /// Starts from the global default, and the isFiveLacSelected setter writes any change back
        /// to it, so the choice carries over to the next time the window is used.
        /// </summary>
        private bool _isFiveLacSelected = Global.UtilityAuctionDetails.GetInstance.Default5LChecked_AuctionOfferWindow;
        private string _PremiumDisc;
        /// <summary>
        /// Works as the submit guard: LimitSubmitButton_Click turns it off while an offer is in
        /// flight.
        /// </summary>
        private bool _addbuttonenable = true;
        /// <summary>
        /// Out-parameters shared by the validation calls in LimitSubmitButton_Click. Each failing
        /// check returns at once, so the message is still empty when the next check runs.
        /// </summary>
        private string Validate_Message = string.Empty;
        private string Message_Category = string.Empty;

        /// <summary>
        /// When AuctionMaster is empty nothing happens here: both collections stay empty, no events
        /// are hooked, and the timer has no Elapsed handler.
        /// </summary>
        public AuctionOfferEntryVM()
        {
            if (MainWindowVM.AuctionMaster.Count > 0)
            {
                // The collections must be filled before the [0] reads below, which would throw on
                // empty lists; the Count guard above makes them non-empty.
                ScripNameCollection = new ObservableCollection<string>();
                ScripCodeCollection = new ObservableCollection<string>();
                ErrorMsg = string.Empty;
                PopulateScripId();
                PopulateScripCode();
                // Setting the name first runs UpdateWindowFields(key, 1), which sets the matching
                // code, pushes it to AuctionDetVM and fills the fields. The code assignment on the
                // next line then finds the name already matching and only refreshes the fields.
                SelectedScripName = ScripNameCollection[0];
                SelectedScripCode = ScripCodeCollection[0];
                // Both events are static, so after this runs they keep a reference to this
                // instance and keep calling it.
                AuctionOrderBaseProcessor.AuctionOrderResponseReceived += UpdateOrderResponse;
                AuctionOfferEntryTouchLine += UpdateTouchlineValueinAuctionScreen;
                AuctionOfferEntryHeader = CommonFunctions.Prepare_Auction_Window_Headers("Auction Offer Entry ");
                TimerCombo = new System.Timers.Timer();
                // AutoReset is left at its default, but the Elapsed handler turns the timer off.
                // The timer therefore fires once per burst that EqFiveLachCalculatorCheck starts.
                TimerCombo.Elapsed += new System.Timers.ElapsedEventHandler(TimerCombo_Elapsed);
                TimerCombo.Interval = UtilityOrderDetails.GETInstance.ScripSearchTimeInterval;
                addbuttonenable = true;
            }
        }
       
        /// <summary>
        /// The first read builds the instance, along with its event hooks. The setter can replace
        /// or clear it; after it is cleared, the next read builds a fresh instance that hooks the
        /// static events again.
        /// </summary>
        public static AuctionOfferEntryVM GetInstance
        {
            get
            {
                if (_getinstance == null)
                {

                    _getinstance = new AuctionOfferEntryVM();

                }

                return _getinstance;
            }
            set
            {
                _getinstance = value;
            }
        }

        public ObservableCollection<string> ScripNameCollection
        {
            get
            {
                return _ScripNameCollection;
            }
            set
            {
                _ScripNameCollection = value;
                NotifyPropertyChanged("ScripNameCollection");
            }
        }

        public ObservableCollection<string> ScripCodeCollection
        {
            get
            {
                return _ScripCodeCollection;
            }
            set
            {
                _ScripCodeCollection = value;
                NotifyPropertyChanged("ScripCodeCollection");
            }
        }

        public string AuctionOfferEntryHeader
        {
            get { return _AuctionOfferEntryHeader; }
            set { _AuctionOfferEntryHeader = value; NotifyPropertyChanged("AuctionOfferEntryHeader"); }
        }

        public string TouchlineValue
        {
            get { return _TouchlineValue; }
            set { _TouchlineValue = value; NotifyPropertyChanged("TouchlineValue"); }
        }

        public string ErrorMsg
        {
            get { return _ErrorMsg; }
            set { _ErrorMsg = value; NotifyPropertyChanged("ErrorMsg"); }
        }

        /// <summary>
        /// Code side of the name/code pair; UpdateWindowFields is called with check 0 so it can set
        /// the matching name.
        /// </summary>
        public string SelectedScripCode
        {
            get
            {
                return _SelectedScripCode;
            }
            set
            {
                // Null or empty values are ignored, so the selection never goes back to blank. Any
                // other value must be numeric, because Convert.ToInt32 throws on text such as
                // "ABC".
                if (value != null && !string.IsNullOrEmpty(value))
                {
                    _SelectedScripCode = value;
                    NotifyPropertyChanged("SelectedScripCode");
                    int Key = Convert.ToInt32(SelectedScripCode);
                    int check = 0;
                    UpdateWindowFields(Key, check);
                    // Keeps the global auction scrip code in step. The refresh, LTP and lost-focus
                    // logic read this global value rather than SelectedScripCode.
                    if (UtilityAuctionDetails.AuctionScripCode != SelectedScripCode)
                    {
                        UpdaetGlobalAuctionScripCode(value);
                    }
                }

            }
        }

        /// <summary>
        /// Writes the global code that AuctionDetVM, RefreshBtnClick_Click and the touchline update
        /// compare against.
        /// </summary>
        private void UpdaetGlobalAuctionScripCode(string ScripCode)
        {
            UtilityAuctionDetails.AuctionScripCode = ScripCode;
            int Key = Convert.ToInt32(SelectedScripCode);
        }

        /// <summary>
        /// Name side of the pair. There is no null guard here: the name is looked up by ScripId_ca,
        /// and the first matching entry wins.
        /// </summary>
        public string SelectedScripName
        {
            get
            {
                return _SelectedScripName;
            }
            set
            {
                _SelectedScripName = value;
                NotifyPropertyChanged("SelectedScripName");
                // When no entry has this id, FirstOrDefault gives key 0. UpdateWindowFields then
                // does nothing unless AuctionMaster has a key 0, so the fields keep their old
                // values.
                int Key = MainWindowVM.AuctionMaster.
                        Where(x => x.Value.ScripId_ca == SelectedScripName).
                        Select(x => x.Key).FirstOrDefault();
                int check = 1;
                UpdateWindowFields(Key, check);
            }

        }

        public bool isFiveLacSelected
        {
            get { return _isFiveLacSelected; }
            set
            {
                _isFiveLacSelected = value;
                NotifyPropertyChanged("isFiveLacSelected");
                // The global flag is written only when it differs, so reading the default back in
                // does not assign it again.
                if (UtilityAuctionDetails.GetInstance.Default5LChecked_AuctionOfferWindow != isFiveLacSelected)
                    UtilityAuctionDetails.GetInstance.Default5LChecked_AuctionOfferWindow = isFiveLacSelected;
            }
        }

        public string AuctionTouchLine
        {
            get
            {
                return _AuctionTouchLine;
            }
            set
            {
                _AuctionTouchLine = value;
                NotifyPropertyChanged("AuctionTouchLine");
            }
        }

        public bool addbuttonenable
        {
            get { return _addbuttonenable; }
            set { _addbuttonenable = value; NotifyPropertyChanged("addbuttonenable"); }
        }

        public string AuctionQty
        {
            get
            {
                return _AuctionQty;
            }
            set
            {
                _AuctionQty = value;
                NotifyPropertyChanged("AuctionQty");
            }
        }

        public string AuctionMktLot
        {
            get
            {
                return _AuctionMktLot;
            }
            set
            {
                _AuctionMktLot = value;
                NotifyPropertyChanged("AuctionMktLot");
            }
        }

        public string TickSizeAuction
        {
            get
            {
                return _TickSizeAuction;
            }
            set
            {
                _TickSizeAuction = value;
                NotifyPropertyChanged("TickSizeAuction");
            }
        }

        public string ClosingRateAuction
        {
            get
            {
                return _ClosingRateAuction;
            }
            set
            {
                _ClosingRateAuction = value;
                NotifyPropertyChanged("ClosingRateAuction");
            }
        }

        public string FloorRateAuction
        {
            get
            {
                return _FloorRateAuction;
            }
            set
            {
                _FloorRateAuction = value;
                NotifyPropertyChanged("FloorRateAuction");
            }
        }

        public string CeilingRateAuction
        {
            get
            {
                return _CeilingRateAuction;
            }
            set
            {
                _CeilingRateAuction = value;
                NotifyPropertyChanged("CeilingRateAuction");
            }
        }

        public string TotalOfferQty
        {
            get
            {
                return _TotalOfferQty;
            }
            set
            {
                _TotalOfferQty = value;
                NotifyPropertyChanged("TotalOfferQty");
            }
        }

        public string EQLTP
        {
            get
            {
                return _EQLTP;
            }
            set
            {
                _EQLTP = value;
                NotifyPropertyChanged("EQLTP");
            }
        }

        public string OfferQty
        {
            get
            {
                return _OfferQty;
            }
            set
            {
                _OfferQty = value;
                NotifyPropertyChanged("OfferQty");
            }
        }

        public string OfferRate
        {
            get
            {
                return _OfferRate;
            }
            set
            {
                _OfferRate = value;
                NotifyPropertyChanged("OfferRate");
            }
        }

        public bool ClientRetainCheck_OfferEntry
        {
            get { return _ClientRetainCheck_OfferEntry; }
            set
            {
                _ClientRetainCheck_OfferEntry = value;
                NotifyPropertyChanged("ClientRetainCheck_OfferEntry");
            }
        }

        public string ShortClientId
        {
            get
            {
                return _ShortClientId;
            }
            set
            {
                _ShortClientId = value;
                NotifyPropertyChanged("ShortClientId");
            }
        }

        public string ScripNameAuction
        {
            get
            {
                return _ScripNameAuction;
            }
            set
            {
                _ScripNameAuction = value;
                NotifyPropertyChanged("ScripNameAuction");
            }
        }

        public int DecimalPoint
        {
            get
            {
                return _DecimalPoint;
            }
            set
            {
                _DecimalPoint = value;
                NotifyPropertyChanged("DecimalPoint");
            }
        }

        public string PremiumDisc
        {
            get { return _PremiumDisc; }
            set
            {
                _PremiumDisc = value;
                NotifyPropertyChanged("PremiumDisc");
            }
        }

        #region Command Bindings
        /// <summary>
        /// Every command is created on first read and the same instance is returned afterwards; the
        /// lambda forwards the bound parameter to the handler.
        /// </summary>
        private RelayCommand _myLocationChanged;
        public RelayCommand myLocationChanged
        {
            get
            {
                return _myLocationChanged ??
                    (_myLocationChanged =
                    new RelayCommand(e => CommonFunctions.SetWindowsLocation(e)));
            }
        }

        private RelayCommand _SubmitButton;
        /// <summary>
        /// Submit command for the offer; the guard against repeated clicks lives in
        /// LimitSubmitButton_Click and not in a CanExecute.
        /// </summary>
        public RelayCommand LimitSubmitButton
        {
            get
            {
                return _SubmitButton ??
                    (_SubmitButton =
                    new RelayCommand(e => LimitSubmitButton_Click()));
            }
        }

        private RelayCommand _AuctionOfferRateKeyCommand;
        public RelayCommand AuctionOfferRateKeyCommand
        {
            get
            {
                return _AuctionOfferRateKeyCommand ??
                    (_AuctionOfferRateKeyCommand =
                    new RelayCommand(e => AuctionOfferRateKeyCommandClick(e)));
            }
        }

        private RelayCommand _AuctionOfferQtyKeyCommand;
        public RelayCommand AuctionOfferQtyKeyCommand
        {
            get
            {
                return _AuctionOfferQtyKeyCommand ??
                    (_AuctionOfferQtyKeyCommand =
                    new RelayCommand(e => AuctionOfferQtyKeyCommandClick(e)));
            }
        }

        private RelayCommand _RefreshBtnClick;
        public RelayCommand RefreshBtnClick
        {
            get
            {
                return _RefreshBtnClick ??
                    (_RefreshBtnClick =
                    new RelayCommand(e => RefreshBtnClick_Click()));
            }
        }

        private RelayCommand _MktWatchbtnClick;
        public RelayCommand MktWatchBtnClick
        {
            get
            {
                return _MktWatchbtnClick ??
                    (_MktWatchbtnClick =
                    new RelayCommand(e => OpenAuctionMarketWatch()));
            }
        }

        private RelayCommand _Window_Loaded;
        public RelayCommand Window_Loaded
        {
            get
            {
                return _Window_Loaded ??
                    (_Window_Loaded =
                    new RelayCommand(e => Window_Loaded_Event(e)));
            }
        }

        private RelayCommand _Escape_OnWindowClose;
        public RelayCommand Escape_OnWindowClose
        {
            get
            {
                return _Escape_OnWindowClose ??
                    (_Escape_OnWindowClose =
                    new RelayCommand(e => EscapeUsingUserControl(e)));
            }
        }

        /// <summary>
        /// Typed command that receives the text-input event args, so the handler can read e.Text
        /// and set e.Handled.
        /// </summary>
        private RelayCommand<TextCompositionEventArgs> _EqFiveLachCalculator;
        public RelayCommand<TextCompositionEventArgs> EqFiveLachCalculator
        {
            get
            {
                return _EqFiveLachCalculator ??
                    (_EqFiveLachCalculator =
                    new RelayCommand<TextCompositionEventArgs>(EqFiveLachCalculatorCheck));
            }
        }

        /// <summary>
        /// Checks run in this order: auction limits, then quantity, price and client id, then
        /// trader entitlements, then order settings. Only after all of them is the request sent.
        /// Any failure shows its message, enables the button again and stops. After a successful
        /// send the button stays disabled until UpdateOrderResponse sees the reply for screen 16.
        /// </summary>
        private void LimitSubmitButton_Click()
        {
            try
            {
                // Re-entry guard: a second click while a submit is in progress does nothing.
                if (addbuttonenable == false) return;
                addbuttonenable = false;
                Validate_Message = string.Empty;
                Validations.ValidateAuctionLimits(ref Validate_Message, ref Message_Category);
                if (Validate_Message != string.Empty)
                {
                    ErrorMsg = Validate_Message;
                    addbuttonenable = true;
                    return;
                }

                int Key = MainWindowVM.AuctionMaster.
                    Where(x => x.Value.ScripId_ca == SelectedScripName).
                    Select(x => x.Key).FirstOrDefault();

                // Trimmed copies are used only for validation; the null-conditional leaves a null
                // field as null.
                string OfferRate1 = OfferRate?.TrimStart().TrimEnd();
                string OfferQty1 = OfferQty?.TrimStart().TrimEnd();
                // The client id is upper-cased and trimmed, then mapped to the full id when it
                // matches either id of a known client. Example: " ab12 " becomes "AB12"; if a
                // client has ShortClientId "AB12", the value becomes that client's
                // CompleteClientId, otherwise it stays "AB12".
                string ClientID = !string.IsNullOrEmpty(ShortClientId) ? ShortClientId?.TrimStart().TrimEnd().ToUpper() : ShortClientId;
                if (!string.IsNullOrEmpty(ClientID))
                {
                    if (ClientProfilingVM.GetInstance.ObjClientCollection.Any(y => y.ShortClientId == ClientID)
                    || ClientProfilingVM.GetInstance.ObjClientCollection.Any(y => y.CompleteClientId == ClientID))
                        ClientID = ClientProfilingVM.GetInstance.ObjClientCollection.Where(x => x.ShortClientId == ClientID || x.CompleteClientId == ClientID).FirstOrDefault().CompleteClientId;
                    else
                        ClientID = ShortClientId.TrimStart().TrimEnd().ToUpper();
                }

                Validate_Message = string.Empty;
                Validations.ValidateQuantity1(SelectedScripCode, OfferQty1, ref Validate_Message, ref Message_Category);
                if (Validate_Message != string.Empty)
                {
                    ErrorMsg = Validate_Message;
                    addbuttonenable = true;
                    return;
                }
                Validations.ValidateAuctionPrice1(SelectedScripCode, OfferRate1, ref Validate_Message, ref Message_Category, 'R');
                if (Validate_Message != string.Empty)
                {
                    ErrorMsg = Validate_Message;
                    addbuttonenable = true;
                    return;
                }
                Validations.ValidateClientID1(ClientID, ref Validate_Message, ref Message_Category);
                if (Validate_Message != string.Empty)
                {
                    ErrorMsg = Validate_Message;
                    addbuttonenable = true;
                    return;
                }


                // Rates are entered in rupees and sent as integers in hundredths.
                // Convert.ToInt32(double) rounds to the nearest value instead of truncating.
                // Example: "0.29" gives 28.999999999999996 after the *100, which becomes 29;
                // "123.45" becomes 12345.
                AuctionOrderModel oAuctionEntryModel = new AuctionOrderModel();
                oAuctionEntryModel.ScripCode_l = Convert.ToInt32(SelectedScripCode);
                oAuctionEntryModel.ScripId_ca = SelectedScripName;
                oAuctionEntryModel.ScripName_ca = ScripNameAuction;
                oAuctionEntryModel.OfferQty_l = Convert.ToInt32(AuctionQty);
                oAuctionEntryModel.MktLot_l = Convert.ToInt32(AuctionMktLot);
                double a = Convert.ToDouble(ClosingRateAuction) * 100;
                oAuctionEntryModel.ClosingRate_l = Convert.ToInt32(a);
                double b = Convert.ToDouble(FloorRateAuction) * 100;
                oAuctionEntryModel.FloorPrice_l = Convert.ToInt32(b);
                double c = Convert.ToDouble(CeilingRateAuction) * 100;
                oAuctionEntryModel.CeilPrice_l = Convert.ToInt32(c);
                oAuctionEntryModel.OfferQty_l = Convert.ToInt32(OfferQty);
                double _OfferRate = Convert.ToDouble(OfferRate) * 100;
                oAuctionEntryModel.OfferRate_l = Convert.ToInt32(_OfferRate);
                oAuctionEntryModel.ClientId_ca = ClientID.Trim();
                // The screen id 16 is how UpdateOrderResponse recognises replies that belong to
                // this window.
                oAuctionEntryModel.ScreenId = 16;
                oAuctionEntryModel.NoticeNo_ca = UtilityAuctionDetails.GetInstance.AuctionNoticeNo;
                oAuctionEntryModel.Filler_ca = "s";
                oAuctionEntryModel.DelvType_ca = " ";

                Validate_Message = string.Empty;

                // Entitlement failures are shown inline in ErrorMsg, not in a message box.
                bool TraderValidationResult = Validations.TraderEntitlementValidations(oAuctionEntryModel, ref Validate_Message, ConstantMessages.AuctionOfferEntry);
                if (TraderValidationResult == false)
                {
                    ErrorMsg = Validate_Message;
                    addbuttonenable = true;
                    return;
                }
                // When this returns false, the category decides what happens. "ORDER WARNING" asks
                // Yes/No, and Yes goes on to send. Any other category shows an error box and
                // stops.
                bool FinalValidationResult = Validations.OrderSettingValidationForShortClient_Auction(oAuctionEntryModel, ref Validate_Message, ref Message_Category);
                if (!FinalValidationResult)
                {
                    if (Message_Category == "ORDER WARNING")
                    {
                        Validate_Message += "\nDo you wish to continue?";
                        MessageBoxResult result = MessageBox.Show(Validate_Message, "WARNING", MessageBoxButton.YesNo, MessageBoxImage.Question);
                        if (MessageBoxResult.No == result)
                        {
                            addbuttonenable = true;
                            return;
                        }
                    }
                    else
                    {
                        MessageBox.Show(Validate_Message, "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                        addbuttonenable = true;
                        return;
                    }
                }

                // The reply arrives through AuctionOrderRequestProcessor's
                // AuctionOrderResponseReceived event, which is handled by UpdateOrderResponse.
                AuctionOrderRequestProcessor oRequest = new AuctionOrderRequestProcessor(new AddAuctionOrder());
                oRequest.ProcessRequest(oAuctionEntryModel);

            }
            catch (Exception ex)
            {
                // Conversion or lookup failures anywhere in the submit end up here. They are
                // logged and submit is enabled again.
                ExceptionUtility.LogError(ex);
                addbuttonenable = true;
            }
        }
        #endregion

        /// <summary>
        /// The name and code setters call this, and it calls them back. The recursion stops because
        /// the nested call finds its side already matching and only runs Fetchdata. A key that is
        /// not in AuctionMaster leaves everything unchanged.
        /// </summary>
        public void UpdateWindowFields(int Key, int check)
        {
            // check = 1 means form Scrip Id else Scrip Code
            if (MainWindowVM.AuctionMaster.ContainsKey(Key))
            {
                if (check == 1)
                {
                    // The code already belongs to this name, so the only work left is refreshing
                    // the fields.
                    if (SelectedScripCode == MainWindowVM.AuctionMaster[Key].ScripCode_l.ToString())
                    {
                        Fetchdata(Key);
                        return;
                    }
                    else
                    {
                        SelectedScripCode = MainWindowVM.AuctionMaster[Key].ScripCode_l.ToString();
                        // Returning here skips the Fetchdata at the end. The fields are already
                        // filled, because the nested call through the SelectedScripCode setter ran
                        // Fetchdata.
                        if (AuctionDetVM.GetInstance.SelectedScripCode_Det == MainWindowVM.AuctionMaster[Key].ScripCode_l.ToString())
                        {
                            return;
                        }
                        AuctionDetVM.GetInstance.SelectedScripCode_Det = MainWindowVM.AuctionMaster[Key].ScripCode_l.ToString();
                    }
                }

                if (check == 0)
                {
                    if (SelectedScripName == MainWindowVM.AuctionMaster[Key].ScripId_ca.ToString())
                    {
                        Fetchdata(Key);
                        return;
                    }
                    else
                    {
                        SelectedScripName = MainWindowVM.AuctionMaster[Key].ScripId_ca.ToString();

                        if (AuctionDetVM.GetInstance.SelectedScripName_Det == MainWindowVM.AuctionMaster[Key].ScripId_ca.ToString())
                        {
                            return;
                        }
                        AuctionDetVM.GetInstance.SelectedScripName_Det = MainWindowVM.AuctionMaster[Key].ScripId_ca.ToString();
                    }
                }

                // Reached after a new code or name has been pushed to AuctionDetVM; it fills the
                // fields for the key.
                Fetchdata(Key);
            }
        }
               

        /// <summary>
        /// Works only in five-lakh mode. Digits typed within one timer interval build up in
        /// AppendedChar and jump the code selection. Fewer than six digits get 500000 added: typing
        /// 1 and then 2 gives 500001 and then 500012. Six or more digits are used as typed:
        /// "123456" gives 123456.
        /// </summary>
        private void EqFiveLachCalculatorCheck(TextCompositionEventArgs e)
        {
            if (isFiveLacSelected)
            {
                bool IsNumber = CheckIfNumber(e.Text);
                if (IsNumber == true)
                {
                    TimeResetCounter = TimeResetCounter + 1;
                    if (TimeResetCounter == 1)
                    {
                        //calls 1 time per key stroke
                        TimerCombo.Enabled = true;
                    }
                    AppendedChar += e.Text;
                    if (!string.IsNullOrEmpty(AppendedChar))
                    {
                        if (AppendedChar.Length > 0)
                        {
                            if (AppendedChar.Length < 6) num = Convert.ToInt64(AppendedChar.Trim()) + 500000;//Adding 500000 to get all Native ScripCode starting with entered value
                            else num = Convert.ToInt64(AppendedChar.Trim()); // Setting as is
                            // Once a digit is buffered the keystroke is consumed, so the digit
                            // never reaches the combo text, whether or not a code matches.
                            e.Handled = true;

                            if (ScripCodeCollection.Contains(num.ToString()))
                            {
                                int index = ScripCodeCollection.IndexOf(num.ToString());
                                if (index != -1)
                                    SelectedScripCode = ScripCodeCollection[index];
                            }
                        }
                    }
                }
                else
                {
                    // Any text that does not parse as a number clears the buffer; the timer and
                    // counter keep running until Elapsed.
                    AppendedChar = string.Empty;
                }
            }
        }

        /// <summary>
        /// Int32.TryParse accepts any text that parses as an integer, so a leading sign or
        /// surrounding white space also passes.
        /// </summary>
        private bool CheckIfNumber(string text)
        {
            int number = 0;
            return Int32.TryParse(text, out number);
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread. Resetting the counter here
        /// lets the next digit start a new burst.
        /// </summary>
        private void TimerCombo_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            //stops & sets the timer disabled..
            ((System.Timers.Timer)sender).Enabled = false;
            AppendedChar = string.Empty;
            TimeResetCounter = 0;
        }

        /// <summary>
        /// Master prices are stored in hundredths and shown with two decimals. Example:
        /// ClosingRate_l 12345 gives "123.45", and Tick_s 5 gives "0.05". The ceiling is taken from
        /// CutOffRate_l. Quantity, floor and ceiling are also copied to AuctionDetVM.
        /// </summary>
        private void Fetchdata(int Key)
        {
            ScripNameAuction = MainWindowVM.AuctionMaster[Key].ScripName_ca;
            AuctionDetVM.GetInstance.Auction_Qty = AuctionQty = (MainWindowVM.AuctionMaster[Key].AuctionQty_l).ToString();
            AuctionMktLot = (MainWindowVM.AuctionMaster[Key].MktLot_l).ToString();
            TickSizeAuction = string.Format("{0:0.00}", (MainWindowVM.AuctionMaster[Key].Tick_s / (Math.Pow(10, 2))));
            ClosingRateAuction = string.Format("{0:0.00}", (MainWindowVM.AuctionMaster[Key].ClosingRate_l / (Math.Pow(10, 2))));
            AuctionDetVM.GetInstance.FloorRate_Auction = FloorRateAuction = (string.Format("{0:0.00}", MainWindowVM.AuctionMaster[Key].FloorPrice_l / (Math.Pow(10, 2))));
            AuctionDetVM.GetInstance.CeilingRate_Auction = CeilingRateAuction = (string.Format("{0:0.00}", MainWindowVM.AuctionMaster[Key].CutOffRate_l / (Math.Pow(10, 2))));
            // A broadcast LTP of "0" is treated as no trade, so the field is left blank.
            if (CommonFunctions.GetLTPBCast(Key) != "0")
                EQLTP = CommonFunctions.GetLTPBCast(Key);
            else EQLTP = string.Empty;
        }

        /// <summary>
        /// Fills in AuctionMaster.Values order, which PopulateScripCode repeats; the two lists stay
        /// index-aligned only if the master does not change between the calls.
        /// </summary>
        private void PopulateScripId()
        {
            foreach (AuctionScripMasterModel a in MainWindowVM.AuctionMaster.Values)
            {
                ScripNameCollection.Add(a.ScripId_ca);
            }
        }

        private void PopulateScripCode()
        {
            foreach (var a in MainWindowVM.AuctionMaster.Values)
            {
                ScripCodeCollection.Add(a.ScripCode_l.ToString());
            }
        }

        /// <summary>
        /// Only the first best cut-off entry is used. It is shown as "qty @ rate" when both the
        /// quantity and the rate are non-zero, and as blank otherwise. The rate is formatted by
        /// GetValueInDecimal with two decimals.
        /// </summary>
        public void UpdateAuctionTouchLine(int key)
        {
            AUCTIONMPBDETNFCAST objScripDetails = objScripDetailsConDictAuction.Where(x => x.Key == key).Select(x => x.Value).FirstOrDefault() == null ? new AUCTIONMPBDETNFCAST() : objScripDetailsConDictAuction.Where(x => x.Key == key).Select(x => x.Value).FirstOrDefault();
            // This local hides the DecimalPoint property, which is left untouched here.
            int DecimalPoint = 2;

            if (objScripDetails.DetBestCutOffRates_sa[0].CutOffRate_l != 0 && objScripDetails.DetBestCutOffRates_sa[0].OfferQty_l != 0)
            {
                AuctionTouchLine = objScripDetails.DetBestCutOffRates_sa[0].OfferQty_l.ToString() + " @ " + CommonFunctions.GetValueInDecimal(objScripDetails.DetBestCutOffRates_sa[0].CutOffRate_l, (DecimalPoint), key);
            }
            else
            {
                AuctionTouchLine = string.Empty;
            }
            if (objScripDetails.CumulativeQty_l != 0)
            {
                TotalOfferQty = objScripDetails.CumulativeQty_l.ToString();
            }
            else TotalOfferQty = string.Empty;
        }

        /// <summary>
        /// The window's entry is removed by name and added again before the auction touchline
        /// screen is opened.
        /// </summary>
        public void OpenAuctionMarketWatch()
        {
            AuctionOfferEntry window = Application.Current.Windows.OfType<AuctionOfferEntry>().FirstOrDefault();
            if (window != null)
            {
                CommonFunctions.RemoveFromWindowsDict(window?.Name);
                CommonFunctions.AddInWindowsDict(window);
            }
            MemoryManager.OpenAuctionScreen(ConstantMessages.AuctionTouchline);
        }

        /// <summary>
        /// A null SelectedScripCode converts to 0, which is normally not a master key, so nothing
        /// is refreshed. The global code is aligned first, so the member query below uses the same
        /// code as the best-five call.
        /// </summary>
        public void RefreshBtnClick_Click()
        {
            if (MainWindowVM.AuctionMaster.ContainsKey(Convert.ToInt32(SelectedScripCode)))
            {
                AuctionOfferEntry window = Application.Current.Windows.OfType<AuctionOfferEntry>().FirstOrDefault();
                if (window != null)
                {
                    CommonFunctions.RemoveFromWindowsDict(window?.Name);
                    CommonFunctions.AddInWindowsDict(window);
                }
                if (UtilityAuctionDetails.AuctionScripCode != SelectedScripCode)
                {
                    UpdaetGlobalAuctionScripCode(SelectedScripCode);
                }
                
                CommonFunctions.CallAuctionBestFiveUsingScripCode(Convert.ToInt32(SelectedScripCode));

                AuctionDetVM.AuctionMemberQueryBF(Convert.ToInt32(UtilityAuctionDetails.AuctionScripCode));
            }
        }

        /// <summary>
        /// A subscription entry with UpdateFlag_s 1 is added only if none exists; TryAdd leaves an
        /// existing entry as it is. The touchline refresh that follows reads SelectedScripCode, not
        /// ScripCode. When there is no broadcast data, the touchline and both LTP fields are
        /// cleared.
        /// </summary>
        public void SubscribetoBcastMemory(int ScripCode)
        {
            if (!objMasterSubscribeScrip.ContainsKey(ScripCode))
            {
                SubscribeList.SubscribeScrip objScripCodeS = new SubscribeList.SubscribeScrip();
                objScripCodeS.ScripCode_l = ScripCode;
                objScripCodeS.UpdateFlag_s = 1;
                objMasterSubscribeScrip.TryAdd(ScripCode, objScripCodeS);
            }

            if (BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(ScripCode))
            {
                if (ScripCode != 0)
                {
                    BroadcastReceiver.ScripDetails objTouchLineDetailsData = new BroadcastReceiver.ScripDetails();
                    objTouchLineDetailsData = BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[ScripCode];

                    if (objTouchLineDetailsData != null)
                    {
                        UpdateTouchlineValueinAuctionScreen(null);
                    }
                }
            }
            else
            {
                TouchlineValue = string.Empty;
                AuctionDetVM.GetInstance.LastTradedPrice = string.Empty;
                EQLTP = String.Empty;
            }
        }

        /// <summary>
        /// Writes the equity LTP into each intermediate touchline row whose scrip code matches. It
        /// is called inside Dispatcher.Invoke because those rows are bound to the UI.
        /// </summary>
        private void Update_EqLtp_inTouchLineBatch(ScripDetails obj)
        {
            int Decimal = 2;
            foreach (var a in IntermediateforMarketWatchVM.GetInstance.AucTouchLineIntermediateData)
            {
                if (a.ScripCode_l == obj.ScriptCode_ZalvitroToken_NseToken)
                    a.EQ_LTP = CommonFunctions.GetValueInDecimal(obj.lastTradeRateL, Decimal, a.ScripCode_l);
            }
        }

        /// <summary>
        /// A null obj means "refresh the current selection". A non-null obj for any other scrip is
        /// ignored. Scrips missing from broadcast memory are read as an empty ScripDetails. Only
        /// the intermediate grid update is marshalled to the UI thread; the other property updates
        /// run on the calling thread.
        /// </summary>
        public void UpdateTouchlineValueinAuctionScreen(ScripDetails obj)
        {
            if (SelectedScripCode == null) return;
            var ScripCode = Convert.ToInt64(SelectedScripCode);
            if (obj != null && ScripCode != obj.ScriptCode_ZalvitroToken_NseToken) return;

            BroadcastReceiver.ScripDetails objBcastScripDetails = objScripDetailsConDict.Where(x => x.Key == (ScripCode)).Select(x => x.Value).FirstOrDefault() == null ? new BroadcastReceiver.ScripDetails() : objScripDetailsConDict.Where(x => x.Key == (ScripCode)).Select(x => x.Value).FirstOrDefault();
            ScripDetails objScripDetails = new ScripDetails();
            objScripDetails = MainWindowVM.UpdateScripDataFromMemory(objBcastScripDetails);
            Application.Current.Dispatcher.Invoke(() =>
            {
                var intermediateforMarketWatch = Application.Current.Windows.OfType<IntermediateforMarketWatch>().FirstOrDefault();
                if (intermediateforMarketWatch != null)
                {
                    if (intermediateforMarketWatch.IsLoaded == true)
                    {
                        if (IntermediateforMarketWatchVM.GetInstance.AucTouchLineIntermediateData != null)
                            if (objScripDetails != null)
                                Update_EqLtp_inTouchLineBatch(objScripDetails);
                    }
                }
            });

            int DecimalPoint = 2;
            if (objScripDetails != null)
            {
                // AuctionDetVM gets the LTP only when this scrip is also the global auction scrip.
                if (UtilityAuctionDetails.AuctionScripCode == objScripDetails.ScriptCode_ZalvitroToken_NseToken.ToString())
                    AuctionDetVM.GetInstance.LastTradedPrice = CommonFunctions.GetValueInDecimal(objScripDetails.lastTradeRateL, DecimalPoint, Convert.ToInt32(UtilityAuctionDetails.AuctionScripCode));

                EQLTP = CommonFunctions.GetValueInDecimal(objScripDetails.lastTradeRateL, DecimalPoint, objScripDetails.ScriptCode_ZalvitroToken_NseToken);

                // The touchline grid and pending orders are updated only while auction data is
                // loaded and the auction link is connected.
                if (MainWindowVM.AuctionMaster.Count != 0 && UtilityAuctionDetails.GetInstance.IsAuctionConnected)
                {
                    if (!string.IsNullOrEmpty(UtilityAuctionDetails.AuctionScripCode))
                    {
                        string TouchLineScripId = string.Empty;
                        int i = -1;
                        if (objScripDetails.ScriptCode_ZalvitroToken_NseToken > 0 && MainWindowVM.AuctionMaster.ContainsKey(objScripDetails.ScriptCode_ZalvitroToken_NseToken))
                        {
                            TouchLineScripId = MainWindowVM.AuctionMaster[objScripDetails.ScriptCode_ZalvitroToken_NseToken].ScripId_ca.ToString();
                        }

                        if (!string.IsNullOrEmpty(TouchLineScripId))
                        {
                            i = AuctionTouchLineVM.AucTouchLineData.IndexOf(AuctionTouchLineVM.AucTouchLineData.Where(
                          x => x.ScripID == TouchLineScripId).FirstOrDefault());
                        }

                        if (i > -1)
                        {
                            if (!string.IsNullOrEmpty(EQLTP))
                            {
                                AuctionTouchLineVM.AucTouchLineData[i].EquityLtp = EQLTP;

                                if (objScripDetailsConDictAuction.ContainsKey(objScripDetails.ScriptCode_ZalvitroToken_NseToken))
                                {
                                    AUCTIONMPBDETNFCAST objScripDetailsTouch = objScripDetailsConDictAuction[objScripDetails.ScriptCode_ZalvitroToken_NseToken];
                                    // Premium/discount is the best cut-off rate minus the equity
                                    // LTP. Example: a cut-off of 12345 hundredths (123.45) against
                                    // an EquityLtp of "120.00" gives "3.45". The value is negative
                                    // when the cut-off is below the LTP.
                                    if (objScripDetailsTouch.DetBestCutOffRates_sa[0].CutOffRate_l != 0)
                                    {
                                        var Val1 = Convert.ToDecimal(CommonFunctions.GetValueInDecimal(objScripDetailsTouch.DetBestCutOffRates_sa[0].CutOffRate_l, 2));
                                        var Val2 = Convert.ToDecimal(AuctionTouchLineVM.AucTouchLineData[i].EquityLtp);                                        
                                        AuctionTouchLineVM.AucTouchLineData[i].Pre_Disc = (Val1 - Val2).ToString();
                                        AuctionTouchLineVM.AucTouchLineData[i].Prem_Disc_InDecimal = Val1 - Val2;
                                    }
                                }
                                else AuctionTouchLineVM.AucTouchLineData[i].Pre_Disc = string.Empty;
                            }
                            else AuctionTouchLineVM.AucTouchLineData[i].EquityLtp = "";
                        }
                    }

                    // For each pending order on this scrip, the text LTP and a numeric LTP in
                    // rupees are set (12050 gives 120.5), and the risk columns are then refreshed.
                    if (AuctionPendingVM.GetInstance != null)
                        AuctionPendingVM.GetInstance.AuctionPendingCollection.Where(x => x.ScripCode_l == objScripDetails.ScriptCode_ZalvitroToken_NseToken.ToString()).ToList().ForEach(x =>
                        {
                            x.LTP = CommonFunctions.GetValueInDecimal(objScripDetails.lastTradeRateL, DecimalPoint, objScripDetails.ScriptCode_ZalvitroToken_NseToken);
                            x.LastTradedPrice = objScripDetails.lastTradeRateL / (Math.Pow(10, 2));
                            AuctionPendingVM.GetInstance.RiskRefreshOnGrid();
                        });
                }



                // The touchline text is built from the first best-five level, in the layout given
                // by the SelectedTouchlineData setting. With buy 100 at 120.50 and sell 50 at
                // 121.00, the first layout gives "B : 100 @ 120.50 // S : 50 @ 121.00". If the buy
                // quantity is 0 the text starts at " // S :", because it was cleared just before.
                if (objScripDetails.listBestFive != null && objScripDetails.listBestFive.Count() > 0)
                {
                    TouchlineValue = string.Empty;
                    if (objScripDetails.listBestFive[0].BuyQtyL == 0 && objScripDetails.listBestFive[0].SellQtyL == 0)
                    {
                        TouchlineValue = string.Empty;
                    }
                    else
                    {
                        if (UtilityOrderDetails.GETInstance.SelectedTouchlineData == "B:[BQ@BR]//S:[SQ@SR]")
                        {
                            if (objScripDetails.listBestFive[0].BuyQtyL != 0)
                                TouchlineValue = "B : " + objScripDetails.listBestFive[0].BuyQtyL.ToString() + " @ " + CommonFunctions.GetValueInDecimal(objScripDetails.listBestFive[0].BuyRateL, DecimalPoint, objScripDetails.listBestFive[0].ScriptCode);
                            if (objScripDetails.listBestFive[0].SellQtyL != 0)
                                TouchlineValue = TouchlineValue + " // S : " + objScripDetails.listBestFive[0].SellQtyL.ToString() + " @ " + CommonFunctions.GetValueInDecimal(objScripDetails.listBestFive[0].SellRateL, DecimalPoint, objScripDetails.listBestFive[0].ScriptCode);
                        }

                        else if (UtilityOrderDetails.GETInstance.SelectedTouchlineData == "B:[BQ/BR//SR/SQ]:S")
                        {
                            if (objScripDetails.listBestFive[0].BuyQtyL != 0)
                                TouchlineValue = "B: " + objScripDetails.listBestFive[0].BuyQtyL.ToString() + " / " + CommonFunctions.GetValueInDecimal(objScripDetails.listBestFive[0].BuyRateL, DecimalPoint, objScripDetails.listBestFive[0].ScriptCode);
                            if (objScripDetails.listBestFive[0].SellQtyL != 0)
                                TouchlineValue = TouchlineValue + "//" + CommonFunctions.GetValueInDecimal(objScripDetails.listBestFive[0].SellRateL, DecimalPoint, objScripDetails.listBestFive[0].ScriptCode) + " / " + objScripDetails.listBestFive[0].SellQtyL.ToString() + " :S";
                        }
                        else if (UtilityOrderDetails.GETInstance.SelectedTouchlineData == "B//S:[BR//SR:BQ//SQ]")
                        {
                            if (objScripDetails.listBestFive[0].BuyQtyL == 0)
                                TouchlineValue = "B // S : " + " // " + CommonFunctions.GetValueInDecimal(objScripDetails.listBestFive[0].SellRateL, DecimalPoint, objScripDetails.listBestFive[0].ScriptCode) + " :  " + " // " + objScripDetails.listBestFive[0].SellQtyL.ToString();
                            else if (objScripDetails.listBestFive[0].SellQtyL == 0)
                                TouchlineValue = "B // S : " + CommonFunctions.GetValueInDecimal(objScripDetails.listBestFive[0].BuyRateL, DecimalPoint, objScripDetails.listBestFive[0].ScriptCode) + " //  : " + objScripDetails.listBestFive[0].BuyQtyL.ToString();
                            else
                                TouchlineValue = "B // S : " + CommonFunctions.GetValueInDecimal(objScripDetails.listBestFive[0].BuyRateL, DecimalPoint, objScripDetails.listBestFive[0].ScriptCode) + " // " + CommonFunctions.GetValueInDecimal(objScripDetails.listBestFive[0].SellRateL, DecimalPoint, objScripDetails.listBestFive[0].ScriptCode) + " :  " + objScripDetails.listBestFive[0].BuyQtyL.ToString() + " // " + objScripDetails.listBestFive[0].SellQtyL.ToString();

                        }
                        else
                        {
                            if (objScripDetails.listBestFive[0].BuyQtyL != 0)
                                TouchlineValue = "B : " + objScripDetails.listBestFive[0].BuyQtyL.ToString() + " @ " + CommonFunctions.GetValueInDecimal(objScripDetails.listBestFive[0].BuyRateL, DecimalPoint, objScripDetails.listBestFive[0].ScriptCode);
                            if (objScripDetails.listBestFive[0].SellQtyL != 0)
                                TouchlineValue = TouchlineValue + " // S : " + objScripDetails.listBestFive[0].SellQtyL.ToString() + " @ " + CommonFunctions.GetValueInDecimal(objScripDetails.listBestFive[0].SellRateL, DecimalPoint, objScripDetails.listBestFive[0].ScriptCode);
                        }
                    }
                }
                else
                    TouchlineValue = string.Empty;
            }
        }

        /// <summary>
        /// The parameter must be the AuctionOfferEntry window. Focus goes to the scrip-id combo.
        /// The editable text box inside each combo's template ("PART_EditableTextBox") is forced to
        /// upper case and wired to the lost-focus handler.
        /// </summary>
        private void Window_Loaded_Event(object e)
        {
            AuctionOfferEntry oWindow = e as AuctionOfferEntry;
            oWindow.drpdwnShortClien1t_Copy1.Focus();
            System.Windows.Controls.TextBox editTextBox = (System.Windows.Controls.TextBox)oWindow.drpdwnShortClien1t_Copy1.Template.FindName("PART_EditableTextBox", oWindow.drpdwnShortClien1t_Copy1);
            if (editTextBox != null)
            {
                editTextBox.CharacterCasing = System.Windows.Controls.CharacterCasing.Upper;
                editTextBox.LostKeyboardFocus += editTextBox_LostKeyboardFocus;
            }
            editTextBox = (System.Windows.Controls.TextBox)oWindow.drpdwnShortClient1_Copy.Template.FindName("PART_EditableTextBox", oWindow.drpdwnShortClient1_Copy);
            if (editTextBox != null)
            {
                editTextBox.CharacterCasing = System.Windows.Controls.CharacterCasing.Upper;
                editTextBox.LostKeyboardFocus += editTextBox_LostKeyboardFocus;
            }
        }

        /// <summary>
        /// Runs when one of the two combo text boxes loses focus, and settles what the user typed
        /// back onto a valid selection. The id box accepts typed text only when it is the id of the
        /// currently selected code; otherwise the text goes back to that code's id, or to blank if
        /// the code is unknown. Both boxes are identified by their templated parent's name.
        /// </summary>
        private void editTextBox_LostKeyboardFocus(object sender, RoutedEventArgs e)
        {
            string ScripId;
            System.Windows.Controls.TextBox editTextBox = (System.Windows.Controls.TextBox)sender;
            int ScripCodeValue = 0;
            if (((FrameworkElement)editTextBox.TemplatedParent).Name == "drpdwnShortClien1t_Copy1")
            {
                ScripId = editTextBox.Text;
                if (ScripId != SelectedScripName)
                {
                    // With nothing selected yet, the global auction code is used as the base for
                    // the comparison.
                    if (SelectedScripCode == null)
                        SelectedScripCode = UtilityAuctionDetails.AuctionScripCode;
                    if (SelectedScripCode != null)
                    {
                        if (MainWindowVM.AuctionMaster.ContainsKey(Convert.ToInt32(SelectedScripCode)) && MainWindowVM.AuctionMaster[Convert.ToInt32(SelectedScripCode)].ScripId_ca == ScripId)
                            SelectedScripName = ScripId;
                        else
                        {
                            ScripCodeValue = Convert.ToInt32(SelectedScripCode);
                            if (MainWindowVM.AuctionMaster.ContainsKey(ScripCodeValue))
                                ScripId = MainWindowVM.AuctionMaster[ScripCodeValue].ScripId_ca.ToString();
                            else
                                ScripId = "";
                        }
                    }
                    if (ScripId != SelectedScripName)
                        SelectedScripName = ScripId;
                    editTextBox.Text = ScripId;
                }
            }
            else if (((FrameworkElement)editTextBox.TemplatedParent).Name == "drpdwnShortClient1_Copy")
            {
                int EnteredValue;
                int.TryParse(editTextBox.Text, out EnteredValue);
                // Non-numeric or zero input falls back to the code of the currently selected name.
                // Example: "abc" parses to 0, so the code behind SelectedScripName is used and
                // written back into the box.
                if (EnteredValue != 0)
                {
                    ScripCodeValue = Convert.ToInt32(editTextBox.Text);
                }
                else
                {
                    ScripId = SelectedScripName;
                    if (MainWindowVM.AuctionMaster.Any(x => x.Value.ScripId_ca == ScripId))
                    {
                        ScripCodeValue = MainWindowVM.AuctionMaster.FirstOrDefault(x => x.Value.ScripId_ca == SelectedScripName).Key;
                    }
                }
                if (editTextBox.Text != ScripCodeValue.ToString())
                {
                    if (ScripCodeValue != Convert.ToInt32(SelectedScripCode))
                    {
                        // A different code is accepted only if it is in the full scrip master;
                        // otherwise the value goes back to the current selection.
                        if (MasterSharedMemory.objScripMasterDictAll.ContainsKey(ScripCodeValue))
                            SelectedScripCode = ScripCodeValue.ToString();
                        else
                            ScripCodeValue = Convert.ToInt32(SelectedScripCode);
                    }
                    if (ScripCodeValue == 0)
                        editTextBox.Text = "";
                    else
                        editTextBox.Text = ScripCodeValue.ToString();
                }
                // Finally AuctionDetVM and the box text are forced to the global auction code,
                // which the setters above have kept current.
                if (AuctionDetVM.GetInstance.SelectedScripCode_Det != UtilityAuctionDetails.AuctionScripCode)
                {
                    AuctionDetVM.GetInstance.SelectedScripCode_Det = UtilityAuctionDetails.AuctionScripCode;
                }
                if (editTextBox.Text != UtilityAuctionDetails.AuctionScripCode)
                {
                    editTextBox.Text = UtilityAuctionDetails.AuctionScripCode;
                }
            }
        }

        /// <summary>
        /// Handles only AuctionExists replies carrying an AuctionOrderModel sent from screen 16.
        /// Reply code 0 clears quantity and rate, and also the client id unless the retain box is
        /// checked. Any other reply code keeps the inputs so they can be corrected. In both cases
        /// the reply text is shown and submit is enabled again.
        /// </summary>
        private void UpdateOrderResponse(object oAuctionModel, string status)
        {
            if (!string.IsNullOrEmpty(status) && status == Enumerations.OrderExecutionStatus.AuctionExists.ToString())
            {
                if (oAuctionModel != null)
                {
                    // This compares the exact runtime type name, so a subclass of
                    // AuctionOrderModel would not match.
                    if (oAuctionModel.GetType().Name == "AuctionOrderModel")
                    {
                        AuctionOrderModel oAuctionOrderModel = new AuctionOrderModel();
                        oAuctionOrderModel = oAuctionModel as AuctionOrderModel;
                        if (oAuctionOrderModel.ScreenId == 16)
                        {
                            if (oAuctionOrderModel.ReplyCode_s == 0)
                            {
                                if (!string.IsNullOrEmpty(OfferQty))
                                    OfferQty = string.Empty;
                                if (!string.IsNullOrEmpty(OfferRate))
                                    OfferRate = string.Empty;
                                if (!ClientRetainCheck_OfferEntry)
                                    ShortClientId = string.Empty;
                            }
                            ErrorMsg = oAuctionOrderModel.ReplyText_ca;
                            AuctionOfferEntry window = Application.Current.Windows.OfType<AuctionOfferEntry>().FirstOrDefault();
                            if (window != null)
                                window.drpdwnShortClien1t_Copy1.Focus();
                            addbuttonenable = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs on Up/Down in the rate box and only while TxtRate_Copy1 has focus. The current rate
        /// is validated first: an invalid rate shows its message and is not stepped. A valid rate
        /// is moved by AuctionRateKeyFunction. A zero or negative selected code returns with no
        /// message.
        /// </summary>
        public void AuctionOfferRateKeyCommandClick(object e)
        {
            if (mWindow == null)
                mWindow = Application.Current.Windows.OfType<AuctionOfferEntry>().FirstOrDefault();
            long ScripCodeValue = 0;
            string RateMessage = string.Empty;
            string RateCategory = string.Empty;
            if (SelectedScripCode != null)
            {
                if (!(Convert.ToInt64(SelectedScripCode) > 0))
                    return;
                ScripCodeValue = Convert.ToInt64(SelectedScripCode);
            }
            else
            {
                ErrorMsg = "No Scrip Selected";
                return;
            }
            if (mWindow.TxtRate_Copy1.IsFocused)
            {
                Validations.ValidateAuctionPrice1(Convert.ToString(ScripCodeValue), mWindow.TxtRate_Copy1.Text, ref RateMessage, ref RateCategory, 'R');
                if (RateMessage != string.Empty)
                {
                    ErrorMsg = RateMessage;
                }
                else if (Convert.ToString(e) == "Up")
                {
                    mWindow.TxtRate_Copy1.Text = CommonFunctions.AuctionRateKeyFunction(mWindow.TxtRate_Copy1.Text, ScripCodeValue, "Up");
                }
                else if (Convert.ToString(e) == "Down")
                {
                    mWindow.TxtRate_Copy1.Text = CommonFunctions.AuctionRateKeyFunction(mWindow.TxtRate_Copy1.Text, ScripCodeValue, "Down");
                }
            }
        }

        /// <summary>
        /// Steps the quantity in TxtRate_Copy by one market lot and never goes below one lot.
        /// Example with a lot of 10: "35" goes Up to 45 or Down to 25, and "5" Down gives -5, which
        /// becomes 10. An empty box parses as 0, so either key gives 10.
        /// </summary>
        public void AuctionOfferQtyKeyCommandClick(object e)
        {
            if (mWindow == null)
                mWindow = Application.Current.Windows.OfType<AuctionOfferEntry>().FirstOrDefault();
            long ScripCodeValue = 0;
            int MarketLot = 0;
            long Quantity = 0;
            ErrorMsg = string.Empty;
            long.TryParse(mWindow.TxtRate_Copy.Text, out Quantity);
            if (SelectedScripCode != null)
            {
                if (!(Convert.ToInt64(SelectedScripCode) > 0))
                    return;
                ScripCodeValue = Convert.ToInt64(SelectedScripCode);
            }
            else
            {
                ErrorMsg = "No Scrip Selected";
                return;
            }
            // The indexer needs the selected code to be in AuctionMaster and throws otherwise.
            MarketLot = MainWindowVM.AuctionMaster[Convert.ToInt32(ScripCodeValue)].MktLot_l;
            if (Convert.ToString(e) == "Up")
            {
                Quantity += MarketLot;
            }
            else if (Convert.ToString(e) == "Down")
            {
                Quantity -= MarketLot;
                if (!(Quantity > 0))
                {
                    Quantity = MarketLot;
                }
            }
            mWindow.TxtRate_Copy.Text = Convert.ToString(Quantity);
        }

        /// <summary>
        /// Escape hides the window instead of closing it, so the shared view model and its window
        /// survive for reuse. Before hiding, the window location is saved, the owner is re-enabled
        /// and focused, and the window is dropped from the windows dictionary.
        /// </summary>
        private void EscapeUsingUserControl(object e)
        {
            AuctionOfferEntry window = Application.Current.Windows.OfType<AuctionOfferEntry>().FirstOrDefault();
            CommonFunctions.SetWindowsLocation(window);
            if (window.Owner != null)
            {
                window.Owner.IsEnabled = true;
                window.Owner.Focus();
                window.Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(window?.Name);
            window.Hide();
            MainWindowVM.FocusOnMainWindow.Invoke();
        }
    }
}
