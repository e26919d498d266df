/*
 * Holds one allocation row for data binding, raising a change notification through the inherited
 * NotifyPropertyChanged whenever a bound property is assigned. Condition price and quantity arrive
 * as text. Their setters parse that text into the decimal companions ConditionPriceSort and
 * QuantitySortParent, so the values can be ordered as numbers rather than as strings. The text and
 * decimal values move together only through the string setters; assigning a decimal companion
 * directly leaves the text unchanged.
 */
using CommonFrontEnd.ViewModel;
using System;

namespace CommonFrontEnd.Model.Institution
{
    class AllocationModel : BaseViewModel
    {
        /// <summary>
        /// Plain auto-property that, unlike the others, raises no change notification, so a bound
        /// view will not refresh when only this value changes.
        /// </summary>
        public Int16 ReplyCode_s { get; set; }

        private Int32 _parentInstructionID;
        public Int32 ParentInstructionID
        {
            get { return _parentInstructionID; }
            set
            {
                _parentInstructionID = value;
                NotifyPropertyChanged("ParentInstructionID");
            }
        }

        private string _scripID;
        public string ScripID
        {
            get { return _scripID; }
            set
            {
                _scripID = value;
                NotifyPropertyChanged("ScripID");
            }
        }

        private String _buyOrSell;
        public String BuyOrSell
        {
            get { return _buyOrSell; }
            set
            {
                _buyOrSell = value;
                NotifyPropertyChanged("BuyOrSell");
            }
        }

        private String _conditionPrice;
        public String ConditionPrice
        {
            get { return _conditionPrice; }
            set
            {
                _conditionPrice = value;
                // A null price skips parsing, so ConditionPriceSort keeps its previous value. Any
                // other text goes through Convert.ToDecimal under the current culture: "105.25"
                // becomes 105.25m, while empty or non-numeric text throws FormatException after
                // the field has already been stored.
                if (ConditionPrice != null)
                {
                    ConditionPriceSort = Convert.ToDecimal(ConditionPrice);
                }
                NotifyPropertyChanged("ConditionPrice");
            }
        }

        private decimal _ConditionPriceSort;

        public decimal ConditionPriceSort
        {
            get { return _ConditionPriceSort; }
            set { _ConditionPriceSort = value; NotifyPropertyChanged("ConditionPriceSort"); }
        }

        private String _Value;
        public String Value
        {
            get { return _Value; }
            set { _Value = value; NotifyPropertyChanged("Value"); }
        }

        private String _account;
        public String Account
        {
            get { return _account; }
            set
            {
                _account = value;
                NotifyPropertyChanged("Account");
            }
        }

        private string _quantity;
        public string Quantity
        {
            get { return _quantity; }
            set
            {
                _quantity = value;
                // Same rule as ConditionPrice: null keeps the old QuantitySortParent, "250" yields
                // 250m, and text that is not a number throws before the Quantity notification is
                // raised.
                if (Quantity != null)
                    QuantitySortParent = Convert.ToDecimal(Quantity);
                NotifyPropertyChanged("Quantity");
            }
        }

        private decimal _QuantitySortParent;

        public decimal QuantitySortParent
        {
            get { return _QuantitySortParent; }
            set { _QuantitySortParent = value; NotifyPropertyChanged("QuantitySortParent"); }
        }


        /// <summary>
        /// Kept only as text, with no decimal companion, unlike Quantity.
        /// </summary>
        private string _BalanceQuantity;
        public string BalanceQuantity
        {
            get { return _BalanceQuantity; }
            set { _BalanceQuantity = value; NotifyPropertyChanged("BalanceQuantity"); }
        }

        /// <summary>
        /// Held as a 64-bit integer rather than text, so it needs no parsing step.
        /// </summary>
        private Int64 _tradedQuantity;
        public Int64 TradedQuantity
        {
            get { return _tradedQuantity; }
            set
            {
                _tradedQuantity = value;
                NotifyPropertyChanged("TradedQuantity");
            }
        }


        private string _SchemeName;
        public string SchemeName
        {
            get { return _SchemeName; }
            set { _SchemeName = value; NotifyPropertyChanged("SchemeName"); }
        }

        private String _lastUpdated;
        public String LastUpdated
        {
            get { return _lastUpdated; }
            set { _lastUpdated = value; NotifyPropertyChanged("LastUpdated"); }
        }

        private String _AbsoluteQuantity;
        public String AbsoluteQuantity
        {
            get { return _AbsoluteQuantity; }
            set { _AbsoluteQuantity = value; NotifyPropertyChanged("AbsoluteQuantity"); }
        }

    }

}
