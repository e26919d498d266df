/*
 * Drives the odd-lot order entry window. It fills the scrip ID and scrip code pick lists from the
 * ZALVITRO master and keeps the two selections in step with each other and with
 * GrabOddLotOrderEntryVM. It derives client type and CP code from the typed short client ID. It
 * then runs a fixed chain of validations before sending an add-order request, either as a fresh
 * odd-lot order with a blank order ID or as a grab order against an existing order ID. Replies
 * arrive through OrderProcessor.OnOrderResponse and re-enable the buttons, show the status and
 * clear the form. State is shared through the static GetInstance and mWindow, the
 * UtilityOrderDetails statics and two guard flags that stop the client-type and short-client
 * handlers from re-entering each other.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Threading;
using System.Windows.Input;
using System.Text.RegularExpressions;
using System.Linq;
using CommonFrontEnd.Common;
using CommonFrontEnd.View.Order;
using CommonFrontEnd.Processor.Order;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.Global;
using static CommonFrontEnd.Common.Enumerations;
using static CommonFrontEnd.Common.Enumerations.Order;
using CommonFrontEnd.Model.Profiling;
using CommonFrontEnd.ViewModel.Profiling;
using System.Windows.Controls;
using static CommonFrontEnd.SharedMemories.MasterSharedMemory;

namespace CommonFrontEnd.ViewModel.Order
{
    class OddLotOrderEntryVM : BaseViewModel
    {
        /// <summary>
        /// Shared output buffer for the Validations calls. Each check empties it first, because
        /// failure is detected only by the text being non-empty afterwards.
        /// </summary>
        string Validate_Message = string.Empty;
        /// <summary>
        /// Category text filled in by the Validations calls. It is read after a failure to tell a
        /// "WARNING" or "ORDER WARNING", which asks the user whether to continue, from a hard error
        /// that stops the order.
        /// </summary>
        string Message_Category = string.Empty;
        /// <summary>
        /// One-shot switch for OnCheckClientTypeChange. When it is false, that method skips its
        /// lookup, and it always sets the switch back to true before leaving.
        /// </summary>
        bool ChangeShortClient = true;
        bool ClientIDFlag = true;
        /// <summary>
        /// Re-entrancy guard. OnChangeofClientType clears it while it rewrites
        /// ShortClientSelectedText, so the short-client text handler skips its body and does not
        /// push a client type back.
        /// </summary>
        public bool isShrtclientToUpgrade = true;
        /// <summary>
        /// Mirror guard. ShortClientIDtxt_TextChangedevent clears it while it assigns
        /// ClientTypeSelected, so the setter's call to OnChangeofClientType does nothing and the
        /// short client text is not blanked or overwritten.
        /// </summary>
        public bool isClientTyprToUpgrade = true;
        public int dgIndex = 0;
       /// <summary>
       /// Window this model drives, looked up among the application's open windows. It may still be
       /// null when the constructor runs, so every use is null-checked, and the key-command
       /// handlers look it up again.
       /// </summary>
       public static OddLotOrderEntry mWindow;

        #region "Properties"


        /// <summary>
        /// "B" or "S" for the side currently chosen. BuySellWindow and GrabBtn_Click set it, and
        /// ClearDataAfterOrderPlacement empties it.
        /// </summary>
        string _OrderBuySellIndicator = string.Empty;
        public string OrderBuySellIndicator
        {
            get
            {
                return _OrderBuySellIndicator;
            }
            set
            {
                _OrderBuySellIndicator = value;
                NotifyPropertyChanged("OrderBuySellIndicator");
            }
        }


        /// <summary>
        /// Window caption. The constructor builds it from the available gross limits, and
        /// SetOddLotTitle rebuilds it after each order reply.
        /// </summary>
        private string _HeaderTitle;
        public string HeaderTitle
        {
            get
            {
                return _HeaderTitle;
            }
            set
            {
                _HeaderTitle = value;
                NotifyPropertyChanged("HeaderTitle");
            }
        }

        /// <summary>
        /// Lazily created shared instance. The constructor is public and subscribes to two static
        /// events, so every separately constructed instance adds its own handlers as well.
        /// </summary>
        public static OddLotOrderEntryVM _getinstance;
        public static OddLotOrderEntryVM GetInstance
        {
            get
            {
                if (_getinstance == null)
                {
                    _getinstance = new OddLotOrderEntryVM();
                }

                return _getinstance;
            }
        }

        string _ErrorMsg = string.Empty;
        public string ErrorMsg
        {
            get
            {
                return _ErrorMsg;
            }
            set
            {
                _ErrorMsg = value;
                NotifyPropertyChanged("ErrorMsg");
            }
        }
        string _ScripNameOddLot;
        /// <summary>
        /// Display name of the selected scrip. Assigning null is ignored, so the previous name
        /// stays visible when a lookup produces nothing.
        /// </summary>
        public string ScripNameOddLot
        {
            get
            {
                return _ScripNameOddLot;
            }
            set
            {
                if (value != null)
                {
                    _ScripNameOddLot = value;
                    NotifyPropertyChanged("ScripNameOddLot");
                }

            }
        }

        /// <summary>
        /// Holds a selected scrip name for binding. No logic in this class reads it.
        /// </summary>
        string _ScripNameSelected;
        public string ScripNameSelected
        {
            get
            {
                return _ScripNameSelected;
            }
            set
            {
                _ScripNameSelected = value;
                NotifyPropertyChanged("ScripNameSelected");
            }
        }

        /// <summary>
        /// Enables the Grab button. GrabBtn_Click turns it off during submission, and each failure
        /// path or EnableDisableOddLotBtn turns it back on.
        /// </summary>
        bool _GrabbtnEnable;
        public bool GrabbtnEnable
        {
            get
            {
                return _GrabbtnEnable;
            }
            set
            {
                _GrabbtnEnable = value;
                NotifyPropertyChanged("GrabbtnEnable");

            }
        }
        /// <summary>
        /// Enables CP code entry. It is turned off when the client type is OWN and back on when
        /// another type is chosen in OnChangeofClientType.
        /// </summary>
        bool _CpCodeTextEnable = true;
        public bool CpCodeTextEnable
        {
            get
            {
                return _CpCodeTextEnable;
            }
            set
            {
                _CpCodeTextEnable = value;
                NotifyPropertyChanged("CpCodeTextEnable");
            }
        }
        /// <summary>
        /// Enables the Odd Lot button. It stays false from the start of OddLotBtn_Click until a
        /// failure path or the order reply in OddLotOrderReceived turns it back on.
        /// </summary>
        bool _OddLotbtnEnable;
        public bool OddLotbtnEnable
        {
            get
            {
                return _OddLotbtnEnable;
            }
            set
            {
                _OddLotbtnEnable = value;
                NotifyPropertyChanged("OddLotbtnEnable");

            }
        }

        /// <summary>
        /// The Sent* properties record what the last request carried: scrip code, ID, side,
        /// quantity, integer price and client. They are filled just before ProcessRequest, so the
        /// window can show them while the reply is pending.
        /// </summary>
        string _SentOrderScripCode;
        public string SentOrderScripCode
        {
            get
            {
                return _SentOrderScripCode;
            }
            set
            {
                _SentOrderScripCode = value;
                NotifyPropertyChanged("SentOrderScripCode");
            }
        }

        string _SentOrderScripID;
        public string SentOrderScripID
        {
            get
            {
                return _SentOrderScripID;
            }
            set
            {
                _SentOrderScripID = value;
                NotifyPropertyChanged("SentOrderScripID");
            }
        }

        string _SentOrderBuyOrSell;
        public string SentOrderBuyOrSell
        {
            get
            {
                return _SentOrderBuyOrSell;
            }
            set
            {
                _SentOrderBuyOrSell = value;
                NotifyPropertyChanged("SentOrderBuyOrSell");
            }
        }

        int _SentOrderQty;
        public int SentOrderQty
        {
            get
            {
                return _SentOrderQty;
            }
            set
            {
                _SentOrderQty = value;
                NotifyPropertyChanged("SentOrderQty");
            }
        }

        long _SentOrderPrice;
        public long SentOrderPrice
        {
            get
            {
                return _SentOrderPrice;
            }
            set
            {
                _SentOrderPrice = value;
                NotifyPropertyChanged("SentOrderPrice");
            }
        }

        string _SentOrderClientID;
        public string SentOrderClientID
        {
            get
            {
                return _SentOrderClientID;
            }
            set
            {
                _SentOrderClientID = value;
                NotifyPropertyChanged("SentOrderClientID");
            }
        }

        string _SelectedScripCode;
        /// <summary>
        /// Scrip code chosen in the code box, stored as a string of the numeric key.
        /// </summary>
        public string SelectedScripCode
        {
            get
            {
                return _SelectedScripCode;
            }
            // Each assignment, including one made from code, syncs the scrip ID through
            // UpdateWindowFields with check 0. If the code differs from
            // UtilityOrderDetails.OddlotScripCode, it also publishes the code and empties the grab
            // window's buy and sell order lists, so orders of the previous scrip are not shown.
            set
            {
                _SelectedScripCode = value;
                NotifyPropertyChanged("SelectedScripCode");

                // Convert.ToInt32 turns a null code into 0, which matches no ZALVITRO key, so
                // UpdateWindowFields then does nothing. Text that is not numeric throws here.
                int Key = Convert.ToInt32(SelectedScripCode);
                int check = 0;
                // Example: the code changes to 123 while the ID is still that of 456.
                // UpdateWindowFields(123, 0) sets SelectedScripId to scrip 123's ID. That setter
                // calls UpdateWindowFields with check 1, which finds the code already equals 123,
                // clears the form and returns, so the recursion stops after one round.
                UpdateWindowFields(Key, check);
                if(UtilityOrderDetails.OddlotScripCode!=SelectedScripCode)
                {
                    UpdateGlobalOddLotScripCode(value);
                    GrabOddLotOrderEntryVM.GetInsatance.OddLotBuyOrderCollection.Clear();
                    GrabOddLotOrderEntryVM.GetInsatance.OddLotSellOrderCollection.Clear();
                }
               
            }
        }

        /// <summary>
        /// Scrip IDs in the same order as ScripCodeLst. Both lists are filled by enumerating the
        /// same ZALVITRO Values, so position i in each refers to the same scrip.
        /// </summary>
        ObservableCollection<string> _ScripSymLst = new ObservableCollection<string>();
        public ObservableCollection<string> ScripSymLst
        {
            get
            {
                return _ScripSymLst;
            }
            set
            {
                _ScripSymLst = value;
                NotifyPropertyChanged("ScripSymLst");
            }

        }

        ObservableCollection<string> _ScripCodeLst = new ObservableCollection<string>();
        public ObservableCollection<string> ScripCodeLst
        {
            get
            {
                return _ScripCodeLst;
            }
            set
            {
                _ScripCodeLst = value;
                NotifyPropertyChanged("ScripCodeLst");
            }
        }
        string _SelectedScripId;
        /// <summary>
        /// Scrip ID chosen in the ID box. Its setter finds the matching ZALVITRO key and syncs the
        /// code through UpdateWindowFields with check 1.
        /// </summary>
        public string SelectedScripId
        {
            get
            {
                return _SelectedScripId;
            }
            set
            {
                _SelectedScripId = value;
                NotifyPropertyChanged("SelectedScripId");

                // Linear scan of the ZALVITRO master by ScripId. When nothing matches,
                // FirstOrDefault gives the default key 0, so UpdateWindowFields finds no entry and
                // leaves the code and the form untouched.
                var v = MasterSharedMemory.objMastertxtDictBaseZALVITRO.Where(x => x.Value.ScripId == SelectedScripId).Select(x => x.Key).FirstOrDefault();
                int Key = Convert.ToInt32(v);
                int check = 1;
                UpdateWindowFields(Key, check);                
            }
        }

        string _TotalQtyOddLot;
        /// <summary>
        /// Quantity exactly as typed. It is validated as an odd-lot quantity at submit time, and
        /// the key commands step it in whole market lots.
        /// </summary>
        public string TotalQtyOddLot
        {
            get
            {
                return _TotalQtyOddLot;
            }
            set
            {
                _TotalQtyOddLot = value;
                NotifyPropertyChanged("TotalQtyOddLot");
            }
        }

        string _RateOddLot;
        /// <summary>
        /// Rate as typed in decimal form. The grab path turns it into an integer price by
        /// multiplying by 100, and ValidatePrice1 checks it against the scrip before sending.
        /// </summary>
        public string RateOddLot
        {
            get
            {
                return _RateOddLot;
            }
            set
            {
                _RateOddLot = value;
                NotifyPropertyChanged("RateOddLot");
            }
        }

        string _OrderId;
        /// <summary>
        /// Existing exchange order ID. It must be blank for a fresh odd-lot order and is required
        /// for a grab order.
        /// </summary>
        public string OrderId
        {
            get
            {
                return _OrderId;
            }
            set
            {
                _OrderId = value;
                NotifyPropertyChanged("OrderId");
            }
        }

        List<string> _ClientIDinputlst;
        /// <summary>
        /// Known short client IDs, used to decide whether a typed ID can be looked up. It stays
        /// null until PopulateClientIdInputInstant first runs, and every reader checks for null.
        /// </summary>
        public List<string> ClientIDinputlst
        {
            get
            {
                return _ClientIDinputlst;
            }
            set
            {
                _ClientIDinputlst = value;
                NotifyPropertyChanged("ClientIDinputlst");
            }
        }
        /// <summary>
        /// Everything here depends on the ZALVITRO master being loaded; with an empty master the lists
        /// stay empty and no handlers are attached.
        /// </summary>
        public OddLotOrderEntryVM()
        {
            // The constructor begins here.
            if (MasterSharedMemory.objMastertxtDictBaseZALVITRO.Count > 0)
            {
                ScripSymLst = new ObservableCollection<string>();
                ScripCodeLst = new ObservableCollection<string>();
                OddLotbtnEnable = true;
                GrabbtnEnable = true;
                ErrorMsg = string.Empty;
                // The lists are filled before the selections below read index 0 of them.
                // PopulateClientType sets ClientTypeSelected, which already runs
                // OnChangeofClientType with mWindow still null.
                PopulateScripId();
                PopulateClientType();
                PopulateScripCode();

                // Setting the ID first makes UpdateWindowFields assign the matching code. The next
                // line then assigns ScripCodeLst[0], which is the same scrip because the lists are
                // parallel, so that pass returns early. It still publishes the code globally and
                // clears the grab lists if the global code differed.
                SelectedScripId = ScripSymLst[0];
                SelectedScripCode = ScripCodeLst[0];
                // OddLotOrderReceived is subscribed to order responses. Client profile changes
                // rebuild the ClientIDinputlst.
                OrderProcessor.OnOrderResponse += OddLotOrderReceived;
                ClientProfilingVM.OnClientProfilingChange += PopulateClientIdInputInstant;
                // Raising the event right after subscribing fills ClientIDinputlst at once. It
                // runs every handler attached to the event, not only this instance's.
                if (ClientProfilingVM.OnClientProfilingChange != null)
                {
                    ClientProfilingVM.OnClientProfilingChange?.Invoke();
                }
                // The cast applies to the limit before the integer division. For example, a limit
                // of 2,500,999 becomes 2500. Non-positive limits are shown as "0.00" and are not
                // formatted.
                long AvilGrossBuyQty = (SharedMemories.Limit.g_Limit[0].AvailGrossBuyLimit <= 0) ? 0 : (long)SharedMemories.Limit.g_Limit[0].AvailGrossBuyLimit / 1000;
                long AvilGrossSellQty = (SharedMemories.Limit.g_Limit[0].AvailGrossSellLimit <= 0) ? 0 : (long)SharedMemories.Limit.g_Limit[0].AvailGrossSellLimit / 1000;
                string limitBuy = (AvilGrossBuyQty <= 0) ? "0.00" : (CommonFrontEnd.Common.CommonFunctions.GetValueInDecimal(AvilGrossBuyQty, 2));
                string limitSell = (AvilGrossSellQty <= 0) ? "0.00" : (CommonFrontEnd.Common.CommonFunctions.GetValueInDecimal(AvilGrossSellQty, 2));
                HeaderTitle = "Odd Lot Order Entry EQX - Buy Limit: [" + limitBuy + " L], Sell Limit: [" + limitSell + " L]";
                // The window may not exist yet when the singleton is first created, so null is
                // allowed here and looked up again later.
                mWindow = Application.Current?.Windows.OfType<OddLotOrderEntry>().FirstOrDefault();
            }
        }

        string _ShortClientSelected;
        public string ShortClientSelected
        {
            get
            {
                return _ShortClientSelected;
            }
            set
            {
                _ShortClientSelected = value;
                NotifyPropertyChanged("ShortClientSelected");
            }
        }

        ObservableCollection<string> _Clienttypelst;
        /// <summary>
        /// Client type choices. PopulateClientType replaces the list with CLIENT and OWN only.
        /// </summary>
        public ObservableCollection<string> Clienttypelst
        {
            get
            {
                return _Clienttypelst;
            }
            set
            {
                _Clienttypelst = value;
                NotifyPropertyChanged("Clienttypelst");
            }
        }

        string _ShortClientSelectedText;
        /// <summary>
        /// Short client ID as typed. This is the value every lookup, validation and request in the
        /// class reads.
        /// </summary>
        public string ShortClientSelectedText
        {
            get
            {
                return _ShortClientSelectedText;
            }
            set
            {
                _ShortClientSelectedText = value;
                NotifyPropertyChanged("ShortClientSelectedText");
            }
        }

        string _ClientTypeSelected;
        /// <summary>
        /// Every assignment, including the ones made from code elsewhere in the class, calls
        /// OnChangeofClientType. That method only acts while isClientTyprToUpgrade is true.
        /// </summary>
        public string ClientTypeSelected
        {
            get
            {
                return _ClientTypeSelected;
            }
            set
            {
                // The value is stored and notified before OnChangeofClientType runs, so that
                // method reads the new type.
                _ClientTypeSelected = value;
                NotifyPropertyChanged("ClientTypeSelected");
                OnChangeofClientType();
            }
        }

        string _CpCodeText;
        public string CpCodeText
        {
            get
            {
                return _CpCodeText;
            }
            set
            {
                _CpCodeText = value;
                NotifyPropertyChanged("CpCodeText");
            }
        }

        bool _BuyChecked = true;
        /// <summary>
        /// Buy starts selected. Every branch tests BuyChecked before SellChecked, so buy wins if
        /// both are ever true.
        /// </summary>
        public bool BuyChecked
        {
            get
            {
                return _BuyChecked;
            }
            set
            {
                _BuyChecked = value;
                NotifyPropertyChanged("BuyChecked");
            }
        }

        bool _SellChecked = false;
        public bool SellChecked
        {
            get
            {
                return _SellChecked;
            }
            set
            {
                _SellChecked = value;
                NotifyPropertyChanged("SellChecked");
            }
        }

        string _ShortClientIDCheck;
        /// <summary>
        /// Holds bool.TrueString or bool.FalseString. The getter turns an unset value into "False",
        /// so ClearDataAfterOrderPlacement treats an untouched check as unchecked and clears the
        /// client fields.
        /// </summary>
        public string ShortClientIDCheck
        {
            get
            {
                if (_ShortClientIDCheck == null)
                {
                    _ShortClientIDCheck = bool.FalseString;
                }
                return _ShortClientIDCheck;
            }
            set
            {
                _ShortClientIDCheck = value;
                NotifyPropertyChanged("ShortClientIDCheck");
            }
        }

        string _WindowColour;
        /// <summary>
        /// Background colour as a hex string. BuySellWindow sets one fixed value for buy and
        /// another for sell.
        /// </summary>
        public string WindowColour
        {
            get
            {
                return _WindowColour;
            }
            set
            {
                _WindowColour = value;
                NotifyPropertyChanged("WindowColour");
            }
        }
        #endregion  
        #region "Commands"

        /// <summary>
        /// Each command is created on first read and then reused, so bindings always get the same
        /// instance.
        /// </summary>
        RelayCommand _Window_Loaded;
        public RelayCommand Window_Loaded
        {
            get
            {
                return _Window_Loaded ??
                    (_Window_Loaded = new RelayCommand((e) => Window_Loaded_Event(e)));
            }
        }

        RelayCommand _RefreshBtnClick;
        public RelayCommand RefreshBtnClick
        {
            get
            {
                return _RefreshBtnClick ??
                    (_RefreshBtnClick = new RelayCommand((e) => RefreshBtnClick_Click(e)));
            }
        }

        RelayCommand _OddLotBtn;
        public RelayCommand OddLotBtn
        {
            get
            {
                return _OddLotBtn ??
                    (_OddLotBtn = new RelayCommand((e) => OddLotBtn_Click(e)));
            }
        }

        RelayCommand _GrabBtn;
        public RelayCommand GrabBtn
        {
            get
            {
                return _GrabBtn ??
                    (_GrabBtn = new RelayCommand((e) => GrabBtn_Click(e)));
            }
        }

        RelayCommand _HelpClick;
        /// <summary>
        /// Exposed as GuidelinesClick but stored in _HelpClick. It opens or brings forward the
        /// HelpGuidelines window.
        /// </summary>
        public RelayCommand GuidelinesClick
        {
            get
            {
                return _HelpClick ??
                    (_HelpClick = new RelayCommand((e) => HelpClick_Click(e)));
            }
        }
       
        RelayCommand _ClientIDtxt_TextChanged;
        /// <summary>
        /// Bound to the short client text box. It runs the profile lookup that fills CP code and
        /// client type.
        /// </summary>
        public RelayCommand ClientIDtxt_TextChanged
        {
           
            get
            {
                return _ClientIDtxt_TextChanged ??
                    (_ClientIDtxt_TextChanged = new RelayCommand((e) => ShortClientIDtxt_TextChangedevent(e)));
            }
        }

        RelayCommand _CloseWindowsOnEscape;
        public RelayCommand CloseWindowsOnEscape
        {
            get
            {
                return _CloseWindowsOnEscape ??
                    (_CloseWindowsOnEscape = new RelayCommand((e) => CloseWindowsOnEscape_Click(e)));
            }
        }

        RelayCommand _ShortClientIDCheckCMD;
        /// <summary>
        /// The command parameter must be non-null for the handler to do anything.
        /// </summary>
        public RelayCommand ShortClientIDCheckCMD
        {
            get
            {
                return _ShortClientIDCheckCMD ?? (_ShortClientIDCheckCMD = new RelayCommand((e) => OnShortClientIDCheckUncheck(e)));
            }
        }

        RelayCommand _BuyWindow;
        /// <summary>
        /// Runs when the buy or sell choice changes, to recolour the window and set the side
        /// indicator.
        /// </summary>
        public RelayCommand BuyWindow
        {
            get
            {
                return _BuyWindow ?? (_BuyWindow = new RelayCommand((e) => BuySellWindow(e)));
            }
        }

        RelayCommand _OddLotQtyKeyCommand;
        /// <summary>
        /// The parameter is the string "Up" or "Down". The quantity moves by one market lot.
        /// </summary>
        public RelayCommand OddLotQtyKeyCommand
        {
            get
            {
                return _OddLotQtyKeyCommand ?? (_OddLotQtyKeyCommand = new RelayCommand((e) => OddLotQtyKeyCommandClick(e)));
            }
        }

        RelayCommand _OddLotRateKeyCommand;
        /// <summary>
        /// Same "Up" or "Down" parameter. The step size comes from CommonFunctions.RateKeyFunction.
        /// </summary>
        public RelayCommand OddLotRateKeyCommand
        {
            get
            {
                return _OddLotRateKeyCommand ?? (_OddLotRateKeyCommand = new RelayCommand((e) => OddLotRateKeyCommandClick(e)));
            }
        }
       
        #endregion
          #region "Methods"
        /// <summary>
        /// Expects the loaded window itself as the parameter. It reaches into both editable combo
        /// boxes' templates for their inner text box, which exists only once the template is
        /// applied, hence the null checks. It forces upper-case typing and validates the typed text
        /// when focus leaves.
        /// </summary>
        private void Window_Loaded_Event(object e)
        {
            OddLotOrderEntry window = e as OddLotOrderEntry;
            window.EquityScripID.Focus();
            TextBox txt = (TextBox)window.EquityScripID.Template.FindName("PART_EditableTextBox", window.EquityScripID);
            if (txt != null)
            {
                txt.CharacterCasing = CharacterCasing.Upper;
                txt.LostKeyboardFocus += new KeyboardFocusChangedEventHandler(editTextBox_LostKeyboardFocus);
            }
            txt = (TextBox)window.EquityScripCd.Template.FindName("PART_EditableTextBox", window.EquityScripCd);
            if (txt != null)
            {
                txt.CharacterCasing = CharacterCasing.Upper;
                txt.LostKeyboardFocus += new KeyboardFocusChangedEventHandler(editTextBox_LostKeyboardFocus);
            }
            
            }
        /// <summary>
        /// Reconciles free text typed into a scrip combo box with the current selection when focus
        /// leaves. Valid input is adopted and anything else is replaced by the value of the current
        /// selection, so the box never keeps text that matches neither.
        /// </summary>
        void editTextBox_LostKeyboardFocus(object sender, RoutedEventArgs e)
        {
            TextBox editDecimal = (TextBox)sender;
            int scripcode = 0;
            if (((FrameworkElement)((TextBox)sender).TemplatedParent).Name == "EquityScripID")
            {
                var getValue = editDecimal.Text;
                if (getValue != SelectedScripId)
                {
                    // Acceptance is tested against objScripMasterDictMap. The SelectedScripId
                    // setter then searches only ZALVITRO, so an ID found in the map but not in
                    // ZALVITRO is stored while the code stays as it was.
                    if (MasterSharedMemory.objScripMasterDictMap.ContainsKey(getValue))
                        SelectedScripId = getValue;
                    else
                    {
                        // Unknown ID. Example: "ABC" is typed while code 123 with ID "XYZ" is
                        // selected. getValue becomes "XYZ", which already equals SelectedScripId,
                        // so there is no reassignment, and the box is reset to "XYZ". An unknown
                        // code gives an empty string.
                        scripcode = Convert.ToInt32(SelectedScripCode);
                        if (MasterSharedMemory.objScripMasterDictAll.ContainsKey(scripcode))
                            getValue = MasterSharedMemory.objScripMasterDictAll[scripcode].ScripId;
                        else getValue = "";
                    }
                    if (getValue != SelectedScripId)
                        SelectedScripId = getValue;
                    editDecimal.Text = getValue;
                }
            }
            else if (((FrameworkElement)((TextBox)sender).TemplatedParent).Name == "EquityScripCd")
            {
                int tempValue;
                // Non-numeric text parses to 0. A valid number of 0 is treated the same way, and
                // both fall back to the code mapped from the current scrip ID.
                int.TryParse(editDecimal.Text, out tempValue);
           
            
                if (tempValue != 0)
                {
                    scripcode = Convert.ToInt32(editDecimal.Text);
                }
                else
                {
                    string getValue = SelectedScripId;
                    if (MasterSharedMemory.objScripMasterDictMap.ContainsKey(getValue))
                        scripcode = Convert.ToInt32(MasterSharedMemory.objScripMasterDictMap[getValue]);
                }
                // If no code was ever chosen here, it borrows the grab window's selection before
                // comparing.
                if (SelectedScripCode == null)
                    SelectedScripCode = GrabOddLotOrderEntryVM.GetInsatance.SelectedScripCode;
                if (editDecimal.Text != SelectedScripCode.ToString())
                {
                    // Only a code present in objScripMasterDictAll replaces the selection.
                    // Otherwise scripcode reverts to the current code. Example: "abc" is typed
                    // with the current ID mapping to 123. scripcode is 123 and equals the
                    // selection, so nothing changes and the box is rewritten to "123".
                    if (scripcode != Convert.ToInt32(SelectedScripCode))
                    {
                        if (MasterSharedMemory.objScripMasterDictAll.ContainsKey(scripcode))
                            SelectedScripCode = scripcode.ToString();
                        else
                            scripcode = Convert.ToInt32(SelectedScripCode);
                    }

                    // A resolved code of 0 empties the box and does not show "0".
                    if (scripcode == 0)
                        editDecimal.Text = "";
                    else
                        editDecimal.Text = scripcode.ToString();

                }
            }
        }
        /// <summary>
        /// Acts on the GrabOddLotOrderEntry window, not on this model's window. It saves the
        /// window's position, re-enables and activates its owner, drops it from the windows
        /// dictionary and hides it so the same instance can be shown again, then returns focus to
        /// the main window.
        /// </summary>
        private void Window_Close(object e)
        {
            GrabOddLotOrderEntry window = Application.Current.Windows.OfType<GrabOddLotOrderEntry>().FirstOrDefault();
            CommonFunctions.SetWindowsLocation(window);
            if (window.Owner != null)
            {
                window.Owner.IsEnabled = true;
                window.Owner.Focus();
                window.Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(window?.Name);
            window?.Hide();
            MainWindowVM.FocusOnMainWindow.Invoke();

        }

        /// <summary>
        /// Fills CP code and client type from the client profile when the typed ID is in
        /// ClientIDinputlst. It matches on short or complete ID. The text "OWN" selects the OWN
        /// type. Setting ClientTypeSelected here re-enters OnChangeofClientType through the setter.
        /// </summary>
        private void OnCheckClientTypeChange()
        {
            try
            {
                if (ChangeShortClient == true)
                {
                    ClientIDFlag = false;
                    // When OWN is already selected, the lookup is skipped entirely, and ErrorMsg
                    // is not cleared.
                    if (ClientTypeSelected != "OWN")
                    {

                        if (ClientIDinputlst != null && ClientIDinputlst.Contains(ShortClientSelectedText))
                        {
                            int count = ClientProfilingVM.GetInstance.ObjClientCollection.Where(x => x.ShortClientId == ShortClientSelectedText || x.CompleteClientId == ShortClientSelectedText).Count();
                            if (count > 0)
                            {
                                CpCodeText = ClientProfilingVM.GetInstance.ObjClientCollection.Where(x => x.ShortClientId == ShortClientSelectedText || x.CompleteClientId == ShortClientSelectedText).FirstOrDefault().CPCodeEquity;
                                ClientTypeSelected = ClientProfilingVM.GetInstance.ObjClientCollection.Where(x => x.ShortClientId == ShortClientSelectedText || x.CompleteClientId == ShortClientSelectedText).FirstOrDefault().ClientType;
                            }
                            else if (ShortClientSelectedText == ClientTypes.OWN.ToString())
                            {
                                ClientTypeSelected = ClientTypes.OWN.ToString();
                                CpCodeText = string.Empty;
                            }

                        }
                        else
                        {
                            if (ShortClientSelectedText == Common.Enumerations.Order.ClientTypes.OWN.ToString())
                            {
                                ClientTypeSelected = Common.Enumerations.Order.ClientTypes.OWN.ToString();
                            }
                        }
                        ErrorMsg = string.Empty;
                    }
                }
                // Reached on every non-throwing path, so a false ChangeShortClient suppresses only
                // one call.
                ChangeShortClient = true;
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);

            }

        }

        /// <summary>
        /// Runs only once the shared instance exists. It reads the side from GetInstance and sets
        /// the colour and indicator on this instance. If neither side is checked, nothing changes.
        /// </summary>
        public void BuySellWindow(object e)
        {
            if (_getinstance != null)
            {
                GetInstance.ErrorMsg = string.Empty;

                if (GetInstance.BuyChecked == true)
                {
                    WindowColour = "#c8e3f7";
                    OrderBuySellIndicator = BuySellFlag.B.ToString();
                }
                else if (GetInstance.SellChecked == true)
                {
                    WindowColour = "#ffd9d9";
                    OrderBuySellIndicator = BuySellFlag.S.ToString();
                }
            }
        }

        /// <summary>
        /// A checked box stores "1" and the current short ID in UtilityOrderDetails. This also
        /// makes ClearDataAfterOrderPlacement keep the client fields after an order. Unchecking
        /// stores "0", blanks the client fields and resets the type to CLIENT, which re-enables CP
        /// code entry through OnChangeofClientType.
        /// </summary>
        private void OnShortClientIDCheckUncheck(object e)
        {
            if (e != null)
            {
                if (ShortClientIDCheck == bool.TrueString)
                {
                    UtilityOrderDetails.GETInstance.IsShortClientIDChecked = "1";
                    UtilityOrderDetails.GETInstance.ShortClientID = ShortClientSelectedText;
                }
                else
                {
                    UtilityOrderDetails.GETInstance.IsShortClientIDChecked = "0";
                    UtilityOrderDetails.GETInstance.ShortClientID = string.Empty;
                    ShortClientSelectedText = string.Empty;
                    CpCodeText = string.Empty;
                    ClientTypeSelected = "CLIENT";
                } 
            }
        }

        /// <summary>
        /// Looks up the typed short or complete client ID in the profile collection. It fills CP
        /// code and picks the matching client type, and it locks the dropdown and CP code entry for
        /// OWN. It runs only while isShrtclientToUpgrade is true, and it clears
        /// isClientTyprToUpgrade for its duration so its own ClientTypeSelected assignments do not
        /// rewrite the text.
        /// </summary>
        private void ShortClientIDtxt_TextChangedevent(object e)
        {
            try
            {
                isClientTyprToUpgrade = false;
                if (isShrtclientToUpgrade)
                {
                    if (mWindow != null)
                        mWindow.drpdwnShortClient.IsEnabled = true;
                    // CP code is cleared first, so an ID with no profile or an empty text leaves
                    // it blank.
                    CpCodeText = string.Empty;
                    if (!string.IsNullOrEmpty(ShortClientSelectedText))
                    {
                        if (ClientProfilingVM.GetInstance != null)
                        {
                            if (ClientProfilingVM.GetInstance.ObjClientCollection != null && ClientProfilingVM.GetInstance.ObjClientCollection.Count > 0)
                            {
                                int count = ClientProfilingVM.GetInstance.ObjClientCollection.Where(x => x.ShortClientId == ShortClientSelectedText || x.CompleteClientId == ShortClientSelectedText).Count();
                                if (count > 0)
                                {
                                    CpCodeText = ClientProfilingVM.GetInstance.ObjClientCollection.Where(x => x.ShortClientId == ShortClientSelectedText || x.CompleteClientId == ShortClientSelectedText).FirstOrDefault().CPCodeEquity;
                                    // Matches by short or complete id, like the count above.
                                    var type = (ClientProfilingVM.GetInstance.ObjClientCollection.Where(x => x.ShortClientId == ShortClientSelectedText || x.CompleteClientId == ShortClientSelectedText)).FirstOrDefault().ClientType;
                                    // A profile of type INST or SPLCLI with an empty equity CP
                                    // code gets the literal "INST". Example: a SPLCLI client with
                                    // a blank code ends with CpCodeText "INST" and
                                    // ClientTypeSelected "SPLCLI".
                                    if ((CpCodeText == null || CpCodeText == string.Empty) && (type == "INST" || type == "SPLCLI"))
                                    {
                                        CpCodeText = "INST";
                                    }
                                    // Types other than these four leave ClientTypeSelected as it
                                    // was. Only OWN disables CP code entry here.
                                    switch (type)
                                    {
                                        case "OWN":
                                        if (mWindow != null)
                                                mWindow.drpdwnShortClient.IsEnabled = false;
                                        ClientTypeSelected = ClientTypes.OWN.ToString();
                                            CpCodeTextEnable = false;
                                            break;
                                        case "CLIENT":
                                            ClientTypeSelected = ClientTypes.CLIENT.ToString();
                                            break;
                                        case "SPLCLI":
                                            ClientTypeSelected = ClientTypes.SPLCLI.ToString();
                                            break;
                                        case "INST":
                                            ClientTypeSelected = ClientTypes.INST.ToString();
                                            break;
                                    }
                                }
                                else
                                {
                                    // No profile matched, but the literal "OWN" still selects the
                                    // OWN type and locks the fields.
                                    if (ShortClientSelectedText == "OWN")
                                    {
                                        if (mWindow != null)
                                            mWindow.drpdwnShortClient.IsEnabled = false;
                                        ClientTypeSelected = ClientTypes.OWN.ToString();
                                        CpCodeTextEnable = false;
                                    }
                                }
                            }
                        }
                    }
                }
                isClientTyprToUpgrade = true;
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);

            }
        }
        
        /// <summary>
        /// Appends every ZALVITRO scrip ID in dictionary order. The constructor relies on this
        /// matching PopulateScripCode's order, index for index.
        /// </summary>
        void PopulateScripId()
        {
            foreach (ScripMasterBase scrip in MasterSharedMemory.objMastertxtDictBaseZALVITRO.Values)
            {
                ScripSymLst.Add(scrip.ScripId);
            }
        }

        /// <summary>
        /// Replaces the choices with CLIENT and OWN and always ends with CLIENT selected. Each of
        /// the two assignments runs OnChangeofClientType through the setter.
        /// </summary>
        public void PopulateClientType()
        {

            Clienttypelst = new ObservableCollection<string>();
            if (string.IsNullOrEmpty(ClientTypeSelected))
                ClientTypeSelected = ClientTypes.CLIENT.ToString();
            Clienttypelst.Add(ClientTypes.CLIENT.ToString());
            Clienttypelst.Add(ClientTypes.OWN.ToString());
            ClientTypeSelected = ClientTypes.CLIENT.ToString();
        }

        /// <summary>
        /// Appends codes in the same enumeration order as PopulateScripId, so both lists stay
        /// aligned.
        /// </summary>
        void PopulateScripCode()
        {
            foreach (ScripMasterBase scrip in MasterSharedMemory.objMastertxtDictBaseZALVITRO.Values)
            {
                ScripCodeLst.Add(scrip.ScripCode.ToString());
            }
        }

        /// <summary>
        /// Publishes the selected code in UtilityOrderDetails.OddlotScripCode. The
        /// SelectedScripCode setter compares against that stored code to detect a scrip change.
        /// </summary>
        void UpdateGlobalOddLotScripCode(string value)
        {
            UtilityOrderDetails.OddlotScripCode = value;
        }

        /// <summary>
        /// Syncs the other scrip field once one changes. check 1 comes from the ID setter and sets
        /// the code; check 0 comes from the code setter and sets the ID. Each branch returns early
        /// when the other field, or the grab window's field, already matches, which ends the mutual
        /// setter recursion. Every path that finds the key finishes with
        /// ClearDataAfterOrderPlacement, so changing scrip wipes quantity, rate and order ID. An
        /// unknown key does nothing.
        /// </summary>
        public void UpdateWindowFields(int Key, int check)
        {
            if(MasterSharedMemory.objMastertxtDictBaseZALVITRO.ContainsKey(Key))
            {
                if (check == 1)
                {
                    if(SelectedScripCode== MasterSharedMemory.objMastertxtDictBaseZALVITRO[Key].ScripCode.ToString())
                    {
                        ClearDataAfterOrderPlacement();
                        return;
                    }
                    SelectedScripCode = MasterSharedMemory.objMastertxtDictBaseZALVITRO[Key].ScripCode.ToString();
                    // SelectedScripCode was assigned on the line above, so this reads the name of
                    // the scrip just selected.
                    ScripNameOddLot = MasterSharedMemory.objMastertxtDictBaseZALVITRO[Convert.ToInt64(SelectedScripCode)].ScripName;
                    SetOddLotFields();
                    if(GrabOddLotOrderEntryVM.GetInsatance.SelectedScripCode == MasterSharedMemory.objMastertxtDictBaseZALVITRO[Key].ScripCode.ToString())
                    {
                        ClearDataAfterOrderPlacement();
                        return;
                    }
                    GrabOddLotOrderEntryVM.GetInsatance.SelectedScripCode = MasterSharedMemory.objMastertxtDictBaseZALVITRO[Key].ScripCode.ToString();
                }
                if (check == 0)
                {
                    if(SelectedScripId == MasterSharedMemory.objMastertxtDictBaseZALVITRO[Key].ScripId.ToString())
                    {
                        ClearDataAfterOrderPlacement();
                        return;
                    }
                    SelectedScripId = MasterSharedMemory.objMastertxtDictBaseZALVITRO[Key].ScripId.ToString();
                    // In the check 0 path, the code setter has already stored the new code before
                    // calling in, so this reads the new scrip's name.
                    ScripNameOddLot = MasterSharedMemory.objMastertxtDictBaseZALVITRO[Convert.ToInt64(SelectedScripCode)].ScripName;
                    SetOddLotFields();
                    if(GrabOddLotOrderEntryVM.GetInsatance.ScripSymSelected == MasterSharedMemory.objMastertxtDictBaseZALVITRO[Key].ScripId.ToString())
                    {
                        ClearDataAfterOrderPlacement();
                        return;
                    }
                    GrabOddLotOrderEntryVM.GetInsatance.ScripSymSelected = MasterSharedMemory.objMastertxtDictBaseZALVITRO[Key].ScripId.ToString();
                }

                ClearDataAfterOrderPlacement();
            }
        }

        /// <summary>
        /// Copies order ID, rate and quantity from UtilityOrderDetails. It copies only the values
        /// that are non-empty, so empty ones leave the current fields unchanged.
        /// </summary>
        private void SetOddLotFields()
        {
            if (!string.IsNullOrEmpty(UtilityOrderDetails.OrderId))
                OrderId = UtilityOrderDetails.OrderId;
            if (!string.IsNullOrEmpty(UtilityOrderDetails.RateOddLot))
                RateOddLot = UtilityOrderDetails.RateOddLot;
            if (!string.IsNullOrEmpty(UtilityOrderDetails.TotalQtyOddLot))
                TotalQtyOddLot = UtilityOrderDetails.TotalQtyOddLot;
        }

        /// <summary>
        /// Requests a fresh best-five quote for the selected scrip. It runs only when the code is
        /// positive, the scrip is not blocked for the user and the segment login check passes.
        /// </summary>
        void RefreshBtnClick_Click(object e)
        {
            long ScripCode = -1;

               // A null code converts to 0 and takes the error branch below.
               ScripCode = Convert.ToInt64(SelectedScripCode);


            if (ScripCode <= 0)
            {
                ErrorMsg = "Invalid Scrip Code - Masters does not contain Scrip Code.";
                return;
            }
             if (ScripCode > 0)
            {
                // A blocked scrip ends the refresh without changing ErrorMsg here.
                if (CommonFunctions.GetStatusForScripBlockByUser(ScripCode, 1))
                {
                    return;
                }
            }
            Validate_Message = string.Empty;
            Validations.ValidateSegLoginForOrders1(Convert.ToString(ScripCode), ref Validate_Message, ref Message_Category,false);
            if (Validate_Message != string.Empty)
            {
                ErrorMsg = Validate_Message;
            }
            else
            {
                CommonFunctions.CallBestFiveUsingScripCode(Convert.ToInt32(ScripCode));               
                BestFiveVM.MemberQueryBF();
            }
        }

        /// <summary>
        /// Fills the rate from the opposite side's best level. Selling takes the best buy rate and
        /// buying takes the best sell rate. The raw integer rate is divided by 10 to the power of
        /// the scrip's precision and formatted with two decimals. Example: precision 2 and a sell
        /// rate of 12345 give "123.45". A zero rate blanks the field.
        /// </summary>
        void UpdateRateonBuySellSelection(object p)
        {
            int precision = MasterSharedMemory.objScripMasterDictAll[Convert.ToInt32(SelectedScripCode)].Precision;
            // A scrip with no broadcast entry gets an empty ScripDetails, so the conversion below
            // still gets an object to work on.
            BroadcastReceiver.ScripDetails scripdets = BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict.Where(x => x.Key == Convert.ToInt32(SelectedScripCode)).Select(x => x.Value).FirstOrDefault() == null ? new BroadcastReceiver.ScripDetails() : BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict.Where(x => x.Key == Convert.ToInt32(SelectedScripCode)).Select(x => x.Value).FirstOrDefault();
            CommonFrontEnd.Model.ScripDetails ScripData = new CommonFrontEnd.Model.ScripDetails();
            ScripData = MainWindowVM.UpdateScripDataFromMemory(scripdets);

            if (ScripData != null)
            {
                if (ScripData.listBestFive != null && ScripData.listBestFive.Count() > 0)
                {
                    if (SellChecked == true)
                    {
                        if (ScripData.listBestFive[0].BuyRateL != 0)
                        {
                            RateOddLot = string.Format("{0:0.00}", (ScripData.listBestFive[0].BuyRateL / (Math.Pow(10, precision))));
                        }
                        else
                        {
                            RateOddLot = string.Empty;
                        }
                    }
                    // Checked after the sell branch, so if both flags were true, the buy-side rate
                    // would be the one kept.
                    if (BuyChecked == true)
                    {
                        if (ScripData.listBestFive[0].SellRateL != 0)
                        {
                            RateOddLot = string.Format("{0:0.00}", (ScripData.listBestFive[0].SellRateL / (Math.Pow(10, precision))));
                        }
                        else
                        {
                            RateOddLot = string.Empty;
                        }
                    }
                }
            }
        }
       
        /// <summary>
        /// Escape handler. It saves the window position and re-enables both buttons before hiding,
        /// so a reopened window is usable at once. The window is hidden and not closed, so the
        /// singleton and the window survive. Focus returns to the owner and then to the main
        /// window.
        /// </summary>
        void CloseWindowsOnEscape_Click(object e)
        {
            OddLotOrderEntry window = Application.Current.Windows.OfType<OddLotOrderEntry>().FirstOrDefault();
            CommonFunctions.SetWindowsLocation(window);
            EnableDisableOddLotBtn(true);
            if (window.Owner != null)
            {
                window.Owner.IsEnabled = true;
                window.Owner.Focus();
                window.Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(window?.Name);
            window?.Hide();
            MainWindowVM.FocusOnMainWindow.Invoke();
        }

        /// <summary>
        /// Applies a new client type to the short-client fields. OWN locks the dropdown, writes
        /// "OWN" as the short ID and clears and disables CP code. Any other type re-enables CP code
        /// and blanks a leftover "OWN" text. Example: switching from OWN to CLIENT turns the text
        /// "OWN" into empty. isShrtclientToUpgrade is false meanwhile, so the text handler stays
        /// quiet.
        /// </summary>
        void OnChangeofClientType()
        {
            isShrtclientToUpgrade = false;
            if (isClientTyprToUpgrade)
            {

                if (mWindow != null)
                    mWindow.drpdwnShortClient.IsEnabled = true;
                if (ClientTypeSelected == Common.Enumerations.Order.ClientTypes.OWN.ToString())
                {
                    if (mWindow != null)
                        mWindow.drpdwnShortClient.IsEnabled = false;
                    ShortClientSelectedText = Common.Enumerations.Order.ClientTypes.OWN.ToString();
                    CpCodeText = string.Empty;
                    CpCodeTextEnable = false;
                }
                else
                {
                    if (ShortClientSelectedText == "OWN") 
                     ShortClientSelectedText = string.Empty;
                    CpCodeTextEnable = true;

                }
            }
            isShrtclientToUpgrade = true;
        }

        /// <summary>
        /// Decides the client type sent with an order. The parameter hides the property of the same
        /// name. The text "OWN" gives "OWN". Segments other than Equity or Debt, and IDs not in
        /// ClientIDinputlst, give "CLIENT". Known IDs are looked up in the profile collection when
        /// the "Client Master"/"IsClientMaster" setting is "1", and in objClientMasterDict
        /// otherwise.
        /// </summary>
        public string clientypereturn(string Segment, string ShortClientSelectedText)
        {
            string ClientType = string.Empty;
            if (ShortClientSelectedText != Common.Enumerations.Order.ClientTypes.OWN.ToString())
            {
                if (Segment == "Equity" || Segment == "Debt")
                {
                    if (ClientIDinputlst != null && ClientIDinputlst.Contains(ShortClientSelectedText))
                    {
                        var flg = MainWindowVM.parser.GetSetting("Client Master", "IsClientMaster");
                        if (flg != null && flg == "1")
                        {
                            // This lookup matches on the short ID only, unlike the handlers above
                            // that also accept the complete ID.
                            ClientType = ClientProfilingVM.GetInstance.ObjClientCollection.Where(x => x.ShortClientId == ShortClientSelectedText).FirstOrDefault().ClientType;
                        }
                        else
                        {
                            // If no client master entry has this short ID, the key read here is
                            // null, and the code falls back to the selected client type with
                            // spaces trimmed.
                            var ShortclientId = MasterSharedMemory.objClientMasterDict.Where(x => x.Value.ShortClientId == ShortClientSelectedText).FirstOrDefault().Key;
                            if (ShortclientId != null)
                            {
                                if (MasterSharedMemory.objClientMasterDict.ContainsKey(ShortclientId))
                                    ClientType = MasterSharedMemory.objClientMasterDict[ShortclientId].ClientType;
                            }
                            else
                            {
                                ClientType = ClientTypeSelected?.TrimStart().TrimEnd();
                            }
                        }
                    }
                    else
                    {
                        ClientType = ClientTypes.CLIENT.ToString().ToUpper();
                    }
                }
                else
                {
                    ClientType = ClientTypes.CLIENT.ToString().ToUpper();
                }
            }
            else
            {
                ClientType = ClientTypes.OWN.ToString().ToUpper();
            }
            return ClientType;
        }

        #region OddLotType
        /// <summary>
        /// Places a fresh odd-lot order. It needs a blank order ID, disables the button and runs
        /// the validations in a fixed order, from scrip, segment login, side, quantity and price
        /// through client, CP code, retention and order type. It then builds the model and applies
        /// warning, entitlement, ASM/GSM and limit checks. Every refusal re-enables the button and
        /// returns. A successful send leaves it disabled until OddLotOrderReceived.
        /// </summary>
        void OddLotBtn_Click(object e)
        {
            OrderModel OrderModelObj = new OrderModel();
            ErrorMsg = string.Empty;
            try
            {
                if (!string.IsNullOrEmpty(OrderId))
                {
                    ErrorMsg = "Order Id field should be blank while placing Odd Lot Order.";
                    return;
                }
                OddLotbtnEnable = false;
                Validate_Message = string.Empty;
                string BuyOrSell = string.Empty;
                Message_Category = string.Empty;
                bool IsGTDOrder = false, EdisMarkingFlag = false;
                // Fixed values for this screen: order type "O", mode A, EOD retention, control
                // type "1", seller TM "0", account 0 and no GTD or EDIS marking.
                string OrderType = "O";
                string OrderMode = Common.Enumerations.Order.Modes.A.ToString();
                long AccountId = 0;
                string NSECollateralFlag = "";
                string TRSellerTMId = "0";
                string participantcode = CpCodeText;
                string ControlType = "1";
                if (BuyChecked == true)
                    BuyOrSell = "B";
                else
                    BuyOrSell = "S";
                // Segment comes from the scrip code. It decides whether clientypereturn looks the
                // client up and whether the ASM/GSM check runs.
                string Segment = CommonFunctions.GetSegmentID(Convert.ToInt64(SelectedScripCode));
                string OriginalQty = TotalQtyOddLot?.TrimStart().TrimEnd();
                // Disclosed quantity equals the total, so the whole odd lot is disclosed.
                string DiscloseQty = TotalQtyOddLot?.TrimStart().TrimEnd();
                string Rate = RateOddLot?.TrimStart().TrimEnd();
                // Everything thrown inside this try, for example from a null short client text
                // here, is only logged by the catch at the end.
                string ClientCode = ShortClientSelectedText.TrimStart().TrimEnd().ToUpper();
                string Clienttype = clientypereturn(Segment, Convert.ToString(ShortClientSelectedText));
                string Retention = "EOD";

                Validate_Message = string.Empty;
                Validations.ValidateScripCode1OddLot(Convert.ToString(SelectedScripCode), ref Validate_Message, ref Message_Category);
                if (Validate_Message != string.Empty)
                {
                    ErrorMsg = Validate_Message;
                    OddLotbtnEnable = true;
                    return;
                }
                Validate_Message = string.Empty;
                Validations.ValidateSegLoginForOrders1(Convert.ToString(SelectedScripCode), ref Validate_Message, ref Message_Category,false);
                if (Validate_Message != string.Empty)
                {
                    ErrorMsg = Validate_Message;
                    OddLotbtnEnable = true;
                    return;
                }
                Validate_Message = string.Empty;
                Validations.ValidateScripID1(SelectedScripId, ref Validate_Message, ref Message_Category);
                if (Validate_Message != string.Empty)
                {
                    ErrorMsg = Validate_Message;
                    OddLotbtnEnable = true;
                    return;
                }
                Validate_Message = string.Empty;
                Validations.ValidateScodeVsScripId1(Convert.ToString(SelectedScripCode), SelectedScripId, ref Validate_Message, ref Message_Category);
                if (Validate_Message != string.Empty)
                {
                    ErrorMsg = Validate_Message;
                    OddLotbtnEnable = true;
                    return;
                }
                Validate_Message = string.Empty;
                Validations.ValidateBuySellField1(BuyOrSell, ref Validate_Message, ref Message_Category);
                if (Validate_Message != string.Empty)
                {
                    ErrorMsg = Validate_Message;
                    OddLotbtnEnable = true;
                    return;
                }
                Validate_Message = string.Empty;
                // The odd-lot quantity rule is checked against the scrip, after the side and
                // before the price.
                Validations.ValidateOddLotQuantity(SelectedScripCode, TotalQtyOddLot, ref Validate_Message, ref Message_Category);
                if (Validate_Message != string.Empty)
                {
                    ErrorMsg = Validate_Message;
                    OddLotbtnEnable = true;
                    return;
                }
                Validate_Message = string.Empty;
                Validations.ValidatePrice1(Convert.ToString(SelectedScripCode), Rate, ref Validate_Message, ref Message_Category, 'R');
                if (Validate_Message != string.Empty)
                {
                    ErrorMsg = Validate_Message;
                    OddLotbtnEnable = true;
                    return;
                }
                Validate_Message = string.Empty;
                Validations.ValidateClientID1(ClientCode, ref Validate_Message, ref Message_Category);
                if (Validate_Message != string.Empty)
                {
                    ErrorMsg = Validate_Message;
                    OddLotbtnEnable = true;
                    return;
                }
                Validate_Message = string.Empty;
                Validations.ValidateClientType1(Clienttype, ClientCode, ref Validate_Message, ref Message_Category);
                if (Validate_Message != string.Empty)
                {
                    ErrorMsg = Validate_Message;
                    OddLotbtnEnable = true;
                    return;
                }
                Validate_Message = string.Empty;
                Validations.ValidateClientTypeVsClientIDBusiness(ClientCode, Clienttype, ref Validate_Message, ref Message_Category);
                if (Validate_Message != string.Empty)
                {
                    ErrorMsg = Validate_Message;
                    OddLotbtnEnable = true;
                    return;
                }
                Validate_Message = string.Empty;
                // Validates the CP code and can rewrite Clienttype and participantcode through
                // ref. A message starting "With rationalisation" is never shown. The returned flag
                // alone decides whether to carry on or stop silently. Any other message stops with
                // that text.
                bool flag = Validations.ValidateCPCode1(Convert.ToString(SelectedScripCode), ref Clienttype, "P", ref participantcode, ref Validate_Message, ref Message_Category, "NOE");
                if (Validate_Message != string.Empty)
                {
                    if (Validate_Message.StartsWith("With rationalisation"))
                    {
                        if (flag)
                        {
                            ErrorMsg = string.Empty;
                        }
                        else
                        {
                            ErrorMsg = string.Empty;
                            OddLotbtnEnable = true;
                            return;
                        }
                    }
                    else
                    {
                        ErrorMsg = Validate_Message;
                        OddLotbtnEnable = true;
                        return;
                    }
                }
                Validate_Message = string.Empty;
                Validations.ValidateRetention1(OrderType, Retention, ref Validate_Message, ref Message_Category, 'N');
                if (Validate_Message != string.Empty)
                {
                    ErrorMsg = Validate_Message;
                    OddLotbtnEnable = true;
                    return;
                }
                Validate_Message = string.Empty;
                Validations.ValidateOrderType1(OrderType, ref Validate_Message, ref Message_Category);
                if (Validate_Message != string.Empty)
                {
                    ErrorMsg = Validate_Message;
                    OddLotbtnEnable = true;
                    return;
                }
                // The validated strings are turned into the model here. The checks after this
                // point work on the model and not on the raw fields.
                CommonFunctions.ModelCreation(Convert.ToString(SelectedScripCode), SelectedScripId, Segment, BuyOrSell, OriginalQty, DiscloseQty, Rate, TRSellerTMId, Clienttype, ClientCode, OrderType, Retention, participantcode, IsGTDOrder, EdisMarkingFlag, ControlType, OrderMode, ref OrderModelObj);

                Validate_Message = string.Empty;
                ErrorMsg = string.Empty;
                // Only a "WARNING" result asks the user. Answering No stops the order. A message
                // in any other category falls through and the order proceeds.
                Validations.ValidateClientTypeBussinessValidation(Convert.ToString(AccountId), ClientCode, Clienttype, ref Validate_Message, ref Message_Category);
                if (Validate_Message != string.Empty)
                {
                    if (Message_Category == "WARNING")
                    {
                        Validate_Message = Validate_Message + " \nDo you wish to continue?";
                        MessageBoxResult result = MessageBox.Show(Validate_Message, "Warning Message", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                        if (MessageBoxResult.No == result)
                        {
                            OddLotbtnEnable = true;
                            return;
                        }
                    }
                }
                Validate_Message = string.Empty;
                // Entitlement failure shows the returned message and re-enables the button.
                bool validation = Validations.TraderEntitlementValidations(OrderModelObj, ref Validate_Message, "OddLot");
                if (!validation)
                {
                    ErrorMsg = Validate_Message;
                    OddLotbtnEnable = true;
                    return;
                }

                OrderModelObj.ScreenId = 12;
                // The ASM/GSM check runs only for equity scrips. A failure returns without setting
                // ErrorMsg here.
                if (OrderModelObj?.Segment == "Equity")
                {
                    bool flags = Validations.ValidateASMGSM1(OrderModelObj.ScripCode, OrderModelObj.Segment, "OddLot", ref Message_Category);
                    if (!flags)
                    {
                        OddLotbtnEnable = true;
                        return;
                    }
                }
                

                Validate_Message = string.Empty;
                // Quantity and value settings. "ORDER WARNING" asks whether to continue. Anything
                // else shows an error box and stops, and that stop re-enables both buttons.
                bool Setting = Validations.OrderSettingValidationForQtyAndValue(OrderModelObj, ref Validate_Message, ref Message_Category);
                if (!Setting)
                {

                    if (Message_Category == "ORDER WARNING")
                    {
                        Validate_Message = Validate_Message + "\nDo you wish to continue?";
                        MessageBoxResult result = MessageBox.Show(Validate_Message, "WARNING", MessageBoxButton.YesNo, MessageBoxImage.Question);
                        if (MessageBoxResult.No == result)
                        {
                            OddLotbtnEnable = true;
                            return;
                        }
                    }
                    else
                    {
                        MessageBox.Show(Validate_Message, "ERROR", MessageBoxButton.OK, MessageBoxImage.Stop);
                        EnableDisableOddLotBtn(true);
                        return;
                    }
                }
                Validate_Message = string.Empty;
                // Same warning or error handling for the per-client limit setting.
                bool Settingshortclintflag = Validations.OrderSettingValidationForShirtClientLimit(OrderModelObj, ref Validate_Message, ref Message_Category);
                if (!Settingshortclintflag)
                {
                    if (Message_Category == "ORDER WARNING")
                    {
                        Validate_Message = Validate_Message + "\nDo you wish to continue?";
                        MessageBoxResult result = MessageBox.Show(Validate_Message, "WARNING", MessageBoxButton.YesNo, MessageBoxImage.Question);
                        if (MessageBoxResult.No == result)
                        {
                            OddLotbtnEnable = true;
                            return;
                        }
                    }
                    else
                    {
                        MessageBox.Show(Validate_Message, "ERROR", MessageBoxButton.OK, MessageBoxImage.Stop);
                        OddLotbtnEnable = true;
                        return;
                    }
                }
                // The complete client ID is sent when the short ID resolves to one. Otherwise the
                // trimmed, upper-cased short ID is sent.
                string CompleteClientId = CommonFunctions.SetCompleteClientID(ShortClientSelectedText);
                if (!string.IsNullOrEmpty(CompleteClientId))
                    OrderModelObj.ClientId = CompleteClientId;
                else
                    OrderModelObj.ClientId = ShortClientSelectedText.TrimStart().TrimEnd().ToUpper();
                OrderModelObj.ScreenId = 12;
                OrderModelObj.Mode = 0;
                // Group is resolved against the ZALVITRO master for the model's scrip and segment.
                OrderModelObj.Group = CommonFunctions.GetGroupName(OrderModelObj.ScripCode, "ZALVITRO", OrderModelObj.Segment);
                OrderModelObj.OrderType = "O";
               OrderModelObj.OddLotAUDCode = "A";
                SentOrderScripCode = OrderModelObj.ScripCode.ToString();
                SentOrderScripID = OrderModelObj.ScripCodeID;
                SentOrderBuyOrSell = OrderModelObj.BuySellIndicator;
                SentOrderQty = OrderModelObj.OriginalQty;
                SentOrderPrice = OrderModelObj.Price;
                SentOrderClientID = OrderModelObj.ClientId;
                // Stays until OddLotOrderReceived replaces it with the order status.
                ErrorMsg = "Please Wait...";
                OrderRequestProcessor  OrderRequest = new OrderRequestProcessor(new AddOrder());
                OrderRequest.ProcessRequest(OrderModelObj);
               
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);

            }
        }

        /// <summary>
        /// Places a grab order against the typed order ID. It runs a shorter validation list:
        /// scrip, side, price, client ID and odd-lot quantity. It builds the model directly instead
        /// of through ModelCreation, then applies the same CP code, warning, entitlement, ASM/GSM
        /// and limit checks as the odd-lot path before sending.
        /// </summary>
        void GrabBtn_Click(object e)
        {
            if (!string.IsNullOrEmpty(OrderId))
            {
                Validate_Message = string.Empty;
                Validations.ValidateScripCode1OddLot(Convert.ToString(SelectedScripCode), ref Validate_Message, ref Message_Category);
                if (Validate_Message != string.Empty)
                {
                    ErrorMsg = Validate_Message;
                    return;
                }
                Validate_Message = string.Empty;
                Validations.ValidateScripID1(SelectedScripId, ref Validate_Message, ref Message_Category);
                if (Validate_Message != string.Empty)
                {
                    ErrorMsg = Validate_Message;
                    return;
                }
                Validate_Message = string.Empty;
                Validations.ValidateScodeVsScripId1(Convert.ToString(SelectedScripCode), SelectedScripId, ref Validate_Message, ref Message_Category);
                if (Validate_Message != string.Empty)
                {
                    ErrorMsg = Validate_Message;
                    return;
                }
                // The side indicator is refreshed from the radio flags before it is validated.
                if (BuyChecked == true)
                    OrderBuySellIndicator = "B";
                else if (SellChecked == true)
                    OrderBuySellIndicator = "S";
                Validate_Message = string.Empty;
                Validations.ValidateBuySellField1(OrderBuySellIndicator, ref Validate_Message, ref Message_Category);
                if (Validate_Message != string.Empty)
                {
                    ErrorMsg = Validate_Message;
                    return;
                }
                Validate_Message = string.Empty;
                Validations.ValidatePrice1(Convert.ToString(SelectedScripCode), RateOddLot, ref Validate_Message, ref Message_Category, 'R');
                if (Validate_Message != string.Empty)
                {
                    ErrorMsg = Validate_Message;
                    return;
                }
                Validate_Message = string.Empty;
                Validations.ValidateClientID1(ShortClientSelectedText, ref Validate_Message, ref Message_Category);
                if (Validate_Message != string.Empty)
                {
                    ErrorMsg = Validate_Message;
                    return;
                }
                Validate_Message = string.Empty;
                Validations.ValidateOddLotQuantity(SelectedScripCode, TotalQtyOddLot, ref Validate_Message, ref Message_Category);
                if (Validate_Message != string.Empty)
                {
                    ErrorMsg = Validate_Message;
                    return;
                }
                else
                {
                    GrabbtnEnable = false;
                    OrderModel OrderModelObj = new OrderModel();
                    OrderModelObj.GrabOrder = true;
                    OrderModelObj.Mode = 0;
                    OrderModelObj.OrderType = "O";
                    OrderModelObj.OrderId = OrderId;
                    // The decimal rate is scaled by 100, and Convert.ToInt64 rounds to the nearest
                    // integer. For example, "12.34" becomes 1234, even if the double product lands
                    // just below it.
                    OrderModelObj.Price = Convert.ToInt64(Convert.ToDouble(RateOddLot) * 100);
                    OrderModelObj.OriginalQty = Convert.ToInt32(TotalQtyOddLot);
                    if(!string.IsNullOrEmpty(SelectedScripCode))
                    {
                        OrderModelObj.ScripCode = Convert.ToInt64(SelectedScripCode);
                        OrderModelObj.Segment = CommonFunctions.GetSegmentID(OrderModelObj.ScripCode);
                    }
                    else { return; }
                    // GrabAction and BuySellIndicator always carry the same letter.
                    if(BuyChecked == true)
                    {
                        OrderModelObj.GrabAction = "B";
                        OrderModelObj.BuySellIndicator = "B";
                    }
                    else if(SellChecked==true)
                    {
                        OrderModelObj.GrabAction = "S";
                        OrderModelObj.BuySellIndicator = "S";
                    }
                    string CompleteClientId = CommonFunctions.SetCompleteClientID(ShortClientSelectedText);
                    if (!string.IsNullOrEmpty(CompleteClientId))
                        OrderModelObj.ClientId = CompleteClientId;
                    else
                        OrderModelObj.ClientId = ShortClientSelectedText.TrimStart().TrimEnd().ToUpper();

                    string Participantcode = CpCodeText;
                    string Clienttype = clientypereturn(OrderModelObj.Segment, Convert.ToString(ShortClientSelectedText));
                    Validate_Message = string.Empty;
                    // Same CP code handling as the odd-lot path. A "With rationalisation" message
                    // is silent and the flag decides.
                    bool flag = Validations.ValidateCPCode1(Convert.ToString(SelectedScripCode), ref Clienttype, "P", ref Participantcode, ref Validate_Message, ref Message_Category, "NOE");
                    if (Validate_Message != string.Empty)
                    {
                        if (Validate_Message.StartsWith("With rationalisation"))
                        {
                            if (flag)
                            {
                                ErrorMsg = string.Empty;
                            }
                            else
                            {
                                ErrorMsg = string.Empty;
                                GrabbtnEnable = true;
                                return;
                            }
                        }
                        else
                        {
                            ErrorMsg = Validate_Message;
                            GrabbtnEnable = true;
                            return;
                        }
                    }
                    // Copied only after the CP code check, because that check may have rewritten
                    // both values through ref.
                    OrderModelObj.ClientType = Clienttype;
                    OrderModelObj.ParticipantCode = Participantcode;
                    Validate_Message = string.Empty;
                    ErrorMsg = string.Empty;
                    Validations.ValidateClientTypeBussinessValidation(Convert.ToString(OrderModelObj.ScripCode), OrderModelObj.ClientId, OrderModelObj.ClientType, ref Validate_Message, ref Message_Category);
                    if (Validate_Message != string.Empty)
                    {
                        if (Message_Category == "WARNING")
                        {
                            Validate_Message = Validate_Message + " \nDo you wish to continue?";
                            MessageBoxResult result = MessageBox.Show(Validate_Message, "Warning Message", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                            if (MessageBoxResult.No == result)
                            {
                                GrabbtnEnable = true;
                                return;
                            }
                        }
                    }

                    Validate_Message = string.Empty;
                    bool validation = Validations.TraderEntitlementValidations(OrderModelObj, ref Validate_Message, "OddLot");
                    if (!validation)
                    {
                        ErrorMsg = Validate_Message;
                        // This failure re-enables both the Grab and the Odd Lot buttons.
                        EnableDisableOddLotBtn(true);
                        return;
                    }

                    if (OrderModelObj?.Segment == "Equity")
                    {

                        // For equity only. A failure re-enables both buttons and returns without a
                        // message from this method.
                        bool flags = Validations.ValidateASMGSM1(OrderModelObj.ScripCode, OrderModelObj.Segment, "OddLot", ref Message_Category);
                        if (!flags)
                        {
                            GrabbtnEnable = true; OddLotbtnEnable = true;
                            return;
                        }

                    }

                    Validate_Message = string.Empty;
                    // "ORDER WARNING" results ask whether to continue. Any other failure shows an
                    // error box. Either refusal re-enables Grab.
                    bool Setting = Validations.OrderSettingValidationForQtyAndValue(OrderModelObj, ref Validate_Message, ref Message_Category);
                    if (!Setting)
                    {
                        if (Message_Category == "ORDER WARNING")
                        {
                            Validate_Message = Validate_Message + "\nDo you wish to continue?";
                            MessageBoxResult result = MessageBox.Show(Validate_Message, "WARNING", MessageBoxButton.YesNo, MessageBoxImage.Question);
                            if (MessageBoxResult.No == result)
                            {
                                GrabbtnEnable = true;
                                return;
                            }
                        }
                        else
                        {
                            MessageBox.Show(Validate_Message, "ERROR", MessageBoxButton.OK, MessageBoxImage.Stop);
                            GrabbtnEnable = true;
                            return;
                        }
                    }
                    Validate_Message = string.Empty;
                    bool Settingshortclintflag = Validations.OrderSettingValidationForShirtClientLimit(OrderModelObj, ref Validate_Message, ref Message_Category);
                    if (!Settingshortclintflag)
                    {
                        if (Message_Category == "ORDER WARNING")
                        {
                            Validate_Message = Validate_Message + "\nDo you wish to continue?";
                            MessageBoxResult result = MessageBox.Show(Validate_Message, "WARNING", MessageBoxButton.YesNo, MessageBoxImage.Question);
                            if (MessageBoxResult.No == result)
                            {
                                GrabbtnEnable = true;
                                return;
                            }
                        }
                        else
                        {
                            MessageBox.Show(Validate_Message, "ERROR", MessageBoxButton.OK, MessageBoxImage.Stop);
                            GrabbtnEnable = true;
                            return;
                        }
                    }
                    // OrderAction "A" is set here, while the odd-lot path sets OddLotAUDCode
                    // instead.
                    OrderModelObj.OrderAction = "A";
                    OrderModelObj.ScreenId = 12;
                    OrderModelObj.Group = CommonFunctions.GetGroupName(OrderModelObj.ScripCode, "ZALVITRO", OrderModelObj.Segment);
                    SentOrderScripCode = OrderModelObj.ScripCode.ToString();
                    SentOrderScripID = OrderModelObj.ScripCodeID;
                    SentOrderBuyOrSell = OrderModelObj.BuySellIndicator;
                    SentOrderQty = OrderModelObj.OriginalQty;
                    SentOrderPrice = OrderModelObj.Price;
                    SentOrderClientID = OrderModelObj.ClientId;
                    ErrorMsg = "Please Wait...";
                    OrderRequestProcessor OrderRequest = new OrderRequestProcessor(new AddOrder());
                    OrderRequest.ProcessRequest(OrderModelObj);
                    // The grab flag is cleared on this model object after the request call
                    // returns.
                    OrderModelObj.GrabOrder = false;
                }
            }
            else
            {
                // Without an order ID, nothing is validated or sent.
                ErrorMsg = "Order ID cannot be blank while placing Grab Order.";
                GrabbtnEnable = true;
            }

        }

        /// <summary>
        /// Shows the help window, reusing an open one or creating it. It owns the help window to
        /// the order entry window when one exists. Both windows are removed and re-added in the
        /// windows dictionary so each appears once. The saved location is applied before showing.
        /// </summary>
        void HelpClick_Click(object e)
        {
            HelpGuidelines OpenHelpGuideliens = Application.Current.Windows.OfType<HelpGuidelines>().FirstOrDefault();
            OddLotOrderEntry CurrentOrderEntry = Application.Current.Windows.OfType<OddLotOrderEntry>().FirstOrDefault();
            if (CurrentOrderEntry != null)
            {
                CommonFunctions.RemoveFromWindowsDict(CurrentOrderEntry?.Name);
                CommonFunctions.AddInWindowsDict(CurrentOrderEntry);
            }
            if (OpenHelpGuideliens != null)
            {
                if (CurrentOrderEntry != null)
                    OpenHelpGuideliens.Owner = CurrentOrderEntry;
                CommonFunctions.GetWindowsLocation(OpenHelpGuideliens);
                OpenHelpGuideliens.Show();
                OpenHelpGuideliens.Focus();
            }
            else
            {
                OpenHelpGuideliens = new HelpGuidelines();
                OpenHelpGuideliens.Owner = CurrentOrderEntry;
                CommonFunctions.GetWindowsLocation(OpenHelpGuideliens);
                OpenHelpGuideliens.Activate();
                OpenHelpGuideliens.Show();
            }
            CommonFunctions.RemoveFromWindowsDict(OpenHelpGuideliens?.Name);
            CommonFunctions.AddInWindowsDict(OpenHelpGuideliens);
        }
        #endregion
        /// <summary>
        /// Rebuilds the known short client IDs, sorted by short ID. They come from the profiling
        /// collection when the IsClientMaster setting is "1" and from objClientMasterDict
        /// otherwise. An empty or null source leaves an empty list. Duplicates are kept as they
        /// are.
        /// </summary>
        public void PopulateClientIdInputInstant()
        {
            ClientIDinputlst = new List<string>();
            var flg = MainWindowVM.parser.GetSetting("Client Master", "IsClientMaster");
            if (flg != null && flg == "1")
            {
                if (ClientProfilingVM.GetInstance.ObjClientCollection != null && ClientProfilingVM.GetInstance.ObjClientCollection.Count > 0)
                    ClientIDinputlst = ClientProfilingVM.GetInstance.ObjClientCollection.OrderBy(x => x.ShortClientId).Select(x => x.ShortClientId).ToList();
            }
            else
            {
                if (MasterSharedMemory.objClientMasterDict != null && MasterSharedMemory.objClientMasterDict.Count > 0)
                    ClientIDinputlst = MasterSharedMemory.objClientMasterDict.OrderBy(x => x.Value.ShortClientId).Select(x => x.Value.ShortClientId).ToList();
            }
        }

        /// <summary>
        /// Handles order replies meant for this screen. The status string must equal the OddLot
        /// window name and the object must be exactly an OrderModel; a subclass fails the type-name
        /// test. Batch orders are ignored. A reply code of 0 clears the form. Every matching reply
        /// shows the order status, moves focus to quantity, re-enables both buttons and refreshes
        /// the limit title.
        /// </summary>
        private void OddLotOrderReceived(object oModel, string status)
        {
            try
            {
                if (!string.IsNullOrEmpty(status) && status == CommonFrontEnd.Common.Enumerations.WindowName.OddLot.ToString())
                {
                    if (oModel != null)
                    {
                        if (oModel.GetType().Name == "OrderModel")
                        {
                            OrderModel om = new OrderModel();
                            om = oModel as OrderModel;
                            if (om.IsBatchOrder == false)
                            {
                                if (om.ReplyCode == 0)
                                {
                                    ClearDataAfterOrderPlacement();
                                }
                                ErrorMsg = om.OrdStatus?.ToString();
                                SetDefaultFocus();
                                EnableDisableOddLotBtn(true);
                                int segment = CommonFunctions.GetSegmentFromScripCode(om.ScripCode);
                                SetOddLotTitle(segment,false);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }

        }

        /// <summary>
        /// Maps the segment number to a trader-limit entry and rebuilds the title from it. Segments
        /// 1 to 5 pass segment minus 1 as the first argument, for example segment 2 passes 1 with
        /// g_Limit[1]. A null limit array leaves the title unchanged. Any other segment gets the
        /// plain title.
        /// </summary>
        public string SetOddLotTitle(int segment, bool updateFlag)
        {
            switch (segment)
            {
                case 1:
                    if (SharedMemories.Limit.g_Limit != null)
                        HeaderTitle = CommonFunctions.GetTraderLimit(0, SharedMemories.Limit.g_Limit[0], "O", HeaderTitle, updateFlag);
                    break;
                case 2:
                    if (SharedMemories.Limit.g_Limit != null)
                        HeaderTitle = CommonFunctions.GetTraderLimit(1, SharedMemories.Limit.g_Limit[1], "O", HeaderTitle, updateFlag);
                    break;
                case 3:
                    if (SharedMemories.Limit.g_Limit != null)
                        HeaderTitle = CommonFunctions.GetTraderLimit(2, SharedMemories.Limit.g_Limit[2], "O", HeaderTitle, updateFlag);
                    break;
                case 4:
                    if (SharedMemories.Limit.g_Limit != null)
                        HeaderTitle = CommonFunctions.GetTraderLimit(3, SharedMemories.Limit.g_Limit[3], "O", HeaderTitle, updateFlag);
                    break;
                case 5:
                    if (SharedMemories.Limit.g_Limit != null)
                        HeaderTitle = CommonFunctions.GetTraderLimit(4, SharedMemories.Limit.g_Limit[3], "O", HeaderTitle, updateFlag);
                    break;
                default:
                    HeaderTitle = string.Format("Odd Lot Order Entry");
                    break;
            }
            return HeaderTitle;
        }

        /// <summary>
        /// Sets both buttons together. Reply handling and some refusals use this, so a refusal can
        /// re-enable the button the user did not press.
        /// </summary>
        public void EnableDisableOddLotBtn(bool v)
        {
            GrabbtnEnable = v;
            OddLotbtnEnable = v;
        }

        /// <summary>
        /// After a reply, focus goes to the quantity box, ready for the next order.
        /// </summary>
        private void SetDefaultFocus()
        {
            OddLotOrderEntry window = Application.Current.Windows.OfType<OddLotOrderEntry>().FirstOrDefault();
            window.TxtTotalQty.Focus();
        }

        /// <summary>
        /// Steps the rate up or down through CommonFunctions.RateKeyFunction, only while the rate
        /// box has focus. Local buffers hide the fields, so a key press cannot disturb a
        /// submission's messages. A null code shows "No Scrip Selected", a code of 0 or less
        /// returns silently, and an invalid current rate shows the error instead of stepping.
        /// </summary>
        private void OddLotRateKeyCommandClick(object e)
        {
            if (mWindow == null)
                mWindow = Application.Current.Windows.OfType<OddLotOrderEntry>().FirstOrDefault();
            long ScripCode = 0;
            string Validate_Message = string.Empty;
            string Message_Category = string.Empty;
            if (SelectedScripCode != null)
            {
                if (Convert.ToInt64(SelectedScripCode) <= 0)
                    return;
                else
                    ScripCode = Convert.ToInt64(SelectedScripCode);
            }
            else
            {
                ErrorMsg = "No Scrip Selected";
                return;
            }
            if (mWindow.TxtRate.IsFocused)
            {
                Validations.ValidatePrice1(Convert.ToString(ScripCode), mWindow.TxtRate.Text, ref Validate_Message, ref Message_Category, 'R');
                if (Validate_Message != string.Empty)
                {
                    ErrorMsg = Validate_Message;
                }
                else if (Convert.ToString(e) == "Up")

                {
                    mWindow.TxtRate.Text = CommonFunctions.RateKeyFunction(mWindow.TxtRate.Text, ScripCode, "Up");
                }
                else if (Convert.ToString(e) == "Down")
                {
                    mWindow.TxtRate.Text = CommonFunctions.RateKeyFunction(mWindow.TxtRate.Text, ScripCode, "Down");
                }
            }
        }

        /// <summary>
        /// Steps the quantity by one market lot. Example with a lot of 10: "25" Up gives 35 and
        /// Down gives 15. "5" Down gives -5, which is reset to 10. Text that is not numeric parses
        /// as 0, so Up gives 10.
        /// </summary>
        private void OddLotQtyKeyCommandClick(object e)
        {
            if (mWindow == null)
                mWindow = Application.Current.Windows.OfType<OddLotOrderEntry>().FirstOrDefault();
            long ScripCode = 0;
            string marketlog = "";
            int marketlot = 0;
            long TotalQty = 0;

            ErrorMsg = string.Empty;
            long.TryParse(mWindow.TxtTotalQty.Text, out TotalQty);
            if (SelectedScripCode != null)
            {
                if (Convert.ToInt64(SelectedScripCode) <= 0)
                    return;
                else
                    ScripCode = Convert.ToInt64(SelectedScripCode);
            }
            else
            {
                ErrorMsg = "No Scrip Selected";
                return;
            }
            // Reads the lot from objScripMasterDictAll, not from the ZALVITRO master.
            marketlot = MasterSharedMemory.objScripMasterDictAll[ScripCode].MarketLot;
            if (Convert.ToString(e) == "Up")
            {
                TotalQty = TotalQty + marketlot;
            }
            else if (Convert.ToString(e) == "Down")
            {
                TotalQty = TotalQty - marketlot;
                if (TotalQty <= 0)
                {
                    TotalQty = marketlot;
                }
            }
            mWindow.TxtTotalQty.Text = Convert.ToString(TotalQty);
            
        }

        /// <summary>
        /// Resets the entry fields after an order or a scrip change. Client ID, type and CP code
        /// are cleared only when ShortClientIDCheck is exactly "False", which is also its unset
        /// value. Setting the type to CLIENT runs OnChangeofClientType. Quantity, side, rate, order
        /// ID and the message are always cleared.
        /// </summary>
        public void ClearDataAfterOrderPlacement()
        {
            if (ShortClientIDCheck == bool.FalseString)
            {
                ShortClientSelectedText = string.Empty;
                ClientTypeSelected = "CLIENT";
                CpCodeText = string.Empty;
            }
            ErrorMsg = string.Empty;
            TotalQtyOddLot = string.Empty;
            OrderBuySellIndicator = string.Empty;
            RateOddLot = string.Empty;
            OrderId = string.Empty;
        }
        #endregion
    }
}
