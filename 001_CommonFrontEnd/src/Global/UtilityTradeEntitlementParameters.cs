/*
 * Keeps a trader's entitlement settings in static fields shared by the whole process: order-type
 * permission flags, scrip allow and block lists, level flags, and the branch and order-rights
 * strings. Callers read and write the fields directly. TraderEntitlement_ClearGlobalFlags returns
 * most of them to their defaults. GetInstance hands out one shared object, but the class has no
 * instance members, so the data lives only in the statics.
 */
using System.Collections.Generic;

namespace CommonFrontEnd.Global
{
    public class UtilityTradeEntitlementParameters
    {
        private static UtilityTradeEntitlementParameters oUtilityTradeEntitlementParameters;

        /// <summary>
        /// Creates the object on the first read and returns that same object afterwards. Because
        /// every field is static, the instance carries no state of its own.
        /// </summary>
        public static UtilityTradeEntitlementParameters GetInstance
        {
            get
            {
                if (oUtilityTradeEntitlementParameters == null)
                {
                    oUtilityTradeEntitlementParameters = new UtilityTradeEntitlementParameters();
                }
                return oUtilityTradeEntitlementParameters;
            }
        }

        /// <summary>
        /// Sets the six order-type flags and every level flag to false, empties the three scrip and
        /// group lists, and sets Branch and OrderRights to empty strings. IsClientMasterExpired and
        /// IsTraderPresentInClientMaster keep their values.
        /// </summary>
        public static void TraderEntitlement_ClearGlobalFlags()
        {
            FourLAllow = false;
            SixLAllow = false;
            AuctionAllow = false;
            BlockDealAllow = false;
            ODDlotAllow = false;
            InstTradingAllow = false;
            // Clear empties the existing lists rather than replacing them, so code holding a
            // reference to a list sees it empty afterwards.
            membertraderBlockScripList.Clear();
            membertraderAllowedScripList.Clear();
            membertraderGroupBlocked.Clear();
            admin_GSMLevel0 = false;
            admin_GSMLevel1 = false;
            admin_GSMLevel2 = false;
            admin_GSMLevel3 = false;
            admin_GSMLevel4 = false;
            admin_GSMLevel5 = false;
            admin_GSMLevel6 = false;
            admin_ASM_LTLevel1 = false;
            admin_ASM_LTLevel2 = false;
            admin_ASM_LTLevel3 = false;
            admin_ASM_LTLevel4 = false;
            admin_SMSLevel1 = false;
            admin_IRPLevel0 = false;
            admin_IRPLevel1 = false;
            admin_IRPLevel2 = false;
            admin_ASM_STLevel1 = false;
            admin_ASM_STLevel2 = false;
            Branch = string.Empty;
            OrderRights = string.Empty;
        }

        public static bool FourLAllow = false;
        public static bool SixLAllow = false;
        public static bool AuctionAllow = false;
        public static bool BlockDealAllow = false;
        public static bool ODDlotAllow = false;
        public static bool InstTradingAllow = false;
        /// <summary>
        /// TraderEntitlement_ClearGlobalFlags does not touch these two flags, so they survive a
        /// reset.
        /// </summary>
        public static bool IsClientMasterExpired = false;
        public static bool IsTraderPresentInClientMaster = false;
        public static List<string> membertraderBlockScripList = new List<string>();
        public static List<string> membertraderAllowedScripList = new List<string>();
        public static List<string> membertraderGroupBlocked = new List<string>();
        public static bool admin_GSMLevel0 = false;
        public static bool admin_GSMLevel1 = false;
        public static bool admin_GSMLevel2 = false;
        public static bool admin_GSMLevel3 = false;
        public static bool admin_GSMLevel4 = false;
        public static bool admin_GSMLevel5 = false;
        public static bool admin_GSMLevel6 = false;
        public static bool admin_ASM_LTLevel1 = false;
        public static bool admin_ASM_LTLevel2 = false;
        public static bool admin_ASM_LTLevel3 = false;
        public static bool admin_ASM_LTLevel4 = false;
        public static bool admin_SMSLevel1 = false;
        public static bool admin_IRPLevel0 = false;
        public static bool admin_IRPLevel1 = false;
        public static bool admin_IRPLevel2 = false;
        public static bool admin_ASM_STLevel1 = false;
        public static bool admin_ASM_STLevel2 = false;
        /// <summary>
        /// Both start as string.Empty and are reset to string.Empty rather than null.
        /// </summary>
        public static string Branch = string.Empty;
        public static string OrderRights = string.Empty;
    }
}
