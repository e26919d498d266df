/*
 * Holds the inputs of one advance order entry as text, plus a Reply string, for data binding.
 * Every property is a string over a private field, and each setter stores the value and then
 * passes the property's own name to NotifyPropertyChanged inherited from BaseViewModel. No setter
 * validates, trims or parses its value, so quantity and price stay exactly as given and any
 * conversion is left to whoever reads them.
 */
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.Model.Order
{
    public class AdvanceOrderViewModel : BaseViewModel
    {
        /// <summary>
        /// All fields start as null and stay null until their setter runs, so readers must handle
        /// null as well as empty or non-numeric text.
        /// </summary>
        private string _buyerOrSeller;
        private string _scripCodeId;
        private string _quantity;
        private string _disclosedQuantity;
        private string _price;
        private string _clientId;
        private string _clientType;
        private string _retaintionType;
        private string _reply;

        public string BuyerOrSeller
        {
            get 
            {
                return _buyerOrSeller;
            }
            set 
            {
                _buyerOrSeller = value;
                // The literal passed here has to match the property name exactly; a rename that
                // misses this string leaves notifications under the old name.
                NotifyPropertyChanged("BuyerOrSeller");
            }
        }

        public string ScripCodeId
        {
            get 
            {
                return _scripCodeId;
            }
            set 
            {
                _scripCodeId = value;
                NotifyPropertyChanged("ScripCodeId");
            }
        }

        public string Quantity
        {
            get 
            {
                return _quantity;
            }
            set 
            {
                _quantity = value;
                // Quantity is kept as text with no range or format check, so a value such as "abc"
                // or "-5" is stored as is.
                NotifyPropertyChanged("Quantity");
            }
        }

        public string DisclosedQuantity
        {
            get 
            {
                return _disclosedQuantity;
            }
            set 
            {
                _disclosedQuantity = value;
                NotifyPropertyChanged("DisclosedQuantity");
            }
        }

        public string Price
        {
            get 
            {
                return _price;
            }
            set 
            {
                _price = value;
                NotifyPropertyChanged("Price");
            }
        }

        public string ClientId
        {
            get 
            {
                return _clientId;
            }
            set 
            {
                _clientId = value;
                NotifyPropertyChanged("ClientId");
            }
        }

        public string ClientType
        {
            get 
            {
                return _clientType;
            }
            set 
            {
                _clientType = value;
                NotifyPropertyChanged("ClientType");
            }
        }

        public string RetaintionType
        {
            get 
            {
                return _retaintionType;
            }
            set 
            {
                _retaintionType = value;
                NotifyPropertyChanged("RetaintionType");
            }
        }

        public string Reply
        {
            get 
            {
                return _reply;
            }
            set 
            {
                _reply = value;
                NotifyPropertyChanged("Reply");
            }
        }
    }
}
