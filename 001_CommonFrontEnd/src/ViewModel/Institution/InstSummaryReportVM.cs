/*
 * Builds the split summary report from split instructions held in MainWindowVM's
 * SplitInstructionMemory. It can show the data scrip-and-scheme wise, scrip wise or scheme wise,
 * and can export the current view to CSV. Each refresh clears every local collection and runs
 * LoadDictfromMemory again. That step maps instruction IDs to dealer|member|scrip|scheme keys,
 * keeps one row per key and sums the values of keys shared by several instructions.
 * OnRefreshBtnClick then fills DataDisplayColl for the chosen view. The static objSummaryReport
 * window must be set before any refresh builds rows. The two button flags block refresh and export
 * while either one is running.
 */
using CommonFrontEnd.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.View.Institution;



namespace CommonFrontEnd.ViewModel.Institution

{
    /// <summary>
    /// View model behind the summary report window, reached through the lazily created GetInstance
    /// singleton.
    /// </summary>
    internal class InstSummaryReportVM : BaseViewModel
    {
        /// <summary>
        /// Member order matters: FilterOptions is built in this order, so SelectedView_i 0, 1 and 2
        /// mean scrip-and-scheme wise, scrip wise and scheme wise in OnRefreshBtnClick and the CSV
        /// export.
        /// </summary>
        public enum ReportFilter
        {
            Scrip_Scheme_Wise,
            Scrip_Wise,
            Scheme_Wise
        }



        /// <summary>
        /// Created on first read of GetInstance and handed back on every later read, so all callers
        /// share one set of report collections.
        /// </summary>
        private static InstSummaryReportVM _getinstance = null;
        public static InstSummaryReportVM GetInstance
        {
            get
            {
                if (_getinstance == null)
                {
                    _getinstance = new InstSummaryReportVM();
                }
                return _getinstance;
            }
        }
        /// <summary>
        /// The report window this model drives; refresh returns early while it is null, and close
        /// hides it through this reference.
        /// </summary>
        public static InstSummaryInstructionReport objSummaryReport = null;

        /// <summary>
        /// Static, so it is shared by all instances; the constructor sets it to true only when the
        /// login role matches Trader ignoring case, and never sets it back to false.
        /// </summary>
        public static bool IsTraderlogin = false;


        /// <summary>
        /// Index of the selected entry in FilterOptions; the refresh and export code branch on it,
        /// treating any value other than 1 or 2 like 0.
        /// </summary>
        int _SelectedView_i;
        public int SelectedView_i
        {
            get
            {
                return _SelectedView_i;
            }
            set
            {
                _SelectedView_i = value;
                NotifyPropertyChanged("SelectedView_i");
            }
        }


        string _SelectedFilter;
        /// <summary>
        /// Setting the filter text also sets SelectedView_i and runs a refresh, but only when the
        /// text actually changes.
        /// </summary>
        public string SelectedFilter
        {
            get
            {
                return _SelectedFilter;
            }
            set
            {
                string OldView = _SelectedFilter;
                _SelectedFilter = value;
                NotifyPropertyChanged("SelectedFilter");
                // Text that is not in FilterOptions falls back to index 0, the combined
                // scrip-and-scheme view.
                int iView = FilterOptions.FindIndex(x => x == value);
                if (iView != -1) SelectedView_i = iView;
                else SelectedView_i = 0;

                // The old value is captured before the assignment so that setting the same text
                // twice does not rebuild the report.
                if (OldView != value)
                    OnRefreshBtnClick();
            }
        }

        bool _btnRefreshEnable = true;
        /// <summary>
        /// this flag is used to enable & disable refresh button click
        /// based on refresh reprot result <!-- true -->: enable <!-- false -->: disable
        /// </summary>
        public bool btnRefreshEnable
        {
            get { return _btnRefreshEnable; }
            set
            {
                _btnRefreshEnable = value;
                NotifyPropertyChanged("btnRefreshEnable");
            }
        }

        bool _btnExportEnable = true;
        /// <summary>
        /// this flag is used to enable & disable export csv button click
        /// based on export CSV report result <!-- true -->: enable <!-- false -->: disable
        /// </summary>
        public bool btnExportEnable
        {
            get { return _btnExportEnable; }
            set
            {
                _btnExportEnable = value;
                NotifyPropertyChanged("btnExportEnable");
            }
        }

