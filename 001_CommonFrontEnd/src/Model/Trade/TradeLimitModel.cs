/*
 * Holds limit values for three groups, named by the Eq, Der and Curr prefixes, as bindable
 * properties. The txt properties keep strings, and the chk properties (and ckkBlockDeal) keep
 * bools. Each setter stores its value and then calls NotifyPropertyChanged, inherited from
 * BaseViewModel, with the property's own name. Nothing here parses, validates, totals or links the
 * values, so related figures stay consistent only if the code that assigns them keeps them so.
 */
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.Model.Trade
{
    /// <summary>
    /// Has no access modifier, so it is internal and usable only within its own assembly. All of
    /// its state is the backing fields below, and each field changes only through its property.
    /// </summary>
    class TradeLimitModel:BaseViewModel
    {
        private string _txtEqGrossBuy;

        /// <summary>
        /// Stored as raw text. An empty, null or non-numeric string is kept as it is, so any code
        /// that reads it as a number must parse it and handle failure itself.
        /// </summary>
        public string txtEqGrossBuy
        {
            get { return _txtEqGrossBuy; }
            set
            {
                _txtEqGrossBuy = value;
                this.NotifyPropertyChanged("txtEqGrossBuy");
            }
        }

        private string _txtEqGrossSell;

        public string txtEqGrossSell
        {
            get { return _txtEqGrossSell; }
            set
            {
                _txtEqGrossSell = value;
                this.NotifyPropertyChanged("txtEqGrossSell");
            }
        }

        private string _txtEqTotalNetValue;

        /// <summary>
        /// Neither net value property is computed from the gross buy and sell figures. Each changes
        /// only when assigned, so the four Eq amounts can disagree.
        /// </summary>
        public string txtEqTotalNetValue
        {
            get { return _txtEqTotalNetValue; }
            set
            {
                _txtEqTotalNetValue = value;
                this.NotifyPropertyChanged("txtEqTotalNetValue");
            }
        }

        private string _txtEqCurrentNetValue;

        public string txtEqCurrentNetValue
        {
            get { return _txtEqCurrentNetValue; }
            set
            {
                _txtEqCurrentNetValue = value;
                this.NotifyPropertyChanged("txtEqCurrentNetValue");
            }
        }

        /// <summary>
        /// A bool that defaults to false. Setting it has no effect in this class on the quantity
        /// limit strings that follow.
        /// </summary>
        private bool _chkUnrestrictedGrpLimit;

        public bool chkUnrestrictedGrpLimit
        {
            get { return _chkUnrestrictedGrpLimit; }
            set
            {
                _chkUnrestrictedGrpLimit = value;
                this.NotifyPropertyChanged("chkUnrestrictedGrpLimit");
            }
        }

        private string _txtEqBuyNetQtyLimit;

        public string txtEqBuyNetQtyLimit
        {
            get { return _txtEqBuyNetQtyLimit; }
            set
            {
                _txtEqBuyNetQtyLimit = value;
                this.NotifyPropertyChanged("txtEqBuyNetQtyLimit");
            }
        }

        private string _txtEqSellNetQtyLimit;

        public string txtEqSellNetQtyLimit
        {
            get { return _txtEqSellNetQtyLimit; }
            set
            {
                _txtEqSellNetQtyLimit = value;
                this.NotifyPropertyChanged("txtEqSellNetQtyLimit");
            }
        }

        /// <summary>
        /// chk4L and chk6L are separate bools, and nothing makes them exclusive, so both can be
        /// true at once.
        /// </summary>
        private bool _chk4L;

        public bool chk4L
        {
            get { return _chk4L; }
            set
            {
                _chk4L = value;
                this.NotifyPropertyChanged("chk4L");
            }
        }

        private bool _chk6L;

        public bool chk6L
        {
            get { return _chk6L; }
            set
            {
                _chk6L = value;
                this.NotifyPropertyChanged("chk6L");
            }
        }

        private bool _chkAuction;

        public bool chkAuction
        {
            get { return _chkAuction; }
            set
            {
                _chkAuction = value;
                this.NotifyPropertyChanged("chkAuction");
            }
        }

        private bool _chkOddLot;

        public bool chkOddLot
        {
            get { return _chkOddLot; }
            set
            {
                _chkOddLot = value;
                this.NotifyPropertyChanged("chkOddLot");
            }
        }

        private bool _ckkBlockDeal;

        /// <summary>
        /// The notification passes the exact name ckkBlockDeal, so any binding to this flag must
        /// use that spelling.
        /// </summary>
        public bool ckkBlockDeal
        {
            get { return _ckkBlockDeal; }
            set
            {
                _ckkBlockDeal = value;
                this.NotifyPropertyChanged("ckkBlockDeal");
            }
        }

        private bool _chkInstTrading;

        public bool chkInstTrading
        {
            get { return _chkInstTrading; }
            set
            {
                _chkInstTrading = value;
                this.NotifyPropertyChanged("chkInstTrading");
            }
        }

        /// <summary>
        /// The Der strings follow the same rules as the Eq strings: raw text, no parsing and no
        /// link between the fields.
        /// </summary>
        private string _txtDerGrossBuy;

        public string txtDerGrossBuy
        {
            get { return _txtDerGrossBuy; }
            set
            {
                _txtDerGrossBuy = value;
                this.NotifyPropertyChanged("txtDerGrossBuy");
            }
        }

        private string _txtDerGrossSell;

        public string txtDerGrossSell
        {
            get { return _txtDerGrossSell; }
            set
            {
                _txtDerGrossSell = value;
                this.NotifyPropertyChanged("txtDerGrossSell");
            }
        }

        private string _txtDerTotlNetValue;

        /// <summary>
        /// The name is spelled Totl here and in the notification string, and a binding path must
        /// match it exactly.
        /// </summary>
        public string txtDerTotlNetValue
        {
            get { return _txtDerTotlNetValue; }
            set
            {
                _txtDerTotlNetValue = value;
                this.NotifyPropertyChanged("txtDerTotlNetValue");
            }
        }

        private string _txtDerCurNetValue;

        public string txtDerCurNetValue
        {
            get { return _txtDerCurNetValue; }
            set
            {
                _txtDerCurNetValue = value;
                this.NotifyPropertyChanged("txtDerCurNetValue");
            }
        }

        /// <summary>
        /// txtDerBuy and txtDerSell are separate from txtDerGrossBuy and txtDerGrossSell; setting
        /// one pair leaves the other unchanged.
        /// </summary>
        private string _txtDerBuy;

        public string txtDerBuy
        {
            get { return _txtDerBuy; }
            set
            {
                _txtDerBuy = value;
                this.NotifyPropertyChanged("txtDerBuy");
            }
        }

        private string _txtDerSell;

        public string txtDerSell
        {
            get { return _txtDerSell; }
            set
            {
                _txtDerSell = value;
                this.NotifyPropertyChanged("txtDerSell");
            }
        }

        private string _txtCurrGrossBuy;

        /// <summary>
        /// The Curr group follows the same pattern, and every setter calls NotifyPropertyChanged
        /// without comparing the old and new text.
        /// </summary>
        public string txtCurrGrossBuy
        {
            get { return _txtCurrGrossBuy; }
            set
            {
                _txtCurrGrossBuy = value;
                this.NotifyPropertyChanged("txtCurrGrossBuy");
            }
        }

        private string _txtCurrGrossSell;

        public string txtCurrGrossSell
        {
            get { return _txtCurrGrossSell; }
            set
            {
                _txtCurrGrossSell = value;
                this.NotifyPropertyChanged("txtCurrGrossSell");
            }
        }

        private string _txtCurrTotlNetValue;

        public string txtCurrTotlNetValue
        {
            get { return _txtCurrTotlNetValue; }
            set
            {
                _txtCurrTotlNetValue = value;
                this.NotifyPropertyChanged("txtCurrTotlNetValue");
            }
        }

        private string _txtCurrCurentNetValue;

        /// <summary>
        /// Spelled Curent, and the notification uses that same spelling, so bindings must too.
        /// </summary>
        public string txtCurrCurentNetValue
        {
            get { return _txtCurrCurentNetValue; }
            set
            {
                _txtCurrCurentNetValue = value;
                this.NotifyPropertyChanged("txtCurrCurentNetValue");
            }
        }

        private string _txtCurrBuy;

        /// <summary>
        /// As with the Der pair, txtCurrBuy and txtCurrSell are not tied to the Curr gross figures.
        /// </summary>
        public string txtCurrBuy
        {
            get { return _txtCurrBuy; }
            set
            {
                _txtCurrBuy = value;
                this.NotifyPropertyChanged("txtCurrBuy");
            }
        }

        private string _txtCurrSell;

        public string txtCurrSell
        {
            get { return _txtCurrSell; }
            set
            {
                _txtCurrSell = value;
                this.NotifyPropertyChanged("txtCurrSell");
            }
        }
    }
}
