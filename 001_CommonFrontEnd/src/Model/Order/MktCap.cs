using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.Model.Order
{
    /// <summary>
    /// Scrip code and market cap pair. Both are longs that start at 0, and the setters store values
    /// without checks or notification.
    /// </summary>
    public class MktCap
    {
        private long _ScripCode;
        public long ScripCode
        {
            get { return _ScripCode; }
            set { _ScripCode = value; }
        }
        private long _MarketCap;
        public long MarketCap
        {
            get { return _MarketCap; }
            set { _MarketCap = value; }
        }
    }
}