        string _SummaryReportTitle;
        public string SummaryReportTitle
        {
            get
            {
                return _SummaryReportTitle;
            }
            set
            {
                _SummaryReportTitle = value;
                NotifyPropertyChanged("SummaryReportTitle");
            }
        }

        /// <summary>
        /// Holds the ReportFilter names as strings, in enum order, for the filter selector; the
        /// position of each entry is the view index.
        /// </summary>
        List<string> _FilterOptions;
        public List<string> FilterOptions
        {
            get
            {
                return _FilterOptions;
            }
            set
            {
                _FilterOptions = value;
            }
        }
        /// <summary>
        /// Maps each qualifying split instruction ID to its summary key; several IDs can map to one
        /// key, and UpdateDataInSummaryDictionary uses that to sum their values.
        /// </summary>
        private Dictionary<int, string> _AR_AcceptDict = new Dictionary<int, string>();
        public Dictionary<int, string> AR_AcceptDict
        {
            get
            {
                return _AR_AcceptDict;
            }
            set
            {
                _AR_AcceptDict = value;
            }
        }

        /// <summary>
        /// One entry per dealer|member|scrip|scheme key, holding the first instruction for that key
        /// that passed the AUD flag check in AddtoDictionary.
        /// </summary>
        private Dictionary<string, MainInstructionModel> _SummaryReportDict = new Dictionary<string, MainInstructionModel>();
        public Dictionary<string, MainInstructionModel> SummaryReportDict
        {
            get
            {
                return _SummaryReportDict;
            }
            set
            {
                _SummaryReportDict = value;
            }
        }

        /// <summary>
        /// Rows bound to the grid; rebuilt on every refresh and read by the CSV export.
        /// </summary>
        ObservableCollection<MainInstructionModel> _DataDisplayColl = new ObservableCollection<MainInstructionModel>();
        public ObservableCollection<MainInstructionModel> DataDisplayColl
        {
            get
            {
                return _DataDisplayColl;
            }
            set
            {
                _DataDisplayColl = value;
            }
        }

        /// <summary>
        /// Distinct dealer|member|scrip keys in first-seen order; the scrip-wise view makes one row
        /// per key in this order.
        /// </summary>
        List<string> _ScripWiseKeyList;
        public List<string> ScripWiseKeyList
        {
            get
            {
                return _ScripWiseKeyList;
            }
            set
            {
                _ScripWiseKeyList = value;
            }
        }


        /// <summary>
        /// Distinct dealer|member|scheme keys in first-seen order, used the same way by the
        /// scheme-wise view.
        /// </summary>
        List<string> _SchemeWiseList;
        public List<string> SchemeWiseKeyList
        {
            get
            {
                return _SchemeWiseList;
            }
            set
            {
                _SchemeWiseList = value;
            }
        }


        /// <summary>
        /// Base title; refresh resets the window title to it and then adds the row count in
        /// brackets.
        /// </summary>
        public string WindowTitle = "Split Summary Report";



        /// <summary>
        /// Order matters here: the role check runs before loading, because LoadDictfromMemory loads
        /// nothing for a trader.
        /// </summary>
        public InstSummaryReportVM()
        {
            if (UtilityLoginDetails.GETInstance.Role?.ToLower() == Enumerations.Role.Trader.ToString().ToLower())
                IsTraderlogin = true;

            SummaryReportTitle = WindowTitle;
            // Setting SelectedFilter in here calls OnRefreshBtnClick, which does nothing while
            // objSummaryReport is still null.
            PopulateFilterOptions();
            CreateFilterLists();
            // Fills the dictionaries at construction; rows for the grid appear only after a
            // refresh.
            LoadDictfromMemory();
        }

        /// <summary>
        /// Each command is created on first read and then reused; each one only forwards to the
        /// matching method of this class.
        /// </summary>
        private RelayCommand _CloseWindowsOnEscape;
        public RelayCommand CloseWindowsOnEscape
        {
            get
            {
                return _CloseWindowsOnEscape ?? (_CloseWindowsOnEscape = new RelayCommand(e => this.CloseWindowsOnEscape_Click()));
            }
        }

        private RelayCommand _RefreshClick;
        public RelayCommand RefreshClick
        {
            get
            {
                return _RefreshClick ?? (_RefreshClick = new RelayCommand(e => this.OnRefreshBtnClick()));
            }
        }


        private RelayCommand _ExportClick;
        public RelayCommand ExportClick
        {
            get
            {
                return _ExportClick ?? (_ExportClick = new RelayCommand(e => this.ExportSelectedReportViewToCSV()));
            }
        }



