/*
 * Holds one dealer, trader or mapped-broker row for binding in the institution screens. Each
 * property stores its backing field and then raises NotifyPropertyChanged with its own name, so a
 * bound grid or form refreshes on every set. DealerTraderViewModel fills the identity, contact and
 * status fields from DealerMemory or TraderMemory. For a broker mapped to a dealer, it also fills
 * the empanelment and limit fields and computes BalancedLimit from ValueLimit and UtilizedLimit.
 */
namespace CommonFrontEnd.ViewModel.Institution
{
    /// <summary>
    /// One registered dealer or trader of the institution; as a mapped broker of a dealer it
    /// also carries the empanelment (short name, exchange, status, type) and the limits.
    /// </summary>
    public class DealerTraderModel : BaseViewModel
    {
        /// <summary>
        /// Used as the key that selects a row in DealerList and under which ChangeDealer stages its
        /// copy in DummyDealerTraderMemory. For a mapped broker with no matching trader in
        /// TraderMemory, it falls back to the session ID.
        /// </summary>
        private int _Identifier;
        public int Identifier
        {
            get { return _Identifier; }
            set { _Identifier = value; NotifyPropertyChanged("Identifier"); }
        }
        /// <summary>
        /// Sent as MemberID in registration requests and as MapSessionID in unmap requests.
        /// Mapped-broker rows are matched on it against the session ID of the reply, which is also
        /// how duplicate rows are rejected.
        /// </summary>
        private int _UserMemberId;
        public int UserMemberId
        {
            get { return _UserMemberId; }
            set { _UserMemberId = value; NotifyPropertyChanged("UserMemberId"); }
        }
        /// <summary>
        /// Sent as DealerID in registration requests, and shown before the dealer name in the map
        /// and clone window titles, as "12 - name".
        /// </summary>
        private int _DealerTraderId;
        public int DealerTraderId
        {
            get { return _DealerTraderId; }
            set { _DealerTraderId = value; NotifyPropertyChanged("DealerTraderId"); }
        }
        private string _InstituteName;
        public string InstituteName
        {
            get { return _InstituteName; }
            set { _InstituteName = value; NotifyPropertyChanged("InstituteName"); }
        }
        private string _DealerName;
        public string DealerName
        {
            get { return _DealerName; }
            set { _DealerName = value; NotifyPropertyChanged("DealerName"); }
        }
        private string _ShortName;
        public string ShortName
        {
            get { return _ShortName; }
            set { _ShortName = value; NotifyPropertyChanged("ShortName"); }
        }
        private string _Branch;
        public string Branch
        {
            get { return _Branch; }
            set { _Branch = value; NotifyPropertyChanged("Branch"); }
        }
        private string _InternalID;
        public string InternalID
        {
            get { return _InternalID; }
            set { _InternalID = value; NotifyPropertyChanged("InternalID"); }
        }
        private string _SebiRegNo;
        public string SebiRegNo
        {
            get { return _SebiRegNo; }
            set { _SebiRegNo = value; NotifyPropertyChanged("SebiRegNo"); }
        }
        private string _Role;
        public string Role
        {
            get { return _Role; }
            set { _Role = value; NotifyPropertyChanged("Role"); }
        }
        /// <summary>
        /// Compared with the UserStatus enum cast to short; any value other than Suspended is
        /// described as Active when the description is filled in.
        /// </summary>
        private short _UserType;
        public short UserType
        {
            get { return _UserType; }
            set { _UserType = value; NotifyPropertyChanged("UserType"); }
        }
        private short _UserStatus;
        public short UserStatus
        {
            get { return _UserStatus; }
            set { _UserStatus = value; NotifyPropertyChanged("UserStatus"); }
        }
        /// <summary>
        /// Filled in lazily by GetDealerListForSelectedDealer when still null. It is only the text
        /// form of UserStatus, so change both together.
        /// </summary>
        private string _UserStatusDescription;
        public string UserStatusDescription
        {
            get { return _UserStatusDescription; }
            set { _UserStatusDescription = value; NotifyPropertyChanged("UserStatusDescription"); }
        }
        private string _EmailID;
        public string EmailID
        {
            get { return _EmailID; }
            set { _EmailID = value; NotifyPropertyChanged("EmailID"); }
        }
        private string _PriMobileNo;
        public string PriMobileNo
        {
            get { return _PriMobileNo; }
            set { _PriMobileNo = value; NotifyPropertyChanged("PriMobileNo"); }
        }
        private string _SecondaryMobNo;
        public string SecondaryMobNo
        {
            get { return _SecondaryMobNo; }
            set { _SecondaryMobNo = value; NotifyPropertyChanged("SecondaryMobNo"); }
        }
        private string _ConnIP1;
        public string ConnIP1
        {
            get { return _ConnIP1; }
            set { _ConnIP1 = value; NotifyPropertyChanged("ConnIP1"); }
        }
        private string _ConnIP2;
        public string ConnIP2
        {
            get { return _ConnIP2; }
            set { _ConnIP2 = value; NotifyPropertyChanged("ConnIP2"); }
        }
        private string _UserRights;
        public string UserRights
        {
            get { return _UserRights; }
            set { _UserRights = value; NotifyPropertyChanged("UserRights"); }
        }
        private string _BrokerEmpanelShortName;
        public string BrokerEmpanelShortName
        {
            get { return _BrokerEmpanelShortName; }
            set { _BrokerEmpanelShortName = value; NotifyPropertyChanged("BrokerEmpanelShortName"); }
        }
        private string _Exchange;
        public string Exchange
        {
            get { return _Exchange; }
            set { _Exchange = value; NotifyPropertyChanged("Exchange"); }
        }
        private string _EmpaneledBrokerStatus;
        public string EmpaneledBrokerStatus
        {
            get { return _EmpaneledBrokerStatus; }
            set { _EmpaneledBrokerStatus = value; NotifyPropertyChanged("EmpaneledBrokerStatus"); }
        }
        private string _EmpaneledBrokerType;
        public string EmpaneledBrokerType
        {
            get { return _EmpaneledBrokerType; }
            set { _EmpaneledBrokerType = value; NotifyPropertyChanged("EmpaneledBrokerType"); }
        }
        /// <summary>
        /// Whole-number limit from the mapping reply; the used and balance figures are doubles
        /// because BalancedLimit is computed as ValueLimit minus UtilizedLimit.
        /// </summary>
        private long _ValueLimit;
        public long ValueLimit
        {
            get { return _ValueLimit; }
            set { _ValueLimit = value; NotifyPropertyChanged("ValueLimit"); }
        }
        /// <summary>
        /// Taken from the broker's BrokerEmpanelmentMemory entry. It stays 0 when the broker has no
        /// entry, so the balance then equals the full limit.
        /// </summary>
        private double _UtilizedLimit;
        public double UtilizedLimit
        {
            get { return _UtilizedLimit; }
            set { _UtilizedLimit = value; NotifyPropertyChanged("UtilizedLimit"); }
        }
        /// <summary>
        /// Example: a limit of 500000 with 120000.5 used gives 379999.5.
        /// </summary>
        private double _BalancedLimit;
        public double BalancedLimit
        {
            get { return _BalancedLimit; }
            set { _BalancedLimit = value; NotifyPropertyChanged("BalancedLimit"); }
        }
        /// <summary>
        /// "Logged In" when the broker's LoginStatusCount is above 0, "Logged Out" otherwise, and
        /// null when the broker is not in BrokerEmpanelmentMemory.
        /// </summary>
        private string _LoginStatus;
        public string LoginStatus
        {
            get { return _LoginStatus; }
            set { _LoginStatus = value; NotifyPropertyChanged("LoginStatus"); }
        }
    }
}
