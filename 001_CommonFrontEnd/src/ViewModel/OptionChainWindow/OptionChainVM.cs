/*
 * Backs the option chain window with one shared view model that keeps the segment, underlying
 * asset, expiry and strike selections and fills the future and option chain grids from them. The
 * selection setters call one another in a chain: choosing a segment fills the underlying list and
 * picks an entry, which fills the expiry and strike lists. Choosing an expiry or a strike then
 * rebuilds the grids and swaps which of the "Expiry Date" and "Strk Prc" columns is visible. The
 * expiry and strike setters also set each other, so a change to one can re-enter the other once
 * before the grid is filled. Selecting a grid row records its index for later refocusing and
 * passes the row's scrip code to MemoryManager.InvokeWindowOnScripCodeSelection. The constructor
 * creates every bound collection before it starts that chain, then starts the refresh timers and
 * subscribes to the indices broadcast.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;
using CommonFrontEnd.Common;
using static CommonFrontEnd.Common.Enumerations.Order;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.OptionChainWindow;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View;
using CommonFrontEnd.View.Option_Chain;
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using static CommonFrontEnd.Common.Enumerations;
using System.Timers;
using System.Windows.Threading;

namespace CommonFrontEnd.ViewModel.OptionChainWindow
{
    public partial class OptionChainVM : BaseViewModel
    {
        /// <summary>
        /// Being static, this one timer is shared by every instance. A System.Timers.Timer raises
        /// Elapsed on a thread-pool thread rather than the WPF dispatcher thread.
        /// </summary>
        public static System.Timers.Timer DataGridRefreshTimer;

        #region Singelton

        /// <summary>
        /// Filled on the first read of GetInstance and returned unchanged after that. The
        /// constructor is public, so calling new OptionChainVM() directly creates a separate
        /// instance that this field does not hold.
        /// </summary>
        private static OptionChainVM oOptionChainVM;

        /// <summary>
        /// The first read runs the whole constructor chain: it fills the segment, underlying,
        /// expiry and strike lists, starts both grid timers and subscribes to the broadcast.
        /// </summary>
        public static OptionChainVM GetInstance
        {
            get
            {
                if (oOptionChainVM == null)
                {
                    oOptionChainVM = new OptionChainVM();
                }
                return oOptionChainVM;
            }
        }

        private long _PutScripCodeForNOE;
        public long PutScripCodeForNOE
        {
            get { return _PutScripCodeForNOE; }
            set
            {
                _PutScripCodeForNOE = value;
                NotifyPropertyChanged("PutScripCodeForNOE");
            }
        }
        #endregion

        #region --- Bind properties ---

        private BindingList<string> _ScripSegmentLst;
        public BindingList<string> ScripSegmentLst
        {
            get { return _ScripSegmentLst; }
            set
            {
                _ScripSegmentLst = value;
                NotifyPropertyChanged("ScripSegmentLst");
            }
        }

        /// <summary>
        /// The setter notifies first and then rebuilds the underlying list. An empty string stores
        /// the value without repopulating anything. Null reaches PopulateUnderlyingAsset, matches
        /// none of its three segment branches, and leaves the list as it was.
        /// </summary>
        private string _ScripSelectedSegment;
        public string ScripSelectedSegment
        {
            get
            {
                return _ScripSelectedSegment;
            }
            set
            {
                _ScripSelectedSegment = value;
                NotifyPropertyChanged("ScripSelectedSegment");
                if (value != "")
                {
                    PopulateUnderlyingAsset(ScripSelectedSegment);
                }
            }
        }

        private List<string> _Exchange;
        public List<string> Exchange
        {
            get
            {
                return _Exchange;
            }
            set
            {
                _Exchange = value;
                NotifyPropertyChanged("Exchange");
            }
        }

        private ObservableCollection<string> _UnderLyingAssetLst;
        public ObservableCollection<string> UnderLyingAssetLst
        {
            get
            {
                return _UnderLyingAssetLst;
            }
            set
            {
                _UnderLyingAssetLst = value;
                NotifyPropertyChanged("UnderLyingAssetLst");
            }
        }
        /// <summary>
        /// Only a non-null value that differs from the current one is stored, announced and, if
        /// non-empty, used to refill the lists. Reassigning the same asset refills nothing. Null is
        /// stored with no notification. An empty string is stored and announced, but the expiry and
        /// strike lists keep their old contents.
        /// </summary>
        private string _UnderAssetSelected;
        public string UnderAssetSelected
        {
            get
            {
                return _UnderAssetSelected;
            }
            set
            {
                if (value != null && _UnderAssetSelected != value)
                {
                    _UnderAssetSelected = value;
                    NotifyPropertyChanged("UnderAssetSelected");
                    if (value != "")
                    {
                        // Expiries are filled before strikes, and both use the segment that is
                        // selected at that moment.
                        PopulateExpDate(ScripSelectedSegment);
                        PopulateStrikePrc(ScripSelectedSegment);
                    }
                }
                else if (value == null) _UnderAssetSelected = value;
            }
        }

        private ObservableCollection<string> _ExpDateLst;
        public ObservableCollection<string> ExpDateLst
        {
            get
            {
                return _ExpDateLst;
            }
            set
            {
                _ExpDateLst = value;
                NotifyPropertyChanged("ExpDateLst");
            }
        }

        private ObservableCollection<string> _ExpDateLstForStrickPrice_OptionChainGrid;
        public ObservableCollection<string> ExpDateLstForStrickPrice_OptionChainGrid
        {
            get
            {
                return _ExpDateLstForStrickPrice_OptionChainGrid;
            }
            set
            {
                _ExpDateLstForStrickPrice_OptionChainGrid = value;
                NotifyPropertyChanged("ExpDateLstForStrickPrice_OptionChainGrid");
            }
        }

        private ObservableCollection<long> _StrickPrice_OptionChainGrid;
        public ObservableCollection<long> StrickPrice_OptionChainGrid
        {
            get
            {
                return _StrickPrice_OptionChainGrid;
            }
            set
            {
                _StrickPrice_OptionChainGrid = value;
                NotifyPropertyChanged("StrickPrice_OptionChainGrid");
            }
        }

        private int _MyIndex;
        public int MyIndex
        {
            get
            {
                return _MyIndex;
            }
            set
            {
                _MyIndex = value;
                NotifyPropertyChanged("MyIndex");
            }
        }
        private string _MyIndex2;
        public string MyIndex2
        {
            get
            {
                return _MyIndex2;
            }
            set
            {
                _MyIndex2 = value;
                NotifyPropertyChanged("MyIndex2");
            }
        }

        /// <summary>
        /// DataGridCellInfo is a struct. Its default value has a null Column, so clearing the cell
        /// selection stores the value but fills nothing. DisplayIndex is the column's current
        /// on-screen position, so if the user reorders columns, the argument passed for the same
        /// column changes.
        /// </summary>
        private System.Windows.Controls.DataGridCellInfo _cellInfo;
        public System.Windows.Controls.DataGridCellInfo CellInfo
        {
            get
            {
                return _cellInfo;
            }
            set
            {
                _cellInfo = value;
                NotifyPropertyChanged("CellInfo");
                if (_cellInfo.Column != null)
                {
                    FillDataForOptionChainGrid(_cellInfo.Column.DisplayIndex);
                }
            }
        }
        #endregion

        #region --- Command Binding ---

        private RelayCommand _MarketPictureOpenBtn;
        public RelayCommand MarketPictureOpenBtn
        {
            get
            {
                // Each command is built on its first read and the same instance is returned after
                // that; the command parameter is discarded.
                return _MarketPictureOpenBtn ?? (_MarketPictureOpenBtn = new RelayCommand(e => MarketPictureOpenBtnUserControl()));
            }
        }

        private RelayCommand _OrderEntryBtn;
        public RelayCommand OrderEntryBtn
        {
            get
            {
                return _OrderEntryBtn ?? (_OrderEntryBtn = new RelayCommand(e => OrderEntryBtnUserControl()));
            }
        }

        private RelayCommand _OptionCalculatorBtn;

        public RelayCommand OptionCalculatorBtn
        {
            get
            {
                // The command parameter is not forwarded; MenuOptionCalcClick always receives
                // null.
                return _OptionCalculatorBtn ?? (_OptionCalculatorBtn = new RelayCommand(e => MenuOptionCalcClick(null)));
            }
        }
        #endregion

        #region ---  Bind properties ---

        private ObservableCollection<string> _StkPrcLst;
        public ObservableCollection<string> StkPrcLst
        {
            get
            {
                return _StkPrcLst;
            }
            set
            {
                _StkPrcLst = value;
                NotifyPropertyChanged("StkPrcLst");
            }
        }

        /// <summary>
        /// Null is ignored completely, with no store and no notification. An empty string is stored
        /// and announced but triggers no grid work. "ALL" and a concrete expiry take the two
        /// branches below.
        /// </summary>
        private string _ExpDateSelected;
        public string ExpDateSelected
        {
            get
            {
                return _ExpDateSelected;
            }
            set
            {
                if (value != null)
                {
                    _ExpDateSelected = value;
                    NotifyPropertyChanged("ExpDateSelected");
                    if (value != "")
                    {
                        if (value != "ALL")
                        {
                            if (StkPrcLst != null && StkPrcLst.Count > 0)
                            {
                                if (StkPriceSelected != "ALL")
                                {
                                    // Switching to a concrete expiry forces the strike picker onto
                                    // its first entry, "ALL", unless the strike is already "ALL".
                                    // That setter then leaves the concrete expiry as it is.
                                    StkPriceSelected = StkPrcLst[0];
                                }
                            }
                            // GlobleUnderlyingAsset holds the underlying that was in force the
                            // last time a concrete expiry was applied. If it is unchanged, only
                            // the option chain grid is rebuilt. After an underlying change, the
                            // future chain is rebuilt first, then the option chain.
                            if (GlobleUnderlyingAsset == UnderAssetSelected)
                            {
                                HideExpiry();
                                PopulateDataForOptionChain(ScripSelectedSegment);
                            }
                            else
                            {
                                HideExpiry();
                                PopulateDataForFutureChain(ScripSelectedSegment);
                                PopulateDataForOptionChain(ScripSelectedSegment);
                            }
                            // This is recorded after the grids are filled, so a later expiry
                            // change on the same underlying skips the future chain rebuild.
                            GlobleUnderlyingAsset = UnderAssetSelected;
                        }
                        else
                        {
                            // Choosing "ALL" as the expiry while the strike is also "ALL" moves
                            // the strike to the second entry. For example, with StkPrcLst = [ALL,
                            // 100, 200], the strike becomes "100". That re-enters the
                            // StkPriceSelected setter, which sees the expiry is "ALL" and leaves
                            // it alone, then hides the strike column and fills the grid by strike.
                            // With a single-entry list, both stay "ALL" and no grid is rebuilt.
                            if (StkPrcLst != null && StkPrcLst.Count > 0)
                            {
                                if (StkPriceSelected == "ALL")
                                {
                                    if (StkPrcLst.Count > 1)
                                        StkPriceSelected = StkPrcLst[1];
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The new value is stored before any cascade, but its notification is raised last, after
        /// any nested ExpDateSelected change has run and announced itself. A null strike is stored
        /// and announced with no other effect.
        /// </summary>
        private string _StkPriceSelected;
        public string StkPriceSelected
        {
            get
            {
                return _StkPriceSelected;
            }
            set
            {
                _StkPriceSelected = value;
                if (value != null)
                {
                    if (value != "ALL")
                    {
                        if (ExpDateSelected != "ALL")
                        {
                            // This assignment re-enters the ExpDateSelected setter with
                            // ExpDateLst[0], which is "ALL", so that setter writes no strike back
                            // (this strike is not "ALL"). An empty ExpDateLst throws here.
                            ExpDateSelected = ExpDateLst[0];
                        }
                        // Strike mode hides the "Strk Prc" column and shows "Expiry Date", because
                        // each row then differs by expiry rather than by strike.
                        HideStrikePrice();
                        PopulateDataForOptionChainBasedOnStrickPrice(ScripSelectedSegment);
                    }
                    else
                    {
                        // Picking "ALL" strikes while the expiry is also "ALL" moves the expiry to
                        // ExpDateLst[1], so this list must then hold at least two entries. That
                        // re-entered setter sees the strike is "ALL", leaves the strike as it is,
                        // and fills the grid for that single expiry.
                        if (ExpDateSelected == "ALL")
                            ExpDateSelected = ExpDateLst[1];
                    }
                }
                NotifyPropertyChanged("StkPriceSelected");
            }
        }

        private string _AssetValue;
        public string AssetValue
        {
            get
            {
                return _AssetValue;
            }
            set
            {
                _AssetValue = value;
                NotifyPropertyChanged("AssetValue");
            }
        }

        private long _UsedScripCode;
        public long UsedScripCode
        {
            get
            {
                return _UsedScripCode;
            }
            set
            {
                _UsedScripCode = value;
                NotifyPropertyChanged("UsedScripCode");
            }
        }

        private string _UsedIntrType;
        public string UsedIntrType
        {
            get
            {
                return _UsedIntrType;
            }
            set
            {
                _UsedIntrType = value;
                NotifyPropertyChanged("UsedIntrType");
            }
        }

        private long _UsedCurrencyContractTokenNum;
        public long UsedCurrencyContractTokenNum
        {
            get
            {
                return _UsedCurrencyContractTokenNum;
            }
            set
            {
                _UsedCurrencyContractTokenNum = value;
                NotifyPropertyChanged("UsedCurrencyContractTokenNum");
            }
        }

        private long _UsedCurrencyAssetTokenNum;
        public long UsedCurrencyAssetTokenNum
        {
            get
            {
                return _UsedCurrencyAssetTokenNum;
            }
            set
            {
                _UsedCurrencyAssetTokenNum = value;
                NotifyPropertyChanged("UsedCurrencyAssetTokenNum");
            }
        }

        private long _UsedCommodityContractTokenNum;
        public long UsedCommodityContractTokenNum
        {
            get
            {
                return _UsedCommodityContractTokenNum;
            }
            set
            {
                _UsedCommodityContractTokenNum = value;
                NotifyPropertyChanged("UsedCommodityContractTokenNum");
            }
        }

        private long _UsedCommodityAssetTokenNum;
        public long UsedCommodityAssetTokenNum
        {
            get
            {
                return _UsedCommodityAssetTokenNum;
            }
            set
            {
                _UsedCommodityAssetTokenNum = value;
                NotifyPropertyChanged("UsedCommodityAssetTokenNum");
            }
        }

        private List<string> _IntrTypeLst;
        public List<string> IntrTypeLst
        {
            get
            {
                return _IntrTypeLst;
            }
            set
            {
                _IntrTypeLst = value;
                NotifyPropertyChanged("IntrTypeLst");
            }
        }

        /// <summary>
        /// The setter raises no PropertyChanged, so a binding on this property does not refresh
        /// when it changes.
        /// </summary>
        private long _AssetTokenNumber;
        public long AssetTokenNumber
        {
            get
            {
                return _AssetTokenNumber;
            }
            set
            {
                _AssetTokenNumber = value;
            }
        }

        private ObservableCollection<FutureChainModel> _FutureChainItemSource;
        public ObservableCollection<FutureChainModel> FutureChainItemSource
        {
            get
            {
                return _FutureChainItemSource;
            }
            set
            {
                _FutureChainItemSource = value;
                NotifyPropertyChanged("FutureChainItemSource");
            }
        }
        /// <summary>
        /// Besides storing the row, the setter copies the grid's current SelectedIndex into dgIndex
        /// and index for later refocusing. It marks the future radio option as checked and the call
        /// and put options as unchecked, even when the new value is null.
        /// </summary>
        FutureChainModel _SelectedItemFutureChain;
        public FutureChainModel SelectedItemFutureChain
        {
            get
            {
                return _SelectedItemFutureChain;
            }
            set
            {
                _SelectedItemFutureChain = value;

                if (mWindow != null)
                {
                    dgIndex = mWindow.FutureChainDatagrid.SelectedIndex;
                    index = dgIndex;
                }
                NotifyPropertyChanged("SelectedItemFutureChain");
                isFutureChecked = true;
                isCallChecked = false;
                isPutChecked = false;
                if (value != null)
                {
                    // The scrip code goes out as a string together with the current order entry
                    // type. This happens only for a positive code and only when a handler is
                    // attached.
                    if (value.ScripCode > 0)
                        if (MemoryManager.InvokeWindowOnScripCodeSelection != null)
                            MemoryManager.InvokeWindowOnScripCodeSelection(Convert.ToString(value.ScripCode), UtilityOrderDetails.GETInstance.CurrentOrderEntry.ToString());
                }
            }
        }

        private ObservableCollection<OptionChainModel> _OptionChainItemSource;
        public ObservableCollection<OptionChainModel> OptionChainItemSource
        {
            get
            {
                return _OptionChainItemSource;
            }
            set
            {
                _OptionChainItemSource = value;
                NotifyPropertyChanged("OptionChainItemSource");
            }
        }

        private ObservableCollection<OptionChainModel> _TempOptionChainItemSource;
        public ObservableCollection<OptionChainModel> TempOptionChainItemSource
        {
            get
            {
                return _TempOptionChainItemSource;
            }
            set
            {
                _TempOptionChainItemSource = value;
                NotifyPropertyChanged("TempOptionChainItemSource");
            }
        }

        /// <summary>
        /// Unlike the future chain selection, this setter records the index in dgIndex1 and leaves
        /// the future, call and put flags unchanged.
        /// </summary>
        OptionChainModel _SelectedItemOptionChain;
        public OptionChainModel SelectedItemOptionChain
        {
            get
            {
                return _SelectedItemOptionChain;
            }
            set
            {
                _SelectedItemOptionChain = value; if (mWindow != null)
                {
                    dgIndex1 = mWindow.OptionChainDatagrid.SelectedIndex;
                }
                NotifyPropertyChanged("SelectedItemOptionChain");
                if (value != null)
                {
                    if (value.ScripCode > 0)
                        if (MemoryManager.InvokeWindowOnScripCodeSelection != null)
                            MemoryManager.InvokeWindowOnScripCodeSelection(Convert.ToString(value.ScripCode), UtilityOrderDetails.GETInstance.CurrentOrderEntry.ToString());

                }
            }
        }

        /// <summary>
        /// Looked up once in the constructor. If the window was not open yet, this stays null and
        /// row-index capture and key subscription are skipped. HideExpiry and HideStrikePrice
        /// instead search for the window on every call.
        /// </summary>
        public OptionChain mWindow = null;
        #endregion

        /// <summary>
        /// dgIndex and dgIndex1 remember the last selected row of the future and option grids; they
        /// start at 0, which is the first row.
        /// </summary>
        public int dgIndex = 0;
        public int dgIndex1 = 0;


        private ObservableCollection<long> _ScripCodeList;
        public ObservableCollection<long> ScripCodeList
        {
            get { return _ScripCodeList; }
            set
            {
                _ScripCodeList = value;
                NotifyPropertyChanged("ScripCodeList");
            }
        }

        #region ---  Bind Commands ---

        private RelayCommand _CloseWindowsOnEscape;
        public RelayCommand CloseWindowsOnEscape
        {
            get
            {
                // Unlike the other commands, this one passes its command parameter on to
                // EscapeUsingUserControl.
                return _CloseWindowsOnEscape ?? (_CloseWindowsOnEscape = new RelayCommand(e => EscapeUsingUserControl(e)));
            }
        }

        private RelayCommand _DataGridDoubleClick_FutureChain;
        public RelayCommand DataGridDoubleClick_FutureChain
        {
            get
            {
                return _DataGridDoubleClick_FutureChain ?? (_DataGridDoubleClick_FutureChain = new RelayCommand(e => DataGrid_DoubleClick_FutureChain()));
            }
        }
        private RelayCommand _DataGridDoubleClick_OptionChain;
        public RelayCommand DataGridDoubleClick_OptionChain
        {
            get
            {
                return _DataGridDoubleClick_OptionChain ?? (_DataGridDoubleClick_OptionChain = new RelayCommand(e => DataGrid_DoubleClick_OptionChain()));
            }
        }
        #endregion

        /// <summary>
        /// Starts as true, matching the future chain as the initial selection; row selection in the
        /// future grid sets it back to true.
        /// </summary>
        private bool _isFutureChecked = true;
        public bool isFutureChecked
        {
            get
            {
                return _isFutureChecked;
            }
            set
            {
                _isFutureChecked = value;
                NotifyPropertyChanged("isFutureChecked");
            }
        }
        private bool _isCallChecked;
        public bool isCallChecked
        {
            get
            {
                return _isCallChecked;
            }
            set
            {
                _isCallChecked = value;
                NotifyPropertyChanged("isCallChecked");
            }
        }
        private bool _isPutChecked;
        public bool isPutChecked
        {
            get
            {
                return _isPutChecked;
            }
            set
            {
                _isPutChecked = value;
                NotifyPropertyChanged("isPutChecked");
            }
        }

        /// <summary>
        /// Set together with dgIndex in SelectedItemFutureChain; TabfocusFutureChainDatagrid reads
        /// this copy.
        /// </summary>
        public int index = 0;

        private string _TextBlockTotalCallOI;
        public string TextBlockTotalCallOI
        {
            get
            {
                return _TextBlockTotalCallOI;
            }
            set
            {
                _TextBlockTotalCallOI = value;
                NotifyPropertyChanged("TextBlockTotalCallOI");
            }
        }
                private string _TextBlockTotalPUTOI;
        public string TextBlockTotalPUTOI
        {
            get
            {
                return _TextBlockTotalPUTOI;
            }
            set
            {
                _TextBlockTotalPUTOI = value;
                NotifyPropertyChanged("TextBlockTotalPUTOI");
            }
        }

        #region ---  Commands  ---

        /// <summary>
        /// Order matters here: every collection is created before PopulateSegment. Setting the
        /// segment runs into PopulateUnderlyingAsset, which calls Clear on UnderLyingAssetLst, and
        /// then into the expiry and strike population, so all of these lists must already exist.
        /// </summary>
        public OptionChainVM()
        {
            mWindow = Application.Current.Windows.OfType<OptionChain>().FirstOrDefault();
            UnderLyingAssetLst = new ObservableCollection<string>();
            ExpDateLst = new ObservableCollection<string>();
            StkPrcLst = new ObservableCollection<string>();
            FutureChainItemSource = new ObservableCollection<FutureChainModel>();
            OptionChainItemSource = new ObservableCollection<OptionChainModel>();
            TempOptionChainItemSource = new ObservableCollection<OptionChainModel>();

            ExpDateLstForStrickPrice_OptionChainGrid = new ObservableCollection<string>();
            StrickPrice_OptionChainGrid = new ObservableCollection<long>();
            PopulateSegment();
           // Called after the initial lists are filled, so the option grid starts with the expiry
           // column hidden and the strike column shown.
           HideExpiry(); //Hide the Expiry column based on value            
            DataGrigRefreshTimerFuture();

            DataGrigRefreshTimerOption();
            // The handler is attached to a static event. The event keeps a reference to this
            // instance for as long as the subscription lasts, and nothing in this class removes
            // it.
            MainWindowVM.indicesBroadCast += objIndicesBroadCastProcessor_OnBroadCastRecievedNewBow;

            #region --- For Multilevel key handling ---
            // Each grid is wired to two neighbouring controls for multilevel key handling. This
            // only happens when the window was already open when the view model was built.
            if (mWindow != null)
            {
                CommonFunctions.SubscribeDatagridKeyEvents(mWindow.FutureChainDatagrid, mWindow.LabelControlStrikePrice, mWindow.OptionChainDatagrid, null, null, null);
                CommonFunctions.SubscribeDatagridKeyEvents(mWindow.OptionChainDatagrid, mWindow.FutureChainDatagrid, mWindow.RadioButtonFuture, null, null, null);
            }
            else if (mWindow != null)
            {
                // This branch is skipped when mWindow is null, so no dereference here throws.
                CommonFunctions.SubscribeDatagridKeyEvents(mWindow.FutureChainDatagrid, mWindow.LabelControlStrikePrice, mWindow.OptionChainDatagrid, null, null, null);
                CommonFunctions.SubscribeDatagridKeyEvents(mWindow.OptionChainDatagrid, mWindow.FutureChainDatagrid, mWindow.RadioButtonFuture, null, null, null);
            }
            #endregion
        }
        #endregion

        /// <summary>
        /// Switches the option grid into expiry mode by hiding "Expiry Date" and showing "Strk
        /// Prc", for rows that all share one expiry. Columns are matched by their exact header
        /// text, so renaming a header in the view stops the swap. With no open OptionChain window,
        /// the method does nothing.
        /// </summary>
        public void HideExpiry()
        {
            var chainWindow = Application.Current.Windows.OfType<OptionChain>().FirstOrDefault();
            if (chainWindow == null) return;
            var DG = chainWindow.OptionChainDatagrid;
            var columns = DG.Columns;
            foreach (var column in columns)
            {

                if (column.Header.ToString() == "Expiry Date")
                {
                    column.Visibility = System.Windows.Visibility.Hidden;
                }
                if (column.Header.ToString() == "Strk Prc")
                {
                    column.Visibility = System.Windows.Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// The inverse of HideExpiry: it hides "Strk Prc" and shows "Expiry Date" for strike mode,
        /// with the same header-text matching and the same no-window exit.
        /// </summary>
        public void HideStrikePrice()
        {
            var chainWindow = Application.Current.Windows.OfType<OptionChain>().FirstOrDefault();
            if (chainWindow == null) return;
            var DG = chainWindow.OptionChainDatagrid;
            var columns = DG.Columns;
            foreach (var column in columns)
            {

                if (column.Header.ToString() == "Strk Prc")
                {
                    column.Visibility = System.Windows.Visibility.Hidden;
                }
                if (column.Header.ToString() == "Expiry Date")
                {
                    column.Visibility = System.Windows.Visibility.Visible;
                }
            }
        }
        /// <summary>
        /// Puts focus back on the option grid row remembered in dgIndex1, which is last set when an
        /// option row was selected.
        /// </summary>
        public void TabfocusOptionChainDatagrid()
        {
            ItemSetFocus(mWindow.OptionChainDatagrid, dgIndex1);

        }

        /// <summary>
        /// Puts focus back on the future grid row stored in index, which SelectedItemFutureChain
        /// keeps equal to dgIndex.
        /// </summary>
        public void TabfocusFutureChainDatagrid()
        {

            ItemSetFocus(mWindow.FutureChainDatagrid, index);

        }
        /// <summary>
        /// Scrolling first asks the grid to create the row container before ContainerFromIndex is
        /// queried. If the row is still not realised, the container is null and only the selection
        /// changes, without moving focus. Selection is forced to single full-row mode before the
        /// index is set. For example, with 5 items and SelIndex 2, row 2 is scrolled to and
        /// selected, and keyboard focus moves one step forward from that row.
        /// </summary>
        public void ItemSetFocus(DataGrid Dg, int SelIndex)
        {



            // An out-of-range index is ignored, not clamped. A negative SelIndex, such as -1 from
            // an empty selection, is ignored as well.
            if (Dg.Items.Count >= 1)
            {
                if (SelIndex >= 0 && SelIndex < Dg.Items.Count)
                {
                    Dg.ScrollIntoView(Dg.Items.GetItemAt(SelIndex));
                    Dg.SelectionMode = DataGridSelectionMode.Single;
                    Dg.SelectionUnit = DataGridSelectionUnit.FullRow;
                    Dg.SelectedIndex = SelIndex;
                    DataGridRow row1 = (DataGridRow)Dg.ItemContainerGenerator.ContainerFromIndex(SelIndex);
                    if (row1 != null)
                        row1.MoveFocus(new System.Windows.Input.TraversalRequest(System.Windows.Input.FocusNavigationDirection.Next));
                }
            }
        }

        /// <summary>
        /// The three segments are added in a fixed order: Derivative, Currency, Commodity.
        /// Selecting Derivative through the property, rather than the field, starts the full chain
        /// of underlying, expiry and strike population. Exceptions raised inside
        /// PopulateUnderlyingAsset are logged there, not here.
        /// </summary>
        private void PopulateSegment()
        {
            try
            {
                ScripSegmentLst = new BindingList<string>();
                ScripSegmentLst.Add(CommonFrontEnd.Common.Enumerations.Order.ScripSegment.Derivative.ToString());
                ScripSegmentLst.Add(CommonFrontEnd.Common.Enumerations.Order.ScripSegment.Currency.ToString());
                ScripSegmentLst.Add(CommonFrontEnd.Common.Enumerations.Order.ScripSegment.Commodity.ToString());
                ScripSelectedSegment = CommonFrontEnd.Common.Enumerations.Order.ScripSegment.Derivative.ToString();
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
        }

        /// <summary>
        /// The segment is compared with the enum names, so at most one branch runs. Each branch
        /// clears the list, fills it with the distinct asset names from that segment's master
        /// dictionary, and then assigns the selection, which refills the expiry and strike lists.
        /// Any exception, including a failed Cast on a dictionary value, is logged with -1 and
        /// leaves the list as far as it got.
        /// </summary>
        private void PopulateUnderlyingAsset(string Segment)
        {
            try
            {
                if (Segment == CommonFrontEnd.Common.Enumerations.Order.ScripSegment.Derivative.ToString())
                {
                    UnderLyingAssetLst.Clear();
                    // Derivative assets are ordered by name before Distinct removes repeats. The
                    // first entry becomes the selection.
                    foreach (var item in (from a in MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO.Values.Cast<DerivativeMasterBase>().OrderBy(y => y.UnderlyingAsset) select a.UnderlyingAsset).Distinct())
                    {
                        UnderLyingAssetLst.Add(item);
                    }

                    if (UnderLyingAssetLst != null && UnderLyingAssetLst.Count() > 0)
                        UnderAssetSelected = UnderLyingAssetLst[0];
                    else
                    {
                        UnderAssetSelected = "";
                    }
                }


                if (Segment == CommonFrontEnd.Common.Enumerations.Order.ScripSegment.Currency.ToString())
                {
                    UnderLyingAssetLst.Clear();
                    foreach (var item in (from a in MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO.Values.Cast<CurrencyMasterBase>().OrderBy(y => y.UnderlyingAsset) select a.UnderlyingAsset).Distinct())
                    {
                        UnderLyingAssetLst.Add(item);
                    }

                    if (UnderLyingAssetLst != null && UnderLyingAssetLst.Count() > 0)
                    {
                        // The currency segment prefers USDINR when it is present and otherwise
                        // takes the first asset. For example, with [EURINR, USDINR], USDINR is
                        // selected, not EURINR.
                        if (UnderLyingAssetLst.Contains("USDINR"))
                            UnderAssetSelected = "USDINR";
                        else
                            UnderAssetSelected = UnderLyingAssetLst[0];
                    }
                    else
                    {
                        UnderAssetSelected = "";
                    }
                }

                if (Segment == CommonFrontEnd.Common.Enumerations.Order.ScripSegment.Commodity.ToString())
                {
                    UnderLyingAssetLst.Clear();
                    // Commodity assets come from the Asset field and have no OrderBy, so their
                    // order follows the dictionary's enumeration order rather than the name.
                    foreach (var item in (from a in MasterSharedMemory.objMasterCommodityDictBaseZALVITRO.Values.Cast<ZALVITROCommodityMasterBaseCO>() select a.Asset).Distinct())
                    {
                        UnderLyingAssetLst.Add(item);
                    }

                    // If the chosen asset equals the one already selected, the UnderAssetSelected
                    // setter ignores it and the expiry and strike lists are not rebuilt. An empty
                    // list yields "", which also leaves those lists as they were.
                    if (UnderLyingAssetLst != null && UnderLyingAssetLst.Count() > 0)
                        UnderAssetSelected = UnderLyingAssetLst[0];
                    else
                    {
                        UnderAssetSelected = "";
                    }
                }


            }
            catch (Exception ex)
            {

                ExceptionUtility.LogError(ex, -1);
            }
        }
    }
}
