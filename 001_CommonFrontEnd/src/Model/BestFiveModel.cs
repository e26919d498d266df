/*
 * Holds one set of quote values as bindable properties for WPF views: quantities and counts, rates
 * and prices, trade statistics, limits, 52-week values, and a parallel group of text fields under
 * the currency derivative section. Each instance setter stores its value and then calls
 * NotifyPropertyChanged with the property's own name, which raises PropertyChanged for bound
 * targets. The two Brush properties are static, so all instances share them, and their setters go
 * through NotifyStaticPropertyChanged to raise the static StaticPropertyChanged event. No setter
 * validates, converts or compares values, so callers must assign values that are already in
 * display form.
 */
using System;
using System.ComponentModel;

namespace CommonFrontEnd.Model
{
    /// <summary>
    /// Implements INotifyPropertyChanged for the instance properties only. The static brushes use
    /// the separate StaticPropertyChanged event, which WPF looks for by that name when a binding
    /// targets a static property.
    /// </summary>
    public class BestFiveModel : INotifyPropertyChanged
    {
        private long _NoofBidBuy;
        /// <summary>
        /// Like every instance property below, the getter returns the backing field as stored, and
        /// the only work on set is one notification.
        /// </summary>
        public long NoofBidBuy
        {
            get
            {

                return _NoofBidBuy;
            }

            // No equality check runs before notifying, so assigning the same value again still
            // raises PropertyChanged and refreshes every bound target.
            set
            {

                _NoofBidBuy = value;
                // The string must match the property name exactly. With a mismatch, bound targets
                // stay stale and no error is raised.
                NotifyPropertyChanged("NoofBidBuy");

            }
        }

        /// <summary>
        /// Read once from the TouchlineColorVariable instance when this type is first initialized.
        /// If that object later returns a different brush, this field keeps the old one until
        /// FGColorQtyRateLTP is set.
        /// </summary>
        private static System.Windows.Media.Brush _FGColorMktPictQtyRateLTP = ViewModel.Profiling.TouchlineColorVariable.GetInstance.FGColorQtyRateLTP;
        /// <summary>
        /// Static, so one assignment changes what every binding to this property shows, across all
        /// instances at once.
        /// </summary>
        public static System.Windows.Media.Brush FGColorQtyRateLTP
        {
            get
            {

                return _FGColorMktPictQtyRateLTP;
            }

            set
            {

                _FGColorMktPictQtyRateLTP = value;
                // Static members cannot raise the instance PropertyChanged event, so the change is
                // announced through StaticPropertyChanged instead.
                NotifyStaticPropertyChanged("FGColorQtyRateLTP");

            }
        }
        /// <summary>
        /// Starts with an empty delegate, so the event is not null and NotifyStaticPropertyChanged
        /// can invoke it without a null check.
        /// </summary>
        public static event EventHandler<PropertyChangedEventArgs> StaticPropertyChanged = delegate { };


        /// <summary>
        /// Captured from the same TouchlineColorVariable instance at type initialization, with the
        /// same one-time read as the foreground brush above.
        /// </summary>
        private static System.Windows.Media.Brush _TLineRowBgColor = ViewModel.Profiling.TouchlineColorVariable.GetInstance.TouchLineBackGround;

        public static System.Windows.Media.Brush TLineRowBgColor
        {
            get
            {

                return _TLineRowBgColor;
            }

            set
            {

                _TLineRowBgColor = value;
                NotifyStaticPropertyChanged("TLineRowBgColor");

            }
        }

        /// <summary>
        /// Held as a double here, while the currency derivative section keeps BRPs as a string. The
        /// two are separate fields, and setting one leaves the other unchanged.
        /// </summary>
        private double _BRP;
        public double BRP
        {
            get
            {

                return _BRP;
            }

            set
            {

                _BRP = value;
                NotifyPropertyChanged("BRP");

            }
        }

        private long _BuyQualtity;
        /// <summary>
        /// The notified name keeps the property's spelling, BuyQualtity. Renaming the property
        /// means changing this string and any binding paths in the same step.
        /// </summary>
        public long BuyQualtity
        {
            get
            {

                return _BuyQualtity;
            }

            set
            {

                _BuyQualtity = value;
                NotifyPropertyChanged("BuyQualtity");

            }
        }

        /// <summary>
        /// Rates and prices in this class are strings, so any rounding or formatting must happen
        /// before assignment. Quantities and counts are numeric.
        /// </summary>
        private string _BuyRate;
        public string BuyRate
        {
            get
            {

                return _BuyRate;
            }

            set
            {

                _BuyRate = value;
                NotifyPropertyChanged("BuyRate");

            }
        }

        /// <summary>
        /// Starts null, as do the other text fields without an initializer, until the first
        /// assignment.
        /// </summary>
        private string offerrate;

