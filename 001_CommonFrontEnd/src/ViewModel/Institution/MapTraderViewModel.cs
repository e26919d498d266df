/*
 * Lets the user edit which brokers are mapped to one dealer and then sends each change to the
 * server as a separate add or delete request. LoadAvailableTraderList fills the left grid from the
 * broker empanelment memory and builds a broker-name filter, and LoadMappedTraderList records the
 * dealer's current mappings and shows them on the right. Map, unmap and unmap-all change only the
 * in-memory MappedTraderList. Submit compares that list with the recorded mappings to build
 * mappedList, and ProcessMappingRequest sends the entry at counter. Shared state lives in static
 * fields, the singleton and request totals held on DealerTraderViewModel.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.Processor.INST;
using CommonFrontEnd.View.Institution;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace CommonFrontEnd.ViewModel.Institution
{
    /// <summary>
    /// Normally reached through GetInstance, so one instance holds both the dealer's original
    /// mappings and the user's pending edits across openings of the window.
    /// </summary>
    public class MapTraderViewModel : BaseViewModel
    {
        #region "Declaration"

        /// <summary>
        /// Backing field for GetInstance; it is created on first access. The constructor is also
        /// public, so other instances can still be built directly.
        /// </summary>
        public static MapTraderViewModel _getinstance;
        /// <summary>
        /// Cached window reference, looked up again from App.Current.Windows before most uses
        /// because the window is hidden rather than closed and may not exist when this view model
        /// is built.
        /// </summary>
        public static MapTraderView mapTraderView;
        public static DealerTraderView dealerTraderView;
        /// <summary>
        /// Last SelectedIndex read from the available-brokers grid, written by the
        /// SelectedAvailableTrader setter.
        /// </summary>
        public static int dgIndexForAvailableTrader = 0;
        /// <summary>
        /// Last SelectedIndex read from the mapped-brokers grid, written by the
        /// SelectedMappedTrader setter.
        /// </summary>
        public static int dgIndexForMappedTrader = 0;
        /// <summary>
        /// Dealer whose mappings are being edited; set by LoadMappedTraderList and stamped on every
        /// entry Submit builds.
        /// </summary>
        private int _dealerIdentifier = 0;

        /// <summary>
        /// Broker ids mapped on the server when the list was loaded. Submit consumes it: in the
        /// mixed case it removes each id it finds still mapped, leaving only the ids to delete.
        /// </summary>
        private List<int> actualMappedList = null;
        /// <summary>
        /// Untouched copy of the loaded ids, used by Submit to refill actualMappedList when it
        /// finds nothing to send.
        /// </summary>
        private List<int> actualMappedListTemp = null;
        /// <summary>
        /// Per-action tallies reset at the start of MapTrader and UnmapTrader and reported through
        /// ErrorMessage.
        /// </summary>
        private int alreadyMappedTradersCount = 0, newlyMappedTradersCount = 0, removedMappedTradersCount = 0;

        /// <summary>
        /// Index into mappedList of the request ProcessMappingRequest sends; Submit resets it to 0.
        /// </summary>
        public int counter = 0;

        /// <summary>
        /// Created on the first call to ProcessMappingRequest and reused after that.
        /// </summary>
        INSTAuthenticationProcessor instituteAuthenticationRequestProcessor = null;

        /// <summary>
        /// Add and delete entries built by Submit, in the order they are sent.
        /// </summary>
        List<DummyMappedTradesClass> mappedList = null;
        public int dgIndex = 0;

        /// <summary>
        /// Four text slots passed to the institute error log; only the first is ever filled, with
        /// the dealer details.
        /// </summary>
        private string propertyNameAndValueText1 = string.Empty;
        private string propertyNameAndValueText2 = string.Empty;
        private string propertyNameAndValueText3 = string.Empty;
        private string propertyNameAndValueText4 = string.Empty;
        /// <summary>
        /// Dealer description given to LoadMappedTraderList, shown in the header and written to the
        /// error log.
        /// </summary>
        private string _selectedDealerDetails = string.Empty;
        #endregion

        #region "Binding Properties"

        private ObservableCollection<DealerTraderModel> _availableTraderList;
        private DealerTraderModel _selectedAvailableTrader;
        /// <summary>
        /// Rows chosen in the available grid that MapTrader copies into the mapped list;
        /// SelectAllAvailableTrader refills it.
        /// </summary>
        private List<DealerTraderModel> _selectedAvailableTraderList = new List<DealerTraderModel>();
        
        private ObservableCollection<DealerTraderModel> _mappedTraderList;
        private DealerTraderModel _selectedMappedTrader;
		/// <summary>
		/// Rows chosen in the mapped grid; UnmapTrader removes the matching rows from
		/// MappedTraderList.
		/// </summary>
		private ObservableCollection<DealerTraderModel> _selectedMappedTraderList = new ObservableCollection<DealerTraderModel>();
        private string _AvailBrokerTxt;
        //Binding properties
        private string _errorMessage;
        private string _mappedTraderHeader;

        private bool _isEnabledSubmit = true;

        private List<string> _brokerList;
        private string _selectedBroker;
        #endregion

        #region "Constructor"
        /// <summary>
        /// Returns the shared instance, creating it on first access.
        /// </summary>
        public static MapTraderViewModel GetInstance
        {
            get
            {
                if (_getinstance == null)
                {
                    _getinstance = new MapTraderViewModel();
                }
                return _getinstance;
            }
        }

        ///// <summary>
        ///// Collection for Available Traders
        ///// </summary>
        public ObservableCollection<DealerTraderModel> AvailableTraderList
        {
            get
            {
                return _availableTraderList;
            }
            set
            {
                _availableTraderList = value;
                NotifyPropertyChanged("AvailableTraderList");
            }
        }
        ///// <summary>
        ///// Selected Items of Available Trader
        ///// </summary>
        public List<DealerTraderModel> SelectedAvailableTraderList
        {
            get { return _selectedAvailableTraderList; }
            set
            {
                _selectedAvailableTraderList = value;
                NotifyPropertyChanged("SelectedAvailableTraderList");
            }
        }
        ///// <summary>
        ///// Selected Item of Available Trader
        ///// </summary>
        public DealerTraderModel SelectedAvailableTrader
        {
            get { return _selectedAvailableTrader; }
            set
            {
                _selectedAvailableTrader = value;
                // Only a non-null selection with an open window updates the index fields, so
                // clearing the selection keeps the last index.
                if (SelectedAvailableTrader != null && mapTraderView != null)
                {
                    dgIndex = mapTraderView.CustomDataGridAvailableTraders.SelectedIndex;
                    dgIndexForAvailableTrader = dgIndex;
                }
                NotifyPropertyChanged("SelectedAvailableTrader");
            }
        }
        ///// <summary>
        ///// Collection for Mapped Traders
        ///// </summary>
        public ObservableCollection<DealerTraderModel> MappedTraderList
        {
            get
            {
                return _mappedTraderList;
            }
            set
            {
                _mappedTraderList = value;
                NotifyPropertyChanged("MappedTraderList");
            }
        }
        ///// <summary>
        ///// Multi Selected Item of Mapped Trader
        ///// </summary>
        public ObservableCollection<DealerTraderModel> SelectedMappedTraderList
        {
            get { return _selectedMappedTraderList; }
            set
            {
                _selectedMappedTraderList = value;
                NotifyPropertyChanged("SelectedMappedTraderList");
            }
        }
        ///// <summary>
        ///// Selected Item of Mapped Trader
        ///// </summary>
        public DealerTraderModel SelectedMappedTrader
        {
            get { return _selectedMappedTrader; }
            set
            {
                _selectedMappedTrader = value;
                // Same rule as the available grid: clearing the selection leaves
                // dgIndexForMappedTrader at its last value.
                if (SelectedMappedTrader != null && mapTraderView != null)
                {
                    dgIndex = mapTraderView.CustomDataGridMappedTraders.SelectedIndex;
                    dgIndexForMappedTrader = dgIndex;
                }
                NotifyPropertyChanged("SelectedMappedTrader");
            }
        }
        public string AvailBrokerTxt
        {
            get { return _AvailBrokerTxt; }
            set
            {
                _AvailBrokerTxt = value;
                NotifyPropertyChanged("AvailBrokerTxt");
            }
        }
        public string ErrorMessage
        {
            get { return _errorMessage; }
            set
            {
                _errorMessage = value;
                NotifyPropertyChanged("ErrorMessage");
            }
        }
        public string MappedTraderHeader
        {
            get { return _mappedTraderHeader; }
            set
            {
                _mappedTraderHeader = value;
                NotifyPropertyChanged("MappedTraderHeader");
            }
        }
        public List<string> BrokerList
        {
            get { return _brokerList; }
            set
            {
                _brokerList = value;
                NotifyPropertyChanged("BrokerList");
            }
        }
        public string SelectedBroker
        {
            get { return _selectedBroker; }
            set
            {
                _selectedBroker = value;
                NotifyPropertyChanged("SelectedBroker");
                // Each change of broker filters the available grid at once, including the change
                // LoadAvailableTraderList makes when it selects "All".
                OnSelectedMemberNameChanged();
            }
        }
        private RelayCommand _closeWindowOnEscCommand;
        public RelayCommand CloseWindowOnEscCommand
        {
            get
            {
                // Each command is created on first access and then reused.
                return _closeWindowOnEscCommand ??
                    (_closeWindowOnEscCommand = new RelayCommand(e => CloseWindowOnEsc()));
            }
        }
        private RelayCommand _mapTraderCommand;
        public RelayCommand MapTraderCommand
        {
            get
            {
                return _mapTraderCommand ??
                    (_mapTraderCommand = new RelayCommand(obj => MapTrader()));
            }
        }
        private RelayCommand _selectAllAvailableTraderCommand;
        public RelayCommand SelectAllAvailableTraderCommand
        {
            get
            {
                return _selectAllAvailableTraderCommand ??
                    (_selectAllAvailableTraderCommand = new RelayCommand(obj => SelectAllAvailableTrader()));
            }
        }
        private RelayCommand _unmapTraderCommand;
        public RelayCommand UnmapTraderCommand
        {
            get
            {
                return _unmapTraderCommand ??
                    (_unmapTraderCommand = new RelayCommand(obj => UnmapTrader()));
            }
        }
        private RelayCommand _unmapAllMappedTraderCommand;
        public RelayCommand UnmapAllMappedTraderCommand
        {
            get
            {
                return _unmapAllMappedTraderCommand ??
                    (_unmapAllMappedTraderCommand = new RelayCommand(obj => UnmapAllMappedTrader()));
            }
        }

        private RelayCommand _submitCommand;
        public RelayCommand SubmitCommand
        {
            get
            {
                return _submitCommand ??
                    (_submitCommand = new RelayCommand(obj => Submit()));
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public MapTraderViewModel()
        {
            // The constructor does all setup in Initialize, so the singleton starts with empty
            // lists.
            Initialize();
        }

        /// <summary>
        /// Initialize all properties and values
        /// </summary>
        private void Initialize()
        {
            AvailBrokerTxt = string.Empty;
            AvailableTraderList = new ObservableCollection<DealerTraderModel>();
            MappedTraderList = new ObservableCollection<DealerTraderModel>();
            actualMappedList = new List<int>();
            BrokerList = new List<string>();
            mappedList = new List<DummyMappedTradesClass>();
            // Key handlers are attached only if the window is already open when this instance is
            // constructed. Each call names the grid and the two controls its keyboard events are
            // tied to.
            mapTraderView = App.Current.Windows.OfType<MapTraderView>().FirstOrDefault();
			if (mapTraderView != null)
            {
                CommonFunctions.SubscribeDatagridKeyEvents(mapTraderView.CustomDataGridAvailableTraders, mapTraderView.ComboBoxBroker, mapTraderView.ButtonMapTrader);
                CommonFunctions.SubscribeDatagridKeyEvents(mapTraderView.CustomDataGridMappedTraders, mapTraderView.ButtonUnmapAll, mapTraderView.ButtonSubmit);
            }
        }

        /// <summary>
        /// Close Window on ESC key pressed
        /// </summary>
        private void CloseWindowOnEsc()
        {
            // The window is looked up again here because the static reference may point to an
            // older window.
            mapTraderView = App.Current.Windows.OfType<MapTraderView>().FirstOrDefault();
            CommonFunctions.SetWindowsLocation(mapTraderView);
            // The owner window is re-enabled and reactivated, since it is disabled while this
            // window is up.
            if (mapTraderView.Owner != null)
            {
                mapTraderView.Owner.IsEnabled = true;
                mapTraderView.Owner.Focus();
                mapTraderView.Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(mapTraderView?.Name);
            // Hiding rather than closing keeps the window and this singleton's state for the next
            // opening.
            mapTraderView?.Hide();
            MainWindowVM.FocusOnMainWindow();
        }
        #endregion

        #region "Available Trader"

        /// <summary>
        /// Method for loading the Available Brokers
        /// </summary>
        public void LoadAvailableTraderList()
        {
            try
            {
                // Nothing is reloaded unless TraderMemory holds at least one entry, even though
                // the rows come from BrokerEmpanelmentMemory. When the check fails, the previous
                // lists stay as they were.
                if (BrokerList != null && AvailableTraderList != null && MainWindowVM.GetInstance.TraderMemory != null && MainWindowVM.GetInstance.TraderMemory.Any())
                {
                    AvailableTraderList.Clear();
                    BrokerList.Clear();
                    // "All" is always the first choice; RefreshListForSelectedMember treats it as
                    // no filter.
                    BrokerList.Add("All");
                    using (Dictionary<long, BrokerEmpanelmentModel>.Enumerator enumerator = MainWindowVM.GetInstance.BrokerEmpanelmentMemory.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            DealerTraderModel dealerTraderModel = new DealerTraderModel();
                            KeyValuePair<long, BrokerEmpanelmentModel> current = enumerator.Current;
                            // Only empanelment entries whose AUDFlag is the empty string become
                            // rows.
                            if (current.Value.AUDFlag.Equals(string.Empty))
                            {
                                if (dealerTraderModel != null)
                                {
                                    dealerTraderModel.UserMemberId = current.Value.BrokerId;
                                    // Null names become "" so the StartsWith filter and the
                                    // BrokerList comparison never see null.
                                    dealerTraderModel.BrokerEmpanelShortName = string.IsNullOrEmpty(current.Value.BrokerEmpanelShortName) ? "" : current.Value.BrokerEmpanelShortName;
                                    dealerTraderModel.Exchange = string.IsNullOrEmpty(current.Value.Exchange) ? "" : current.Value.Exchange;
                                    dealerTraderModel.ValueLimit = current.Value.ValueLimit == 0 ? 0 : current.Value.ValueLimit;
                                    dealerTraderModel.ShortName = dealerTraderModel.BrokerEmpanelShortName;
                                    dealerTraderModel.InstituteName = string.IsNullOrEmpty(current.Value.BrokerName) ? "" : current.Value.BrokerName;
                                    AvailableTraderList.Add(dealerTraderModel);
                                    // BrokerList gets each distinct institute name once, in the
                                    // order first met. For example, entries named X, Y, X give
                                    // All, X, Y.
                                    if (!BrokerList.Any((string x) => x == dealerTraderModel.InstituteName))
                                    {
                                        BrokerList.Add(dealerTraderModel.InstituteName);
                                    }
                                }
                            }
                        }
                    }
                    // Going through the property setter triggers the filter, so the grid shows
                    // every row after a load.
                    SelectedBroker = BrokerList.FirstOrDefault();
                    AvailBrokerTxt = string.Empty;
                    // This total counts all loaded rows; the filter that runs from the setter
                    // above has already written its own count, and this line replaces it.
                    AvailBrokerTxt = "Available Brokers (" + AvailableTraderList.Count + ")";
                }
            }
            catch (Exception ex)
            {
                Common.ExceptionUtility.LogError(ex);
            }
        }
        private void OnSelectedMemberNameChanged()
        {
            RefreshListForSelectedMember(SelectedBroker);
        }
        private void RefreshListForSelectedMember(string searchText)
        {
            // "All" becomes the empty string, and StartsWith("") is true for every name, so
            // nothing is filtered out. Otherwise the match is a prefix match: selecting "AB" also
            // keeps a row named "AB Capital Ltd".
            searchText = searchText == "All" ? string.Empty : searchText;
            mapTraderView = App.Current.Windows.OfType<MapTraderView>().FirstOrDefault();
            // A deferred query over AvailableTraderList. It is enumerated when the grid reads it
            // and again by Count(), so it reflects the list at each enumeration.
            var AvailableTraderFilterList = from a in ((from AvailableTrader in AvailableTraderList
                                                        select new
                                                        {
                                                            AvailableTrader = AvailableTrader,
                                                            memberName = AvailableTrader.InstituteName,
                                                        }))
                                            where a.memberName.StartsWith(searchText)
                                            select a.AvailableTrader;
            if (mapTraderView != null)
            {
                // The grid's ItemsSource is set directly to the filtered query, so the grid no
                // longer shows AvailableTraderList itself.
                mapTraderView.CustomDataGridAvailableTraders.ItemsSource = AvailableTraderFilterList;
                AvailBrokerTxt = string.Empty;
                // This count overwrites the total from LoadAvailableTraderList with the number of
                // rows that pass the filter.
                AvailBrokerTxt = "Available Brokers (" + AvailableTraderFilterList.Count() + ")";
            }
        }
        #endregion

        #region "Mapped Trader"
        /// <summary>
        /// Method for loading the Brokers mapped to the selected dealer
        /// </summary>
        public void LoadMappedTraderList(List<int> actualMappedTraderList, int dealerIdentifier, string selectedDealerDetails)
        {
            _selectedDealerDetails = selectedDealerDetails;
            MappedTraderHeader = "Mapped Brokers for " + _selectedDealerDetails;
            // Fresh lists on each load, so mappings from a previously edited dealer are not
            // carried over.
            actualMappedList = new List<int>();
            actualMappedListTemp = new List<int>();
            _dealerIdentifier = dealerIdentifier;
            if (MappedTraderList != null)
            {
                MappedTraderList.Clear();
            }
            if (actualMappedTraderList != null && actualMappedTraderList.Any())
            {
                using (List<int>.Enumerator enumerator = actualMappedTraderList.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        int traderIdentifier = enumerator.Current;
                        // Every id is recorded, even one with no empanelment entry below. Such an
                        // id has no row, so Submit later sends a delete for it.
                        actualMappedList.Add(traderIdentifier);
                        actualMappedListTemp.Add(traderIdentifier);
                        // Looks up the broker by BrokerId among all empanelment entries, whatever
                        // their AUDFlag, unlike the available list.
                        BrokerEmpanelmentModel dealerTraderModel = MainWindowVM.GetInstance.BrokerEmpanelmentMemory.Values.Where((BrokerEmpanelmentModel x) => x.BrokerId == traderIdentifier).FirstOrDefault();
                        if (dealerTraderModel != null)
                        {
                            DealerTraderModel mappedTrader = new DealerTraderModel();
                            if (mappedTrader != null)
                            {
                                mappedTrader.UserMemberId = dealerTraderModel.BrokerId;
                                mappedTrader.ShortName = dealerTraderModel.BrokerEmpanelShortName;
                                mappedTrader.Exchange = dealerTraderModel.Exchange;
                                mappedTrader.ValueLimit = dealerTraderModel.ValueLimit;
                                mappedTrader.InstituteName = dealerTraderModel.BrokerName;
                                // Unlike the available rows, these copy names without null checks,
                                // and BrokerEmpanelShortName is left unset.
                                MappedTraderList.Add(mappedTrader);
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region "Button Action implementation"
        /// <summary>
        /// Only MappedTraderList changes here; nothing reaches the server until Submit. Duplicates
        /// are found by UserMemberId. For example, selecting three brokers, one already mapped,
        /// gives "Already Mapped:1 Newly Mapped:2".
        /// </summary>
        private void MapTrader()
        {
            alreadyMappedTradersCount = 0;
            newlyMappedTradersCount = 0;
            ErrorMessage = string.Empty;
            if (SelectedAvailableTraderList != null && SelectedAvailableTraderList.Any())
            {
                using (List<DealerTraderModel>.Enumerator enumerator = SelectedAvailableTraderList.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        DealerTraderModel selectedAvailableTrader = enumerator.Current;
                        if (MappedTraderList.Any((DealerTraderModel x) => x.UserMemberId == selectedAvailableTrader.UserMemberId))
                        {
                            alreadyMappedTradersCount++;
                        }
                        else
                        {
                            newlyMappedTradersCount++;
                            // The row object from the available list itself is added, not a copy.
                            MappedTraderList.Add(selectedAvailableTrader);
                        }
                    }
                }
                ErrorMessage = "Already Mapped:" + alreadyMappedTradersCount + " Newly Mapped:" + newlyMappedTradersCount;
                return;
            }
            ErrorMessage = "No trader(s) selected.";
        }

        /// <summary>
        /// Rebuilds SelectedAvailableTraderList from AvailableTraderList by exact name equality,
        /// while the grid filter uses StartsWith. The list can therefore hold different rows from
        /// those the grid selects.
        /// </summary>
        private void SelectAllAvailableTrader()
        {
            mapTraderView = App.Current.Windows.OfType<MapTraderView>().FirstOrDefault();
            if (mapTraderView != null && SelectedAvailableTraderList != null)
            {
                SelectedAvailableTraderList.Clear();
                if (SelectedBroker == "All")
                {
                    SelectedAvailableTraderList.AddRange(AvailableTraderList);
                }
                else
                {
                    using (IEnumerator<DealerTraderModel> enumerator = AvailableTraderList.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            DealerTraderModel current = enumerator.Current;
                            if (current.InstituteName == SelectedBroker)
                            {
                                SelectedAvailableTraderList.Add(current);
                            }
                        }
                    }
                }
                // Selects the grid rows visually, then moves keyboard focus.
                mapTraderView.CustomDataGridAvailableTraders.SelectAll();
                PendingSetFocus();
            }
        }

        /// <summary>
        /// Matches selected rows to mapped rows by UserMemberId rather than by reference.
        /// </summary>
        private void UnmapTrader()
        {
            removedMappedTradersCount = 0;
            ErrorMessage = string.Empty;
            if (MappedTraderList != null && MappedTraderList.Any() && SelectedMappedTraderList != null && SelectedMappedTraderList.Any() && SelectedMappedTraderList.Count > 0)
            {
                // Iterates a copy, so the loop does not enumerate a selection collection that may
                // change as rows leave the mapped list.
                ObservableCollection<DealerTraderModel> tempList = new ObservableCollection<DealerTraderModel>(SelectedMappedTraderList);
                using (IEnumerator<DealerTraderModel> enumerator = tempList.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        DealerTraderModel selectedItem = enumerator.Current;
                        DealerTraderModel itemToDelete = MappedTraderList.FirstOrDefault((DealerTraderModel x) => x.UserMemberId == selectedItem.UserMemberId);
                        if (itemToDelete != null)
                        {
                            removedMappedTradersCount++;
                            MappedTraderList.Remove(itemToDelete);
                        }
                    }
                }
                // If none of the selected ids was found, ErrorMessage stays empty.
                if (removedMappedTradersCount > 0)
                {
                    ErrorMessage = removedMappedTradersCount + " Broker removed.";
                    return;
                }
            }
            else
            {
                ErrorMessage = "Please select Broker for Unmap.";
            }
        }

        /// <summary>
        /// Clears only the local list. On Submit, every originally mapped id then goes out as a
        /// delete.
        /// </summary>
        private void UnmapAllMappedTrader()
        {
            ErrorMessage = string.Empty;
            if (MappedTraderList != null && MappedTraderList.Any())
            {
                MappedTraderList.Clear();
                ErrorMessage = "Removed all mapped brokers.";
                return;
            }
            // The empty case reuses the unmap prompt.
            ErrorMessage = "Please select Broker for Unmap.";
        }
        #endregion

        #region "Bussiness Logic"

        public bool IsEnabledSubmit
        {
            get { return this._isEnabledSubmit; }
            set
            {
                this._isEnabledSubmit = value;
                NotifyPropertyChanged("IsEnabledSubmit");
            }
        }

        /// <summary>
        /// Turns the edited list into requests by comparing it with actualMappedList. Four cases
        /// follow, by whether each side is empty: nothing, all adds, all deletes, or a diff.
        /// </summary>
        private void Submit()
        {
            propertyNameAndValueText1 = string.Empty;
            propertyNameAndValueText2 = string.Empty;
            propertyNameAndValueText3 = string.Empty;
            propertyNameAndValueText4 = string.Empty;
            // Submit stays disabled until every request reply is counted or the no-change path
            // below turns it back on.
            IsEnabledSubmit = false;
            counter = 0;
            // These totals are shared with DealerTraderViewModel; ProcessMappingRequest compares
            // the submitted total with mappedList.Count.
            DealerTraderViewModel.GetInstance.totalSubmittedRequest = 0;
            DealerTraderViewModel.GetInstance.totalSuccessfulRequest = 0;
            DealerTraderViewModel.GetInstance.totalUnsuccessfulRequest = 0;
            mappedList.Clear();
            // Both lists empty: mappedList stays empty, and the no-mapping message below is shown.
            if (actualMappedList != null && !actualMappedList.Any() && MappedTraderList != null && !MappedTraderList.Any())
            {
            }
            else if (actualMappedList != null && !actualMappedList.Any() && MappedTraderList != null && MappedTraderList.Any())
            {
                foreach (DealerTraderModel item in MappedTraderList)
                {
                    mappedList.Add(new DummyMappedTradesClass
                    {
                        DealerIdentifier = _dealerIdentifier,
                        MappedTraderIdentifier = item.UserMemberId,
                        IsDeleted = false
                    });
                }
            }
            else if (actualMappedList != null && actualMappedList.Any() && MappedTraderList != null && !MappedTraderList.Any())
            {
                foreach (int item2 in actualMappedList)
                {
                    mappedList.Add(new DummyMappedTradesClass
                    {
                        DealerIdentifier = _dealerIdentifier,
                        MappedTraderIdentifier = item2,
                        IsDeleted = true
                    });
                }
            }
            else if (actualMappedList != null && actualMappedList.Any() && MappedTraderList != null && MappedTraderList.Any())
            {
                using (IEnumerator<DealerTraderModel> enumerator = MappedTraderList.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        DealerTraderModel item3 = enumerator.Current;
                        // For example, loaded {10, 20} and edited {20, 30}: 20 is removed from
                        // actualMappedList, and 30 is queued as an add.
                        if (actualMappedList.Any((int x) => x == item3.UserMemberId))
                        {
                            // Removing matched ids leaves actualMappedList holding only ids that
                            // were unmapped; in the example above that is {10}.
                            actualMappedList.Remove(item3.UserMemberId);
                        }
                        else
                        {
                            mappedList.Add(new DummyMappedTradesClass
                            {
                                DealerIdentifier = _dealerIdentifier,
                                MappedTraderIdentifier = item3.UserMemberId,
                                IsDeleted = false
                            });
                        }
                    }
                }
                // The leftovers become deletes, so the example ends with mappedList = [30 add, 10
                // delete].
                if (actualMappedList.Any())
                {
                    foreach (int item4 in actualMappedList)
                    {
                        mappedList.Add(new DummyMappedTradesClass
                        {
                            DealerIdentifier = _dealerIdentifier,
                            MappedTraderIdentifier = item4,
                            IsDeleted = true
                        });
                    }
                }
            }
            // Sends only the first entry; the remaining entries depend on counter moving forward
            // and ProcessMappingRequest being called again.
            if (mappedList != null && mappedList.Any())
            {
                ProcessMappingRequest();
                return;
            }
            // Reached only when nothing changed. In the diff case every loaded id was matched and
            // removed, so actualMappedList is refilled for a later Submit.
            if (actualMappedListTemp != null && actualMappedListTemp.Any())
            {
                foreach (int item5 in actualMappedListTemp)
                {
                    actualMappedList.Add(item5);
                }
            }
            ErrorMessage = "No mapping exists.";
            IsEnabledSubmit = true;
            propertyNameAndValueText1 = "Split Instruction ID: " + _selectedDealerDetails;
            CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", "Map Traders", propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, ErrorMessage);
        }

        /// <summary>
        /// Sends the entry at counter without changing counter. When counter falls outside
        /// mappedList, the else branch finishes the batch instead.
        /// </summary>
        public void ProcessMappingRequest()
        {
            if (instituteAuthenticationRequestProcessor == null)
            {
                instituteAuthenticationRequestProcessor = new INSTAuthenticationProcessor();
            }
            if (instituteAuthenticationRequestProcessor != null && mappedList != null && mappedList.Any() && counter >= 0 && counter < mappedList.Count)
            {
                DummyMappedTradesClass mappedTrader = mappedList[counter];
                EInstituteDealerTraderMappingRequest instDealerTraderMapReq = new EInstituteDealerTraderMappingRequest();
                instDealerTraderMapReq.TargetMember = -1;
                instDealerTraderMapReq.TargetTrader = -1;
                instDealerTraderMapReq.SourceMember = UtilityLoginDetails.GETInstance.InstId;
                instDealerTraderMapReq.SourceTrader = UtilityLoginDetails.GETInstance.DealerId;
                instDealerTraderMapReq.RandomKey = 0;
                instDealerTraderMapReq.MapDealerID = mappedTrader.DealerIdentifier;
                instDealerTraderMapReq.MapSessionID = mappedTrader.MappedTraderIdentifier;
                // IsDeleted selects the flag: "D" for a delete and "A" for an add.
                instDealerTraderMapReq.Flag = mappedTrader.IsDeleted ? "D" : "A";
                instDealerTraderMapReq.Filler = string.Empty;
                instituteAuthenticationRequestProcessor.ProcessInstituteDealerTraderMappingRequest(instDealerTraderMapReq, true);
            }
            else
            {
                // The batch has ended: the window is hidden and the dealer's list is reloaded on
                // DealerTraderViewModel.
                CloseWindowOnEsc();
                DealerTraderViewModel.GetInstance.GetDealerListForSelectedDealer(_dealerIdentifier);
                // The summary is shown and Submit re-enabled only when the submitted total equals
                // the number of queued entries; otherwise Submit stays disabled.
                if (mappedList.Count == DealerTraderViewModel.GetInstance.totalSubmittedRequest)
                {
                    DealerTraderViewModel.GetInstance.ReplyMessage = string.Empty;
                    // GetInstance is the same object as this when the singleton is in use.
                    GetInstance.ErrorMessage = string.Empty;
                    string value = "Total Submitted:" + DealerTraderViewModel.GetInstance.totalSubmittedRequest + " Successful:" + DealerTraderViewModel.GetInstance.totalSuccessfulRequest + " Unsuccessful:" + DealerTraderViewModel.GetInstance.totalUnsuccessfulRequest;
                    DealerTraderViewModel.GetInstance.ReplyMessage = value;
                    IsEnabledSubmit = true;
                }
            }
        }
        #endregion
        /// <summary>
        /// Moves keyboard focus after SelectAllAvailableTrader. ContainerFromIndex returns null for
        /// rows not currently generated, and then focus is left alone.
        /// </summary>
        private void PendingSetFocus()
        {
            int NewRowIndex = 0;
            if (mapTraderView.CustomDataGridAvailableTraders.SelectedIndex != -1)
            {
                NewRowIndex = mapTraderView.CustomDataGridAvailableTraders.SelectedIndex;
                DataGridRow row = mapTraderView.CustomDataGridAvailableTraders.ItemContainerGenerator.ContainerFromIndex(NewRowIndex) as DataGridRow;
                if (row != null)
                {
                    // Focus moves to the next element only when something can take focus above the
                    // row.
                    if (row.PredictFocus(FocusNavigationDirection.Up) != null)
                        row.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                }

            }
            else if (mapTraderView.CustomDataGridAvailableTraders.SelectedIndex == -1)
            {
                if(mapTraderView.CustomDataGridAvailableTraders.CurrentItem !=null)
                {
                    int Key = ((DealerTraderModel)mapTraderView.CustomDataGridAvailableTraders.CurrentItem).Identifier;
                    // The index is taken from the full AvailableTraderList, not the filtered grid
                    // items. When no item matches, IndexOf(null) gives -1, which the check below
                    // turns into 0.
                    NewRowIndex = AvailableTraderList.IndexOf(AvailableTraderList.Where(x=>x.Identifier == Key).FirstOrDefault());
                }
                if (NewRowIndex < 0)
                    NewRowIndex = 0;
                DataGridRow row = mapTraderView.CustomDataGridAvailableTraders.ItemContainerGenerator.ContainerFromIndex(NewRowIndex) as DataGridRow;
                if (row != null)
                {
                    // Rows may not be focusable by default, so this is set before calling Focus.
                    row.Focusable = true;
                    row.Focus();
                }
            }
        }

    }
}