        #region Filter Options & Lists
        /// <summary>
        /// Method to populate Filter Options.
        /// </summary>
        private void PopulateFilterOptions()
        {
            // The list is built from the enum so the index of each name matches the view index
            // used elsewhere.
            FilterOptions = new List<string>();
            FilterOptions.Add(ReportFilter.Scrip_Scheme_Wise.ToString());
            FilterOptions.Add(ReportFilter.Scrip_Wise.ToString());
            FilterOptions.Add(ReportFilter.Scheme_Wise.ToString());


            // Selecting the first option runs the setter, which sets SelectedView_i to 0.
            SelectedFilter = FilterOptions[0];
        }

        /// <summary>
        /// Both lists must exist before AddtoDictionary runs, because it skips building the group
        /// keys while a list is null.
        /// </summary>
        private void CreateFilterLists()
        {
            ScripWiseKeyList = new List<string>();
            SchemeWiseKeyList = new List<string>();
        }
        #endregion


        #region Data Load Local Dictionary
        /// <summary>
        /// Method to load data in Store dictionary from main instruction dictionary.
        /// </summary>
        public void LoadDictfromMemory()
        {
            // For a trader login no instructions are read, so the dictionaries stay empty and a
            // refresh shows zero rows.
            if (IsTraderlogin)
            {
            }
            else
            {
                // Walks every split instruction; instructions in statuses other than Accepted,
                // Pending or FE are left out of the report.
                foreach (MainInstructionModel SplitMemory in MainWindowVM.GetInstance.SplitInstructionMemory.Values)
                {
                    if (SplitMemory.InstructionStatus == InstructionStatus.Accepted
                        || SplitMemory.InstructionStatus == InstructionStatus.Pending
                        || SplitMemory.InstructionStatus == InstructionStatus.FE)
                    {
                        string DictKey = GetSummaryReportKey(SplitMemory);
                        // Every qualifying ID is recorded, even when its key is already in
                        // SummaryReportDict, so that later summing covers all instructions that
                        // share the key.
                        if (!AR_AcceptDict.ContainsKey(SplitMemory.SplitInstructionID))
                        {
                            AR_AcceptDict.Add(SplitMemory.SplitInstructionID, DictKey);
                        }

                        // Only the first instruction seen for a key is offered to AddtoDictionary.
                        // If that one fails the AUD check, the key stays absent and a later
                        // instruction with the same key gets its chance.
                        if (!SummaryReportDict.ContainsKey(DictKey))
                        {
                            AddtoDictionary(SplitMemory, DictKey);
                        }

                    }
                }


                // Must run after the loop, once AR_AcceptDict holds every ID for each key; only
                // then can the shared keys be summed.
                UpdateDataInSummaryDictionary();
            }


        }

