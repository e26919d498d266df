/*
 * Backs an auction detail window. It fills a scrip-id list and a scrip-code list from
 * MainWindowVM.AuctionMaster and keeps the two selections in step. It shows floor and ceiling
 * rates from the master and fills a five-row table of best cut-off rates from
 * BroadcastMasterMemory. A premium/discount figure is worked out against LastTradedPrice and
 * copied into AuctionOfferEntryVM. A code selection writes UtilityAuctionDetails.AuctionScripCode,
 * and UpdatePremDisc and InfoWindow later read that global value rather than the selection. Static
 * helpers build a one-scrip auction market-info request and pass it to a processor.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using CommonFrontEnd.Common;
using System.Windows.Controls;
using CommonFrontEnd.Model.Auction;
using CommonFrontEnd.Global;
using CommonFrontEnd.Processor.Order;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.View.Auction;
using BroadcastReceiver;
using BroadcastMaster;
using System.Windows.Threading;
using System.Threading;

namespace CommonFrontEnd.ViewModel.Auction
{
    public class AuctionDetVM : BaseViewModel
    {

        #region Constructor
        /// <summary>
        /// Fills the lists only when AuctionMaster has entries, so an empty master leaves both
        /// lists empty and nothing selected. Both lists come from the same walk over
        /// AuctionMaster.Values, so index 0 of each is that walk's first entry. Setting the name
        /// first makes UpdateWindowFields set the matching code and both rates. The code assignment
        /// that follows then finds the name already matching and returns early.
        /// </summary>
        public AuctionDetVM()
        {
            if (MainWindowVM.AuctionMaster.Count > 0)
            {
                ScripIDAucList = new ObservableCollection<string>();
                ScripCodeAucList = new ObservableCollection<string>();
                PopulateScripId();
                PopulateScripCode();
                SelectedScripName_Det = ScripIDAucList[0];
                SelectedScripCode_Det = ScripCodeAucList[0];
            }
        }
        /// <summary>
        /// Creates the shared instance on first read, with no lock, and returns the same object
        /// after that.
        /// </summary>
        public static AuctionDetVM GetInstance
        {

            get
            {

                if (_getinstance == null)
                {
                    _getinstance = new AuctionDetVM();
                }
                return _getinstance;
            }

        }
        #endregion
        #region Variables
        /// <summary>
        /// Shared instance that GetInstance returns and that UpdateAuctionDetWindow and
        /// UpdatePremDisc write through.
        /// </summary>
        private static AuctionDetVM _getinstance;
        private string _LastTradedPrice;
        private string _Auction_Qty;
        private string _CumulativeQty;
        private string _PremiumDisc;
        private string _LowestRate;
        private string _FloorRate_Auction;
        private string _CeilingRate_Auction;
        private string _SelectedScripName_Det;
        private string _SelectedScripCode_Det;
        /// <summary>
        /// Rows bound to the detail table. UpdateAuctionDetWindow clears it and re-adds the five
        /// objects from bstfiveAuctiondata5.
        /// </summary>
        private ObservableCollection<AuctionDetModel> _AucDetdetails = new ObservableCollection<AuctionDetModel>();
        /// <summary>
        /// Five row objects created once and reused. Each update overwrites their rate and quantity
        /// in place.
        /// </summary>
        public static AuctionDetModel[] bstfiveAuctiondata5;
        private ObservableCollection<string> _ScripIDAucList = new ObservableCollection<string>();
        private ObservableCollection<string> _ScripCodeAucList = new ObservableCollection<string>();
        #endregion
        #region Properties
        public string LastTradedPrice
        {
            get { return _LastTradedPrice; }
            set
            {
                _LastTradedPrice = value;
                NotifyPropertyChanged("LastTradedPrice");
                // Every change of last traded price recomputes the premium/discount for the scrip
                // in the global AuctionScripCode.
                UpdatePremDisc();
            }
        }
        public string Auction_Qty
        {
            get { return _Auction_Qty; }
            set
            {
                _Auction_Qty = value;
                NotifyPropertyChanged("Auction_Qty");
            }
        }
        public string CumulativeQty
        {
            get { return _CumulativeQty; }
            set
            {
                _CumulativeQty = value;
                NotifyPropertyChanged("CumulativeQty");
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
        public string LowestRate
        {
            get { return _LowestRate; }
            set
            {
                _LowestRate = value;
                NotifyPropertyChanged("LowestRate");
            }
        }
        public string FloorRate_Auction
        {
            get { return _FloorRate_Auction; }
            set
            {
                _FloorRate_Auction = value;
                NotifyPropertyChanged("FloorRate_Auction");
            }
        }
        public string CeilingRate_Auction
        {
            get { return _CeilingRate_Auction; }
            set
            {
                _CeilingRate_Auction = value;
                NotifyPropertyChanged("CeilingRate_Auction");
            }
        }
        public string SelectedScripName_Det
        {
            get
            {
                return _SelectedScripName_Det;
            }
            set
            {
                _SelectedScripName_Det = value;
                NotifyPropertyChanged("SelectedScripName_Det");
                // FirstOrDefault yields 0 when no master entry carries this id. UpdateWindowFields
                // then does nothing unless AuctionMaster has a key of 0.
                int scrip_Key = MainWindowVM.AuctionMaster.Where(x => x.Value.ScripId_ca == SelectedScripName_Det).Select(x => x.Key).FirstOrDefault();
                int val = 1;
                // A check value of 1 tells UpdateWindowFields that the name changed, so it should
                // bring the code into line.
                UpdateWindowFields(scrip_Key, val);

            }
        }
        public string SelectedScripCode_Det
        {
            get
            {
                return _SelectedScripCode_Det;
            }
            set
            {
                // Null or empty input is ignored and the previous code stays selected.
                if (value != null && !string.IsNullOrEmpty(value))
                {
                    _SelectedScripCode_Det = value;
                    NotifyPropertyChanged("SelectedScripCode_Det");
                    // The code text must parse as an Int32. Convert.ToInt32 throws on non-numeric
                    // text.
                    int scrip_Key = Convert.ToInt32(SelectedScripCode_Det);
                    int val = 0;
                    UpdateWindowFields(scrip_Key, val);
                    // The global code is written only when it differs, so re-selecting the same
                    // code leaves it untouched.
                    if (UtilityAuctionDetails.AuctionScripCode != SelectedScripCode_Det)
                    {
                        UpdaetGlobalAuctionScripCode(value);
                    }
                }
            }
        }
        // Update global AuctionScripCode
        private void UpdaetGlobalAuctionScripCode(string value)
        {
            UtilityAuctionDetails.AuctionScripCode = value;
        }
        public ObservableCollection<AuctionDetModel> AucDetdetails
        {
            get
            {
                return _AucDetdetails;
            }
            set
            {
                _AucDetdetails = value;
                NotifyPropertyChanged("AucDetdetails");
            }
        }
        public ObservableCollection<string> ScripIDAucList
        {
            get
            {
                return _ScripIDAucList;
            }
            set
            {
                _ScripIDAucList = value;
                NotifyPropertyChanged("ScripIDAucList");
            }
        }
        public ObservableCollection<string> ScripCodeAucList
        {
            get
            {
                return _ScripCodeAucList;
            }
            set
            {
                _ScripCodeAucList = value;
                NotifyPropertyChanged("ScripCodeAucList");
            }
        }
        #endregion
        #region Commands

        public RelayCommand myLocationChanged
        {
            // Passes the command parameter to CommonFunctions.SetWindowsLocation each time the
            // window moves.
            get { return _myLocationChanged ?? (_myLocationChanged = new RelayCommand(e => CommonFunctions.SetWindowsLocation(e))); }
        }
        public RelayCommand Escape_ShortCut
        {
            get { return _Escape_ShortCut ?? (_Escape_ShortCut = new RelayCommand(e => EscapeUsingUserControl(e))); }
        }
        public RelayCommand Escape_OnWindowClose
        {
            get { return _Escape_OnWindowClose ?? (_Escape_OnWindowClose = new RelayCommand(e => EscapeUsingUserControl(e))); }
        }
        public RelayCommand Info
        {
            get { return _Info ?? (_Info = new RelayCommand(e => InfoWindow())); }
        }
        public RelayCommand RefreshBtnClick
        {
            // Refresh is handled entirely by the offer-entry view model.
            get { return _RefreshBtnClick ?? (_RefreshBtnClick = new RelayCommand(e => AuctionOfferEntryVM.GetInstance.RefreshBtnClick_Click())); }
        }
        private RelayCommand _myLocationChanged;
        private RelayCommand _Escape_ShortCut;
        private RelayCommand _Escape_OnWindowClose;
        private RelayCommand _Info;
        private RelayCommand _RefreshBtnClick;
        #endregion
        #region Window_methods
        // When Window closes by clicking shortcut key or pressing esc key 
        private void EscapeUsingUserControl(object e)
        {
            // Acts on the first open AuctionDet window. It saves its location, re-enables and
            // activates its owner, drops its name from the window dictionary and hides it rather
            // than closing it.
            var Win = Application.Current.Windows.OfType<AuctionDet>().FirstOrDefault();

            CommonFunctions.SetWindowsLocation(Win);
            if (Win.Owner != null)
            {
                Win.Owner.IsEnabled = true;
                Win.Owner.Focus();
                Win.Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(Win?.Name);
            Win.Hide();
            MainWindowVM.FocusOnMainWindow();

        }
        // When Window loads..
        public RelayCommand Window_Loaded
        {
            get { return _Window_Loaded ?? (_Window_Loaded = new RelayCommand(e => Window_Loaded_Event(e))); }
        }
        private RelayCommand _Window_Loaded;
        /// <summary>
        /// Scrip ids in master enumeration order, kept parallel to ScripCodeAucList.
        /// </summary>
        private void PopulateScripId()
        {
            foreach (var item in MainWindowVM.AuctionMaster.Values)
            {

                ScripIDAucList.Add(item.ScripId_ca);
            }
        }
        /// <summary>
        /// Scrip codes as strings, in the same enumeration order as ScripIDAucList.
        /// </summary>
        private void PopulateScripCode()
        {
            foreach (var item in MainWindowVM.AuctionMaster.Values)
            {
                ScripCodeAucList.Add(item.ScripCode_l.ToString());
            }
        }

        /// <summary>
        /// A check of 1 syncs the code from a chosen name, and 0 syncs the name from a chosen code.
        /// Each branch returns early when the other selection already matches, which ends the
        /// mutual setter calls after one round trip. Rates are formatted only by the call that
        /// changed the other selection, as raw value / 100 with two decimals. For example,
        /// FloorPrice_l 12345 shows as 123.45.
        /// </summary>
        public void UpdateWindowFields(int Key, int check)
        {
            if (MainWindowVM.AuctionMaster.ContainsKey(Key))
            {
                if (check == 1)
                {
                    if (SelectedScripCode_Det == MainWindowVM.AuctionMaster[Key].ScripCode_l.ToString())
                        return;
                    SelectedScripCode_Det = MainWindowVM.AuctionMaster[Key].ScripCode_l.ToString();
                }
                if (check == 0)
                {
                    if (SelectedScripName_Det == MainWindowVM.AuctionMaster[Key].ScripId_ca.ToString())
                        return;
                    SelectedScripName_Det = MainWindowVM.AuctionMaster[Key].ScripId_ca.ToString();
                }
                FloorRate_Auction = string.Format("{0:0.00}", (MainWindowVM.AuctionMaster[Key].FloorPrice_l / Math.Pow(10, 2)));
                CeilingRate_Auction = string.Format("{0:0.00}", (MainWindowVM.AuctionMaster[Key].CutOffRate_l / Math.Pow(10, 2)));
            }
        }

        /// <summary>
        /// When broadcast data exists for the code, this blanks lowest rate, cumulative quantity
        /// and both premium fields, then refreshes the offer-entry touch line. It then rebuilds the
        /// five rows and recomputes the premium. When only the master knows the code, it blanks the
        /// same fields plus TotalOfferQty and empties the table. An unknown code changes nothing.
        /// </summary>
        public void UpdateAuctionDetWindow(int scripCode)
        {
            // Rates are converted with two decimal places.
            int decimalcount = 2;
            if (BroadcastMasterMemory.objScripDetailsConDictAuction.ContainsKey(scripCode))
            {
                AUCTIONMPBDETNFCAST clientTBmapProtectionInfo = BroadcastMasterMemory.objScripDetailsConDictAuction[scripCode];
                GetInstance.LowestRate = string.Empty;
                GetInstance.CumulativeQty = string.Empty;
                GetInstance.PremiumDisc = string.Empty;
                AuctionOfferEntryVM.GetInstance.PremiumDisc = string.Empty;
                AuctionOfferEntryVM.GetInstance.UpdateAuctionTouchLine(clientTBmapProtectionInfo.InstrumentCode_l);

               
                    GetInstance.LowestRate = string.Empty;
                // A cumulative quantity of zero leaves the field blank rather than showing 0.
                if (clientTBmapProtectionInfo.CumulativeQty_l != 0)
                    GetInstance.CumulativeQty = clientTBmapProtectionInfo.CumulativeQty_l.ToString();

                #region Detail Window
                // Row objects are allocated on the first update only.
                if (bstfiveAuctiondata5 == null)
                {
                    bstfiveAuctiondata5 = new AuctionDetModel[5];//B1.Max Value depth can show in order window
                    for (int i = 0; i < 5; i++)
                        bstfiveAuctiondata5[i] = new AuctionDetModel();
                }
                if (AucDetdetails == null)
                {
                    for (int i = 0; i < 5; i++)
                        uiContext.Send(x => AucDetdetails.Add(bstfiveAuctiondata5[i]), null);
                }
               
                // Each uiContext.Send runs its delegate synchronously on the captured context.
                // Clearing and re-adding the same five objects raises collection notifications, so
                // the table redraws with the new values.
                uiContext.Send(x => AucDetdetails.Clear(), null);
                for (int i = 0; i < 5; i++)
                {
                    bstfiveAuctiondata5[i].OfferRate = (CommonFunctions.GetValueInDecimal(clientTBmapProtectionInfo.DetBestCutOffRates_sa[i].CutOffRate_l, decimalcount, scripCode));
                    bstfiveAuctiondata5[i].OfferQty = (clientTBmapProtectionInfo.DetBestCutOffRates_sa[i].OfferQty_l);
                    // LowestRate is overwritten by every row with a non-empty rate, so the last
                    // such row wins. With rows "101.00", "100.50" and "", it ends as 100.50.
                    if (bstfiveAuctiondata5[i].OfferRate != "")
                        GetInstance.LowestRate = bstfiveAuctiondata5[i].OfferRate;
                    uiContext.Send(x => AucDetdetails.Add(bstfiveAuctiondata5[i]), null);
                }
                // Runs after the rows are filled so that the premium uses the new best rate.
                GetInstance.UpdatePremDisc();
                AuctionDetVM.NotifyStaticPropertyChanged("AucDetdetails");

                #endregion Detail Window
            }
            else
            {
                if (MainWindowVM.AuctionMaster.ContainsKey(scripCode))
                {
                    AuctionOfferEntryVM.GetInstance.PremiumDisc = string.Empty;
                    AuctionOfferEntryVM.GetInstance.TotalOfferQty = string.Empty;
                    GetInstance.LowestRate = string.Empty;
                    GetInstance.CumulativeQty = string.Empty;
                    GetInstance.PremiumDisc = string.Empty;
                    if (bstfiveAuctiondata5 != null && AucDetdetails != null)
                        uiContext.Send(x => AucDetdetails.Clear(), null);
                }
            }
        }
        /// <summary>
        /// Uses the global AuctionScripCode and the first best cut-off row. A null code converts to
        /// 0. The result is the converted rate minus LastTradedPrice, written to both view models.
        /// For example, 102.50 − 100.00 gives "2.50".
        /// </summary>
        private void UpdatePremDisc()
        {
            int scripCode = Convert.ToInt32(UtilityAuctionDetails.AuctionScripCode);
            if (BroadcastMasterMemory.objScripDetailsConDictAuction.ContainsKey(scripCode))
            {
                AUCTIONMPBDETNFCAST clientTBmapProtectionInfo = BroadcastMasterMemory.objScripDetailsConDictAuction[scripCode];
                // When LastTradedPrice is null or empty, the else branch clears both premium
                // fields. A best rate of zero leaves them as they were.
                if (!string.IsNullOrEmpty(clientTBmapProtectionInfo.DetBestCutOffRates_sa[0].CutOffRate_l.ToString()) && !string.IsNullOrEmpty(GetInstance.LastTradedPrice))
                {
                    if (clientTBmapProtectionInfo.DetBestCutOffRates_sa[0].CutOffRate_l != 0)
                    {
                        decimal clientTBmapOfferPrice = Convert.ToDecimal(CommonFunctions.GetValueInDecimal(clientTBmapProtectionInfo.DetBestCutOffRates_sa[0].CutOffRate_l, 2));
                        decimal Last_Traded_Price_Local = Convert.ToDecimal(GetInstance.LastTradedPrice);
                        AuctionOfferEntryVM.GetInstance.PremiumDisc = GetInstance.PremiumDisc = (clientTBmapOfferPrice - (Last_Traded_Price_Local)).ToString();
                    }
                }
                else
                {
                    AuctionOfferEntryVM.GetInstance.PremiumDisc = GetInstance.PremiumDisc=string.Empty;
                }

            }
        }
        /// <summary>
        /// Opens the info view for the global scrip code. A failed conversion or a failing open is
        /// logged, not thrown.
        /// </summary>
        private void InfoWindow()
        {
            try
            {
                CommonFunctions.openInfo(Convert.ToInt64(UtilityAuctionDetails.AuctionScripCode));

            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
        /// <summary>
        /// Focuses the scrip-id combo and makes the editable text upper-case. It hooks
        /// LostKeyboardFocus so that typed text is checked when focus leaves.
        /// </summary>
        private void Window_Loaded_Event(object e)
        {
            AuctionDet Det = e as AuctionDet;
            Det.comboBox1.Focus();
            TextBox textBox = (TextBox)Det.comboBox1.Template.FindName("PART_EditableTextBox", Det.comboBox1);
            if (textBox != null)
            {
                textBox.CharacterCasing = CharacterCasing.Upper;
                textBox.LostKeyboardFocus += new System.Windows.Input.KeyboardFocusChangedEventHandler(editTextBox_LostKeyboardFocus);
            }
            textBox = (TextBox)Det.comboBox1.Template.FindName("PART_EditableTextBox", Det.comboBox2);
            if (textBox != null)
            {
                textBox.CharacterCasing = CharacterCasing.Upper;
                textBox.LostKeyboardFocus += new System.Windows.Input.KeyboardFocusChangedEventHandler(editTextBox_LostKeyboardFocus);
            }
        }
        /// <summary>
        /// Tells the two combos apart by the name of the text box's templated parent. Typed text
        /// that matches no master entry is reverted to the current selection.
        /// </summary>
        private void editTextBox_LostKeyboardFocus(object sender, RoutedEventArgs e)
        {
            string ScripId;  //scripname
            TextBox textBox = (TextBox)sender;
            int key = 0;
            if (((FrameworkElement)((TextBox)sender).TemplatedParent).Name == "comboBox1")
            {
                ScripId = textBox.Text;      // Display value
                // For the id combo, text equal to the current code's id is accepted. Other text is
                // replaced by the id of the current code, or by "" when that code is absent from
                // the master.
                if (ScripId != SelectedScripName_Det)
                {
                    if (SelectedScripCode_Det == null)
                        SelectedScripCode_Det = UtilityAuctionDetails.AuctionScripCode;
                    if (SelectedScripCode_Det != null)
                    {
                        if (MainWindowVM.AuctionMaster[Convert.ToInt32(SelectedScripCode_Det)].ScripId_ca == ScripId)
                            SelectedScripName_Det = ScripId;
                        else
                        {
                            key = Convert.ToInt32(SelectedScripCode_Det);
                            if (MainWindowVM.AuctionMaster.ContainsKey(key))
                                ScripId = MainWindowVM.AuctionMaster[key].ScripId_ca.ToString();
                            else
                                ScripId = "";
                        }
                    }
                    if (ScripId != SelectedScripName_Det)
                        SelectedScripName_Det = ScripId;
                    textBox.Text = ScripId;
                }
            }
            else if (((FrameworkElement)((TextBox)sender).TemplatedParent).Name == "comboBox2")
            {
                // For the code combo, TryParse leaves 0 on failure. In that case the key of the
                // selected id is used instead, if one exists.
                int scripCode;
                Int32.TryParse(textBox.Text, out scripCode);

                if (scripCode != 0)
                {
                    key = Convert.ToInt32(textBox.Text);
                }
                else
                {
                    ScripId = SelectedScripName_Det;
                    if (MainWindowVM.AuctionMaster.Any(x => x.Value.ScripId_ca == ScripId))
                    {
                        key = MainWindowVM.AuctionMaster.FirstOrDefault(x => x.Value.ScripId_ca == SelectedScripName_Det).Key;

                    }
                }
                // A new key is adopted only if the master contains it. Otherwise the key falls
                // back to the current code. For example, typing 999 with 500123 selected and 999
                // absent puts 500123 back in the box.
                if (textBox.Text != SelectedScripCode_Det)                             // scrip value changed by user
                {
                    if (!key.Equals(Convert.ToInt32(SelectedScripCode_Det)))
                    {
                        if (MainWindowVM.AuctionMaster.ContainsKey(key))
                            SelectedScripCode_Det = key.ToString();
                        else
                            key = Convert.ToInt32(SelectedScripCode_Det);
                    }
                    // A key of 0 shows as an empty box rather than "0".
                    if (key == 0)
                        textBox.Text = "";
                    else
                        textBox.Text = key.ToString();
                }
            }
        }
        #endregion
        #region Send Repose
        public static List<int> TouchLineScripQueryList_Auction = new List<int>();
        /// <summary>
        /// Captured once, when the type is first initialised, from whatever context is current on
        /// that thread. Every uiContext.Send in UpdateAuctionDetWindow posts to this context.
        /// </summary>
        private static SynchronizationContext uiContext = SynchronizationContext.Current;
        /// <summary>
        /// Builds a one-scrip request for the given code and hands it to a
        /// MemberAuctionQueryRequestProcessor wrapping a new MemberQuery.
        /// </summary>
        public static void AuctionMemberQueryBF(int ScripCode)
        {

            string segment = CommonFrontEnd.Common.Enumerations.Segment.Equity.ToString();
            int scripCode = ScripCode;
            QEAuctionMarketInfoRequest rtlyMbpRequest = CreateMemberQueryRequest();
            rtlyMbpRequest.ScripCodes_la = scripCode;
            MemberAuctionQueryRequestProcessor mbpProcessor = new MemberAuctionQueryRequestProcessor(new MemberQuery());
            mbpProcessor.ProcessRequest(rtlyMbpRequest);

        }

        /// <summary>
        /// Each request carries exactly one scrip, matching the single code that
        /// AuctionMemberQueryBF sets, and uses a fixed message tag.
        /// </summary>
        public static QEAuctionMarketInfoRequest CreateMemberQueryRequest()
        {
            QEAuctionMarketInfoRequest rtlyMbpRequest = new QEAuctionMarketInfoRequest();
            rtlyMbpRequest.NoOfScrips_s = 1;
            rtlyMbpRequest.MessageTag = 2222;
            return rtlyMbpRequest;
        }
        #endregion
    }
}
