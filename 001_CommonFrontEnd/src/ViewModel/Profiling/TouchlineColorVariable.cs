/*
 * Holds five separate groups of brushes, each in its own class that derives from BaseViewModel:
 * touchline, all-order, stop-loss, trades and INST trades colors. Each class keeps its brushes in
 * private fields behind properties whose setters store the value and then call
 * NotifyPropertyChanged with that property's name. A static GetInstance property on each class
 * creates the object on first read and returns that same object afterwards, so every caller going
 * through GetInstance shares one set of brushes per class. Nothing here assigns a brush, so every
 * property reads null until some caller sets it.
 */
using System.Windows.Media;

namespace CommonFrontEnd.ViewModel.Profiling
{
    public class TouchlineColorVariable : BaseViewModel
    {
        /// <summary>
        /// Backing fields for the touchline brushes; each stays null until its property setter
        /// runs.
        /// </summary>
        private Brush _TouchLineUptrend;
        private Brush _TouchLineDowntrend;
        private Brush _TouchLineBackGround;
        private Brush _TouchLineUptrendFlash;
        private Brush _TouchLineDowntrendFlash;
        private Brush _FGColorQtyRateLTP;
        private Brush _FGColorOtherColumn;
        /// <summary>
        /// Static backing field for GetInstance, shared by all code in the application domain, and
        /// null until GetInstance is first read.
        /// </summary>
        private static TouchlineColorVariable oTouchlineColorVariable;

        public Brush TouchLineUptrend
        {
            get { return _TouchLineUptrend; }
            // The field is written before the notification, so a listener that reads the property
            // in response sees the new brush; the notification fires even when the same brush is
            // assigned again. The name string must match the property name exactly, and renaming
            // one without the other breaks that match.
            set { _TouchLineUptrend = value; NotifyPropertyChanged("TouchLineUptrend"); }
        }

        public Brush TouchLineDowntrend
        {
            get { return _TouchLineDowntrend; }
            set { _TouchLineDowntrend = value; NotifyPropertyChanged("TouchLineDowntrend"); }
        }

        public Brush TouchLineBackGround
        {
            get { return _TouchLineBackGround; }
            set { _TouchLineBackGround = value; NotifyPropertyChanged("TouchLineBackGround"); }
        }

        public Brush TouchLineUptrendFlash
        {
            get { return _TouchLineUptrendFlash; }
            set { _TouchLineUptrendFlash = value; NotifyPropertyChanged("TouchLineUptrendFlash"); }
        }

        public Brush TouchLineDowntrendFlash
        {
            get { return _TouchLineDowntrendFlash; }
            set { _TouchLineDowntrendFlash = value; NotifyPropertyChanged("TouchLineDowntrendFlash"); }
        }

        public Brush FGColorQtyRateLTP
        {
            get { return _FGColorQtyRateLTP; }
            set { _FGColorQtyRateLTP = value; NotifyPropertyChanged("FGColorQtyRateLTP"); }
        }

        public Brush FGColorOtherColumn
        {
            get { return _FGColorOtherColumn; }
            set { _FGColorOtherColumn = value; NotifyPropertyChanged("FGColorOtherColumn"); }
        }

        /// <summary>
        /// Lazy creation: the first read finds the static field null and builds the object, and
        /// every later read returns that same object. The constructor is the implicit public one,
        /// so a direct new call elsewhere gives a separate object whose brushes are not shared with
        /// GetInstance callers.
        /// </summary>
        public static TouchlineColorVariable GetInstance
        {

            get
            {
                if (oTouchlineColorVariable == null)
                {
                    oTouchlineColorVariable = new TouchlineColorVariable();
                }
                return oTouchlineColorVariable;
            }
        }
    }

    /// <summary>
    /// Brushes for the all-order view, following the same pattern of notifying properties plus a
    /// lazily created shared instance.
    /// </summary>
    public class AllOrderColorVariable : BaseViewModel
    {
        private Brush _AllOrderBackGround;
        private Brush _AllOrderBuyOrder;
        private Brush _AllOrderSellOrder;
        private Brush _PendingRRMBuy;
        private Brush _PendingRRMSell;
        private static AllOrderColorVariable oAllOrderColorVariable;
        
        public Brush AllOrderBackGround
        {
            get { return _AllOrderBackGround; }
            set { _AllOrderBackGround = value; NotifyPropertyChanged("AllOrderBackGround"); }
        }

        public Brush AllOrderBuyOrder
        {
            get { return _AllOrderBuyOrder; }
            set { _AllOrderBuyOrder = value; NotifyPropertyChanged("AllOrderBuyOrder"); }
        }

