/*
 * Backs one editable parent-instruction row in a quick-split grid, with exchange choices for each
 * row. Constructing a row fills ExchangeList with three fixed choices. Setting TotalValue raises
 * its own change notification and then tells the shared ParentQuickSplitVM instance to react, so
 * every row is coupled to that singleton. Quantity, TotalValue and the LTPs are held as text, so
 * callers do all parsing and formatting.
 */
namespace CommonFrontEnd.Model.Institution
{
    using CommonFrontEnd.ViewModel;
    using System.Collections.ObjectModel;
    using CommonFrontEnd.Common;
    using CommonFrontEnd.ViewModel.Institution;
    using static CommonFrontEnd.Common.Enumerations;
    /// <summary>
    /// Row model for a parent instruction in the quick split view. InstructionStatus,
    /// ConditionPrice, Quantity, TotalValue, ZalvitroLTP, Account and the exchange selections notify.
    /// ListedExch, BuyOrSell, ScripID, ScripCode, NseLTP and the IDs do not, so a bound view misses
    /// later changes to those.
    /// </summary>
    public class ParentQuickSplitModel : BaseViewModel
    {
        private string _ListedExch = null;
        private string _DisplayListedExch = null;
        private string _BuyOrSell = null;
        private string _instructionStatus = null;
        private string _conditionPrice = null;
        private int _parentInstructionId;
        private string _scripID = null;
        private string _scripcode = null;
        private string _quantity = null;
        private string _UserInstId = null;
        private string _totalValue = null;
        private string _ZalvitroLTP = null;
        private string _NseLTP = null;
        private string _account = null;
        private string _selectedExchange = null;
        private string _executeExchange = null;
        /// <summary>
        /// Field initializers run before the constructor body, so the Exchangelist call in the
        /// constructor always has a non-null collection to add to.
        /// </summary>
        private ObservableCollection<string> _ExchangeList = new ObservableCollection<string>();
        /// <summary>
        /// This visibility flag is a string taken from ConstantMessages.Visible rather than a
        /// Visibility value, and every new row starts with it.
        /// </summary>
        private string _isExecuteExchangeVisible = ConstantMessages.Visible;
        public ParentQuickSplitModel()
        {
            // Because this runs for each instance, every new row starts with the entries BOTH,
            // ZALVITRO and NSE in that order.
            Exchangelist();
        }
        public string ListedExch
        {
            set
            {
                _ListedExch = value;
            }
            get
            {
                return _ListedExch;
            }
        }
        public string DisplayListedExch
        {
            set
            {
                _DisplayListedExch = value;
            }
            get
            {
                return _DisplayListedExch;
            }
        }
        public string BuyOrSell
        {
            set
            {
                _BuyOrSell = value;
            }
            get
            {
                return _BuyOrSell;
            }
        }
        /// <summary>
        /// The notifying setters raise the event on every assignment with no equality check, so
        /// re-assigning the same value still refreshes bound cells.
        /// </summary>
        public string InstructionStatus
        {
            set
            {
                _instructionStatus = value;
                NotifyPropertyChanged("InstructionStatus");
            }
            get
            {
                return _instructionStatus;
            }
        }
        public string ConditionPrice
        {
            set
            {
                _conditionPrice = value;
                NotifyPropertyChanged("ConditionPrice");
            }
            get
            {
                return _conditionPrice;
            }
        }
        /// <summary>
        /// ParentInstructionID is an int that stays 0 until assigned and is set without
        /// notification.
        /// </summary>
        public int ParentInstructionID
        {
            set
            {
                _parentInstructionId = value;
            }
            get
            {
                return _parentInstructionId;
            }
        }
        public string ScripID
        {
            set
            {
                _scripID = value;
            }
            get
            {
                return _scripID;
            }
        }

        public string ScripCode
        {
            set
            {
                _scripcode = value;
            }
            get
            {
                return _scripcode;
            }
        }
        public string Quantity
        {
            set
            {
                _quantity = value;
                NotifyPropertyChanged("Quantity");
            }
            get
            {
                return _quantity;
            }
        }
        public string UserInstId
        {
            set
            {
                _UserInstId = value;
            }
            get
            {
                return _UserInstId;
            }
        }
        public string TotalValue
        {
            set
            {
                _totalValue = value;
                NotifyPropertyChanged("TotalValue");
                // This runs after the field is stored and after the row's own notification, so
                // TotalValueChanged sees this row's new total. It runs on every assignment,
                // including the first one while a row is being filled. It therefore needs
                // ParentQuickSplitVM.GetInstance to be reachable whenever any row's total is set.
                ParentQuickSplitVM.GetInstance.TotalValueChanged();
            }
            get
            {
                return _totalValue;
            }
        }
        public string ZalvitroLTP
        {
            set
            {
                _ZalvitroLTP = value;
                NotifyPropertyChanged("ZalvitroLTP");
            }
            get
            {
                return _ZalvitroLTP;
            }
        }
        public string NseLTP
        {
            set
            {
                _NseLTP = value;
            }
            get
            {
                return _NseLTP;
            }
        }
        public string Account
        {
            set
            {
                _account = value;
                NotifyPropertyChanged("Account");
            }
            get
            {
                return _account;
            }
        }
        public ObservableCollection<string> ExchangeList
        {
            set
            {
                // Replacing the collection swaps in the caller's instance as it is. The three
                // default choices are not re-added, and the previous collection and its entries
                // are dropped.
                _ExchangeList = value;              
                NotifyPropertyChanged("ExchangeList");
            }
            get
            {
                return _ExchangeList;
            }
           
        }
        /// <summary>
        /// Appends without clearing, so a second call adds BOTH, ZALVITRO and NSE again.
        /// </summary>
        public void Exchangelist()
        {
            ExchangeList.Add("BOTH");
            ExchangeList.Add("ZALVITRO");
            ExchangeList.Add("NSE");
        }
        /// <summary>
        /// selectedExchange and executeExchange are separate fields, and setting one never changes
        /// the other.
        /// </summary>
        public string selectedExchange
        {
            set
            {
                _selectedExchange = value;
                NotifyPropertyChanged("selectedExchange");
            }
            get
            {
                return _selectedExchange;
            }
        }
        public string executeExchange
        {
            set
            {
                _executeExchange = value;
                NotifyPropertyChanged("executeExchange");
            }
            get
            {
                return _executeExchange;
            }
        }
        public string isExecuteExchangeVisible
        {
            set
            {
                _isExecuteExchangeVisible = value;
                NotifyPropertyChanged("isExecuteExchangeVisible");
            }
            get
            {
                return _isExecuteExchangeVisible;
            }
        }

    }

}
