/*
 * Holds a session's login state: a logged-in flag, the HFLFFLag value, per-category download
 * counters, and gross buy, gross sell and net value figures. All of these are settable properties
 * with no logic.
 */
using System.Windows.Controls;
using CommonFrontEnd.Common;

namespace CommonFrontEnd.Model
{
    public class LogOnStatus
    {
        public bool isLoggedIn { get; set; }
        public ushort HFLFFLag { get; set; }
        public int OrdersDwnldCount { get; set; }
        public int TradesDwnldCount { get; set; }
        public int StopLossDwnldCount { get; set; }
        public int RetOrdersDwnldCount { get; set; }
        public int RetSLOrdersDwnldCount { get; set; }
        public int GrpWiseLimitsDwnldCount { get; set; }
        public int TradeLimitsDwnldCount { get; set; }
        public double GrossBuyLimit { get; set; }
        public double GrossSellLimit { get; set; }
        public double NetValue { get; set; }
    }
}
