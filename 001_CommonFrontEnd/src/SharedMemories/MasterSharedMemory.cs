using CommonFrontEnd.Model.Admin;
using CommonFrontEnd.Model.Alerts;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.Model.Profiling;
using CommonFrontEnd.Model.Trade;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CommonFrontEnd.SharedMemories
{
    /// <summary>
    /// The masters read at start: scrips of each segment by scrip code, clients, entitlements,
    /// baskets, and the scrip last chosen in an order window.
    /// </summary>
    public static partial class MasterSharedMemory
    {
        #region Scrip masters (by scrip code)
        public static Dictionary<long, ScripMaster> objMastertxtDictBaseZALVITRO = new Dictionary<long, ScripMaster>();
        public static Dictionary<long, DerivativeMaster> objMasterDerivativeDictBaseZALVITRO = new Dictionary<long, DerivativeMaster>();
        public static Dictionary<long, CurrencyMasterBase> objMasterCurrencyDictBaseZALVITRO = new Dictionary<long, CurrencyMasterBase>();
        public static Dictionary<long, ZALVITROCommodityMasterBaseCO> objMasterCommodityDictBaseZALVITRO = new Dictionary<long, ZALVITROCommodityMasterBaseCO>();
        public static Dictionary<long, ZALVITROCommodityMasterSpread> objMasterCommoditySpreadDictBaseZALVITRO = new Dictionary<long, ZALVITROCommodityMasterSpread>();
        public static Dictionary<long, ScripMaster> objEGRMasterDictBaseZALVITRO = new Dictionary<long, ScripMaster>();
        public static Dictionary<long, ScripMaster> objMastertxtDictBaseNSE = new Dictionary<long, ScripMaster>();
        public static Dictionary<long, NseEquityBase> objNseEquityMasterDictBaseZALVITRO = new Dictionary<long, NseEquityBase>();
        public static Dictionary<long, NseDerivativeBase> objNseDerivativeMasterDictBaseZALVITRO = new Dictionary<long, NseDerivativeBase>();
        public static Dictionary<long, ZalvitroBowDetailBase> objZalvitroBowScripDetails = new Dictionary<long, ZalvitroBowDetailBase>();

        /// <summary>Every scrip of every segment, by scrip code.</summary>
        public static Dictionary<long, ScripMasterAll> objScripMasterDictAll = new Dictionary<long, ScripMasterAll>();
        /// <summary>Scrip code by scrip id.</summary>
        public static Dictionary<string, long> objScripMasterDictMap = new Dictionary<string, long>();
        /// <summary>ZALVITRO and NSE scrips by ISIN.</summary>
        public static Dictionary<string, CommonDictMap> objCommonDictMap = new Dictionary<string, CommonDictMap>();
        /// <summary>Daily price file (previous close, circuits, 52-week range), by scrip code.</summary>
        public static Dictionary<int, DP> objDicDP = new Dictionary<int, DP>();
        /// <summary>Exclusive flag text of a scrip, by scrip code.</summary>
        public static Dictionary<long, string> objExclusiveScripDataCollection = new Dictionary<long, string>();
        /// <summary>Scrip codes blocked for this session.</summary>
        public static List<long> TempBlockList = new List<long>();
        /// <summary>Settlement master (year in Fy, number in Field2), by settlement type.</summary>
        public static Dictionary<int, SetlMas> objSetlMasDict = new Dictionary<int, SetlMas>();
        #endregion

        #region Scrip last chosen in an order window
        public static string g_Segment;
        public static long g_ScripCode;
        public static string g_ScripId;
        public static string g_ScripName;
        public static string g_Asset;
        public static string g_Expiry;
        public static string g_InstrType;
        public static string g_Strike;
        #endregion

        #region Clients, entitlements and baskets
        public static Dictionary<string, ClientMaster> objClientMasterDict = new Dictionary<string, ClientMaster>();
        public static Dictionary<long, BowClientProfilingModel> objBOWClientMasterDictBase = new Dictionary<long, BowClientProfilingModel>();
        public static List<BowParticipantUserModel> objBowParticipantUserMaster = new List<BowParticipantUserModel>();
        public static ConcurrentDictionary<string, ClientEntitlementModel> objClientEntitlementDictBase = new ConcurrentDictionary<string, ClientEntitlementModel>();
        public static ConcurrentDictionary<int, TraderEntitlementModel> objTraderEntitlementDictBase = new ConcurrentDictionary<int, TraderEntitlementModel>();
        /// <summary>Scrip entitlement of a ("MEMBER", member id) or ("TRADER", trader id).</summary>
        public static ConcurrentDictionary<KeyValuePair<string, int>, ScripEntitlementModel> objScripEntitlementDictBase = new ConcurrentDictionary<KeyValuePair<string, int>, ScripEntitlementModel>();
        public static Dictionary<string, GroupWiseLimitsModel> GroupWiseLimitDict = new Dictionary<string, GroupWiseLimitsModel>();
        public static ConcurrentDictionary<string, List<string>> objBasketDict = new ConcurrentDictionary<string, List<string>>();
        public static ConcurrentDictionary<string, List<string>> objUserBasketDict = new ConcurrentDictionary<string, List<string>>();

        /// <summary>
        /// Reads the standard baskets, then the user's saved baskets (UserBasket&lt;member&gt;&lt;trader&gt;.csv
        /// in CsvFilesPath, as Basket Profile writes it) in place of the last user's: each row's scrip,
        /// shares, basket id and weight become an entry ScripID_Shares_BasketID_Percent of its basket.
        /// </summary>
        public static void ReadBaskets()
        {
            foreach (string name in objUserBasketDict.Keys)
                objBasketDict.TryRemove(name, out _);
            objUserBasketDict.Clear();
            ReadStandardBaskets();
            string file = CsvFilesPath + "UserBasket" + MemoryManager.MemTrdFileName + ".csv";
            if (!File.Exists(file))
                return;
            foreach (IGrouping<string, string[]> basket in File.ReadAllLines(file).Skip(1).Select(x => x.Split(',')).Where(x => x.Length >= 7).GroupBy(x => x[0]))
            {
                List<string> entries = basket.Select(x => x[1].Trim() + "_" + x[5].Trim() + "_" + x[6].Trim() + "_" + x[3].Trim().TrimEnd('%')).ToList();
                objBasketDict[basket.Key] = entries;
                objUserBasketDict[basket.Key] = entries;
            }
        }

        /// <summary>
        /// The index baskets of ZALVITRO_SYSBASMAIN_CFE (each index's constituents by scrip code):
        /// each constituent of the scrip master becomes an entry ScripID_Shares of its index's
        /// basket, its shares one market lot.
        /// </summary>
        private static void ReadStandardBaskets()
        {
            DataAccessLayer database = new DataAccessLayer();
            try
            {
                Dictionary<string, List<string>> baskets = new Dictionary<string, List<string>>();
                using (System.Data.SQLite.SQLiteDataReader reader = database.ExecuteDataReader(DatabaseFileDetails.APPDATA, "SELECT IndexID, SecurityCode FROM ZALVITRO_SYSBASMAIN_CFE", System.Data.CommandType.Text))
                    while (reader.Read())
                    {
                        long scripCode = reader.GetInt64(1);
                        string scripId = Common.CommonFunctions.GetScripId(scripCode, Common.Enumerations.Exchange.ZALVITRO.ToString());
                        if (string.IsNullOrEmpty(scripId))
                            continue;
                        string indexId = reader.GetString(0).Trim();
                        if (!baskets.ContainsKey(indexId))
                            baskets[indexId] = new List<string>();
                        baskets[indexId].Add(scripId + "_" + Common.CommonFunctions.GetMarketLot(scripCode));
                    }
                foreach (KeyValuePair<string, List<string>> basket in baskets)
                    objBasketDict[basket.Key] = basket.Value;
            }
            catch (Exception ex)
            {
                Common.ExceptionUtility.LogError(ex);
            }
            finally
            {
                database.CloseConnection(DatabaseFileDetails.APPDATA);
            }
        }

        public static List<MemberTraderLoginStatus> MemberTraderListForTradeRequestBackup = new List<MemberTraderLoginStatus>();
        #endregion

        #region Slices
        /// <summary>Slice records of basket submissions, by slice reference.</summary>
        public static ConcurrentDictionary<string, SliceDetials> objSliceDetailsDict = new ConcurrentDictionary<string, SliceDetials>();

        /// <summary>
        /// Brings the slice record of an order's basket submission up to date after an
        /// immediate-or-cancel result: its killed and executed quantities and the reason.
        /// </summary>
        public static void AddOrUpdateInSliceDetail(OrderModel order)
        {
            if (order == null || string.IsNullOrEmpty(order.SliceRefID))
                return;
            SliceDetials details = objSliceDetailsDict.GetOrAdd(order.SliceRefID, key => new SliceDetials { SliceRefID = key, PartialMsgTag = order.PartialMsgTag });
            lock (details)
            {
                details.KillQty = order.KillQty;
                details.ActualQty = order.OriginalQty - order.KillQty;
                details.Reason = order.KillQty > 0 ? (order.KillQty >= order.OriginalQty ? "Fully killed" : "Partially killed") : "Fully executed";
            }
        }
        #endregion

        #region Screens
        public static List<TouchlineWindow> objTouchlineCollection = new List<TouchlineWindow>();
        public static List<ReportList> CustomReportList = new List<ReportList>();
        public static List<AlertCatcherModel> listSelectedScodeAlrtDet = new List<AlertCatcherModel>();
        #endregion

        #region Files and database
        public static DataAccessLayer oDataAccessLayer = new DataAccessLayer();
        public static DataAccessLayer oDataAccessLayer1 = new DataAccessLayer();
        /// <summary>The folder of the user's basket files (Profile), ending with its separator.</summary>
        public static string CsvFilesPath = Path.Combine(Environment.CurrentDirectory, "Profile") + Path.DirectorySeparatorChar;
        /// <summary>Header of the trader-client file last generated (dd/MM/yy, days, version).</summary>
        public static string FileExpiryDate;
        public static int GracePeriod;
        public static string Version;

        #endregion

        /// <summary>
        /// A client of the client master, keyed by its short client id.
        /// </summary>
        public class ClientMaster
        {
            public string ShortClientId { get; set; }
            public string CompleteClientId { get; set; }
            public string ClientType { get; set; }
            public string CPCodeEquity { get; set; }
            public string FirstName { get; set; }
            public string LastName { get; set; }
            public string MobileNumber { get; set; }
            public string EmailID { get; set; }
        }
    }
}
