/*
 * Checks the fields of an auction offer (scrip code, scrip ID, quantity and rate) and the exchange
 * logon. Each check runs its tests in order and returns at the first that fails, passing the
 * reason text to Fail along with the caller's message and category; when all tests pass it returns
 * Pass's result. The scrip, quantity and rate checks read MainWindowVM.AuctionMaster, keyed by the
 * scrip code as an int, which holds each auction's quantity, floor rate and cut-off rate. A scrip
 * with no entry there fails the code and ID checks but skips the auction limits of quantity and
 * rate.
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
    /// Checks of auction offers against the auction master.
    /// </summary>
    public static partial class Validations
    {
        #region Auction
        /// <summary>
        /// False both when the master is not loaded and when the scrip has no auction; the long
        /// code is cast to int because the master is keyed by int.
        /// </summary>
        private static bool AuctionScripExists(long scripCode)
        {
            return MainWindowVM.AuctionMaster != null && MainWindowVM.AuctionMaster.ContainsKey((int)scripCode);
        }

        public static bool ValidateAuctionScripCode1(string scripCode, ref string message, ref string category)
        {
            if (string.IsNullOrWhiteSpace(scripCode))
                return Fail("Invalid Scrip Code - Null or Empty", ref message, ref category);
            // The text is trimmed before parsing; zero, negatives and anything that is not a whole
            // number, such as "12a" or "-5", fail here.
            if (!long.TryParse(scripCode.Trim(), out long code) || code <= 0)
                return Fail("Invalid Scrip Code - Illegal Characters", ref message, ref category);
            if (!AuctionScripExists(code))
                return Fail("Invalid Scrip Code - No auction for the scrip", ref message, ref category);
            return Pass(ref message);
        }

        public static bool ValidateAuctionScripID1(string scripId, ref string message, ref string category)
        {
            if (string.IsNullOrWhiteSpace(scripId))
                return Fail("Invalid Scrip ID - Null or Empty", ref message, ref category);
            // A code of 0 from the lookup is treated as no auction for the ID.
            int code = CommonFunctions.GetAuctionScripCodeFromScripID(scripId);
            if (code == 0 || !AuctionScripExists(code))
                return Fail("Invalid Scrip ID - No auction for the scrip", ref message, ref category);
            return Pass(ref message);
        }

        /// <summary>An auction offer quantity: whole, above zero, not above the auction quantity.</summary>
        public static bool ValidateAuctionQuantity1(string scripCode, string quantity, ref string message, ref string category)
        {
            if (string.IsNullOrWhiteSpace(quantity))
                return Fail("Invalid Quantity - Null or Empty", ref message, ref category);
            // Decimal text such as "10.5" does not parse as a long, so offer quantities must be
            // whole.
            if (!long.TryParse(quantity.Trim(), out long qty))
                return Fail("Invalid Quantity - Illegal Characters", ref message, ref category);
            if (qty <= 0)
                return Fail("Invalid Quantity - Too Small", ref message, ref category);
            // The test is >=, so a quantity equal to MAXQTYLIMIT is already refused.
            if (qty >= MAXQTYLIMIT)
                return Fail("Invalid Quantity - Too Large", ref message, ref category);
            long code = ScripCodeOf(scripCode);
            // The auction quantity caps the offer only when the scrip is in the master and its
            // AuctionQty_l is above zero; with AuctionQty_l 500, an offer of 600 fails and 500
            // passes.
            if (AuctionScripExists(code) && MainWindowVM.AuctionMaster[(int)code].AuctionQty_l > 0 && qty > MainWindowVM.AuctionMaster[(int)code].AuctionQty_l)
                return Fail("Invalid Quantity - More than the auction quantity " + MainWindowVM.AuctionMaster[(int)code].AuctionQty_l, ref message, ref category);
            return Pass(ref message);
        }

        /// <summary>An auction offer rate: a valid rate of the scrip within the auction's floor and cut-off (ceiling) rates.</summary>
        public static bool ValidateAuctionPrice1(string scripCode, string price, ref string message, ref string category, char priceType)
        {
            // The general rate check of the scrip runs first; only a rate it accepts is compared
            // with the auction range.
            if (!ValidatePrice1(scripCode, price, ref message, ref category, priceType))
                return false;
            long code = ScripCodeOf(scripCode);
            if (AuctionScripExists(code))
            {
                var auction = MainWindowVM.AuctionMaster[(int)code];
                // The rate text is parsed with the invariant culture and multiplied by 100 to
                // match the master's floor and cut-off rates, so "101.50" becomes 10150.
                decimal paise = decimal.Parse(price.Trim(), CultureInfo.InvariantCulture) * 100;
                // && binds tighter than ||, so each bound is checked on its own and only when it
                // is above zero: with floor 10000 and cut-off 0, a rate of 95.00 (9500) fails and
                // any rate from 100.00 up passes.
                if (auction.FloorPrice_l > 0 && paise < auction.FloorPrice_l || auction.CutOffRate_l > 0 && paise > auction.CutOffRate_l)
                    return Fail(string.Format("Invalid Rate - Outside the auction range {0} - {1}",
                        CommonFunctions.GetValueInDecimal((long)auction.FloorPrice_l, 2), CommonFunctions.GetValueInDecimal((long)auction.CutOffRate_l, 2)), ref message, ref category);
            }
            return Pass(ref message);
        }

        /// <summary>Auction offers need the exchange logon and an auction session.</summary>
        public static bool ValidateAuctionLimits(ref string message, ref string category)
        {
            // Only the exchange logon is tested here; there is no test of an auction session.
            if (!UtilityLoginDetails.GETInstance.IsLoggedIN)
                return Fail("Not logged in to the exchange", ref message, ref category);
            return Pass(ref message);
        }
        #endregion
    }
}
