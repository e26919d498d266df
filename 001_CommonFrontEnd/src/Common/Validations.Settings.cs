/*
 * Checks an order or auction offer against the user's order profile limits, the client profile,
 * and the entitlements the admin set for the logged-on trader and member. OrderModel and
 * AuctionOrderModel are both accepted as object and read through pattern matching, and any other
 * object passes the profile checks. The limits come from OrderProfilingVM per segment as text
 * parsed on use, so a blank, unparsable or zero limit never blocks. The profile's AboveLimit
 * setting decides whether a breach is an error or a warning, while a client missing from the
 * client profile is always a warning. Each check returns at its first failure.
 */
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.Admin;
using CommonFrontEnd.Model.Auction;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Profiling;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace CommonFrontEnd.Common
{
    /// <summary>
    /// Checks of orders against the user's order and client profiles and the trader's entitlements.
    /// </summary>
    public static partial class Validations
    {
        #region Order settings and entitlements
        /// <summary>
        /// Segment numbers 1 to 4 select the equity, derivative, currency and commodity limits; any
        /// other number, 0 included, falls to the Other limits.
        /// </summary>
        private static void LimitsOfSegment(int segment, out string maxQty, out string maxValue, out string minQty)
        {
            OrderProfilingVM profile = OrderProfilingVM.GetInstance;
            switch (segment)
            {
                case 1: maxQty = profile.EqMaxOrderQty; maxValue = profile.EqMaxOrderValue; minQty = profile.EqMinOrderQty; break;
                case 2: maxQty = profile.DerMaxOrderQty; maxValue = profile.DerMaxOrderValue; minQty = profile.DerMinOrderQty; break;
                case 3: maxQty = profile.CurrencyMaxOrderQty; maxValue = profile.CurrencyMaxOrderValue; minQty = profile.CurrencyMinOrderQty; break;
                case 4: maxQty = profile.CommodityMaxOrderQty; maxValue = profile.CommodityMaxOrderValue; minQty = profile.CommodityMinOrderQty; break;
                default: maxQty = profile.OtherMaxOrderQty; maxValue = profile.OtherMaxOrderValue; minQty = profile.OtherMinOrderQty; break;
            }
        }

        private static bool CheckOrderSettings(long scripCode, long quantity, decimal price, ref string message, ref string category)
        {
            LimitsOfSegment(CommonFunctions.GetSegmentFromScripCode(scripCode), out string maxQtyText, out string maxValueText, out string minQtyText);
            // "Allowed" skips all three limits; "NotAllowed" makes a breach an ORDER_ERROR, and
            // any other value, null or empty included, makes it an ORDER_WARNING.
            string aboveLimit = OrderProfilingVM.GetInstance.AboveLimit;
            if (aboveLimit == "Allowed")
                return Pass(ref message);
            string kind = aboveLimit == "NotAllowed" ? ORDER_ERROR : ORDER_WARNING;
            // The maximum quantity is tested first, then the minimum, then the value, and only the
            // first breach is reported: with a maximum of 1000, a quantity of 1500 names 1500 and
            // 1000.
            if (long.TryParse(maxQtyText?.Trim(), out long maxQty) && maxQty > 0 && quantity > maxQty)
                return Fail("Order quantity " + quantity + " is more than the maximum order quantity " + maxQty, ref message, ref category, kind);
            if (long.TryParse(minQtyText?.Trim(), out long minQty) && minQty > 0 && quantity < minQty)
                return Fail("Order quantity " + quantity + " is less than the minimum order quantity " + minQty, ref message, ref category, kind);
            // The value is quantity times the rupee price: 100 at 25.50 gives 2550.00, which is
            // then compared with the maximum value.
            decimal value = quantity * price;
            // Only a decimal point is allowed in the parse, so a limit written with thousands
            // separators, such as "1,000", does not parse and the value limit is then not applied.
            if (decimal.TryParse(maxValueText?.Trim(), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out decimal maxValue) && maxValue > 0 && value > maxValue)
                return Fail("Order value " + value.ToString("F2", CultureInfo.InvariantCulture) + " is more than the maximum order value " + maxValue.ToString("F2", CultureInfo.InvariantCulture), ref message, ref category, kind);
            return Pass(ref message);
        }

        /// <summary>
        /// Divides a price held in the smallest unit by 10 to the power of the decimals; with
        /// decimals 0 or less, the scrip's own count from GetDecimal is used. For example, 2550
        /// with 2 decimals gives 25.50.
        /// </summary>
        private static decimal PriceInRupees(long scripCode, long paise, int decimals = 0)
        {
            int dec = decimals > 0 ? decimals : CommonFunctions.GetDecimal((int)scripCode);
            return paise / (decimal)Math.Pow(10, dec);
        }

        /// <summary>
        /// The order's quantity and value against the order profile's limits of its segment.
        /// Above a limit the order is refused ("NotAllowed"), or the user is warned ("Warning").
        /// </summary>
        public static bool OrderSettingValidationForQtyAndValue(object order, ref string message, ref string category)
        {
            // An OrderModel passes its own decimalPoint; an auction offer passes none, so its
            // decimals come from the scrip.
            if (order is OrderModel o)
                return CheckOrderSettings(o.ScripCode, o.OriginalQty, PriceInRupees(o.ScripCode, o.Price, o.decimalPoint), ref message, ref category);
            if (order is AuctionOrderModel a)
                return CheckOrderSettings(a.ScripCode_l, a.OfferQty_l, PriceInRupees(a.ScripCode_l, a.OfferRate_l), ref message, ref category);
            return Pass(ref message);
        }

        /// <summary>
        /// A client order must carry a client of the client profile (by short or complete id);
        /// an unknown client is a warning.
        /// </summary>
        public static bool OrderSettingValidationForShirtClientLimit(object order, ref string message, ref string category)
        {
            string clientId = null, clientType = null;
            if (order is OrderModel o) { clientId = o.ClientId; clientType = o.ClientType; }
            else if (order is AuctionOrderModel a) { clientId = a.ClientId_ca; clientType = a.ClientType; }
            // Orders without a client id, and OWN orders (compared trimmed and upper-cased), skip
            // the client check.
            if (string.IsNullOrWhiteSpace(clientId) || clientType?.Trim().ToUpper() == Enumerations.Order.ClientTypes.OWN.ToString())
                return Pass(ref message);
            var clients = ClientProfilingVM.GetInstance.ObjClientCollection;
            // A missing or empty client profile lets every client through; otherwise the trimmed
            // id must match a short or complete id, ignoring case.
            if (clients != null && clients.Count > 0 && !clients.Any(x => string.Equals(x.ShortClientId, clientId.Trim(), StringComparison.OrdinalIgnoreCase) || string.Equals(x.CompleteClientId, clientId.Trim(), StringComparison.OrdinalIgnoreCase)))
                return Fail("Client " + clientId.Trim() + " is not in the client profile", ref message, ref category, ORDER_WARNING);
            return Pass(ref message);
        }

        /// <summary>The order profile limits and the client profile check of an auction offer.</summary>
        public static bool OrderSettingValidationForShortClient_Auction(AuctionOrderModel order, ref string message, ref string category)
        {
            // Quantity and value go first, so a limit failure is reported and the client check is
            // then not run.
            if (!OrderSettingValidationForQtyAndValue(order, ref message, ref category))
                return false;
            return OrderSettingValidationForShirtClientLimit(order, ref message, ref category);
        }

        /// <summary>
        /// The logged-on trader's entitlements set by the admin: auction, odd lot and block
        /// deal rights of the screen, and scrips or groups blocked for the trader or member.
        /// </summary>
        public static bool TraderEntitlementValidations(object order, ref string message, string screen)
        {
            string category = string.Empty;
            // The scrip code is 0 for any other object, which skips the scrip and group blocks
            // below.
            long scripCode = order is OrderModel o ? o.ScripCode : order is AuctionOrderModel a ? a.ScripCode_l : 0;
            int traderId = UtilityLoginDetails.GETInstance.TraderId;
            // With no entitlement entry for the trader, the screen rights are not checked at all.
            if (MasterSharedMemory.objTraderEntitlementDictBase.TryGetValue(traderId, out TraderEntitlementModel rights) && rights != null)
            {
                // Any screen name starting with "Auction" counts, which covers every auction
                // screen name in ConstantMessages.
                bool auctionScreen = screen != null && screen.StartsWith("Auction");
                if (auctionScreen && !rights.AuctionAllow)
                    return Fail("Auction is not allowed for the trader", ref message, ref category);
                if (screen == "OddLot" && !rights.ODDlotAllow)
                    return Fail("Odd lot is not allowed for the trader", ref message, ref category);
            }
            if (scripCode > 0)
            {
                string scripId = CommonFunctions.GetScripId(scripCode, Enumerations.Exchange.ZALVITRO.ToString());
                string group = CommonFunctions.GetGroupName(scripCode, Enumerations.Exchange.ZALVITRO.ToString(), CommonFunctions.GetSegmentID(scripCode));
                // The trader's entitlements are read before the member's, so a scrip blocked for
                // both is reported as blocked for the trader.
                foreach (var key in new[] { new KeyValuePair<string, int>("TRADER", traderId), new KeyValuePair<string, int>("MEMBER", UtilityLoginDetails.GETInstance.MemberId) })
                {
                    if (!MasterSharedMemory.objScripEntitlementDictBase.TryGetValue(key, out ScripEntitlementModel entitlement) || entitlement == null)
                        continue;
                    // A scrip is blocked when the list holds either its code as text or its scrip
                    // id.
                    if (entitlement.BlockedScripList != null && (entitlement.BlockedScripList.Contains(scripCode.ToString()) || entitlement.BlockedScripList.Contains(scripId)))
                        return Fail("Scrip " + scripId + " is blocked for the " + key.Key.ToLower(), ref message, ref category);
                    // A group block is lifted for a scrip whose code, as text, is in allowScrips;
                    // the scrip id is not looked up in that list.
                    if (entitlement.groupBlock != null && !string.IsNullOrEmpty(group) && entitlement.groupBlock.Contains(group)
                        && (entitlement.allowScrips == null || !entitlement.allowScrips.Contains(scripCode.ToString())))
                        return Fail("Group " + group + " is blocked for the " + key.Key.ToLower(), ref message, ref category);
                }
            }
            // Reached when the trader's screen rights allow the screen and no trader or member
            // block applies to the scrip.
            return Pass(ref message);
        }

        #endregion
    }
}
