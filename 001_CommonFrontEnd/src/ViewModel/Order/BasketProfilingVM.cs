/*
 * Backs the basket profiling window, where the user picks a basket, chooses scrips from it,
 * spreads a total basket value over them by weight and saves the result as a user basket. A basket
 * is either a name read from the ZALVITRO_SYSBASMAIN_CFE SQLite table or a user basket held in
 * MasterSharedMemory.objUserBasketDict. Scrips move from BasketList (the list box) into
 * selectedListTemp with their current prices, and AddScripsClick copies them into selectedList
 * (the grid). CalculateWeightage then fills each row's percent, value, approximate quantity and
 * the basket value suggested for one market lot. Saving writes rows to the UserBasket CSV file and
 * to both shared basket dictionaries, and deleting rebuilds that file from the user dictionary.
 * One lazily created instance is shared, and MainWindowVM request flags are set and cleared around
 * price lookups.
 */
using CommonFrontEnd.Common;
using static CommonFrontEnd.Common.Enumerations.Order;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View.Order;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CommonFrontEnd.ViewModel.Order
{
    public class BasketProfilingVM : BaseViewModel
    {
        /// <summary>
        /// Default basket value, also the lowest value OnRefreshButtonClick accepts; ResetValues
        /// puts BasketStatusTxt back to it.
        /// </summary>
        const int maxval = 100000;
        /// <summary>
        /// Window reference that EscapeUsingUserControl and ClearListBoxSelection look up again
        /// each time they run, rather than reusing the static mWindow.
        /// </summary>
        public BasketProfiling oBasketProfiling;
        /// <summary>
        /// Basket names read from the system table in PopulateBasketId, copied before user basket
        /// names are added to the combo; SaveBasket_Click refuses any of these as a basket name
        /// when the CSV file already exists.
        /// </summary>
        List<string> _StandardIndices;
        public List<string> StandardIndices
        {
            get { return _StandardIndices; }
            set
            {
                _StandardIndices = value;
                NotifyPropertyChanged("StandardIndices");
            }
        }
        static BasketProfilingVM _GetInstance;
        /// <summary>
        /// Created on first access and reused afterwards. Construction needs the BasketProfiling
        /// window to be open already, because the constructor subscribes to that window's grid
        /// events.
        /// </summary>
        public static BasketProfilingVM GetInstance
        {
            get
            {
                if (_GetInstance == null)
                {
                    _GetInstance = new BasketProfilingVM();
                }
                return BasketProfilingVM._GetInstance;
            }
        }
        /// <summary>
        /// Set by CloseBtnClick and SaveBasket_Click to the first open BasketProfiling window.
        /// </summary>
        public BasketProfiling Basket = null;
        /// <summary>
        /// Total basket value that CalculateWeightage spreads over the grid rows by percent; starts
        /// at maxval and is only checked, never changed, by the calculation.
        /// </summary>
        int _BasketStatusTxt = maxval;
        public int BasketStatusTxt
        {
            get { return _BasketStatusTxt; }
            set
            {
                _BasketStatusTxt = value;
                NotifyPropertyChanged("BasketStatusTxt");
            }
        }

        /// <summary>
        /// Text built by DisplayTotalScripCount from the number of grid rows.
        /// </summary>
        string _TotalScripCount = string.Empty;
        public string TotalScripCount
        {
            get
            {
                return _TotalScripCount;
            }
            set
            {
                _TotalScripCount = value;
                NotifyPropertyChanged("TotalScripCount");
            }
        }
        /// <summary>
        /// Text of the weight box; filled from the selected grid row and parsed by
        /// EditWeightageBtnClick.
        /// </summary>
        string _EditWeightTxt;
        public string EditWeightTxt
        {
            get
            {
                return _EditWeightTxt;
            }
            set
            {
                _EditWeightTxt = value;
                NotifyPropertyChanged("EditWeightTxt");
            }
        }
        /// <summary>
        /// Sum of all grid percents, truncated to four decimals after each calculation;
        /// SaveBasket_Click refuses to save while it is above 100.
        /// </summary>
        double _TotalWeightTxt;
        public double TotalWeightTxt
        {
            get
            {
                return _TotalWeightTxt;
            }
            set
            {
                _TotalWeightTxt = value;
                NotifyPropertyChanged("TotalWeightTxt");
            }
        }
        /// <summary>
        /// Name under which SaveBasket_Click stores the grid; null, empty and whitespace names are
        /// rejected there and the field is cleared after a successful save.
        /// </summary>
        string _BasketNameTxt;
        public string BasketNameTxt
        {
            get
            {
                return _BasketNameTxt;
            }
            set
            {
                _BasketNameTxt = value;
                NotifyPropertyChanged("BasketNameTxt");
            }
        }
        string _ReplyTxt;
        public string ReplyTxt
        {
            get { return _ReplyTxt; }
            set { _ReplyTxt = value; NotifyPropertyChanged("ReplyTxt"); }
        }
        public static bool isSelectedTrue1 = true;
        bool _IsSelected1;
        public bool IsSelected1
        {
            get { return _IsSelected1; }
            set
            {
                if (ScripProfilingVM.isSelectedTrue1)
                {
                    _IsSelected1 = value;
                    NotifyPropertyChanged("IsSelected1");
                }
            }
        }
        /// <summary>
        /// Holds the name of a Visibility value ("Visible" or "Hidden") as a string; the code
        /// compares it with Visibility.Visible.ToString() to decide whether to swap the select-all
        /// and deselect buttons.
        /// </summary>
        string _IsDeselectVisible;
        public string IsDeselectVisible
        {
            get
            {
                return _IsDeselectVisible;
            }
            set
            {
                _IsDeselectVisible = value;
                NotifyPropertyChanged("IsDeselectVisible");
            }
        }
        string _IsSelectAllVisible;
        public string IsSelectAllVisible
        {
            get
            {
                return _IsSelectAllVisible;
            }
            set
            {
                _IsSelectAllVisible = value;
                NotifyPropertyChanged("IsSelectAllVisible");
            }
        }
        /// <summary>
        /// These three statics keep the last arguments passed to the AddScripsClick overload that
        /// takes a selected item, shares and mode.
        /// </summary>
        public static object SelectedItem;
        public static string Shares = string.Empty;
        public static string Mode = string.Empty;
        static string _BasketListSelectedItems;
        public static string BasketListSelectedItems
        {
            get { return _BasketListSelectedItems; }
            set
            {
                _BasketListSelectedItems = value;
                NotifyStaticPropertyChanged("BasketListSelectedItems");
            }
        }
        /// <summary>
        /// Window captured at first construction; the SelectedGridItem setter reads its
        /// DataGridBuy.SelectedIndex.
        /// </summary>
        static BasketProfiling mWindow = null;
        /// <summary>
        /// Name of the chosen basket. Setting a non-empty value reloads the list box and clears the
        /// grid through OnChangeofBasketIdSelectedItem, while null or empty leaves every list as it
        /// was.
        /// </summary>
        string _BasketIdSelectedItem = string.Empty;
        public string BasketIdSelectedItem
        {
            get { return _BasketIdSelectedItem; }
            set
            {
                _BasketIdSelectedItem = value;
                // The reload runs before the change notice is raised.
                if (!string.IsNullOrEmpty(_BasketIdSelectedItem))
                    OnChangeofBasketIdSelectedItem();
                NotifyPropertyChanged("BasketIdSelectedItem");
            }
        }
        /// <summary>
        /// System basket names come first, then the user basket names, as built by
        /// PopulateBasketId.
        /// </summary>
        ObservableCollection<string> _BasketIdCombo = new ObservableCollection<string>();
        public ObservableCollection<string> BasketIdCombo
        {
            get { return _BasketIdCombo; }
            set
            {
                _BasketIdCombo = value;
                NotifyPropertyChanged("BasketIdCombo");
            }
        }
        /// <summary>
        /// Scrips of the chosen basket shown in the list box; only ScripCodeID and Shares are
        /// filled. It is static, so a new collection is announced through
        /// NotifyStaticPropertyChanged.
        /// </summary>
        static ObservableCollection<BasketProfilingModel> _BasketList = new ObservableCollection<BasketProfilingModel>();
        public static ObservableCollection<BasketProfilingModel> BasketList
        {
            get { return _BasketList; }
            set
            {
                _BasketList = value;
                NotifyStaticPropertyChanged("BasketList");
            }
        }

        /// <summary>
        /// Scrips picked from the list box, already priced; only those whose LTP is above zero are
        /// added. AddScripsClick copies them into selectedList, and Remove keeps the two in step by
        /// UniqueKey.
        /// </summary>
        ObservableCollection<BasketProfilingModel> _selectedListTemp = new ObservableCollection<BasketProfilingModel>();
        public ObservableCollection<BasketProfilingModel> selectedListTemp
        {
            get
            {
                return _selectedListTemp;
            }
            set
            {
                _selectedListTemp = value;
                NotifyPropertyChanged("selectedListTemp");
            }
        }

        /// <summary>
        /// Rows of the grid, each carrying a UniqueKey of the form basket_scrip; CalculateWeightage
        /// and SaveBasket_Click work only on this collection.
        /// </summary>
        ObservableCollection<BasketProfilingModel> _selectedList = new ObservableCollection<BasketProfilingModel>();
        public ObservableCollection<BasketProfilingModel> selectedList
        {
            get
            {
                return _selectedList;
            }
            set
            {
                _selectedList = value;
                NotifyPropertyChanged("selectedList");
            }
        }
        string _SelectedBasketId;
        public string SelectedBasketId
        {
            get { return _SelectedBasketId; }
            set
            {
                _SelectedBasketId = value;
                NotifyPropertyChanged("SelectedBasketId");
            }
        }

        string _PopulateGrid2;
        public string PopulateGrid2
        {
            get { return _PopulateGrid2; }
            set
            {
                _PopulateGrid2 = value;
                NotifyPropertyChanged("PopulateGrid2");
            }
        }

        /// <summary>
        /// Grid rows chosen for removal; RemoveBtnClick reads only their UniqueKey values.
        /// </summary>
        List<BasketProfilingModel> _SelectedValue = new List<BasketProfilingModel>();
        public List<BasketProfilingModel> SelectedValue
        {
            get { return _SelectedValue; }
            set
            {
                _SelectedValue = value;
                NotifyPropertyChanged("SelectedValue");
            }
        }
        BasketProfilingModel _SelectedGridItem;
        /// <summary>
        /// Grid row index recorded whenever a non-null row is selected and the window is known.
        /// </summary>
        public int dgIndex = 0;
        /// <summary>
        /// Setting a row also copies its numeric percent into EditWeightTxt, so the weight box
        /// always shows the current row's weight.
        /// </summary>
        public BasketProfilingModel SelectedGridItem
        {
            get
            {
                return _SelectedGridItem;
            }
            set
            {
                _SelectedGridItem = value;
                NotifyPropertyChanged("SelectedGridItem");
                if (SelectedGridItem != null && mWindow != null)
                    dgIndex = mWindow.DataGridBuy.SelectedIndex;
                OnChangeofSelectedGridItem();
            }
        }
        /// <summary>
        /// A null row leaves EditWeightTxt unchanged, so clearing the selection keeps the last
        /// weight in the box.
        /// </summary>
        private void OnChangeofSelectedGridItem()
        {
            if (SelectedGridItem != null)
            {
                EditWeightTxt = SelectedGridItem.percent.ToString();
            }
        }

        /// <summary>
        /// Each command below is built on first read and cached in its field, so bindings always
        /// receive the same instance.
        /// </summary>
        RelayCommand _ShortCut_Escape;
        public RelayCommand ShortCut_Escape
        {
            get
            {
                return _ShortCut_Escape ?? (_ShortCut_Escape = new RelayCommand(e => EscapeUsingUserControl()));
            }
        }
        RelayCommand _DeleteBasket;
        public RelayCommand DeleteBasket
        {
            get
            {
                return _DeleteBasket ?? (_DeleteBasket = new RelayCommand(e => OnDeleteBtnClick()));
            }
        }
        RelayCommand _AddScrips;
        public RelayCommand AddScrips
        {
            get
            {
                return _AddScrips ?? (_AddScrips = new RelayCommand(e => AddScripsClick()));
            }
        }
        RelayCommand _SelectAll;
        public RelayCommand SelectAll
        {
            get
            {
                // The command parameter must be the ListBox; SelectAllClick casts it and calls
                // SelectAll on it.
                return _SelectAll ?? (_SelectAll = new RelayCommand(e => SelectAllClick(e)));
            }
        }
        RelayCommand _DeselectAll;
        public RelayCommand DeselectAll
        {
            get
            {
                return _DeselectAll ?? (_DeselectAll = new RelayCommand(e => DeselectAllClick(e)));
            }
        }
        RelayCommand _RemoveBtn;
        public RelayCommand RemoveBtn
        {
            get
            {
                return _RemoveBtn ?? (_RemoveBtn = new RelayCommand(e => RemoveBtnClick()));
            }
        }
        RelayCommand _RemoveAllBtn;
        public RelayCommand RemoveAllBtn
        {
            get
            {
                return _RemoveAllBtn ?? (_RemoveAllBtn = new RelayCommand(e => RemoveAllBtnClick()));
            }
        }
        RelayCommand _CloseBtn;
        public RelayCommand CloseBtn
        {
            get
            {
                return _CloseBtn ?? (_CloseBtn = new RelayCommand(e => CloseBtnClick()));
            }
        }
        RelayCommand _EditWeightageBtn;
        public RelayCommand EditWeightageBtn
        {
            get
            {
                return _EditWeightageBtn ?? (_EditWeightageBtn = new RelayCommand(e => EditWeightageBtnClick()));
            }
        }
        RelayCommand _RefreshClick;
        public RelayCommand RefreshClick
        {
            get
            {
                return _RefreshClick ?? (_RefreshClick = new RelayCommand(e => OnRefreshButtonClick()));
            }
        }
        /// <summary>
        /// Closes the window by hiding it: it saves the window position, clears the request flags
        /// on MainWindowVM, gives the owner window back its enabled state and focus, resets the
        /// inputs, removes the window from the windows dictionary and hides it. It expects a
        /// BasketProfiling window to be open, because Owner is read before any null check.
        /// </summary>
        public void EscapeUsingUserControl()
        {
            oBasketProfiling = Application.Current.Windows.OfType<BasketProfiling>().FirstOrDefault();
            CommonFunctions.SetWindowsLocation(oBasketProfiling);
            MainWindowVM.isRequestFromBasket = false;
            MainWindowVM.isRequestFromBatch = false;
            if (oBasketProfiling.Owner != null)
            {
                oBasketProfiling.Owner.IsEnabled = true;
                oBasketProfiling.Owner.Focus();
                oBasketProfiling.Owner.Activate();
            }
            // ResetValues runs before hiding; selecting the first basket there reloads the list
            // box and empties the grid.
            ResetValues();
            CommonFunctions.RemoveFromWindowsDict(oBasketProfiling?.Name);
            // Hide keeps the window object alive, unlike CloseBtnClick which calls Close.
            oBasketProfiling?.Hide();
            ReplyTxt = string.Empty;
            MainWindowVM.FocusOnMainWindow();
        }
        /// <summary>
        /// Recalculates the grid for the current basket value. It runs only when BasketStatusTxt is
        /// at least maxval and the grid has rows, and otherwise puts a message in ReplyTxt.
        /// </summary>
        public void OnRefreshButtonClick()
        {
            ReplyTxt = string.Empty;
            // With BasketStatusTxt at 99999 this branch goes to the message; at 100000 or more it
            // recalculates.
            if (!(BasketStatusTxt < maxval))
            {
                if (selectedList.Count > 0)
                {
                    CalculateWeightage(selectedList, "a");
                    // A zero quantity means one market lot costs more than the row's share of the
                    // basket. The message suggests the largest SuggestedValueForMinQty plus 5000,
                    // for example 200 becomes 5200. When that maximum is infinite, which happens
                    // when a row's percent is 0 after an edit, it suggests BasketStatusTxt plus
                    // 200000 instead.
                    if (selectedList.Any(x => x.ApproxQty == 0))
                    {
                        if (!Double.IsInfinity(selectedList.Max(x => x.SuggestedValueForMinQty)))
                            MessageBox.Show((selectedList.Max(x => x.SuggestedValueForMinQty) + 5000).ToString() + " should be your approx basket value as quantity for few scrips is calculated as 0", "Message", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        else
                            MessageBox.Show((BasketStatusTxt + 200000).ToString() + " should be your approx basket value as quantity for few scrips is calculated as 0", "Message", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }
                }
                else
                {
                    ReplyTxt = "Select Scrips before calculation";
                }
            }
            else
            {
                ReplyTxt = "Basket Value should be greater than 100000";
            }
        }

        /// <summary>
        /// Deletes the selected basket only when it is a user basket and the user confirms. A name
        /// found only in objBasketDict is treated as system defined and is refused, and a name
        /// found in neither dictionary gives "Basket does not exists".
        /// </summary>
        private void OnDeleteBtnClick()
        {
            if (BasketIdSelectedItem != null && !string.IsNullOrEmpty(BasketIdSelectedItem))
            {
                if (MasterSharedMemory.objUserBasketDict.ContainsKey(BasketIdSelectedItem))
                {
                    if (System.Windows.MessageBox.Show("Are you sure, you want to delete this profiled basket", "Alert", System.Windows.MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        // Both dictionaries are updated before DeleteFromFile, because that method
                        // rebuilds the file from objUserBasketDict and would otherwise write the
                        // deleted basket back.
                        if (MasterSharedMemory.objBasketDict.ContainsKey(BasketIdSelectedItem))
                        {
                            List<string> value = new List<string>();
                            MasterSharedMemory.objBasketDict.TryRemove(BasketIdSelectedItem, out value);
                            MasterSharedMemory.objUserBasketDict.TryRemove(BasketIdSelectedItem, out value);
                            DeleteFromFile();
                            string BasketIdDeleted = string.Empty;
                            BasketIdDeleted = BasketIdSelectedItem;
                            int index = BasketIdCombo.IndexOf(BasketIdSelectedItem);
                            if (index != -1)
                                BasketIdCombo.RemoveAt(index);
                            // The order entry view model's combo is updated only when that
                            // instance already exists, so deleting here does not create it.
                            if (BasketOrderEntryVM._getInstance != null)
                            {
                                int index1 = BasketOrderEntryVM.GetInstance.BasketIdCombo.IndexOf(BasketIdDeleted);
                                if (index1 != -1)
                                {
                                    BasketOrderEntryVM.GetInstance.BasketIdCombo.RemoveAt(index1);
                                }
                            }
                            // PopulateBasketId rebuilds the combo from scratch and selects the
                            // first entry, which reloads the list box and empties the grid.
                            PopulateBasketId();
                            ReplyTxt = "Basket deleted successfully";
                        }
                    }
                }
                else
                {
                    if (MasterSharedMemory.objBasketDict.ContainsKey(BasketIdSelectedItem))
                        ReplyTxt = "System defined baskets cannot be deleted!";
                    else
                        ReplyTxt = "Basket does not exists";
                }
            }
            else
            {
                ReplyTxt = "Basket does not exists";
            }
        }

        /// <summary>
        /// Rebuilds the user basket CSV file from objUserBasketDict and does nothing when the file
        /// is missing. Approx Qty and LTP are written as 0, because the dictionary entries do not
        /// keep them.
        /// </summary>
        private void DeleteFromFile()
        {
            StreamWriter sw = null;

            // Same path that SaveBasket_Click writes to: CsvFilesPath, then "UserBasket", then
            // MemTrdFileName, then ".csv".
            string folderPath = MasterSharedMemory.CsvFilesPath?.ToString() + @"UserBasket" + MemoryManager.MemTrdFileName.ToString() + ".csv";
            if (File.Exists(folderPath))
            {

                // The file is deleted and recreated with the header, so the baskets still in the
                // dictionary are its only content.
                File.Delete(folderPath);
                using (StreamWriter sw1 = File.CreateText(folderPath))
                {
                    sw1.WriteLine("Basket Name,Scrip ID,Approx Qty,Percent Weightage,LTP,Shares,Basket ID");
                    List<string> temp = new List<string>();
                    if (MasterSharedMemory.objUserBasketDict.Count > 0)
                    {
                        foreach (var kvp in MasterSharedMemory.objUserBasketDict)
                        {
                            List<string> list = kvp.Value;
                            foreach (string outerstring in list)
                            {
                                // Each entry has the form ScripCodeID_Shares_BasketId_percent, as
                                // built in SaveBasket_Click, and needs at least four '_' parts for
                                // innerString[3] to exist.
                                string[] innerString = outerstring.Split(new char[] { '_' });
                                // A "%" is added only when the stored percent lacks one, so both
                                // stored forms end up in the file with a single sign.
                                if (innerString[3].Contains("%"))
                                    sw1.WriteLine(string.Format("{0},{1}, {2}, {3}, {4},{5},{6}", kvp.Key, innerString[0], 0, innerString[3], 0, innerString[1], innerString[2]));
                                else
                                    sw1.WriteLine(string.Format("{0},{1}, {2}, {3}, {4},{5},{6}", kvp.Key, innerString[0], 0, innerString[3] + "%", 0, innerString[1], innerString[2]));
                            }
                        }
                    }
                    sw1.Close();
                }
            }
        }

        /// <summary>
        /// Requests fresh prices for every scrip in selectedListTemp once
        /// Validations.MarketPictureRequest allows it. IsMarketRequestCompleted is set to false
        /// before the request, and AddScripCalculation sets it back to true. A refused request puts
        /// the validation message in ReplyTxt, and exceptions are logged.
        /// </summary>
        private void GetRefreshedValue()
        {
            try
            {
                ReplyTxt = string.Empty;
                var scripCodes = new List<int>();
                string MsgText1 = string.Empty;
                if (Validations.MarketPictureRequest(ref MsgText1))
                {
                    MainWindowVM.IsMarketRequestCompleted = false;
                    foreach (BasketProfilingModel model in selectedListTemp)
                    {
                        int scripCode = (int)model.ScripCode;
                        scripCodes.Add(scripCode);
                    }
                    CommonFunctions.RequestLTPOrClosePrice(scripCodes, RequestFor.BasketProf.ToString());
                }
                else
                {
                    ReplyTxt = MsgText1;
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
        /// <summary>
        /// Copies the priced scrips in selectedListTemp into the grid as new model objects,
        /// recalculates weights for the whole grid, and warns when any row gets a zero quantity.
        /// The request flags are set to basket mode only for the duration of the copy.
        /// </summary>
        public void AddScripsClick()
        {
            CommonFunctions.BasketProfRequestCount = 0;
            ReplyTxt = string.Empty;
            // Puts the buttons back to the select-all state, so a later select-all is offered
            // again after scrips are added.
            if (IsSelectAllVisible != Visibility.Visible.ToString())
            {
                IsDeselectVisible = Visibility.Hidden.ToString();
                IsSelectAllVisible = Visibility.Visible.ToString();
            }
            if (selectedListTemp.Count == 0)
            {
                ReplyTxt = "Select some scrips from basket";
            }
            else
            {
                try
                {
                    // This branch runs for any positive BasketStatusTxt; only zero or a negative
                    // value reaches the "greater than 100000" message.
                    if (BasketStatusTxt > 0)
                    {
                        if (BasketIdSelectedItem != null && !string.IsNullOrEmpty(BasketIdSelectedItem))
                        {
                            MainWindowVM.isRequestFromBatch = false;
                            MainWindowVM.isRequestFromBasket = true;
                            foreach (BasketProfilingModel model in selectedListTemp)
                            {
                                BasketProfilingModel omodel = new BasketProfilingModel();
                                omodel.ScripCodeID = model.ScripCodeID;
                                omodel.ScripCode = model.ScripCode;
                                string SegmentID = CommonFunctions.GetSegmentID(omodel.ScripCode);
                                int dec = CommonFunctions.GetDecimal((int)omodel.ScripCode, Exchanges.ZALVITRO.ToString(), SegmentID);
                                // The price in paise-style integer units is the display LTP times
                                // ten to the scrip's decimal count, for example LTP "150.25" with
                                // dec 2 gives 15025.
                                omodel.LTPInPa = Convert.ToInt64(Convert.ToDouble(model.LTP) * (Math.Pow(10, dec)));
                                omodel.LTP = model.LTP;
                                omodel.Shares = model.Shares;
                                // Weightage is price times share count, for example 150.25 × 400 =
                                // 60100; CalculateWeightage turns these values into percents of
                                // their sum.
                                double weightage = (Convert.ToDouble(omodel.LTP) * Convert.ToDouble(model.Shares));
                                omodel.Weightage = Convert.ToString(weightage);
                                omodel.ApproxQty = model.ApproxQty;
                                omodel.percent = model.percent;
                                // The key pairs basket and scrip, for example "BASKET1_ABC", and
                                // is what RemoveBtnClick and RemoveFromSelectedListBackupMemory
                                // match on.
                                string value = String.Format("{0}_{1}", BasketIdSelectedItem, model.ScripCodeID);
                                omodel.UniqueKey = value;
                                // A scrip already in the grid is skipped and reported as "Already
                                // selected", while the other selected scrips are still added.
                                if (!selectedList.Any(x => x.ScripCodeID == omodel.ScripCodeID))
                                {
                                    selectedList.Add(omodel);
                                }
                                else
                                {
                                    ReplyTxt = "Already selected";
                                }
                            }
                            // Every row is recalculated, not just the new ones, because adding a
                            // row changes every row's share of the total weightage.
                            CalculateWeightage(selectedList, "a");
                            if (selectedList.Any(x => x.ApproxQty == 0))
                            {
                                if (!Double.IsInfinity(selectedList.Max(x => x.SuggestedValueForMinQty)))
                                    MessageBox.Show((selectedList.Max(x => x.SuggestedValueForMinQty) + 5000).ToString() + " should be your approx basket value as quantity for few scrips is calculated as 0", "Message", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                else
                                    MessageBox.Show((BasketStatusTxt + 200000).ToString() + " should be your approx basket value as quantity for few scrips is calculated as 0", "Message", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            }
                            // Clears the list box selection so the same scrips are not picked up
                            // again by accident.
                            ClearListBoxSelection();
                            MainWindowVM.isRequestFromBasket = false;
                            MainWindowVM.isRequestFromBatch = false;
                        }
                        else
                        {
                            ReplyTxt = "Invalid Basket Name";
                        }
                    }
                    else
                        ReplyTxt = "Basket Value should be greater than 100000";

                }
                catch (Exception ex)
                {
                    ExceptionUtility.LogError(ex);
                }
                // Runs even after a logged exception, but only when selectedListTemp had items.
                DisplayTotalScripCount();
            }
        }
        private void ClearListBoxSelection()
        {
            oBasketProfiling = Application.Current.Windows.OfType<BasketProfiling>().FirstOrDefault();
            if (oBasketProfiling != null)
            {
                oBasketProfiling.listBox.SelectedItems.Clear();
            }
        }
        /// <summary>
        /// For three grid rows the text becomes "Total Scrip(s) : 3".
        /// </summary>
        public void DisplayTotalScripCount()
        {
            if (selectedList != null)
                TotalScripCount = "Total Scrip(s) : " + selectedList.Count.ToString();
        }
        /// <summary>
        /// Copies the formatted percent, including its "%" sign, into the weight box, unlike
        /// OnChangeofSelectedGridItem which uses the bare number.
        /// </summary>
        public void UpdateDataGrid()
        {
            if (SelectedGridItem != null)
            {
                EditWeightTxt = SelectedGridItem.percents;
            }
        }

        public void ResetValues()
        {
            TotalWeightTxt = 0;
            EditWeightTxt = string.Empty;
            BasketNameTxt = string.Empty;
            BasketStatusTxt = maxval;
            // Setting the item also reloads the stock list; with no basket none is chosen.
            BasketIdSelectedItem = BasketIdCombo.FirstOrDefault();
            ReplyTxt = string.Empty;
        }

        /// <summary>
        /// Mode "a" recomputes every row from its Weightage share of the total, while mode "e"
        /// keeps each row's percent as set and recomputes only the selected row's value and
        /// quantity. Both modes then total the percents into TotalWeightTxt. Exceptions, such as a
        /// non-numeric LTP, are logged and leave the rows processed so far updated.
        /// </summary>
        private void CalculateWeightage(ObservableCollection<BasketProfilingModel> selectedList, string Paramenter)
        {
            try
            {
                if (Paramenter == "a")
                {
                    // With two rows weighted 300 and 100 the sum is 400, which the loop uses to
                    // give them 75% and 25%.
                    double weightageValue = selectedList.Sum(x => Convert.ToDouble(x.Weightage));
                    foreach (var value in selectedList)
                    {
                        double percent = ((Convert.ToDouble(value.Weightage)) / (Convert.ToDouble(weightageValue))) * 100;
                        string percent1 = Truncate(percent, 4);
                        value.percent1 = Convert.ToDouble(percent1);
                        // percent1 keeps the truncated value while percent is rounded to four
                        // places, for example 33.333333 gives 33.3333 for both and 66.666666 gives
                        // 66.6666 and 66.6667.
                        value.percent = Math.Round(percent, 4);
                        // The floor of 0.0001 keeps SuggestedValueForMinQty from dividing by zero
                        // in this mode.
                        if (value.percent < 0.0001)
                            value.percent = 0.0001;
                        value.percents = String.Format("{0:0.0000}", value.percent) + "%";
                        // With BasketStatusTxt 100000 and 75%, the value is 75000. At an LTP of
                        // 150 that is 500 shares after Math.Floor, which closestMktLotQty then
                        // fits to the scrip's market lot.
                        double outputweightage = (value.percent) * BasketStatusTxt / 100;
                        value.value = outputweightage;
                        double outputquantity = Convert.ToDouble(value.value) / Convert.ToDouble(value.LTP);
                        double outputquantity1 = Math.Floor(outputquantity);
                        // outputquantity1 is already whole, so RoundUpValue returns it as is.
                        value.quantity = RoundUpValue(outputquantity1.ToString());
                        int marketlot = Convert.ToInt32(CommonFunctions.GetMarketLot(value.ScripCode));
                        long closestLot = CommonFunctions.closestMktLotQty(Convert.ToInt64(value.quantity), marketlot);
                        value.ApproxQty = Convert.ToInt32(closestLot);
                        // Smallest basket value at which one market lot fits this row's percent:
                        // lot 1, LTP 150 and 75% give floor(150 / 0.75) = 200.
                        value.SuggestedValueForMinQty = Math.Floor((marketlot * (Convert.ToDouble(value.LTP))) / (value.percent / 100));
                    }
                    NotifyPropertyChanged("selectedList");
                    // The rounded percents can add up to slightly more or less than 100, and
                    // SaveBasket_Click rejects totals above 100.
                    double weightageValue2 = selectedList.Sum(x => x.percent);
                    string temp1 = Truncate(weightageValue2, 4);
                    TotalWeightTxt = Convert.ToDouble(temp1);
                }
                // Only the selected row is recomputed, so after an edit the percents of the other
                // rows stay as they were and the total can move away from 100.
                if (Paramenter == "e")
                {
                    double weightageValue = selectedList.Sum(x => Convert.ToDouble(x.Weightage));
                    if (SelectedGridItem != null)
                    {
                        int index = selectedList.IndexOf(SelectedGridItem);
                        SelectedGridItem.percents = String.Format("{0:0.0000}", SelectedGridItem.percent) + "%";
                        double outputweightage = (SelectedGridItem.percent) * BasketStatusTxt / 100;
                        SelectedGridItem.value = outputweightage;
                        double outputquantity = Convert.ToDouble(SelectedGridItem.value) / Convert.ToDouble(SelectedGridItem.LTP);
                        // This mode rounds to the nearest share, while mode "a" always rounds
                        // down; 500.6 becomes 501 here and 500 there.
                        double outputquantity1 = Math.Round(outputquantity, 0);
                        SelectedGridItem.quantity = RoundUpValue(outputquantity1.ToString());
                        int marketlot = Convert.ToInt32(CommonFunctions.GetMarketLot(SelectedGridItem.ScripCode));
                        long closestLot = CommonFunctions.closestMktLotQty(Convert.ToInt64(SelectedGridItem.quantity), marketlot);
                        SelectedGridItem.ApproxQty = Convert.ToInt32(closestLot);
                        SelectedGridItem.SuggestedValueForMinQty = Math.Floor((marketlot * (Convert.ToDouble(SelectedGridItem.LTP))) / (SelectedGridItem.percent / 100));
                    }
                    NotifyPropertyChanged("selectedList");
                    double weightageValue2 = selectedList.Sum(x => x.percent);
                    string temp1 = Truncate(weightageValue2, 4);
                    TotalWeightTxt = Convert.ToDouble(temp1);
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
        /// <summary>
        /// Cuts a number to the given number of decimals without rounding: 12.345678 with precision
        /// 4 gives pos 2 and len 7, so "12.3456". Precision 0 drops the point, giving "12", and a
        /// number with fewer decimals is returned in full.
        /// </summary>
        private string Truncate(double value, int precision)
        {
            // ToString uses the current culture, so where the decimal separator is not '.' no
            // separator is found and the whole string comes back.
            string s = value.ToString(); // the number as a string
            int pos = s.IndexOf('.'); // where's the separator?
            if (pos < 0) // no separator found?
            {
                return s; // return the whole number
            }
            else
            {
                int len = pos + precision + 1; // length of substring we want
                if (len == pos + 1) // if precision is zero...
                {
                    len--; // skip the decimal point!
                }
                if (len > s.Length) // if the string is too short already...
                {
                    len = s.Length; // no padding
                }
                return s.Substring(0, len); // return the truncated value
            }
        }
        /// <summary>
        /// A string containing '.' returns its floor, for example "12.75" gives 12; any other
        /// string is parsed as it stands.
        /// </summary>
        public double RoundUpValue(string Value)
        {
            if (Value.Contains('.'))
            {
                string[] splitValue = Value.Split(new char[] { '.' });
                if (Convert.ToInt32(splitValue[1]) >= 50)
                {
                    return Math.Floor(Convert.ToDouble(Value));
                }
                else if (Convert.ToInt32(splitValue[1]) < 50)
                {
                    return Math.Floor(Convert.ToDouble(Value));
                }
            }
            return Convert.ToDouble(Value);
        }
        /// <summary>
        /// Starts adding or removing one scrip by requesting its LTP or close price. The item,
        /// shares and mode are kept in the static fields, and both request counters are reset
        /// before the request.
        /// </summary>
        public void AddScripsClick(object selectedItem, string shares, string mode)
        {
            try
            {
                BasketProfilingVM.SelectedItem = selectedItem;
                BasketProfilingVM.Shares = shares;
                BasketProfilingVM.Mode = mode;
                CommonFunctions.BasketOERequestCount = 0;
                CommonFunctions.BasketProfRequestCount = 0;
                List<int> scripCodes = new List<int>();
                string ScripCodeID = selectedItem.ToString();
                // The scrip code looked up from the scrip ID is cast to int to build the request
                // list.
                int scripCode = (int)CommonFunctions.GetScripCodeFromScripID(selectedItem.ToString());
                scripCodes.Add(scripCode);
                CommonFunctions.RequestLTPOrClosePrice(scripCodes, RequestFor.BasketProf.ToString());
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
        /// <summary>
        /// Mode "a" builds a priced model for the scrip and adds it to selectedListTemp; any other
        /// mode removes the entry with that ScripCodeID. Clearing the request flags and setting
        /// IsMarketRequestCompleted here ends the request state set by the callers.
        /// </summary>
        public void AddScripCalculation(object selectedItem, string shares, string mode)
        {
            try
            {
                MainWindowVM.isRequestFromBasket = false;
                MainWindowVM.isRequestFromBatch = false;
                MainWindowVM.IsMarketRequestCompleted = true;
                if (mode == "a")
                {
                    if (!selectedListTemp.Contains<object>(selectedItem))
                    {
                        BasketProfilingModel model = new BasketProfilingModel();
                        model.ScripCodeID = selectedItem.ToString();
                        model.ScripCode = CommonFunctions.GetScripCodeFromScripID(selectedItem.ToString());
                        string SegmentID = CommonFunctions.GetSegmentID(model.ScripCode);
                        int dec = CommonFunctions.GetDecimal(Convert.ToInt32(model.ScripCode), Exchanges.ZALVITRO.ToString(), SegmentID);
                        long price = CommonFunctions.GetPrice(model.ScripCode);
                        model.LTPInPa = price;
                        // LTP is the display form of the stored price, formatted with the scrip's
                        // decimal count.
                        model.LTP = CommonFunctions.DisplayPriceInStringFormat(model.LTPInPa, dec);
                        model.Shares = shares;
                        string value = String.Format("{0}_{1}", BasketIdSelectedItem, model.ScripCodeID);
                        model.UniqueKey = value;
                        // Scrips without a positive price are left out, so they never reach the
                        // grid and never cause a division by a zero LTP.
                        if (Convert.ToDecimal(model.LTP) > 0)
                        {
                            selectedListTemp.Add(model);
                        }
                    }
                }
                else
                {
                    // When no entry matches, IndexOf(null) gives -1 and nothing is removed.
                    int index = selectedListTemp.IndexOf(selectedListTemp.Where(x => x.ScripCodeID == selectedItem.ToString()).FirstOrDefault());
                    if (index != -1)
                        selectedListTemp.RemoveAt(index);

                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }

        }
        RelayCommand _btnSaveBasket;
        public RelayCommand btnSaveBasket
        {
            get
            {
                return _btnSaveBasket ?? (_btnSaveBasket = new RelayCommand(e => SaveBasket_Click(e)));
            }
        }
        /// <summary>
        /// Removes the grid rows in SelectedValue by UniqueKey, removes the same keys from
        /// selectedListTemp, and recalculates the remaining rows. With an empty grid it only sets a
        /// message and returns before the scrip count is refreshed.
        /// </summary>
        private void RemoveBtnClick()
        {
            try
            {
                ReplyTxt = string.Empty;
                if (selectedList.Count > 0)
                {
                    var count = SelectedValue.Count();
                    // The keys are copied into a separate list before any removal, so the loop
                    // works from a fixed snapshot of the selection.
                    List<BasketProfilingModel> list = new List<BasketProfilingModel>();
                    foreach (var value in SelectedValue)
                    {
                        BasketProfilingModel model = new BasketProfilingModel();
                        model.UniqueKey = value.UniqueKey;
                        list.Add(model);
                    }
                    for (int i = 0; i < count; i++)
                    {
                        var item = list[i];
                        int index = selectedList.IndexOf(selectedList.Where(x => x.UniqueKey == item.UniqueKey).FirstOrDefault());
                        // A key with no match gives index -1, so RemoveAt throws; the exception is
                        // logged and the rows already removed stay removed.
                        selectedList.RemoveAt(index);
                    }
                    if (list.Count > 0)
                        RemoveFromSelectedListBackupMemory(list);
                    // Each removal changes the remaining rows' shares. With no rows left, the sum
                    // is 0 and TotalWeightTxt becomes 0.
                    CalculateWeightage(selectedList, "a");
                }
                else
                {
                    ReplyTxt = "Select some scrips from basket made by you";
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
            DisplayTotalScripCount();
        }
        /// <summary>
        /// Keeps the picked list in step with the grid so removed scrips are not added back on the
        /// next Add.
        /// </summary>
        private void RemoveFromSelectedListBackupMemory(List<BasketProfilingModel> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                var item = list[i];
                int index = selectedListTemp.IndexOf(selectedListTemp.Where(x => x.UniqueKey == item.UniqueKey).FirstOrDefault());
                if (index != -1)
                    selectedListTemp.RemoveAt(index);
            }
        }
        /// <summary>
        /// Empties both lists and clears the weight fields. An empty state only adds a message, and
        /// the reset below still runs.
        /// </summary>
        private void RemoveAllBtnClick()
        {
            ReplyTxt = string.Empty;
            if (selectedList.Count > 0 || selectedListTemp.Count > 0)
            {
                selectedList.Clear();
                selectedListTemp.Clear();
            }
            else
            {
                ReplyTxt = "No scrip present in List box";
            }
            EditWeightTxt = string.Empty;
            TotalWeightTxt = 0;
            if (IsSelectAllVisible != Visibility.Visible.ToString())   // In case Select button is already selected
            {
                IsDeselectVisible = Visibility.Hidden.ToString();
                IsSelectAllVisible = Visibility.Visible.ToString();
            }
            DisplayTotalScripCount();
        }

        /// <summary>
        /// Unlike EscapeUsingUserControl this closes the window rather than hiding it and does not
        /// reset values.
        /// </summary>
        private void CloseBtnClick()
        {
            Basket = Application.Current.Windows.OfType<BasketProfiling>().FirstOrDefault();
            if (Basket != null)
            {
                Basket.Close();
            }
        }
        /// <summary>
        /// Saves the grid under BasketNameTxt. When the CSV file is missing it is created and the
        /// basket is added. When the name equals the selected basket, that basket is overwritten
        /// after confirmation. Otherwise a new basket is appended. Each success adds the name to
        /// both shared dictionaries (or updates them), to the combo, and shows the file path.
        /// </summary>
        private void SaveBasket_Click(object e)
        {
            ReplyTxt = string.Empty;
            // A total of exactly 100 is accepted; anything above goes to the message at the end.
            if (TotalWeightTxt <= 100)
            {

                if (BasketNameTxt == null)
                {
                    ReplyTxt = "Invalid basket name";
                }
                else
                {
                    Basket = Application.Current.Windows.OfType<BasketProfiling>().FirstOrDefault();
                    int numberOfMatches = 0;
                    if (!string.IsNullOrEmpty(BasketNameTxt) && !string.IsNullOrWhiteSpace(BasketNameTxt))
                    {
                        if (Basket != null)
                        {
                            // The check counts characters in the window's text box that are
                            // neither letters nor digits, so "My Basket" with its space is
                            // refused, and nothing is counted when no window is found.
                            numberOfMatches = Basket.basketName.Text.Count(p => !char.IsLetterOrDigit(p));
                        }
                        if (numberOfMatches > 0)
                        {
                            ReplyTxt = "Basket name consists of invalid characters";
                        }
                        else
                        {
                            if (selectedList != null && selectedList.Count > 0)
                            {

                                StreamWriter streamWriter = null;
                                string folderPath = MasterSharedMemory.CsvFilesPath?.ToString() + @"UserBasket" + MemoryManager.MemTrdFileName.ToString() + ".csv";
                                // The first save creates the file with its header and writes only
                                // this basket's rows.
                                if (!File.Exists(folderPath))
                                {
                                    try
                                    {
                                        using (StreamWriter sw1 = File.CreateText(folderPath))
                                        {
                                            sw1.WriteLine("Basket Name,Scrip ID,Approx Qty,Percent Weightage,LTP,Shares,Basket ID");
                                            if (!MasterSharedMemory.objBasketDict.ContainsKey(BasketNameTxt))
                                            {
                                                List<string> trade = new List<string>();
                                                foreach (BasketProfilingModel model in selectedList)
                                                {
                                                    // Entries use the form
                                                    // ScripCodeID_Shares_BasketId_percent, which
                                                    // DeleteFromFile and the basket-id lookups below
                                                    // split on '_'. The same list instance goes into
                                                    // both dictionaries.
                                                    trade.Add(model.ScripCodeID + "_" + model.Shares + "_" + BasketIdSelectedItem + "_" + model.percent.ToString());
                                                }
                                                MasterSharedMemory.objBasketDict.TryAdd(BasketNameTxt, trade);
                                                MasterSharedMemory.objUserBasketDict.TryAdd(BasketNameTxt, trade);
                                                foreach (BasketProfilingModel model in selectedList)
                                                {
                                                    sw1.WriteLine(string.Format("{0},{1}, {2}, {3}, {4},{5},{6}", BasketNameTxt, model.ScripCodeID, model.ApproxQty, model.percents, model.LTP, model.Shares, BasketIdSelectedItem));
                                                }
                                                sw1.Close();
                                                // The order entry combo is updated only when that
                                                // view model already exists.
                                                BasketIdCombo.Add(BasketNameTxt);
                                                if (BasketOrderEntryVM._getInstance != null)
                                                    BasketOrderEntryVM.GetInstance.BasketIdCombo.Add(BasketNameTxt);
                                            }
                                            else
                                            {
                                                ReplyTxt = "Basket name already exists";
                                                return;
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        ExceptionUtility.LogError(ex);
                                        return;
                                    }
                                }
                                else
                                {
                                    // Saving under the selected basket's own name overwrites that
                                    // basket, once it is confirmed.
                                    if (BasketIdSelectedItem == BasketNameTxt)
                                    {
                                        try
                                        {
                                            // A system basket name stops the save here.
                                            if (StandardIndices.Contains(BasketNameTxt))
                                            {
                                                ReplyTxt = "Basket name already exists";
                                                return;
                                            }
                                            // The override needs the name in objBasketDict;
                                            // otherwise it is reported as existing and nothing is
                                            // written.
                                            if (MasterSharedMemory.objBasketDict.ContainsKey(BasketNameTxt))
                                            {
                                                MessageBoxResult result = MessageBox.Show("This Basket already exists.\n Do you want to override this Basket?",
                                              "Message", MessageBoxButton.YesNo, MessageBoxImage.Question);
                                                if (result == MessageBoxResult.Yes)
                                                {
                                                    // All old lines are read before the file is deleted,
                                                    // so the other baskets can be appended back after
                                                    // the new rows.
                                                    string[] lines = File.ReadAllLines(@folderPath);
                                                    File.Delete(folderPath);
                                                    using (StreamWriter sw1 = File.CreateText(folderPath))
                                                    {
                                                        if (MasterSharedMemory.objBasketDict.ContainsKey(BasketNameTxt))
                                                        {
                                                            string basketId = string.Empty;
                                                            // For a user basket, the basket ID is the third part
                                                            // of its first stored entry, so the overwritten
                                                            // basket keeps the ID it was originally built from.
                                                            if (MasterSharedMemory.objUserBasketDict.ContainsKey(BasketIdSelectedItem))
                                                            {
                                                                List<string> list = new List<string>();
                                                                MasterSharedMemory.objUserBasketDict.TryGetValue(BasketIdSelectedItem, out list);
                                                                string[] innerstring = list[0].Split(new char[] { '_' });
                                                                basketId = innerstring[2];
                                                            }
                                                            List<string> trade = new List<string>();
                                                            foreach (BasketProfilingModel model in selectedList)
                                                            {
                                                                trade.Add(model.ScripCodeID + "_" + model.Shares + "_" + basketId + "_" + model.percent.ToString());
                                                            }
                                                            if (MasterSharedMemory.objBasketDict.ContainsKey(BasketNameTxt))
                                                            {
                                                                List<string> temp = new List<string>();
                                                                MasterSharedMemory.objBasketDict.TryGetValue(BasketNameTxt, out temp);
                                                                // TryUpdate replaces the entry only while it still
                                                                // holds the list just read, so a list changed in
                                                                // between is left in place.
                                                                MasterSharedMemory.objBasketDict.TryUpdate(BasketNameTxt, trade, temp);
                                                            }
                                                            if (MasterSharedMemory.objUserBasketDict.ContainsKey(BasketNameTxt))
                                                            {
                                                                List<string> temp = new List<string>();
                                                                MasterSharedMemory.objUserBasketDict.TryGetValue(BasketNameTxt, out temp);
                                                                MasterSharedMemory.objUserBasketDict.TryUpdate(BasketNameTxt, trade, temp);
                                                            }
                                                            sw1.WriteLine("Basket Name,Scrip ID,Approx Qty,Percent Weightage,LTP,Shares,Basket ID");
                                                            foreach (BasketProfilingModel model in selectedList)
                                                            {
                                                                sw1.WriteLine(string.Format("{0},{1}, {2}, {3}, {4},{5},{6}", BasketNameTxt, model.ScripCodeID, model.ApproxQty, model.percents, model.LTP, model.Shares, basketId));
                                                            }
                                                            if (!BasketIdCombo.Contains(BasketNameTxt))
                                                                BasketIdCombo.Add(BasketNameTxt);
                                                        }
                                                    }
                                                    // Old lines are appended after the rewritten basket,
                                                    // so the file keeps every other basket but changes
                                                    // their order.
                                                    using (StreamWriter sw = File.AppendText(folderPath))
                                                    {
                                                        // Index 0 is skipped because it is the old header,
                                                        // already written again above.
                                                        for (int i = 1; i < lines.Length; i++)
                                                        {
                                                            // Each old line must split into at least seven
                                                            // comma-separated fields, as written by this class.
                                                            string[] lineData = lines[i].Split(new char[] { ',' });
                                                            // Lines of the basket being saved are dropped, since
                                                            // its new rows are already in the file.
                                                            if (BasketIdSelectedItem != lineData[0])
                                                            {
                                                                sw.WriteLine(lineData[0] + "," + lineData[1] + ", " + lineData[2] + ", " + lineData[3] + ", " + lineData[4] + "," + lineData[5] + "," + lineData[6]);
                                                            }
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    return;
                                                }
                                            }
                                            else
                                            {
                                                ReplyTxt = "Basket name already exists";
                                                return;
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            ExceptionUtility.LogError(ex);
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            // The file is opened for append before the name
                                            // checks, and an early return closes it through the
                                            // using block without writing anything.
                                            using (StreamWriter sw = File.AppendText(folderPath))
                                            {
                                                if (StandardIndices.Contains(BasketNameTxt))
                                                {
                                                    ReplyTxt = "Basket name already exists";
                                                    return;
                                                }
                                                if (!MasterSharedMemory.objBasketDict.ContainsKey(BasketNameTxt) )
                                                {
                                                    string basketId = string.Empty;
                                                    // A basket saved from a user basket inherits that
                                                    // basket's stored ID. One saved from a system basket
                                                    // gets the system name as its ID, through the empty
                                                    // check below.
                                                    if (MasterSharedMemory.objUserBasketDict.ContainsKey(BasketIdSelectedItem))
                                                    {
                                                        List<string> list = new List<string>();
                                                        MasterSharedMemory.objUserBasketDict.TryGetValue(BasketIdSelectedItem, out list);
                                                        string[] innerstring = list[0].Split(new char[] { '_' });
                                                        basketId = innerstring[2];
                                                    }
                                                    List<string> trade = new List<string>();
                                                    if (string.IsNullOrEmpty(basketId))
                                                        basketId = BasketIdSelectedItem;
                                                    foreach (BasketProfilingModel model in selectedList)
                                                    {
                                                        trade.Add(model.ScripCodeID + "_" + model.Shares + "_" + basketId + "_" + model.percent.ToString());
                                                    }
                                                    MasterSharedMemory.objBasketDict.TryAdd(BasketNameTxt, trade);
                                                    MasterSharedMemory.objUserBasketDict.TryAdd(BasketNameTxt, trade);
                                                    foreach (BasketProfilingModel model in selectedList)
                                                    {
                                                        sw.WriteLine(string.Format("{0},{1}, {2}, {3}, {4},{5},{6}", BasketNameTxt, model.ScripCodeID, model.ApproxQty, model.percents, model.LTP, model.Shares, basketId));
                                                    }
                                                    if (!BasketIdCombo.Contains(BasketNameTxt))
                                                        BasketIdCombo.Add(BasketNameTxt);

                                                    if (BasketOrderEntryVM._getInstance!=null &&  !BasketOrderEntryVM.GetInstance.BasketIdCombo.Contains(BasketNameTxt))
                                                        BasketOrderEntryVM.GetInstance.BasketIdCombo.Add(BasketNameTxt);
                                                }
                                                else
                                                {
                                                    ReplyTxt = "Basket name already exists";
                                                    return;
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            ExceptionUtility.LogError(ex);
                                            return;
                                        }
                                    }
                                }
                                MessageBox.Show("Basket stored in file: " + folderPath,
                                    "Information", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                // Clearing the name means a second click without a new name is
                                // refused as an empty name.
                                BasketNameTxt = string.Empty;
                            }

                            else
                            {
                                ReplyTxt = "No items in list box, Please select some items.";
                            }

                        }
                    }
                    else
                    {
                        ReplyTxt = "Empty basket name";
                    }
                }
            }
            else
            {
                // A total of 100.5 gives "Total Weightage exceeds 100% by 0.5".
                double totalWeight = TotalWeightTxt - 100;
                ReplyTxt = ("Total Weightage exceeds 100% by " +totalWeight);
            }
        }
        /// <summary>
        /// Applies a typed weight to the selected grid row and recomputes only that row in mode
        /// "e". An empty box, a value refused by Validations.ValidateWeightage or a missing row
        /// selection each stop with a message.
        /// </summary>
        private void EditWeightageBtnClick()
        {
            try
            {
                if (selectedList != null)
                {
                    if (!string.IsNullOrEmpty(EditWeightTxt) && !string.IsNullOrWhiteSpace(EditWeightTxt))
                    {
                        string outputMsg = string.Empty;
                        string outputMsg1 = string.Empty;
                        bool fVar = Validations.ValidateWeightage(EditWeightTxt, ref outputMsg1);
                        if (fVar)
                        {
                            if (SelectedGridItem != null)
                            {
                                // The typed weight is cut to four decimals without rounding, for
                                // example "12.345678" becomes 12.3456.
                                string percent1 = Truncate(Convert.ToDouble(EditWeightTxt), 4);
                                SelectedGridItem.percent = Convert.ToDouble(percent1);
                                SelectedGridItem.percents = SelectedGridItem.percent.ToString() + "%";
                                // SelectedGridItem is taken from selectedList, so the index points
                                // at the same object and these writes repeat the values already
                                // set above.
                                int index = selectedList.IndexOf(SelectedGridItem);
                                if (index != -1)
                                {
                                    selectedList[index].percents = SelectedGridItem.percents;
                                    selectedList[index].percent = SelectedGridItem.percent;
                                    selectedList[index].percent1 = SelectedGridItem.percent;
                                }

                                // Mode "e" formats percents again with four decimals and
                                // recomputes the row's value and quantity, while the other rows
                                // keep their percents.
                                CalculateWeightage(selectedList, "e");
                            }
                            else
                            {
                                ReplyTxt = "Select scrip before updating weightage";
                                return;
                            }
                        }
                        else
                        {
                            ReplyTxt = outputMsg1;
                            return;
                        }
                    }
                    else
                    {
                        ReplyTxt = "Weightage cannot be empty";
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
        /// <summary>
        /// Loads the chosen basket's scrips into the list box and clears the grid and the picked
        /// list. The grid and list collections are replaced with new ones, which raises change
        /// notices for their bindings, while selectedListTemp is cleared in place. A missing window
        /// or an unknown basket name throws, the exception is logged, and the weight fields and
        /// count are reset anyway.
        /// </summary>
        private void OnChangeofBasketIdSelectedItem()
        {
            try
            {
                ReplyTxt = string.Empty;
                BasketList = new ObservableCollection<BasketProfilingModel>();
                selectedList = new ObservableCollection<BasketProfilingModel>();
                selectedListTemp.Clear();
                if (IsSelectAllVisible != Visibility.Visible.ToString())
                {
                    IsDeselectVisible = Visibility.Hidden.ToString();
                    IsSelectAllVisible = Visibility.Visible.ToString();
                }
                BasketProfiling Basket = Application.Current.Windows.OfType<BasketProfiling>().FirstOrDefault();
                // The source is detached before BasketList is filled and then attached again.
                Basket.listBox.ItemsSource = null;
                List<string> templist;
                // The dictionary indexer throws for a name it does not hold, so an unknown basket
                // leaves the list box empty.
                templist = MasterSharedMemory.objBasketDict[BasketIdSelectedItem]?.ToList();
                List<string> baskettemp = templist;
                foreach (var items in baskettemp)
                {
                    BasketProfilingModel model = new BasketProfilingModel();
                    // Only the scrip ID and share count are taken from each '_'-separated entry;
                    // prices come later, when scrips are picked.
                    string[] StringValue = items.Split(new char[] { '_' });
                    model.ScripCodeID = StringValue[0];
                    model.Shares = StringValue[1];
                    BasketList.Add(model);
                }
                Basket.listBox.ItemsSource = BasketList;
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
            EditWeightTxt = string.Empty;
            TotalWeightTxt = 0;
            DisplayTotalScripCount();
        }
        /// <summary>
        /// Selects every list box item and adds each scrip of the basket to selectedListTemp with
        /// its current price. An empty basket only shows an alert.
        /// </summary>
        void SelectAllClick(object e)
        {
            ReplyTxt = string.Empty;
            MainWindowVM.isRequestFromBasket = true;
            MainWindowVM.isRequestFromBatch = false;
            CommonFunctions.BasketProfRequestCount = 0;
            if (BasketList.Count == 0)
            {
                System.Windows.MessageBox.Show("No Scrip present for selection", "Alert", System.Windows.MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            else
            {
                // The parameter must be the ListBox passed by the command, since it is cast
                // without a check.
                ListBox tempListBox = e as ListBox;
                tempListBox.SelectAll();
                tempListBox.Focus();
                IsDeselectVisible = "Visible";
                IsSelectAllVisible = "Hidden";
                var scripCodes = new List<int>();
                foreach (BasketProfilingModel model in BasketList)
                {
                    BasketProfilingModel omodel = new BasketProfilingModel();
                    omodel.ScripCodeID = model.ScripCodeID;
                    // Each copy gets its scrip code, decimals and price looked up, so the list box
                    // models themselves stay unpriced.
                    omodel.ScripCode = CommonFunctions.GetScripCodeFromScripID(omodel.ScripCodeID);
                    string SegmentID = CommonFunctions.GetSegmentID(omodel.ScripCode);
                    int dec = CommonFunctions.GetDecimal(Convert.ToInt32(omodel.ScripCode), Exchanges.ZALVITRO.ToString(), SegmentID);
                    long price = CommonFunctions.GetPrice(omodel.ScripCode);
                    omodel.LTPInPa = price;
                    omodel.LTP = CommonFunctions.DisplayPriceInStringFormat(omodel.LTPInPa, dec);
                    omodel.Shares = model.Shares;
                    string value = String.Format("{0}_{1}", BasketIdSelectedItem, model.ScripCodeID);
                    omodel.UniqueKey = value;
                    scripCodes.Add(Convert.ToInt32(omodel.ScripCode));
                    // Scrips without a positive price are left out, as in AddScripCalculation.
                    if (Convert.ToDecimal(omodel.LTP) > 0)
                        selectedListTemp.Add(omodel);
                }
                MainWindowVM.isRequestFromBasket = false;
                MainWindowVM.isRequestFromBatch = false;
            }
        }
        private void UpdateWeightage()
        {

        }
        /// <summary>
        /// Clears the list box selection and the picked list and shows the select-all button again.
        /// The parameter must be the ListBox, as in SelectAllClick.
        /// </summary>
        private void DeselectAllClick(object e)
        {
            ReplyTxt = string.Empty;
            IsSelectAllVisible = "Hidden";
            ListBox tempListBox = e as ListBox;
            tempListBox.UnselectAll();
            tempListBox.Focus();
            IsSelectAllVisible = "Visible";
            IsDeselectVisible = "Hidden";
            selectedListTemp.Clear();

        }
        /// <summary>
        /// Rebuilds the combo and StandardIndices: system basket names from the table first, then
        /// every user basket name. It then selects the first entry, which loads that basket. A
        /// database failure is logged, and the user baskets are still listed.
        /// </summary>
        private void PopulateBasketId()
        {
            BasketIdCombo = new System.Collections.ObjectModel.ObservableCollection<string>();
            StandardIndices = new List<string>();
            DataAccessLayer dc = new DataAccessLayer();
            dc.Connect(CommonFunctions.connectionNumber);
            try
            {
                dc.OpenConnection(CommonFunctions.connectionNumber);

                // Each row's IndexID, trimmed, is one system basket name, and duplicates are
                // skipped.
                string commandZALVITROText = "SELECT * FROM ZALVITRO_SYSBASMAIN_CFE";
                SQLiteDataReader dataReaderZALVITRO = dc.ExecuteDataReader(CommonFunctions.connectionNumber, commandZALVITROText, CommandType.Text, null);
                while (dataReaderZALVITRO.Read())
                {
                    if (dataReaderZALVITRO["IndexID"] != string.Empty)
                    {
                        if (!BasketIdCombo.Contains(dataReaderZALVITRO["IndexID"]?.ToString().Trim()))
                            BasketIdCombo.Add(dataReaderZALVITRO["IndexID"]?.ToString().Trim());
                    }

                }

            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
            // StandardIndices is copied before user names are appended, so it holds only the
            // system names.
            if (BasketIdCombo != null && BasketIdCombo.Count > 0)
            {
                foreach (string str in BasketIdCombo)
                {
                    StandardIndices.Add(str);
                }
            }
            // User basket names are added without a duplicate check against the system names.
            foreach (KeyValuePair<string, List<string>> kvp in MasterSharedMemory.objUserBasketDict)
            {
                BasketIdCombo.Add(kvp.Key);
            }
            // Setting the first name triggers OnChangeofBasketIdSelectedItem; with an empty combo
            // the value is null and nothing is loaded.
            BasketIdSelectedItem = BasketIdCombo.FirstOrDefault();
        }
        /// <summary>
        /// Sets the select-all button as visible, loads the basket names and hooks the grid's key
        /// events. It runs through GetInstance with the BasketProfiling window already open.
        /// </summary>
        public BasketProfilingVM()
        {
            IsSelectAllVisible = "Visible";
            IsDeselectVisible = "Hidden";
            BasketProfiling window = Application.Current.Windows.OfType<BasketProfiling>().FirstOrDefault();
            PopulateBasketId();
            if (mWindow == null)
            {
                // The window found on the first construction is kept in the static mWindow, and
                // later constructions subscribe the same window's controls again.
                mWindow = Application.Current.Windows.OfType<BasketProfiling>().FirstOrDefault();
                CommonFunctions.SubscribeDatagridKeyEvents(mWindow.DataGridBuy, mWindow.button_Copy4, mWindow.textBox_Copy);
            }
            else
            {
                CommonFunctions.SubscribeDatagridKeyEvents(mWindow.DataGridBuy, mWindow.button_Copy4, mWindow.textBox_Copy);
            }
        }
    }
}