        public string OfferRate
        {
            get
            {
                return offerrate;
            }
            set
            {
                offerrate = value;
                NotifyPropertyChanged("OfferRate");
            }
        }

        /// <summary>
        /// Numeric quantity fields start at zero. A bound view therefore shows 0 before any data
        /// arrives, unlike the text fields, which start null.
        /// </summary>
        private long offerqty;

        public long OfferQty
        {
            get
            {
                return offerqty;
            }
            set
            {
                offerqty = value;
                NotifyPropertyChanged("OfferQty");
            }
        }
        private long nso;

        public long NoOfSellOrder
        {
            get
            {
                return nso;
            }
            set
            {
                nso = value;
                NotifyPropertyChanged("NoOfSellOrder");
            }
        }
        /// <summary>
        /// Kept as text, so nothing here compares it against the open, high or low rates.
        /// </summary>
        private string _LastTradePrice;

        public string LastTradePrice
        {
            get
            {
                return _LastTradePrice;
            }
            set
            {
                _LastTradePrice = value;
                NotifyPropertyChanged("LastTradePrice");
            }
        }

        /// <summary>
        /// A long, matching the other per-trade and per-side quantity fields.
        /// </summary>
        private long ltq;

        public long LastTradeQuantity
        {
            get
            {
                return ltq;
            }
            set
            {
                ltq = value;
                NotifyPropertyChanged("LastTradeQuantity");
            }
        }
        /// <summary>
        /// The time is stored as given. No parsing or time-zone handling happens in this class.
        /// </summary>
        private string ltt;

        public string LastTradeTime
        {
            get
            {
                return ltt;
            }
            set
            {
                ltt = value;
                NotifyPropertyChanged("LastTradeTime");
            }
        }
        /// <summary>
        /// Starts as a non-null string, unlike the price fields above, which stay null until first
        /// set.
        /// </summary>
        private string chg = "";

        public string ChangePercentage
        {
            get
            {
                return chg;
            }
            set
            {
                chg = value;
                NotifyPropertyChanged("ChangePercentage");
            }
        }

        private string premDisc = "";
        public string PremDisc
        {
            get
            {
                return premDisc;
            }

            set
            {
                premDisc = value;
                NotifyPropertyChanged("PremDisc");
            }
        }

        /// <summary>
        /// The value is stored as supplied. Nothing in this class computes it from the trade
        /// fields.
        /// </summary>
        private string wap;

        public string WtAvgPrice
        {
            get
            {
                return wap;
            }
            set
            {
                wap = value;
                NotifyPropertyChanged("WtAvgPrice");
            }
        }

        private string vol;

        public string TradeVolume
        {
            get
            {
                return vol;
            }
            set
            {
                vol = value;
                NotifyPropertyChanged("TradeVolume");
            }
        }

        private string val;

        public string TradeValue
        {
            get
            {
                return val;
            }
            set
            {
                val = value;
                NotifyPropertyChanged("TradeValue");
            }
        }

        /// <summary>
        /// OHLC values are independent strings. Setting one raises a notification only for that
        /// property, not for the others.
        /// </summary>
        private string _openrate;

        public string OpenRate
        {
            get
            {
                return _openrate;
            }
            set
            {
                _openrate = value;
                NotifyPropertyChanged("OpenRate");
            }
        }

        private string _highrate;

        public string HighRate
        {
            get
            {
                return _highrate;
            }
            set
            {
                _highrate = value;
                NotifyPropertyChanged("HighRate");
            }
        }

        private string _lowrate;

        public string LowRate
        {
            get
            {
                return _lowrate;
            }
            set
            {
                _lowrate = value;
                NotifyPropertyChanged("LowRate");
            }
        }

        private string _closerate;

        public string CloseRate
        {
            get
            {
                return _closerate;
            }
            set
            {
                _closerate = value;
                NotifyPropertyChanged("CloseRate");
            }
        }

        private string _Previouscloserate;

        public string PreviousCloseRate
        {
            get
            {
                return _Previouscloserate;
            }
            set
            {
                _Previouscloserate = value;
                NotifyPropertyChanged("PreviousCloseRate");
            }
        }

        /// <summary>
        /// The lower and upper limit values are plain text. The colour strings below are separate
        /// fields, and nothing here sets them from these limits.
        /// </summary>
        private string _lwrctlmt;

        public string LowerCtLmt
        {
            get
            {
                return _lwrctlmt;
            }
            set
            {
                _lwrctlmt = value;
                NotifyPropertyChanged("LowerCtLmt");
            }
        }

        private string _uprctlmt;

        public string UpperCtLmt
        {
            get
            {
                return _uprctlmt;
            }
            set
            {
                _uprctlmt = value;
                NotifyPropertyChanged("UpperCtLmt");
            }
        }

