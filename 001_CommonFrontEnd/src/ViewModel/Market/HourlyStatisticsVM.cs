/*
 * Builds per-hour open, high, low, close, quantity, value, trade count and average rate for the
 * selected scrip from successive broadcast pictures. Each picture carries day totals, so Add
 * subtracts the totals of the previous picture kept in _last. The difference is filed under the
 * hour of the last trade time. Setting ScripCode clears the rows and the previous picture.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using ScripDetails = BroadcastReceiver.ScripDetails;
using CommonFrontEnd.Model;
using CommonFrontEnd.TWSBroadcast;

namespace CommonFrontEnd.ViewModel
{
    /// <summary>
    /// Hourly statistics of one scrip: open, high, low, close, quantity, value and trades of each
    /// hour of the day, built from the trades of the broadcast.
    /// </summary>
    public class HourlyStatisticsVM : BaseViewModel
    {
        private static HourlyStatisticsVM _getInstance;
        public static HourlyStatisticsVM GetInstance
        {
            get
            {
                if (_getInstance == null)
                    _getInstance = new HourlyStatisticsVM();
                return _getInstance;
            }
        }

        private int _scripCode;
        public int ScripCode
        {
            get { return _scripCode; }
            // With _last reset, the first picture after a change counts all the day's totals so
            // far into its own hour.
            set { _scripCode = value; HourlyStatisticsCollection.Clear(); _last = null; NotifyPropertyChanged("ScripCode"); }
        }

        public ObservableCollection<HourlyStatisticsModel> HourlyStatisticsCollection { get; private set; }

        private ScripDetails _last;

        public HourlyStatisticsVM()
        {
            HourlyStatisticsCollection = new ObservableCollection<HourlyStatisticsModel>();
            BroadcastProcessor.OnMarketPicture += s => { if (s.ScripCode_l == ScripCode) UiThread.Run(() => Add(s)); };
        }

        public void Add(ScripDetails s)
        {
            // Example: a previous volume of 1000 and 40 trades followed by 1300 and 43 gives qty
            // 300 and trades 3.
            long qty = s.TradedVolume_l - (_last == null ? 0 : _last.TradedVolume_l);
            long value = s.TradedValue_l - (_last == null ? 0 : _last.TradedValue_l);
            long trades = s.NoOfTrades_l - (_last == null ? 0 : _last.NoOfTrades_l);
            // _last is set before the check, so a picture without new trades still becomes the
            // base for the next difference.
            _last = s;
            if (trades <= 0)
                return;

            // The period comes from the last trade's hour, e.g. hour 9 gives "09:00-10:00".
            string period = string.Format("{0:00}:00-{1:00}:00", s.LTP_HH_s, s.LTP_HH_s + 1);
            string rate = string.Format("{0:0.00}", s.LastTradeRate_l / 100.0);
            HourlyStatisticsModel row = HourlyStatisticsCollection.FirstOrDefault(x => x.timeperiod == period);
            if (row == null)
            {
                row = new HourlyStatisticsModel { timeperiod = period, open = rate, high = rate, low = rate, Qty = "0", value = "0", trades = "0" };
                HourlyStatisticsCollection.Add(row);
            }
            // High and low are compared as doubles parsed back from the row's strings. Open is set
            // only when the row is created.
            if (s.LastTradeRate_l / 100.0 > Convert.ToDouble(row.high)) row.high = rate;
            if (s.LastTradeRate_l / 100.0 < Convert.ToDouble(row.low)) row.low = rate;
            row.close = rate;
            long totalQty = Convert.ToInt64(row.Qty) + qty;
            long totalValue = Convert.ToInt64(row.value) + value;
            row.Qty = totalQty.ToString();
            row.value = totalValue.ToString();
            row.trades = (Convert.ToInt64(row.trades) + trades).ToString();
            // The average is value over quantity, e.g. 150000 over 300 gives "500.00". The value
            // is not divided by 100 here, unlike the rates.
            row.avgrate = totalQty == 0 ? "" : string.Format("{0:0.00}", (double)totalValue / totalQty);
        }
    }
}
