/*
 * A single shared view model supplies a trade ticker view with bindable text, background colour
 * and separator visibility, all held as plain strings. Every setter raises a change notification
 * so bound controls refresh. A cached command hands window-move events to a common helper.
 */
using CommonFrontEnd.Common;

namespace CommonFrontEnd.ViewModel.TradeTicker
{
    public class TradeTickerVM : BaseViewModel
    {
        private static TradeTickerVM _getinstance;
        /// <summary>
        /// Creates the instance on first read and returns that same object afterwards. The
        /// constructor is public, so separately constructed instances can still exist beside it.
        /// </summary>
        public static TradeTickerVM GetInstance
        {
            get
            {
                if (_getinstance == null)
                {
                    _getinstance = new TradeTickerVM();
                }
                return _getinstance;
            }
        }

        private string _BackGroundColor = "Transparent";
        public string BackGroundColor
        {
            set
            {
                _BackGroundColor = value;
                // The name passed to NotifyPropertyChanged must match the property name exactly,
                // or bound views will not update.
                NotifyPropertyChanged("BackGroundColor");
            }
            get
            {
                return _BackGroundColor;
            }
        }

        private string _TradeTickerTextPrv = string.Empty;
        public string TradeTickerTextPrv
        {
            set
            {
                _TradeTickerTextPrv = value;
                NotifyPropertyChanged("TradeTickerTextPrv");
            }
            get
            {
                return _TradeTickerTextPrv;
            }
        }

        private string _TradeTickerTextNext = string.Empty;
        public string TradeTickerTextNext
        {
            set
            {
                _TradeTickerTextNext = value;
                NotifyPropertyChanged("TradeTickerTextNext");
            }
            get
            {
                return _TradeTickerTextNext;
            }
        }

        private string _Prev = string.Empty;
        public string Prev
        {
            set
            {
                _Prev = value;
                NotifyPropertyChanged("Prev");
            }
            get
            {
                return _Prev;
            }
        }

        private string _Next = string.Empty;
        public string Next
        {
            set
            {
                _Next = value;
                NotifyPropertyChanged("Next");
            }
            get
            {
                return _Next;
            }
        }

        /// <summary>
        /// The lowercase property name is what bindings and the notification string refer to, so
        /// renaming it means changing both.
        /// </summary>
        private string _separatorVisibility = "Hidden";
        public string separatorVisibility
        {
            set
            {
                _separatorVisibility = value;
                NotifyPropertyChanged("separatorVisibility");
            }
            get
            {
                return _separatorVisibility;
            }
        }

        private RelayCommand _myLocationChanged;
        public RelayCommand myLocationChanged
        {
            get
            {
                // The `??` builds the command on the first get and caches it, so every binding
                // receives one instance that forwards its parameter to SetWindowsLocation.
                return _myLocationChanged
                    ?? (_myLocationChanged = new RelayCommand(e => CommonFunctions.SetWindowsLocation(e)));
            }
        }

        public TradeTickerVM()
        {
            // These assignments repeat the field defaults but go through the setters, so change
            // notifications are raised during construction.
            TradeTickerTextNext = "";
            TradeTickerTextPrv = "";
            separatorVisibility = "Hidden";
        }
    }
}
