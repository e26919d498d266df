/*
 * Carries one empanelled broker's row: identifiers, short name, value limit with backup copies,
 * status, type, exchange, rank, selection flag and usage figures. Properties that have backing
 * fields raise NotifyPropertyChanged under their own name when set. The auto-properties store
 * their values silently, so only the former refresh a bound view on change. The notifying setters
 * fire even when the new value equals the old one.
 */
using CommonFrontEnd.ViewModel;
using System;

namespace CommonFrontEnd.Model.Institution
{
    public class BrokerEmpanelmentModel : BaseViewModel
    {
        private string _BrokerEmpanelShortName;
        private long _valueLimit;
        /// <summary>
        /// No setter here copies ValueLimit or BrokerEmpanelShortName into these backup fields;
        /// they change only when a caller assigns BackupValueLimit or BackupShortName.
        /// </summary>
        private long _BackupvalueLimit;
        private string _BackupShortName;
        private short _selectedStatus;
        private short _selectedBrokerType;
        private int _selectedExchange;
        private int _Rank;
        private Boolean _Isselected;

        public int Identifier { get; set; }
        public string AUDFlag { get; set; }
        public int InstUserId { get; set; }
        public int BrokerId { get; set; }
        public string Exchange { get; set; }
        public string BrokerEmpanelShortName
        {
            get
            {
                return _BrokerEmpanelShortName;
            }
            set 
            {
                _BrokerEmpanelShortName = value;
                NotifyPropertyChanged("BrokerEmpanelShortName"); 
            }
        }
        public int DealerID { get; set; }
        public long ValueLimit
        {
            get { return _valueLimit; }
            set
            {
                _valueLimit = value;
                NotifyPropertyChanged("ValueLimit");
            }
        }

        public long BackupValueLimit
        {
            get { return _BackupvalueLimit; }
            set
            {
                _BackupvalueLimit = value;
                NotifyPropertyChanged("BackupValueLimit");
            }
        }

        public string BackupShortName
        {
            get
            {
                return _BackupShortName;
            }
            set
            {
                _BackupShortName = value;
                NotifyPropertyChanged("BackupShortName");
            }
        }

        /// <summary>
        /// The lower-case names selectedStatus, selectedBrokerType, selectedExchange and Isselected
        /// are used exactly as they are in the notification strings. A binding listens for that
        /// exact text, so renaming the property without changing the literal stops its updates.
        /// </summary>
        public short selectedStatus
        {
            get { return _selectedStatus; }
            set
            {
                _selectedStatus = value;
                NotifyPropertyChanged("selectedStatus");
            }
        }
        public short selectedBrokerType
        {
            get { return _selectedBrokerType; }
            set
            {
                _selectedBrokerType = value;
                NotifyPropertyChanged("selectedBrokerType");
            }
        }
        public int selectedExchange
        {
            get { return _selectedExchange; }
            set
            {
                _selectedExchange = value;
                NotifyPropertyChanged("selectedExchange");
            }
        }
        public int Rank
        {
            get { return _Rank; }
            set
            {
                _Rank = value;
                NotifyPropertyChanged("Rank");
            }
        }
        /// <summary>
        /// InstructionCount, InstructionValue, UtilizedLimit and BalancedLimit are plain
        /// auto-properties. Nothing here computes the limits from ValueLimit, so any relation
        /// between them comes from whoever fills the object.
        /// </summary>
        public long InstructionCount { get; set; }
        public long InstructionValue { get; set; }
        public string SebiRegNo { get; set; }
        public string BrokerName { get; set; }
        public short EmpaneledBrokerStatus { get; set; }
        public short EmpaneledBrokerType { get; set; }
        public string strEmpaneledBrokerStatus { get; set; }
        public string strEmpaneledBrokerType { get; set; }
        public long UtilizedLimit { get; set; }
        public long BalancedLimit { get; set; }
        /// <summary>
        /// These double forms of the balanced and utilized limits are stored apart from the long
        /// ones, and setting one pair does not update the other.
        /// </summary>
        public double BalancedLimitDetails { get; set; }
        public double UtilizedLimitDetails { get; set; }
        public int LoginStatusCount { get; set; }
        public string LoginStatus { get; set; }
        public Boolean Isselected
        {
            get { return _Isselected; }
            set
            {
                _Isselected = value;
                NotifyPropertyChanged("Isselected");
            }
        }
    }
}
