/*
 * The window's fields are plain bound properties, except that typing a scrip code or id fills the
 * other one, and ticking buy or sell recolours the window. SubmitOrder reads the fields, runs the
 * validations one after another until the first failure, builds an OrderModel through
 * CommonFunctions.ModelCreation, adds the trigger and split details, and sends it. The three order
 * buttons stay disabled from that send until the reply. The institution methods fill the same
 * fields from an instruction or a confirmed order; the split id they store is what SubmitOrder
 * later uses to mark an institution order.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.Processor.Order;
using CommonFrontEnd.SharedMemories;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CommonFrontEnd.ViewModel.Order
{
    /// <summary>
    /// The normal order entry window: a buy or sell order of one scrip, limit, market, stop-loss
    /// (limit with trigger), OCO or block deal, checked by the program's validations and sent
    /// through OrderRequestProcessor (ETI, or BOW for NSE scrips). The reply comes back through
    /// AddOrder, which enables the order buttons again; the reply text shows in ErrorMsg.
    /// </summary>
    public class NormalOrderEntryVM : BaseViewModel
    {
        /// <summary>
        /// Applied to WindowColour by BuySellWindow.
        /// </summary>
        public const string BuyColour = "#89C4F4";
        public const string SellColour = "#FFB3A7";

        private static NormalOrderEntryVM _getInstance;
        /// <summary>
        /// Created on first read; the constructor is public, so other instances can exist, each
        /// with its own event subscriptions.
        /// </summary>
        public static NormalOrderEntryVM GetInstance
        {
            get
            {
                if (_getInstance == null)
                    _getInstance = new NormalOrderEntryVM();
                return _getInstance;
            }
        }

        /// <summary>
        /// The touchline of the subscribed scrip, pushed by the broadcast processor.
        /// </summary>
        public static Action<ScripDetails> OETouchlineValue;

        /// <summary>
        /// A new window starts as a buy with client type CLIENT and EOD retention.
        /// </summary>
        public NormalOrderEntryVM()
        {
            BuySellWindow(Enumerations.Order.BuySellTxt.Buy.ToString());
            ClientType = Enumerations.Order.ClientTypes.CLIENT.ToString();
            RetentionSelected = Enumerations.Order.RetType.EOD.ToString();
            MemoryManager.InvokeWindowOnScripCodeSelection += OnScripCodeSelection;
            OrderProcessor.OnOrderResponse += OnOrderResponse;
        }

        /// <summary>
        /// The exchange's answer to an order of this window shows in its reply line.
        /// </summary>
        private void OnOrderResponse(object oOrder, string window)
        {
            OrderModel order = oOrder as OrderModel;
            // Only replies tagged with the Normal_OE window name are shown here;
            // ErrorPopUpVm.Reply also opens the error pop-up when the reply is a rejection.
            if (order != null && window == Enumerations.WindowName.Normal_OE.ToString())
                ErrorMsg = ErrorPopUpVm.Reply(order);
        }

        #region Fields bound to the window
        /// <summary>
        /// Filled once per instance from the enum names, so the list follows the enum's declaration
        /// order.
        /// </summary>
        public List<string> ClientTypeList { get; } = Enum.GetNames(typeof(Enumerations.Order.ClientTypes)).ToList();
        public List<string> RetentionList { get; } = Enum.GetNames(typeof(Enumerations.Order.RetType)).ToList();

        /// <summary>
        /// Setting ScripCode in code also runs SetScripCodeandID, which sets ScripId and so runs
        /// SetScripCodeOfID in turn.
        /// </summary>
        private string _scripCode;
        /// <summary>A scrip code typed brings its scrip id and touchline.</summary>
        public string ScripCode { get { return _scripCode; } set { _scripCode = value; NotifyPropertyChanged("ScripCode"); SetScripCodeandID(); } }

        private string _scripId;
        /// <summary>A scrip id typed brings its scrip code.</summary>
        public string ScripId { get { return _scripId; } set { _scripId = value; NotifyPropertyChanged("ScripId"); SetScripCodeOfID(); } }

        private string _qty;
        public string qty { get { return _qty; } set { _qty = value; NotifyPropertyChanged("qty"); } }

        private string _revealQty;
        public string RevealQty { get { return _revealQty; } set { _revealQty = value; NotifyPropertyChanged("RevealQty"); } }

        private string _rate;
        public string rate { get { return _rate; } set { _rate = value; NotifyPropertyChanged("rate"); } }

        private string _triggerRate;
        /// <summary>
        /// The trigger rate of a stop-loss or OCO order.
        /// </summary>
        public string TriggerRate { get { return _triggerRate; } set { _triggerRate = value; NotifyPropertyChanged("TriggerRate"); } }

        private string _clientType;
        public string ClientType { get { return _clientType; } set { _clientType = value; NotifyPropertyChanged("ClientType"); } }

        private string _clientId;
        public string ClientId { get { return _clientId; } set { _clientId = value; NotifyPropertyChanged("ClientId"); } }

        private string _cpCode;
        public string CPCode { get { return _cpCode; } set { _cpCode = value; NotifyPropertyChanged("CPCode"); } }

        private string _retentionSelected;
        public string RetentionSelected { get { return _retentionSelected; } set { _retentionSelected = value; NotifyPropertyChanged("RetentionSelected"); } }

        /// <summary>
        /// Starts empty rather than null, because it goes straight into ModelCreation when left
        /// unset.
        /// </summary>
        private string _mktProtection = string.Empty;
        public string MktProtection { get { return _mktProtection; } set { _mktProtection = value; NotifyPropertyChanged("MktProtection"); } }

        private bool _isBOWOrder;
        public bool IsBOWOrder { get { return _isBOWOrder; } set { _isBOWOrder = value; NotifyPropertyChanged("IsBOWOrder"); } }

        private bool _buyChecked;
        public bool BuyChecked { get { return _buyChecked; } set { _buyChecked = value; NotifyPropertyChanged("BuyChecked"); if (value) BuySellWindow(Enumerations.Order.BuySellTxt.Buy.ToString()); } }

        private bool _sellChecked;
        public bool SellChecked { get { return _sellChecked; } set { _sellChecked = value; NotifyPropertyChanged("SellChecked"); if (value) BuySellWindow(Enumerations.Order.BuySellTxt.Sell.ToString()); } }

        private string _windowColour;
        public string WindowColour { get { return _windowColour; } set { _windowColour = value; NotifyPropertyChanged("WindowColour"); } }

        private string _errorMsg;
        public string ErrorMsg { get { return _errorMsg; } set { _errorMsg = value; NotifyPropertyChanged("ErrorMsg"); } }

        private string _touchLine;
        public string TouchLine { get { return _touchLine; } set { _touchLine = value; NotifyPropertyChanged("TouchLine"); } }

        private bool _chkSplitOrder;
        /// <summary>
        /// Marks the order as an institution split only while _splitId is also non-zero.
        /// </summary>
        public bool chkSplitOrder { get { return _chkSplitOrder; } set { _chkSplitOrder = value; NotifyPropertyChanged("chkSplitOrder"); } }

        /// <summary>
        /// The exchange an institution instruction is placed on (NSE or ZALVITRO); empty for a
        /// normal order.
        /// </summary>
        public string NormalOrderEntryType { get; set; }

        /// <summary>
        /// Set only by PassByInstitutionInstructionViewOrder; ClearEntry does not reset it, so it
        /// carries over to the next order sent with chkSplitOrder ticked.
        /// </summary>
        private int _splitId;
        /// <summary>
        /// The three buttons start enabled. SubmitOrder disables them while an order is out and
        /// enables them again at once when the send fails.
        /// </summary>
        private bool _slLimitbtnEnability = true, _slMarketbtnEnability = true, _btnOCOLimitEnability = true;
        public bool SLLimitbtnEnability { get { return _slLimitbtnEnability; } set { _slLimitbtnEnability = value; NotifyPropertyChanged("SLLimitbtnEnability"); } }
        public bool SLMarketbtnEnability { get { return _slMarketbtnEnability; } set { _slMarketbtnEnability = value; NotifyPropertyChanged("SLMarketbtnEnability"); } }
        public bool btnOCOLimitEnability { get { return _btnOCOLimitEnability; } set { _btnOCOLimitEnability = value; NotifyPropertyChanged("btnOCOLimitEnability"); } }
        #endregion

        #region Commands
        /// <summary>
        /// The commands map to these order types: limit to PriceType L, market to G, stop-loss
        /// limit to StopLossType P, OCO to StopLossType L with isOCO set, and block deal to Complex
        /// K. Limit and OCO both pass the text "L"; only the isOCO flag separates them.
        /// </summary>
        private RelayCommand _limitCommand, _marketCommand, _slLimitCommand, _ocoLimitCommand, _blockDealCommand, _refreshCommand;
        public RelayCommand LimitCommand => _limitCommand ?? (_limitCommand = new RelayCommand(e => SubmitOrder(Enumerations.Order.PriceType.L.ToString())));
        public RelayCommand MarketCommand => _marketCommand ?? (_marketCommand = new RelayCommand(e => SubmitOrder(Enumerations.Order.PriceType.G.ToString())));
        public RelayCommand SLLimitCommand => _slLimitCommand ?? (_slLimitCommand = new RelayCommand(e => SubmitOrder(Enumerations.Order.StopLossType.P.ToString())));
        public RelayCommand OCOLimitCommand => _ocoLimitCommand ?? (_ocoLimitCommand = new RelayCommand(e => SubmitOrder(Enumerations.Order.StopLossType.L.ToString(), true)));
        public RelayCommand BlockDealCommand => _blockDealCommand ?? (_blockDealCommand = new RelayCommand(e => SubmitOrder(Enumerations.Order.Complex.K.ToString())));
        /// <summary>
        /// Refresh clears only the quantities, rates, message and split flag; the scrip, side and
        /// client stay.
        /// </summary>
        public RelayCommand RefreshCommand => _refreshCommand ?? (_refreshCommand = new RelayCommand(e => ClearEntry()));
        #endregion

        /// <summary>
        /// Turns the window to buy (blue) or sell (red); takes Buy/BUY/B or Sell/SELL/S.
        /// </summary>
        public void BuySellWindow(string buySell)
        {
            // Only the first letter counts, whatever its case: "sell", "SELL" and "S" give sell,
            // while null, empty or any other text gives buy.
            bool sell = !string.IsNullOrEmpty(buySell) && char.ToUpperInvariant(buySell[0]) == 'S';
            // Writes the backing fields directly so the BuyChecked and SellChecked setters do not
            // call back into this method; both changes are then notified by hand.
            _buyChecked = !sell;
            _sellChecked = sell;
            WindowColour = sell ? SellColour : BuyColour;
            NotifyPropertyChanged("BuyChecked");
            NotifyPropertyChanged("SellChecked");
        }

        public string BuySellIndicator => SellChecked ? Enumerations.Order.BuySellFlag.S.ToString() : Enumerations.Order.BuySellFlag.B.ToString();

        public void ClearEntry()
        {
            // The chained assignment sets all five fields to empty, and each one raises its own
            // change notification.
            qty = RevealQty = rate = TriggerRate = ErrorMsg = string.Empty;
            chkSplitOrder = false;
            NormalOrderEntryType = string.Empty;
        }

        /// <summary>
        /// Builds the order from the window and sends it; returns false with the reason in
        /// ErrorMsg when a validation fails.
        /// </summary>
        public bool SubmitOrder(string orderType, bool isOCO = false)
        {
            string message = string.Empty, category = string.Empty;
            ErrorMsg = string.Empty;
            // A market order skips the rate check and goes out with an empty rate.
            bool isMarket = orderType == Enumerations.Order.PriceType.G.ToString();
            long scripCode;
            // A code that does not parse leaves 0, so the segment is looked up for 0, while the
            // validations below still check the text as typed.
            long.TryParse(ScripCode, out scripCode);
            string segment = CommonFunctions.GetSegmentID(scripCode);
            // Only scrips of the NEquity and NDerivative segments are routed as BOW orders.
            IsBOWOrder = segment == Enumerations.Order.ScripSegment.NEquity.ToString() || segment == Enumerations.Order.ScripSegment.NDerivative.ToString();
            // An id already typed is kept; a blank one is looked up on the exchange that matches
            // the route.
            if (string.IsNullOrEmpty(ScripId))
                ScripId = CommonFunctions.GetScripId(scripCode, IsBOWOrder ? Enumerations.Exchange.NSE.ToString() : Enumerations.Exchange.ZALVITRO.ToString());

            // Each check runs only while message is still empty, so the first failure's message is
            // the one shown. The order is scrip code, segment login, side, quantity, reveal
            // quantity (only if entered), rate (not for market), trigger (stop-loss or OCO),
            // client id, then client type.
            Validations.ValidateScripCode1(ScripCode, ref message, ref category);
            if (message == string.Empty)
                Validations.ValidateSegLoginForOrders1(ScripCode, ref message, ref category, IsBOWOrder);
            if (message == string.Empty)
                Validations.ValidateBuySellField1(BuySellIndicator, ref message, ref category);
            if (message == string.Empty)
                Validations.ValidateQuantity1(ScripCode, qty, ref message, ref category);
            if (message == string.Empty && !string.IsNullOrEmpty(RevealQty))
                Validations.VaildateRevealQuantity1(ScripCode, RevealQty, qty, ref message, ref category);
            if (message == string.Empty && !isMarket)
                Validations.ValidatePrice1(ScripCode, rate, ref message, ref category, 'R');
            if (message == string.Empty && (orderType == Enumerations.Order.StopLossType.P.ToString() || isOCO))
                Validations.ValidatePrice1(ScripCode, TriggerRate, ref message, ref category, 'R');
            if (message == string.Empty)
                Validations.ValidateClientID1(ClientId, ref message, ref category);
            if (message == string.Empty)
                Validations.ValidateClientType1(ClientType, ClientId, ref message, ref category);
            if (message != string.Empty)
            {
                ErrorMsg = message;
                return false;
            }

            OrderModel orderModel = new OrderModel();
            // A blank reveal quantity means the whole quantity is shown. Only G or L goes in as
            // the price type, so stop-loss, OCO and block orders are built as limit orders here
            // and get their real type on the next line.
            CommonFunctions.ModelCreation(ScripCode, ScripId, segment, BuySellIndicator, qty, string.IsNullOrEmpty(RevealQty) ? qty : RevealQty, isMarket ? string.Empty : rate, string.Empty,
                ClientType, ClientId, isMarket ? Enumerations.Order.PriceType.G.ToString() : Enumerations.Order.PriceType.L.ToString(), RetentionSelected, CPCode, isMarket, false, MktProtection,
                Enumerations.Order.Modes.A.ToString(), ref orderModel);
            orderModel.OrderType = orderType;
            orderModel.IsOCOOrder = isOCO;
            orderModel.IsBOWOrder = IsBOWOrder;
            orderModel.ScreenId = (int)OrderEntryVM.ScreenTypes.Normal;
            // Copies the pending quantity that ModelCreation set.
            orderModel.PendingDisplayQuantity = orderModel.PendingQuantity;
            if (orderType == Enumerations.Order.StopLossType.P.ToString() || isOCO)
            {
                decimal trigger;
                decimal.TryParse(TriggerRate, out trigger);
                // A trigger of "101.25" at 2 decimals becomes 10125, and at 4 decimals 1012500. A
                // trigger that does not parse becomes 0.
                orderModel.TriggerPrice = (long)Math.Round(trigger * (decimal)Math.Pow(10, orderModel.decimalPoint > 0 ? orderModel.decimalPoint : 2));
                orderModel.TriggerPriceS = TriggerRate;
                // An OCO order carries a trigger but is not flagged as a stop-loss order.
                orderModel.IsStopLossOrder = !isOCO;
            }
            if (chkSplitOrder && _splitId != 0)
            {
                orderModel.SplitID = _splitId;
                orderModel.isInstOrder = true;
            }
            // A limit failure returns before the buttons are touched, so they stay enabled.
            if (!NetPositionValidation(orderModel))
                return false;

            // After a successful send the buttons stay disabled until the reply arrives.
            SLLimitbtnEnability = SLMarketbtnEnability = btnOCOLimitEnability = false;
            OrderRequestProcessor processor = new OrderRequestProcessor(new AddOrder());
            // The route follows the model's IsBOWOrder flag, copied from the segment check above.
            bool sent = orderModel.IsBOWOrder ? processor.ProcessBOWRequest(orderModel) : processor.ProcessRequest(orderModel);
            if (!sent)
            {
                SLLimitbtnEnability = SLMarketbtnEnability = btnOCOLimitEnability = true;
                // When the failed request leaves no ReplyText, the message already in ErrorMsg
                // stays.
                ErrorMsg = string.IsNullOrEmpty(orderModel.ReplyText) ? ErrorMsg : orderModel.ReplyText;
            }
            return sent;
        }

        /// <summary>
        /// The order settings' quantity, value and short-client limits; the reason goes to ErrorMsg.
        /// </summary>
        public bool NetPositionValidation(OrderModel orderModel)
        {
            // BOW orders skip the order-settings limits entirely.
            if (orderModel.IsBOWOrder)
                return true;
            string message = string.Empty, category = string.Empty;
            // The short-client limit is checked only after the quantity and value check has
            // passed, and the reason of whichever check fails is shown.
            if (!Validations.OrderSettingValidationForQtyAndValue(orderModel, ref message, ref category)
                || !Validations.OrderSettingValidationForShirtClientLimit(orderModel, ref message, ref category))
            {
                ErrorMsg = message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Whether the text typed is digits only.
        /// </summary>
        public bool CheckIfNumber(string text)
        {
            // Null or empty gives false. A sign or a decimal point fails, so "12.5" and "-3" are
            // rejected, while char.IsDigit also accepts digits from other scripts.
            return !string.IsNullOrEmpty(text) && text.All(char.IsDigit);
        }

        /// <summary>
        /// NSE scrips in the trade-to-trade segment (series BE/BT) cannot be traded through BOW.
        /// </summary>
        public bool CheckForTradetoTradesettlement(long scripCode)
        {
            // A scrip missing from the master, or a master that is not loaded, passes the check.
            if (MasterSharedMemory.objNseEquityMasterDictBaseZALVITRO != null && MasterSharedMemory.objNseEquityMasterDictBaseZALVITRO.ContainsKey(scripCode))
            {
                string series = MasterSharedMemory.objNseEquityMasterDictBaseZALVITRO[scripCode].SCSeries;
                if (series == "BE" || series == "BT")
                {
                    ErrorMsg = "Trade to trade scrips are not allowed through BOW.";
                    return false;
                }
            }
            return true;
        }

        #region Scrip selection and touchline
        /// <summary>
        /// Touchline updates for any other scrip are dropped.
        /// </summary>
        private long _subscribedScripCode;

        private void OnScripCodeSelection(string scripCode, string orderEntry)
        {
            // A null window name is accepted as this window, and the name is compared without
            // regard to case.
            if (orderEntry != null && !orderEntry.Equals(Enumerations.OrderEntryWindow.Normal.ToString(), StringComparison.OrdinalIgnoreCase))
                return;
            ScripCode = scripCode;
            SetScripCodeandID();
        }

        /// <summary>
        /// Fills the scrip id of the scrip code entered and subscribes to its touchline.
        /// </summary>
        /// <summary>
        /// Puts the focus on the window's element that the order entry settings name as the default
        /// one (UtilityOrderDetails.DefaultFocusOESettings).
        /// </summary>
        public void AssignDefaultFocusStart(object e)
        {
            // Nothing happens if no NormalOrderEntry window is open, if no default name is set, or
            // if the named element is not a UIElement.
            string name = UtilityOrderDetails.GETInstance.DefaultFocusOESettings;
            View.Order.NormalOrderEntry window = System.Windows.Application.Current?.Windows.OfType<View.Order.NormalOrderEntry>().FirstOrDefault();
            if (window != null && !string.IsNullOrEmpty(name))
                (window.FindName(name) as System.Windows.UIElement)?.Focus();
        }

        /// <summary>
        /// Text that does not parse changes nothing. The id is always looked up on ZALVITRO, even
        /// for a scrip that will route through BOW.
        /// </summary>
        public void SetScripCodeandID()
        {
            long scripCode;
            if (!long.TryParse(ScripCode, out scripCode))
                return;
            ScripId = CommonFunctions.GetScripId(scripCode, Enumerations.Exchange.ZALVITRO.ToString());
            SubscribetoBcastMemory((int)scripCode);
        }

        /// <summary>Fills the scrip code of the scrip id entered (CommonFunctions.GetScripCodeOfTypedScripID).</summary>
        public void SetScripCodeOfID()
        {
            // A result of 0 means no match, and ScripCode is then left as it is.
            long idCode = CommonFunctions.GetScripCodeOfTypedScripID(ScripId, ScripCode);
            if (idCode != 0)
                ScripCode = idCode.ToString();
        }

        public void SubscribetoBcastMemory(int scripCode)
        {
            // The static OETouchlineValue is replaced, not added to, so only the instance that
            // subscribed last gets touchline pushes.
            _subscribedScripCode = scripCode;
            OETouchlineValue = UpdateTouchlineValue;
        }

        /// <summary>
        /// Shows the touchline of the subscribed scrip: best buy, best sell and last traded rate.
        /// </summary>
        public void UpdateTouchlineValue(ScripDetails details)
        {
            // Null details, or details for any scrip other than the subscribed one, are ignored.
            if (details == null || details.ScriptCode_ZalvitroToken_NseToken != _subscribedScripCode)
                return;
            // Every rate is divided by 100 and shown with two decimals whatever the scrip's
            // decimal places; e.g. a BuyRateL of 12550 shows as 125.50.
            TouchLine = string.Format("LTP {0:0.00}  Buy {1}@{2:0.00}  Sell {3}@{4:0.00}", details.lastTradeRateL / 100.0,
                details.BuyQtyL, details.BuyRateL / 100.0, details.SellQtyL, details.SellRateL / 100.0);
        }

        /// <summary>
        /// Broadcast updates go through the same scrip filter as direct pushes.
        /// </summary>
        public void objBroadCastProcessor_OnBroadCastRecievedNew(ScripDetails details)
        {
            UpdateTouchlineValue(details);
        }
        #endregion

        #region Institution orders
        /// <summary>
        /// Fills the window from an institution instruction: its scrip, side, pending quantity and
        /// condition price, placed as a split order on the exchange given.
        /// </summary>
        public void PassByInstitutionInstructionViewOrder(string scripCode, MainInstructionModel instruction, string exchange)
        {
            // A null instruction leaves the window unchanged.
            if (instruction == null)
                return;
            NormalOrderEntryType = exchange;
            BuySellWindow(instruction.BuyOrSell);
            ScripCode = scripCode;
            // The id is taken from NSEScripID for NSE and from ScripID for any other exchange.
            ScripId = exchange == Enumerations.Exchange.NSE.ToString() ? instruction.NSEScripID : instruction.ScripID;
            qty = instruction.PendingQuantity.ToString();
            rate = instruction.ConditionPrice;
            ClientType = Enumerations.Order.ClientTypes.INST.ToString();
            // Together with chkSplitOrder, this makes SubmitOrder send the order as an institution
            // split order.
            _splitId = instruction.SplitInstructionID;
            chkSplitOrder = true;
            // SubmitOrder works this flag out again from the scrip's segment, so this value only
            // lasts until the send.
            IsBOWOrder = exchange == Enumerations.Exchange.NSE.ToString();
            // When the code parses, this call replaces the scrip id set above with the ZALVITRO
            // lookup.
            SetScripCodeandID();
        }

        /// <summary>
        /// Fills the window from an order confirmed in the institution pop-up.
        /// </summary>
        public void PassByNormalInstitutionOrder(OrderModel order)
        {
            // A null order leaves the window unchanged.
            if (order == null)
                return;
            BuySellWindow(order.BuySellIndicator);
            ScripCode = order.ScripCode.ToString();
            ScripId = order.ScripCodeID;
            // The order's original quantity becomes the window's quantity. No split id is set
            // here, so the resent order is not marked as an institution split order.
            qty = order.OriginalQty.ToString();
            rate = order.PriceS;
            ClientId = order.ClientId;
            ClientType = Enumerations.Order.ClientTypes.INST.ToString();
            SetScripCodeandID();
        }
        #endregion
    }
}
