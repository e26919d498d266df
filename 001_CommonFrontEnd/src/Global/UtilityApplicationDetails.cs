using System;

namespace CommonFrontEnd.Global
{
    /// <summary>
    /// Details of the running application: its folder and its refresh settings.
    /// </summary>
    public class UtilityApplicationDetails
    {
        private static UtilityApplicationDetails _getInstance;

        public static UtilityApplicationDetails GetInstance
        {
            get
            {
                if (_getInstance == null)
                    _getInstance = new UtilityApplicationDetails();
                return _getInstance;
            }
        }

        public string CurrentDirectory { get; set; } = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>Refresh interval of the market reports (market movers).</summary>
        public short MarketMoverFrequency { get; set; }
    }
}
