/*
 * Represents a client row for data binding. Each setter stores the value first and then raises
 * PropertyChanged with that property's own name, so a handler that reads the property sees the new
 * value. Notification fires on every set, even when the value is unchanged. String fields begin as
 * null, except InstitutionName and Scheme, which both their initializers and the constructor set
 * to an empty string.
 */
using System.ComponentModel;

namespace CommonFrontEnd.Model.Profiling
{
    public class ClientProfilingModel : INotifyPropertyChanged
    {
        private bool _isClientDeleted = false;
        public bool isClientDeleted
        {
            get { return _isClientDeleted; }
            // The literal passed to NotifyPropertyChanged must match the property name exactly,
            // including its lower-case first letter, or bound views listening for that name will
            // not refresh.
            set { _isClientDeleted = value; NotifyPropertyChanged("isClientDeleted"); }
        }

        private bool _isLoadUpdatedClient;
        public bool isLoadUpdatedClient
        {
            get { return _isLoadUpdatedClient; }
            set { _isLoadUpdatedClient = value; NotifyPropertyChanged("isLoadUpdatedClient"); }
        }

        private bool _isCommonClient;
        public bool isCommonClient
        {
            get { return _isCommonClient; }
            set { _isCommonClient = value; NotifyPropertyChanged("isCommonClient"); }
        }

        /// <summary>
        /// Nothing in this class copies the previous ShortClientId into this field; it changes only
        /// when it is set directly.
        /// </summary>
        private string _oldShortClientID;
        public string oldShortClientID
        {
            get { return _oldShortClientID; }
            set { _oldShortClientID = value; NotifyPropertyChanged("oldShortClientID"); }
        }

        private bool _isAdminClient;
        public bool isAdminClient
        {
            get { return _isAdminClient; }
            set { _isAdminClient = value; NotifyPropertyChanged("isAdminClient"); }
        }

        /// <summary>
        /// IsSelected is Pascal case while the flags above are lower case, so binding paths must
        /// use each property's exact spelling.
        /// </summary>
        private bool _IsSelected;
        public bool IsSelected
        {
            get { return _IsSelected; }
            set { _IsSelected = value; NotifyPropertyChanged("IsSelected"); }
        }
        private string _SerialNo;
        public string SerialNo
        {
            get { return _SerialNo; }
            set { _SerialNo = value; NotifyPropertyChanged("SerialNo"); }
        }

        private string _ShortClientId;
        public string ShortClientId
        {
            get { return _ShortClientId; }
            set { _ShortClientId = value; NotifyPropertyChanged("ShortClientId"); }
        }

        private string _CompleteClientId;
        public string CompleteClientId
        {
            get { return _CompleteClientId; }
            set { _CompleteClientId = value; NotifyPropertyChanged("CompleteClientId"); }
        }


        private string _FirstName;
        public string FirstName
        {
            get { return _FirstName; }
            set { _FirstName = value; NotifyPropertyChanged("FirstName"); }
        }

        private string _LastName;
        public string LastName
        {
            get { return _LastName; }
            set { _LastName = value; NotifyPropertyChanged("LastName"); }
        }
        /// <summary>
        /// Initialized to empty here and again in the constructor, so it never starts as null.
        /// </summary>
        private string _InstitutionName = "";
        public string InstitutionName
        {
            get { return _InstitutionName; }
            set { _InstitutionName = value; NotifyPropertyChanged("InstitutionName"); }
        }
        private string _ClientType;
        public string ClientType
        {
            get { return _ClientType; }
            set { _ClientType = value; NotifyPropertyChanged("ClientType"); }
        }

        private string _ClientStatus;
        public string ClientStatus
        {
            get { return _ClientStatus; }
            set { _ClientStatus = value; NotifyPropertyChanged("ClientStatus"); }
        }

        private string _MobileNumber;
        public string MobileNumber
        {
            get { return _MobileNumber; }
            set { _MobileNumber = value; NotifyPropertyChanged("MobileNumber"); }
        }

        private string _EmailID;
        public string EmailID
        {
            get { return _EmailID; }
            set { _EmailID = value; NotifyPropertyChanged("EmailID"); }
        }

        /// <summary>
        /// Each segment's code is a separate field with its own notification, so setting one leaves
        /// the others untouched.
        /// </summary>
        private string _CPCodeDerivative;
        public string CPCodeDerivative
        {
            get { return _CPCodeDerivative; }
            set { _CPCodeDerivative = value; NotifyPropertyChanged("CPCodeDerivative"); }
        }

        private string _CPCodeCurrency;
        public string CPCodeCurrency
        {
            get { return _CPCodeCurrency; }
            set { _CPCodeCurrency = value; NotifyPropertyChanged("CPCodeCurrency"); }
        }
        private string _CPCodeEquity;
        public string CPCodeEquity
        {
            get { return _CPCodeEquity; }
            set { _CPCodeEquity = value; NotifyPropertyChanged("CPCodeEquity"); }
        }

        private string _CPCodeCommodity;
        public string CPCodeCommodity
        {
            get { return _CPCodeCommodity; }
            set { _CPCodeCommodity = value; NotifyPropertyChanged("CPCodeCommodity"); }
        }

        private string _CPCodeEGR;
        public string CPCodeEGR
        {
            get { return _CPCodeEGR; }
            set { _CPCodeEGR = value; NotifyPropertyChanged("CPCodeEGR"); }
        }
        /// <summary>
        /// Assigns through the setters, so PropertyChanged is raised for both properties, but no
        /// handler can be attached yet during construction, so nobody receives those notifications.
        /// </summary>
        public ClientProfilingModel()
        {
            InstitutionName = "";
            Scheme = "";
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Does nothing when no handler is attached; otherwise it builds one event args object
        /// carrying the given name and passes this instance as the sender. By the
        /// INotifyPropertyChanged convention, an empty name means all properties changed, but every
        /// caller here passes an explicit name.
        /// </summary>
        private void NotifyPropertyChanged(string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
                PropertyChanged(this, e);
            }
        }

        /// <summary>
        /// Declared after the event, but like InstitutionName it starts as an empty string.
        /// </summary>
        private string _Scheme = "";
        public string Scheme
        {
            get { return _Scheme; }
            set { _Scheme = value; NotifyPropertyChanged("Scheme"); }
        }
    }
}
