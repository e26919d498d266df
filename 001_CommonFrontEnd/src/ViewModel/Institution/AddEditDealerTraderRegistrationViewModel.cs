/*
 * Fills a form for a dealer or trader and turns it into a registration request. Submit validates
 * the fields and builds the user's identifier key from the login (institution or member) and the
 * dealer number. It stages a DealerTraderModel in DummyDealerTraderMemory, then sends an add or
 * update request through INSTAuthenticationProcessor. IsDealerInfoSubmited blocks a second Submit
 * until it is set back to true. LoadForEdit fills the form from DealerMemory or TraderMemory, and
 * CloseWindowOnEsc hides the window and forgets the selected user.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Processor.INST;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View.Institution;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;

namespace CommonFrontEnd.ViewModel.Institution
{
    /// <summary>
    /// Registers a dealer (institution terminal) or a trader (broker admin), or edits one:
    /// the form is staged in MemoryManager.DummyDealerTraderMemory (key -1 for a new user) and
    /// sent as EInstDealerRegistrationRequest; the reply moves it into DealerMemory/TraderMemory.
    /// With no user selected at the first logon it registers the user logged in (self registration).
    /// </summary>
    public class AddEditDealerTraderRegistrationViewModel : BaseViewModel
    {
        /// <summary>
        /// The single instance is created on first access, so the form's fields and selection
        /// persist between openings of the window.
        /// </summary>
        private static AddEditDealerTraderRegistrationViewModel _getInstance;
        public static AddEditDealerTraderRegistrationViewModel GetInstance
        {
            get
            {
                if (_getInstance == null)
                    _getInstance = new AddEditDealerTraderRegistrationViewModel();
                return _getInstance;
            }
        }

        /// <summary>The identifier of the user being edited; null registers a new one.</summary>
        public int? _selectedDealerIdentifier;
        /// <summary>
        /// True means no request is pending. Submit refuses while it is false and sets it false as
        /// soon as it sends.
        /// </summary>
        public bool IsDealerInfoSubmited = true;
        /// <summary>
        /// SaveCommand sets this before calling Submit; CloseWindowOnEsc clears it.
        /// </summary>
        public bool isSubmitButtonClick;
        /// <summary>
        /// The processor is created on the first successful Submit and reused afterwards.
        /// </summary>
        private INSTAuthenticationProcessor _processor;

        #region Form
        private string _InstituteName, _ShortName, _DealerName, _UserDealerID, _InternalID, _Branch, _SebiRegNo, _EmailID, _PrimaryMobileNo, _SecondaryMobileNo, _PrimaryIP, _SecondaryIP, _ErrorMessage;
        private string _SelectedRole = "Dealer";
        private string _SelectedStatus = "Active";

        public string InstituteName { get { return _InstituteName; } set { _InstituteName = value; NotifyPropertyChanged("InstituteName"); } }
        public string ShortName { get { return _ShortName; } set { _ShortName = value; NotifyPropertyChanged("ShortName"); } }
        public string DealerName { get { return _DealerName; } set { _DealerName = value; NotifyPropertyChanged("DealerName"); } }
        /// <summary>The dealer (or trader) number within the institution (or member).</summary>
        public string UserDealerID { get { return _UserDealerID; } set { _UserDealerID = value == null ? null : Regex.Replace(value, "[^0-9]+", ""); NotifyPropertyChanged("UserDealerID"); } }
        public string InternalID { get { return _InternalID; } set { _InternalID = value; NotifyPropertyChanged("InternalID"); } }
        public string Branch { get { return _Branch; } set { _Branch = value; NotifyPropertyChanged("Branch"); } }
        public string SebiRegNo { get { return _SebiRegNo; } set { _SebiRegNo = value; NotifyPropertyChanged("SebiRegNo"); } }
        public string EmailID { get { return _EmailID; } set { _EmailID = value; NotifyPropertyChanged("EmailID"); } }
        public string PrimaryMobileNo { get { return _PrimaryMobileNo; } set { _PrimaryMobileNo = value; NotifyPropertyChanged("PrimaryMobileNo"); } }
        public string SecondaryMobileNo { get { return _SecondaryMobileNo; } set { _SecondaryMobileNo = value; NotifyPropertyChanged("SecondaryMobileNo"); } }
        public string PrimaryIP { get { return _PrimaryIP; } set { _PrimaryIP = value; NotifyPropertyChanged("PrimaryIP"); } }
        public string SecondaryIP { get { return _SecondaryIP; } set { _SecondaryIP = value; NotifyPropertyChanged("SecondaryIP"); } }
        /// <summary>
        /// The position of each role in this array decides the role code sent in the request, so
        /// reordering it changes what the server receives.
        /// </summary>
        public string[] RoleList => new[] { "Dealer", ConstantMessages.ChiefDealer, "Fund Manager", "Trader" };
        public string SelectedRole { get { return _SelectedRole; } set { _SelectedRole = value; NotifyPropertyChanged("SelectedRole"); } }
        public string[] StatusList => new[] { "Active", "Suspended" };
        public string SelectedStatus { get { return _SelectedStatus; } set { _SelectedStatus = value; NotifyPropertyChanged("SelectedStatus"); } }
        public string ErrorMessage { get { return _ErrorMessage; } set { _ErrorMessage = value; NotifyPropertyChanged("ErrorMessage"); } }

        private RelayCommand _SaveCommand, _ClearCommand, _CloseWindowOnEscCommand;
        public RelayCommand SaveCommand => _SaveCommand ?? (_SaveCommand = new RelayCommand(e => { isSubmitButtonClick = true; Submit(); }));
        public RelayCommand ClearCommand => _ClearCommand ?? (_ClearCommand = new RelayCommand(e => Clear()));
        public RelayCommand CloseWindowOnEscCommand => _CloseWindowOnEscCommand ?? (_CloseWindowOnEscCommand = new RelayCommand(e => CloseWindowOnEsc()));
        #endregion

        /// <summary>Fills the form with the user chosen for an edit (DealerMemory or TraderMemory).</summary>
        public void LoadForEdit(int identifier)
        {
            DealerTraderModel model;
            // DealerMemory is tried first, then TraderMemory. If neither holds the identifier, the
            // form and the selected identifier stay as they were.
            if (!MainWindowVM.GetInstance.DealerMemory.TryGetValue(identifier, out model) && !MainWindowVM.GetInstance.TraderMemory.TryGetValue(identifier, out model))
                return;
            _selectedDealerIdentifier = identifier;
            InstituteName = model.InstituteName;
            ShortName = model.ShortName;
            DealerName = model.DealerName;
            UserDealerID = model.DealerTraderId.ToString();
            InternalID = model.InternalID;
            Branch = model.Branch;
            SebiRegNo = model.SebiRegNo;
            EmailID = model.EmailID;
            PrimaryMobileNo = model.PriMobileNo;
            SecondaryMobileNo = model.SecondaryMobNo;
            PrimaryIP = model.ConnIP1;
            SecondaryIP = model.ConnIP2;
            SelectedRole = model.Role;
            // Any status other than Active is shown as "Suspended".
            SelectedStatus = model.UserStatus == (short)CommonFrontEnd.Model.Institution.UserStatus.Active ? "Active" : "Suspended";
            ErrorMessage = string.Empty;
        }

        /// <summary>
        /// Clear empties the fields but keeps _selectedDealerIdentifier, so a cleared form that was
        /// opened for an edit still submits as an update.
        /// </summary>
        public void Clear()
        {
            InstituteName = ShortName = DealerName = UserDealerID = InternalID = Branch = SebiRegNo = EmailID = PrimaryMobileNo = SecondaryMobileNo = PrimaryIP = SecondaryIP = string.Empty;
            SelectedRole = "Dealer";
            SelectedStatus = "Active";
        }

        /// <summary>
        /// Checks the form and sends the registration; false with ErrorMessage when a field is
        /// missing or the previous request is still waiting.
        /// </summary>
        public bool Submit()
        {
            ErrorMessage = string.Empty;
            // This guard stops a second request while the first has had no reply.
            if (!IsDealerInfoSubmited)
            {
                ErrorMessage = "The previous request is still waiting for its reply.";
                return false;
            }
            int dealerId;
            // An empty or non-numeric ID fails to parse; negative numbers are rejected and zero is
            // accepted.
            if (!int.TryParse(UserDealerID, out dealerId) || dealerId < 0)
            {
                ErrorMessage = "Enter the user ID.";
                return false;
            }
            if (string.IsNullOrWhiteSpace(DealerName))
            {
                ErrorMessage = "Enter the name.";
                return false;
            }
            if (string.IsNullOrWhiteSpace(ShortName))
            {
                ErrorMessage = "Enter the short name.";
                return false;
            }
            if (!string.IsNullOrEmpty(EmailID) && !Regex.IsMatch(EmailID, @"^[^@\s]+@[^@\s]+\.[^@\s]+$"))
            {
                ErrorMessage = "Enter a valid e-mail ID.";
                return false;
            }

            UtilityLoginDetails login = UtilityLoginDetails.GETInstance;
            bool instTerminal = login.IsInstTerminal;
            // An institution terminal keys users by institution ID, otherwise by member ID. For
            // example, institution 12 with dealer 34 gives 120034, and member 5678 with trader 12
            // gives 567800012.
            int memberId = instTerminal ? login.InstId : Convert.ToInt32(login.MemberId);
            // The keys the reply uses: institution * 10000 + dealer, member * 100000 + trader.
            int identifier = instTerminal ? memberId * 10000 + dealerId : memberId * 100000 + dealerId;
            // This is an update when a user was chosen for edit, or when the computed key already
            // exists in the memory for this terminal type. Re-entering an existing ID therefore
            // updates that user instead of adding a duplicate.
            bool isEdit = _selectedDealerIdentifier.HasValue
                || (instTerminal ? MainWindowVM.GetInstance.DealerMemory.ContainsKey(identifier) : MainWindowVM.GetInstance.TraderMemory.ContainsKey(identifier));
            short status = SelectedStatus == "Suspended" ? (short)CommonFrontEnd.Model.Institution.UserStatus.Suspended : (short)CommonFrontEnd.Model.Institution.UserStatus.Active;

            // When InstituteName is empty, the logged-in institution name is used. Null text
            // fields become empty strings so the request gets no nulls.
            DealerTraderModel staged = new DealerTraderModel
            {
                Identifier = identifier,
                UserMemberId = memberId,
                DealerTraderId = dealerId,
                InstituteName = string.IsNullOrEmpty(InstituteName) ? login.InstName : InstituteName,
                DealerName = DealerName,
                ShortName = ShortName,
                Branch = Branch ?? string.Empty,
                InternalID = InternalID ?? string.Empty,
                SebiRegNo = SebiRegNo ?? string.Empty,
                EmailID = EmailID ?? string.Empty,
                PriMobileNo = PrimaryMobileNo ?? string.Empty,
                SecondaryMobNo = SecondaryMobileNo ?? string.Empty,
                ConnIP1 = PrimaryIP ?? string.Empty,
                ConnIP2 = SecondaryIP ?? string.Empty,
                Role = SelectedRole,
                UserStatus = status,
                UserStatusDescription = SelectedStatus,
                UserType = (short)(instTerminal ? CommonFrontEnd.Model.Institution.UserType.InstDealer : CommonFrontEnd.Model.Institution.UserType.BoltTrader),
            };
            // Any earlier new-user entry at key -1 is dropped first, so at most one pending new
            // user is staged. An edit is staged under its real key instead.
            MemoryManager.DummyDealerTraderMemory.Remove(-1);
            MemoryManager.DummyDealerTraderMemory[isEdit ? identifier : -1] = staged;

            EInstDealerRegistrationRequest request = new EInstDealerRegistrationRequest
            {
                MemberID = memberId,
                DealerID = dealerId,
                UserStatus = status,
                UserType = (short)(instTerminal ? CommonFrontEnd.Model.Institution.UserType.InstDealer : CommonFrontEnd.Model.Institution.UserType.BoltTrader),
                InstName = staged.InstituteName ?? string.Empty,
                DealerName = staged.DealerName,
                ShortName = staged.ShortName,
                Branch = staged.Branch,
                EmailID = staged.EmailID,
                PriMobileNo = staged.PriMobileNo,
                SecondaryMobNo = staged.SecondaryMobNo,
                ConnIP1 = staged.ConnIP1,
                ConnIP2 = staged.ConnIP2,
                Filler = string.Empty,
                Role = (short)Math.Max(0, Array.IndexOf(RoleList, SelectedRole) % 3),
                SebiRegNo = staged.SebiRegNo,
                InternalID = staged.InternalID,
                Filler1 = string.Empty,
                Filler2 = string.Empty,
                UserRights = string.Empty,
                AUDFlag = isEdit ? "U" : "A",
            };
            // The pending flag is set before sending, so any Submit during the send is already
            // refused.
            IsDealerInfoSubmited = false;
            if (_processor == null)
                _processor = new INSTAuthenticationProcessor();
            _processor.ProcessEInstDealerRegistrationRequest(request);
            // True only means the request was sent; the server's answer is handled elsewhere.
            return true;
        }

        /// <summary>Hides the form and gives the focus back to its owner.</summary>
        public void CloseWindowOnEsc()
        {
            // The selection is forgotten here, so the next opening registers a new user unless
            // LoadForEdit is called again.
            _selectedDealerIdentifier = null;
            isSubmitButtonClick = false;
            AddEditDealerTraderRegistrationView window = Application.Current?.Windows.OfType<AddEditDealerTraderRegistrationView>().FirstOrDefault();
            if (window == null)
                return;
            // The owner window is re-enabled and activated so that it takes input and focus again.
            if (window.Owner != null)
            {
                window.Owner.IsEnabled = true;
                window.Owner.Activate();
            }
            // The window is hidden rather than closed, so the same window object can be found and
            // shown again.
            window.Hide();
        }
    }
}