        public Brush AllOrderSellOrder
        {
            get { return _AllOrderSellOrder; }
            set { _AllOrderSellOrder = value; NotifyPropertyChanged("AllOrderSellOrder"); }
        }

        public Brush PendingRRMBuy
        {
            get { return _PendingRRMBuy; }
            set { _PendingRRMBuy = value; NotifyPropertyChanged("PendingRRMBuy"); }
        }

        public Brush PendingRRMSell
        {
            get { return _PendingRRMSell; }
            set { _PendingRRMSell = value; NotifyPropertyChanged("PendingRRMSell"); }
        }

        /// <summary>
        /// Same lazy pattern as in TouchlineColorVariable: created on the first read and returned
        /// unchanged afterwards.
        /// </summary>
        public static AllOrderColorVariable GetInstance
        {

            get
            {
                if (oAllOrderColorVariable == null)
                {
                    oAllOrderColorVariable = new AllOrderColorVariable();
                }
                return oAllOrderColorVariable;
            }
        }
    }

    /// <summary>
    /// Stop-loss background, buy and sell brushes, held in one shared instance reached through
    /// GetInstance.
    /// </summary>
    public class StopLossColorVariable : BaseViewModel
    {
        private Brush _StopLossBackGround;
        private Brush _BuyStoploss;
        private Brush _SellStoploss;
        private static StopLossColorVariable oStopLossColorVariable;

        public Brush StopLossBackGround
        {
            get { return _StopLossBackGround; }
            set { _StopLossBackGround = value; NotifyPropertyChanged("StopLossBackGround"); }
        }

        public Brush BuyStoploss
        {
            get { return _BuyStoploss; }
            set { _BuyStoploss = value; NotifyPropertyChanged("BuyStoploss"); }
        }

        public Brush SellStoploss
        {
            get { return _SellStoploss; }
            set { _SellStoploss = value; NotifyPropertyChanged("SellStoploss"); }
        }

        /// <summary>
        /// Creates the stop-loss instance on the first read and returns the stored one on every
        /// later read.
        /// </summary>
        public static StopLossColorVariable GetInstance
        {

            get
            {
                if (oStopLossColorVariable == null)
                {
                    oStopLossColorVariable = new StopLossColorVariable();
                }
                return oStopLossColorVariable;
            }
        }
    }

    /// <summary>
    /// Declared without an access modifier, so this class is internal and visible only within its
    /// own assembly.
    /// </summary>
    class TradesColorVariable : BaseViewModel
    {
        private Brush _TradesBackGround;
        private Brush _BuyTrade;
        private Brush _SellTrade;
        private static TradesColorVariable oTradesColorVariable;
        public Brush TradesBackGround
        {
            get { return _TradesBackGround; }
            set { _TradesBackGround = value; NotifyPropertyChanged("TradesBackGround"); }
        }

        public Brush BuyTrade
        {
            get { return _BuyTrade; }
            set { _BuyTrade = value; NotifyPropertyChanged("BuyTrade"); }
        }

        public Brush SellTrade
        {
            get { return _SellTrade; }
            set { _SellTrade = value; NotifyPropertyChanged("SellTrade"); }
        }

        public static TradesColorVariable GetInstance
        {

            get
            {
                if (oTradesColorVariable == null)
                {
                    oTradesColorVariable = new TradesColorVariable();
                }
                return oTradesColorVariable;
            }
        }
    }
    /// <summary>
    /// Same members and behavior as TradesColorVariable, but as a distinct internal class, so its
    /// brushes are set and read independently of the other trade colors.
    /// </summary>
    class INSTTradesColorVariable : BaseViewModel
    {
        private Brush _TradesBackGround;
        private Brush _BuyTrade;
        private Brush _SellTrade;
        /// <summary>
        /// Shares its field name with TradesColorVariable's static field, but because it belongs to
        /// a different class it holds a separate instance.
        /// </summary>
        private static INSTTradesColorVariable oTradesColorVariable;
        public Brush TradesBackGround
        {
            get { return _TradesBackGround; }
            set { _TradesBackGround = value; NotifyPropertyChanged("TradesBackGround"); }
        }

        public Brush BuyTrade
        {
            get { return _BuyTrade; }
            set { _BuyTrade = value; NotifyPropertyChanged("BuyTrade"); }
        }

        public Brush SellTrade
        {
            get { return _SellTrade; }
            set { _SellTrade = value; NotifyPropertyChanged("SellTrade"); }
        }

        /// <summary>
        /// The first read creates the INST trades instance, and later reads return that same
        /// object.
        /// </summary>
        public static INSTTradesColorVariable GetInstance
        {

            get
            {
                if (oTradesColorVariable == null)
                {
                    oTradesColorVariable = new INSTTradesColorVariable();
                }
                return oTradesColorVariable;
            }
        }
    }
}