        /// <summary>
        /// Adds one instruction to SummaryReportDict as the row for its key. First it writes the
        /// computed value, that value in words, the dealer name and both group keys onto the
        /// instruction.
        /// </summary>
        private void AddtoDictionary(MainInstructionModel SplitMemory, string DictKey)
        {
            // Repeats the status check made by the caller, so the method also holds to the
            // Accepted, Pending and FE rule on its own.
            if (SplitMemory.InstructionStatus == InstructionStatus.Accepted || SplitMemory.InstructionStatus == InstructionStatus.Pending || SplitMemory.InstructionStatus == InstructionStatus.FE)
            {
                // Added and updated instructions always count. A deletion counts only while it is
                // pending, or when it was accepted after some quantity had traded. A deletion with
                // zero traded quantity, or any FE deletion, is left out.
                if (
                    (SplitMemory.AUDFlag == "A")
                    ||
                    (SplitMemory.AUDFlag == "U")
                    ||
                    (SplitMemory.AUDFlag == "D" && SplitMemory.InstructionStatus == InstructionStatus.Pending)
                    ||
                    (SplitMemory.AUDFlag == "D" && SplitMemory.InstructionStatus == InstructionStatus.Accepted && SplitMemory.SplitTradedQuantity > 0))
                {

                    // Dealer lookup key: member 12 and trader 345 give 12 * 10000 + 345 = 120345.
                    int DealerHashKey = SplitMemory.InstMember * 10000 + SplitMemory.InstTrader;
                    // Value is the quantity from SelectQuantity times ConditionPriceSort; for
                    // example an "A" instruction with quantity 100 at price 10 gives 1000.
                    SplitMemory.Value_d = Convert.ToDouble(SelectQuantity(SplitMemory, true) * SplitMemory.ConditionPriceSort);
                    // SummValue holds the value in the form returned by GetValueInWords; this
                    // text, not Value_d, is what the CSV export writes.
                    SplitMemory.SummValue = CommonFunctions.GetValueInWords(Convert.ToDecimal(SplitMemory.Value_d));
                    SplitMemory.DealerName = MainWindowVM.GetInstance.DealerMemory[DealerHashKey].DealerName;


                    // The scrip-wise grouping key is dealer, member and scrip, joined with "|" as
                    // the summary key is. It is stored on the row so the scrip view can group by it.
                    if (ScripWiseKeyList != null)
                    {
                        string Key = SplitMemory.DealerId.ToString() + "|" + SplitMemory.MemberID.ToString() + "|" + SplitMemory.ScripID;
                        SplitMemory.FilterScripWiseKey = Key;
                        if (!ScripWiseKeyList.Contains(Key))
                        {
                            ScripWiseKeyList.Add(Key);
                        }
                    }


                    if (SchemeWiseKeyList != null)
                    {
                        string Key = SplitMemory.DealerId.ToString() + "|" + SplitMemory.MemberID.ToString() + "|" + SplitMemory.Scheme;
                        SplitMemory.FilterSchemeWiseKey = Key;
                        if (!SchemeWiseKeyList.Contains(Key))
                        {
                            SchemeWiseKeyList.Add(Key);
                        }
                    }

                    // Uses Add rather than the indexer, so this relies on the caller's ContainsKey
                    // check to keep the key unique.
                    SummaryReportDict.Add(DictKey, SplitMemory);
                }



            }

        }

        /// <summary>
        /// Recomputes the value of any summary key shared by more than one instruction as the sum
        /// over all of them. A key with a single instruction keeps the value AddtoDictionary gave
        /// it.
        /// </summary>
        private void UpdateDataInSummaryDictionary()
        {
            foreach (string SummDictKey in SummaryReportDict.Keys)
            {
                // Looks up every instruction ID that maps to this summary key by scanning all of
                // AR_AcceptDict.
                List<KeyValuePair<int, string>> MatchingResultList = AR_AcceptDict.Where(x => x.Value == SummDictKey).ToList();

                if (MatchingResultList != null)
                {
                    // Example: two instructions share a key; an "A" for 100 at 10 gives 1000, and
                    // a pending "D" for 50 at 20 gives 1000, so the row gets 2000.
                    if (MatchingResultList.Count > 1)
                    {
                        double ProdValue = 0;
                        string StrSummaryValue = string.Empty;
                        string AUDFlag = string.Empty;
                        InstructionStatus IncomingStatus;
                        long incomingValue = 0;
                        // Each ID is read again from SplitInstructionMemory, so the sum uses the
                        // current fields of every instruction and not only those of the stored
                        // row.
                        foreach (KeyValuePair<int, string> RecordData in MatchingResultList)
                        {
                            AUDFlag = MainWindowVM.GetInstance.SplitInstructionMemory[RecordData.Key].AUDFlag;
                            IncomingStatus = MainWindowVM.GetInstance.SplitInstructionMemory[RecordData.Key].InstructionStatus;
                            incomingValue = MainWindowVM.GetInstance.SplitInstructionMemory[RecordData.Key].SplitTradedQuantity;
                            if (
                                            (AUDFlag == "A")
                                            ||
                                            (AUDFlag == "U")
                                            ||
                                            (AUDFlag == "D" && IncomingStatus == InstructionStatus.Pending)
                                            ||
                                            (AUDFlag == "D" && IncomingStatus == InstructionStatus.Accepted && incomingValue > 0))
                            {
                                // Uses the same quantity rule and price as AddtoDictionary, so a
                                // single-instruction key and a summed key are valued the same way.
                                double IncomingValue = Convert.ToDouble(SelectQuantity(MainWindowVM.GetInstance.SplitInstructionMemory[RecordData.Key], true) * MainWindowVM.GetInstance.SplitInstructionMemory[RecordData.Key].ConditionPriceSort);
                                ProdValue += IncomingValue;
                            }
                            AUDFlag = string.Empty;
                        }
                        // When nothing qualifies the sum stays 0, no words are produced and
                        // SummValue becomes an empty string.
                        if (ProdValue != 0)
                            StrSummaryValue = CommonFunctions.GetValueInWords(Convert.ToDecimal(ProdValue));
                        // Overwrites the value that AddtoDictionary set on the stored row with the
                        // total for the key.
                        SummaryReportDict[SummDictKey].Value_d = ProdValue;
                        SummaryReportDict[SummDictKey].SummValue = StrSummaryValue;
                    }
                }
            }
        }

