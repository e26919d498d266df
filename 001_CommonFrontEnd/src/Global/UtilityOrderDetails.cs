using CommonFrontEnd.Common;

namespace CommonFrontEnd.Global
{
    /// <summary>
    /// Order entry defaults and the state that the order windows share.
    /// </summary>
    public class UtilityOrderDetails
    {
        private static UtilityOrderDetails _getInstance;

        public static UtilityOrderDetails GETInstance
        {
            get
            {
                if (_getInstance == null)
                    _getInstance = new UtilityOrderDetails();
                return _getInstance;
            }
        }

        #region Odd lot
        public static bool IsNetPositionValidationApplied;
        public static string OddlotScripCode = string.Empty;
        public static string OrderId = string.Empty;
        public static string RateOddLot = string.Empty;
        public static string TotalQtyOddLot = string.Empty;

        public bool OddLotBestFiveQuery { get; set; }
        public string IsShortClientIDChecked { get; set; } = "0";
        public string ShortClientID { get; set; } = string.Empty;
        #endregion

        #region Order entry defaults
        public string DefaultOrderEntry { get; set; } = Enumerations.OrderEntryWindow.Normal.ToString();
        public string CurrentOrderEntry { get; set; } = Enumerations.OrderEntryWindow.Normal.ToString();
        public string FastCPCode1 { get; set; } = string.Empty;
        public string FastZALVITROClientId { get; set; } = string.Empty;
        public string FastNSEClientId { get; set; } = string.Empty;
        public string SelectedClientType { get; set; } = Enumerations.Order.ClientTypes.CLIENT.ToString();
        public string SelectedRententionType { get; set; } = Enumerations.Order.RetType.EOD.ToString();
        public string MktProtection { get; set; } = "1.00";
        public string DefaultFocusOESettings { get; set; } = string.Empty;
        public bool Default5LChecked_FOE { get; set; }
        public bool Default5LChecked_PendingWindow { get; set; }
        public string DefaultQtyEQ { get; set; } = string.Empty;
        public string DefaultQtyDER { get; set; } = string.Empty;
        public string DefaultQtyCurr { get; set; } = string.Empty;
        public string DefaultQtyComm { get; set; } = string.Empty;
        public string DefaultQtyNSE { get; set; } = string.Empty;
        public string SelectedKeystroketoSubmitOrder { get; set; } = string.Empty;
        public string SelectedTouchlineData { get; set; } = "B:[BQ@BR]//S:[SQ@SR]";
        /// <summary>Milliseconds after which the typed scrip search text is cleared.</summary>
        public double ScripSearchTimeInterval { get; set; } = 1000;
        public long MAXQTYLIMIT { get; set; } = 999999999;
        #endregion

        #region Selection
        public long GlobalScripSelectedCode { get; set; }
        public long GlobalScripSelectedCodeDerv { get; set; }
        public int SquareOffqty { get; set; }
        public int OrderSliceCount { get; set; }
        public string EqtShortClientIDOrdSli { get; set; } = string.Empty;
        public string NseShortClientIDOrdSli { get; set; } = string.Empty;
        #endregion
    }
}
