/*
 * Holds order-window settings on one lazily created shared instance, plus static odd-lot fields.
 * Several entry defaults pair a nullable backing field with the user's order profile. A value a
 * window sets wins for the session; otherwise the profile's value is read afresh on each get;
 * otherwise a fixed fallback applies where one is given.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel.Profiling;
using System;

namespace CommonFrontEnd.Global
{
    /// <summary>
    /// Order entry defaults and the state that the order windows share.
    /// </summary>
    public class UtilityOrderDetails
    {
        /// <summary>
        /// Set on the first read of GETInstance and kept, so later reads return the same object.
        /// </summary>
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
        /// <summary>
        /// Static, so shared by every caller, unlike the properties below, which live on the
        /// GETInstance object.
        /// </summary>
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
        /// <summary>
        /// The user's order profile (Preferences, Tws.ini): the defaults below come from it
        /// unless a window sets them for the session.
        /// </summary>
        private static OrderProfilingVM Profile
        {
            get
            {
                // Any exception from reading the profile yields null, so the defaults below fall
                // back as if there were no profile instead of the getter failing.
                try { return OrderProfilingVM.GetInstance; }
                catch (Exception) { return null; }
            }
        }

        /// <summary>
        /// Only null is tested with ??, so a session value wins over the profile even when it is an
        /// empty string.
        /// </summary>
        private string _defaultOrderEntry, _currentOrderEntry, _fastCPCode1, _fastZALVITROClientId, _fastNSEClientId, _mktProtection, _defaultQtyNSE, _selectedKeystroketoSubmitOrder;
        /// <summary>
        /// Nullable so that a window setting false is told apart from never set; that false is kept
        /// rather than replaced by the profile's true.
        /// </summary>
        private bool? _default5LChecked_FOE, _default5LChecked_PendingWindow;

        public string DefaultOrderEntry
        {
            // The profile's value counts only when non-empty: with no profile, or an empty
            // OrderEntryType, the result is Normal's name.
            get { return _defaultOrderEntry ?? (string.IsNullOrEmpty(Profile?.OrderEntryType) ? Enumerations.OrderEntryWindow.Normal.ToString() : Profile.OrderEntryType); }
            set { _defaultOrderEntry = value; }
        }
        /// <summary>
        /// The order entry the order windows open (Normal or Fast): the default one until a
        /// window switches it for the session.
        /// </summary>
        public string CurrentOrderEntry { get { return _currentOrderEntry ?? DefaultOrderEntry; } set { _currentOrderEntry = value; } }
        /// <summary>
        /// Unlike DefaultOrderEntry, an empty profile CPCode is returned as it is; string.Empty
        /// applies only when both the session and the profile give null.
        /// </summary>
        public string FastCPCode1 { get { return _fastCPCode1 ?? Profile?.CPCode ?? string.Empty; } set { _fastCPCode1 = value; } }
        public string FastZALVITROClientId { get { return _fastZALVITROClientId ?? Profile?.ZALVITROClientId ?? string.Empty; } set { _fastZALVITROClientId = value; } }
        public string FastNSEClientId { get { return _fastNSEClientId ?? Profile?.NSEClientId ?? string.Empty; } set { _fastNSEClientId = value; } }
        public string SelectedClientType { get; set; } = Enumerations.Order.ClientTypes.CLIENT.ToString();
        public string SelectedRententionType { get; set; } = Enumerations.Order.RetType.EOD.ToString();
        /// <summary>
        /// There is no final fallback, so this is null when neither a session value nor the profile
        /// supplies one.
        /// </summary>
        public string MktProtection { get { return _mktProtection ?? Profile?.MarketProtection; } set { _mktProtection = value; } }
        public string DefaultFocusOESettings { get; set; } = string.Empty;
        public bool Default5LChecked_FOE { get { return _default5LChecked_FOE ?? Profile?.Default5LFOE ?? false; } set { _default5LChecked_FOE = value; } }
        public bool Default5LChecked_PendingWindow { get { return _default5LChecked_PendingWindow ?? Profile?.Default5L ?? false; } set { _default5LChecked_PendingWindow = value; } }
        /// <summary>Default quantities of the fast order entry, in market lots.</summary>
        public string DefaultQtyEQ { get; set; } = "1";
        public string DefaultQtyDER { get; set; } = "1";
        public string DefaultQtyCurr { get; set; } = "1";
        public string DefaultQtyComm { get; set; } = "1";
        /// <summary>
        /// An empty profile quantity counts as none, so "" yields "1".
        /// </summary>
        public string DefaultQtyNSE { get { return _defaultQtyNSE ?? (string.IsNullOrEmpty(Profile?.DefaultQtyNSE) ? "1" : Profile.DefaultQtyNSE); } set { _defaultQtyNSE = value; } }
        /// <summary>
        /// Same rule as the quantity: no profile or an empty KeystroketoSubmitOrder gives "ENTER".
        /// </summary>
        public string SelectedKeystroketoSubmitOrder { get { return _selectedKeystroketoSubmitOrder ?? (string.IsNullOrEmpty(Profile?.KeystroketoSubmitOrder) ? "ENTER" : Profile.KeystroketoSubmitOrder); } set { _selectedKeystroketoSubmitOrder = value; } }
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