        /// <summary>
        /// Chooses which quantity counts for an instruction, based on its AUD flag. Any flag other
        /// than "A", "U" or "D" gives 0, and so a value of 0. Both calls in this class pass true
        /// for AddInvoked.
        /// </summary>
        private decimal SelectQuantity(MainInstructionModel SplitData, bool AddInvoked)
        {
            decimal SelectedValue = 0;
            switch (SplitData.AUDFlag)
            {
                // An added instruction counts its full split quantity.
                case "A":
                    {
                        SelectedValue = SplitData.SplitQuantitySort;
                        break;
                    }
                // For an update with AddInvoked set, status AR adds the increment to the split
                // quantity, so 100 plus 20 gives 120; any other status uses the split quantity
                // alone.
                case "U":
                    {
                        if (AddInvoked)
                        {
                            if (SplitData.InstructionStatus == InstructionStatus.AR)
                                SelectedValue = SplitData.SplitQuantitySort + SplitData.SplitIncreamentalQuantitySort;
                            else
                                SelectedValue = SplitData.SplitQuantitySort;
                        }
                        else
                        {
                            // Without AddInvoked, the increment is used when it is non-zero and
                            // the split quantity is used otherwise.
                            if (SplitData.SplitIncreamentalQuantitySort == 0)
                                SelectedValue = SplitData.SplitQuantitySort;
                            else
                                SelectedValue = SplitData.SplitIncreamentalQuantitySort;
                        }
                        break;
                    }
                // A deletion in status AR counts its split quantity; otherwise it counts only the
                // traded quantity, so an accepted deletion with 30 traded at price 5 is worth 150.
                case "D":
                    {
                        if (SplitData.InstructionStatus == InstructionStatus.AR)
                            SelectedValue = SplitData.SplitQuantitySort;
                        else
                            SelectedValue = SplitData.SplitTradedQuantity;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            return SelectedValue;
        }

        /// <summary>
        /// Builds the key that identifies one summary row.
        /// </summary>
        private string GetSummaryReportKey(MainInstructionModel SplitMemory)
        {
            string Key = string.Empty;
            // The key joins dealer id, member id, scrip and scheme with a "|" separator, so
            // dealer 1 with member 23 and dealer 12 with member 3 get different keys.
            Key = SplitMemory.DealerId.ToString() + "|" + SplitMemory.MemberID.ToString() + "|" + SplitMemory.ScripID + "|" + SplitMemory.Scheme;
            return Key;
        }
        #endregion


        #region Clear in All UI Dictionaries
        /// <summary>
        /// Empties every local collection so the next load starts from nothing. Both key lists must
        /// already exist, since Clear is called on them directly.
        /// </summary>
        private void ClearData()
        {
            AR_AcceptDict.Clear();
            SummaryReportDict.Clear();
            DataDisplayColl.Clear();
            ScripWiseKeyList.Clear();
            SchemeWiseKeyList.Clear();
        }

        #endregion

        /// <summary>
        /// Closes the report by re-enabling and focusing its owner window, removing its name from
        /// the shared windows dictionary and hiding it. Hiding keeps objSummaryReport in place for
        /// reuse.
        /// </summary>
        public void CloseWindowsOnEscape_Click()
        {
            if (objSummaryReport.Owner != null)
            {
                objSummaryReport.Owner.IsEnabled = true;
                objSummaryReport.Owner.Focus();
                objSummaryReport.Owner.Activate();
            }

            // Goes through the null-conditional name, so a null window reference passes null to
            // RemoveFromWindowsDict.
            CommonFunctions.RemoveFromWindowsDict(objSummaryReport?.Name);
            objSummaryReport?.Hide();
            MainWindowVM.FocusOnMainWindow();
        }

        /// <summary>
        /// Rebuilds the whole report from SplitInstructionMemory and fills DataDisplayColl for the
        /// selected view. It also sets which grid columns are visible and updates the title with
        /// the row count.
        /// </summary>
        public void OnRefreshBtnClick()
        {

            // Nothing is built until the window exists, which also makes the refresh started by
            // the constructor's filter selection do nothing.
            if (objSummaryReport == null) return;
            if (SummaryReportDict == null) return;
            if (DataDisplayColl == null) return;
            // Both buttons stay disabled until the rebuild finishes; the export checks these flags
            // and will not run during a refresh.
            btnRefreshEnable = false;
            btnExportEnable = false;
            SummaryReportTitle = WindowTitle;

            // Clear and load run on every refresh, so instructions that arrived or changed status
            // since the last refresh are picked up.
            ClearData();
            LoadDictfromMemory();
            double ValueSum = 0;
            // Scrip-wise view: the scheme column is hidden and summary rows that share dealer,
            // member and scrip are added together.
            if (SelectedView_i == 1)
            {
                if (objSummaryReport != null)
                {
                    objSummaryReport.DataGridCol_ScripId.Visibility = Visibility.Visible;
                    objSummaryReport.DataGridCol_Scheme.Visibility = Visibility.Collapsed;
                }

                // Makes one display row per scrip-wise key, in the order the keys were first seen
                // during loading.
                foreach (string Key in ScripWiseKeyList)
                {
                    // Collects every summary row with this scrip-wise key, across all schemes.
                    List<MainInstructionModel> ScripFilteredList = SummaryReportDict.Values.Where(x => x.FilterScripWiseKey == Key).ToList();
                    if (ScripFilteredList != null)
                    {
                        if (ScripFilteredList.Count > 0)
                        {
                            // The total is reset for each key; for example, scheme rows of 1000
                            // and 500 for one scrip give one row of 1500.
                            ValueSum = 0;
                            foreach (MainInstructionModel AddList in ScripFilteredList)
                            {
                                ValueSum += AddList.Value_d;
                            }
                            // The names, scrip and scheme come from the first matching row, and
                            // the value is the group total. The scheme taken is only that of the
                            // first row and is hidden in this view.
                            MainInstructionModel temp = new MainInstructionModel();
                            temp.DealerName = ScripFilteredList[0].DealerName;
                            temp.MemberName = ScripFilteredList[0].MemberName;
                            temp.ScripID = ScripFilteredList[0].ScripID;
                            temp.Scheme = ScripFilteredList[0].Scheme;
                            temp.Value_d = ValueSum;
                            temp.SummValue = CommonFunctions.GetValueInWords(Convert.ToDecimal(ValueSum));
                            DataDisplayColl.Add(temp);
                        }
                    }
                }
            }
            else if (SelectedView_i == 2)
            {
                if (objSummaryReport != null)
                {
                    objSummaryReport.DataGridCol_ScripId.Visibility = Visibility.Collapsed;
                    objSummaryReport.DataGridCol_Scheme.Visibility = Visibility.Visible;
                }

                // Scheme-wise view: the same grouping, with the key made of dealer, member and
                // scheme, so values are added across scrips.
                foreach (string Key in SchemeWiseKeyList)
                {
                    List<MainInstructionModel> ScripFilteredList = SummaryReportDict.Values.Where(x => x.FilterSchemeWiseKey == Key).ToList();
                    if (ScripFilteredList != null)
                    {
                        if (ScripFilteredList.Count > 0)
                        {
                            ValueSum = 0;
                            foreach (MainInstructionModel AddList in ScripFilteredList)
                            {
                                ValueSum += AddList.Value_d;
                            }
                            MainInstructionModel temp = new MainInstructionModel();
                            temp.DealerName = ScripFilteredList[0].DealerName;
                            temp.MemberName = ScripFilteredList[0].MemberName;
                            temp.ScripID = ScripFilteredList[0].ScripID;
                            temp.Scheme = ScripFilteredList[0].Scheme;
                            temp.Value_d = ValueSum;
                            temp.SummValue = CommonFunctions.GetValueInWords(Convert.ToDecimal(ValueSum));
                            DataDisplayColl.Add(temp);
                        }
                    }
                }
            }
            else
            {
                if (objSummaryReport != null)
                {
                    objSummaryReport.DataGridCol_ScripId.Visibility = Visibility.Visible;
                    objSummaryReport.DataGridCol_Scheme.Visibility = Visibility.Visible;
                }
                // Combined view: one display row per summary key, copying the value and words
                // already worked out during loading.
                foreach (MainInstructionModel AddList in SummaryReportDict.Values)
                {
                    MainInstructionModel temp = new MainInstructionModel();
                    if (temp != null)
                    {
                        temp.DealerName = AddList.DealerName;
                        temp.MemberName = AddList.MemberName;
                        temp.ScripID = AddList.ScripID;
                        temp.Scheme = AddList.Scheme;
                        temp.SummValue = AddList.SummValue;
                        temp.Value_d = (AddList.Value_d);

                        DataDisplayColl.Add(temp);
                    }
                }
            }

            // For example, five rows give the title "Split Summary Report (5)".
            SummaryReportTitle = string.Format("{0} ({1})", WindowTitle, DataDisplayColl.Count());
            btnRefreshEnable = true;
            btnExportEnable = true;
        }

        /// <summary>
        /// Writes the rows now shown to a CSV file in a "User" folder under the current directory.
        /// The file name and columns depend on the selected view.
        /// </summary>
        public void ExportSelectedReportViewToCSV()
        {
            if (DataDisplayColl == null) return;
            // Does nothing while a refresh or another export is running, because both flags are
            // false at those times.
            if (!btnRefreshEnable) return;
            if (!btnExportEnable) return;
            // An empty grid shows an error dialog and writes no file.
            if (DataDisplayColl.Count == 0)
            {
                CustomMessageBoxVM.GetInstance.INSTShowDialog("No data available.", "Error", "MainwindowDisconnection");
                return;
            }

            try
            {

                // The flags are restored in the outer finally block, so they are re-enabled even
                // when the export fails.
                btnRefreshEnable = false;
                btnExportEnable = false;
                string strLocalPath = string.Empty;
                StreamWriter writer = null;
                // The path is Environment.CurrentDirectory plus "User", resolved to a full path;
                // the folder is not created here.
                strLocalPath = string.Format(System.IO.Path.GetFullPath(System.IO.Path.Combine(Environment.CurrentDirectory, @"User")));
                if (!string.IsNullOrEmpty(strLocalPath))
                {
                    string FileName = string.Empty;
                    string Name = string.Empty;
                    string Header = string.Empty;
                    // Index 1 and index 2 get their own column layouts; any other index writes the
                    // combined layout with both the scrip and the scheme column.
                    switch (SelectedView_i)
                    {
                        case 1:
                            {
                                Name = "ScripWise";
                                Header = "Dealer Name, Broker Name, Scrip Id, Value";
                                // The name ends with the date from CommonFunctions.GetDate in
                                // ddMMyy form, so a second export on the same day targets the same
                                // file.
                                FileName = string.Format("{0}\\SummReport_{1}_{2}.CSV", strLocalPath, Name, CommonFunctions.GetDate().ToString("ddMMyy"));
                                // The old file is deleted first, because the writer opens in
                                // append mode and would otherwise add rows to the earlier export.
                                if (File.Exists(FileName))
                                    File.Delete(FileName);
                                try
                                {
                                    // Opening in append mode on a file that does not exist creates
                                    // it.
                                    writer = new StreamWriter(FileName, true);

                                    if (writer != null)
                                    {
                                        writer.WriteLine(Header);

                                        String strRowData = string.Empty;
                                        foreach (MainInstructionModel obj in DataDisplayColl)
                                        {
                                            strRowData = string.Empty;
                                            // The value column is SummValue, the words form, and
                                            // fields are joined with plain commas and no quoting.
                                            strRowData = string.Format("{0},{1},{2},{3}", obj.DealerName, obj.MemberName, obj.ScripID, obj.SummValue);
                                            writer.WriteLine(strRowData);
                                        }
                                        string StrSuccessMsg = string.Empty;
                                        StrSuccessMsg = string.Format("{0} Records saved successfully in {1}", Name, FileName);
                                        CustomMessageBoxVM.GetInstance.INSTShowDialog(StrSuccessMsg, "Info", "MainwindowDisconnection");
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // An error during writing is logged and reported for this
                                    // view; the outer handler does not see it.
                                    ExceptionUtility.LogError(ex);
                                    string StrErrrorMessage = string.Empty;
                                    StrErrrorMessage = string.Format("Error while exporting {0} data in CSV format.", Name);
                                    CustomMessageBoxVM.GetInstance.INSTShowDialog(StrErrrorMessage, "Error", "MainwindowDisconnection");
                                }
                                finally
                                {
                                    // Flushing and closing in finally releases the file handle
                                    // even when writing a row fails part way.
                                    if (writer != null)
                                    {
                                        writer.Flush();
                                        writer.Close();
                                    }
                                }
                                break;
                            }
                        // Scheme-wise export: the third column is the scheme instead of the scrip
                        // ID.
                        case 2:
                            {
                                Name = "SchemeWise";
                                Header = "Dealer Name, Broker Name, Scheme, Value";
                                FileName = string.Format("{0}\\SummReport_{1}_{2}.CSV", strLocalPath, Name, CommonFunctions.GetDate().ToString("ddMMyy"));
                                if (File.Exists(FileName))
                                    File.Delete(FileName);
                                try
                                {
                                    writer = new StreamWriter(FileName, true);

                                    if (writer != null)
                                    {
                                        writer.WriteLine(Header);

                                        String strRowData = string.Empty;
                                        foreach (MainInstructionModel obj in DataDisplayColl)
                                        {
                                            strRowData = string.Empty;
                                            strRowData = string.Format("{0},{1},{2},{3}", obj.DealerName, obj.MemberName, obj.Scheme, obj.SummValue);
                                            writer.WriteLine(strRowData);
                                        }
                                        string StrSuccessMsg = string.Empty;
                                        StrSuccessMsg = string.Format("{0} Records saved successfully in {1}", Name, FileName);
                                        CustomMessageBoxVM.GetInstance.INSTShowDialog(StrSuccessMsg, "Info", "MainwindowDisconnection");
                                    }
                                }
                                catch (Exception ex)
                                {
                                    ExceptionUtility.LogError(ex);
                                    string StrErrrorMessage = string.Empty;
                                    StrErrrorMessage = string.Format("Error while exporting {0} data in CSV format.", Name);
                                    CustomMessageBoxVM.GetInstance.INSTShowDialog(StrErrrorMessage, "Error", "MainwindowDisconnection");
                                }
                                finally
                                {
                                    if (writer != null)
                                    {
                                        writer.Flush();
                                        writer.Close();
                                    }
                                }
                                break;
                            }
                        // Combined export, used for view 0 and any other index, writes five
                        // columns.
                        default:
                            {
                                Name = "ScripSchemeWise";
                                Header = "Dealer Name, Broker Name, Scrip Id, Scheme, Value";
                                FileName = string.Format("{0}\\SummReport_{1}_{2}.CSV", strLocalPath, Name, CommonFunctions.GetDate().ToString("ddMMyy"));
                                if (File.Exists(FileName))
                                    File.Delete(FileName);
                                try
                                {
                                    writer = new StreamWriter(FileName, true);

                                    if (writer != null)
                                    {
                                        writer.WriteLine(Header);

                                        String strRowData = string.Empty;
                                        foreach (MainInstructionModel obj in DataDisplayColl)
                                        {
                                            strRowData = string.Empty;
                                            strRowData = string.Format("{0},{1},{2},{3},{4}", obj.DealerName, obj.MemberName, obj.ScripID, obj.Scheme, obj.SummValue);
                                            writer.WriteLine(strRowData);
                                        }
                                        string StrSuccessMsg = string.Empty;
                                        StrSuccessMsg = string.Format("{0} Records saved successfully in {1}", Name, FileName);
                                        CustomMessageBoxVM.GetInstance.INSTShowDialog(StrSuccessMsg, "Info", "MainwindowDisconnection");
                                    }
                                }
                                catch (Exception ex)
                                {
                                    ExceptionUtility.LogError(ex);
                                    string StrErrrorMessage = string.Empty;
                                    StrErrrorMessage = string.Format("Error while exporting {0} data in CSV format.", Name);
                                    CustomMessageBoxVM.GetInstance.INSTShowDialog(StrErrrorMessage, "Error", "MainwindowDisconnection");
                                }
                                finally
                                {
                                    if (writer != null)
                                    {
                                        writer.Flush();
                                        writer.Close();
                                    }
                                }
                                break;
                            }
                    }


                }


            }
            catch (Exception ex)
            {
                // Catches failures outside the per-view blocks, such as resolving the path or
                // getting the date for the file name.
                ExceptionUtility.LogError(ex);
                CustomMessageBoxVM.GetInstance.INSTShowDialog("Error occurred during file write.", "Error", "MainwindowDisconnection");
            }
            finally
            {
                // Re-enables both buttons whatever the outcome, including the early returns inside
                // the try block.
                btnRefreshEnable = true;
                btnExportEnable = true;
            }
        }

    }
}
