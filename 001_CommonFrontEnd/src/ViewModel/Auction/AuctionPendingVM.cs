using BroadcastHelper;
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.Auction;
using CommonFrontEnd.Model.Profiling;
using CommonFrontEnd.Processor.Auction;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View.Auction;
using CommonFrontEnd.View.Profiling;
using CommonFrontEnd.View.Settings;
using CommonFrontEnd.ViewModel.Profiling;
using static CommonFrontEnd.Common.Enumerations;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace CommonFrontEnd.ViewModel.Auction
{
    public class AuctionPendingVM : BaseViewModel
    {

        /// <summary>
        /// Set to true whenever OpenIntermediateWindow shows the intermediate window, whether it
        /// reused an open one or created a new one; nothing in this class sets it back to false.
        /// </summary>
        public static bool IntermediateWindowOpen = false;
        #region Field

        /// <summary>
        /// Static reference to the open pending window. Most methods look it up again in
        /// Application.Current.Windows before using it, so it follows the window if it is closed
        /// and reopened while this view model lives on.
        /// </summary>
        private static View.Auction.AuctionPending mWindow = null;
        /// <summary>
        /// Cancel queue for a multi-row delete and the position of the request now awaiting a
        /// reply. RemoveSelectedOrder clears the queue and resets the position to 0;
        /// UpdatePendingMemory advances the position as each deletion reply for this screen arrives
        /// and sends the next queued offer.
        /// </summary>
        public static List<object> AuctionPendingOfferQueue = new List<object>();
        public static int indexNo = 0;
        private string _titleAuctionPending = CommonFunctions.Prepare_Auction_Window_Headers("Pending Auction Offers");
        private string _selectedTLScripCode;
        private Queue<string> _subscribeScripQueue;
        private string _txtScripId;
        private string _txtQty;
        private string _txtRate;
        private string _scripCodeFilterTxt;
        private bool _touchLineIsChecked;
        private string _clientIDFilterTxt;
        private string _txtShortClientId;
        private string _txtReply;
        /// <summary>
        /// Filled by the Validations helpers through ref parameters. A non-empty Validate_Message
        /// after a call means that check failed, and Message_Category tells an "ORDER WARNING"
        /// apart from other failures in ModifySelectedOrder.
        /// </summary>
        private string Validate_Message = string.Empty;
        private string Message_Category = string.Empty;
        /// <summary>
        /// The grid rows and the grid's current multi-selection. FilterBeforeAdd replaces the rows
        /// collection with a new instance on every refilter, so code must go through the
        /// AuctionPendingCollection property rather than keep its own reference to an older
        /// collection.
        /// </summary>
        private ObservableCollection<Auction_Pending_Model> _auctionPendingCollection = new ObservableCollection<Auction_Pending_Model>();
        private ObservableCollection<Auction_Pending_Model> _selectedValue = new ObservableCollection<Auction_Pending_Model>();
        private Auction_Pending_Model _SelectedRow;
        /// <summary>
        /// Label of the grid-lines menu item. GrdlineVisible_Click passes it by ref to
        /// CommonFunctions.EnableDisableGridLine and stores whatever label comes back.
        /// </summary>
        private string _GridLinesVisibility = "Disable GridLines";
        /// <summary>
        /// SelectedValueCount and OfferRemoveCount feed the "Selected: n Deleted: m" reply during a
        /// multi-row cancel; dgIndex records the grid's selected index each time a row becomes
        /// SelectedRow while the window reference is set.
        /// </summary>
        public int SelectedValueCount = 0;
        public int OfferRemoveCount = 0;
        public int dgIndex = 0;
        /// <summary>
        /// viewSource is the "MyItemsViewSource" resource found on the window by RefreshSortView.
        /// ExecuteUserDefaultProfile stores its reader in oSQLiteDataReader and returns it into
        /// obSQLiteDataReader, so after a successful call both fields name the same reader.
        /// </summary>
        public CollectionViewSource viewSource = null;
        public SQLiteDataReader oSQLiteDataReader = null;
        public SQLiteDataReader obSQLiteDataReader = null;
        /// <summary>
        /// Name of the column profile last applied by GetProfileForWindow: "DEFAULT" for the
        /// exchange master list, "USERDEFAULT" for rows flagged as the user's default, or a named
        /// profile. OnClickOfSaveColumnProfileSelection branches on this value.
        /// </summary>
        public string ProfileNm = string.Empty;
        private Dictionary<int, string> _ltpCutoof;



        #endregion

        #region Property
        private static AuctionPendingVM _getInstance = null;
        public string titleAuctionPending
        {
            get
            {
                return _titleAuctionPending;
            }
            set
            {
                _titleAuctionPending = value;
                NotifyPropertyChanged("titleAuctionPending");
            }
        }


        public string SelectedTLScripCode
        {
            get
            {
                return _selectedTLScripCode;
            }
            set
            {
                _selectedTLScripCode = value;
                NotifyStaticPropertyChanged("SelectedTLScripCode");

                // Re-running the touch line check here means that picking a scrip while
                // TouchLineIsChecked is on refilters the grid to that scrip at once.
                onChangeOfTouchLineIsChecked();
            }
        }

        public Queue<string> SubscribeScripQueue
        {
            get
            {
                return _subscribeScripQueue;
            }
            set
            {
                _subscribeScripQueue = value;
                NotifyPropertyChanged("SubscribeScripQueue");
            }
        }

        public string txtScripId
        {
            get { return _txtScripId; }
            set { _txtScripId = value; NotifyPropertyChanged("txtScripId"); }
        }

        public string txtQty
        {
            get { return _txtQty; }
            set { _txtQty = value; NotifyPropertyChanged("txtQty"); }
        }

        public string txtRate
        {
            get { return _txtRate; }
            set { _txtRate = value; NotifyPropertyChanged("txtRate"); }
        }

        public string ScripCodeFilterTxt
        {
            get
            {
                return _scripCodeFilterTxt;
            }
            set
            {
                _scripCodeFilterTxt = value;
                NotifyPropertyChanged("ScripCodeFilterTxt");
            }
        }

        public bool TouchLineIsChecked
        {
            get
            {
                return _touchLineIsChecked;
            }
            set
            {
                _touchLineIsChecked = value;
                NotifyPropertyChanged("TouchLineIsChecked");
                // Turning the box on applies SelectedTLScripCode as the scrip filter straight
                // away; turning it off leaves the current filter text and rows as they are.
                onChangeOfTouchLineIsChecked();
            }
        }

        public string ClientIDFilterTxt
        {
            get
            {
                return _clientIDFilterTxt;
            }
            set
            {
                _clientIDFilterTxt = value;
                NotifyPropertyChanged("ClientIDFilterTxt");
            }
        }

        public string txtShortClientId
        {
            get { return _txtShortClientId; }
            set { _txtShortClientId = value; NotifyPropertyChanged("txtShortClientId"); }
        }

        public string txtReply
        {
            get { return _txtReply; }
            set { _txtReply = value; NotifyPropertyChanged("txtReply"); }
        }

        #region Command

        /// <summary>
        /// Where delegate of Column Profiling gets attached.
        /// </summary>
        public static Action LoadColumnProfiling;

        /// <summary>
        /// Screen key used in every profile query, in the touchline master lookup and in the
        /// ColumnProfilingVM calls. It has to equal the ScreenName literal written into the SQL in
        /// ExecuteUserDefaultProfile, or stored profiles would not be found.
        /// </summary>
        private const string _columnProfiling = "Auction Pending Order";

        /// <summary>
        /// Static data access layers for the profile queries and saves, created on first need and
        /// shared by every instance: oDataAccessLayer serves the FromMaster connection,
        /// oDataAccessLayer1 the ToMaster one.
        /// </summary>
        public static DataAccessLayer oDataAccessLayer1 = null;

        public static DataAccessLayer oDataAccessLayer = null;

        public static string SelectedProfilename;

        private RelayCommand _AddMenuColProfile;

        /// <summary>
        /// Each command below is created on its first read and cached in its backing field, so
        /// bindings always get the same RelayCommand; the lambda receives the command parameter
        /// sent by the view.
        /// </summary>
        public RelayCommand AddMenuColProfile
        {
            get { return _AddMenuColProfile ?? (_AddMenuColProfile = new RelayCommand(e => Load_Column_Profile())); }
        }

        private RelayCommand _Open_Col_Profile;
        public RelayCommand Open_Col_Profile
        {
            get
            {
                return _Open_Col_Profile ?? (_Open_Col_Profile = new RelayCommand(e => Open_Column_Profile()));
            }

        }

        private RelayCommand _OnClickOfSaveColProfile;

        public RelayCommand OnClickOfSaveColProfile
        {
            get { return _OnClickOfSaveColProfile ?? (_OnClickOfSaveColProfile = new RelayCommand(e => OnClickOfSaveColumnProfileSelection())); }
        }

        private RelayCommand _OnClickOfProfile;
        public RelayCommand OnClickOfProfile
        {
            get
            {
                return _OnClickOfProfile ?? (_OnClickOfProfile = new RelayCommand(e => OnSubmenuSelection(e)));
            }
        }

        private RelayCommand _myLocationChanged;
        public RelayCommand myLocationChanged
        {
            get
            {
                return _myLocationChanged ?? (_myLocationChanged = new RelayCommand(e => CommonFunctions.SetWindowsLocation(e)));
            }
        }

        private RelayCommand _FocusLost;
        public RelayCommand FocusLost
        {
            get
            {
                return _FocusLost ?? (_FocusLost = new RelayCommand(e => OnLostFocus(e)));
            }
        }

        private RelayCommand _DataGridDoubleClick;
        public RelayCommand DataGridDoubleClick
        {
            get
            {
                return _DataGridDoubleClick ?? (_DataGridDoubleClick = new RelayCommand(e => DataGrid_DoubleClick()));
            }
        }

        private RelayCommand _SelectionChanged;
        public RelayCommand SelectionChanged
        {
            get
            {
                return _SelectionChanged ?? (_SelectionChanged = new RelayCommand(e => UpdateDataGrid(e)));
            }
        }

        private RelayCommand _btnRemoveClick;
        public RelayCommand btnRemoveClick
        {
            get
            {
                return _btnRemoveClick ?? (_btnRemoveClick = new RelayCommand(e => RemoveSelectedOrder()));
            }
        }

        private RelayCommand _ExportExcel;
        public RelayCommand ExportExcel
        {
            get
            {
                return _ExportExcel ?? (_ExportExcel = new RelayCommand(e => SaveInCSVFormat()));
            }
        }

        private RelayCommand _btnChangeClick;
        public RelayCommand btnChangeClick
        {
            get
            {
                return _btnChangeClick ?? (_btnChangeClick = new RelayCommand(e => ModifySelectedOrder()));
            }
        }

        private RelayCommand _RiskRefresh;
        public RelayCommand RiskRefresh
        {
            get
            {
                return _RiskRefresh ?? (_RiskRefresh = new RelayCommand(e => RiskRefreshOnGrid()));
            }
        }

        private RelayCommand _btnIntermediateClick;
        public RelayCommand btnIntermediateClick
        {
            get
            {
                return _btnIntermediateClick ?? (_btnIntermediateClick = new RelayCommand(e => OpenIntermediateWindow()));
            }
        }

        private RelayCommand _CloseWindowsOnEscape;
        public RelayCommand CloseWindowsOnEscape
        {
            get
            {
                return _CloseWindowsOnEscape ?? (_CloseWindowsOnEscape = new RelayCommand(e => CloseWindowsOnEscape_Click(e)));
            }
        }

        private RelayCommand _AuctionRateKeyCommand;
        public RelayCommand AuctionRateKeyCommand
        {
            get
            {
                return _AuctionRateKeyCommand ?? (_AuctionRateKeyCommand = new RelayCommand(e => AuctionRateKeyCommandClick(e)));
            }
        }

        private RelayCommand _AuctionQtyKeyCommand;
        public RelayCommand AuctionQtyKeyCommand
        {
            get
            {
                return _AuctionQtyKeyCommand ?? (_AuctionQtyKeyCommand = new RelayCommand(e => AuctionQtyKeyCommandClick(e)));
            }
        }

        private RelayCommand _GridSelection;
        public RelayCommand GridSelection
        {
            get
            {
                return _GridSelection ?? (_GridSelection = new RelayCommand(e => GridSelection_Click(e)));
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
        /// Toggles grid lines on the open pending window's grid. The helper returns the next label
        /// through ref; it is stored for binding and also written straight to the MENUGRID menu
        /// item header. Nothing happens when the window is not open.
        /// </summary>
        private void GrdlineVisible_Click()
        {
            View.Auction.AuctionPending auctionPending = Application.Current.Windows.OfType<View.Auction.AuctionPending>().FirstOrDefault();

            if (auctionPending != null)
            {
                string Content_dataGrid = GridLinesVisibility;
                CommonFunctions.EnableDisableGridLine(auctionPending.dataGrid, ref Content_dataGrid);
                GridLinesVisibility = Content_dataGrid;

                System.Windows.DependencyObject k = auctionPending.FindName("MENUGRID") as MenuItem;
                ((MenuItem)k).Header = Content_dataGrid;
            }

            #endregion
        }
        private RelayCommand _GridLines_visible;
        public RelayCommand GridLines_visible
        {
            get { return _GridLines_visible ?? (_GridLines_visible = new RelayCommand(e => GrdlineVisible_Click())); }
        }
        #endregion
        #region Open Intermediate

        /// <summary>
        /// Opens or brings forward the intermediate window for the selected offers, only when at
        /// least one offer is selected; otherwise CkeckValidation leaves "Please select Offer." in
        /// the reply. An open window is restored from minimized, focused and refilled with
        /// populateGrid; a new one is created, shown and then filled. Both windows are then removed
        /// and re-added in the shared windows dictionary.
        /// </summary>
        private void OpenIntermediateWindow()
        {
            AuctionIntermediate getWindow = Application.Current.Windows.OfType<AuctionIntermediate>().FirstOrDefault();
            // This re-registration of an already open intermediate window happens before
            // validation, so it also runs when no offer is selected.
            if (getWindow != null)
            {
                CommonFunctions.RemoveFromWindowsDict(getWindow?.Name);
                CommonFunctions.AddInWindowsDict(getWindow);
            }
            bool validated = CkeckValidation();
            if (validated)
            {
                AuctionIntermediate aIntermediateWindow = Application.Current.Windows.OfType<AuctionIntermediate>().FirstOrDefault();

                if (aIntermediateWindow != null)
                {
                    if (aIntermediateWindow.WindowState == WindowState.Minimized)
                        aIntermediateWindow.WindowState = WindowState.Normal;
                    aIntermediateWindow.Focus();
                    AuctionIntermediateVM.GetInstance.populateGrid();
                    aIntermediateWindow.Owner = Application.Current.MainWindow;
                    aIntermediateWindow.Show();
                    IntermediateWindowOpen = true;
                }
                else
                {
                    aIntermediateWindow = new AuctionIntermediate();
                    aIntermediateWindow.Owner = Application.Current.MainWindow;
                    aIntermediateWindow.Activate();
                    aIntermediateWindow.Show();
                    AuctionIntermediateVM.GetInstance.populateGrid();
                    IntermediateWindowOpen = true;
                }
                mWindow = Application.Current.Windows.OfType<View.Auction.AuctionPending>().FirstOrDefault();
                if (mWindow != null)
                {
                    CommonFunctions.RemoveFromWindowsDict(mWindow?.Name);
                    CommonFunctions.AddInWindowsDict(mWindow);
                }

                CommonFunctions.RemoveFromWindowsDict(aIntermediateWindow?.Name);
                CommonFunctions.AddInWindowsDict(aIntermediateWindow);

            }
        }

        #endregion Open Intermediate

        #region Risk Refresh

        /// <summary>
        /// Recomputes cut-off, LTP, premium, spread, deviation and risk on every row in place, with
        /// the same rules AssignData uses for new rows, then re-sorts once at the end. Rows keep
        /// their identity, so the collection instance and SelectedValue are left untouched.
        /// </summary>
        public void RiskRefreshOnGrid()
        {
            foreach (Auction_Pending_Model f in AuctionPendingCollection)
            {
                if (BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDictAuction != null && BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDictAuction.ContainsKey(Convert.ToInt32(f.ScripCode_l)))
                {
                    // The cut-off is the first entry of the scrip's best cut-off rates, held in
                    // hundredths: 10425 becomes 104.25 both as "104.25" text and as the numeric
                    // CutOffRate.
                    f.CutOff = string.Format("{0:0.00}", Convert.ToDecimal(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDictAuction[Convert.ToInt32(f.ScripCode_l)].DetBestCutOffRates_sa[0].CutOffRate_l / Math.Pow(10, 2))).ToString();
                    f.CutOffRate = BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDictAuction[Convert.ToInt32(f.ScripCode_l)].DetBestCutOffRates_sa[0].CutOffRate_l / Math.Pow(10, 2);
                }
                else
                {
                    f.CutOff = "";
                    f.CutOffRate = 0;
                }
                // A broadcast LTP of "0" or empty clears both the text and the numeric price.
                // "0.00" blanks only the text, and the numeric price is still read from
                // objScripDetailsConDict when the scrip is there.
                if (CommonFunctions.GetLTPBCast(Convert.ToInt32(f.ScripCode_l)) != "0" && !string.IsNullOrEmpty(CommonFunctions.GetLTPBCast(Convert.ToInt32(f.ScripCode_l))))
                {
                    if ("0.00" == CommonFunctions.GetLTPBCast(Convert.ToInt32(f.ScripCode_l)))
                    {
                        f.LTP = string.Empty;
                    }
                    else
                    {
                        f.LTP = CommonFunctions.GetLTPBCast(Convert.ToInt32(f.ScripCode_l));
                    }
                    if (BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(Convert.ToInt32(f.ScripCode_l)))
                        f.LastTradedPrice = BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(f.ScripCode_l)].LastTradeRate_l / Math.Pow(10, 2);
                }
                else
                {
                    f.LTP = string.Empty;
                    f.LastTradedPrice = 0;
                }

                // Premium and spread are filled only when the premium is non-zero, which needs
                // both the offer rate and the last traded price to be non-zero; otherwise all four
                // premium and spread fields are blanked or zeroed.
                if (CalculatePercentagePremium(f.Rate_l, f.LastTradedPrice) != 0)
                {
                    f.PercentagePremium = string.Format("{0:0.00}", CalculatePercentagePremium(f.Rate_l, f.LastTradedPrice));
                    f.percentagePremiumInDouble = CalculatePercentagePremium(f.Rate_l, f.LastTradedPrice);

                    f.PercentageOfferSpread = string.Format("{0:0.00}", CalculateOfferSpread(f.CutOffRate, f.Rate_l, f.LastTradedPrice));
                    f.PercentOfferSpreadInDouble = CalculateOfferSpread(f.CutOffRate, f.Rate_l, f.LastTradedPrice);
                }
                else
                {
                    f.PercentagePremium = string.Empty;
                    f.percentagePremiumInDouble = 0;
                    f.PercentageOfferSpread = string.Empty;
                    f.PercentOfferSpreadInDouble = 0;
                }

                // A deviation of exactly 0, which includes an unknown scrip or a zero closing
                // rate, is shown blank here.
                if (CalculateDeviation(f.Rate_l, Convert.ToInt32(f.ScripCode_l)) != 0)
                {
                    f.Deviation = string.Format("{0:0.00}", CalculateDeviation(f.Rate_l, Convert.ToInt32(f.ScripCode_l)));
                    f.DeviationInDouble = CalculateDeviation(f.Rate_l, Convert.ToInt32(f.ScripCode_l));
                }
                else
                {
                    f.Deviation = string.Empty;
                    f.DeviationInDouble = 0;
                }

                // Risk is graded only when an LTP is shown. Rows without one get an empty level
                // but keep whatever Risk letter they had, and that letter still drives the sort.
                if (string.IsNullOrEmpty(f.LTP))
                {
                    f.RiskCategoryLevel = "";
                }
                else
                {
                    char risk;
                    f.RiskCategoryLevel = RiskCalculator(f.PercentagePremium, f.PercentageOfferSpread, out risk);
                    f.Risk = risk;
                }

            }
            RefreshSortView();
        }

        #endregion

        #region Touch Line

        /// <summary>
        /// Precondition: SelectedTLScripCode must be numeric and a key of
        /// MainWindowVM.AuctionMaster, or the conversion or lookup throws. The scrip id, not the
        /// code, becomes the filter text, so FilterBeforeAdd matches it as a scrip id prefix unless
        /// that id itself parses as an int.
        /// </summary>
        private void onChangeOfTouchLineIsChecked()
        {
            if (TouchLineIsChecked)
            {
                if (!string.IsNullOrEmpty(SelectedTLScripCode))
                {
                    ScripCodeFilterTxt = MainWindowVM.AuctionMaster[Convert.ToInt32(SelectedTLScripCode)].ScripId_ca;
                    // Passing null refilters without moving focus to the grid.
                    OnLostFocus(null);
                }
            }
        }

        #endregion Touch Line

        #region Sort

        /// <summary>
        /// Queued with BeginInvoke, so it runs later on the UI thread and can be requested from
        /// code running elsewhere. If the window or its view source is missing, the
        /// null-conditional calls make it do nothing.
        /// </summary>
        public void RefreshSortView()
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                mWindow = Application.Current.Windows.OfType<View.Auction.AuctionPending>().FirstOrDefault();
                viewSource = (CollectionViewSource)mWindow?.FindResource("MyItemsViewSource");

                viewSource?.SortDescriptions.Clear();
                // Sort by risk letter ascending, so 'A' and 'B' (High) come before 'C' and 'D'
                // (Medium) and 'E' and 'F' (Low); within one letter a larger spread comes first,
                // e.g. 2.50 before -1.00.
                viewSource?.SortDescriptions.Add(
                new SortDescription("Risk", ListSortDirection.Ascending));
                viewSource?.SortDescriptions.Add(
                new SortDescription("PercentOfferSpreadInDouble", ListSortDirection.Descending));

                viewSource?.View?.Refresh();
            }));
        }
        #endregion

        #region Save

        /// <summary>
        /// Writes the rows, in collection order, to a CSV file the user picks. Values are joined
        /// with commas as they stand, Time as HH:mm:ss, and Filler upper-cased or left empty when
        /// null. An empty grid stops with a warning before the dialog opens, and cancelling the
        /// dialog writes nothing.
        /// </summary>
        private void SaveInCSVFormat()
        {
            if (AuctionPendingCollection.Count == 0)
            {
                MessageBox.Show("No Auction Offers to save.", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            StreamWriter sw = null;
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.DefaultExt = ".csv";
            saveFileDialog.Filter = "CSV Files (.csv)|*.csv";
            if (saveFileDialog.ShowDialog() == true)
            {
                try
                {
                    sw = File.CreateText(saveFileDialog.FileName);
                    sw.WriteLine("ScripId,Rate,Off.Qty,Exe.Qty,% Deviation,Client,Time,Id,Filler");
                    foreach (Auction_Pending_Model oAuctionOrderModel in AuctionPendingCollection)
                        sw.WriteLine(oAuctionOrderModel.ScripId + "," + oAuctionOrderModel.Rate + "," + oAuctionOrderModel.OfferQuantity + "," + oAuctionOrderModel.ExecQty_l + "," + oAuctionOrderModel.Deviation + "," + oAuctionOrderModel.Client + "," + oAuctionOrderModel.Time.ToString("HH:mm:ss") + "," + oAuctionOrderModel.Id + "," + oAuctionOrderModel.Filler_s?.ToUpper());
                    MessageBox.Show("Auction Offers saved in file :" + saveFileDialog.FileName.ToString(), "Message", MessageBoxButton.OK);
                }
                catch (IOException ex)
                {
                    // An IOException is reported to the user as the file being open elsewhere; any
                    // other error gets the generic export message. In both cases the writer is
                    // flushed and closed in finally.
                    ExceptionUtility.LogError(ex, -1);
                    MessageBox.Show("This file is already been open in another application. Please close the file and try again.", "Information", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                catch (Exception exception)
                {
                    ExceptionUtility.LogError(exception, -1);
                    MessageBox.Show("Error in exporting data in CSV format.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                finally
                {
                    if (sw != null)
                    {
                        sw.Flush();
                        sw.Close();
                    }
                }
            }
        }

        #endregion

        #region Risk Calculator

        /// <summary>
        /// Grades a row from the premium and spread strings shown in the grid; text that does not
        /// parse counts as 0. The checks run in order: premium below 0 gives 'A' when spread is 0
        /// or more, else 'B', both High. Premium above 0 with spread below 0 gives 'C' Medium, for
        /// example premium 5 and spread -1. Premium exactly 0 with spread above 0 gives 'D' Medium.
        /// Both above 0 give 'E' Low. Everything else, such as premium 5 with spread 0 or both
        /// blank, gives 'F' Low.
        /// </summary>
        private string RiskCalculator(string percentagePremium, string percentageOfferSpread, out char risk)
        {
            double dPercentagePremium = 0;
            double dPercentageOfferSpread = 0;

            double.TryParse(percentagePremium, out dPercentagePremium);
            double.TryParse(percentageOfferSpread, out dPercentageOfferSpread);

            if (dPercentagePremium < 0 && dPercentageOfferSpread >= 0)
            {
                risk = 'A';
                return "High";
            }
            else if (dPercentagePremium < 0 && dPercentageOfferSpread < 0)
            {
                risk = 'B';
                return "High";
            }
            else if (dPercentagePremium > 0 && dPercentageOfferSpread < 0)
            {
                risk = 'C';
                return "Medium";
            }
            else if (dPercentagePremium == 0 && dPercentageOfferSpread > 0)
            {
                risk = 'D';
                return "Medium";
            }
            else if (dPercentagePremium > 0 && dPercentageOfferSpread > 0)
            {
                risk = 'E';
                return "Low";
            }
            else
            {
                risk = 'F';
                return "Low";
            }
        }

        #endregion

        #region Close

        /// <summary>
        /// Clears the reply, saves the window position through SetWindowsLocation, re-enables and
        /// activates the owner window when there is one, then removes the window from the windows
        /// dictionary and closes it.
        /// </summary>
        private void CloseWindowsOnEscape_Click(object e)
        {
            txtReply = string.Empty;
            mWindow = Application.Current.Windows.OfType<View.Auction.AuctionPending>().FirstOrDefault();
            CommonFunctions.SetWindowsLocation(mWindow);
            if (mWindow.Owner != null)
            {
                mWindow.Owner.IsEnabled = true;
                mWindow.Owner.Focus();
                mWindow.Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(mWindow?.Name);
            mWindow?.Close();
        }
        #endregion

        #region Best Five 

        /// <summary>
        /// Opens the best-five view for the double-clicked row's scrip. The code is also left in
        /// UtilityAuctionDetails.AuctionScripCode, and the pending window is re-registered in the
        /// windows dictionary before the call.
        /// </summary>
        private void DataGrid_DoubleClick()
        {
            if (SelectedRow != null)
            {
                UtilityAuctionDetails.AuctionScripCode = SelectedRow.ScripCode_l;
                if (!string.IsNullOrEmpty(UtilityAuctionDetails.AuctionScripCode))
                {
                    View.Auction.AuctionPending getWindow = Application.Current.Windows.OfType<View.Auction.AuctionPending>().FirstOrDefault();
                    if (getWindow != null)
                    {
                        CommonFunctions.RemoveFromWindowsDict(getWindow?.Name);
                        CommonFunctions.AddInWindowsDict(getWindow);
                    }
                    CommonFunctions.CallAuctionBestFiveUsingScripCode(Convert.ToInt32(UtilityAuctionDetails.AuctionScripCode));
                }

            }

        }
        #endregion

        #region checkvalidation
        /// <summary>
        /// True when at least one offer is selected. It also sets or clears the reply text, so
        /// calling it changes what the window shows.
        /// </summary>
        private bool CkeckValidation()
        {
            if (!((SelectedValue).Count > 0))
            {
                txtReply = "Please select Offer.";
                return false;
            }
            else
            {
                txtReply = string.Empty;
                return true;
            }
        }
        #endregion checkvalidation

        /// <summary>
        /// Creates the shared instance on first access. The constructor reads
        /// MainWindowVM.AuctionOrderMemory and subscribes to order responses, so that memory must
        /// exist before the first read of this property.
        /// </summary>
        public static AuctionPendingVM GetInstance
        {
            get
            {
                if (_getInstance == null)
                {
                    _getInstance = new AuctionPendingVM();
                }
                return _getInstance;
            }
        }

        /// <summary>
        /// Selecting a row copies its values into the edit fields and records the grid index;
        /// setting null clears the fields. UpdatePendingMemory sets it to null before it replaces
        /// or removes rows.
        /// </summary>
        public Auction_Pending_Model SelectedRow
        {

            get { return _SelectedRow; }
            set
            {
                _SelectedRow = value;

                if (value != null)
                {
                    UpdateFields();
                    if (mWindow != null)
                        dgIndex = mWindow.dataGrid.SelectedIndex;
                }
                else
                {
                    ClearFields();
                }
                NotifyPropertyChanged("SelectedRow");
            }
        }

        #region Observable Collections

        public ObservableCollection<Auction_Pending_Model> AuctionPendingCollection
        {
            get
            {
                return _auctionPendingCollection;
            }
            set
            {
                _auctionPendingCollection = value;
                NotifyPropertyChanged("AuctionPendingCollection");
            }
        }

        public Dictionary<int, string> LtpCutOofValues
        {
            get
            {
                return _ltpCutoof;
            }
            set
            {
                _ltpCutoof = value;
            }
        }

        public ObservableCollection<Auction_Pending_Model> SelectedValue
        {
            get { return _selectedValue; }
            set { _selectedValue = value; NotifyPropertyChanged("SelectedValue"); }
        }
        #endregion

        /// <summary>
        /// Builds the first rows by sending each offer in AuctionOrderMemory with status
        /// AuctionExists through UpdatePendingMemory, the same path live replies take. It then
        /// subscribes to AuctionOrderResponseReceived and, if the window is already open, wires the
        /// grid's key handling, applies the saved column profile and attaches SetColumnProfiling to
        /// LoadColumnProfiling so profile changes made in other places reach this grid.
        /// </summary>
        public AuctionPendingVM()
        {
            // ToList takes a snapshot of the values, so the loop works on a fixed list even if the
            // memory changes while it runs.
            foreach (AuctionOrderModel item in MainWindowVM.AuctionOrderMemory.Values.ToList())
            {
                if (item.InternalOrderStatus == Enumerations.OrderExecutionStatus.AuctionExists.ToString())
                {
                    UpdatePendingMemory(item, Enumerations.OrderExecutionStatus.AuctionExists.ToString());
                }
            }
            LtpCutOofValues = new Dictionary<int, string>();
            mWindow = Application.Current?.Windows.OfType<View.Auction.AuctionPending>().FirstOrDefault();
            // The handler is attached per constructed instance; with GetInstance only one instance
            // is built through that path.
            AuctionOrderBaseProcessor.AuctionOrderResponseReceived += UpdatePendingMemory;
            titleAuctionPending = CommonFunctions.Prepare_Auction_Window_Headers("Pending Auction Offers");
            if (mWindow != null)
            {
                CommonFunctions.SubscribeDatagridKeyEvents(mWindow.dataGrid, mWindow.textBox_Copy1, mWindow.textBox, null, null, null);
                SetColumnProfiling();
                LoadColumnProfiling += SetColumnProfiling;
            }
        }
        #region User Defined Methods

        /// <summary>
        /// Rate is copied as the formatted display string, e.g. "105.50", so the edit box starts
        /// with two decimals.
        /// </summary>
        public void UpdateFields()
        {
            if (SelectedRow != null)
            {
                txtScripId = SelectedRow.ScripId;
                txtQty = Convert.ToString(SelectedRow.OfferQuantity);
                txtRate = Convert.ToString(SelectedRow.Rate);
                txtShortClientId = SelectedRow.Client;
                txtReply = string.Empty;
            }
        }

        /// <summary>
        /// Runs on grid selection change: exactly one selected offer becomes SelectedRow, while
        /// zero or several selected offers clear the edit fields and leave SelectedRow as it was.
        /// </summary>
        private void UpdateDataGrid(object e)
        {
            if(SelectedValue.Count == 1)
            {
                SelectedRow = SelectedValue[0];
            }
            else
            {
                ClearFields();
            }
        }

        /// <summary>
        /// Handles each order response and dispatches on status. AuctionExists with reply code 0
        /// replaces the row with the same OrderKey, or for a new key adds it and refilters.
        /// AuctionTrade sets the executed quantity on the matching row. AuctionDeleted sent from
        /// this screen reports the reply, removes the row on success or stores the reply text on it
        /// otherwise, and then sends the next queued cancel. A successful deletion sent from any
        /// other screen only removes the row. Errors are logged, and the title count is rebuilt in
        /// finally.
        /// </summary>
        private void UpdatePendingMemory(object auctionOrderModel, string status)
        {
            try
            {
                if (!string.IsNullOrEmpty(status) && status == Enumerations.OrderExecutionStatus.AuctionExists.ToString())
                {
                    if (auctionOrderModel != null)
                    {
                        // The runtime type is checked by its simple name, so only objects whose
                        // type is named exactly AuctionOrderModel pass this test; a derived type
                        // with another name is not handled.
                        if (auctionOrderModel.GetType().Name == "AuctionOrderModel")
                        {
                            AuctionOrderModel oAuctionOrderModel = new AuctionOrderModel();
                            oAuctionOrderModel = auctionOrderModel as AuctionOrderModel;
                            Auction_Pending_Model objAuction_Pending_Model = new Auction_Pending_Model();
                            // Reply text reaches this window only for requests sent from it;
                            // replies to other screens clear it.
                            txtReply = oAuctionOrderModel.ScreenId == (int)ScreenId.AUCTION_PENDING ? oAuctionOrderModel.ReplyText_ca : string.Empty;
                            if (oAuctionOrderModel.ReplyCode_s == 0)
                            {
                                if (SelectedRow != null)
                                {
                                    SelectedRow = null;
                                }
                                objAuction_Pending_Model = AssignData(oAuctionOrderModel);
                                // An offer already listed is replaced at the same index, so it
                                // keeps its position in the collection.
                                if (AuctionPendingCollection.Any(x => x.OrderKey == oAuctionOrderModel.OrderKey_l))
                                {
                                    int index = AuctionPendingCollection.IndexOf(AuctionPendingCollection.Where(x => (x.OrderKey == oAuctionOrderModel.OrderKey_l)).FirstOrDefault());
                                    if (index != -1)
                                    {
                                        AuctionPendingCollection[index] = objAuction_Pending_Model;
                                    }
                                }
                                else
                                {
                                    AuctionPendingCollection?.Add(objAuction_Pending_Model);
                                    // FilterData rebuilds the whole list from AuctionOrderMemory
                                    // under the current scrip and client filters, so after this
                                    // call the rows are the filtered memory contents rather than
                                    // the collection that the line above added to.
                                    FilterData();
                                    if (!AuctionPendingCollection.Any(x => x.ScripCode_l == objAuction_Pending_Model.ScripCode_l))
                                    {
                                        AuctionDetVM.AuctionMemberQueryBF(oAuctionOrderModel.ScripCode_l);
                                    }
                                }
                            }
                        }
                    }
                }
                else if (!string.IsNullOrEmpty(status) && status == Enumerations.OrderExecutionStatus.AuctionTrade.ToString())
                {
                    if (auctionOrderModel != null)
                    {
                        if (auctionOrderModel.GetType().Name == "Auction_Trade_Model")
                        {
                            Model.Auction.Auction_Trade_Model oAuctionOrderModel = new Model.Auction.Auction_Trade_Model();
                            oAuctionOrderModel = auctionOrderModel as Model.Auction.Auction_Trade_Model;
                            // A trade is matched to a row through its Key against OrderKey. An
                            // empty ExeQty sets the executed quantity to 0, and a trade for an
                            // offer not in the grid changes nothing.
                            int index = AuctionPendingCollection.IndexOf(AuctionPendingCollection.Where(x => (x.OrderKey == oAuctionOrderModel.Key)).FirstOrDefault());
                            if (index != -1)
                            {
                                if (!string.IsNullOrEmpty(oAuctionOrderModel.ExeQty))
                                    AuctionPendingCollection[index].ExecQty_l = Convert.ToInt64(oAuctionOrderModel.ExeQty);
                                else
                                    AuctionPendingCollection[index].ExecQty_l = 0;
                            }
                        }
                    }
                }
                else if (!string.IsNullOrEmpty(status) && status == Enumerations.OrderExecutionStatus.AuctionDeleted.ToString())
                {
                    if (auctionOrderModel != null)
                    {
                        if (auctionOrderModel.GetType().Name == "AuctionOrderModel")
                        {
                            AuctionOrderModel oAuctionOrderModel = new AuctionOrderModel();
                            oAuctionOrderModel = auctionOrderModel as AuctionOrderModel;

                            if (oAuctionOrderModel.ScreenId == (int)ScreenId.AUCTION_PENDING)
                            {
                                txtReply = oAuctionOrderModel.ReplyText_ca;
                                if (oAuctionOrderModel.ReplyCode_s == 0)
                                {
                                    // OfferRemoveCount counts successful cancels since
                                    // RemoveSelectedOrder reset it. With three offers selected,
                                    // the second success gives "Selected: 3  Deleted: 2 //OFFERS
                                    // HAS CANCELLED."
                                    OfferRemoveCount++;
                                    if (SelectedValueCount > 1)
                                    {
                                        txtReply = string.Format("Selected: {0}  Deleted: {1} //OFFERS HAS CANCELLED.", SelectedValueCount, OfferRemoveCount);
                                    }
                                    if (SelectedRow != null)
                                    {
                                        SelectedRow = null;
                                    }
                                    RemoveData(oAuctionOrderModel);
                                }
                                else
                                {
                                    int index = AuctionPendingCollection.IndexOf(AuctionPendingCollection.Where(x => (x.OrderKey == oAuctionOrderModel.OrderKey_l)).FirstOrDefault());
                                    if (index != -1)
                                    {
                                        AuctionPendingCollection[index].Reply = oAuctionOrderModel.ReplyText_ca;
                                    }
                                }
                                // The next offer of a multi-select delete goes once this one is answered.
                                if (AuctionPendingOfferQueue.Contains(oAuctionOrderModel) && ++indexNo < AuctionPendingOfferQueue.Count)
                                    new AuctionOrderRequestProcessor(new DeleteAuctionOrder()).ProcessRequest((AuctionOrderModel)AuctionPendingOfferQueue[indexNo]);
                            }
                            // An offer cancelled from another screen leaves the list as well.
                            else if (oAuctionOrderModel.ReplyCode_s == 0)
                            {
                                RemoveData(oAuctionOrderModel);
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                ExceptionUtility.LogError(exp, -1);
            }
            finally
            {
                // The title is rebuilt from the base header with the row count inserted just
                // before its first colon: a header "A: B" with 4 rows becomes "A (Count : 4): B".
                // This needs the header to contain a colon.
                titleAuctionPending = CommonFunctions.Prepare_Auction_Window_Headers("Pending Auction Offers");
                int index = titleAuctionPending.IndexOf(':');
                titleAuctionPending = titleAuctionPending.Insert(index, " (Count : " + AuctionPendingCollection.Count.ToString() + ")");
            }
        }
        /// <summary>
        /// Applies an auction cut-off broadcast to every row of that instrument. The cut-off comes
        /// from the first best cut-off rate in hundredths, so 10425 becomes 104.25. When the spread
        /// test is non-zero, spread and risk are recomputed; otherwise the spread is blanked and
        /// the old risk is kept. LTP and premium are not changed, and no re-sort happens here.
        /// </summary>
        public void UpdateSelectivePendingMemory(BroadcastReceiver.AUCTIONMPBDETNFCAST obj)
        {
            if (obj != null)
            {
                // ToList never returns null, so the type pattern only gives the matching rows a
                // name; with no match the ForEach does nothing.
                if (AuctionPendingCollection.Where(w => w.ScripCode_l == Convert.ToString(obj.InstrumentCode_l)).ToList() is List<Auction_Pending_Model> aucPenCoolLst)
                {
                    aucPenCoolLst.ForEach(f =>
                    {
                        f.CutOffRate = obj.DetBestCutOffRates_sa[0].CutOffRate_l / Math.Pow(10, 2);
                        f.CutOff = string.Format("{0:0.00}", (obj.DetBestCutOffRates_sa[0].CutOffRate_l / Math.Pow(10, 2))).ToString();

                        if (CalculateOfferSpread(obj.DetBestCutOffRates_sa[0].CutOffRate_l, f.Rate_l, f.LastTradedPrice) != 0)
                        {
                            f.PercentageOfferSpread = string.Format("{0:0.00}", CalculateOfferSpread(f.CutOffRate, f.Rate_l, f.LastTradedPrice));
                            f.PercentOfferSpreadInDouble = CalculateOfferSpread(f.CutOffRate, f.Rate_l, f.LastTradedPrice);
                            char risk;
                            f.RiskCategoryLevel = RiskCalculator(f.PercentagePremium, f.PercentageOfferSpread, out risk);
                            f.Risk = risk;
                        }
                        else
                        {
                            f.PercentageOfferSpread = string.Empty;
                            f.PercentOfferSpreadInDouble = 0;
                        }
                    });
                }
            }
        }

        private void ClearFields()
        {
            txtScripId = string.Empty;
            txtQty = string.Empty;
            txtRate = string.Empty;
            txtShortClientId = string.Empty;
        }

        /// <summary>
        /// Removes the first row whose OrderKey matches; when the list is empty or has no such key,
        /// nothing changes.
        /// </summary>
        private void RemoveData(AuctionOrderModel oAuctionOrderModel)
        {
            if (AuctionPendingCollection != null && AuctionPendingCollection.Count > 0)
            {
                if (AuctionPendingCollection.Any(x => x.OrderKey == oAuctionOrderModel.OrderKey_l))
                {
                    int index = AuctionPendingCollection.IndexOf(AuctionPendingCollection.Where(x => x.OrderKey == oAuctionOrderModel.OrderKey_l).FirstOrDefault());
                    if (index != -1)
                    {
                        AuctionPendingCollection.RemoveAt(index);
                    }
                }
            }
        }

        /// <summary>
        /// Bound to the filter boxes losing focus: refilters, and when the parameter is the string
        /// "FocusDatagrid" also moves keyboard focus to the grid.
        /// </summary>
        private void OnLostFocus(object e)
        {
            FilterData();
            if (e != null)
            {
                if (e.ToString() == "FocusDatagrid")
                {
                    if (mWindow != null)
                    {
                        mWindow.dataGrid.Focus();
                    }
                }
            }
        }
        /// <summary>
        /// Rebuilds the rows from scratch: FilterBeforeAdd swaps in an empty collection and returns
        /// the matching pending offers, each of which is converted by AssignData and added, then
        /// the title count is refreshed and the reply cleared. If AuctionOrderMemory is null the
        /// query cannot run, so the exception is logged and the list is left empty.
        /// </summary>
        public void FilterData()
        {
            try
            {
                IEnumerable<AuctionOrderModel> pendingOffers = FilterBeforeAdd();

                foreach (AuctionOrderModel oAuctionOrderModel in pendingOffers.Where(x => x.InternalOrderStatus == Enumerations.OrderExecutionStatus.AuctionExists.ToString()).ToList())
                {
                    Auction_Pending_Model objAuction_Pending_Model = new Model.Auction.Auction_Pending_Model();
                    objAuction_Pending_Model = AssignData(oAuctionOrderModel);
                    AuctionPendingCollection.Add(objAuction_Pending_Model);
                }
                titleAuctionPending = CommonFunctions.Prepare_Auction_Window_Headers("Pending Auction Offers");
                int index = titleAuctionPending.IndexOf(':');
                titleAuctionPending = titleAuctionPending.Insert(index, " (Count : " + AuctionPendingCollection.Count.ToString() + ")");
                txtReply = string.Empty;
            }
            catch (Exception exp)
            {
                ExceptionUtility.LogError(exp, -1);
            }
        }
        /// <summary>
        /// Both filters are case-insensitive prefix matches on trimmed text, and an empty filter
        /// matches everything. When the scrip filter parses as an int it goes through Int64 and is
        /// matched against the scrip code, so "0042" matches codes starting with 42. Otherwise it
        /// is matched against the scrip id, so "AB" matches ids starting with AB. The client filter
        /// is matched against ClientId_ca in both cases.
        /// </summary>
        private IEnumerable<AuctionOrderModel> FilterBeforeAdd()
        {
            bool canConvert = CheckIfNumber(ScripCodeFilterTxt);

            // Side effect: the bound rows collection is replaced here, before any filtering, and
            // the change is announced through the property setter.
            AuctionPendingCollection = new ObservableCollection<Auction_Pending_Model>();

            IEnumerable<AuctionOrderModel> pendingOffers = MainWindowVM.AuctionOrderMemory?.Values.Where(x => x.InternalOrderStatus == Enumerations.OrderExecutionStatus.AuctionExists.ToString());

            if (canConvert)
            {
                Int64 ScripCode = 0;
                ScripCode = Convert.ToInt64(ScripCodeFilterTxt);
                pendingOffers = pendingOffers?.Where(x =>
                            (!string.IsNullOrEmpty(ClientIDFilterTxt)
                            ? x.ClientId_ca.Trim().ToUpper().StartsWith(ClientIDFilterTxt.Trim().ToUpper())
                            : true
                            ) &&
                            (!string.IsNullOrEmpty(ScripCodeFilterTxt)
                            ? x.ScripCode_l.ToString().Trim().ToUpper().StartsWith(ScripCode.ToString().Trim().ToUpper())
                            : true
                            )).ToList();
            }
            else
            {
                pendingOffers = pendingOffers?.Where(x =>
                            (!string.IsNullOrEmpty(ClientIDFilterTxt)
                            ? x.ClientId_ca.Trim().ToUpper().StartsWith(ClientIDFilterTxt.Trim().ToUpper())
                            : true
                            ) &&
                            (!string.IsNullOrEmpty(ScripCodeFilterTxt)
                            ? x.ScripId_ca.ToString().Trim().ToUpper().StartsWith(ScripCodeFilterTxt.Trim().ToUpper())
                            : true
                            )).ToList();
            }
            return pendingOffers;
        }

        /// <summary>
        /// Numeric only within the int range: "99999999999" fails and is treated as scrip id text,
        /// and null or empty also fails.
        /// </summary>
        private bool CheckIfNumber(string strtoCheck)
        {
            int i = 0;
            return int.TryParse(strtoCheck, out i);
        }

        /// <summary>
        /// Sends a modify request for the one selected offer using the edited quantity, rate and
        /// client. Checks run in order: quantity, price, client id, trader entitlement, then order
        /// settings, and the first failure ends the call with its message. An "ORDER WARNING" asks
        /// whether to continue; any other settings failure is shown as an error. Several selected
        /// rows clear the selection with a message, and no selection gives "No Offer selected." The
        /// reply comes back through UpdatePendingMemory.
        /// </summary>
        private void ModifySelectedOrder()
        {
            if (SelectedRow != null && SelectedValue.Count == 1)
            {
                try
                {
                    AuctionOrderRequestProcessor orderRequestProcessor = new AuctionOrderRequestProcessor(new ModifyAuctionOrder());
                    string orderKey = SelectedRow.OrderKey;
                    AuctionOrderModel oAuctionOrderModel = new AuctionOrderModel();
                    string rate = txtRate?.TrimStart().TrimEnd();
                    string qty = txtQty?.TrimStart().TrimEnd();
                    // The client entered is trimmed and upper-cased. If it matches a short or
                    // complete id in the client profiling list, the complete id is used; otherwise
                    // the trimmed, upper-cased text is sent.
                    string ClientID = !string.IsNullOrEmpty(txtShortClientId) ? txtShortClientId?.TrimStart().TrimEnd().ToUpper() : txtShortClientId;
                    if (!string.IsNullOrEmpty(ClientID))
                    {
                        if (ClientProfilingVM.GetInstance.ObjClientCollection.Any(y => y.ShortClientId == ClientID) || ClientProfilingVM.GetInstance.ObjClientCollection.Any(y => y.CompleteClientId == ClientID))
                            ClientID = ClientProfilingVM.GetInstance.ObjClientCollection.Where(x => x.ShortClientId == ClientID || x.CompleteClientId == ClientID).FirstOrDefault().CompleteClientId;
                        else
                            ClientID = txtShortClientId.TrimStart().TrimEnd().ToUpper();                        
                    }                   

                    Validate_Message = string.Empty;
                    Validations.ValidateQuantity1(SelectedRow.ScripCode_l, qty, ref Validate_Message, ref Message_Category);
                    if (Validate_Message != string.Empty)
                    {
                        txtReply = Validate_Message;
                        return;
                    }
                    Validations.ValidateAuctionPrice1(SelectedRow.ScripCode_l, rate, ref Validate_Message, ref Message_Category, 'R');
                    if (Validate_Message != string.Empty)
                    {
                        txtReply = Validate_Message;
                        return;
                    }
                    Validations.ValidateClientID1(ClientID, ref Validate_Message, ref Message_Category);
                    if (Validate_Message != string.Empty)
                    {
                        txtReply = Validate_Message;
                        return;
                    }
                    oAuctionOrderModel.ScripCode_l = Convert.ToInt32(SelectedRow.ScripCode_l);
                    oAuctionOrderModel.ScripId_ca = SelectedRow.ScripId;
                    oAuctionOrderModel.OrderKey_l = orderKey;
                    oAuctionOrderModel.ScreenId = (int)ScreenId.AUCTION_PENDING;
                    // Message tag, offer id, delivery type and scrip name are taken from the
                    // stored order, so the key must still be in AuctionOrderMemory; if it is not,
                    // the indexer throws and the catch logs the error.
                    oAuctionOrderModel.MessageTag = MainWindowVM.AuctionOrderMemory[orderKey].MessageTag;
                    oAuctionOrderModel.OfferQty_l = Convert.ToInt32(qty);
                    // The rate is sent in hundredths. Convert.ToInt32 rounds to the nearest
                    // integer, so 105.25 whose product comes out as 10524.999… is still sent as
                    // 10525.
                    double reqRate = Convert.ToDouble(rate) * 100;
                    oAuctionOrderModel.OfferRate_l = Convert.ToInt32(reqRate);
                    oAuctionOrderModel.OfferId_l = MainWindowVM.AuctionOrderMemory[SelectedRow.OrderKey].OfferId_l;
                    oAuctionOrderModel.NoticeNo_ca = UtilityAuctionDetails.GetInstance.AuctionNoticeNo;
                    if (string.IsNullOrEmpty(MainWindowVM.AuctionOrderMemory[orderKey].DelvType_ca))
                        oAuctionOrderModel.DelvType_ca = "";
                    else
                        oAuctionOrderModel.DelvType_ca = MainWindowVM.AuctionOrderMemory[orderKey].DelvType_ca;
                    oAuctionOrderModel.ScripName_ca = MainWindowVM.AuctionOrderMemory[orderKey].ScripName_ca;
                    oAuctionOrderModel.ClientId_ca = ClientID;
                   
                    Validate_Message = string.Empty;
                    bool validateTraderEntitlement = Validations.TraderEntitlementValidations(oAuctionOrderModel, ref Validate_Message, ConstantMessages.AuctionPending);
                    if (!validateTraderEntitlement)
                    {
                        txtReply = Validate_Message;
                        return;
                    }

                    bool bValidateOrder = Validations.OrderSettingValidationForShortClient_Auction(oAuctionOrderModel, ref Validate_Message, ref Message_Category);
                    if (!bValidateOrder)
                    {
                        if (Message_Category == "ORDER WARNING")
                        {
                            Validate_Message += "\nDo you wish to continue?";
                            MessageBoxResult result = MessageBox.Show(Validate_Message, "WARNING", MessageBoxButton.YesNo, MessageBoxImage.Question);
                            if (MessageBoxResult.No == result)
                            {
                                return;
                            }
                        }
                        else
                        {
                            MessageBox.Show(Validate_Message, "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                            return;
                        }
                    }
                    orderRequestProcessor.ProcessRequest(oAuctionOrderModel);
                }
                catch (System.Exception ex)
                {
                    ExceptionUtility.LogError(ex, -1);
                }
            }
            else if (SelectedValue != null && SelectedValue.Count > 1)
            {
                // Clearing SelectedValue and unselecting the grid cells keeps the model and the
                // grid in step before the message is shown.
                ClearSelectedValue();
                DataGrid dataGrid = Application.Current.Windows.OfType<View.Auction.AuctionPending>().FirstOrDefault().dataGrid;
                dataGrid.UnselectAllCells();
                txtReply = "Multiple orders cannot be changed.";
            }
            else
            {
                txtReply = "No Offer selected.";
            }
        }

        private void ClearSelectedValue()
        {
            SelectedValue.Clear();
        }

        /// <summary>
        /// Builds the cancel queue from the selected offers and sends the first request; each
        /// reply sends the next (UpdatePendingMemory). Offers no longer in memory are skipped, and
        /// their ids are reported in the reply.
        /// </summary>
        private void RemoveSelectedOrder()
        {
            OfferRemoveCount = 0;
            if (!((SelectedValue).Count > 0))
            {
                txtReply = "No Offer selected.";
            }
            else
            {
                // Resetting the position and queue starts a fresh batch; UpdatePendingMemory
                // advances indexNo only for replies whose model is in this queue.
                indexNo = 0;
                AuctionPendingOfferQueue?.Clear();
                AuctionOrderRequestProcessor orderRequestProcessor = new AuctionOrderRequestProcessor(new DeleteAuctionOrder());

                SelectedValueCount = SelectedValue.Count;

                foreach (Auction_Pending_Model auctionPendingOrder in SelectedValue)
                {
                    AuctionOrderModel pendingDeleteOrder = new AuctionOrderModel();
                    // TryGetValue leaves pendingDeleteOrder null when the key is missing, and the
                    // check below relies on that. The returned object gets the cancel fields set
                    // and is what goes into the queue.
                    MainWindowVM.AuctionOrderMemory.TryGetValue(auctionPendingOrder.OrderKey, out pendingDeleteOrder);
                    if (pendingDeleteOrder != null)
                    {
                        pendingDeleteOrder.ScripCode_l = Convert.ToInt32(auctionPendingOrder.ScripCode_l);
                        pendingDeleteOrder.MessageTag = MainWindowVM.AuctionOrderMemory[auctionPendingOrder.OrderKey].MessageTag;
                        pendingDeleteOrder.OfferId_l = MainWindowVM.AuctionOrderMemory[auctionPendingOrder.OrderKey].OfferId_l;
                        pendingDeleteOrder.NoticeNo_ca = UtilityAuctionDetails.GetInstance.AuctionNoticeNo;
                        pendingDeleteOrder.IsAuctionBatchOrder = false;
                        pendingDeleteOrder.ScreenId = (int)ScreenId.AUCTION_PENDING;                        
                        AuctionPendingOfferQueue.Add(pendingDeleteOrder);
                    }
                    else
                    {
                        // Each missing offer overwrites the reply, so only the last missing id is
                        // shown.
                        txtReply = "Can't find Offer " + auctionPendingOrder.Id + ".";
                    }
                }
                if (AuctionPendingOfferQueue.Count > 0)
                {
                    // Only the first request is sent now; each following one is sent when the
                    // previous one is answered.
                    orderRequestProcessor.ProcessRequest((AuctionOrderModel)AuctionPendingOfferQueue[0]);
                }

            }
        }
        /// <summary>
        /// Steps the rate box up or down on the arrow keys, only while that box has focus. The
        /// current text is validated first, and an invalid price is reported instead of being
        /// stepped; the step itself is worked out by CommonFunctions.AuctionRateKeyFunction for the
        /// scrip. With no row selected the reply asks for a scrip, and a scrip code of 0 or less
        /// does nothing.
        /// </summary>
        public void AuctionRateKeyCommandClick(object e)
        {
            if (mWindow == null)
                mWindow = Application.Current.Windows.OfType<View.Auction.AuctionPending>().FirstOrDefault();
            Int64 ScripCode = 0;
            string message = string.Empty;
            string message_category = string.Empty;
            if (SelectedRow != null)
            {
                if (!(Convert.ToInt64(SelectedRow.ScripCode_l) > 0))
                    return;
                ScripCode = Convert.ToInt64(SelectedRow.ScripCode_l);
            }
            else
            {
                txtReply = "No Scrip Selected";
                return;
            }

            // Without focus on the rate box the key press changes nothing.
            if (mWindow.textBox_Copy2.IsFocused)
            {
                Validations.ValidateAuctionPrice1(Convert.ToString(ScripCode), mWindow.textBox_Copy2.Text, ref message, ref message_category, 'R');
                if (message != string.Empty)
                    txtReply = message;
                else if (Convert.ToString(e) == "Up")
                    mWindow.textBox_Copy2.Text = CommonFunctions.AuctionRateKeyFunction(mWindow.textBox_Copy2.Text, ScripCode, "Up");
                else if (Convert.ToString(e) == "Down")
                    mWindow.textBox_Copy2.Text = CommonFunctions.AuctionRateKeyFunction(mWindow.textBox_Copy2.Text, ScripCode, "Down");
            }
        }
        /// <summary>
        /// Steps the quantity box by the scrip's market lot from AuctionMaster and, unlike the rate
        /// key, does so whether or not the box has focus. Text that does not parse counts as 0, so
        /// Up gives exactly one lot.
        /// </summary>
        public void AuctionQtyKeyCommandClick(object e)
        {
            if (mWindow == null)
                mWindow = Application.Current.Windows.OfType<View.Auction.AuctionPending>().FirstOrDefault();
            Int64 ScripCode = 0;
            string message = String.Empty;
            int lotSize = 0;
            Int64 Qty = 0;
            txtReply = string.Empty;
            Int64.TryParse(mWindow.textBox.Text, out Qty);
            if (SelectedRow != null)
            {
                if (!(Convert.ToInt64(SelectedRow.ScripCode_l) > 0))
                    return;
                ScripCode = Convert.ToInt64(SelectedRow.ScripCode_l);
            }
            else
            {
                txtReply = "No Scrip Selected";
                return;
            }
            lotSize = MainWindowVM.AuctionMaster[Convert.ToInt32(ScripCode)].MktLot_l;
            // Down that reaches 0 or below resets to one lot: with a lot of 50, 120 becomes 70, 70
            // becomes 20, and 30 becomes -20, which is raised to 50.
            if (Convert.ToString(e) == "Up")
                Qty = Qty + lotSize;
            else if (Convert.ToString(e) == "Down")
            {
                Qty = Qty - lotSize;
                if (!(Qty > 0))
                {
                    Qty = lotSize;
                }
            }
            mWindow.textBox.Text = Convert.ToString(Qty);
        }


        /// <summary>
        /// Turns a stored order into a grid row. Rates are held in hundredths, so OfferRate_l 10550
        /// shows as "105.50", while Rate_l keeps the raw value for the calculators. Cut-off, LTP,
        /// premium, spread and risk follow the same rules as RiskRefreshOnGrid.
        /// </summary>
        private Auction_Pending_Model AssignData(AuctionOrderModel oAuctionOrderModel)
        {
            Auction_Pending_Model objAuction_Pending_Model = new Auction_Pending_Model();
            objAuction_Pending_Model.ScripId = oAuctionOrderModel.ScripId_ca;
            objAuction_Pending_Model.ScripCode_l = Convert.ToString(oAuctionOrderModel.ScripCode_l);
            objAuction_Pending_Model.OfferQuantity = oAuctionOrderModel.OfferQty_l;
            objAuction_Pending_Model.OrderKey = oAuctionOrderModel.OrderKey_l;
            objAuction_Pending_Model.ExecQty_l = oAuctionOrderModel.ExecQty_l;
            objAuction_Pending_Model.Filler_s = oAuctionOrderModel.Filler_ca;
            objAuction_Pending_Model.Rate = string.Format("{0:0.00}", Convert.ToDecimal(oAuctionOrderModel.OfferRate_l / Math.Pow(10, 2))).ToString();
            objAuction_Pending_Model.Rate_l = oAuctionOrderModel.OfferRate_l;

            // Unlike RiskRefreshOnGrid, the deviation is formatted even when it is 0, so a new row
            // shows "0.00" where a refresh would leave the cell blank.
            objAuction_Pending_Model.Deviation = string.Format("{0:0.00}", CalculateDeviation(objAuction_Pending_Model.Rate_l, oAuctionOrderModel.ScripCode_l));
            objAuction_Pending_Model.DeviationInDouble = CalculateDeviation(objAuction_Pending_Model.Rate_l, oAuctionOrderModel.ScripCode_l);

            if (BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDictAuction != null && BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDictAuction.ContainsKey(oAuctionOrderModel.ScripCode_l))
            {
                objAuction_Pending_Model.CutOff = string.Format("{0:0.00}", Convert.ToDecimal(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDictAuction[oAuctionOrderModel.ScripCode_l].DetBestCutOffRates_sa[0].CutOffRate_l / Math.Pow(10, 2))).ToString();
                objAuction_Pending_Model.CutOffRate = BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDictAuction[oAuctionOrderModel.ScripCode_l].DetBestCutOffRates_sa[0].CutOffRate_l / Math.Pow(10, 2);
            }
            else
            {
                objAuction_Pending_Model.CutOff = "";
                objAuction_Pending_Model.CutOffRate = 0;
            }
            if (CommonFunctions.GetLTPBCast(oAuctionOrderModel.ScripCode_l) != "0" && !string.IsNullOrEmpty(CommonFunctions.GetLTPBCast(oAuctionOrderModel.ScripCode_l)))
            {
                if ("0.00" == CommonFunctions.GetLTPBCast(oAuctionOrderModel.ScripCode_l))
                {
                    objAuction_Pending_Model.LTP = string.Empty;
                }
                else
                {
                    objAuction_Pending_Model.LTP = CommonFunctions.GetLTPBCast(oAuctionOrderModel.ScripCode_l);
                }
                if (BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(oAuctionOrderModel.ScripCode_l))
                    objAuction_Pending_Model.LastTradedPrice = BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[oAuctionOrderModel.ScripCode_l].LastTradeRate_l / Math.Pow(10, 2);
            }
            else
            {
                objAuction_Pending_Model.LTP = string.Empty;
                objAuction_Pending_Model.LastTradedPrice = 0;
            }


            if (CalculatePercentagePremium(objAuction_Pending_Model.Rate_l, objAuction_Pending_Model.LastTradedPrice) != 0)
            {
                objAuction_Pending_Model.PercentagePremium = string.Format("{0:0.00}", CalculatePercentagePremium(objAuction_Pending_Model.Rate_l, objAuction_Pending_Model.LastTradedPrice));
                objAuction_Pending_Model.percentagePremiumInDouble = CalculatePercentagePremium(objAuction_Pending_Model.Rate_l, objAuction_Pending_Model.LastTradedPrice);

                objAuction_Pending_Model.PercentageOfferSpread = string.Format("{0:0.00}", CalculateOfferSpread(objAuction_Pending_Model.CutOffRate, objAuction_Pending_Model.Rate_l, objAuction_Pending_Model.LastTradedPrice));
                objAuction_Pending_Model.PercentOfferSpreadInDouble = CalculateOfferSpread(objAuction_Pending_Model.CutOffRate, objAuction_Pending_Model.Rate_l, objAuction_Pending_Model.LastTradedPrice);
            }
            else
            {
                objAuction_Pending_Model.PercentagePremium = string.Empty;
                objAuction_Pending_Model.percentagePremiumInDouble = 0;
                objAuction_Pending_Model.PercentageOfferSpread = string.Empty;
                objAuction_Pending_Model.PercentOfferSpreadInDouble = 0;
            }



            objAuction_Pending_Model.Client = oAuctionOrderModel.ClientId_ca;
            // Convert.ToDateTime throws on text it cannot parse; both callers of this method catch
            // and log the exception.
            objAuction_Pending_Model.Time = Convert.ToDateTime(oAuctionOrderModel.Time);
            objAuction_Pending_Model.Id = Convert.ToString(oAuctionOrderModel.OfferId_l);

            if (string.IsNullOrEmpty(objAuction_Pending_Model.LTP))
            {
                objAuction_Pending_Model.RiskCategoryLevel = "";
            }
            else
            {
                char risk;
                objAuction_Pending_Model.RiskCategoryLevel = RiskCalculator(objAuction_Pending_Model.PercentagePremium,
                    objAuction_Pending_Model.PercentageOfferSpread, out risk);
                objAuction_Pending_Model.Risk = risk;
            }
            return objAuction_Pending_Model;
        }


        /// <summary>
        /// OfferRate is in hundredths and EquityLtp in whole units, so the LTP is scaled by 100
        /// first. Example: a rate of 10500 with an LTP of 100.00 gives (10500 - 10000) / 10000 ×
        /// 100 = 5. If either input is 0 the result is 0, which callers treat as no premium.
        /// </summary>
        public double CalculatePercentagePremium(int OfferRate, double EquityLtp)
        {
            if (!(EquityLtp == 0 || OfferRate == 0))
            {
                EquityLtp = EquityLtp * 100;
                return ((OfferRate - EquityLtp) / EquityLtp) * 100;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Percent distance of the offer rate from the scrip's ClosingRate_l in AuctionMaster, with
        /// both values used as stored: 10500 against 10000 gives 10500 / 10000 × 100 - 100 = 5. A
        /// zero rate, an unknown scrip or a zero closing rate returns 0.
        /// </summary>
        public double CalculateDeviation(int OfferRate, int ScripCode)
        {
            if (OfferRate == 0 || !MainWindowVM.AuctionMaster.ContainsKey(ScripCode))
            {
                return 0;
            }
            else
            {
                if (MainWindowVM.AuctionMaster[ScripCode].ClosingRate_l != 0)
                {
                    return ((Convert.ToDouble(OfferRate) / MainWindowVM.AuctionMaster[ScripCode].ClosingRate_l) * 100 - 100);
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// CutOffRate and Ltp arrive in whole units and are scaled to hundredths to match
        /// OfferRate. Example: a cut-off of 104.00, a rate of 10500 and an LTP of 100.00 give
        /// (10400 - 10500) / 10000 × 100 = -1, so the result is negative when the offer is above
        /// the cut-off. Any zero input returns 0.
        /// </summary>
        public double CalculateOfferSpread(double CutOffRate, int OfferRate, double Ltp)
        {
            CutOffRate = CutOffRate * 100;
            Ltp = Ltp * 100;
            if (!(Ltp == 0 || OfferRate == 0 || CutOffRate == 0))
            {
                return ((CutOffRate - OfferRate) / Ltp) * 100;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Forwards the key name passed as the parameter to CommonFunctions.HomeEndSelection for
        /// the window's grid, after looking up the window if it is not yet cached.
        /// </summary>
        private void GridSelection_Click(object e)
        {
            if (mWindow == null)
                mWindow = Application.Current.Windows.OfType<View.Auction.AuctionPending>().FirstOrDefault();

            if (!string.IsNullOrEmpty(e.ToString()))
            {
                CommonFunctions.HomeEndSelection(mWindow.dataGrid, e.ToString());
            }
        }

        /// <summary>
        /// Applies a last-traded-price broadcast to every row of that scrip. The LTP text is the
        /// unformatted quotient, so 10050 shows as "100.5". Premium and spread are recomputed and
        /// always formatted, so a zero shows "0.00" instead of blank. Risk and sort order are not
        /// updated here; RiskRefreshOnGrid does that.
        /// </summary>
        internal void UpdateLTP(BroadcastReceiver.ScripDetails br)
        {
            if (AuctionPendingCollection.Where(z => z.ScripCode_l == Convert.ToString(br.ScripCode_l)).ToList() is List<Auction_Pending_Model> aucPenCoolLst)
            {
                aucPenCoolLst.ForEach(x =>
                {
                    x.LTP = (br.LastTradeRate_l / Math.Pow(10, 2)).ToString();
                    x.LastTradedPrice = br.LastTradeRate_l / Math.Pow(10, 2);
                    x.PercentagePremium = string.Format("{0:0.00}", CalculatePercentagePremium(x.Rate_l, x.LastTradedPrice));
                    x.percentagePremiumInDouble = CalculatePercentagePremium(x.Rate_l, x.LastTradedPrice);
                    x.PercentageOfferSpread = string.Format("{0:0.00}", CalculateOfferSpread(x.CutOffRate, x.Rate_l, x.LastTradedPrice));
                    x.PercentOfferSpreadInDouble = CalculateOfferSpread(x.CutOffRate, x.Rate_l, x.LastTradedPrice);
                });
            }
        }

        private ObservableCollection<string> _AddSubMenuProfile = null;
        public ObservableCollection<string> AddSubMenuProfile
        {
            get { return _AddSubMenuProfile; }
            set
            {
                _AddSubMenuProfile = value;
                NotifyPropertyChanged("AddSubMenuProfile");

            }
        }

        /// <summary>
        /// Applies the user's default profile for this screen when
        /// CheckUserDefaultProfilePresentOrNNot returns a name, and the exchange "DEFAULT" layout
        /// when it returns empty.
        /// </summary>
        public void SetColumnProfiling()
        {
            string ChkUsrPrfNm = ColumnProfilingVM.CheckUserDefaultProfilePresentOrNNot(_columnProfiling);

            if (ChkUsrPrfNm.Equals(string.Empty) || string.IsNullOrEmpty(ChkUsrPrfNm))
                GetProfileForWindow("DEFAULT");
            else
                GetProfileForWindow(ChkUsrPrfNm);
        }

        /// <summary>
        /// Refills the profile submenu from LoadColumnProfileForWindows. After it is first created,
        /// the same collection instance is cleared and refilled, so the bound menu keeps its
        /// source.
        /// </summary>
        private void Load_Column_Profile()
        {
            if (AddSubMenuProfile == null) AddSubMenuProfile = new ObservableCollection<string>();
            AddSubMenuProfile.Clear();

            ObservableCollection<string> addSubProfile = CommonFunctions.LoadColumnProfileForWindows(_columnProfiling);
            foreach (string profileName in addSubProfile)
            {
                AddSubMenuProfile.Add(profileName);
            }


        }
        /// <summary>
        /// The command parameter is the routed event. The clicked menu item's header is taken as
        /// the profile name, stored in the static SelectedProfilename and applied through
        /// GetProfileForWindow.
        /// </summary>
        public void OnSubmenuSelection(object sender)
        {
            var item = sender as RoutedEventArgs;
            SelectedProfilename = ((HeaderedItemsControl)item.OriginalSource).Header.ToString();

            ColumnProfilingVM.FetchColumnsFromMemory(SelectedProfilename, _columnProfiling);
            ObservableCollection<ColumnProfilingModel> colProfile = new ObservableCollection<ColumnProfilingModel>();
            colProfile = ColumnProfilingVM.FetchedColumnsFromMemory;

            List<string> ColPriorityVal = new List<string>();

            for (int i = 0; i < colProfile.Count; i++)
            {
                var getColProfileNm = colProfile.Select(x => x.ColProfile).FirstOrDefault();

                if (SelectedProfilename == getColProfileNm)
                {
                    ColPriorityVal.Add(colProfile[i].ColumnName);
                }
            }
            GetProfileForWindow(SelectedProfilename);
        }


        /// <summary>
        /// Lays out the grid from a stored profile. With a default profile present, "DEFAULT" or an
        /// empty name loads the rows flagged as the user's default ("USERDEFAULT"); without one it
        /// loads the exchange master list. Any other name loads that named profile. Needs the
        /// pending window to be open, and errors are logged.
        /// </summary>
        private void GetProfileForWindow(string DefProfileName)
        {
            try
            {
                MasterSharedMemory.oDataAccessLayer.Connect((int)ConnectionServer.FromMaster);
                MasterSharedMemory.oDataAccessLayer.OpenConnection((int)ConnectionServer.FromMaster);
                MasterSharedMemory.oDataAccessLayer1.Connect((int)ConnectionServer.ToMaster);
                MasterSharedMemory.oDataAccessLayer1.OpenConnection((int)ConnectionServer.ToMaster);
                DataGrid dataGrid = null;
                dataGrid = Application.Current.Windows.OfType<View.Auction.AuctionPending>().FirstOrDefault().dataGrid;
                bool defaultProfileExists = CommonFunctions.CheckForDefaultProfile(_columnProfiling);
                if (oDataAccessLayer1 == null) oDataAccessLayer1 = new DataAccessLayer();

                if (defaultProfileExists)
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

                // Every column is hidden first, so only columns named by the profile end up
                // visible.
                ObservableCollection<DataGridColumn> gridCollection = dataGrid.Columns;
                foreach (var column in gridCollection)
                {
                    column.Visibility = System.Windows.Visibility.Hidden;
                }

                int DisplayIndex = 0;
                // Read order sets display order: the first row read is placed at index 0, the next
                // at 1, and so on. The index also advances when a row names no grid column. A
                // blank width leaves the default of 30.
                while (obSQLiteDataReader.Read())
                {
                    string ColName = string.Empty;
                    int width = 30;
                    if (ProfileNm == "DEFAULT")
                    {
                        ColName = obSQLiteDataReader["FieldName"]?.ToString().Trim();
                        var s = oSQLiteDataReader["Width"]?.ToString().Trim();
                        if (!string.IsNullOrEmpty(s)) width = Convert.ToInt32(s);
                    }
                    else
                    {
                        ColName = obSQLiteDataReader["ColumnName"]?.ToString().Trim();
                        var s = obSQLiteDataReader["Width"]?.ToString().Trim();
                        if (!string.IsNullOrEmpty(s)) width = Convert.ToInt32(s);
                    }
                    string ColumnName = string.Empty;
                    try
                    {
                        // Stored names may wrap the header in parentheses: "Offer Rate(Rate)"
                        // yields "Rate". A name without "(" makes the [1] index throw, and the
                        // catch falls back to the whole name.
                        ColumnName = ColName.Split('(')[1].Split(')')[0];
                    }
                    catch (Exception)
                    {
                        ColumnName = ColName;
                    }
                    DataGridColumn column = null;
                    // A grid column with a null header would throw inside the lookup; that profile
                    // row is then skipped without advancing the display index.
                    try
                    {
                        column = dataGrid.Columns.Where(x => x.Header.ToString() == ColumnName)
                            .FirstOrDefault();
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                    if (column != null)
                    {
                        column.Visibility = System.Windows.Visibility.Visible;
                        column.DisplayIndex = DisplayIndex;
                        column.Width = width;
                    }
                    DisplayIndex = DisplayIndex + 1;
                }
            }
            catch (Exception exp)
            {
                ExceptionUtility.LogError(exp, -1);
            }
            finally
            {
                // Connections are closed only when both static layers exist; then every SQLite
                // connection pool is cleared, so no pooled connection stays open.
                if (oDataAccessLayer != null && oDataAccessLayer1 != null)
                {
                    oDataAccessLayer.CloseConnection((int)ConnectionServer.FromMaster);
                    oDataAccessLayer1.CloseConnection((int)ConnectionServer.ToMaster);
                    MasterSharedMemory.oDataAccessLayer.CloseConnection((int)ConnectionServer.FromMaster);
                    MasterSharedMemory.oDataAccessLayer1.CloseConnection((int)ConnectionServer.ToMaster);
                    SQLiteConnection.ClearAllPools();
                }
            }
        }
        /// <summary>
        /// Returns an open reader for one of three queries: the exchange column list for "DEFAULT"
        /// or an empty name, rows flagged DefProfile true for "USERDEFAULT", or otherwise the rows
        /// of the named profile, with each single quote in the name doubled inside the SQL literal.
        /// The reader is also kept in oSQLiteDataReader. On an exception the error is logged and
        /// whatever oSQLiteDataReader already held is returned.
        /// </summary>
        private SQLiteDataReader ExecuteUserDefaultProfile(string ProfileNm)
        {
            string str = string.Empty;
            try
            {
                if (oDataAccessLayer == null) oDataAccessLayer = new DataAccessLayer();
                if (ProfileNm == string.Empty || ProfileNm == "DEFAULT")
                {
                    oDataAccessLayer.OpenConnection((int)ConnectionServer.FromMaster);
                    str = "SELECT distinct(FieldName),Width FROM MASTER_COLUMN_LIST where (FEColumns='1' OR FEColumns='3') " +
                          " AND (DefaultColumns=='1' OR DefaultColumns=='2') AND ScreenName='Auction Pending Order'";
                    oSQLiteDataReader = oDataAccessLayer.ExecuteDataReader((int)ConnectionServer.FromMaster, str, CommandType.Text, null);
                }
                else if (ProfileNm == "USERDEFAULT")
                {
                    oDataAccessLayer1.OpenConnection((int)ConnectionServer.ToMaster);
                    str = "SELECT distinct(ColumnName),Width FROM USER_DEFINED_PROFILE where MemberID='-1' AND TraderID ='-1' AND ScreenName='Auction Pending Order'" +
                 " AND (DefProfile ='True' OR DefProfile='TRUE')";
                    oSQLiteDataReader = oDataAccessLayer1.ExecuteDataReader((int)ConnectionServer.ToMaster, str, CommandType.Text, null);
                }
                else
                {
                    oDataAccessLayer1.OpenConnection((int)ConnectionServer.ToMaster);
                    str = "SELECT distinct(ColumnName),Width FROM USER_DEFINED_PROFILE where " +
                "MemberID='-1' AND TraderID ='-1' AND ScreenName='Auction Pending Order'" + " AND ProfileName ='" + ProfileNm?.Replace("'", "''") + "'";
                    oSQLiteDataReader = oDataAccessLayer1.ExecuteDataReader((int)ConnectionServer.ToMaster, str, CommandType.Text, null);
                }
                return oSQLiteDataReader;
            }
            catch (Exception exp)
            {
                ExceptionUtility.LogError(exp, -1);
            }
            return oSQLiteDataReader;
        }
        /// <summary>
        /// Saves the current layout. From the exchange default it asks for a name in the FileName
        /// dialog and returns if none is given. It then rejects a name already used for this
        /// screen, hands the name to UpdateDefaultProfile, inserts the rows, reapplies the layout
        /// and refreshes the profile list. From "USERDEFAULT" it overwrites the user's default
        /// profile, or reports that profile as missing. Any other profile name is overwritten
        /// directly.
        /// </summary>
        private void OnClickOfSaveColumnProfileSelection()
        {
            if (ProfileNm == "DEFAULT" || ProfileNm == string.Empty)
            {
                MessageBox.Show("Enter Profile Name for saving Exchange Default Profile", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                FileName win = Application.Current.Windows.OfType<FileName>().FirstOrDefault();
                if (win != null)
                {
                    win.Focus();
                    win.Owner = mWindow;
                    CommonFunctions.CleartextFieldOfExchangeApply();
                    win.ShowDialog();
                    if (string.IsNullOrEmpty(FileNameVM.GetInstance.txtProfileName))
                        return;
                }
                else
                {
                    win = new FileName();
                    win.ResizeMode = ResizeMode.NoResize;
                    win.Owner = mWindow;
                    CommonFunctions.CleartextFieldOfExchangeApply();
                    win.Activate();
                    win.ShowDialog();
                    if (string.IsNullOrEmpty(FileNameVM.GetInstance.txtProfileName))
                        return;
                }
                if (FileNameVM.GetInstance.txtProfileNameValidated)
                {
                    ColumnProfilingVM.GetInstance.LoadFileNameForCheckingDuplication(_columnProfiling);
                    if (ColumnProfilingVM.GetInstance.DuplicateCheckMemory.Count > 0)
                    {
                        // The duplicate test compares the loaded FieldName values with the typed
                        // name, ignoring case and only for this screen.
                        if (ColumnProfilingVM.GetInstance.DuplicateCheckMemory.Any(x => x.FieldName.ToUpper() == FileNameVM.GetInstance.txtProfileName.ToUpper() && x.ScreenName == _columnProfiling))
                        {
                            MessageBox.Show("Duplicate Profile Name", "Change File Name", MessageBoxButton.OK, MessageBoxImage.Error);
                            return;
                        }
                    }

                    ColumnProfilingVM.GetInstance.UpdateDefaultProfile(FileNameVM.GetInstance.txtProfileName, _columnProfiling);

                    InsertIntoDb();
                    SetColumnProfiling();
                    ColumnProfilingVM.UpdateColumnProfiles();
                    string ChkUsrPrfNm = ColumnProfilingVM.CheckUserDefaultProfilePresentOrNNot(_columnProfiling);
                    // After saving, the profile selector shows the user default when there is one,
                    // and otherwise the first entry of the created-profile list.
                    if (ChkUsrPrfNm.Equals(string.Empty) || ChkUsrPrfNm.Equals(null))
                        ColumnProfilingVM.SelectedColProfile = ColumnProfilingVM.cmbCreatedProfileNameCollection[0];
                    else
                    {
                        ColumnProfilingVM.SelectedColProfile = ChkUsrPrfNm;
                    }
                }
            }
            else if (ProfileNm == "USERDEFAULT")
            {
                string CheckUsrDefProfile = ColumnProfilingVM.CheckUserDefaultProfilePresentOrNNot(_columnProfiling);
                if (!CheckUsrDefProfile.Equals(string.Empty))
                    SaveColumnProfileInDB(CheckUsrDefProfile);
                else
                {
                    MessageBox.Show("Your default profile is missing.\n Change your Master Database or Reinstall the exe \n or Please contact support team ", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            else
            {
                SaveColumnProfileInDB(ProfileNm);
            }
        }

        /// <summary>
        /// Writes the visible columns, in display order, as a new profile under the name in
        /// FileNameVM. Each header is matched against the screen's master field list, first by
        /// "(Header)" inside the field name and then by exact equality, and the first match wins;
        /// columns with no match are not saved. Rows are written with DefProfile true, the master's
        /// DefaultColumns as priority and the rendered width. The success message depends on the
        /// count from the last insert.
        /// </summary>
        private void InsertIntoDb()
        {
            DataGrid dataGrid = null;
            dataGrid = Application.Current.Windows.OfType<View.Auction.AuctionPending>().FirstOrDefault().dataGrid;
            ObservableCollection<DataGridColumn> gridCollection = dataGrid.Columns;
            ObservableCollection<ColumnModel> temp = new ObservableCollection<ColumnModel>();
            ObservableCollection<ColumnModel> temp1 = new ObservableCollection<ColumnModel>();
            var expectedCount = dataGrid.Columns.Where(x => x.Visibility.ToString() == "Visible").Count();
            for (int i = 0; i < dataGrid.Columns.Count; i++)
            {
                if (dataGrid.Columns[i].Visibility == System.Windows.Visibility.Visible)
                {
                    ColumnModel oColumnModel = new ColumnModel();
                    oColumnModel.Header = dataGrid.Columns[i].Header.ToString();
                    oColumnModel.index = dataGrid.Columns[i].DisplayIndex;
                    // ActualWidth is the rendered width, and the int cast drops the fraction: 87.6
                    // becomes 87.
                    oColumnModel.width = (int)dataGrid.Columns[i].ActualWidth;
                    temp.Add(oColumnModel);
                }
            }
            foreach (ColumnModel r in temp.OrderBy(x => x.index))
            {
                temp1.Add(r);
            }
            ObservableCollection<ColumnProfilingModel> colProfile = new ObservableCollection<ColumnProfilingModel>();

            List<TouchlineWindow> list = MasterSharedMemory.objTouchlineCollection.Where(x => x.ScreenName == _columnProfiling).ToList();
            for (int i = 0; i < temp1.Count; i++)
            {
                for (int j = 0; j < list.Count; j++)
                {
                    // Example: a header "Rate" matches a master field "Offer Rate(Rate)" through
                    // the bracketed part, while a field stored as plain "Rate" matches through the
                    // equality test.
                    if (list[j].FieldName.Contains("(" + temp1[i].Header + ")"))
                    {
                        ColumnProfilingModel oColumnProfilingModel = new ColumnProfilingModel();
                        oColumnProfilingModel.ColumnName = list[j].FieldName;
                        oColumnProfilingModel.DefaultProfile = true;
                        oColumnProfilingModel.ScreenName = list[j].ScreenName;
                        oColumnProfilingModel.ColPriorityValue = list[j].DefaultColumns;
                        oColumnProfilingModel.width = temp1[i].width;
                        colProfile.Add(oColumnProfilingModel);
                        break;
                    }
                    else if (list[j].FieldName == temp1[i].Header)
                    {
                        ColumnProfilingModel oColumnProfilingModel = new ColumnProfilingModel();
                        oColumnProfilingModel.ColumnName = list[j].FieldName;
                        oColumnProfilingModel.DefaultProfile = true;
                        oColumnProfilingModel.ScreenName = list[j].ScreenName;
                        oColumnProfilingModel.ColPriorityValue = list[j].DefaultColumns;
                        oColumnProfilingModel.width = temp1[i].width;
                        colProfile.Add(oColumnProfilingModel);
                        break;
                    }
                }
            }
            try
            {
                if (oDataAccessLayer1 == null) oDataAccessLayer1 = new DataAccessLayer();
                oDataAccessLayer1.OpenConnection((int)ConnectionServer.ToMaster);
                int count1 = 0;
                foreach (ColumnProfilingModel oColumnProfilingModel in colProfile)
                {
                    string str = @"INSERT INTO USER_DEFINED_PROFILE (MemberID,TraderID,ScreenName,ColumnName,ProfileName,ColPriorityVal,DefProfile,Width)
                                 VALUES (
                                     '-1','-1','" + oColumnProfilingModel.ScreenName +
                                    "','" + oColumnProfilingModel.ColumnName +
                                     "','" + FileNameVM.GetInstance.txtProfileName?.Replace("'", "''") +
                                      "','" + oColumnProfilingModel.ColPriorityValue.ToString() +
                                      "','" + oColumnProfilingModel.DefaultProfile.ToString() +
                                        "','" + oColumnProfilingModel.width.ToString() + "');";
                    count1 = oDataAccessLayer1.ExecuteNonQuery((int)ConnectionServer.ToMaster, str, CommandType.Text, null);

                }
                if (count1 > 0) MessageBox.Show("Column Profile (Position/Width) Saved Successfully", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception exp)
            {
                ExceptionUtility.LogError(exp, -1);
            }
            finally
            {
                oDataAccessLayer1.CloseConnection((int)ConnectionServer.ToMaster);
                SQLiteConnection.ClearAllPools();
            }

        }
        /// <summary>
        /// Overwrites a stored profile with the grid's visible columns in display order. Headers
        /// are matched only against that profile's stored columns in FetchedColumnsFromMemory, so a
        /// visible column the profile never had is not saved. Matched rows keep their stored
        /// default flag and priority and take the new width.
        /// </summary>
        private void SaveColumnProfileInDB(string profileName)
        {
            try
            {
                ColumnProfilingVM.FetchColumnsFromMemory(profileName, _columnProfiling);
                DataGrid dataGrid = null;
                dataGrid = Application.Current.Windows.OfType<View.Auction.AuctionPending>().FirstOrDefault().dataGrid;
                ObservableCollection<DataGridColumn> gridCollection = dataGrid.Columns;
                ObservableCollection<ColumnModel> temp = new ObservableCollection<ColumnModel>();
                ObservableCollection<ColumnModel> temp1 = new ObservableCollection<ColumnModel>();
                ObservableCollection<DataGridColumn> dataGridColumn = dataGrid.Columns;

                var expectedCount = dataGrid.Columns.Where(x => x.Visibility.ToString() == "Visible").Count();

                for (int i = 0; i < dataGrid.Columns.Count; i++)
                {
                    if (dataGrid.Columns[i].Visibility == System.Windows.Visibility.Visible)
                    {
                        ColumnModel oColumnModel = new ColumnModel();
                        oColumnModel.Header = dataGrid.Columns[i].Header.ToString();
                        oColumnModel.index = dataGrid.Columns[i].DisplayIndex;
                        oColumnModel.width = (int)dataGrid.Columns[i].ActualWidth;
                        temp1.Add(oColumnModel);
                    }
                }
                foreach (ColumnModel r in temp1.OrderBy(x => x.index))
                {
                    temp.Add(r);
                }

                int filledColCounter = 0;

                ObservableCollection<ColumnProfilingModel> updProfile = new ObservableCollection<ColumnProfilingModel>();
                for (int i = 0; i < temp.Count; i++)
                {
                    for (int j = 0; j < ColumnProfilingVM.FetchedColumnsFromMemory.Count; j++)
                    {
                        if (ColumnProfilingVM.FetchedColumnsFromMemory[j].ColumnName.Contains("(" + temp[i].Header + ")"))
                        {
                            ColumnProfilingModel colProfile = new ColumnProfilingModel();
                            colProfile.ColumnName = ColumnProfilingVM.FetchedColumnsFromMemory[j].ColumnName;
                            colProfile.DefaultProfile = ColumnProfilingVM.FetchedColumnsFromMemory[j].DefaultProfile;
                            colProfile.ScreenName = ColumnProfilingVM.FetchedColumnsFromMemory[j].ScreenName;
                            colProfile.ColPriorityValue = ColumnProfilingVM.FetchedColumnsFromMemory[j].ColPriorityValue;
                            colProfile.width = temp[i].width;
                            updProfile.Add(colProfile);
                            break;
                        }
                        else if (ColumnProfilingVM.FetchedColumnsFromMemory[j].ColumnName == temp[i].Header)
                        {
                            ColumnProfilingModel colProfile = new ColumnProfilingModel();
                            colProfile.ColumnName = ColumnProfilingVM.FetchedColumnsFromMemory[j].ColumnName;
                            colProfile.DefaultProfile = ColumnProfilingVM.FetchedColumnsFromMemory[j].DefaultProfile;
                            colProfile.ScreenName = ColumnProfilingVM.FetchedColumnsFromMemory[j].ScreenName;
                            colProfile.ColPriorityValue = ColumnProfilingVM.FetchedColumnsFromMemory[j].ColPriorityValue;
                            colProfile.width = temp[i].width;
                            updProfile.Add(colProfile);
                            break;
                        }
                    }
                }
                oDataAccessLayer1.OpenConnection((int)ConnectionServer.ToMaster);
                // All rows for this profile are deleted first, then one insert runs for each
                // matched column.
                string str1 = @"DELETE FROM USER_DEFINED_PROFILE
                WHERE MemberID = '-1' AND TraderID = '-1' AND ScreenName = '" + _columnProfiling + "' AND ProfileName = '" + profileName?.Replace("'", "''") + "';";
                oDataAccessLayer1.ExecuteNonQuery((int)ConnectionServer.ToMaster, str1, CommandType.Text, null);

                int count1 = 0;
                foreach (ColumnProfilingModel oColumnProfilingModel in updProfile)
                {

                    string str = @"INSERT INTO USER_DEFINED_PROFILE (
                                     MemberID,
                                     TraderID,
                                     ScreenName,
                                     ColumnName,
                                     ProfileName,
                                     ColPriorityVal,
                                     DefProfile,
                                     Width
                                 )
                                 VALUES (
                                     '-1','-1','" + oColumnProfilingModel.ScreenName +
                                             "','" + oColumnProfilingModel.ColumnName +
                                             "','" + profileName?.Replace("'", "''") +
                                             "','" + oColumnProfilingModel.ColPriorityValue.ToString() +
                                             "','" + oColumnProfilingModel.DefaultProfile.ToString() +
                                             "','" + oColumnProfilingModel.width.ToString() + "');";
                    count1 = oDataAccessLayer1.ExecuteNonQuery((int)ConnectionServer.ToMaster, str, CommandType.Text, null);

                }

                if (count1 > 0) MessageBox.Show("Column Profile (Position/Width) Saved Successfully", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception exp)
            {
                ExceptionUtility.LogError(exp, -1);
            }
            finally
            {
                oDataAccessLayer1.CloseConnection((int)ConnectionServer.ToMaster);
                SQLiteConnection.ClearAllPools();
            }
        }


        /// <summary>
        /// Shows the profile settings window on its column profiling tab, reusing one that is
        /// already open, and records this screen's key in ColumnProfilingVM.SelectedWindow; the
        /// window is then removed and re-added in the windows dictionary.
        /// </summary>
        private void Open_Column_Profile()
        {
            ProfileSettings Win = Application.Current.Windows.OfType<ProfileSettings>().FirstOrDefault();
            if (Win != null)
            {
                Win.Owner = Application.Current.MainWindow;
                Win.Focus();
                Win.MainTabControl.SelectedIndex = (int)Tabcontrolname.ColumnProfiling;
                Win.Show();
                ColumnProfilingVM.SelectedWindow = _columnProfiling;
            }
            else
            {
                Win = new ProfileSettings();
                Win.ResizeMode = ResizeMode.NoResize;
                Win.Owner = Application.Current.MainWindow;
                Win.Activate();
                Win.MainTabControl.SelectedIndex = (int)Tabcontrolname.ColumnProfiling;
                Win.Show();
                var myTabItem = Win.ColumnProfiling.Content;
                ColumnProfilingVM.SelectedWindow = _columnProfiling;
            }
            CommonFunctions.RemoveFromWindowsDict(Win?.Name);
            CommonFunctions.AddInWindowsDict(Win);
        }

        #endregion
    }
}
