/*
 * Drives the dealer/trader administration screen. The list is rebuilt from one of two in-memory
 * dictionaries, depending on whether the login is an institution terminal, and it is filtered by
 * the search text. Selecting a row asks the server for its mappings, whose replies come back row
 * by row through GetMappedTraderList or GetMappedDealerList. Delete and status changes stage a
 * copy in DummyDealerTraderMemory before sending the registration request. Map, clone and add/edit
 * open other screens after loading their shared view models. Unmapping walks a list one request
 * per reply, using unmapTraderCount as the cursor, and reports the totals at the end.
 */
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.Processor.INST;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View.Institution;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace CommonFrontEnd.ViewModel.Institution
{
    /// <summary>
    /// Manages the institution's dealers (or a broker's traders): the list from DealerMemory or
    /// TraderMemory, the brokers mapped to the dealer selected, and the add, edit, delete,
    /// activate, suspend, map, unmap and clone actions, each sent through INSTAuthenticationProcessor.
    /// </summary>
    public class DealerTraderViewModel : BaseViewModel
    {
        /// <summary>
        /// Created on first read and then shared, so every caller of GetInstance sees the same
        /// lists, selection and unmap counters.
        /// </summary>
        private static DealerTraderViewModel _getInstance;
        public static DealerTraderViewModel GetInstance
        {
            get
            {
                if (_getInstance == null)
                    _getInstance = new DealerTraderViewModel();
                return _getInstance;
            }
        }

        private INSTAuthenticationProcessor _processor;
        /// <summary>
        /// Built on first use and reused for the registration and mapping requests; the
        /// mapped-trader request goes through a static method instead.
        /// </summary>
        private INSTAuthenticationProcessor Processor => _processor ?? (_processor = new INSTAuthenticationProcessor());

        public DealerTraderViewModel()
        {
            DealerList = new ObservableCollection<DealerTraderModel>();
            MappedTraderList = new ObservableCollection<DealerTraderModel>();
            // Loads with identifier 0 so nothing is selected and no mapping request goes out.
            // SearchText is still null here, so every user is listed.
            GetDealerListForSelectedDealer(0);
        }

        #region Properties
        /// <summary>
        /// Emptied and refilled in place rather than replaced, so views bound to this collection
        /// keep following it.
        /// </summary>
        public ObservableCollection<DealerTraderModel> DealerList { get; private set; }
        /// <summary>The brokers mapped to the dealer selected (or the dealers mapped to a broker).</summary>
        public ObservableCollection<DealerTraderModel> MappedTraderList { get; set; }

        private DealerTraderModel _SelectedDealer;
        public DealerTraderModel SelectedDealer
        {
            get { return _SelectedDealer; }
            set
            {
                // Assigning a dealer enables Edit and immediately clears the mapped list and
                // requests that dealer's mappings; assigning null only clears the list.
                _SelectedDealer = value;
                NotifyPropertyChanged("SelectedDealer");
                EditIsenable = value != null;
                RequestMappedTraders();
            }
        }

        private DealerTraderModel _SelectedMappedTrader;
        public DealerTraderModel SelectedMappedTrader { get { return _SelectedMappedTrader; } set { _SelectedMappedTrader = value; NotifyPropertyChanged("SelectedMappedTrader"); } }

        private string _SearchText, _ReplyMessage;
        /// <summary>
        /// Each change of the search text rebuilds the list and tries to keep the current
        /// selection; if the selected user no longer matches, the selection becomes null.
        /// </summary>
        public string SearchText { get { return _SearchText; } set { _SearchText = value; NotifyPropertyChanged("SearchText"); GetDealerListForSelectedDealer(SelectedDealer?.Identifier ?? 0); } }
        public string ReplyMessage { get { return _ReplyMessage; } set { _ReplyMessage = value; NotifyPropertyChanged("ReplyMessage"); } }

        /// <summary>
        /// Edit starts disabled and follows whether a user is selected; the other buttons start
        /// enabled.
        /// </summary>
        private bool _AddIsenable = true, _EditIsenable, _MapIsenable = true, _UnmapIsenable = true, _CloneDealerIsenable = true;
        public bool AddIsenable { get { return _AddIsenable; } set { _AddIsenable = value; NotifyPropertyChanged("AddIsenable"); } }
        public bool EditIsenable { get { return _EditIsenable; } set { _EditIsenable = value; NotifyPropertyChanged("EditIsenable"); } }
        public bool MapIsenable { get { return _MapIsenable; } set { _MapIsenable = value; NotifyPropertyChanged("MapIsenable"); } }
        public bool UnmapIsenable { get { return _UnmapIsenable; } set { _UnmapIsenable = value; NotifyPropertyChanged("UnmapIsenable"); } }
        public bool CloneDealerIsenable { get { return _CloneDealerIsenable; } set { _CloneDealerIsenable = value; NotifyPropertyChanged("CloneDealerIsenable"); } }

        /// <summary>Set while an activate or suspend is waiting, so the reply names it.</summary>
        public bool IsActive;
        public bool IsSuspended;

        /// <summary>
        /// Reset to zero by UnmapSelected and shown in the summary ProcessUnmapRequest writes once
        /// every unmap has had its reply.
        /// </summary>
        public int totalSubmittedRequest;
        public int totalSuccessfulRequest;
        public int totalUnsuccessfulRequest;
        /// <summary>How many unmap replies came in; the next unmap goes when one does.</summary>
        public int unmapTraderCount;
        /// <summary>
        /// The queue of mapped brokers to unmap; unmapTraderCount indexes the next one to send.
        /// </summary>
        private List<DealerTraderModel> _unmapList = new List<DealerTraderModel>();

        private RelayCommand _AddCommand, _EditCommand, _DeleteCommand, _ActiveCommand, _SuspendCommand, _MapCommand, _UnmapCommand, _CloneCommand;
        public RelayCommand AddCommand => _AddCommand ?? (_AddCommand = new RelayCommand(e => OpenRegistration(null)));
        public RelayCommand EditCommand => _EditCommand ?? (_EditCommand = new RelayCommand(e => { if (SelectedDealer != null) OpenRegistration(SelectedDealer.Identifier); }));
        /// <summary>
        /// Passes the current status along, but for "D" the request carries the Delete status; the
        /// staged copy keeps the passed status.
        /// </summary>
        public RelayCommand DeleteCommand => _DeleteCommand ?? (_DeleteCommand = new RelayCommand(e => ChangeDealer("D", SelectedDealer?.UserStatus ?? 0)));
        /// <summary>
        /// The flags are set before sending, so the reply handling can tell an activation from a
        /// suspension.
        /// </summary>
        public RelayCommand ActiveCommand => _ActiveCommand ?? (_ActiveCommand = new RelayCommand(e => { IsActive = true; IsSuspended = false; ChangeDealer("U", (short)UserStatus.Active); }));
        public RelayCommand SuspendCommand => _SuspendCommand ?? (_SuspendCommand = new RelayCommand(e => { IsSuspended = true; IsActive = false; ChangeDealer("U", (short)UserStatus.Suspended); }));
        public RelayCommand MapCommand => _MapCommand ?? (_MapCommand = new RelayCommand(e => OpenMapping()));
        public RelayCommand UnmapCommand => _UnmapCommand ?? (_UnmapCommand = new RelayCommand(e => UnmapSelected()));
        public RelayCommand CloneCommand => _CloneCommand ?? (_CloneCommand = new RelayCommand(e => OpenClone()));
        #endregion

        /// <summary>
        /// Institution terminals manage their dealers; any other login manages the traders in
        /// TraderMemory.
        /// </summary>
        private Dictionary<int, DealerTraderModel> Users => UtilityLoginDetails.GETInstance.IsInstTerminal ? MainWindowVM.GetInstance.DealerMemory : MainWindowVM.GetInstance.TraderMemory;

        /// <summary>
        /// Reloads the list from memory (filtered by the search text) and selects the user with
        /// this identifier; 0 selects none.
        /// </summary>
        public void GetDealerListForSelectedDealer(int identifier)
        {
            DealerList.Clear();
            // Ordered by Identifier, so identifiers 7, 2 and 5 list as 2, 5, 7, whatever the
            // dictionary order.
            foreach (DealerTraderModel user in Users.Values.OrderBy(x => x.Identifier))
            {
                if (user.UserStatusDescription == null)
                    user.UserStatusDescription = user.UserStatus == (short)UserStatus.Suspended ? UserStatus.Suspended.ToString() : UserStatus.Active.ToString();
                // A match is a case-insensitive substring of DealerName or ShortName. For example,
                // "desk" matches a short name of "DeskOne", and a null name counts as empty.
                if (string.IsNullOrEmpty(SearchText)
                    || (user.DealerName ?? string.Empty).IndexOf(SearchText, StringComparison.OrdinalIgnoreCase) >= 0
                    || (user.ShortName ?? string.Empty).IndexOf(SearchText, StringComparison.OrdinalIgnoreCase) >= 0)
                    DealerList.Add(user);
            }
            // Writes the field and notifies directly instead of using the setter, so reloading the
            // list does not send another mapped-trader request.
            _SelectedDealer = DealerList.FirstOrDefault(x => x.Identifier == identifier);
            NotifyPropertyChanged("SelectedDealer");
            EditIsenable = _SelectedDealer != null;
        }

        /// <summary>Asks the server for the brokers mapped to the dealer selected.</summary>
        private void RequestMappedTraders()
        {
            // Clearing first stops rows of the previously selected dealer from mixing with the
            // replies for the new one.
            MappedTraderList.Clear();
            if (SelectedDealer == null)
                return;
            INSTAuthenticationProcessor.ProcessInstituteSelectedDealerMappedTraderRequest(new EInstituteSelectedDealerMappedTraderRequest { MapDealerID = SelectedDealer.Identifier });
        }

        /// <summary>One broker of the mapping reply, shown with its empanelment and limits.</summary>
        public void GetMappedTraderList(int sessionID, string brokerEmpanelShortName, string exchange, long valueLimit, string empaneledBrokerStatus, string empaneledBrokerType)
        {
            // The trader is found by member ID, not by key. When none matches, the row keeps the
            // session ID as Identifier and has no names.
            DealerTraderModel trader = MainWindowVM.GetInstance.TraderMemory.Values.FirstOrDefault(x => x.UserMemberId == sessionID);
            DealerTraderModel mapped = new DealerTraderModel
            {
                Identifier = trader?.Identifier ?? sessionID,
                UserMemberId = sessionID,
                DealerTraderId = trader?.DealerTraderId ?? 0,
                InstituteName = trader?.InstituteName,
                DealerName = trader?.DealerName,
                ShortName = trader?.ShortName,
                UserStatusDescription = trader?.UserStatusDescription,
                BrokerEmpanelShortName = brokerEmpanelShortName,
                Exchange = exchange,
                ValueLimit = valueLimit,
                EmpaneledBrokerStatus = empaneledBrokerStatus,
                EmpaneledBrokerType = empaneledBrokerType,
            };
            BrokerEmpanelmentModel broker = MainWindowVM.GetInstance.BrokerEmpanelmentMemory.Values.FirstOrDefault(x => x.BrokerId == sessionID);
            if (broker != null)
            {
                mapped.UtilizedLimit = broker.UtilizedLimit;
                mapped.LoginStatus = broker.LoginStatusCount > 0 ? "Logged In" : "Logged Out";
            }
            mapped.BalancedLimit = valueLimit - mapped.UtilizedLimit;
            // A broker already listed under the same member ID is skipped, so a repeated reply
            // adds no second row.
            if (!MappedTraderList.Any(x => x.UserMemberId == sessionID))
                MappedTraderList.Add(mapped);
        }

        /// <summary>One dealer mapped to this broker (broker admin's view).</summary>
        public void GetMappedDealerList(int mappedDealerIdentifier)
        {
            DealerTraderModel dealer;
            // Dealers that are not in DealerMemory, or already in the list, are ignored.
            if (MainWindowVM.GetInstance.DealerMemory.TryGetValue(mappedDealerIdentifier, out dealer) && !MappedTraderList.Contains(dealer))
                MappedTraderList.Add(dealer);
        }

        private void OpenRegistration(int? identifier)
        {
            // The shared registration form is cleared and its selected identifier reset before any
            // edit load, so Add always opens blank, and Edit opens with only the chosen user's
            // data.
            AddEditDealerTraderRegistrationViewModel.GetInstance.Clear();
            AddEditDealerTraderRegistrationViewModel.GetInstance._selectedDealerIdentifier = null;
            if (identifier.HasValue)
                AddEditDealerTraderRegistrationViewModel.GetInstance.LoadForEdit(identifier.Value);
            MainWindowVM.GetInstance.AdminRegistrationclick(null);
        }

        /// <summary>Deletes ("D") or changes the status ("U") of the user selected.</summary>
        public bool ChangeDealer(string audFlag, short status)
        {
            ReplyMessage = string.Empty;
            // The user is read once, so the staged copy and the request describe the same record
            // even if the selection changes meanwhile.
            DealerTraderModel user = SelectedDealer;
            if (user == null)
            {
                ReplyMessage = "Select a user.";
                return false;
            }
            DealerTraderModel staged = new DealerTraderModel
            {
                Identifier = user.Identifier, UserMemberId = user.UserMemberId, DealerTraderId = user.DealerTraderId,
                InstituteName = user.InstituteName, DealerName = user.DealerName, ShortName = user.ShortName, Branch = user.Branch,
                InternalID = user.InternalID, SebiRegNo = user.SebiRegNo, Role = user.Role, UserType = user.UserType,
                EmailID = user.EmailID, PriMobileNo = user.PriMobileNo, SecondaryMobNo = user.SecondaryMobNo, ConnIP1 = user.ConnIP1, ConnIP2 = user.ConnIP2,
                UserStatus = status,
                UserStatusDescription = status == (short)UserStatus.Suspended ? UserStatus.Suspended.ToString() : UserStatus.Active.ToString(),
            };
            // Any entry under -1 is dropped, and the copy is staged under the user's Identifier
            // with the new status and description, ready for the reply to use.
            MemoryManager.DummyDealerTraderMemory.Remove(-1);
            MemoryManager.DummyDealerTraderMemory[user.Identifier] = staged;
            AddEditDealerTraderRegistrationViewModel.GetInstance.isSubmitButtonClick = false;
            // Null text fields are sent as empty strings; MemberID and DealerID identify the user
            // to the server.
            Processor.ProcessEInstDealerRegistrationRequest(new EInstDealerRegistrationRequest
            {
                MemberID = user.UserMemberId,
                DealerID = user.DealerTraderId,
                UserStatus = audFlag == "D" ? (short)UserStatus.Delete : status,
                UserType = user.UserType,
                InstName = user.InstituteName ?? string.Empty,
                DealerName = user.DealerName ?? string.Empty,
                ShortName = user.ShortName ?? string.Empty,
                Branch = user.Branch ?? string.Empty,
                EmailID = user.EmailID ?? string.Empty,
                PriMobileNo = user.PriMobileNo ?? string.Empty,
                SecondaryMobNo = user.SecondaryMobNo ?? string.Empty,
                ConnIP1 = user.ConnIP1 ?? string.Empty,
                ConnIP2 = user.ConnIP2 ?? string.Empty,
                Filler = string.Empty,
                SebiRegNo = user.SebiRegNo ?? string.Empty,
                InternalID = user.InternalID ?? string.Empty,
                Filler1 = string.Empty,
                Filler2 = string.Empty,
                UserRights = user.UserRights ?? string.Empty,
                AUDFlag = audFlag,
            });
            // True only means the request was sent; the outcome arrives with the reply.
            return true;
        }

        private void OpenMapping()
        {
            if (SelectedDealer == null)
            {
                ReplyMessage = "Select a dealer.";
                return;
            }
            // The map screen gets the member IDs already mapped, the dealer's Identifier, and a
            // title such as "12 - name" built from DealerTraderId and DealerName.
            List<int> mapped = MappedTraderList.Select(x => x.UserMemberId).ToList();
            MapTraderViewModel.GetInstance.LoadMappedTraderList(mapped, SelectedDealer.Identifier, SelectedDealer.DealerTraderId + " - " + SelectedDealer.DealerName);
            ShowWindow<MapTraderView>();
        }

        private void OpenClone()
        {
            if (SelectedDealer == null)
            {
                ReplyMessage = "Select a dealer.";
                return;
            }
            DealerCloneMappingVM.GetInstance.LoadDealerList(SelectedDealer.Identifier);
            DealerCloneMappingVM.GetInstance.UpdateTitle(SelectedDealer.DealerTraderId, SelectedDealer.DealerName);
            ShowWindow<DealerCloneMapping>();
        }

        /// <summary>
        /// Reuses an open window of type T, or creates one, then shows and activates it; without a
        /// running Application it does nothing.
        /// </summary>
        private static void ShowWindow<T>() where T : Window, new()
        {
            if (Application.Current == null)
                return;
            T window = Application.Current.Windows.OfType<T>().FirstOrDefault() ?? new T();
            window.Show();
            window.Activate();
        }

        /// <summary>
        /// Unmaps the brokers selected in the mapped list one by one: each reply sends the next
        /// (ProcessUnmapRequest); when all came back the totals are shown.
        /// </summary>
        public void UnmapSelected()
        {
            if (SelectedDealer == null || SelectedMappedTrader == null)
            {
                ReplyMessage = "Select a mapped broker.";
                return;
            }
            // The queue holds only the mapped broker selected, and the cursor and totals start
            // again at zero for this run.
            _unmapList = new List<DealerTraderModel> { SelectedMappedTrader };
            unmapTraderCount = 0;
            totalSubmittedRequest = totalSuccessfulRequest = totalUnsuccessfulRequest = 0;
            ProcessUnmapRequest();
        }

        public void ProcessUnmapRequest()
        {
            // Sends the broker at the cursor with Flag "D" and its member ID. With one broker
            // queued, the first call sends it, and once unmapTraderCount has reached 1 the next
            // call writes the totals and reloads the mapped list instead.
            if (unmapTraderCount < _unmapList.Count)
            {
                DealerTraderModel trader = _unmapList[unmapTraderCount];
                Processor.ProcessInstituteDealerTraderMappingRequest(new EInstituteDealerTraderMappingRequest
                {
                    MapDealerID = SelectedDealer?.Identifier ?? 0,
                    MapSessionID = trader.UserMemberId,
                    Flag = "D",
                    Filler = string.Empty,
                }, false);
            }
            else
            {
                ReplyMessage = "Total Submitted:" + totalSubmittedRequest + " Successful:" + totalSuccessfulRequest + " Unsuccessful:" + totalUnsuccessfulRequest;
                RequestMappedTraders();
            }
        }
    }
}