        /// <summary>
        /// The colour is kept per instance as a name string with a default, apart from the static
        /// Brush properties, so it can differ between instances.
        /// </summary>
        private string _LowerctColour = "black";

        public string LowerctColour
        {
            get
            {
                return _LowerctColour;
            }
            set
            {
                _LowerctColour = value;
                NotifyPropertyChanged("LowerctColour");
            }
        }

        private string _UpperCtColour = "black";

        public string UpperCtColour
        {
            get
            {
                return _UpperCtColour;
            }
            set
            {
                _UpperCtColour = value;
                NotifyPropertyChanged("UpperCtColour");
            }
        }

        private long _nooftrds;

        public long NoOfTrds
        {
            get
            {
                return _nooftrds;
            }
            set
            {
                _nooftrds = value;
                NotifyPropertyChanged("NoOfTrds");
            }
        }

        /// <summary>
        /// Starts as a non-null string, while its paired quantity below starts at zero.
        /// </summary>
        private string _indeqprice = "";

        public string IndEqPrice
        {
            get
            {
                return _indeqprice;
            }
            set
            {
                _indeqprice = value;
                NotifyPropertyChanged("IndEqPrice");
            }
        }

        private long _indeqqty = 0;

        public long IndEqQty
        {
            get
            {
                return _indeqqty;
            }
            set
            {
                _indeqqty = value;
                NotifyPropertyChanged("IndEqQty");
            }
        }

        /// <summary>
        /// Yield is an int, unlike the long quantity fields, so a long value needs an explicit cast
        /// before assignment.
        /// </summary>
        private int _yield = 0;

        public int Yield
        {
            get
            {
                return _yield;
            }
            set
            {
                _yield = value;
                NotifyPropertyChanged("Yield");
            }
        }

        /// <summary>
        /// Stored as a long with an explicit zero start, like the other counts in this class.
        /// </summary>
        private long _oi = 0;

        public long OI
        {
            get
            {
                return _oi;
            }
            set
            {
                _oi = value;
                NotifyPropertyChanged("OI");
            }
        }

        private string _fiftytwohigh = "";

        public string FiftyTwoHigh
        {
            get
            {
                return _fiftytwohigh;
            }
            set
            {
                _fiftytwohigh = value;
                NotifyPropertyChanged("FiftyTwoHigh");
            }
        }

        private string _fiftytwolow = "";

        public string FiftyTwoLow
        {
            get
            {
                return _fiftytwolow;
            }
            set
            {
                _fiftytwolow = value;
                NotifyPropertyChanged("FiftyTwoLow");
            }
        }
        /// <summary>
        /// The 52-week date fields are text and start null, unlike the 52-week high and low values,
        /// which start non-null.
        /// </summary>
        private string _fiftytwohtime;

        public string FiftyTwoHighDate
        {
            get
            {
                return _fiftytwohtime;
            }
            set
            {
                _fiftytwohtime = value;
                NotifyPropertyChanged("FiftyTwoHighDate");
            }
        }
        private string _fiftytwoltime;

        public string FiftyTwoLowDate
        {
            get
            {
                return _fiftytwoltime;
            }
            set
            {
                _fiftytwoltime = value;
                NotifyPropertyChanged("FiftyTwoLowDate");
            }
        }

        /// <summary>
        /// TotalBuyQty and TotalSellQty are int, while per-side quantities such as BuyQualtity and
        /// OfferQty are long. Copying a long into them needs an explicit cast.
        /// </summary>
        private int _TotalBuyQty;
        public int TotalBuyQty
        {
            get
            {
                return _TotalBuyQty;
            }
            set
            {
                _TotalBuyQty = value;
                NotifyPropertyChanged("TotalBuyQty");
            }
        }

        private int _TotalSellQty;
        public int TotalSellQty
        {
            get
            {
                return _TotalSellQty;
            }
            set
            {
                _TotalSellQty = value;
                NotifyPropertyChanged("TotalSellQty");
            }
        }

        //============CURRENCY DERIVATIVE======================

        //================BRP BUY RATE OFFERRATE LTP=======================================

        private string _BRPs;
        /// <summary>
        /// The currency derivative fields repeat names from above with an s suffix and are all
        /// strings. They are separate storage, so filling one set leaves the other unchanged.
        /// </summary>
        public string BRPs
        {
            get
            {
                return _BRPs;
            }
            set
            {
                _BRPs = value;
                NotifyPropertyChanged("BRPs");
            }
        }

        private string _BuyRates;
        public string BuyRates
        {
            get
            {

                return _BuyRates;
            }

            set
            {

                _BuyRates = value;
                NotifyPropertyChanged("BuyRates");

            }
        }

