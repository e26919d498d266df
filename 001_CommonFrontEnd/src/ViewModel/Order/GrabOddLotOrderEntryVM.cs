/*
 * Lists the odd-lot buy and sell orders of one ZALVITRO scrip and hands a chosen order to the
 * odd-lot order entry form. At construction the symbol and code lists are filled from the ZALVITRO
 * master dictionary, and each selector's setter maps its value to the other through
 * UpdateWindowFields. Refresh empties the odd-lot order memories held by MainWindowVM and sends a
 * member query for the selected code; when OddLotBookReceived fires, the matching grid is rebuilt
 * from those memories. Choosing a row copies its rate, quantity and order id into display fields
 * and into UtilityOrderDetails, and it clears the other side's selection. Grab then copies those
 * values into the OddLotOrderEntryVM singleton and shows the entry window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using System.Windows.Input;

using System.Windows;
using System.Windows.Controls;

using System.Runtime.CompilerServices;
using CommonFrontEnd.View.Order;
using CommonFrontEnd.Processor.Order;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.SharedMemories;

namespace CommonFrontEnd.ViewModel.Order
{
    /// <summary>
    /// Holds the selector state, the two order grids and the commands bound by the grab window;
    /// several members also write to UtilityOrderDetails and OddLotOrderEntryVM, which other
    /// windows read.
    /// </summary>
    public class GrabOddLotOrderEntryVM : BaseViewModel
    {
        /// <summary>
        /// Filled on the first read of GetInsatance; the constructor is public, so an instance made
        /// directly is not stored here.
        /// </summary>
        private static GrabOddLotOrderEntryVM _GetInsatance = null;

        private ObservableCollection<string> _ScripSymLst;
        /// <summary>
        /// The first read runs the constructor, which subscribes to OddLotBookReceived and fills
        /// both selector lists; later reads return that same object.
        /// </summary>
        public static GrabOddLotOrderEntryVM GetInsatance
        {
            get
            {
                if (_GetInsatance == null)
                    _GetInsatance = new GrabOddLotOrderEntryVM();
                return _GetInsatance;
            }
        }
        public ObservableCollection<string> ScripSymLst
        {
            get { return _ScripSymLst; }
            set
            {
                _ScripSymLst = value;
                NotifyPropertyChanged("ScripSymLst");
            }
        }


        private ObservableCollection<string> _ScripCodeLst;
        public ObservableCollection<string> ScripCodeLst
        {
            get { return _ScripCodeLst; }
            set
            {
                _ScripCodeLst = value;
                NotifyPropertyChanged("ScripCodeLst");
            }
        }

        private string _BidRate;

        public string BidRate
        {
            get { return _BidRate; }
            set { _BidRate = value; NotifyPropertyChanged("BidRate"); }
        }

        private string _BidQty;

        public string BidQty
        {
            get { return _BidQty; }
            set { _BidQty = value; NotifyPropertyChanged("BidQty"); }
        }

        private string _Group;

        public string Group
        {
            get { return _Group; }
            set { _Group = value; NotifyPropertyChanged("Group"); }
        }

        private string _ReplyTxt;

        public string ReplyTxt
        {
            get { return _ReplyTxt; }
            set { _ReplyTxt = value; NotifyPropertyChanged("ReplyTxt"); }
        }

        private string _OrderIdSell;

        public string OrderIdSell
        {
            get { return _OrderIdSell; }
            set { _OrderIdSell = value; NotifyPropertyChanged("OrderIdSell"); }
        }

        private string _OfferRate;

        public string OfferRate
        {
            get { return _OfferRate; }
            set { _OfferRate = value; NotifyPropertyChanged("OfferRate"); }
        }

        private string _OfferQty;

        public string OfferQty
        {
            get { return _OfferQty; }
            set { _OfferQty = value; NotifyPropertyChanged("OfferQty"); }
        }

        private string _OrderIdBuy;

        public string OrderIdBuy
        {
            get { return _OrderIdBuy; }
            set { _OrderIdBuy = value; NotifyPropertyChanged("OrderIdBuy"); }
        }

        private ObservableCollection<string> _ScripIdCollection = new ObservableCollection<string>();

        public ObservableCollection<string> ScripIdCollection
        {
            get { return _ScripIdCollection; }
            set { _ScripIdCollection = value; NotifyPropertyChanged("ScripIdCollection"); }
        }

        private string _ScripSymSelected;

        public string ScripSymSelected
        {
            get { return _ScripSymSelected; }
            set
            {
                _ScripSymSelected = value; NotifyPropertyChanged("ScripSymSelected"); 
                // A symbol not in the ZALVITRO dictionary gives a key of 0 from FirstOrDefault.
                // UpdateWindowFields then finds no entry and leaves the code and name as they
                // were.
                int uKeyWord = Convert.ToInt32(MasterSharedMemory.objMastertxtDictBaseZALVITRO.Where(x => x.Value.ScripId == ScripSymSelected).Select(x => x.Key).FirstOrDefault());
                int check = 1;
                // Setting the code from here re-enters the SelectedScripCode setter, which calls
                // back with check 0; that call returns at once because the symbol already matches
                // the entry.
                UpdateWindowFields(uKeyWord, check);
            }
        }

        private string _SelectedScripCode = string.Empty;

        public string SelectedScripCode
        {
            get { return _SelectedScripCode; }

            set
            {
                // A null value is ignored and the previous code stays selected.
                if (value != null)
                {
                    _SelectedScripCode = value;
                    NotifyPropertyChanged("SelectedScripCode");

                    // The value must be numeric text, because Convert.ToInt32 throws on anything
                    // else, an empty string included.
                    int uKeyWord = Convert.ToInt32(SelectedScripCode);
                    int check = 0;
                    UpdateWindowFields(uKeyWord, check);

                    // OddlotScripCode records the scrip whose book is on show. When the new code
                    // differs, both grids are emptied, so rows of the previous scrip are not left
                    // under the new one; setting the same code again keeps them.
                    if (UtilityOrderDetails.OddlotScripCode != SelectedScripCode)
                    {
                        UpdateGlobalOddLotScripCode(value);
                        OddLotBuyOrderCollection.Clear();
                        OddLotSellOrderCollection.Clear();
                    }
                }
            }
        }

        private string _SelectedScripName;

        public string SelectedScripName
        {
            get { return _SelectedScripName; }
            set
            {
                // A null value is ignored and the previous name stays.
                if (value != null)
                {
                    _SelectedScripName = value;
                    NotifyPropertyChanged("SelectedScripName");

                    if (value != "")
                    {
                    }
                }
            }
        }

        private string _BidData;

        public string BidData
        {
            get { return _BidData; }
            set { _BidData = value; NotifyPropertyChanged("BidData"); }
        }

        private string _OfferData;

        public string OfferData
        {
            get { return _OfferData; }
            set { _OfferData = value; NotifyPropertyChanged("OfferData"); }
        }

        /// <summary>
        /// Setting this reruns UpdateBuyDataGrid, which reads SelectedOddLotBuyOrderCollection and
        /// not this value.
        /// </summary>
        private OrderModel _SelectedBuyOrder;
        public OrderModel SelectedBuyOrder
        {
            get
            {
                return _SelectedBuyOrder;
            }
            set
            {
                _SelectedBuyOrder = value;
                NotifyPropertyChanged("SelectedBuyOrder");
                UpdateBuyDataGrid();
            }
        }

        private OrderModel _SelectedSellOrder;
        /// <summary>
        /// Setting this reruns UpdateSellDataGrid, which reads SelectedOddLotSellOrderCollection
        /// and not this value.
        /// </summary>
        public OrderModel SelectedSellOrder
        {
            get
            {

                return _SelectedSellOrder;
            }
            set
            {
                _SelectedSellOrder = value;
                NotifyPropertyChanged("SelectedSellOrder");
                UpdateSellDataGrid();
            }
        }

        private OrderModel _GrabSelectedItem;

        public OrderModel GrabSelectedItem
        {
            get { return _GrabSelectedItem; }
            set { _GrabSelectedItem = value; NotifyPropertyChanged("GrabSelectedItem"); }
        }

        private ObservableCollection<string> _ScripCodeCollection = new ObservableCollection<string>();

        public ObservableCollection<string> ScripCodeCollection
        {
            get { return _ScripCodeCollection; }
            set { _ScripCodeCollection = value; NotifyPropertyChanged("ScripCodeCollection"); }
        }

        /// <summary>
        /// The same collection instance is cleared and refilled in place, so the view sees each
        /// change through collection-change notifications and not through this property.
        /// </summary>
        private ObservableCollection<OrderModel> _OddLotBuyOrderCollection = new ObservableCollection<OrderModel>();
        public ObservableCollection<OrderModel> OddLotBuyOrderCollection
        {
            get
            {

                return _OddLotBuyOrderCollection;
            }
            set
            {
                _OddLotBuyOrderCollection = value;
                NotifyPropertyChanged("OddLotBuyOrderCollection");
            }
        }

        private ObservableCollection<OrderModel> _OddLotSellOrderCollection = new ObservableCollection<OrderModel>();
        public ObservableCollection<OrderModel> OddLotSellOrderCollection
        {
            get
            {

                return _OddLotSellOrderCollection;
            }
            set
            {
                _OddLotSellOrderCollection = value;
                NotifyPropertyChanged("OddLotSellOrderCollection");
            }
        }

        /// <summary>
        /// Order matters here. The handler is attached before the lists are filled, and
        /// PopulateScripId runs before PopulateScripCode. Both lists come from the same Values
        /// enumeration, so when the dictionary doesn't change in between, index 0 of each names the
        /// same entry and the second selection finds symbol and code already in step.
        /// </summary>
        public GrabOddLotOrderEntryVM()
        {
            // The rebuild runs through UiThread.Run. A side of "S" rebuilds the sell grid, and any
            // other value rebuilds the buy grid.
            MainWindowVM.OddLotBookReceived += side => UiThread.Run(() =>
            {
                if (side == "S")
                    FillOddLotSellOrderCollection();
                else
                    FillOddLotBuyOrderCollection();
            });
            ShowOddLot();
            PopulateScripId();
            PopulateScripCode();
        }

        private RelayCommand _AddOddLotOrder;
        public RelayCommand AddOddLotOrder
        {
            // Each command is built on its first read and cached, so the view always binds to one
            // object; the command parameter is passed on as e.
            get { return _AddOddLotOrder ?? (_AddOddLotOrder = new RelayCommand(e => AddOddLotOrderClick(e))); }
        }

        private RelayCommand _GrabOrder;
        public RelayCommand GrabOrders
        {
            get { return _GrabOrder ?? (_GrabOrder = new RelayCommand(e => GrabOrderClick(e))); }
        }

        private RelayCommand _RefreshBtn;
        public RelayCommand RefreshBtn
        {
            get { return _RefreshBtn ?? (_RefreshBtn = new RelayCommand(e => RefreshBtnClick())); }
        }
        private RelayCommand _HelpClick;
        public RelayCommand GuidelinesClick
        {
            get { return _HelpClick ?? (_HelpClick = new RelayCommand(e => HelpClick_Click(e))); }
        }



        private RelayCommand _SelectionChangedBuy;
        public RelayCommand SelectionChangedBuy
        {
            get { return _SelectionChangedBuy ?? (_SelectionChangedBuy = new RelayCommand(e => UpdateBuyDataGrid(e))); }
        }
        private RelayCommand _SelectionChangedSell;
        public RelayCommand SelectionChangedSell
        {
            get { return _SelectionChangedSell ?? (_SelectionChangedSell = new RelayCommand(e => UpdateSellDataGrid(e))); }
        }

        private RelayCommand _CloseWindowsOnEscape;
        public RelayCommand CloseWindowsOnEscape
        {
            get { return _CloseWindowsOnEscape ?? (_CloseWindowsOnEscape = new RelayCommand(e => CloseWindowsOnEscape_Click(e))); }
        }

        /// <summary>
        /// The window is hidden rather than closed, so the same window and view model can be shown
        /// again. Its owner is re-enabled and activated first, so input returns to it before the
        /// main window is focused.
        /// </summary>
        private void CloseWindowsOnEscape_Click(object e)
        {
            GrabOddLotOrderEntry senderwindow = Application.Current.Windows.OfType<GrabOddLotOrderEntry>().FirstOrDefault();
            CommonFunctions.SetWindowsLocation(senderwindow);
            if (senderwindow.Owner != null)
            {
                senderwindow.Owner.IsEnabled = true;
                senderwindow.Owner.Focus();
                senderwindow.Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(senderwindow?.Name);
            senderwindow.Hide();
            MainWindowVM.FocusOnMainWindow();
        }

        /// <summary>
        /// Lets a command bind to the parameterless update; the command parameter is not used.
        /// </summary>
        private void UpdateBuyDataGrid(object e)
        {
            UpdateBuyDataGrid();
        }

        /// <summary>
        /// Lets a command bind to the parameterless update; the command parameter is not used.
        /// </summary>
        private void UpdateSellDataGrid(object e)
        {
            UpdateSellDataGrid();
        }


        private RelayCommand _Window_Loaded;
        public RelayCommand Window_Loaded
        {
            get { return _Window_Loaded ?? (_Window_Loaded = new RelayCommand(e => Window_Loaded_Event(e))); }
        }

        /// <summary>
        /// Does nothing without a buy selection. Price is held in hundredths: a Price of 12345
        /// divided by 10^2 gives 123.45, shown as "123.45".
        /// </summary>
        public void UpdateBuyDataGrid()
        {
            if (SelectedOddLotBuyOrderCollection != null)
            {
                // Nulling the sell selection runs its setter, which blanks OrderIdSell, OfferQty
                // and OfferRate, so only the buy side shows values. That path calls
                // ClearSellFields and not UpdateSellDataGrid, so the two updates don't call each
                // other in a loop.
                SelectedOddLotSellOrderCollection = null;
                BidRate = string.Format("{0:0.00}", SelectedOddLotBuyOrderCollection.Price/ (Math.Pow(10, 2)));
                BidQty = SelectedOddLotBuyOrderCollection.OriginalQty.ToString();
                OrderIdBuy = SelectedOddLotBuyOrderCollection.OrderId;

                // UtilityOrderDetails is shared, so whichever row was chosen last, on either side,
                // supplies the order id, rate and quantity found there.
                UtilityOrderDetails.OrderId = OrderIdBuy;
                UtilityOrderDetails.RateOddLot = BidRate;
                UtilityOrderDetails.TotalQtyOddLot = BidQty;
            }

        }

        /// <summary>
        /// Mirrors UpdateBuyDataGrid for the sell side; for example, a Price of 250 shows as an
        /// OfferRate of "2.50".
        /// </summary>
        public void UpdateSellDataGrid()
        {
            if (SelectedOddLotSellOrderCollection != null)
            {
                // Nulling the buy selection blanks the bid fields through ClearBuyFields, which
                // keeps the two sides exclusive.
                SelectedOddLotBuyOrderCollection = null;
                OfferRate = string.Format("{0:0.00}", SelectedOddLotSellOrderCollection.Price / (Math.Pow(10,2)));
                OfferQty = SelectedOddLotSellOrderCollection.OriginalQty.ToString();
                OrderIdSell = SelectedOddLotSellOrderCollection.OrderId;

                UtilityOrderDetails.OrderId = OrderIdSell;
                UtilityOrderDetails.RateOddLot = OfferRate;
                UtilityOrderDetails.TotalQtyOddLot = OfferQty;
            }
        }

        private void UpdateGlobalOddLotScripCode(string ScripCode)
        {
            // Once the code is recorded, setting the same code again leaves the grids as they are.
            UtilityOrderDetails.OddlotScripCode = ScripCode;

            int _uKeyWord = Convert.ToInt32(SelectedScripCode);
        }

        /// <summary>
        /// Keeps the symbol and code selectors in step. A check of 1 means the symbol changed; a
        /// check of 0 means the code changed. Each setter calls back into this method, and the
        /// equality return stops that loop after one round trip. Keys not present in the ZALVITRO
        /// dictionary change nothing.
        /// </summary>
        public void UpdateWindowFields(int Key, int check)
        {
            if (MasterSharedMemory.objMastertxtDictBaseZALVITRO.ContainsKey(Key))
            {
                if (check == 1)
                {
                    // When the code already matches, the method returns before anything is set, so
                    // the name and group are not refreshed either.
                    if (SelectedScripCode == MasterSharedMemory.objMastertxtDictBaseZALVITRO[Key].ScripCode.ToString()) return;
                    SelectedScripCode = MasterSharedMemory.objMastertxtDictBaseZALVITRO[Key].ScripCode.ToString();
                    // The name is read under the code just stored, which is the Key entry's own
                    // code, so name and code describe one scrip.
                    SelectedScripName = MasterSharedMemory.objMastertxtDictBaseZALVITRO[Convert.ToInt64(SelectedScripCode)].ScripName;
                    // The group comes from CommonFunctions.GetGroupName for the ZALVITRO equity
                    // segment, keyed by the new code.
                    Group = CommonFunctions.GetGroupName(Convert.ToInt64(SelectedScripCode), Enumerations.Exchange.ZALVITRO, Enumerations.Segment.Equity);

                }
                // Example: setting the code "100" gives Key 100. If that entry's ScripId differs
                // from the current symbol, the symbol is set here, and its setter looks up key 100
                // again and calls back with check 1, which returns because the code is already
                // "100".
                if (check == 0)
                {
                    if (ScripSymSelected == MasterSharedMemory.objMastertxtDictBaseZALVITRO[Key].ScripId.ToString()) return;
                    ScripSymSelected = MasterSharedMemory.objMastertxtDictBaseZALVITRO[Key].ScripId.ToString();
                    // The caller stored SelectedScripCode before this call, so the name lookup
                    // uses the same key as Key.
                    SelectedScripName = MasterSharedMemory.objMastertxtDictBaseZALVITRO[Convert.ToInt64(SelectedScripCode)].ScripName;
                    Group = CommonFunctions.GetGroupName(Convert.ToInt64(SelectedScripCode), Enumerations.Exchange.ZALVITRO, Enumerations.Segment.Equity);
                }

            }
        }

        private void PopulateScripId()
        {
            // The list expects at least one ZALVITRO scrip, because index 0 is read without a check.
            ScripSymLst = new ObservableCollection<string>();
            //We display only ZALVITRO ScripId & Code
            foreach (var item in MasterSharedMemory.objMastertxtDictBaseZALVITRO.Values)
            {
                ScripSymLst.Add(item.ScripId);
            }

            // Selecting through the property runs the setter, so the code, name and group follow
            // the first symbol at once.
            ScripSymSelected = ScripSymLst[0];
        }

        private void PopulateScripCode()
        {
            ScripCodeLst = new ObservableCollection<string>();
            foreach (var item in MasterSharedMemory.objMastertxtDictBaseZALVITRO.Values)
            {
                ScripCodeLst.Add(item.ScripCode.ToString());
            }

            // The list expects at least one ZALVITRO scrip, because index 0 is read without a check.
            SelectedScripCode = ScripCodeLst[0];
            // The name is set directly because, once the symbol already matches, the code setter's
            // round trip returns early and sets no name.
            SelectedScripName = MasterSharedMemory.objMastertxtDictBaseZALVITRO[Convert.ToInt64(SelectedScripCode)].ScripName;
        }

        /// <summary>
        /// The row chosen in the buy grid. The update methods keep it and the sell selection from
        /// both being set at once.
        /// </summary>
        private OrderModel _SelectedOddLotBuyOrderCollection;
        public OrderModel SelectedOddLotBuyOrderCollection
        {
            get
            {
                return _SelectedOddLotBuyOrderCollection;
            }
            set
            {
                _SelectedOddLotBuyOrderCollection = value;
                NotifyPropertyChanged("SelectedOddLotBuyOrderCollection");
                // Clearing the selection blanks the order id, quantity and rate shown for that
                // side; a row chosen in the grid fills them.
                if (_SelectedOddLotBuyOrderCollection == null)
                    ClearBuyFields();
                else
                    UpdateBuyDataGrid();
            }
        }

        /// <summary>
        /// Blanks only the displayed bid fields; UtilityOrderDetails keeps whatever was last copied
        /// into it.
        /// </summary>
        void ClearBuyFields()
        {
            OrderIdBuy = string.Empty;
            BidQty = string.Empty;
            BidRate = string.Empty;
        }

        /// <summary>
        /// The row chosen in the sell grid, kept exclusive with the buy selection.
        /// </summary>
        private OrderModel _SelectedOddLotSellOrderCollection;
        public OrderModel SelectedOddLotSellOrderCollection
        {
            get
            {
                return _SelectedOddLotSellOrderCollection;
            }
            set
            {
                _SelectedOddLotSellOrderCollection = value;
                NotifyPropertyChanged("SelectedOddLotSellOrderCollection");
                // Clearing the selection blanks the order id, quantity and rate shown for that
                // side; a row chosen in the grid fills them.
                if (_SelectedOddLotSellOrderCollection == null)
                    ClearSellFields();
                else
                    UpdateSellDataGrid();
            }
        }

        /// <summary>
        /// Blanks only the displayed offer fields; UtilityOrderDetails is left as it was.
        /// </summary>
        void ClearSellFields()
        {
            OrderIdSell = string.Empty;
            OfferQty = string.Empty;
            OfferRate = string.Empty;
        }

        /// <summary>
        /// Clearing first means a repeated notification replaces the rows instead of adding them
        /// again; an empty memory leaves the grid empty.
        /// </summary>
        public void FillOddLotSellOrderCollection()
        {
            OddLotSellOrderCollection.Clear(); 
            if (MainWindowVM.OddLotSellOrderMemory.Count > 0)
            {
                foreach (KeyValuePair<string, OrderModel> item in MainWindowVM.OddLotSellOrderMemory)
                {
                    // Each row is a new model holding only the copied fields; fields not copied
                    // keep the model's defaults.
                    OrderModel oRejectOrder = new OrderModel();

                    oRejectOrder.OrderId = item.Value.OrderId;
                    oRejectOrder.Price = item.Value.Price;
                    // The price text divides the stored hundredths by 100, so 5 becomes "0.05".
                    oRejectOrder.PriceS = string.Format("{0:0.00}", oRejectOrder.Price/ (Math.Pow(10, 2)));
                    oRejectOrder.OriginalQty = item.Value.OriginalQty;
                    oRejectOrder.OrderType = item.Value.OrderType;
                    // Every row built here is marked "S", whatever the stored order holds.
                    oRejectOrder.BuySellIndicator = "S";
                    OddLotSellOrderCollection.Add(oRejectOrder);
                }
            }
        }

        /// <summary>
        /// Builds the buy grid the same way from OddLotBuyOrderMemory, after clearing it so rows
        /// are not added twice.
        /// </summary>
        public void FillOddLotBuyOrderCollection()
        {
            OddLotBuyOrderCollection.Clear();
            if (MainWindowVM.OddLotBuyOrderMemory.Count > 0)
            {
                foreach (KeyValuePair<string, OrderModel> item in MainWindowVM.OddLotBuyOrderMemory)
                {
                    OrderModel oRejectOrder = new OrderModel();

                    oRejectOrder.OrderId = item.Value.OrderId;
                    int dp = CommonFunctions.GetDecimal(Convert.ToInt32(oRejectOrder.ScripCode), "ZALVITRO", CommonFunctions.GetSegmentID(oRejectOrder.ScripCode));
                    oRejectOrder.Price = item.Value.Price;
                    // Same scaling as the sell side: 12345 becomes "123.45".
                    oRejectOrder.PriceS = string.Format("{0:0.00}", oRejectOrder.Price/ (Math.Pow(10, 2)));
                    oRejectOrder.OriginalQty = item.Value.OriginalQty;
                    oRejectOrder.OrderType = item.Value.OrderType;
                    // Every row built here is marked "B".
                    oRejectOrder.BuySellIndicator = "B";
                    OddLotBuyOrderCollection.Add(oRejectOrder);
                }
            }
        }

        /// <summary>
        /// The grids are not cleared here. They keep their rows until OddLotBookReceived fires and
        /// the fill methods rebuild them from the emptied memories.
        /// </summary>
        public void RefreshBtnClick()
        {

            MainWindowVM.OddLotBuyOrderMemory.Clear();
            MainWindowVM.OddLotSellOrderMemory.Clear();

            AuctionMemberQueryBF();
        }

        /// <summary>
        /// Acts only for the Trader role while logged in; otherwise the click does nothing. Any
        /// exception is logged and not rethrown.
        /// </summary>
        private void AddOddLotOrderClick(object e)
        {
            try
            {
                if (UtilityLoginDetails.GETInstance.Role == Enumerations.Role.Trader.ToString())
                {
                    if (UtilityLoginDetails.GETInstance.IsLoggedIN)
                    {
                        GrabOddLotOrderEntry _Grabwindow = Application.Current.Windows.OfType<GrabOddLotOrderEntry>().FirstOrDefault();
                        if (_Grabwindow != null)
                        {
                            // The grab window is removed from the windows dictionary by name and
                            // added again.
                            CommonFunctions.RemoveFromWindowsDict(_Grabwindow?.Name);
                            CommonFunctions.AddInWindowsDict(_Grabwindow);

                        }
                        // The entry form is set to the buy side before its window is shown.
                        OddLotOrderEntryVM.GetInstance.BuyChecked = true;
                        OddLotOrderEntry window = Application.Current.Windows.OfType<OddLotOrderEntry>().FirstOrDefault();
                        CommonFunctions.GetWindowsLocation(window);
                        // A hidden entry window is usually there already, since ShowOddLot made
                        // one when this view model was built; a new one is made only if none
                        // exists.
                        if (window != null)
                        {
                            window.Owner = (Application.Current as App).MainWindow;
                            CommonFunctions.GetWindowsLocation(window);

                            window.Show();
                            ((OddLotOrderEntryVM)window.DataContext).BuySellWindow(e);
                            window.Focus();
                            // The quantity, rate and trigger rate boxes are emptied only when the
                            // trigger rate box holds text; otherwise whatever BuySellWindow left
                            // in them stays.
                            if (!string.IsNullOrEmpty(window.txtOCOTriggerRate.Text))
                            {
                                window.TxtTotalQty.Text = string.Empty;
                                window.TxtRate.Text = string.Empty;
                                window.txtOCOTriggerRate.Text = string.Empty;
                            }
                        }
                        else
                        {
                            window = new OddLotOrderEntry();
                            window.Owner = (Application.Current as App).MainWindow;
                            CommonFunctions.GetWindowsLocation(window);
                            window.Activate();
                            window.Show();
                            ((OddLotOrderEntryVM)window.DataContext).BuySellWindow(e);

                            if (!string.IsNullOrEmpty(window.txtOCOTriggerRate.Text))
                            {
                                window.TxtTotalQty.Text = string.Empty;
                                window.TxtRate.Text = string.Empty;
                                window.txtOCOTriggerRate.Text = string.Empty;
                            }
                        }
                        // The entry window, shown or newly made, is removed from the windows
                        // dictionary by name and added again after it is shown.
                        CommonFunctions.RemoveFromWindowsDict(window?.Name);
                        CommonFunctions.AddInWindowsDict(window);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);

            }
        }
        /// <summary>
        /// Reuses an open help window if there is one and makes it owned by the grab window; a new
        /// one gets the grab window as owner, or no owner when the grab window isn't open.
        /// </summary>
        private void HelpClick_Click(object e)
        {
            HelpGuidelines window = Application.Current.Windows.OfType<HelpGuidelines>().FirstOrDefault();
            GrabOddLotOrderEntry _window = Application.Current.Windows.OfType<GrabOddLotOrderEntry>().FirstOrDefault();
            if (_window != null)
            {
                CommonFunctions.RemoveFromWindowsDict(_window?.Name);
                CommonFunctions.AddInWindowsDict(_window);

            }
            if (window != null)
            {
                if (_window != null)
                    window.Owner = _window;
                CommonFunctions.GetWindowsLocation(window);
                window.Show();
                window.Focus();
            }
            else
            {
                window = new HelpGuidelines();
                window.Owner = _window;
                CommonFunctions.GetWindowsLocation(window);
                window.Activate();
                window.Show();
            }
            CommonFunctions.RemoveFromWindowsDict(window?.Name);
            CommonFunctions.AddInWindowsDict(window);
        }
        private void GrabOrderClick(object e)
        {
            try
            {
                // Only the Trader role is handled; for any other role nothing is copied or shown.
                if (UtilityLoginDetails.GETInstance.Role == Enumerations.Role.Trader.ToString())
                {
                    // The entry form takes this window's scrip, the scrip of the order grabbed,
                    // before the order's fields: its change of scrip clears them.
                    OddLotOrderEntryVM.GetInstance.SelectedScripCode = SelectedScripCode;
                    // A selected buy row opens the form on the sell side with that row's id, rate
                    // and quantity, and a selected sell row opens it on the buy side. The checks
                    // run in order, so the buy row would win if both were set.
                    if (SelectedOddLotBuyOrderCollection != null && !string.IsNullOrEmpty(SelectedOddLotBuyOrderCollection.ToString()))
                    {
                        OddLotOrderEntryVM.GetInstance.SellChecked = true;
                        OddLotOrderEntryVM.GetInstance.OrderId = OrderIdBuy;
                        OddLotOrderEntryVM.GetInstance.RateOddLot = BidRate;
                        OddLotOrderEntryVM.GetInstance.TotalQtyOddLot = BidQty;
                    }
                    else
                        if (SelectedOddLotSellOrderCollection != null && !string.IsNullOrEmpty(SelectedOddLotSellOrderCollection.ToString()))
                    {
                        OddLotOrderEntryVM.GetInstance.OrderId = OrderIdSell;
                        OddLotOrderEntryVM.GetInstance.RateOddLot = OfferRate;
                        OddLotOrderEntryVM.GetInstance.TotalQtyOddLot = OfferQty;
                        OddLotOrderEntryVM.GetInstance.BuyChecked = true;
                    }

                    // The values above are already copied into the entry form before this check,
                    // so they stay there even when the user is not logged in and no window opens.
                    if (UtilityLoginDetails.GETInstance.IsLoggedIN)
                    {
                        // The code, name and group are brought back into step with the current
                        // symbol before the entry window is shown.
                        int uKeyWord = Convert.ToInt32(MasterSharedMemory.objMastertxtDictBaseZALVITRO.Where(x => x.Value.ScripId == ScripSymSelected).Select(x => x.Key).FirstOrDefault());
                        int check = 1;
                        UpdateWindowFields(uKeyWord, check);

                        GrabOddLotOrderEntry _window = Application.Current.Windows.OfType<GrabOddLotOrderEntry>().FirstOrDefault();

                        if (_window != null)
                        {
                            CommonFunctions.RemoveFromWindowsDict(_window?.Name);
                            CommonFunctions.AddInWindowsDict(_window);

                        }


                        OddLotOrderEntry oGrab = Application.Current.Windows.OfType<OddLotOrderEntry>().FirstOrDefault();
                        if (oGrab != null)
                        {
                            oGrab.Owner = (Application.Current as App).MainWindow;
                            oGrab.Show();
                            ((OddLotOrderEntryVM)oGrab.DataContext).BuySellWindow(e);
                            oGrab.Focus();
                            // SetFocus sets the side again after BuySellWindow has run and moves
                            // the keyboard to the quantity box.
                            SetFocus(oGrab);
                        }
                        else
                        {
                            oGrab = new OddLotOrderEntry();
                            oGrab.Owner = (Application.Current as App).MainWindow;
                            oGrab.Activate();
                            oGrab.Show();
                            ((OddLotOrderEntryVM)oGrab.DataContext).BuySellWindow(e);
                            SetFocus(oGrab);
                        }
                        if (oGrab != null)
                        {
                            CommonFunctions.RemoveFromWindowsDict(oGrab?.Name);
                            CommonFunctions.AddInWindowsDict(oGrab);

                        }
                    }
                }
            }
                catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so a failing grab leaves this window
                // open.
                ExceptionUtility.LogError(ex, -1);

            }
        }
        /// <summary>
        /// With no row selected on either side it does nothing; otherwise it sets the opposite
        /// side's check and focuses the quantity box.
        /// </summary>
        private void SetFocus(OddLotOrderEntry oGrab)
        {           
            if (SelectedOddLotBuyOrderCollection != null && !string.IsNullOrEmpty(SelectedOddLotBuyOrderCollection.ToString()))
            {
                OddLotOrderEntryVM.GetInstance.SellChecked = true;
                if (oGrab != null)
                    oGrab.TxtTotalQty.Focus();
            }
            else
                if (SelectedOddLotSellOrderCollection != null && !string.IsNullOrEmpty(SelectedOddLotSellOrderCollection.ToString()))
            {
                OddLotOrderEntryVM.GetInstance.BuyChecked = true;
                if (oGrab != null)
                    oGrab.TxtTotalQty.Focus();
            }
        }
        /// <summary>
        /// This ensures one odd-lot entry window exists, hidden and owned by the main window. Later
        /// Show calls then reuse it instead of creating another. Without an application there is
        /// no window to make.
        /// </summary>
        private void ShowOddLot()
        {
            OddLotOrderEntry window = Application.Current?.Windows.OfType<OddLotOrderEntry>().FirstOrDefault();
            if (window != null)
            {
                window.Hide();
                window.Focus();
            }
            else if (Application.Current != null)
            {
                window = new OddLotOrderEntry();
                window.Owner = (Application.Current as App).MainWindow;
                window.Activate();
                window.Hide();
            }
        }

        /// <summary>
        /// Sends the odd lot member query request to the back end
        /// </summary>
        public void AuctionMemberQueryBF()

        {
            // A blank code shows a message box instead of sending the query.
            if (!string.IsNullOrEmpty(SelectedScripCode)) 
            {
                EOddLotQueryRequestMemQuery BFMemberQueryRec = CreateMemberQueryRequest();
                // A new processor, wrapping a new MemberQuery, is created for each request.
                MemberOddLotQueryRequestProcessor objMemberQueryRequestProcessor = new MemberOddLotQueryRequestProcessor(new MemberQuery());
                objMemberQueryRequestProcessor.ProcessRequest(BFMemberQueryRec);
            }
            else
            {
                MessageBox.Show("Scrip Code cannot be blank", "Information", MessageBoxButton.OK, MessageBoxImage.Hand);
            }

        }

        /// <summary>
        /// A method to create MemberQueryRequest 
        /// </summary>
        public EOddLotQueryRequestMemQuery CreateMemberQueryRequest()
        {
            // Only the fields set here are filled in; the rest keep the request type's defaults.
            EOddLotQueryRequestMemQuery BFMemberQueryRec = new EOddLotQueryRequestMemQuery();

            // SelectedScripCode must be numeric text, because Convert.ToInt32 throws otherwise.
            BFMemberQueryRec.ScripCode_l = Convert.ToInt32(SelectedScripCode);
            // MessageTag and MsgTag_l carry the same value.
            BFMemberQueryRec.MessageTag = 20010;
            BFMemberQueryRec.MsgTag_l = 20010;
            BFMemberQueryRec.UpperLmtQty_l = 1;

            return BFMemberQueryRec;
        }

        /// <summary>
        /// After loading window, foloowing operation are peformed.
        /// </summary>

        private void Window_Loaded_Event(object e)
        {
            // The command parameter must be the grab window itself; the lines after this use it
            // without a null check.
            GrabOddLotOrderEntry window = e as GrabOddLotOrderEntry;

            window.drpdwnShortClien1t_Copy1.Focus();

            // PART_EditableTextBox is the editable text box inside the combo box's template;
            // FindName returns null when the template lacks it, which the check after this
            // handles.
            TextBox txtBox = (TextBox)window.drpdwnShortClien1t_Copy1.Template.FindName("PART_EditableTextBox", window.drpdwnShortClien1t_Copy1);

            if (txtBox != null)
            {
                // Typed text is upper-cased as it is entered, and leaving the box runs the lookup
                // in editTextBox_LostKeyboardFocus.
                txtBox.CharacterCasing = CharacterCasing.Upper;
                txtBox.LostKeyboardFocus += new System.Windows.Input.KeyboardFocusChangedEventHandler(editTextBox_LostKeyboardFocus);
            }

            txtBox = (TextBox)window.drpdwnShortClien1t_Copy.Template.FindName("PART_EditableTextBox", window.drpdwnShortClien1t_Copy);

            if (txtBox != null)
            {
                txtBox.CharacterCasing = CharacterCasing.Upper;
                txtBox.LostKeyboardFocus += new System.Windows.Input.KeyboardFocusChangedEventHandler(editTextBox_LostKeyboardFocus);
            }
        }

        private void editTextBox_LostKeyboardFocus(object sender, RoutedEventArgs e)
        {
            TextBox senderTextBox = (TextBox)sender;
            // The combo box that owns the text box is told apart by the Name of its templated
            // parent; a text box from any other parent is ignored.
            if (((FrameworkElement)((TextBox)sender).TemplatedParent).Name == "drpdwnShortClien1t_Copy1")        //scrip id
            {
                var sScripId = senderTextBox.Text;
                int i = 0;


                // Text equal to the current symbol is left alone. A symbol found in
                // objScripMasterDictMap is selected. Otherwise the box falls back to the symbol of
                // the current code from objScripMasterDictAll, or to "" when that code is unknown
                // there.
                if (sScripId != ScripSymSelected)
                {
                    if (MasterSharedMemory.objScripMasterDictMap.ContainsKey(sScripId))
                        ScripSymSelected = sScripId;
                    else
                    {
                        i = Convert.ToInt32(SelectedScripCode);
                        if (MasterSharedMemory.objScripMasterDictAll.ContainsKey(i))
                            sScripId = MasterSharedMemory.objScripMasterDictAll[i].ScripId;
                        else
                            sScripId = "";
                    }

                    // Example: "XYZ" is typed but unknown, and the current code 100 maps to "ABC".
                    // sScripId becomes "ABC", which usually equals the selection, so nothing is
                    // set and the box shows "ABC" again.
                    if (sScripId != ScripSymSelected)
                        ScripSymSelected = sScripId;

                    senderTextBox.Text = sScripId;

                }

            }
            else if (((FrameworkElement)((TextBox)sender).TemplatedParent).Name == "drpdwnShortClien1t_Copy")   //scrip code
            {
                int number;
                // The parse result is not checked: text that isn't a number leaves number at 0,
                // which sends it to the fallback branch.
                Int32.TryParse(senderTextBox.Text, out number);
                int i = 0;
                if (number != 0)
                {
                    i = Convert.ToInt32(senderTextBox.Text);
                }
                else
                {
                    // For text that is zero or not a number, the code mapped to the current symbol
                    // in objScripMasterDictMap is used; if the symbol isn't mapped, i stays 0.
                    var sScripId = ScripSymSelected;
                    if (MasterSharedMemory.objScripMasterDictMap.ContainsKey(sScripId))
                        i = Convert.ToInt32(MasterSharedMemory.objScripMasterDictMap[sScripId]);
                }

                // Text equal to the current code is left alone.
                if (senderTextBox.Text != SelectedScripCode.ToString())
                {
                    // A different code is selected only if objScripMasterDictAll knows it.
                    // Otherwise i reverts to the current code, so "999" typed for an unknown scrip
                    // is replaced in the box by the current code.
                    if (i != Convert.ToInt32(SelectedScripCode))
                    {
                        if (MasterSharedMemory.objScripMasterDictAll.ContainsKey(i))
                            SelectedScripCode = i.ToString();
                        else
                        i = Convert.ToInt32(SelectedScripCode);
                    }

                    // A result of 0 leaves the box empty instead of showing "0".
                    if (i == 0)
                        senderTextBox.Text = "";
                    else
                        senderTextBox.Text = i.ToString();
                }
            }
            else
            {

            }
        }
    }
}
