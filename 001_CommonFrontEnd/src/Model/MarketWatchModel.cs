/*
 * Holds one market-watch row for a WPF view. Each instance property stores its value and raises
 * PropertyChanged under its own public name on every assignment, so bound cells refresh one at a
 * time. Prices and rates are kept as strings already formatted for display, while quantities and
 * counts are longs. Colour brushes are static, so all rows share them, and they announce changes
 * through StaticPropertyChanged. getValueFromHeader turns a column caption into the text of the
 * matching field, and the nested enums name market, group, file-type, profile and mover choices.
 */
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Profiling;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace CommonFrontEnd.Model
{
    public class MarketWatchModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts as "" rather than null, so a bound text shows empty until the first assignment.
        /// StartTime1 below follows the same pattern with its own notification name.
        /// </summary>
        private string startTime = "";
        public string StartTime
        {
            get
            {
                return startTime;
            }

            set
            {
                startTime = value;
                NotifyPropertyChanged("StartTime");
            }
        }

        private string startTime1 = "";
        public string StartTime1
        {
            get
            {
                return startTime1;
            }

            set
            {
                startTime1 = value;
                NotifyPropertyChanged("StartTime1");
            }
        }

        /// <summary>
        /// IsVisible and Counter are plain notifying values: isVisible defaults to false and
        /// counter to 0, and nothing in this class changes them except their setters.
        /// </summary>
        private bool isVisible;

        public bool IsVisible
        {
            get { return isVisible; }
            set { isVisible = value; NotifyPropertyChanged("IsVisible"); }
        }
        private int counter = 0;
        public int Counter
        {
            get { return counter; }
            set { counter = value; NotifyPropertyChanged("Counter"); }
        }

        #region Predefined Enums

        /// <summary>
        /// Enum members take int values in declaration order from 0, so Pre_Defined is 0, Auction
        /// is 1 and SENSEX is 2. Inserting or reordering a member shifts every later value, which
        /// matters wherever these values are stored or compared as numbers.
        /// </summary>
        public enum Markets
        {

            Pre_Defined,

            Auction,

            SENSEX,

            ZALVITRO100,

            ZALVITRO200,

            ZALVITRO500,

            BSECG,

            BSECD,

            BSEPSV,

            TECK,

            BANKEX,

            AUTO,

            METAL,

            OILGAS,

            REALTY,

            POWER,

            BSEIPO,

            GREENX,

            CARBON,

            SMEIPO,

            INFRA,

            CPSE,

            MIDCAP,

            SMLCAP,

            BSEFMC,

            BSEHC,

            BSEIT,

            MFG,

            ALLCAP,

            BASMTR,

            CDGS,

            ENERGY,

            FIN,

            INDSTR,

            LRGCAP,

            MIDSEL,

            SMLSEL,

            TELCOM,

            UTILS,

            SNSX50,
        };
        /// <summary>
        /// The first member, Group, shares the enum's name and has value 0, so code outside the
        /// class writes it as MarketWatchModel.Group.Group. ALLEQ is 1 and the rest follow in
        /// order.
        /// </summary>
        public enum Group
        {

            Group,

            ALLEQ,

            A,

            B,

            DF,

            T,

            E,

            F,

            FC,

            G,

            GC,

            M,

            MT,

            R,

            Z,

            PCAS,

            CD
        };

        /// <summary>
        /// Values run UserDefine 0, PreDefine 1, Indices 2 and MarketMovers 3.
        /// </summary>
        public enum FileType
        {
            UserDefine,
            PreDefine,
            Indices,
            MarketMovers,
        };
        public enum DefaultProfileName
        {
            MarketWatch1,
            MarketWatchExchange
        }

        /// <summary>
        /// MarketMovers is both this enum and its first member (value 0), and FileType also has a
        /// member of that name, so references need the enum prefix to tell them apart.
        /// </summary>
        public enum MarketMovers
        {
            MarketMovers,
            TopGainers,
            TopLosers,
            TopTurnOver,
            TopVolume,
        };
        #endregion

        #region Linechart Color
        /// <summary>
        /// Static, so one brush serves every row. Assigning it raises StaticPropertyChanged rather
        /// than the per-instance PropertyChanged, so a binding to MarketWatchModel.TLineRowBgColor
        /// refreshes for all rows at once.
        /// </summary>
        public static Brush TLineRowBgColor
        {
            get
            {
                return _TLineRowBgColor;
            }
            set { _TLineRowBgColor = value; NotifyStaticPropertyChanged("TLineRowBgColor"); }
        }
        /// <summary>
        /// Set once, when the type is initialized, from the brush
        /// TouchlineColorVariable.GetInstance holds at that moment. Replacing that brush later
        /// reaches this field only if something calls the setter.
        /// </summary>
        private static Brush _TLineRowBgColor = TouchlineColorVariable.GetInstance.TouchLineBackGround;

        public static Brush FGColorQtyRateLTP
        {
            get
            {
                return _FGColorQtyRateLTP;
            }
            set { _FGColorQtyRateLTP = value; NotifyStaticPropertyChanged("FGColorQtyRateLTP"); }
        }
        private static Brush _FGColorQtyRateLTP = TouchlineColorVariable.GetInstance.FGColorQtyRateLTP;


        public static Brush FGColorOtherColumn
        {
            get
            {
                return _FGColorOtherColumn;
            }
            set { _FGColorOtherColumn = value; NotifyStaticPropertyChanged("FGColorOtherColumn"); }
        }
        private static Brush _FGColorOtherColumn = TouchlineColorVariable.GetInstance.FGColorOtherColumn;


        public static Brush TouchlineUpDowntrendDefault
        {
            get
            {
                return _TouchlineUpDowntrendDefault;
            }
            set { _TouchlineUpDowntrendDefault = value; NotifyStaticPropertyChanged("TouchlineUpDowntrendDefault"); }
        }
        /// <summary>
        /// Has no initializer, unlike its neighbours, so TouchlineUpDowntrendDefault returns null
        /// until its setter runs.
        /// </summary>
        private static Brush _TouchlineUpDowntrendDefault;


        public static Brush TouchlineUptrend
        {
            get
            {
                return _TouchlineUptrend;
            }
            set { _TouchlineUptrend = value; NotifyStaticPropertyChanged("TouchlineUptrend"); }
        }
        private static Brush _TouchlineUptrend = TouchlineColorVariable.GetInstance.TouchLineUptrend;

        public static Brush TouchLineDowntrend
        {
            get
            {
                return _TouchLineDowntrend;
            }
            set { _TouchLineDowntrend = value; NotifyStaticPropertyChanged("TouchLineDowntrend"); }
        }
        private static Brush _TouchLineDowntrend = TouchlineColorVariable.GetInstance.TouchLineDowntrend;
        /// <summary>
        /// UptrendFlash and DowntrendFlash follow the same static pattern and are seeded from the
        /// flash brushes of TouchlineColorVariable.
        /// </summary>
        public static Brush UptrendFlash
        {
            get
            {
                return _UptrendFlash;
            }
            set { _UptrendFlash = value; NotifyStaticPropertyChanged("UptrendFlash"); }
        }
        private static Brush _UptrendFlash = TouchlineColorVariable.GetInstance.TouchLineUptrendFlash;

        public static Brush DowntrendFlash
        {
            get
            {
                return _DowntrendFlash;
            }
            set { _DowntrendFlash = value; NotifyStaticPropertyChanged("DowntrendFlash"); }
        }
        private static Brush _DowntrendFlash = TouchlineColorVariable.GetInstance.TouchLineDowntrendFlash;
        #endregion Linechart Color

        #region Static PropertyChangedEventHandler Event

        /// <summary>
        /// Declared with the name StaticPropertyChanged and the type
        /// EventHandler&lt;PropertyChangedEventArgs&gt;, which is the form WPF looks for when
        /// binding to static properties. The empty lambda keeps the delegate non-null, which is why
        /// NotifyStaticPropertyChanged can invoke it without a null check; handlers added with +=
        /// run after the no-op.
        /// </summary>
        public static event EventHandler<PropertyChangedEventArgs>
            StaticPropertyChanged =
            (sender, e) => { };

        /// <summary>
        /// Passes null as the sender because the change belongs to the type, not to an instance.
        /// propertyName must equal the static property's name exactly for the right binding to
        /// refresh.
        /// </summary>
        private static void NotifyStaticPropertyChanged(string propertyName)
        {
            StaticPropertyChanged(null, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        /// <summary>
        /// Index, ScriptId1 and Scriptcode1 store their values without raising PropertyChanged, so
        /// a view bound to them keeps the old value until it re-reads the row. getValueFromHeader
        /// still returns the current value for "Index", "Scrip ID" and "Scrip Code".
        /// </summary>
        private int index = 0;
        public int Index
        {
            get { return index; }
            set
            {
                index = value;
            }
        }
        #region ADDED

        /// <summary>
        /// The private field carries the unsuffixed name and the public property the 1 suffix.
        /// ScriptId starts as "", so getValueFromHeader("Scrip ID") returns "" rather than null on
        /// a fresh row.
        /// </summary>
        private string ScriptId = "";
        public string ScriptId1
        {
            get { return ScriptId; }
            set
            {
                ScriptId = value;
            }
        }

        /// <summary>
        /// Kept as an int, so getValueFromHeader formats it with Convert.ToString, and a fresh row
        /// gives "0" for "Scrip Code".
        /// </summary>
        private int Scriptcode = 0;
        public int Scriptcode1
        {
            get { return Scriptcode; }
            set
            {
                Scriptcode = value;
            }
        }

        #endregion

        /// <summary>
        /// BuyRate starts as "", so BuyRate1 and the "BRate" column read empty on a new row,
        /// whereas most other string backing fields here start as null.
        /// </summary>
        private string BuyRate = "";
        /// <summary>
        /// The previous buy quantity is held as a string even though the current quantity,
        /// BuyQualtity1, is a long, so any comparison between the two has to convert one side.
        /// </summary>
        private string PrevBuyQualtity;
        /// <summary>
        /// The bool? flags in this class, such as IsFGBuyQTY, IsPrevBuyRate1 and IsUptrendFlash,
        /// have three states: null by default, then true or false. This class only stores them and
        /// raises PropertyChanged, and gives no meaning to any state.
        /// </summary>
        private bool? _FGBuyQTY;
        /// <summary>
        /// Cell foreground colours are kept as strings, not Brush objects, unlike the static
        /// brushes above. Each setter notifies under its own property name.
        /// </summary>
        string foregroundColorBuyQuantity;

        public string PrevBuyQualtity1
        {
            get { return PrevBuyQualtity; }
            set { PrevBuyQualtity = value; NotifyPropertyChanged("PrevBuyQualtity1"); }
        }

        public bool? IsFGBuyQTY
        {
            get { return _FGBuyQTY; }
            set
            {
                _FGBuyQTY = value;
                NotifyPropertyChanged("IsFGBuyQTY");
            }
        }

     

        public string ForegroundColorBuyQuantity { get { return foregroundColorBuyQuantity; } set { foregroundColorBuyQuantity = value; NotifyPropertyChanged("ForegroundColorBuyQuantity"); } }

        string foregroundBuyRate;
        public string ForegroundBuyRate { get { return foregroundBuyRate; } set { foregroundBuyRate = value; NotifyPropertyChanged("ForegroundBuyRate"); } }
        /// <summary>
        /// No caption in getValueFromHeader maps to ScripName, so it is read only through this
        /// property.
        /// </summary>
        private string _scripName;
        public string ScripName
        {
            get { return _scripName; }
            set { _scripName = value; NotifyPropertyChanged("ScripName"); }
        }
        /// <summary>
        /// Backing field for NoOfBidSell1, whose property is declared much further down. It starts
        /// at 0.
        /// </summary>
        private long NoOfBidSell = 0;
        string foregroundSellQ;
        public string ForegroundSellQ { get { return foregroundSellQ; } set { foregroundSellQ = value; NotifyPropertyChanged("ForegroundSellQ"); } }
        string foregroundSellR;
        public string ForegroundSellR { get { return foregroundSellR; } set { foregroundSellR = value; NotifyPropertyChanged("ForegroundSellR"); } }
        string foregroundLTP;
        public string ForegroundLTP { get { return foregroundLTP; } set { foregroundLTP = value; NotifyPropertyChanged("ForegroundLTP"); } }

        /// <summary>
        /// PrevBuyRate1, PrevSellQuantity1, PrevSellRate1 and PrevLTP1 are strings set from
        /// outside. This class never copies a current value into them, so they change only when
        /// they are assigned.
        /// </summary>
        private string PrevBuyRate;
        private bool? _IsPrevBuyRate1;
        public bool? IsPrevBuyRate1
        {
            get { return _IsPrevBuyRate1; }
            set
            {
                _IsPrevBuyRate1 = value;
                NotifyPropertyChanged("IsPrevBuyRate1");
            }
        }
        public string PrevBuyRate1
        {
            get { return PrevBuyRate; }
            set { PrevBuyRate = value; NotifyPropertyChanged("PrevBuyRate1"); }
        }

        private string PrevSellQuantity;

        public string PrevSellQuantity1
        {
            get { return PrevSellQuantity; }
            set { PrevSellQuantity = value; NotifyPropertyChanged("PrevSellQuantity1"); }
        }

        private bool? _IsPrevSellQuantity1;
        public bool? IsPrevSellQuantity1
        {
            get { return _IsPrevSellQuantity1; }
            set
            {
                _IsPrevSellQuantity1 = value;
                NotifyPropertyChanged("IsPrevSellQuantity1");
            }
        }

        private bool? _IsPrevSellRate1;
        public bool? IsPrevSellRate1
        {
            get { return _IsPrevSellRate1; }
            set
            {
                _IsPrevSellRate1 = value;
                NotifyPropertyChanged("IsPrevSellRate1");
            }
        }

        private string PrevSellRate;
        public string PrevSellRate1
        {
            get { return PrevSellRate; }
            set { PrevSellRate = value; NotifyPropertyChanged("PrevSellRate1"); }
        }


        private string PrevLTP;
        private bool? _IsPrevLTP1;
        public bool? IsPrevLTP1
        {
            get { return _IsPrevLTP1; }
            set {
                _IsPrevLTP1 = value;
                NotifyPropertyChanged("IsPrevLTP1");
            }
        }
        /// <summary>
        /// getValueFromHeader returns PrevLTP1, not LTP1, for the "U/D" caption.
        /// </summary>
        public string PrevLTP1
        {
            get { return PrevLTP; }
            set { PrevLTP = value; NotifyPropertyChanged("PrevLTP1"); }
        }

        /// <summary>
        /// IsChangeUp, IsUptrendDowntrend and IsUptrendFlash are further three-state flags that are
        /// only stored and notified here.
        /// </summary>
        private bool? _IsChangeUp;
        public bool? IsChangeUp
        {
            get { return _IsChangeUp; }
            set { _IsChangeUp = value; NotifyPropertyChanged("IsChangeUp"); }
        }

        private string _PrevLTPScripId;
        public string PrevLTPScripId
        {
            get { return _PrevLTPScripId; }
            set { _PrevLTPScripId = value; NotifyPropertyChanged("PrevLTPScripId"); }
        }

        private bool? _IsUptrendDowntrend;
        public bool? IsUptrendDowntrend
        {
            get { return _IsUptrendDowntrend; }
            set {
                _IsUptrendDowntrend = value;
                NotifyPropertyChanged("IsUptrendDowntrend");
            }
        }

        private bool? _IsUptrendFlash;
        public bool? IsUptrendFlash
        {
            get { return _IsUptrendFlash; }
            set
            {
                _IsUptrendFlash = value;
                NotifyPropertyChanged("IsUptrendFlash");
            }
        }
        /// <summary>
        /// Quantities are longs and rates are strings. BuyQualtity1 feeds the "BQty" column, where
        /// 0 shows as "0", not as an empty cell.
        /// </summary>
        private long BuyQualtity;
        public long BuyQualtity1
        {
            get { return BuyQualtity; }
            set { BuyQualtity = value; NotifyPropertyChanged("BuyQualtity1"); }
        }
        public string BuyRate1
        {
            get { return BuyRate; }
            set { BuyRate = value; NotifyPropertyChanged("BuyRate1"); }
        }

        /// <summary>
        /// SellQuantity1 and SellRate1 are the offer-side pair, which getValueFromHeader maps to
        /// the "OQty" and "ORate" captions.
        /// </summary>
        private long SellQuantity;
        public long SellQuantity1
        {
            get { return SellQuantity; }
            set { SellQuantity = value; NotifyPropertyChanged("SellQuantity1"); }
        }
        private string SellRate;
        public string SellRate1
        {
            get { return SellRate; }
            set { SellRate = value; NotifyPropertyChanged("SellRate1"); }
        }

        /// <summary>
        /// LTP and LTQ lack the usual underscore prefix. LTP1 is returned for "LTP", and LTQ1,
        /// converted with Convert.ToString, is returned for "LTQ".
        /// </summary>
        string LTP;
        public string LTP1
        {
            get { return LTP; }
            set { LTP = value; NotifyPropertyChanged("LTP1"); }
        }

        long LTQ;
        public long LTQ1
        {
            get { return LTQ; }
            set { LTQ = value; NotifyPropertyChanged("LTQ1"); }
        }
        /// <summary>
        /// Stored as preformatted text and returned as-is for "LTT". It is null until first set.
        /// </summary>
        string lastTradeTime;

        public string LastTradeTime
        {
            get { return lastTradeTime; }
            set { lastTradeTime = value; NotifyPropertyChanged("LastTradeTime"); }
        }
        /// <summary>
        /// Returned as stored for the "Prem/Disc" caption.
        /// </summary>
        private string premDisc;
        public string PremDisc
        {
            get { return premDisc; }
            set { premDisc = value; NotifyPropertyChanged("PremDisc"); }
        }

        private string _ChangeL;
        public string ChangeL
        {
            get { return _ChangeL; }
            set { _ChangeL = value; NotifyPropertyChanged("ChangeL"); }
        }

        /// <summary>
        /// Returned as stored for "% Chg", so any percent sign or rounding is whatever the setter's
        /// caller supplied.
        /// </summary>
        private string changePercentage;
        public string ChangePercentage
        {
            get { return changePercentage; }
            set { changePercentage = value; NotifyPropertyChanged("ChangePercentage"); }
        }

        private string _openrate;
        public string OpenRate
        {
            get { return _openrate; }
            set { _openrate = value; NotifyPropertyChanged("OpenRate"); }
        }

        /// <summary>
        /// NoofBidBuy1 and NoOfBidSell1 differ in the capitalisation of "of", so each binding path
        /// must use the exact spelling shown.
        /// </summary>
        private long NoofBidBuy;
        public long NoofBidBuy1
        {
            get { return NoofBidBuy; }
            set { NoofBidBuy = value; NotifyPropertyChanged("NoofBidBuy1"); }
        }

        public long NoOfBidSell1
        {
            get { return NoOfBidSell; }
            set { NoOfBidSell = value; NotifyPropertyChanged("NoOfBidSell1"); }
        }

        /// <summary>
        /// OpenRateL, CloseRateL, HighRateL and LowRateL are stored separately from OpenRate,
        /// CloseRate, HighRate and LowRate below. getValueFromHeader reads only the L versions for
        /// "Open", "Close", "High" and "Low", so setting HighRate alone leaves the "High" column
        /// unchanged.
        /// </summary>
        string openRateL;
        public string OpenRateL
        {
            get { return openRateL; }
            set { openRateL = value; NotifyPropertyChanged("OpenRateL"); }
        }

        /// <summary>
        /// In getValueFromHeader, BRP goes through Convert.ToString(string), which returns the same
        /// string.
        /// </summary>
        private string _BRP;
        public string BRP
        {
            get { return _BRP; }
            set { _BRP = value; NotifyPropertyChanged("BRP"); }
        }       

        private string _TotTradedValL;
        public string TotTradedValL
        {
            get { return _TotTradedValL; }
            set { _TotTradedValL = value; NotifyPropertyChanged("TotTradedValL"); }
        }

        string closeRateL;
        public string CloseRateL
        {
            get { return closeRateL; }
            set { closeRateL = value; NotifyPropertyChanged("CloseRateL"); }
        }
        string highRateL;
        public string HighRateL
        {
            get { return highRateL; }
            set { highRateL = value; NotifyPropertyChanged("HighRateL"); }
        }
        string lowRateL;
        public string LowRateL
        {
            get { return lowRateL; }
            set { lowRateL = value; NotifyPropertyChanged("LowRateL"); }
        }

        private string _highrate;
        public string HighRate
        {
            get { return _highrate; }
            set { _highrate = value; NotifyPropertyChanged("HighRate"); }
        }

        private string _lowrate;
        public string LowRate
        {
            get { return _lowrate; }
            set { _lowrate = value; NotifyPropertyChanged("LowRate"); }
        }

        private string _closerate;
        public string CloseRate
        {
            get { return _closerate; }
            set { _closerate = value; NotifyPropertyChanged("CloseRate"); }
        }

        /// <summary>
        /// LowerCtLmt and UpperCtLmt feed the "LC" and "UC" captions. LowerRange and UpperRange are
        /// separate values that feed "LR" and "UR".
        /// </summary>
        private string _lwrctlmt;
        public string LowerCtLmt
        {
            get { return _lwrctlmt; }
            set { _lwrctlmt = value; NotifyPropertyChanged("LowerCtLmt"); }
        }

        private string _LowerRange;
        public string LowerRange
        {
            get { return _LowerRange; }
            set { _LowerRange = value; NotifyPropertyChanged("LowerRange"); }
        }

        private string _UpperRange;
        public string UpperRange
        {
            get { return _UpperRange; }
            set { _UpperRange = value; NotifyPropertyChanged("UpperRange"); }
        }

        private string _uprctlmt;
        public string UpperCtLmt
        {
            get { return _uprctlmt; }
            set { _uprctlmt = value; NotifyPropertyChanged("UpperCtLmt"); }
        }

        /// <summary>
        /// Both the "Trades" and "NoOfTrades" captions return this count.
        /// </summary>
        private long _nooftrds;
        public long NoOfTrds
        {
            get { return _nooftrds; }
            set { _nooftrds = value; NotifyPropertyChanged("NoOfTrds"); }
        }

        /// <summary>
        /// IndEqPrice is text while IndEqQty is a long, matching the "IndPrice" and "IndQty"
        /// columns.
        /// </summary>
        private string _indeqprice;
        public string IndEqPrice
        {
            get { return _indeqprice; }
            set { _indeqprice = value; NotifyPropertyChanged("IndEqPrice"); }
        }

        private long _indeqqty;
        public long IndEqQty
        {
            get { return _indeqqty; }
            set { _indeqqty = value; NotifyPropertyChanged("IndEqQty"); }
        }

        /// <summary>
        /// Stored as an int, unlike the long quantities around it.
        /// </summary>
        private int _yield;
        public int Yield
        {
            get { return _yield; }
            set { _yield = value; NotifyPropertyChanged("Yield"); }
        }

        /// <summary>
        /// OI and OIChange are longs, converted for "O.I Qty" and "OI Chg". OIValue is already text
        /// and is returned as-is for "OI Value".
        /// </summary>
        private long _oi;
        public long OI
        {
            get { return _oi; }
            set { _oi = value; NotifyPropertyChanged("OI"); }
        }

        private string _oiValue;
        public string OIValue
        {
            get { return _oiValue; }
            set { _oiValue = value; NotifyPropertyChanged("OIValue"); }
        }

        private long _oiChange;
        public long OIChange
        {
            get { return _oiChange; }
            set { _oiChange = value; NotifyPropertyChanged("OIChange"); }
        }

        /// <summary>
        /// The 52-week dates and prices are plain strings. "52Wk High" and "52Wk Low" return the
        /// prices, not these dates.
        /// </summary>
        private string _fiftytwohtime;
        public string FiftyTwoHighDate
        {
            get { return _fiftytwohtime; }
            set { _fiftytwohtime = value; NotifyPropertyChanged("FiftyTwoHighDate"); }
        }

        private string _fiftytwoltime;
        public string FiftyTwoLowDate
        {
            get { return _fiftytwoltime; }
            set { _fiftytwoltime = value; NotifyPropertyChanged("FiftyTwoLowDate"); }
        }

        /// <summary>
        /// This backing field is public, so code that writes _exchange_Source directly changes the
        /// value without raising PropertyChanged; assigning Exchange_Source is what updates
        /// bindings. The "EXN" caption returns it.
        /// </summary>
        public string _exchange_Source;
        public string Exchange_Source
        {
            get { return _exchange_Source; }
            set { _exchange_Source = value; NotifyPropertyChanged("Exchange_Source"); }
        }

        /// <summary>
        /// Public like _exchange_Source, so direct writes here also bypass notification.
        /// </summary>
        public string _segment_Market;
        public string Segment_Market
        {
            get { return _segment_Market; }
            set { _segment_Market = value; NotifyPropertyChanged("Segment_Market"); }
        }
        /// <summary>
        /// TotBuyQtyL and TotSellQtyL are long totals returned for "TBQ" and "TSQ".
        /// </summary>
        private long totBuyQtyL;

        public long TotBuyQtyL
        {
            get { return totBuyQtyL; }
            set { totBuyQtyL = value; NotifyPropertyChanged("TotBuyQtyL"); }
        }
        private long totSellQtyL;

        public long TotSellQtyL
        {
            get { return totSellQtyL; }
            set { totSellQtyL = value; NotifyPropertyChanged("TotSellQtyL"); }
        }

        private string wtAvgRateL;
        public string WtAvgRateL
        {
            get { return wtAvgRateL; }
            set { wtAvgRateL = value; NotifyPropertyChanged("WtAvgRateL"); }
        }

        private string _fiftytwohigh;
        public string FiftyTwoHigh
        {
            get { return _fiftytwohigh; }
            set { _fiftytwohigh = value; NotifyPropertyChanged("FiftyTwoHigh"); }
        }

        private string _fiftytwolow;
        public string FiftyTwoLow
        {
            get { return _fiftytwolow; }
            set { _fiftytwolow = value; NotifyPropertyChanged("FiftyTwoLow"); }
        }

        /// <summary>
        /// Background colours for the 52-week cells, held as strings and only stored and notified
        /// here.
        /// </summary>
        private string _fiftytwohighBcolor;
        public string FiftyTwoHighBColor
        {
            get { return _fiftytwohighBcolor; }
            set { _fiftytwohighBcolor = value; NotifyPropertyChanged("FiftyTwoHighBColor"); }
        }

        private string _fiftytwolowBcolor;
        public string FiftyTwoLowBColor
        {
            get { return _fiftytwolowBcolor; }
            set { _fiftytwolowBcolor = value; NotifyPropertyChanged("FiftyTwoLowBColor"); }
        }

        private string _CorpActionValue;
        public string CorpActionValue
        {
            get { return _CorpActionValue; }
            set { _CorpActionValue = value; NotifyPropertyChanged("CorpActionValue"); }
        }

        /// <summary>
        /// A long, so "C.T.Vol" shows "0" on a fresh row.
        /// </summary>
        private long _CtVolume;
        public long CtVolume
        {
            get { return _CtVolume; }
            set { _CtVolume = value; NotifyPropertyChanged("CtVolume"); }
        }

        private string _TenderPeriod;
        public string TenderPeriod
        {
            get { return _TenderPeriod; }
            set { _TenderPeriod = value; NotifyPropertyChanged("TenderPeriod"); }
        }

        private string _CtValue;
        public string CtValue
        {
            get { return _CtValue; }
            set { _CtValue = value; NotifyPropertyChanged("CtValue"); }
        }

        /// <summary>
        /// Maps a column caption to this row's value as text. Matching is exact and case-sensitive,
        /// so "bqty" falls to the default and returns "". Long and int values pass through
        /// Convert.ToString; for example, BuyQualtity1 = 1500 with caption "BQty" yields "1500".
        /// String properties are returned as stored and may be null if never assigned. Captions
        /// mapped to val = "" below, and any unknown caption, yield an empty string whatever the
        /// row holds.
        /// </summary>
        public string getValueFromHeader(string header)
        {
            string val = "";
            switch (header)
            {
                case "BQty":
                    val = Convert.ToString(BuyQualtity1);
                    break;
                case "Index":
                    val = Convert.ToString(Index);
                    break;
                case "Scrip ID":
                    val = ScriptId1;
                    break;
                case "Scrip Code":
                    val = Convert.ToString(Scriptcode1);
                    break;
                case "BRate":
                    val = BuyRate1;
                    break;
                case "ORate":
                    val = SellRate1;
                    break;
                case "OQty":
                    val = Convert.ToString(SellQuantity1);
                    break;
                case "Open":
                    val = OpenRateL;
                    break;
                case "Close":
                    val = CloseRateL;
                    break;
                case "LTP":
                    val = LTP1;
                    break;
                case "U/D":
                    val = PrevLTP1;
                    break;
                case "High":
                    val = HighRateL;
                    break;
                case "Low":
                    val = LowRateL;
                    break;
                case "52Wk High":
                    val = FiftyTwoHigh;
                    break;
                case "52Wk Low":
                    val = FiftyTwoLow;
                    break;
                case "Corp. Action":
                    val = CorpActionValue;
                    break;
                case "C.T.Vol":
                    val = Convert.ToString(CtVolume);
                    break;
                case "Prem/Disc":
                    val = PremDisc;
                    break;
                case "% Chg":
                    val = ChangePercentage;
                    break;
                case "LTQ":
                    val = Convert.ToString(LTQ1);
                    break;
                case "O.I Qty":
                    val = Convert.ToString(OI);
                    break;
                case "OI Value": 
                    val = OIValue; 
                    break;
                case "OI Chg":
                    val = Convert.ToString(OIChange);
                    break;
                case "IndPrice":
                    val = IndEqPrice;
                    break;
                case "IndQty":
                    val = Convert.ToString(IndEqQty);
                    break;
                case "LC":
                    val = LowerCtLmt;
                    break;
                case "UC":
                    val = UpperCtLmt;
                    break;
                case "Trades":
                    val = Convert.ToString(NoOfTrds);
                    break;
                case "WAP":
                    val = WtAvgRateL;
                    break;
                case "LTT":
                    val = LastTradeTime;
                    break;
                case "TBQ":
                    val = Convert.ToString(TotBuyQtyL);
                    break;
                case "TSQ":
                    val = Convert.ToString(TotSellQtyL);
                    break;
                case "Stk Price": val = "";
                    break;
                case "Expiry": val = "";
                    break;
                case "TTV": val = "";
                    break;
                case "Chg": val = "";
                    break;
                case "LYTM": val = "";
                    break;
                case "LYTC": val = "";
                    break;
                case "LYTP": val = "";
                    break;
                case "LTPY": val = "";
                    break;
                case "BYTM": val = "";
                    break;
                case "BYTC": val = "";
                    break;
                case "BYTP": val = "";
                    break;
                case "SYTM": val = "";
                    break;
                case "SYTC": val = "";
                    break;
                case "SYTP": val = "";
                    break;
                case "BDRate": val = "";
                    break;
                case "SDRateL": val = "";
                    break;
                case "AI": val = "";
                    break;
                case "BRP":
                    val = Convert.ToString(BRP);
                    break;
                case "Asset": val = "";
                    break;    
                case "EXN":
                    val = Exchange_Source;
                    break;    
                case "ZALVITROGrp": val = "";
                    break;    
                case "ChngInd": val = "";
                    break;    
                case "CPN": val = "";
                    break;    
                case "DTExp": val = "";
                    break;    
                case "InsTyp": val = "";
                    break;    
                case "LstUpdtTime": val = "";
                    break;    
                case "Mkt": val = "";
                    break;    
                case "MktLot": val = "";
                    break;    
                case "MulPlr": val = "";
                    break;    
                case "NoOfTrades":
                    val = Convert.ToString(NoOfTrds);
                    break;    
                case "OType": val = "";
                    break;    
                case "PFactor": val = "";
                    break;    
                case "SPD": val = "";
                    break;    
                case "TTrdQty": val = "";
                    break;    
                case "Tunit": val = "";
                    break;    
                case "UAsset": val = "";
                    break;    
                case "ULTP": val = "";
                    break;    
                // LowerRange and UpperRange are already strings, so Convert.ToString returns them
                // unchanged.
                case "LR":
                    val = Convert.ToString(LowerRange);
                    break;    
                case "UR":
                    val = Convert.ToString(UpperRange);
                    break;
                default: val = "";
                    break;
            }
            return val;
        }

        /// <summary>
        /// AssetL, ExpiryDateL and StrikePriceL are notifying strings that start as null.
        /// </summary>
        private string _AssetL;
        public string AssetL
        {
            get { return _AssetL; }
            set { _AssetL = value; NotifyPropertyChanged("AssetL"); }
        }

        private string _ExpiryDateL;
        public string ExpiryDateL
        {
            get { return _ExpiryDateL; }
            set { _ExpiryDateL = value; NotifyPropertyChanged("ExpiryDateL"); }
        }

        private string _StrikePriceL;
        public string StrikePriceL
        {
            get { return _StrikePriceL; }
            set { _StrikePriceL = value; NotifyPropertyChanged("StrikePriceL"); }
        }
        #region AutoProperty Changed
        /// <summary>
        /// Raised by every instance setter. The name passed must match the public property name
        /// exactly, or a binding on that property will not refresh.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Called with no argument, it sends "", which WPF treats as every property having changed.
        /// The null check skips raising the event when no one has subscribed, and setters call this
        /// even when the new value equals the old one.
        /// </summary>
        public void NotifyPropertyChanged(String propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChangedEventArgs eventArgs = new PropertyChangedEventArgs(propertyName);
                PropertyChanged(this, eventArgs);
            }
        }
        #endregion AutoProperty Changed
    }
}
