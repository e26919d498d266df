/*
 * Holds the inputs and results of an option calculation for one scrip: its id and code, the asset
 * token number, a type string, volatility, premium, the five Greeks and three last-traded prices.
 * Every setter writes its backing field and then calls NotifyPropertyChanged, which this class
 * takes from BaseViewModel instead of declaring its own event. All results are strings, so the
 * code that computes them also decides their formatting and precision. This class does no
 * arithmetic and recomputes nothing when an input changes.
 */
using CommonFrontEnd.ViewModel;


namespace CommonFrontEnd.Model
{
    public class OptionCalculatorModel : BaseViewModel
    {
        private string _ScripId;
        /// <summary>
        /// AssetTokenNumber and ScripCode are long identifiers, and both start at 0 until assigned.
        /// </summary>
        private long _AssetTokenNumber;
        private long _ScripCode;
        private string _IsType;
        /// <summary>
        /// Volatility is text like the outputs, so a caller that needs a number has to parse it and
        /// handle text that does not parse.
        /// </summary>
        private string _Volatility;
        private string _Premium;
        /// <summary>
        /// Delta, Gamma, Theta, Vega and Rho are independent fields. Setting Volatility or Premium
        /// does not refresh them, so the caller must assign each result after computing it.
        /// </summary>
        private string _Delta;
        private string _Gamma;
        private string _Theta;
        private string _Vega;
        private string _Rho;
        private string _CallLTP;
        private string _PutLTP;
        private string _LTP;

        public string ScripId
        {
            get
            {
                return _ScripId;
            }
            set
            {
                _ScripId = value;
                NotifyPropertyChanged("ScripId");
            }
        }

        public long AssetTokenNumber
        {
            get
            {
                return _AssetTokenNumber;
            }
            set
            {
                _AssetTokenNumber = value;
                NotifyPropertyChanged("AssetTokenNumber");
            }
        }
        public long ScripCode
        {
            get
            {
                return _ScripCode;
            }
            set
            {
                _ScripCode = value;
                NotifyPropertyChanged("ScripCode");
            }
        }


        /// <summary>
        /// IsType is stored as given, with no check on its content.
        /// </summary>
        public string IsType
        {
            get
            {
                return _IsType;
            }
            set
            {
                _IsType = value;
                NotifyPropertyChanged("IsType");
            }
        }


        public string Volatility
        {
            get
            {
                return _Volatility;
            }
            set
            {
                _Volatility = value;
                NotifyPropertyChanged("Volatility");
            }
        }


        public string Premium
        {
            get
            {
                return _Premium;
            }
            set
            {
                _Premium = value;
                NotifyPropertyChanged("Premium");
            }
        }


        public string Delta
        {
            get
            {
                return _Delta;
            }
            set
            {
                _Delta = value;
                NotifyPropertyChanged("Delta");
            }
        }


        public string Gamma
        {
            get
            {
                return _Gamma;
            }
            set
            {
                _Gamma = value;
                NotifyPropertyChanged("Gamma");
            }
        }


        public string Theta
        {
            get
            {
                return _Theta;
            }
            set
            {
                _Theta = value;
                NotifyPropertyChanged("Theta");
            }
        }


        public string Vega
        {
            get
            {
                return _Vega;
            }
            set
            {
                _Vega = value;
                NotifyPropertyChanged("Vega");
            }
        }


        public string Rho
        {
            get
            {
                return _Rho;
            }
            set
            {
                _Rho = value;
                NotifyPropertyChanged("Rho");
            }
        }

        /// <summary>
        /// CallLTP, PutLTP and LTP are stored separately, and setting one never changes the others.
        /// </summary>
        public string CallLTP
        {
            get
            {
                return _CallLTP;
            }
            set
            {
                _CallLTP = value;
                NotifyPropertyChanged("CallLTP");
            }
        }

        public string PutLTP
        {
            get
            {
                return _PutLTP;
            }
            set
            {
                _PutLTP = value;
                NotifyPropertyChanged("PutLTP");
            }
        }

        public string LTP
        {
            get
            {
                return _LTP;
            }
            set
            {
                _LTP = value;
                NotifyPropertyChanged("LTP");
            }
        }

    }
}
