/*
 * Drives the chat window. It builds the list of contacts a user may chat with, filters that list
 * by a search string, shows the stored conversation for the selected contact and sends new chat
 * messages. On an institution terminal the contacts are traders of brokers empanelled for the
 * institution, held in a full list and in a list of traders with accepted split instructions; on
 * other logins they are the dealers mapped to the login. Most state is static and reaches the
 * window through static change notifications, while a lazily created singleton holds the
 * radio-button and selection state. Conversations are kept in MainWindowVM.ChatDictionary under a
 * ChatSourceTarget key: selecting a contact copies its history into ChatWindowModelList, and Send
 * checks instruction state before SendChatRequest stores the message, hands an InstChatRequest to
 * INSTAuthenticationProcessor and moves the contact to the top.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.Processor.INST;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View;
using CommonFrontEnd.ViewModel.DigitalClock;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace CommonFrontEnd.ViewModel.Institution
{
    class ChatWindowVM : INotifyPropertyChanged
    {
        #region properties
        /// <summary>
        /// Backing field for the shared instance, created on the first read of GetInstance.
        /// </summary>
        public static ChatWindowVM _getinstance;
        /// <summary>
        /// Creates the shared instance on first read. Creating it runs Initialize, which loads the
        /// contact lists, so the first read from anywhere (including the txtSearchUser setter) has
        /// that side effect.
        /// </summary>
        public static ChatWindowVM GetInstance
        {
            get
            {
                if (_getinstance == null)
                {
                    _getinstance = new ChatWindowVM();
                }
                return _getinstance;
            }
        }

        /// <summary>
        /// The constructor is public, so further instances can be made; each one runs Initialize,
        /// which writes the shared static lists and flags.
        /// </summary>
        public ChatWindowVM()
        {
            Initialize();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for instance properties. The handler is copied to a local first
        /// so a subscriber leaving between the null check and the call cannot cause a null
        /// invocation.
        /// </summary>
        public void NotifyPropertyChanged(string propertyName = "")
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// WPF watches a static event with this name and signature to refresh bindings to static
        /// properties. The empty delegate keeps it non-null, so NotifyStaticPropertyChanged needs
        /// no null check.
        /// </summary>
        public static event EventHandler<PropertyChangedEventArgs> StaticPropertyChanged = delegate { };
        private static void NotifyStaticPropertyChanged(string propertyName)
        {
            StaticPropertyChanged(null, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Messages shown for the selected contact. OnChangeSelectedUser refills this list from
        /// ChatDictionary and SendChatRequest appends to it.
        /// </summary>
        private static ObservableCollection<ChatWindowModel> _ChatWindowModelList = new ObservableCollection<ChatWindowModel>();
        public static ObservableCollection<ChatWindowModel> ChatWindowModelList
        {
            set
            {
                _ChatWindowModelList = value;
                NotifyStaticPropertyChanged(nameof(ChatWindowModelList));
            }
            get
            {
                return _ChatWindowModelList;
            }

        }
        private static string _txtSearchUser = string.Empty;
        /// <summary>
        /// Setting the search text refilters whichever grid is active: the normal list when the
        /// singleton's NormalListChecked is true, otherwise the accepted list.
        /// </summary>
        public static string txtSearchUser
        {
            set
            {
                _txtSearchUser = value;
                if(GetInstance.NormalListChecked)
                    onChangeSearchUser();
                else
                    onChangeAcceptedSearchUser();
                NotifyStaticPropertyChanged("txtSearchScrip");
            }
            get
            {
                return _txtSearchUser;
            }
        }
      
        /// <summary>
        /// Chat window found by Initialize. The search methods set the grids on it, so they need it
        /// to be non-null.
        /// </summary>
        public static ChatWindow mWindow = null;

        /// <summary>
        /// OriginalUsersList receives the same contact objects as UsersList. updateloginstatus
        /// needs it to be non-empty and OnChangeSelectedUser highlights entries in it.
        /// AcceptedInstrUsers mirrors InstrAcceptedUsersList and is used to drop duplicates in
        /// LoadAcceptedInstructionTraderList.
        /// </summary>
        public static List<UserChatModel> OriginalUsersList = new List<UserChatModel>();
        public static List<UserChatModel> AcceptedInstrUsers = new List<UserChatModel>();
        public static Dictionary<string, UserChatModel> OriginalUsersListDict = new Dictionary<string, UserChatModel>();

        /// <summary>
        /// Finds the open chat window and sets the hint text. By terminal type, it then sets the
        /// three message-mode flags and loads the matching contact lists. The CollectionViewSource
        /// used by the search methods is read from the window's resources only when the window is
        /// already open, so viewSource stays null if this runs before the window exists.
        /// </summary>
        public void Initialize()
        {
            // FirstOrDefault yields null when no chat window is open, and the null-conditional
            // operator covers a missing Application.Current.
            mWindow = Application.Current?.Windows.OfType<ChatWindow>().FirstOrDefault();
            #region Set message tag which appears lightly within textbox
            messagetag = "Type here...";
            #endregion
            // Dealer side: the three mode flags are off and contacts come from the mapped dealers.
            if (!UtilityLoginDetails.GETInstance.IsInstTerminal)
            {
                BroadcastMessageEnabled = false;
                WithinBrokerEnabled = false;
                IndiviualMessageEnabled = false;
                LoadDealerlist();
                InstBrokerHeader = "Institution-Dealer Name";
            }
            else
            {
                // Institution side: both the full trader list and the accepted-instruction list
                // are loaded.
                BroadcastMessageEnabled = true;
                WithinBrokerEnabled = true;
                IndiviualMessageEnabled = true;
                LoadTraderList();
                LoadAcceptedInstructionTraderList();
                InstBrokerHeader = "Broker-Trader Name";
            }
            if (mWindow != null)
            {
                mWindow = Application.Current.Windows.OfType<ChatWindow>().FirstOrDefault();
                // FindResource throws if the key is missing from the window's resources.
                // viewSource is static, so this one object is shared by both search methods.
                viewSource = (CollectionViewSource)mWindow.FindResource("MyItemsViewSource");
            }
        }       

        /// <summary>
        /// Accepts every item. The narrowing by search text comes from the View.Filter predicate
        /// set in the search methods.
        /// </summary>
        private static void ViewSource_Filter(object sender, FilterEventArgs e)
        {
            try
            {
                var item = (UserChatModel)e.Item;
                e.Accepted = true;
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Its Source is switched between UsersList and InstrAcceptedUsersList each time the search
        /// text changes.
        /// </summary>
        public static CollectionViewSource viewSource;
        private RelayCommand _sendCommand;

        /// <summary>
        /// Each command is created on first read and reused afterwards.
        /// </summary>
        public RelayCommand SendCommand
        {
            get { return _sendCommand ?? (_sendCommand = new RelayCommand(e => Send())); }
        }
        private RelayCommand _IndiviualMessageCommand;
        public RelayCommand IndiviualMessageCommand
        {
            get
            {
                return _IndiviualMessageCommand ?? (_IndiviualMessageCommand = new RelayCommand(e1 => OnChangeOfIndiviualMessageCommand()));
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

        /// <summary>
        /// The grids bind to string visibility values such as "Visible" and "Collapsed".
        /// </summary>
        private string _VisibilityNormalDataGrid;
        public string VisibilityNormalDataGrid
        {
            get
            {
                return _VisibilityNormalDataGrid;
            }
            set
            {
                _VisibilityNormalDataGrid = value;
                NotifyPropertyChanged("VisibilityNormalDataGrid");
            }
        }

        /// <summary>
        /// Send sets this to false at its start, and only the end of SendChatRequest sets it back
        /// to true. After the eligibility checks, false therefore means no message went out and a
        /// warning follows.
        /// </summary>
        private bool sentFlag = true;

        private string _VisibilityAcceptedDataGrid = "visible"; //set Visibility of grid on changeing Radio buttons
        public string VisibilityAcceptedDataGrid
        {
            get
            {
                return _VisibilityAcceptedDataGrid;
            }
            set
            {
                _VisibilityAcceptedDataGrid = value;
                NotifyPropertyChanged("VisibilityAcceptedDataGrid");
            }
        }

        /// <summary>
        /// The two radio flags are not kept exclusive here. Setting one to true shows its grid and
        /// collapses the other, while setting one to false changes no visibility and leaves the
        /// other flag alone. Either setter also clears SelectedUser, which empties the shown
        /// conversation.
        /// </summary>
        private bool _NormalListChecked = false; //setting default Normal list for dealers, and accepted list for broker
        public bool NormalListChecked
        {
            get
            {
                return _NormalListChecked;
            }
            set
            {
                _NormalListChecked = value;
                NotifyPropertyChanged("NormalListChecked");
                SelectedUser = null;
                if (value == true)
                {
                    VisibilityNormalDataGrid = "Visible";
                    VisibilityAcceptedDataGrid = "Collapsed";
                }
            }
        }
        private string _RadiobuttonVisibility;
        /// <summary>
        /// Computed on every read. For a dealer login it forces the normal list on and the accepted
        /// list off by writing the backing fields directly, so those changes raise no
        /// notifications. Institution logins get visible radio buttons and keep their current
        /// choice.
        /// </summary>
        public string RadiobuttonVisibility
        {
            get
            {
                if (UtilityLoginDetails.GETInstance.IsInstTerminal == false)
                //only for dealers we need to set visibility of radio button collapsed
                {
                    _RadiobuttonVisibility = "Collapsed";
                    _VisibilityNormalDataGrid = "Visible";
                    _VisibilityAcceptedDataGrid = "Hidden";
                    _AcceptedListChecked = false;
                    _NormalListChecked = true;
                }
                else
                    _RadiobuttonVisibility = "Visible";
                return _RadiobuttonVisibility;
            }
        }

        private bool _AcceptedListChecked = true;
        public bool AcceptedListChecked
        {
            get
            {
                return _AcceptedListChecked;
            }
            set
            {
                _AcceptedListChecked = value;
                NotifyPropertyChanged("AcceptedListChecked");
                SelectedUser = null;
                if (value == true)
                {
                    VisibilityNormalDataGrid = "Collapsed";
                    VisibilityAcceptedDataGrid = "Visible";
                }
            }
        }
        private static string _message;
        /// <summary>
        /// Text typed in the message box. Being static, it survives a change of contact only while
        /// ChatUMSmessage is true, because OnChangeSelectedUser clears it otherwise.
        /// </summary>
        public static string message
        {
            get
            {
                return _message;
            }
            set
            {
                _message = value;
                NotifyStaticPropertyChanged(nameof(message));
            }
        }
        private static string _dealerTraderHeader;
        public static string DealerTraderHeader
        {
            get
            {
                return _dealerTraderHeader;
            }
            set
            {
                _dealerTraderHeader = value;
                NotifyStaticPropertyChanged(nameof(DealerTraderHeader));
            }
        }
        private static string _instBrokerHeader;
        /// <summary>
        /// Column header text that Initialize sets according to the terminal type.
        /// </summary>
        public static string InstBrokerHeader
        {
            get
            {
                return _instBrokerHeader;
            }
            set
            {
                _instBrokerHeader = value;
                NotifyStaticPropertyChanged(nameof(InstBrokerHeader));
            }
        }

        private static ObservableCollection<UserChatModel> _usersList = new ObservableCollection<UserChatModel>();
        /// <summary>
        /// Contacts for the normal grid. LoadTraderList and GetMappedDealerList append to it,
        /// groupedUsersList reorders it in place and SendChatRequest moves the contact just
        /// messaged to the front.
        /// </summary>
        public static ObservableCollection<UserChatModel> UsersList
        {
            get
            {
                return _usersList;
            }
            set
            {
                _usersList = value;
                NotifyStaticPropertyChanged(nameof(UsersList));
            }
        }

        private static ObservableCollection<UserChatModel> _instrAcceptedUsersList = new ObservableCollection<UserChatModel>();
        /// <summary>
        /// Contacts with accepted split instructions, shown in the accepted grid and kept in step
        /// with AcceptedInstrUsers.
        /// </summary>
        public static ObservableCollection<UserChatModel> InstrAcceptedUsersList
        {
            get
            {
                return _instrAcceptedUsersList;
            }
            set
            {
                _instrAcceptedUsersList = value;
                NotifyStaticPropertyChanged(nameof(InstrAcceptedUsersList));
            }
        }
        private static ObservableCollection<UserChatModel> _usersTempList = new ObservableCollection<UserChatModel>();
        /// <summary>
        /// Receives the same entries as UsersList when contacts load and is cleared with it on
        /// reload.
        /// </summary>
        public static ObservableCollection<UserChatModel> UsersTempList
        {
            get
            {
                return _usersTempList;
            }
            set
            {
                _usersTempList = value;
                NotifyStaticPropertyChanged(nameof(UsersTempList));
            }
        }
        private static bool _BroadcastMessageEnabled;
        /// <summary>
        /// Set together with WithinBrokerEnabled and IndiviualMessageEnabled by Initialize and
        /// OnChangeOfIndiviualMessageCommand: all three are true on institution terminals and false
        /// otherwise.
        /// </summary>
        public static bool BroadcastMessageEnabled
        {
            get
            {
                return _BroadcastMessageEnabled;
            }
            set
            {
                _BroadcastMessageEnabled = value;
                NotifyStaticPropertyChanged(nameof(BroadcastMessageEnabled));
            }
        }
        private static bool _WithinBrokerEnabled;
        public static bool WithinBrokerEnabled
        {
            get
            {
                return _WithinBrokerEnabled;
            }
            set
            {
                _WithinBrokerEnabled = value;
                NotifyStaticPropertyChanged(nameof(WithinBrokerEnabled));
            }
        }
        private static bool _IndiviualMessageEnabled;
        public static bool IndiviualMessageEnabled
        {
            get
            {
                return _IndiviualMessageEnabled;
            }
            set
            {
                _IndiviualMessageEnabled = value;
                NotifyStaticPropertyChanged(nameof(IndiviualMessageEnabled));
            }
        }
        private static int _Index;
        public static int Index
        {
            get
            {
                return _Index;
            }
            set
            {
                _Index = value;
            }
        }
        private static string _UserHeader;
        /// <summary>
        /// Header above the conversation. SelectedUser sets it to the contact's InstituteName, or
        /// to an empty string when the selection is cleared.
        /// </summary>
        public static string UserHeader
        {
            get
            {
                return _UserHeader;
            }
            set
            {
                _UserHeader = value;
                NotifyStaticPropertyChanged(nameof(UserHeader));
            }
        }

        /// <summary>
        /// When true, changing the selected contact keeps the typed message instead of clearing it.
        /// </summary>
        public bool ChatUMSmessage = false;

        private string _messagetag;
        public string messagetag
        {
            get { return _messagetag; }
            set
            {
                _messagetag = value; this.NotifyPropertyChanged("messagetag");
            }
        }
        private int _splitInstructionId;
        /// <summary>
        /// Split instruction id that Send looks up in SplitInstructionMemory. If that instruction
        /// is in the Rejected, ARS or R status, Send resets this property and
        /// SplitTraderInstructionId to 0. Neither property raises change notifications.
        /// </summary>
        public int SplitInstructionId
        {
            get
            {
                return _splitInstructionId;
            }
            set
            {
                _splitInstructionId = value;

            }
        }

        private int _SplitTraderInstructionId;
        /// <summary>
        /// Looked up in InstructionMemory instead, but only when SplitInstructionMemory is empty.
        /// </summary>
        public int SplitTraderInstructionId
        {
            get
            {
                return _SplitTraderInstructionId;
            }
            set
            {
                _SplitTraderInstructionId = value;

            }
        }


        private UserChatModel _selectedUser;
        /// <summary>
        /// Assigning a contact replaces an empty DealerName with "-1" on the model itself, updates
        /// UserHeader, then reloads the conversation through OnChangeSelectedUser. Assigning null
        /// clears the header and the shown messages.
        /// </summary>
        public UserChatModel SelectedUser
        {
            get { return _selectedUser; }
            set
            {
                _selectedUser = value;
                if (SelectedUser != null)
                {
                    if (SelectedUser.DealerName == string.Empty)
                    {
                        SelectedUser.DealerName = "-1";
                    }
                    UserHeader = SelectedUser.InstituteName;
                }
                else
                {
                    UserHeader = "";
                }
                NotifyPropertyChanged("SelectedUser");
                OnChangeSelectedUser();
            }
        }

        #endregion


        /// <summary>
        /// Points the shared view source at UsersList, binds the normal grid to its view and
        /// filters with a case-insensitive, trimmed substring match on InstituteName. For example,
        /// a search of " abc " keeps "Xabc - Dealer", because "xabc - dealer" contains "abc". Any
        /// exception, such as from a null viewSource or mWindow, is logged rather than thrown.
        /// </summary>
        public static void onChangeSearchUser()
        {
            try
            {
                viewSource.Filter += new FilterEventHandler(ViewSource_Filter);
                // Source is set before View is read, because View belongs to the current Source.
                viewSource.Source = UsersList;
                mWindow.UserListGrid.ItemsSource = viewSource.View;
                viewSource.View.Filter = viewSource.View.Filter = item => ((UserChatModel)item).InstituteName.ToLower().Trim().Contains(txtSearchUser.ToString().ToLower().Trim());
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }

        /// <summary>
        /// Same filtering as onChangeSearchUser, but over InstrAcceptedUsersList and bound to the
        /// accepted grid.
        /// </summary>
        public static void onChangeAcceptedSearchUser()
        {
            try
            {
                viewSource.Filter += new FilterEventHandler(ViewSource_Filter);
                viewSource.Source = InstrAcceptedUsersList;
                mWindow.AcceptedUserListGrid.ItemsSource = viewSource.View;
                viewSource.View.Filter = viewSource.View.Filter = item => ((UserChatModel)item).InstituteName.ToLower().Trim().Contains(txtSearchUser.ToString().ToLower().Trim());
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }

        /// <summary>
        /// Applies a login or logout notice to the matching contact in both lists, then regroups so
        /// logged-in contacts stay on top. Nothing happens while OriginalUsersList is empty.
        /// </summary>
        public void updateloginstatus(MemberTraderLoginStatus objMemberTraderLoginStatus)
        {
            try
            {
                if (OriginalUsersList != null && OriginalUsersList.Count > 0)
                {
                    // The notice names the contact as "member_trader", which is rebuilt into the
                    // UserMemberId form "member - trader": "10_3" becomes "10 - 3". A value with
                    // no underscore makes index [1] throw, and the exception is logged.
                    string[] MemberTrader1 = objMemberTraderLoginStatus.MemberTrader.Split('_');
                    string UserMemberId = MemberTrader1[0] + " - " + MemberTrader1[1];
                    if (UsersList != null && UsersList.Count > 0)
                    {
                        // FirstOrDefault gives null when the contact is absent, and IndexOf(null)
                        // is then -1, so an unknown contact skips the update.
                        int index = UsersList.IndexOf(UsersList.FirstOrDefault(x => x.UserMemberId == UserMemberId));
                        if (index > -1)
                        {
                            // BrokerLoggedIN uses "0" for logged in and "1" for logged out, the
                            // order groupedUsersList sorts on.
                            if (!objMemberTraderLoginStatus.LogOnStatus)
                            {
                                UsersList[index].BrokerLoggedIN = "1";
                            }
                            else
                            {
                                UsersList[index].BrokerLoggedIN = "0";
                            }
                            groupedUsersList();
                        }
                    }
                    // The accepted list is updated only on institution terminals, and only when it
                    // already holds the contact.
                    if (InstrAcceptedUsersList.Count > 0 && UtilityLoginDetails.GETInstance.IsInstTerminal && InstrAcceptedUsersList.Any(x => x.UserMemberId == UserMemberId))
                    {
                        int index = InstrAcceptedUsersList.IndexOf(InstrAcceptedUsersList.FirstOrDefault(x => x.UserMemberId == UserMemberId));
                        if (index > -1)
                        {
                            if (!objMemberTraderLoginStatus.LogOnStatus)
                            {
                                InstrAcceptedUsersList[index].BrokerLoggedIN = "1";
                            }
                            else
                            {
                                InstrAcceptedUsersList[index].BrokerLoggedIN = "0";
                            }
                            groupedAcceptedUsersList();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
        #region Local Functions
        /// <summary>
        /// Handles Escape. It saves the window position, clears the typed message and the search
        /// box, and re-enables and focuses the owner window. It then hides the chat window rather
        /// than closing it, so the window object and this view model's static state stay in memory
        /// for the next opening.
        /// </summary>
        private void CloseWindowsOnEscape_Click(object e)
        {
            ChatWindow window = Application.Current.Windows.OfType<ChatWindow>().FirstOrDefault();

            CommonFunctions.SetWindowsLocation(window);
            message = string.Empty;
            window.SearchUser.Text = String.Empty;

            if (window.Owner != null)
            {
                window.Owner.IsEnabled = true;
                window.Owner.Focus();
                window.Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict((window?.Name));
            window?.Hide();
            MainWindowVM.FocusOnMainWindow();
        }
        /// <summary>
        /// Rebuilds the shown conversation for the current SelectedUser. It clears
        /// ChatWindowModelList and copies each stored entry under the contact's ChatSourceTarget
        /// into a new ChatWindowModel. It then scrolls to the last one and sets the contact's
        /// highlightFlag to "1". A contact with no stored chat leaves the list empty and no
        /// highlight changes.
        /// </summary>
        private void OnChangeSelectedUser()
        {
            if (!ChatUMSmessage)
            {
                message = string.Empty;
            }
            if (ChatWindowModelList != null)
            {
                ChatWindowModelList.Clear();
            }
            ChatWindow window = Application.Current?.Windows.OfType<ChatWindow>().FirstOrDefault();
            if (SelectedUser != null)
            {
                if (MainWindowVM.GetInstance.ChatDictionary.ContainsKey(SelectedUser.ChatSourceTarget))
                {
                    // New copies are added rather than the stored objects, so the object passed to
                    // ScrollIntoView is the one actually in the displayed list.
                    ChatWindowModel lastChatItem = new ChatWindowModel();
                    foreach (ChatWindowModel foo in MainWindowVM.GetInstance.ChatDictionary[SelectedUser.ChatSourceTarget])
                    {
                        lastChatItem = new ChatWindowModel();
                        lastChatItem.ChatFlag = foo.ChatFlag;
                        lastChatItem.Text = foo.Text;
                        lastChatItem.Time = foo.Time;
                        lastChatItem.ChatSourceTarget = foo.ChatSourceTarget;
                        ChatWindowModelList.Add(lastChatItem);
                    }
                    if (lastChatItem != null)
                    {
                        if (window != null)
                        {
                            window.ChatDetails.ScrollIntoView(lastChatItem);
                        }
                    }
                    // The load methods put the same object into UsersList and OriginalUsersList,
                    // so this highlight shows in the normal grid too. Accepted-list entries are
                    // separate objects and are marked below only when that list is active on an
                    // institution terminal.
                    int index = OriginalUsersList.IndexOf(OriginalUsersList.FirstOrDefault(x => x.ChatSourceTarget == SelectedUser.ChatSourceTarget));
                    if(index > -1)
                        OriginalUsersList[index].highlightFlag = "1";
                    if (UtilityLoginDetails.GETInstance.IsInstTerminal)
                    {
                        if (AcceptedListChecked)
                        {
                            foreach (UserChatModel chatModel in InstrAcceptedUsersList)
                            {
                                if (chatModel.ChatSourceTarget == SelectedUser.ChatSourceTarget)
                                {
                                    chatModel.highlightFlag = "1";
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion
        #region Event
        /// <summary>
        /// This reloads the contact list for the current terminal type. The lists are cleared
        /// first, then loaded again.
        /// </summary>
        private void OnChangeOfIndiviualMessageCommand()
        {
            // Only the normal lists are cleared and rebuilt. The accepted lists and
            // AcceptedInstrUsers keep their entries, because LoadAcceptedInstructionTraderList is
            // not run here.
            UsersList.Clear();
            UsersTempList.Clear();
            OriginalUsersList.Clear();
            if (UtilityLoginDetails.GETInstance.IsInstTerminal == false)
            {
                BroadcastMessageEnabled = false;
                WithinBrokerEnabled = false;
                IndiviualMessageEnabled = false;
                LoadDealerlist();
            }
            else
            {
                BroadcastMessageEnabled = true;
                WithinBrokerEnabled = true;
                IndiviualMessageEnabled = true;
                LoadTraderList();
            }
        }
        #endregion
        #region functionality
        /// <summary>
        /// Checks and sends the typed message to SelectedUser. It refuses when no contact is
        /// selected, the text is blank, the contact is logged out (institution side only) or the
        /// tracked split instruction is in the Rejected, ARS or R status. A contact with an
        /// existing conversation is messaged at once. Otherwise a dealer may message only a member
        /// and trader linked to one of its instructions, and an institution only a member it has
        /// matching split instructions with.
        /// </summary>
        public void Send()
        {
            sentFlag = false;
            if (ChatWindowModelList == null)
            {
                ChatWindowModelList = new ObservableCollection<ChatWindowModel>();
            }
            if (SelectedUser == null)
            {
                System.Windows.MessageBox.Show("No member selected", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            if (string.IsNullOrEmpty(message) || string.IsNullOrWhiteSpace(message))
            {
                System.Windows.MessageBox.Show("Message cannot be empty", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            // Splitting "10 - 3" on '-' and trimming gives "10" and "3", joined as "10_3" to match
            // the keys of the login-status list.
            string[] MemberTrader = SelectedUser.UserMemberId.Split('-');
            string MemberTrader1 = MemberTrader[0].Trim() + "_" + MemberTrader[1].Trim();
            if (UtilityLoginDetails.GETInstance.IsInstTerminal)
            {
                // FirstOrDefault on a bool yields false when the member-trader is not in the list,
                // so an unknown contact counts as logged out.
                bool isloggedflag = (from x in MasterSharedMemory.MemberTraderListForTradeRequestBackup where x.MemberTrader == MemberTrader1 select x.LogOnStatus).FirstOrDefault();
                if (!isloggedflag)
                {
                    System.Windows.MessageBox.Show("Selected user is not logged in", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
            }
            // A default KeyValuePair has a null Value, which is how the check below detects that
            // no matching instruction was found.
            KeyValuePair<int, MainInstructionModel> lastValue = MainWindowVM.GetInstance.SplitInstructionMemory.Count > 0
                ? (from x in MainWindowVM.GetInstance.SplitInstructionMemory where (x.Value.InstructionStatus == InstructionStatus.Rejected || x.Value.InstructionStatus == InstructionStatus.ARS || x.Value.InstructionStatus == InstructionStatus.R) && x.Value.SplitInstructionID == SplitInstructionId select x).FirstOrDefault()
                : (from x in MainWindowVM.GetInstance.InstructionMemory where (x.Value.InstructionStatus == InstructionStatus.Rejected || x.Value.InstructionStatus == InstructionStatus.ARS || x.Value.InstructionStatus == InstructionStatus.R) && x.Value.SplitInstructionID == SplitTraderInstructionId select x).FirstOrDefault();
            if (lastValue.Value != null)
            {
                System.Windows.MessageBox.Show("Selected split instruction is Recalled/Rejected/Auto-Recalled", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                SplitInstructionId = 0;
                SplitTraderInstructionId = 0;
                return;
            }
            // The chat key is InstId, DealerId, member and trader written one after the other with
            // no separators: InstId 7, DealerId 2 and "10 - 3" give "72103". An existing
            // conversation skips the instruction checks.
            if (MainWindowVM.GetInstance.ChatDictionary.ContainsKey(Convert.ToString(UtilityLoginDetails.GETInstance.InstId) + Convert.ToString(UtilityLoginDetails.GETInstance.DealerId) + MemberTrader[0].ToString().Trim() + MemberTrader[1].ToString().Trim()))
            {
                SendChatRequest();
                return;
            }
            if (!UtilityLoginDetails.GETInstance.IsInstTerminal)
            {
                // Dealer side: any acknowledged instruction created by this member and trader
                // allows the message. SendChatRequest then sets sentFlag to true, which skips the
                // instruction-memory search.
                foreach (var instruction in MainWindowVM.GetInstance.AcknowledgeInstructionMemory)
                {
                    int memberId = Convert.ToInt32(MemberTrader[0]);
                    int traderId = Convert.ToInt32(MemberTrader[1]);
                    if ((instruction.Value.CreatedMemberBy == memberId && instruction.Value.CreatedTraderBy == traderId))
                    {
                        SendChatRequest();
                        break;
                    }
                }
                if (!sentFlag)
                {
                    foreach (var kvp in MainWindowVM.GetInstance.InstructionMemory)
                    {
                        int MemberId = Convert.ToInt32(MemberTrader[0]);
                        int TraderId = Convert.ToInt32(MemberTrader[1]);
                        // Counts instructions whose status description is "Accepted" and whose
                        // InstMember and InstTrader are this member and trader, by comparing
                        // joined strings: member 10 and trader 3 give the target "Accepted103".
                        int inrcountwithMtraders = MainWindowVM.GetInstance.InstructionMemory.Where(x => x.Value.NewInstructionStatusDescription + Convert.ToString(x.Value.InstMember) + Convert.ToString(x.Value.InstTrader) == "Accepted" + MemberId.ToString() + TraderId.ToString()).Count();
                        if (kvp.Value.CreatedMemberBy == MemberId && kvp.Value.CreatedTraderBy == TraderId)
                        {
                            if (MainWindowVM.GetInstance.ChatDictionary.ContainsKey(Convert.ToString(UtilityLoginDetails.GETInstance.InstId) + Convert.ToString(UtilityLoginDetails.GETInstance.DealerId) + MemberTrader[0].ToString().Trim() + MemberTrader[1].ToString().Trim()))
                            {
                                SendChatRequest();
                                break;
                            }
                            else if (inrcountwithMtraders > 0)
                            {
                                SendChatRequest();
                                break;
                            }
                        }
                    }
                    if (!sentFlag)
                    {
                        System.Windows.MessageBox.Show("No Instruction from this dealer", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
                else
                {
                    if (!sentFlag)
                    {
                        System.Windows.MessageBox.Show("No Instruction from this dealer", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }

            }
            else
            {
                // Institution side: a split instruction to this member with TraderID -1 allows the
                // message only while the member has at least one split instruction described as
                // "Awaiting Response". A split instruction to this exact member and trader always
                // allows it.
                sentFlag = false;
                if (MainWindowVM.GetInstance.SplitInstructionMemory.Count > 0)
                {
                    int MemberId = Convert.ToInt32(MemberTrader[0]);
                    int TraderId = Convert.ToInt32(MemberTrader[1]);
                    int awaitingCountWithMember = MainWindowVM.GetInstance.SplitInstructionMemory.Where(x => x.Value.InstructionStatusDescription + Convert.ToString(x.Value.MemberID) == "Awaiting Response" + MemberId.ToString()).Count();
                    foreach (var kvp in MainWindowVM.GetInstance.SplitInstructionMemory)
                    {
                        if (kvp.Value.MemberID == MemberId && kvp.Value.TraderID == -1)
                        {
                            if (awaitingCountWithMember > 0)
                            {
                                SendChatRequest();
                                break;
                            }
                        }
                        if (kvp.Value.MemberID == MemberId && kvp.Value.TraderID == TraderId)
                        {
                            SendChatRequest();
                            break;
                        }
                    }
                }
                if (!sentFlag)
                {
                    System.Windows.MessageBox.Show("No Instruction to this trader", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
        }
        /// <summary>
        /// Adds the message to the local stores and then sends it. One ChatWindowModel object goes
        /// into MainWindowVM.ChatList, the shown list and the ChatDictionary entry for its
        /// ChatSourceTarget; that entry is created with this message as its first item when
        /// missing.
        /// </summary>
        private void SendChatRequest()
        {
            string[] MemberTrader = SelectedUser.UserMemberId.Split('-');
            ChatWindowModel chatModel = new ChatWindowModel();
            chatModel.Text = message.Trim();
            // Time comes from the custom clock, formatted as HH:mm, for example 14:05.
            chatModel.Time = CustomDigitalWindowVM.GetInstance.CustomTodaysTime.ToString("HH:mm");
            chatModel.ChatFlag = "1";
            chatModel.ChatSourceTarget = Convert.ToString(UtilityLoginDetails.GETInstance.InstId) + Convert.ToString(UtilityLoginDetails.GETInstance.DealerId) + MemberTrader[0].ToString().Trim() + MemberTrader[1].ToString().Trim();
            MainWindowVM.GetInstance.ChatList.Add(chatModel);
            ChatWindow window = Application.Current?.Windows.OfType<ChatWindow>().FirstOrDefault();
            ChatWindowModelList.Add(chatModel);
            window?.ChatDetails.ScrollIntoView(chatModel);

            List<ChatWindowModel> chatList = new List<ChatWindowModel>();
            chatList.Add(chatModel);

            if (!MainWindowVM.GetInstance.ChatDictionary.ContainsKey(chatModel.ChatSourceTarget))
            {
                MainWindowVM.GetInstance.ChatDictionary.Add(chatModel.ChatSourceTarget, chatList);
            }
            else
            {
                MainWindowVM.GetInstance.ChatDictionary[chatModel.ChatSourceTarget].Add(chatModel);
            }

            InstChatRequest instChatRequest = new InstChatRequest();
            instChatRequest.MessageTag = 4073;
            instChatRequest.RandomKey = 0;
            instChatRequest.SourceMember = UtilityLoginDetails.GETInstance.InstId;
            instChatRequest.SourceTrader = Convert.ToInt32(UtilityLoginDetails.GETInstance.DealerId);
            instChatRequest.TargetMember = Convert.ToInt32(MemberTrader[0]);
            instChatRequest.TargetTrader = Convert.ToInt32(MemberTrader[1]);
            // Single quotes are doubled, so "it's" is sent as "it''s", while the local copy keeps
            // the original text.
            instChatRequest.ChatMessage = message.Contains("'") ? message.Replace("'", "''").Trim() : message.Trim();
            instChatRequest.ChatMessageType = 1;
            instChatRequest.Filler1 = 1;
            // Joins the date from CommonFunctions.GetDate with the custom clock time, giving
            // dd-MM-yyyy HH:mm:ss with a single space between.
            instChatRequest.ChatMessageTimeStamp = CommonFunctions.GetDate().ToString("dd-MM-yyyy ") + CustomDigitalWindowVM.GetInstance.CustomTodaysTime.ToString("HH:mm:ss");
            INSTAuthenticationProcessor.ProcessChatMessageRequest(instChatRequest);

            // Moves the contact to the top of the active list and reselects it. The break right
            // after RemoveAt and Insert ends the foreach before it reads the changed collection,
            // which would throw. Reselecting runs OnChangeSelectedUser, which reloads the
            // conversation from ChatDictionary, now including this message.
            if (NormalListChecked)
            {
                int sequence = 0;
                foreach (UserChatModel foo in UsersList)
                {
                    if (foo.ChatSourceTarget == chatModel.ChatSourceTarget)
                    {
                        UserChatModel fooBjectToMove = foo;
                        UsersList.RemoveAt(sequence);
                        UsersList.Insert(0, fooBjectToMove);
                        SelectedUser = UsersList[0];
                        break;
                    }
                    sequence++;
                }
            }
            if (AcceptedListChecked)
            {
                int sequence = 0;
                foreach (UserChatModel foo in InstrAcceptedUsersList)
                {
                    if (foo.ChatSourceTarget == chatModel.ChatSourceTarget)
                    {
                        UserChatModel fooBjectToMove = foo;
                        InstrAcceptedUsersList.RemoveAt(sequence);
                        InstrAcceptedUsersList.Insert(0, fooBjectToMove);
                        SelectedUser = InstrAcceptedUsersList[0];
                        break;
                    }
                    sequence++;
                }
            }
            // Cleared only here because the local entry and the request both read message above.
            // Setting sentFlag to true tells Send the message went out.
            message = string.Empty;
            sentFlag = true;
        }
        #endregion

        #region paramqueryData

        /// <summary>
        /// Builds the accepted-instruction contacts from split instructions in the Accepted, UA,
        /// FE, PE or AUR status. Each instruction's member and trader give a TraderMemory key. Only
        /// traders whose member is empanelled for this institution are added, and each
        /// ChatSourceTarget only once.
        /// </summary>
        public void LoadAcceptedInstructionTraderList()
        {
            if (UsersList != null && MainWindowVM.GetInstance.TraderMemory != null && MainWindowVM.GetInstance.TraderMemory.Any())
            {
                var traderslist = MainWindowVM.GetInstance.SplitInstructionMemory.Where(
                                                                                   x => x.Value.InstructionStatus == InstructionStatus.Accepted ||
                                                                                   x.Value.InstructionStatus == InstructionStatus.UA ||
                                                                                   x.Value.InstructionStatus == InstructionStatus.FE ||
                                                                                   x.Value.InstructionStatus == InstructionStatus.PE ||
                                                                                   x.Value.InstructionStatus == InstructionStatus.AUR).ToList();

                foreach (var item in traderslist)
                {
                    DealerTraderModel model = null;
                    // The key is MemberID * 100000 + TraderID: member 123 and trader 45 give
                    // 12300045, narrowed to int for the TraderMemory lookup.
                    long traderindex = Convert.ToInt64(item.Value.MemberID * 100000 + item.Value.TraderID);
                    int dealerId = (int)traderindex;
                    MainWindowVM.GetInstance.TraderMemory.TryGetValue(dealerId, out model);
                    if (model != null)
                    {
                        // The empanelment key is the institution id and the member id written
                        // together and parsed as a number: InstId 7 and member 10 give 710.
                        long BrokerEmpId = Convert.ToInt64(UtilityLoginDetails.GETInstance.InstId.ToString() + model.UserMemberId.ToString());
                        if (MainWindowVM.GetInstance.BrokerEmpanelmentMemory.ContainsKey(BrokerEmpId))
                        {
                            string MemberTrader = model.UserMemberId.ToString() + "_" + model.DealerTraderId.ToString();
                            UserChatModel chatModel = new UserChatModel();
                            chatModel.InstituteName = model.ShortName + " - " + model.DealerName;
                            string value = chatModel.InstituteName.ToLower();
                            // The text is lowered first because ToTitleCase leaves all-capital
                            // words unchanged: "ABC - DEALER ONE" becomes "Abc - Dealer One".
                            TextInfo myTI = CultureInfo.CurrentCulture.TextInfo;

                            value = myTI.ToTitleCase(value);
                            chatModel.InstituteName = value;
                            chatModel.DealerName = model.DealerName;
                            chatModel.UserMemberId = model.UserMemberId.ToString() + " - " + model.DealerTraderId.ToString();
                            chatModel.ChatSourceTarget = UtilityLoginDetails.GETInstance.InstId.ToString() + UtilityLoginDetails.GETInstance.DealerId.ToString() + model.UserMemberId.ToString() + model.DealerTraderId.ToString();
                            chatModel.highlightFlag = "1";
                            // A member-trader missing from the login list counts as logged out, as
                            // in Send.
                            bool isloggedflag = (from x in MasterSharedMemory.MemberTraderListForTradeRequestBackup where x.MemberTrader == MemberTrader select x.LogOnStatus).FirstOrDefault();
                            if (!isloggedflag)
                            {
                                chatModel.BrokerLoggedIN = "1";
                            }
                            else
                            {
                                chatModel.BrokerLoggedIN = "0";
                            }
                            // Adds the contact only when no entry with the same ChatSourceTarget
                            // exists. Inside the loop, the first pass adds a new contact and later
                            // passes then find it, so each contact is added at most once.
                            if (AcceptedInstrUsers.Count == 0)
                            {
                                AcceptedInstrUsers.Add(chatModel);
                                InstrAcceptedUsersList.Add(chatModel);
                            }
                            else
                            {
                                for (int i = 0; i < AcceptedInstrUsers.Count; i++)
                                {
                                    if (!AcceptedInstrUsers.Any(x => x.ChatSourceTarget == chatModel.ChatSourceTarget))
                                    {
                                        InstrAcceptedUsersList.Add(chatModel);
                                        AcceptedInstrUsers.Add(chatModel);
                                    }
                                }
                            }
                        }
                    }
                }
                groupedAcceptedUsersList();
            }
        }

        /// <summary>
        /// Reorders UsersList so contacts with BrokerLoggedIN "0" (logged in) come before "1"
        /// (logged out). Each group keeps its existing order, because GroupBy keeps first-seen
        /// order and OrderBy is stable: [A:"1", B:"0", C:"1"] becomes [B, A, C]. The collection is
        /// cleared and refilled rather than replaced, so bindings to this same instance stay
        /// attached.
        /// </summary>
        public void groupedUsersList()
        {
            List<UserChatModel> sortedList = UsersList.GroupBy(x => x.BrokerLoggedIN).OrderBy(x => x.Key).SelectMany(x => x).ToList();
            UsersList.Clear();
            foreach (UserChatModel i in sortedList)
            {
                UsersList.Add(i);
            }
        }
        /// <summary>
        /// Same regrouping, applied to InstrAcceptedUsersList.
        /// </summary>
        public void groupedAcceptedUsersList()
        {
            List<UserChatModel> sortedAccepteedList = InstrAcceptedUsersList.GroupBy(x => x.BrokerLoggedIN).OrderBy(x => x.Key).SelectMany(x => x).ToList();
            InstrAcceptedUsersList.Clear();
            foreach (UserChatModel i in sortedAccepteedList)
            {
                InstrAcceptedUsersList.Add(i);
            }
        }
        /// <summary>
        /// Builds the normal contact list from every trader in TraderMemory whose member is
        /// empanelled for this institution. Each contact object is added to UsersList,
        /// UsersTempList and OriginalUsersList, then logged-in traders are grouped first. Entries
        /// are appended, so a reload must clear these lists first, as
        /// OnChangeOfIndiviualMessageCommand does.
        /// </summary>
        private void LoadTraderList()
        {
            if (UsersList != null && MainWindowVM.GetInstance.TraderMemory != null && MainWindowVM.GetInstance.TraderMemory.Any())
            {
                foreach (var item in MainWindowVM.GetInstance.TraderMemory)
                {
                    DealerTraderModel model = null;
                    MainWindowVM.GetInstance.TraderMemory.TryGetValue(item.Key, out model);

                    if (model != null)
                    {
                        long BrokerEmpId = Convert.ToInt64(UtilityLoginDetails.GETInstance.InstId.ToString() + model.UserMemberId.ToString());
                        if (MainWindowVM.GetInstance.BrokerEmpanelmentMemory.ContainsKey(BrokerEmpId))
                        {
                            string MemberTrader = model.UserMemberId.ToString() + "_" + model.DealerTraderId.ToString();
                            UserChatModel chatModel = new UserChatModel();
                            chatModel.InstituteName = model.ShortName + " - " + model.DealerName;
                            string value = chatModel.InstituteName.ToLower();
                            TextInfo myTI = CultureInfo.CurrentCulture.TextInfo;

                            value = myTI.ToTitleCase(value);
                            chatModel.InstituteName = value;
                            chatModel.DealerName = model.DealerName;
                            chatModel.UserMemberId = model.UserMemberId.ToString() + " - " + model.DealerTraderId.ToString();
                            chatModel.ChatSourceTarget = UtilityLoginDetails.GETInstance.InstId.ToString() + UtilityLoginDetails.GETInstance.DealerId.ToString() + model.UserMemberId.ToString() + model.DealerTraderId.ToString();
                            chatModel.highlightFlag = "1";
                            bool isloggedflag = (from x in MasterSharedMemory.MemberTraderListForTradeRequestBackup where x.MemberTrader == MemberTrader select x.LogOnStatus).FirstOrDefault();
                            if (!isloggedflag)
                            {
                                chatModel.BrokerLoggedIN = "1";
                            }
                            else
                            {
                                chatModel.BrokerLoggedIN = "0";
                            }
                            UsersList.Add(chatModel);
                            UsersTempList.Add(chatModel);
                            OriginalUsersList.Add(chatModel);
                        }
                    }
                }
                groupedUsersList();
            }
        }

        /// <summary>
        /// Builds one contact per empanelled broker, with only the broker id as UserMemberId and
        /// "-1" as ChatSourceTarget. It fills UsersList and UsersTempList but not
        /// OriginalUsersList.
        /// </summary>
        private void LoadOnlyBroker()
        {
            if (MainWindowVM.GetInstance.BrokerEmpanelmentMemory != null)
            {
                foreach (var item in MainWindowVM.GetInstance.BrokerEmpanelmentMemory)
                {
                    UserChatModel chatModel = new UserChatModel();
                    chatModel.InstituteName = item.Value.BrokerName;
                    chatModel.DealerName = "";
                    chatModel.UserMemberId = item.Value.BrokerId.ToString();
                    chatModel.ChatSourceTarget = "-1";
                    chatModel.highlightFlag = "1";
                    UsersList.Add(chatModel);
                    UsersTempList.Add(chatModel);
                }

            }
        }
        /// <summary>
        /// Dealer side: adds a contact for each identifier in MappedDealersTraders through
        /// GetMappedDealerList. Nothing is loaded when that collection is null.
        /// </summary>
        private void LoadDealerlist()
        {

            if (MainWindowVM.GetInstance.MappedDealersTraders != null)
            {
                foreach (var mappeddealeridentifier in MainWindowVM.GetInstance.MappedDealersTraders)
                {
                    GetMappedDealerList(mappeddealeridentifier);
                }
            }
        }

        /// <summary>
        /// Skips identifiers of zero or below and any missing from DealerMemory. Otherwise it
        /// builds the contact the same way as LoadTraderList, but sets no login status and does not
        /// regroup.
        /// </summary>
        private void GetMappedDealerList(int mappedDealerIdentifier)
        {
            if (mappedDealerIdentifier > 0)
            {
                if (MainWindowVM.GetInstance.DealerMemory != null && MainWindowVM.GetInstance.DealerMemory.ContainsKey(mappedDealerIdentifier))
                {

                    DealerTraderModel userstempObj = null;
                    MainWindowVM.GetInstance.DealerMemory.TryGetValue(mappedDealerIdentifier, out userstempObj);
                    if (userstempObj != null)
                    {
                        UserChatModel chatModel = new UserChatModel();
                        chatModel.InstituteName = userstempObj.ShortName + " - " + userstempObj.DealerName;
                        string value = chatModel.InstituteName.ToLower();
                        TextInfo myTI = CultureInfo.CurrentCulture.TextInfo;

                        value = myTI.ToTitleCase(value);
                        chatModel.InstituteName = value;
                        chatModel.DealerName = userstempObj.DealerName;
                        chatModel.UserMemberId = userstempObj.UserMemberId.ToString() + " - " + userstempObj.DealerTraderId.ToString();
                        chatModel.ChatSourceTarget = UtilityLoginDetails.GETInstance.InstId.ToString() + UtilityLoginDetails.GETInstance.DealerId.ToString() + userstempObj.UserMemberId.ToString() + userstempObj.DealerTraderId.ToString();
                        chatModel.highlightFlag = "1";
                        UsersList.Add(chatModel);
                        UsersTempList.Add(chatModel);
                        OriginalUsersList.Add(chatModel);
                    }
                }
            }
        }
        #endregion
    }
}