        /// <summary>
        /// Notifies as OfferRates, a distinct name from OfferRate, so bindings to the singular
        /// property are not refreshed by this setter.
        /// </summary>
        private string offerrates;

        public string OfferRates
        {
            get
            {
                return offerrates;
            }
            set
            {
                offerrates = value;
                NotifyPropertyChanged("OfferRates");
            }
        }

        private string _LastTradePrices;

        public string LastTradePrices
        {
            get
            {
                return _LastTradePrices;
            }
            set
            {
                _LastTradePrices = value;
                NotifyPropertyChanged("LastTradePrices");
            }
        }

        /// <summary>
        /// Has the same string type as WtAvgPrice, but is a separate field with its own
        /// notification name.
        /// </summary>
        private string waps;

        public string WtAvgPrices
        {
            get
            {
                return waps;
            }
            set
            {
                waps = value;
                NotifyPropertyChanged("WtAvgPrices");
            }
        }
        //=========================================OHLC==========================0

        private string _openrates;

        public string OpenRates
        {
            get
            {
                return _openrates;
            }
            set
            {
                _openrates = value;
                NotifyPropertyChanged("OpenRates");
            }
        }

        private string _highrates;

        public string HighRates
        {
            get
            {
                return _highrates;
            }
            set
            {
                _highrates = value;
                NotifyPropertyChanged("HighRates");
            }
        }

        private string _lowrates;

        public string LowRates
        {
            get
            {
                return _lowrates;
            }
            set
            {
                _lowrates = value;
                NotifyPropertyChanged("LowRates");
            }
        }

        /// <summary>
        /// The close and previous close for this section start null and are set independently of
        /// CloseRate and PreviousCloseRate.
        /// </summary>
        private string _closerates;

        public string CloseRates
        {
            get
            {
                return _closerates;
            }
            set
            {
                _closerates = value;
                NotifyPropertyChanged("CloseRates");
            }
        }

        private string _Previouscloserates;

        public string PreviousCloseRates
        {
            get
            {
                return _Previouscloserates;
            }
            set
            {
                _Previouscloserates = value;
                NotifyPropertyChanged("PreviousCloseRates");
            }
        }

        private string _lwrctlmts;

        public string LowerCtLmts
        {
            get
            {
                return _lwrctlmts;
            }
            set
            {
                _lwrctlmts = value;
                NotifyPropertyChanged("LowerCtLmts");
            }
        }

        /// <summary>
        /// Pairs with LowerCtLmts. Neither setter touches the colour fields.
        /// </summary>
        private string _uprctlmts;

        public string UpperCtLmts
        {
            get
            {
                return _uprctlmts;
            }
            set
            {
                _uprctlmts = value;
                NotifyPropertyChanged("UpperCtLmts");
            }
        }

        private string _indeqprices;

        public string IndEqPrices
        {
            get
            {
                return _indeqprices;
            }
            set
            {
                _indeqprices = value;
                NotifyPropertyChanged("IndEqPrices");
            }
        }

        private string _fiftytwohighs;

        public string FiftyTwoHighs
        {
            get
            {
                return _fiftytwohighs;
            }
            set
            {
                _fiftytwohighs = value;
                NotifyPropertyChanged("FiftyTwoHighs");
            }
        }

        /// <summary>
        /// This is the last of the plural fields. Like the rest, its setter raises PropertyChanged
        /// with the plural name.
        /// </summary>
        private string _fiftytwolows;

        public string FiftyTwoLows
        {
            get
            {
                return _fiftytwolows;
            }
            set
            {
                _fiftytwolows = value;
                NotifyPropertyChanged("FiftyTwoLows");
            }
        }
        //============CURRENCY DERIVATIVE======================

        public event PropertyChangedEventHandler PropertyChanged;

        // This method is called by the Set accessor of each property.  
        public void NotifyPropertyChanged(string propertyName = "")
        {
            // Skips raising when no handler is attached, so a model can be filled before any view
            // binds to it.
            if (this.PropertyChanged != null)
            {
                // A new args object is created for each call and carries only the name, not the
                // old or new value.
                PropertyChangedEventArgs eventArgs = new PropertyChangedEventArgs(propertyName);
                // The sender is this instance, so one handler shared by many models can tell which
                // model changed.
                PropertyChanged(this, eventArgs);
            }
        }

        /// <summary>
        /// Private because only the static setters in this class raise the static event.
        /// </summary>
        private static void NotifyStaticPropertyChanged(string propertyName)
        {
            // The sender is null because there is no instance. Handlers must use PropertyName
            // alone to tell which brush changed.
            StaticPropertyChanged(null, new PropertyChangedEventArgs(propertyName));
        }
    }



} //end of namespace
