/*
 * Describes one executed trade row: side, scrip, quantity, price, trade and order identifiers,
 * time, client details and exchange. Each setter stores its value. Every property except BuyOrSell
 * also raises NotifyPropertyChanged under its own name, so a bound grid refreshes those cells when
 * they change.
 */
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.Model.Institution
{
    public class InstructionTradesModel : BaseViewModel
    {
        private string _BuyOrSell ;
        private string _ScripID ;
        private int _Quantity ;
        private string _Price ;
        private uint _TradeID ;
        private string _Time ;
        private string _ClientType ;
        private string _ClientID ;
        private string _CPCode ;
        private ulong _OrderID ;
        private string _Exchange;

        /// <summary>
        /// BuyOrSell has no notification call, so changing it after the row is shown does not
        /// refresh a bound view until the value is read again.
        /// </summary>
        public string BuyOrSell
        {
            get { return _BuyOrSell; }
            set { _BuyOrSell = value; }
        }

        public string ScripID
        {
            get { return _ScripID; }
            set
            {
                _ScripID = value;
                NotifyPropertyChanged("ScripID");
            }
        }

        public int Quantity
        {
            get { return _Quantity; }
            set
            {
                _Quantity = value;
                NotifyPropertyChanged("Quantity");
            }
        }

        /// <summary>
        /// Price and Time are strings stored exactly as given with no parsing, so their format is
        /// fixed by the code that fills them.
        /// </summary>
        public string Price
        {
            get { return _Price; }
            set
            {
                _Price = value;
                NotifyPropertyChanged("Price");
            }
        }

        /// <summary>
        /// TradeID is uint and OrderID is ulong, so neither can hold a negative value. Assigning
        /// one from a signed source needs an explicit cast, which in an unchecked context wraps -1
        /// into the type's largest value.
        /// </summary>
        public uint TradeID
        {
            get { return _TradeID; }
            set
            {
                _TradeID = value;
                NotifyPropertyChanged("TradeID");
            }
        }

        public string Time
        {
            get { return _Time; }
            set
            {
                _Time = value;
                NotifyPropertyChanged("Time");
            }
        }

        public string ClientType
        {
            get { return _ClientType; }
            set
            {
                _ClientType = value;
                NotifyPropertyChanged("ClientType");
            }
        }

        public string ClientID
        {
            get { return _ClientID; }
            set
            {
                _ClientID = value;
                NotifyPropertyChanged("ClientID");
            }
        }
        public string CPCode
        {
            get { return _CPCode; }
            set
            {
                _CPCode = value;
                NotifyPropertyChanged("CPCode");
            }
        }

        public ulong OrderID
        {
            get { return _OrderID; }
            set
            {
                _OrderID = value;
                NotifyPropertyChanged("OrderID");
            }
        }

        public string Exchange
        {
            get { return _Exchange; }
            set
            {
                _Exchange = value;
                NotifyPropertyChanged("Exchange");
            }
        }
    }
}
