/*
 * Holds one client row for the entitlement admin screens. The five CP code properties and
 * shortClientID raise change notifications through BaseViewModel, so bound views refresh when they
 * change. All other properties are plain fields, so a change after binding does not show until the
 * view reads them again. The constructor sets InstitutionName and Scheme to empty strings, while
 * the other strings start as null.
 */
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.Model.Admin
{
    public class ClientEntitlementModel : BaseViewModel
    {
        private string _CpCodeDerivative;
        /// <summary>
        /// The notification text must match the property name exactly ("CPCodeDerivative"), not the
        /// field name, which is cased differently.
        /// </summary>
        public string CPCodeDerivative
        {
            get { return _CpCodeDerivative; }
            set
            {
                _CpCodeDerivative = value;
                NotifyPropertyChanged("CPCodeDerivative");
            }
        }

        private string _CpCodeEquity;
        public string CpCodeEquity
        {
            get { return _CpCodeEquity; }
            set
            {
                _CpCodeEquity = value;
                NotifyPropertyChanged("CpCodeEquity");
            }
        }
        private string _CpCodeCurrency;
        public string CpCodeCurrency
        {
            get { return _CpCodeCurrency; }
            set
            {
                _CpCodeCurrency = value;
                NotifyPropertyChanged("CpCodeCurrency");
            }
        }
        private string _CPCodeCommodity;
        public string CPCodeCommodity
        {
            get { return _CPCodeCommodity; }
            set
            {
                _CPCodeCommodity = value;
                NotifyPropertyChanged("CPCodeCommodity");
            }
        }
        private string _CPCodeEGR;
        public string CPCodeEGR
        {
            get { return _CPCodeEGR; }
            set
            {
                _CPCodeEGR = value;
                NotifyPropertyChanged("CPCodeEGR");
            }
        }


        private string _shortClientID;
        /// <summary>
        /// The name starts in lowercase, and the notified name keeps that casing. Bindings must use
        /// "shortClientID".
        /// </summary>
        public string shortClientID
        {
            get { return _shortClientID; }
            set
            {
                _shortClientID = value;
                NotifyPropertyChanged("shortClientID");
            }
        }

        private string _ClientID;
        /// <summary>
        /// Raises no change notification, unlike the CP codes above.
        /// </summary>
        public string ClientID
        {
            get { return _ClientID; }
            set { _ClientID = value; }
        }

        private int _ClientIdIdSort;
        /// <summary>
        /// Integer value kept next to the string ids and set separately. Nothing in this class
        /// derives it from ClientID.
        /// </summary>
        public int ClientIdIdSort
        {
            get { return _ClientIdIdSort; }
            set { _ClientIdIdSort = value; }
        }


        private string _FNAme;
        public string FNAme
        {
            get { return _FNAme; }
            set { _FNAme = value; }
        }

        private string _LName;
        public string LName
        {
            get { return _LName; }
            set { _LName = value; }
        }

        private string _Clienttype;
        public string Clienttype
        {
            get { return _Clienttype; }
            set { _Clienttype = value; }
        }

        private string _Status;
        public string Status
        {
            get { return _Status; }
            set { _Status = value; }
        }

        private string _Mobile;
        public string Mobile
        {
            get { return _Mobile; }
            set { _Mobile = value; }
        }

        private string _EmailAdress;
        public string EmailAdress
        {
            get { return _EmailAdress; }
            set { _EmailAdress = value; }
        }

        private string _Mappedtraders;
        /// <summary>
        /// A single string. This class does not split it into separate traders.
        /// </summary>
        public string Mappedtraders
        {
            get { return _Mappedtraders; }
            set { _Mappedtraders = value; }
        }


        private string _InstitutionName;
        public string InstitutionName
        {
            get { return _InstitutionName; }
            set { _InstitutionName = value; }
        }

        private string _Scheme;
        public string Scheme
        {
            get { return _Scheme; }
            set { _Scheme = value; }
        }

        /// <summary>
        /// Example: a new model shows InstitutionName and Scheme as "", but FNAme or Mobile as
        /// null, so callers should check those for null.
        /// </summary>
        public ClientEntitlementModel()
        {
            InstitutionName = "";
            Scheme = "";
        }
    }
}
