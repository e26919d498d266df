/*
 * Holds one parent-instruction row for a batch: side, fund-manager and dealer identities, scrip,
 * quantity, price condition and price, remarks, account, the AUDFlag code and a clone marker. It
 * derives from BaseViewModel, but only BuySell raises a change notification. Every other property
 * is a silent field write, so a bound view keeps whatever value it first read and misses later
 * updates. Strings default to null, the long IDs and Quantity default to zero, and IsClone
 * defaults to false.
 */
using CommonFrontEnd.ViewModel;
using System.Windows;

namespace CommonFrontEnd.Model.Institution
{
    class ParentBatchModel : BaseViewModel
    {
        private string _BuySell = null;
        public string BuySell
        {
            set
            {
                _BuySell = value;
                // The field is written before the notification, so handlers that read BuySell see
                // the new value. The event fires even when the same value is assigned again.
                NotifyPropertyChanged("BuySell");
            }
            get
            {
                return _BuySell;
            }
        }
        /// <summary>
        /// The IDs are longs that default to zero, so a zero cannot be told apart from an ID that
        /// was never assigned.
        /// </summary>
        private long _FundManagerID = 0;
        public long FundManagerID
        {
            set
            {
                _FundManagerID = value;
            }
            get
            {
                return _FundManagerID;
            }
        }
        private string _FundManagerName = null;
        public string FundManagerName
        {
            set
            {
                _FundManagerName = value;
            }
            get
            {
                return _FundManagerName;
            }
        }
        /// <summary>
        /// Each party carries both a numeric ID and a separate internal-ID string, and nothing in
        /// this class keeps the two in step.
        /// </summary>
        private string _FundManagerInternalID = null;
        public string FundManagerInternalID
        {
            set
            {
                _FundManagerInternalID = value;
            }
            get
            {
                return _FundManagerInternalID;
            }
        }
        private long _DealerID = 0;
        public long DealerID
        {
            set
            {
                _DealerID = value;
            }
            get
            {
                return _DealerID;
            }
        }
        private string _DealerName = null;
        public string DealerName
        {
            set
            {
                _DealerName = value;
            }
            get
            {
                return _DealerName;
            }
        }
        private string _DealerInternalID = null;
        public string DealerInternalID
        {
            set
            {
                _DealerInternalID = value;
            }
            get
            {
                return _DealerInternalID;
            }
        }
        private string _UserInstID = null;
        public string UserInstID
        {
            set
            {
                _UserInstID = value;
            }
            get
            {
                return _UserInstID;
            }
        }
        private string _INSINCode = null;
        public string INSINCode
        {
            set
            {
                _INSINCode = value;
            }
            get
            {
                return _INSINCode;
            }
        }
        /// <summary>
        /// Quantity is numeric while ConditionPrice below is a string. Any price arithmetic must
        /// parse ConditionPrice first and handle null or non-numeric text.
        /// </summary>
        private long _Quantity = 0;
        public long Quantity
        {
            set
            {
                _Quantity = value;
            }
            get
            {
                return _Quantity;
            }
        }
        private string _PriceCondition = null;
        public string PriceCondition
        {
            set
            {
                _PriceCondition = value;
            }
            get
            {
                return _PriceCondition;
            }
        }
        private string _ConditionPrice = null;
        public string ConditionPrice
        {
            set
            {
                _ConditionPrice = value;
            }
            get
            {
                return _ConditionPrice;
            }
        }
        private string _BrokerRemarks = null;
        public string BrokerRemarks
        {
            set
            {
                _BrokerRemarks = value;
            }
            get
            {
                return _BrokerRemarks;
            }
        }
        private string _InternalRemarks = null;
        public string InternalRemarks
        {
            set
            {
                _InternalRemarks = value;
            }
            get
            {
                return _InternalRemarks;
            }
        }
        private string _Account = null;
        public string Account
        {
            set
            {
                _Account = value;
            }
            get
            {
                return _Account;
            }
        }
        /// <summary>
        /// AUDFlag is free text, and the setter accepts any value, including null.
        /// </summary>
        private string _AUDFlag = null;
        public string AUDFlag
        {
            set
            {
                _AUDFlag = value;
            }
            get
            {
                return _AUDFlag;
            }
        }

        private string _scripID;
        public string ScripID
        {
            get
            {
                return _scripID;
            }
            set
            {
                _scripID = value;
            }
        }

        /// <summary>
        /// IsClone defaults to false and nothing in this class sets it, so only callers mark a row
        /// as a copy.
        /// </summary>
        private bool _isClone = false;

        public bool IsClone
        {
            get { return _isClone; }
            set { _isClone = value; }
        }

       

    }
}
