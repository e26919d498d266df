/*
 * Holds one trader row for the entitlement admin screens: ids, branch, group, client-view and
 * order-rights text, and a set of allow flags. Setting each allow bool also stores a "Y" or "N"
 * copy in the matching "_s" string. The strings have their own setters, and those do not update
 * the bools, so the mirror holds only when the bool property is the one assigned. gClientViewAT
 * converts the ClientViewAT text into "All" or "Individual". No setter raises a change
 * notification.
 */
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.Model.Admin
{
    public class TraderEntitlementModel : BaseViewModel
    {
        private string _TraderId;
        public string TraderId
        {
            get { return _TraderId; }
            set { _TraderId = value; }
        }

        private int _TraderIdSort;
        /// <summary>
        /// Integer value kept next to the string TraderId. It is set separately, not derived from
        /// TraderId here.
        /// </summary>
        public int TraderIdSort
        {
            get { return _TraderIdSort; }
            set { _TraderIdSort = value; }
        }

        private string _Branch;
        public string Branch
        {
            get { return _Branch; }
            set { _Branch = value; }
        }

        private string _TraderGroup;
        public string TraderGroup
        {
            get { return _TraderGroup; }
            set { _TraderGroup = value; }
        }

        private string _ClientView;
        public string ClientView
        {
            get { return _ClientView; }
            set
            {
                _ClientView = value;
            }
        }

        private string _OrderRights;
        public string OrderRights
        {
            get { return _OrderRights; }
            set
            {
                _OrderRights = value;
            }
        }

        private string _ClientViewAT;
        /// <summary>
        /// Raw text that gClientViewAT reads. Only the exact values "All Clients" and "Only Mapped
        /// Clients" are converted.
        /// </summary>
        public string ClientViewAT
        {
            get { return _ClientViewAT; }
            set
            {
                _ClientViewAT = value;
            }
        }

        private string _gClientViewAT;
        public string gClientViewAT
        {
            // Recomputed from ClientViewAT on each read. Any other text, including a different
            // letter case, returns whatever the field last held, which is null on a new object.
            get
            {
                if (_ClientViewAT == "All Clients")
                    _gClientViewAT = "All";
                if (_ClientViewAT == "Only Mapped Clients")
                    _gClientViewAT = "Individual";
                return _gClientViewAT;
            }
            set
            {                
                // The value assigned is ignored. The setter only recomputes from ClientViewAT. For
                // example, assigning "X" while ClientViewAT is "Only Mapped Clients" stores
                // "Individual".
                if (_ClientViewAT == "All Clients")
                    _gClientViewAT = "All";
                else if (_ClientViewAT == "Only Mapped Clients")
                    _gClientViewAT = "Individual";
            }
        }

        private bool _FourLAllow;
        public bool FourLAllow
        {
            get { return _FourLAllow; }
            set
            {
                _FourLAllow = value;
                // Example: FourLAllow = true sets FourLAllow_s to "Y", and false sets "N".
                FourLAllow_s = value ? "Y" : "N";
            }
        }

        private string _FourLAllow_s;
        /// <summary>
        /// Null until FourLAllow is assigned at least once, even though the bool already reads
        /// false.
        /// </summary>
        public string FourLAllow_s
        {
            get { return _FourLAllow_s; }
            set
            {
                _FourLAllow_s = value;
            }
        }

        private bool _SixLAllow;
        public bool SixLAllow
        {
            get { return _SixLAllow; }
            set
            {
                _SixLAllow = value;
                SixLAllow_s = value ? "Y" : "N";
            }
        }

        private string _SixLAllow_s;
        public string SixLAllow_s
        {
            get { return _SixLAllow_s; }
            set
            {
                _SixLAllow_s = value;
            }
        }

        private string _filler;
        /// <summary>
        /// Plain text store with no link to any other property.
        /// </summary>
        public string filler
        {
            get { return _filler; }
            set
            {
                _filler = value;
            }
        }


        private bool _AuctionAllow;
        public bool AuctionAllow
        {
            get { return _AuctionAllow; }
            set
            {
                _AuctionAllow = value;
                // The same mirroring as FourLAllow: true gives "Y" and false gives "N".
                AuctionAllow_s = value ? "Y" : "N";
            }
        }

        private string _AuctionAllow_s;
        public string AuctionAllow_s
        {
            get { return _AuctionAllow_s; }
            set
            {
                _AuctionAllow_s = value;
            }
        }


        private bool _BlockDealAllow;
        public bool BlockDealAllow
        {
            get { return _BlockDealAllow; }
            set
            {
                _BlockDealAllow = value;
                // Keeps BlockDealAllow_s in step only when this bool setter is used.
                BlockDealAllow_s = value ? "Y" : "N";
            }
        }

        private string _BlockDealAllow_s;
        public string BlockDealAllow_s
        {
            get { return _BlockDealAllow_s; }
            set
            {
                _BlockDealAllow_s = value;
            }
        }

        private bool _ODDlotAllow;
        public bool ODDlotAllow
        {
            get { return _ODDlotAllow; }
            set
            {
                _ODDlotAllow = value;
                // Assigning ODDlotAllow_s directly leaves this bool unchanged.
                ODDlotAllow_s = value ? "Y" : "N";
            }
        }

        private string _ODDlotAllow_s;
        public string ODDlotAllow_s
        {
            get { return _ODDlotAllow_s; }
            set
            {
                _ODDlotAllow_s = value;
            }
        }

        private bool _InstTradingAllow;
        public bool InstTradingAllow
        {
            get { return _InstTradingAllow; }
            set
            {
                _InstTradingAllow = value;
                // Mirrors the bool into InstTradingAllow_s as "Y" or "N".
                InstTradingAllow_s = value ? "Y" : "N";
            }
        }

        private string _InstTradingAllow_s;
        public string InstTradingAllow_s
        {
            get { return _InstTradingAllow_s; }
            set
            {
                _InstTradingAllow_s = value;
            }
        }

        private bool _NotApplicable;
        public bool NotApplicable
        {
            get { return _NotApplicable; }
            set
            {
                _NotApplicable = value;
                // Follows the same pattern. This class does not clear the other allow flags when
                // this one is set.
                NotApplicable_s = value ? "Y" : "N";
            }
        }

        private string _NotApplicable_s;
        public string NotApplicable_s
        {
            get { return _NotApplicable_s; }
            set
            {
                _NotApplicable_s = value;
            }
        }
    }
}
