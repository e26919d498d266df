/*
 * Shows auction trades in a grid, exports them to a CSV file and saves or reapplies the grid's
 * column layout through named column profiles. At construction the view model copies the trades
 * already held in MainWindowVM.AuctionTradeMemory and subscribes to AuctionTradeRequestProcessor
 * so later trades are appended as they arrive. Column layout is read from two SQLite stores:
 * connection 0 holds the exchange master column list and connection 1 holds user-defined profiles.
 * Saving a profile reads the live grid's visible columns, matches them to stored field names and
 * rewrites rows in USER_DEFINED_PROFILE. The static window reference and static data-access layers
 * are shared across instances.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using Microsoft.Win32;
using System.Collections.ObjectModel;
using CommonFrontEnd.Common;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.Profiling;
using CommonFrontEnd.SharedMemories;

using System.Windows.Controls;
using static CommonFrontEnd.Common.Enumerations;
using CommonFrontEnd.ViewModel.Profiling;
using CommonFrontEnd.View.Profiling;
using System.Linq;
using CommonFrontEnd.View.Auction;
using System.Data;
using System.Data.SQLite;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.Auction;
using CommonFrontEnd.ViewModel.Auction;
using CommonFrontEnd.Processor.Auction;
using CommonFrontEnd.View.Settings;

namespace CommonFrontEnd.ViewModel.Auction
{
    /// <summary>
    /// View model for the AuctionTrade window; a single instance is normally reached through
    /// getinstance, although the constructor is public.
    /// </summary>
    class AuctionTradeVM : BaseViewModel
    {

        #region Private Variables
        /// <summary>
        /// Display copies of trades, bound to the grid; entries are added here and never taken from
        /// the shared trade memory directly.
        /// </summary>
        private ObservableCollection<Auction_Trade_Model> _AutionTradeCollection = new ObservableCollection<Auction_Trade_Model>();
        /// <summary>
        /// Row index of the last selection in the grid, captured by the SelectedItem setter so the
        /// selection can be restored after the window is hidden and shown again.
        /// </summary>
        public int dgIndex = 0;
        /// <summary>
        /// Static so the setting is shared by every instance; the constructor seeds it from the
        /// login details and EscapeUsingUserControl writes it back.
        /// </summary>
        private static bool _UpdateAuctionTradeinAd2TRchkbox;
        private string _UpdateAuctionTradeCheckbocVisiblity;
        private int _TradeCount;

        private string _TraderReply;
        /// <summary>
        /// Backing field for the lazily created instance returned by getinstance.
        /// </summary>
        private static AuctionTradeVM _getinstance;
        private RelayCommand _myLocationChanged, _SaveAuctionTrades, _AuctionTradeWindowClosing, _Escape_OnWindowClose;
        private Auction_Trade_Model _SelectedItem;
        private RelayCommand _AddMenuColProfile, _Open_Col_Profile, _OnClickOfSaveColProfile,_OnClickOfProfile;
        /// <summary>
        /// Static hook that reapplies the column profile; every constructed instance adds its own
        /// SetColumnProfiling handler to it.
        /// </summary>
        public static Action LoadColumnProfiling;
        /// <summary>
        /// Connection 1 (user-defined profiles) goes through this layer; it is created on first use
        /// by GetProfileForWindow or InsertIntoDb.
        /// </summary>
        public static DataAccessLayer oDataAccessLayer1;
        /// <summary>
        /// Connection 0 (master column list) goes through this layer; it is created on first use by
        /// ExecuteUserDefaultProfile.
        /// </summary>
        public static DataAccessLayer oDataAccessLayer;
        public static string SelectedProfilename;
        /// <summary>
        /// Static so the window found by the first constructed instance is kept and reused by later
        /// ones.
        /// </summary>
        private static View.Auction.AuctionTrade mWindow;

        private RelayCommand _GridLines_visible;
        /// <summary>
        /// Set by ExecuteUserDefaultProfile to the reader it returns, so within GetProfileForWindow
        /// it refers to the same reader as obSQLiteDataReader.
        /// </summary>
        public SQLiteDataReader oSQLiteDataReader = null;
        public SQLiteDataReader obSQLiteDataReader = null;
        /// <summary>
        /// Name of the profile last applied by GetProfileForWindow: "DEFAULT", "USERDEFAULT" or a
        /// user profile name; OnClickOfSaveColumnProfileSelection branches on it.
        /// </summary>
        public string ProfileNm = string.Empty;
        private string _GridLinesVisibility = "Disable GridLines";
        private ObservableCollection<string> _AddSubMenuProfile;
        /// <summary>
        /// Screen name used as the key in every profile lookup and in the ScreenName column of
        /// stored profile rows.
        /// </summary>
        private const string _columnProfiling = "Auction Trade";
        #endregion Private Variables

        #region Public Properties
        public ObservableCollection<Auction_Trade_Model> AutionTradeCollection
        {
            get
            {
                return _AutionTradeCollection;
            }
            set
            {
                _AutionTradeCollection = value;
                NotifyPropertyChanged("AutionTradeCollection");
            }
        }
        public static bool UpdateAuctionTradeinAd2TRchkbox
        {
            get
            {
                return _UpdateAuctionTradeinAd2TRchkbox;
            }
            set
            {
                // The field is set before the visibility check, so the new value is kept whether
                // or not the warning is shown.
                _UpdateAuctionTradeinAd2TRchkbox = value;
                var aa = Application.Current.Windows.OfType<View.Auction.AuctionTrade>().FirstOrDefault();
                // The warning is shown only while an AuctionTrade window is open and visible,
                // which covers the user ticking the box but not the constructor seeding the value
                // before the window is shown.
                if (aa.IsVisible)
                {
                    MessageBox.Show("Auction trades will be written to AD2TR file only after re-login.", "Warning!", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                // The property is static, so the static change notification is raised instead of
                // the instance one.
                BaseViewModel.NotifyStaticPropertyChanged("UpdateAuctionTradeinAd2TRchkbox");
            }
        }
        public string UpdateAuctionTradeCheckbocVisiblity
        {
            get
            {
                return _UpdateAuctionTradeCheckbocVisiblity;
            }
            set
            {
                _UpdateAuctionTradeCheckbocVisiblity = value;
                NotifyPropertyChanged("UpdateAuctionTradeCheckbocVisiblity");
            }
        }    
       
        public int TradeCount
        {
            get { return _TradeCount; }
            set
            {
                _TradeCount = value;
                NotifyPropertyChanged("TradeCount");
            }
        }
        public string TraderReply
        {
            get { return _TraderReply; }
            set
            {
                _TraderReply = value;
                NotifyPropertyChanged("TraderReply");
            }
        }

        /// <summary>
        /// Creates the instance on the first read and returns that same instance afterwards; no
        /// locking is done, so it is meant to be read from the UI thread.
        /// </summary>
        public static AuctionTradeVM getinstance
        {
            get
            {
                if (_getinstance == null)
                {
                    _getinstance = new AuctionTradeVM();
                }
                return _getinstance;
            }
        }

        public RelayCommand myLocationChanged
        {
            get
            {
                return _myLocationChanged ?? (_myLocationChanged = new RelayCommand(e => CommonFunctions.SetWindowsLocation(e)));
            }
        }
        public RelayCommand SaveAuctionTrades
        {
            get
            {
                return _SaveAuctionTrades ?? (_SaveAuctionTrades = new RelayCommand(e => SaveAuctionTrades_ClickButton()));
            }
        }
        public RelayCommand AuctionTradeWindowClosing
        {
            get
            {
                // Closing and pressing Escape both go through EscapeUsingUserControl, which hides
                // the window instead of closing it.
                return _AuctionTradeWindowClosing ?? (_AuctionTradeWindowClosing = new RelayCommand(e =>
                 EscapeUsingUserControl(e)
                ));
            }
        }
        public RelayCommand Escape_OnWindowClose
        {
            get
            {
                return _Escape_OnWindowClose ?? (_Escape_OnWindowClose = new RelayCommand(e => EscapeUsingUserControl(e)));
            }
        }
        public Auction_Trade_Model SelectedItem
        {
            get { return _SelectedItem; }
            set
            {
                _SelectedItem = value;
                // The grid index is recorded only for a non-null selection, so clearing the
                // selection keeps the last index.
                if (SelectedItem != null && mWindow != null)
                    dgIndex = mWindow.dataGridView1.SelectedIndex;
                NotifyPropertyChanged("SelectedItem");
            }
        }

        public RelayCommand AddMenuColProfile
        {
            get
            {
                return _AddMenuColProfile ?? (_AddMenuColProfile = new RelayCommand(e => Load_Column_Profile()));
            }
        }

        public RelayCommand Open_Col_Profile
        {
            get
            {
                return _Open_Col_Profile ?? (_Open_Col_Profile = new RelayCommand(e => Open_Column_Profile()));
            }
        }
        public RelayCommand OnClickOfSaveColProfile
        {
            get
            {
                return _OnClickOfSaveColProfile ?? (_OnClickOfSaveColProfile = new RelayCommand(e => OnClickOfSaveColumnProfileSelection()));
            }
        }
        public RelayCommand OnClickOfProfile
        {
            get
            {
                return _OnClickOfProfile ?? (_OnClickOfProfile = new RelayCommand(e => OnSubmenuSelection(e)));
            }
        }
        #endregion Public Properties

        #region Constructor
        /// <summary>
        /// Expects an AuctionTrade window to exist already, because it reads that window's grid for
        /// key events and column profiling.
        /// </summary>
        public AuctionTradeVM()
        {
            // Only the admin role sees the AD2TR checkbox; its value starts false and becomes true
            // only when the stored flag is exactly "True".
            if (UtilityLoginDetails.GETInstance.Role.ToLower() == "admin")
            {
                UpdateAuctionTradeCheckbocVisiblity = "Visible";
                string tw = UtilityLoginDetails.GETInstance.UpdateAuctionTradeinAd2TRflag;
                UpdateAuctionTradeinAd2TRchkbox = false;
                if (tw == "True")
                {
                    UpdateAuctionTradeinAd2TRchkbox = true;
                }
            }
            else
            {
                UpdateAuctionTradeCheckbocVisiblity = "hidden";
            }


            // Subscribed before the existing trades are copied, so trades reported from here on
            // are appended to the collection.
            global::CommonFrontEnd.Processor.Auction.AuctionTradeRequestProcessor.AuctionTradeResponseReceived += TakeActionOnTradeResponse;
            // Trades received before this view model existed are copied from the shared memory so
            // the grid starts complete.
            if (MainWindowVM.AuctionTradeMemory.Count > 0)
            {
                foreach (Auction_Trade_Model trade in MainWindowVM.AuctionTradeMemory.Values)
                {
                    Auction_Trade_Model TradeCopy = new Auction_Trade_Model();
                    TradeCopy.TId = trade.TId;
                    TradeCopy.Scode = trade.Scode;
                    TradeCopy.ExeQty = trade.ExeQty;
                    if (string.IsNullOrEmpty(trade.Rate))
                    {
                        TradeCopy.RateInInteger = 0;
                    }
                    else
                    {
                        // Convert.ToInt64 throws on a non-numeric rate string; only null or empty
                        // is mapped to 0 here.
                        TradeCopy.RateInInteger = Convert.ToInt64(trade.Rate);
                    }
                    if (string.IsNullOrEmpty(trade.ExeQty))
                    {
                        TradeCopy.ExeQtyInInteger = 0;
                    }
                    else
                    {
                        TradeCopy.ExeQtyInInteger = Convert.ToInt64(trade.ExeQty);
                    }
                    // The raw rate is an integer string and is shown with 2 decimals. This call
                    // reuses RateInInteger from above, so an empty Rate is shown as 0.
                    TradeCopy.Rate = CommonFunctions.GetValueInDecimal(TradeCopy.RateInInteger, 2);
                    TradeCopy.Client = trade.Client;
                    TradeCopy.OfferId = trade.OfferId;
                    TradeCopy.AucNo = trade.AuctionNo_s;
                    TradeCopy.NoticeNo = trade.NoticeNo;
                    TradeCopy.ScripId = trade.ScripId;
                    // Keeps only the time of day, for example a stored "10:15:30" timestamp with
                    // any date shows as "10:15:30".
                    TradeCopy.Time = Convert.ToDateTime(trade.Time).ToString("HH:mm:ss");
                    AutionTradeCollection.Add(TradeCopy);
                }
                // The count is refreshed here only when trades were copied; with no stored trades
                // TradeCount keeps its default of 0.
                TradeCount = AutionTradeCollection.Count;
            }

            // Applies the user's default profile, or the exchange default, to the grid as soon as
            // the window opens.
            SetColumnProfiling();
            LoadColumnProfiling += SetColumnProfiling;
            // On the first construction the window is looked up and cached; later constructions
            // reuse the cached window and only resubscribe the grid key events.
            if (mWindow == null)  //For retaining selectedIndex after window open/Close
            {
                mWindow = Application.Current.Windows.OfType<View.Auction.AuctionTrade>().FirstOrDefault();
                CommonFunctions.SubscribeDatagridKeyEvents(mWindow.dataGridView1, mWindow.Savebtn, mWindow.Savebtn);
            }
            else
            {
                CommonFunctions.SubscribeDatagridKeyEvents(mWindow.dataGridView1, mWindow.Savebtn, mWindow.Savebtn);
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Handles trade notifications from AuctionTradeRequestProcessor, converting each trade
        /// into a display copy the same way the constructor does.
        /// </summary>
        private void TakeActionOnTradeResponse(object Order, string status)
        {
            // Only the AuctionTrade status adds a row; for other statuses the method only
            // refreshes TradeCount.
            if (status == Enumerations.OrderExecutionStatus.AuctionTrade.ToString())
            {
                // The cast yields null when Order is not an Auction_Trade_Model, so the copy below
                // relies on the sender passing that type for this status.
                Auction_Trade_Model trade = Order as Auction_Trade_Model;
                Auction_Trade_Model TradeCopy = new Auction_Trade_Model();
                TradeCopy.TId = trade.TId;
                TradeCopy.Scode = trade.Scode;
                TradeCopy.ExeQty = trade.ExeQty;
                if (string.IsNullOrEmpty(trade.Rate))
                {
                    TradeCopy.RateInInteger = 0;
                }
                else
                {
                    TradeCopy.RateInInteger = Convert.ToInt64(trade.Rate);
                }
                if (string.IsNullOrEmpty(trade.ExeQty))
                {
                    TradeCopy.ExeQtyInInteger = 0;
                }
                else
                {
                    TradeCopy.ExeQtyInInteger = Convert.ToInt64(trade.ExeQty);
                }
                TradeCopy.Rate = CommonFunctions.GetValueInDecimal(TradeCopy.RateInInteger, 2);
                TradeCopy.Client = trade.Client;
                TradeCopy.OfferId = trade.OfferId;
                TradeCopy.NoticeNo = trade.NoticeNo;
                TradeCopy.AucNo = trade.AuctionNo_s;
                TradeCopy.ScripId = trade.ScripId;
                TradeCopy.Time = Convert.ToDateTime(trade.Time).ToString("HH:mm:ss");
                AutionTradeCollection.Add(TradeCopy);
            }
            // Runs for every status, keeping TradeCount equal to the number of rows in the grid.
            TradeCount = AutionTradeCollection.Count;
        }
        /// <summary>
        /// Exports every grid row to a fixed CSV path without asking for a file location; the
        /// dialog object only holds the path being built.
        /// </summary>
        private void SaveAuctionTrades_ClickButton()
        {
            try
            {               
                try
                {
                    DirectoryInfo Tradeobj = null;
                    SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                    StreamWriter chan = null;

                    // An empty grid stops here with a warning, so no empty file is created.
                    if (AutionTradeCollection.Count == 0)
                    {
                        MessageBox.Show("No Auction Trades to save.", "Warning!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }

                    // The trailing slash makes GetDirectoryName return the Export/Auction folder
                    // itself, which is then created if missing.
                    Tradeobj = new DirectoryInfo(Path.GetFullPath(Path.Combine(Environment.CurrentDirectory, @"Export/Auction") + @"/"));
                    saveFileDialog1.FileName = Tradeobj.ToString();
                    var Directory_path = Path.GetDirectoryName(Tradeobj.ToString());
                    if (!System.IO.Directory.Exists(Directory_path))
                    {
                        System.IO.Directory.CreateDirectory(Directory_path);
                    }
                    // Builds the file stem from member id, trader id padded to three digits and
                    // the date as ddMMyy; for member "1234" and trader 7 the name is "AUC1234007"
                    // plus the six date digits and ".CSV".
                    string sheetname23 = string.Format("{0}{1}{2}", UtilityLoginDetails.GETInstance.MemberId, UtilityLoginDetails.GETInstance.TraderId.ToString().PadLeft(3, '0'), CommonFunctions.GetDate().ToString("ddMMyy"));
                    string sheetname = "AUC" + sheetname23;
                    saveFileDialog1.FileName = saveFileDialog1.FileName + sheetname + ".CSV";
                    if (chan == null)
                        if (File.Exists(saveFileDialog1.FileName)) File.Delete(saveFileDialog1.FileName);
                    bool? result = true;
                    if (result == true)
                    {
                        try
                        {
                            // An IOException here, such as the file being locked by another
                            // program, is caught by the inner handler below and reported as a
                            // locked file.
                            chan = File.CreateText(saveFileDialog1.FileName);
                            chan.WriteLine("TraderId,ScripCode, OfferId, Rate, ExecQty,Time,Client Id,NoticeNo,Filler,AuctionNo,ScripID");
                            foreach (Auction_Trade_Model chan1 in AutionTradeCollection)
                            {
                                string time = Convert.ToDateTime(chan1.Time).ToString("HH:mm:ss");
                                // Rate is shown with two decimals, so it is multiplied by 100 to
                                // write the raw integer form again, for example "123.45" becomes
                                // 12345; the Filler column is always the letter C.
                                chan.WriteLine(chan1.TId + "," + chan1.Scode + "," +
                                            chan1.OfferId + "," + (Convert.ToDouble(chan1.Rate) * 100) + "," +
                                            chan1.ExeQty + "," +
                                            time + "," + chan1.Client + "," + chan1.NoticeNo + ",C" + ","+chan1.AucNo + "," +chan1.ScripId);
                            }
                            MessageBox.Show("Auction Trades Saved in file :" + saveFileDialog1.FileName.ToString(), "Message", MessageBoxButton.OK);
                        }
                        catch (System.IO.IOException ioex)
                        {
                            ExceptionUtility.LogError(ioex, -1);
                            MessageBox.Show("This file is already been open in another application. Please close the file and try again.", "Information", MessageBoxButton.OK, MessageBoxImage.Warning);
                        }
                        catch (Exception ex)
                        {
                            ExceptionUtility.LogError(ex, -1);
                            MessageBox.Show("Error in Exporting data in CSV Format", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                        finally
                        {
                            // The writer is flushed and closed even after an error, so partly
                            // written rows still reach the file and the handle is released.
                            if (chan != null)
                            {
                                chan.Flush();
                                chan.Close();
                            }
                        }
                    }
                }
                catch (System.IO.IOException ioex)
                {
                    ExceptionUtility.LogError(ioex, -1);
                    MessageBox.Show("This file is already been open in another application. Please close the file and try again.", "Information", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                catch (Exception ex)
                {
                    ExceptionUtility.LogError(ex, -1);
                    MessageBox.Show("Error in Exporting data in CSV Format", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            finally
            { }
        }
        /// <summary>
        /// Hides the window rather than closing it, so the view model, its collection and the
        /// cached window survive for the next opening.
        /// </summary>
        private void EscapeUsingUserControl(object e)
        {
            // The window is dereferenced below, so this expects an AuctionTrade window to be open
            // when the command runs.
            var Window = Application.Current.Windows.OfType<AuctionTrade>().FirstOrDefault();
            CommonFunctions.SetWindowsLocation(Window);
            if (Window.Owner != null)
            {
                // The owner is re-enabled and focused before the window is hidden, returning input
                // to the window that opened it.
                Window.Owner.IsEnabled = true;
                Window.Owner.Focus();
                Window.Owner.Activate();
            }
            // Removes the window from the open-windows registry so it is no longer treated as
            // shown.
            CommonFunctions.RemoveFromWindowsDict(Window?.Name);
            Window.Hide();
            MainWindowVM.FocusOnMainWindow();
            // For admins the checkbox value is saved back as "True" or "False" into the login
            // details, the same text the constructor reads to seed it.
            if (UtilityLoginDetails.GETInstance.Role.ToUpper() == Enumerations.Role.Admin.ToString().ToUpper())
            {
                UtilityLoginDetails.GETInstance.UpdateAuctionTradeinAd2TRflag = UpdateAuctionTradeinAd2TRchkbox.ToString();
            }
        }
        public RelayCommand GridLines_visible
        {
            get
            {
                return _GridLines_visible ?? (_GridLines_visible = new RelayCommand(e => GrdlineVisible_Click()));
            }
        }


        public string GridLinesVisibility
        {
            get
            {
                return _GridLinesVisibility;
            }
            set
            {
                _GridLinesVisibility = value;
                NotifyPropertyChanged("GridLinesVisibility");
            }
        }

        /// <summary>
        /// Toggles grid lines and keeps the bound label and the menu header in step with the new
        /// state.
        /// </summary>
        private void GrdlineVisible_Click()
        {
            View.Auction.AuctionTrade Window = Application.Current.Windows.OfType<AuctionTrade>().FirstOrDefault();
            if (Window != null)
            {
                string gridlinevisible = GridLinesVisibility;
                // EnableDisableGridLine receives the current label by reference and replaces it
                // with the label for the next click.
                CommonFunctions.EnableDisableGridLine(Window.dataGridView1, ref gridlinevisible);
                GridLinesVisibility = gridlinevisible;

                //Also update Gridlines Menu Header with similar value
                var menu = Window.FindName("MENUGRID");
                ((global::System.Windows.Controls.MenuItem)menu).Header = gridlinevisible;
            }
        }
        #endregion

        #region Column profiling

        public ObservableCollection<string> AddSubMenuProfile
        {
            get
            {
                return _AddSubMenuProfile;
            }
            set
            {
                _AddSubMenuProfile = value;
                NotifyPropertyChanged("AddSubMenuProfile");
            }
        }
        /// <summary>
        /// Chooses the profile to apply: the user's default profile name for this screen when one
        /// is stored, otherwise "DEFAULT".
        /// </summary>
        private void SetColumnProfiling()
        {
           // The returned name is compared against empty and checked for null, and both cases fall
           // back to the exchange default profile.
           string DefProfileName = ColumnProfilingVM.CheckUserDefaultProfilePresentOrNNot(_columnProfiling);
            if (DefProfileName.Equals(string.Empty) || string.IsNullOrEmpty(DefProfileName))
                GetProfileForWindow("DEFAULT");
            else
                GetProfileForWindow(DefProfileName);
        }
        /// <summary>
        /// Rebuilds the profile submenu from the stored profile names for this screen each time the
        /// menu is opened.
        /// </summary>
        private void Load_Column_Profile()
        {
            if (AddSubMenuProfile == null)
                AddSubMenuProfile = new ObservableCollection<string>();
            // Cleared before reloading so names from an earlier opening are not listed twice.
            AddSubMenuProfile.Clear();
            var q = CommonFunctions.LoadColumnProfileForWindows(_columnProfiling);          
            foreach (var item in q)
            {
                AddSubMenuProfile.Add(item);
            }
        }


        /// <summary>
        /// Handles a click on a profile in the submenu; the clicked menu item's header text is
        /// taken as the profile name and applied to the grid.
        /// </summary>
        public void OnSubmenuSelection(object sender)
        {           
            RoutedEventArgs args = sender as RoutedEventArgs;
            // Expects a routed event whose original source is a headered menu item; any other
            // argument makes this line throw.
            SelectedProfilename = ((HeaderedItemsControl)args.OriginalSource).Header.ToString();

            // Loads the chosen profile's columns into ColumnProfilingVM.FetchedColumnsFromMemory
            // for this screen.
            ColumnProfilingVM.FetchColumnsFromMemory(SelectedProfilename, _columnProfiling);
            ObservableCollection<ColumnProfilingModel> List = new ObservableCollection<ColumnProfilingModel>();

            List = ColumnProfilingVM.FetchedColumnsFromMemory;
            List<string> ColumnList = new List<string>();

            for (int i = 0; i < List.Count; i++)
            {
                string ProfileName = List.Select(x => x.ColProfile).FirstOrDefault();
                if (SelectedProfilename == ProfileName)
                {
                    ColumnList.Add(List[i].ColumnName);
                }
            }

           

            // Applying the profile updates ProfileNm, which later decides how a save of the column
            // layout behaves.
            GetProfileForWindow(SelectedProfilename);
        }

        /// <summary>
        /// Applies a profile to the grid by hiding every column, then showing, ordering and sizing
        /// each column named by the profile's rows.
        /// </summary>
        private void GetProfileForWindow(string DefProfileName)
        {
            try
            {
                // Both shared connections are opened before the query; connection 0 serves the
                // master column list and connection 1 the user profiles.
                MasterSharedMemory.oDataAccessLayer.Connect(0);
                MasterSharedMemory.oDataAccessLayer.OpenConnection(0);

                MasterSharedMemory.oDataAccessLayer1.Connect(1);
                MasterSharedMemory.oDataAccessLayer1.OpenConnection(1);

                DataGrid dataGrid = null;

                // The grid is taken from the open AuctionTrade window; with no such window the
                // resulting exception is logged by the catch below and the grid is left unchanged.
                dataGrid = Application.Current.Windows.OfType<View.Auction.AuctionTrade>().FirstOrDefault().dataGridView1;


                // With a stored user default profile, "DEFAULT" is redirected to "USERDEFAULT";
                // without one, "DEFAULT" reads the exchange master list; any other name is used as
                // given in both cases.
                bool abc = CommonFunctions.CheckForDefaultProfile(_columnProfiling);

                if (oDataAccessLayer1 == null)
                    oDataAccessLayer1 = new DataAccessLayer();

                if (abc)
                {
                    if (!DefProfileName.Equals("DEFAULT") && !string.IsNullOrEmpty(DefProfileName))
                    {
                        ProfileNm = DefProfileName;
                        obSQLiteDataReader = ExecuteUserDefaultProfile(ProfileNm);
                    }
                    else
                    {
                        ProfileNm = "USERDEFAULT";
                        obSQLiteDataReader = ExecuteUserDefaultProfile(ProfileNm);
                    }
                }
                else
                {
                    if (DefProfileName != "DEFAULT" && !string.IsNullOrEmpty(DefProfileName))
                    {
                        ProfileNm = DefProfileName;
                        obSQLiteDataReader = ExecuteUserDefaultProfile(ProfileNm);
                    }

                    else
                    {
                        ProfileNm = "DEFAULT";
                        obSQLiteDataReader = ExecuteUserDefaultProfile(ProfileNm);
                    }
                }

                // Every column is hidden first, so columns absent from the profile stay hidden
                // after the rows are applied.
                var GetColumn = dataGrid.Columns;

                foreach (var GetColumn3 in GetColumn)
                {
                    GetColumn3.Visibility = System.Windows.Visibility.Hidden;                   
                }

                //Get width of particular column 
                int index = 0;
                // Each row read gives one column; index counts every row, including rows whose
                // name matches no grid column, and becomes the column's display position.
                while (obSQLiteDataReader.Read())
                {
                    string ColumnName = string.Empty;
                    int width = Convert.ToInt32(30);
                    // Master-list rows name the column in FieldName while user profile rows use
                    // ColumnName; width falls back to 30 when the stored width is empty.
                    if (ProfileNm == "DEFAULT")
                    {
                        ColumnName = obSQLiteDataReader["FieldName"]?.ToString().Trim();
                        // This reads the same reader as obSQLiteDataReader, because
                        // ExecuteUserDefaultProfile assigns both fields to the reader it returns.
                        string widthStr = oSQLiteDataReader["Width"]?.ToString().Trim();
                        if (!string.IsNullOrEmpty(widthStr))
                            width = Convert.ToInt32(widthStr);
                    }
                    else
                    {
                        ColumnName = obSQLiteDataReader["ColumnName"]?.ToString().Trim();
                        string widthStr = obSQLiteDataReader["Width"]?.ToString().Trim();
                        if (!string.IsNullOrEmpty(widthStr))
                            width = Convert.ToInt32(widthStr);
                    }

                    string fieldName = ColumnName;
                    try
                    {
                        // Stored names may carry the grid header in brackets, for example "Trade
                        // Rate(Rate)" gives "Rate"; a name without "(" throws and the full name is
                        // kept instead.
                        ColumnName = ColumnName.Split('(')[1].Split(')')[0];
                    }
                    catch (Exception)
                    {
                        ColumnName = fieldName;
                    }

                    // Columns are matched by header text, so a profile name that matches no header
                    // leaves that column hidden.
                    DataGridColumn DGC = null;
                    try
                    {
                        DGC = dataGrid.Columns.Where(x => x.Header.ToString() == ColumnName).FirstOrDefault();
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                    if (DGC != null)
                    {
                        DGC.Visibility = Visibility.Visible;
                        DGC.DisplayIndex = index;
                        DGC.Width = width;
                    }
                    index += 1;
                }                
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
            finally
            {
                // Connections are closed only when both static layers exist; ClearAllPools then
                // releases pooled SQLite connections so the database files are not held open.
                if (oDataAccessLayer != null && oDataAccessLayer1 != null)
                {
                    oDataAccessLayer.CloseConnection(0);
                    oDataAccessLayer1.CloseConnection(1);
                   
                    MasterSharedMemory.oDataAccessLayer.CloseConnection(0);
                    MasterSharedMemory.oDataAccessLayer1.CloseConnection(1);
                    SQLiteConnection.ClearAllPools();
                }
            }
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal, for example
        /// "Trader's view" becomes "Trader''s view"; null stays null.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Runs the query for the given profile and returns an open reader; on an exception it logs
        /// the error and returns whatever reader the field held before.
        /// </summary>
        private SQLiteDataReader ExecuteUserDefaultProfile(string ProfileNm)
        {
            try
            {
                string Query = string.Empty;

                if (oDataAccessLayer == null)
                    oDataAccessLayer = new DataAccessLayer();

                // An empty name or "DEFAULT" reads the exchange master list on connection 0,
                // limited to front-end columns marked as default for this screen.
                if (ProfileNm == string.Empty || ProfileNm == "DEFAULT")
                {
                    oDataAccessLayer.OpenConnection(0);
                    Query = "SELECT distinct(FieldName),Width FROM MASTER_COLUMN_LIST where (FEColumns='1' OR FEColumns='3')" +
                        " " + "AND (DefaultColumns=='1' OR DefaultColumns=='2') AND ScreenName='Auction Trade'";

                    oSQLiteDataReader = oDataAccessLayer.ExecuteDataReader(0, Query, CommandType.Text, null);
                }
                else if (ProfileNm == "USERDEFAULT")
                {
                    // "USERDEFAULT" reads the profile flagged as default, accepting either
                    // spelling of the stored flag.
                    oDataAccessLayer1.OpenConnection(1);
                    Query = "SELECT distinct(ColumnName),Width FROM USER_DEFINED_PROFILE where MemberID='-1' AND TraderID ='-1' AND ScreenName='Auction Trade' AND (DefProfile ='True' OR DefProfile='TRUE')";
                    oSQLiteDataReader = oDataAccessLayer1.ExecuteDataReader(1, Query, CommandType.Text, null);
                }
                else
                {
                    oDataAccessLayer1.OpenConnection(1);
                    // Any other name selects that profile's rows; the name is quote-escaped before
                    // being placed in the literal.
                    Query = "SELECT distinct(ColumnName),Width FROM USER_DEFINED_PROFILE where MemberID='-1' AND TraderID ='-1' AND ScreenName='Auction Trade'"
                                    + " " + "AND ProfileName ='" + EscapeSqlText(ProfileNm) + "'";
                    oSQLiteDataReader = oDataAccessLayer1.ExecuteDataReader(1, Query, CommandType.Text, null);
                }
                // The reader is left open for the caller to read; connections are closed later in
                // GetProfileForWindow.
                return oSQLiteDataReader;
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
            finally
            {

            }
            return oSQLiteDataReader;
        }
        /// <summary>
        /// Saves the grid's current column layout; the behaviour depends on which kind of profile
        /// is applied, as recorded in ProfileNm.
        /// </summary>
        private void OnClickOfSaveColumnProfileSelection()
        {
            // The exchange default cannot be overwritten, so the user is asked for a new profile
            // name and the layout is stored under that name.
            if (ProfileNm == "DEFAULT" || ProfileNm == string.Empty)
            {
                MessageBox.Show("Enter Profile Name for saving Exchange Default Profile", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                // An already open name dialog is reused; otherwise a new one is created; both are
                // shown modally over the auction window.
                FileName fileName = Application.Current.Windows.OfType<FileName>().FirstOrDefault();

                if (fileName != null)
                {
                    fileName.Focus();
                    fileName.Owner = mWindow;
                    CommonFunctions.CleartextFieldOfExchangeApply();
                    fileName.ShowDialog();
                    // An empty name after the dialog closes is treated as a cancel and nothing is
                    // saved.
                    if (string.IsNullOrEmpty(FileNameVM.GetInstance.txtProfileName))//if user clicked cancel
                        return;
                }
                else
                {
                    fileName = new FileName();
                    fileName.ResizeMode = ResizeMode.NoResize;
                    fileName.Owner = mWindow;
                    CommonFunctions.CleartextFieldOfExchangeApply();
                    fileName.Activate();
                    fileName.ShowDialog();
                    if (string.IsNullOrEmpty(FileNameVM.GetInstance.txtProfileName))//if user clicked cancel
                        return;
                }


                // Only a name accepted by the dialog's validation goes on to the duplicate check
                // and the insert.
                if (FileNameVM.GetInstance.txtProfileNameValidated)
                {
                    //CheckFileNameFromMemory
                    ColumnProfilingVM.GetInstance.LoadFileNameForCheckingDuplication(_columnProfiling);
                    if (ColumnProfilingVM.GetInstance.DuplicateCheckMemory.Count > 0)
                    {
                        if (ColumnProfilingVM.GetInstance.DuplicateCheckMemory.Any(x => x.FieldName.ToUpper() == FileNameVM.GetInstance.txtProfileName.ToUpper() && x.ScreenName == _columnProfiling))
                        {
                            MessageBox.Show("Duplicate Profile Name", "Change File Name", MessageBoxButton.OK, MessageBoxImage.Error);
                            return;
                        }
                    }

                    //Insert To Database and Set User Default profile.
                    ColumnProfilingVM.GetInstance.UpdateDefaultProfile(FileNameVM.GetInstance.txtProfileName, _columnProfiling);
                    // The order matters: the new profile is marked default, its rows are inserted,
                    // then the grid is reapplied from the stored default and the shared profile
                    // lists are refreshed.
                    InsertIntoDb();
                    SetColumnProfiling();
                    ColumnProfilingVM.UpdateColumnProfiles();

                    // The profiling screen's selection is set to the new default profile, or to
                    // the first created profile name when no default is found.
                    string userDefaultProfile = ColumnProfilingVM.CheckUserDefaultProfilePresentOrNNot(_columnProfiling);
                    if (userDefaultProfile.Equals(string.Empty) || userDefaultProfile.Equals(null))
                        ColumnProfilingVM.SelectedColProfile = ColumnProfilingVM.cmbCreatedProfileNameCollection[0];
                    else
                    {
                        ColumnProfilingVM.SelectedColProfile = userDefaultProfile;
                    }
                }

            }
            else if (ProfileNm == "USERDEFAULT")
            {
                // For "USERDEFAULT" the real profile name is looked up so the save rewrites that
                // profile's rows; with no default stored, nothing is saved and the user is told.
                string userDefaultProfile = ColumnProfilingVM.CheckUserDefaultProfilePresentOrNNot(_columnProfiling);
                if (!userDefaultProfile.Equals(string.Empty))
                    SaveColumnProfileInDB(userDefaultProfile);
                else
                {
                    MessageBox.Show("Your default profile is missing.\n Change your Master Database or Reinstall the exe \n or Please contact support team ", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            else
            {
                // A named profile that is currently applied is rewritten in place under the same
                // name.
                SaveColumnProfileInDB(ProfileNm);
            }

        }

        /// <summary>
        /// Inserts the visible grid columns as rows of the newly named profile, using the name held
        /// by FileNameVM.
        /// </summary>
        private void InsertIntoDb()
        {
            DataGrid dataGrid = null;

            dataGrid = Application.Current.Windows.OfType<View.Auction.AuctionTrade>().FirstOrDefault().dataGridView1;


            var GetColumns = dataGrid.Columns;
            ObservableCollection<ColumnModel> ColumnList = new ObservableCollection<ColumnModel>();
            ObservableCollection<ColumnModel> ColumnList2 = new ObservableCollection<ColumnModel>();
            //Get Visible Columns
            int Abc = dataGrid.Columns.Where(x => x.Visibility.ToString() == "Visible").Count();
            // Columns are collected with their on-screen position and current rendered width, then
            // ordered by position so rows are written left to right.
            for (int i = 0; i < dataGrid.Columns.Count; i++)
            {
                if (dataGrid.Columns[i].Visibility == Visibility.Visible)
                {
                    ColumnModel Fields = new ColumnModel();
                    Fields.Header = dataGrid.Columns[i].Header.ToString();
                    Fields.index = dataGrid.Columns[i].DisplayIndex;
                    Fields.width = (int)dataGrid.Columns[i].ActualWidth;
                    ColumnList.Add(Fields);
                }
            }

            foreach (var item in ColumnList.OrderBy(x => x.index))
            {
                ColumnList2.Add(item);
            }



            ObservableCollection<ColumnProfilingModel> QueryColumnList = new ObservableCollection<ColumnProfilingModel>();
            // Stored field names for this screen come from the master column collection held in
            // shared memory; each visible column is matched to at most one of them.
            var CheckUserDefaults = MasterSharedMemory.objTouchlineCollection.Where(x => x.ScreenName == _columnProfiling).ToList();
            for (int i = 0; i < ColumnList2.Count; i++)
            {

                for (int j = 0; j < CheckUserDefaults.Count; j++)
                {
                    // A field matches when it contains the header in brackets, for example "Trade
                    // Rate(Rate)" for header "Rate", or equals the header; columns with no match
                    // are not saved.
                    if (CheckUserDefaults[j].FieldName.Contains("(" + ColumnList2[i].Header + ")"))
                    {
                        ColumnProfilingModel ColumnDetails = new ColumnProfilingModel();
                        ColumnDetails.ColumnName = CheckUserDefaults[j].FieldName;
                        ColumnDetails.DefaultProfile = true;
                        ColumnDetails.ScreenName = CheckUserDefaults[j].ScreenName;
                        ColumnDetails.ColPriorityValue = CheckUserDefaults[j].DefaultColumns;
                        ColumnDetails.width = ColumnList2[i].width;
                        QueryColumnList.Add(ColumnDetails);
                        break;
                    }
                    if (CheckUserDefaults[j].FieldName == ColumnList2[i].Header)
                    {
                        ColumnProfilingModel ColumnDetails = new ColumnProfilingModel();
                        ColumnDetails.ColumnName = CheckUserDefaults[j].FieldName;
                        ColumnDetails.DefaultProfile = true;
                        ColumnDetails.ScreenName = CheckUserDefaults[j].ScreenName;
                        ColumnDetails.ColPriorityValue = CheckUserDefaults[j].DefaultColumns;
                        ColumnDetails.width = ColumnList2[i].width;
                        QueryColumnList.Add(ColumnDetails);
                        break;
                    }
                }
            }


            try
            {
                if (oDataAccessLayer1 == null)
                    oDataAccessLayer1 = new DataAccessLayer();
                oDataAccessLayer1.OpenConnection(1);
                // j keeps the affected-row count of the last insert only, so the success message
                // depends on that final insert; with no matched columns it stays 0 and no message
                // is shown.
                int j = 0;
                foreach (ColumnProfilingModel itm in QueryColumnList)
                {
                    // Each row belongs to the shared member and trader id "-1", is marked as a
                    // default profile and stores the column's width.
                    string Query = "INSERT INTO USER_DEFINED_PROFILE (MemberID,TraderID,ScreenName,ColumnName,ProfileName,ColPriorityVal,DefProfile,Width)\r\n" +
                                 "VALUES (\r\n" +
                                     "'-1','-1','"
                                     + EscapeSqlText(itm.ScreenName) + "','"
                                     + EscapeSqlText(itm.ColumnName) + "','"
                                     + EscapeSqlText(FileNameVM.GetInstance.txtProfileName) + "','"
                                     + itm.ColPriorityValue.ToString() + "','"
                                     + itm.DefaultProfile.ToString() + "','"
                                     + itm.width.ToString() + "');";

                    j = oDataAccessLayer1.ExecuteNonQuery(1, Query, CommandType.Text, null);
                }
                if (j > 0)
                    MessageBox.Show("Column Profile (Position/Width) Saved Successfully", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
            finally
            {
                // The connection is closed and pools cleared even if an insert fails partway,
                // leaving any rows already inserted in the table.
                oDataAccessLayer1.CloseConnection(1);
                SQLiteConnection.ClearAllPools();
            }

        }

        /// <summary>
        /// Replaces the stored rows of an existing profile with the grid's current visible columns,
        /// keeping each column's stored default flag and priority.
        /// </summary>
        private void SaveColumnProfileInDB(string profileName)
        {
            try
            {
                // Loads the profile's stored rows into ColumnProfilingVM.FetchedColumnsFromMemory,
                // which supplies the names and attributes matched below.
                ColumnProfilingVM.FetchColumnsFromMemory(profileName, _columnProfiling);
                DataGrid dataGrid = null;

                dataGrid = Application.Current.Windows.OfType<View.Auction.AuctionTrade>().FirstOrDefault().dataGridView1;
                ObservableCollection<DataGridColumn> GetColumns = dataGrid.Columns;
                ObservableCollection<ColumnModel> ColumnList = new ObservableCollection<ColumnModel>();
                ObservableCollection<ColumnModel> ColumnList2 = new ObservableCollection<ColumnModel>();

                int Abc = dataGrid.Columns.Where(x => x.Visibility.ToString() == "Visible").Count();
                var ClmnCount = dataGrid.Columns;

                // Visible columns are gathered with position and rendered width, then sorted by
                // display position so rows follow the on-screen order.
                for (int i = 0; i < dataGrid.Columns.Count; i++)
                {
                    if (dataGrid.Columns[i].Visibility == Visibility.Visible)
                    {
                        ColumnModel Fields = new ColumnModel();
                        Fields.Header = dataGrid.Columns[i].Header.ToString();
                        Fields.index = dataGrid.Columns[i].DisplayIndex;
                        Fields.width = (int)dataGrid.Columns[i].ActualWidth;
                        ColumnList2.Add(Fields);
                    }
                }


                foreach (var item in ColumnList2.OrderBy(x => x.index))
                {
                    ColumnList.Add(item);
                }

                int columnCount = 0;
                ObservableCollection<ColumnProfilingModel> QueryColumnList = new ObservableCollection<ColumnProfilingModel>();


                for (int i = 0; i < ColumnList.Count; i++)
                {

                    // Matching follows InsertIntoDb: the stored name contains the header in
                    // brackets or equals it, and the first match wins.
                    for (int j = 0; j < ColumnProfilingVM.FetchedColumnsFromMemory.Count; j++)
                    {
                        if (ColumnProfilingVM.FetchedColumnsFromMemory[j].ColumnName.Contains("(" + ColumnList[i].Header + ")"))
                        {
                            ColumnProfilingModel ColumnDetails = new ColumnProfilingModel();
                            ColumnDetails.ColumnName = ColumnProfilingVM.FetchedColumnsFromMemory[j].ColumnName;

                            ColumnDetails.DefaultProfile = ColumnProfilingVM.FetchedColumnsFromMemory[j].DefaultProfile;
                            ColumnDetails.ScreenName = ColumnProfilingVM.FetchedColumnsFromMemory[j].ScreenName;
                            ColumnDetails.ColPriorityValue = ColumnProfilingVM.FetchedColumnsFromMemory[j].ColPriorityValue;
                            ColumnDetails.width = ColumnList[i].width;
                            QueryColumnList.Add(ColumnDetails);
                            break;
                        }
                        if (ColumnProfilingVM.FetchedColumnsFromMemory[j].ColumnName == ColumnList[i].Header)
                        {
                            ColumnProfilingModel ColumnDetails = new ColumnProfilingModel();
                            ColumnDetails.ColumnName = ColumnProfilingVM.FetchedColumnsFromMemory[j].ColumnName;

                            ColumnDetails.DefaultProfile = ColumnProfilingVM.FetchedColumnsFromMemory[j].DefaultProfile;
                            ColumnDetails.ScreenName = ColumnProfilingVM.FetchedColumnsFromMemory[j].ScreenName;
                            ColumnDetails.ColPriorityValue = ColumnProfilingVM.FetchedColumnsFromMemory[j].ColPriorityValue;
                            ColumnDetails.width = ColumnList[i].width;
                            QueryColumnList.Add(ColumnDetails);
                            break;
                        }
                    }

                }




                // All old rows of the profile are deleted before the new ones are inserted, so
                // columns now hidden drop out of the profile.
                oDataAccessLayer1.OpenConnection(1);

                //Deleting old profiling
                string DeleteQuery = @"DELETE FROM USER_DEFINED_PROFILE
                WHERE MemberID = '-1' AND TraderID = '-1' AND ScreenName = 'Auction Trade' AND ProfileName = '" + EscapeSqlText(profileName) + "';";

                oDataAccessLayer1.ExecuteNonQuery(1, DeleteQuery, CommandType.Text, null);



                //Inserting new profiling
                int k = 0;
                // One insert per matched column; k keeps only the last insert's result, which
                // decides whether the success message is shown.
                foreach (ColumnProfilingModel itm in QueryColumnList)
                {
                    string Query = "INSERT INTO USER_DEFINED_PROFILE (\r\n" +
                                     "MemberID,\r\n" +
                                     "TraderID,\r\n" +
                                     "ScreenName,\r\n" +
                                     "ColumnName,\r\n" +
                                     "ProfileName,\r\n" +
                                     "ColPriorityVal,\r\n" +
                                     "DefProfile,\r\n" +
                                     "Width\r\n" +
                                 ")\r\n" +
                                 "VALUES (\r\n" +
                                     "'-1','-1','"
                                     + EscapeSqlText(itm.ScreenName) + "','"
                                     + EscapeSqlText(itm.ColumnName) + "','"
                                     + EscapeSqlText(profileName) + "','"
                                     + itm.ColPriorityValue.ToString() + "','"
                                     + itm.DefaultProfile.ToString() + "','"
                                     + itm.width.ToString() + "');";

                    k = oDataAccessLayer1.ExecuteNonQuery(1, Query, CommandType.Text, null);

                }
                if (k > 0)
                    MessageBox.Show("Column Profile (Position/Width) Saved Successfully", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
            finally
            {
                // Runs after success or failure; if the delete succeeded but an insert failed, the
                // profile keeps only the rows inserted before the failure.
                oDataAccessLayer1.CloseConnection(1);
                SQLiteConnection.ClearAllPools();
            }
        }
        //Used to Open Profile Settings
        private void Open_Column_Profile()
        {
            // Reuses an open profile settings window when there is one, otherwise creates it; both
            // show the column profiling tab at index 5 with this screen selected.
            ProfileSettings prof = Application.Current.Windows.OfType<ProfileSettings>().FirstOrDefault();

            if (prof != null)
            {
                prof.Owner = Application.Current.MainWindow;
                prof.Focus();
                prof.MainTabControl.SelectedIndex = 5;
                prof.Show();
                ColumnProfilingVM.SelectedWindow = "Auction Trade";                
            }
            else
            {
                prof = new ProfileSettings();
                prof.ResizeMode = ResizeMode.NoResize;
                prof.Owner = Application.Current.MainWindow;
                prof.Activate();
                prof.MainTabControl.SelectedIndex = 5;
                prof.Show();
                object content = prof.ColumnProfiling.Content;
                ColumnProfilingVM.SelectedWindow = "Auction Trade";
            }
            // The entry is removed and then added again so the open-windows registry holds the
            // settings window exactly once.
            CommonFunctions.RemoveFromWindowsDict(prof?.Name);
            CommonFunctions.AddInWindowsDict(prof);
        }

        #endregion
        
    }

}
