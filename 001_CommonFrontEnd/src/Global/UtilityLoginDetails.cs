/*
 * Holds one process-wide record of the logged-on user's identity, session flags and
 * institution-terminal state. Callers read and write it through GETInstance. Every member is a
 * plain settable property except Role, which works out a value whenever none was assigned.
 */
using System;

namespace CommonFrontEnd.Global
{
    /// <summary>
    /// Who is logged on, to which servers, and the state of the session.
    /// </summary>
    public class UtilityLoginDetails
    {
        private static UtilityLoginDetails _getInstance;

        public static UtilityLoginDetails GETInstance
        {
            get
            {
                // The instance is built on the first read and the same one is returned afterwards,
                // so all callers share these fields.
                if (_getInstance == null)
                    _getInstance = new UtilityLoginDetails();
                return _getInstance;
            }
        }

        #region Version
        /// <summary>
        /// Version and release of this front end; the trading server's logon reply must carry the
        /// same version and a release not lower than this one.
        /// </summary>
        public static string TwsCurrentVersion = "1";
        public static string TwsCurrentRelease = "0";

        public string VersionNo { get; set; } = "1";
        #endregion

        #region User
        public int MemberId { get; set; }
        public int TraderId { get; set; }
        public int RequestTraderId { get; set; }
        /// <summary>
        /// Role of the user (Enumerations.Role names). Unless the logon sets it, ids 0 and 200
        /// are the admin logins: Admin or Trader on an exchange terminal, InstAdmin or InstDealer
        /// on an institution terminal.
        /// </summary>
        public string Role
        {
            get
            {
                // A role assigned through the setter wins; assigning null goes back to working it
                // out.
                if (_role != null)
                    return _role;
                // On an institution terminal only DealerId counts: 200 gives "InstAdmin", 5 gives
                // "InstDealer".
                if (IsInstTerminal)
                    return (DealerId == 0 || DealerId == 200 ? Common.Enumerations.Role.InstAdmin : Common.Enumerations.Role.InstDealer).ToString();
                // ToString yields the enum member name, so TraderId 0 gives "Admin" and 7 gives
                // "Trader".
                return (TraderId == 0 || TraderId == 200 ? Common.Enumerations.Role.Admin : Common.Enumerations.Role.Trader).ToString();
            }
            set { _role = value; }
        }
        private string _role;
        public string NewRole { get; set; }
        public string SenderLocationId { get; set; }
        public string DecryptedPassword { get; set; }
        public string passwordreset { get; set; } = string.Empty;
        public string FileName { get; set; }
        /// <summary>
        /// Taken once when the instance is built. The BOW logon request sends it as is.
        /// </summary>
        public DateTime TodaysDateTime { get; set; } = DateTime.Now;
        public int SegmentIndex { get; set; }
        /// <summary>
        /// The auction base processor adds one and uses the result as the next order tag, so this
        /// holds the last tag issued.
        /// </summary>
        public int MaxMessageTag { get; set; }
        public long RequestedMessage { get; set; }
        public int IsPeerConnected { get; set; }
        public bool IsEQXChecked { get; set; }
        public bool IsCURChecked { get; set; }
        public bool IsCOMChecked { get; set; }
        public string IsAD2TRFormat { get; set; }
        public string UpdateAuctionTradeinAd2TRflag { get; set; }
        public bool IsRefreshClickButtobOnNOE { get; set; }
        #endregion

        #region Session
        public bool IsLoggedIN { get; set; }
        public bool IsEqConnected { get; set; }
        /// <summary>
        /// Set from a BOW logon reply with code 0, and cleared by the logoff reply.
        /// </summary>
        public bool IsBOWLoggedIN { get; set; }
        public bool IsBowAllowed { get; set; }
        public bool IsBowTerminal { get; set; }
        public bool IsZalvitroTerminal { get; set; }
        public bool IsGraceLoggedIn { get; set; }
        public bool IsSelfRegistered { get; set; }
        #endregion

        #region Institution
        public bool IsInstTerminal { get; set; }
        /// <summary>
        /// Chat repeats whose source member equals this are stored as own outgoing messages.
        /// </summary>
        public int InstId { get; set; }
        /// <summary>
        /// The mapped-dealer request sends InstId times 10000 plus this, so 12 and 5 give 120005.
        /// </summary>
        public int DealerId { get; set; }
        public string InstName { get; set; }
        public string ShortName { get; set; }
        public string InternalID { get; set; }
        public string SebiRegNo { get; set; }
        /// <summary>
        /// Holds the broker id of the latest empanelment request. A success reply rebuilds its
        /// memory key from it.
        /// </summary>
        public int EmpanelBrokerId { get; set; }
        public string InstTraderPrevLogin { get; set; }
        public bool IsINSTLoggedIN { get; set; }
        public bool IsInstConnectedAfterLogin { get; set; }
        public bool IsInstLoginRequestSent { get; set; }
        public bool IsInstServerConnected { get; set; }
        public bool IsInstSocketConnected { get; set; }
        public int AutoInstRequestCount { get; set; }
        /// <summary>
        /// Set by an empanelment success reply with message tag 70.
        /// </summary>
        public bool BrokerMasterUpload { get; set; }
        public bool IsOrderSlicingCompleted { get; set; }
        public bool CustomInstTimer { get; set; }
        #endregion
    }
}
