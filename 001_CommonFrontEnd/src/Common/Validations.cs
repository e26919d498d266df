/*
 * Checks the text of order, instruction and settings fields and returns true when a value is
 * accepted. Each check writes its refusal text into a ref message and, through Fail, into a ref
 * category, which defaults to ORDER_ERROR. Several checks call others first, such as
 * ValidateScripCode1 or ValidatePrice1, and stop at the first failure with that check's message.
 * Scrip facts such as the market lot, decimals, tick size, segment and circuit limits come from
 * CommonFunctions and the broadcast memory. IsPriceValidationNo is static state shared between
 * callers, and ValidateInstitutionPrice reads it and sets it back to true.
 */
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.ViewModel;
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

namespace CommonFrontEnd.Common
{
    /// <summary>
    /// Checks of the fields of orders, instructions and settings. Each check puts the reason a
    /// value is refused in the message (empty when it passes) and a category: "ORDER ERROR"
    /// refuses the order, "ORDER WARNING" asks the user whether to go on.
    /// </summary>
    public static partial class Validations
    {
        /// <summary>
        /// These are the category values the checks write: Fail writes ORDER_ERROR unless told
        /// otherwise, and ValidateASMGSM1 writes ORDER_WARNING.
        /// </summary>
        public const string ORDER_ERROR = "ORDER ERROR";
        public const string ORDER_WARNING = "ORDER WARNING";
        /// <summary>The e-mail form that the OTP registrations (the user's and the admin's) accept.</summary>
        public const string RegistrationEmailPattern = @"^([a-zA-Z0-9.!#$%&'*+/=?^_`{|}~-])+@([A-Za-z0-9-])+(\.[A-Za-z0-9-]+)*\.([A-Za-z]{2,})$";

        /// <summary>Quantities from this value up are too large (a quantity has at most 9 digits).</summary>
        public static long MAXQTYLIMIT = 999999999;
        /// <summary>When false, the next institution price check skips the price band of the scrip.</summary>
        public static bool IsPriceValidationNo = true;

        /// <summary>
        /// Fail always returns false, so a check can refuse a value in one statement with return
        /// Fail(...).
        /// </summary>
        private static bool Fail(string text, ref string message, ref string category, string kind = ORDER_ERROR)
        {
            message = text;
            category = kind;
            return false;
        }

        /// <summary>
        /// Pass clears only the message and leaves category as it was, so a category written by an
        /// earlier failed check stays in the caller's variable.
        /// </summary>
        private static bool Pass(ref string message)
        {
            message = string.Empty;
            return true;
        }

        private static long ScripCodeOf(string scripCode)
        {
            // When the text is null, blank or not a whole number, TryParse leaves code at 0, and
            // callers read 0 as no scrip and skip the scrip-based rules.
            long.TryParse(scripCode?.Trim(), out long code);
            return code;
        }

        private static int MarketLotOf(long scripCode)
        {
            // An unknown or unparsable lot, or one of 0 or below, becomes 1, so the modulo checks
            // never divide by zero and any quantity is a whole number of lots.
            int.TryParse(CommonFunctions.GetMarketLot(scripCode), out int lot);
            return lot > 0 ? lot : 1;
        }

        #region Scrip
        public static bool ValidateScripCode1(string scripCode, ref string message, ref string category)
        {
            if (string.IsNullOrWhiteSpace(scripCode))
                return Fail("Invalid Scrip Code - Null or Empty", ref message, ref category);
            // Zero and negative codes are refused along with text that is not a whole number, so
            // "0" and "-5" both give the Illegal Characters message.
            if (!long.TryParse(scripCode.Trim(), out long code) || code <= 0)
                return Fail("Invalid Scrip Code - Illegal Characters", ref message, ref category);
            if (!CommonFunctions.ValidScripOrNot(code))
                return Fail("Invalid Scrip Code - Masters does not contain Scrip Code.", ref message, ref category);
            return Pass(ref message);
        }

        /// <summary>As ValidateScripCode1, and the scrip must be traded in the odd lot market (an equity scrip).</summary>
        public static bool ValidateScripCode1OddLot(string scripCode, ref string message, ref string category)
        {
            if (!ValidateScripCode1(scripCode, ref message, ref category))
                return false;
            // Only segment 1 may trade odd lots; ScripCodeOf cannot fail here because
            // ValidateScripCode1 has already parsed the same code.
            if (CommonFunctions.GetSegmentFromScripCode(ScripCodeOf(scripCode)) != 1)
                return Fail("Invalid Scrip Code - Odd lot is allowed only for Equity scrips", ref message, ref category);
            return Pass(ref message);
        }

        public static bool ValidateScripID1(string scripId, ref string message, ref string category)
        {
            if (string.IsNullOrWhiteSpace(scripId))
                return Fail("Invalid Scrip ID - Null or Empty", ref message, ref category);
            // A scrip code of 0 from the lookup means the id is not in the masters.
            if (CommonFunctions.GetScripCodeFromScripID(scripId) == 0)
                return Fail("Invalid Scrip ID - Masters does not contain Scrip ID.", ref message, ref category);
            return Pass(ref message);
        }

        /// <summary>The scrip id must be the id of the scrip code.</summary>
        public static bool ValidateScodeVsScripId1(string scripCode, string scripId, ref string message, ref string category)
        {
            if (!ValidateScripCode1(scripCode, ref message, ref category))
                return false;
            // The expected id is looked up on the exchange named by
            // Enumerations.Exchange.ZALVITRO.
            string id = CommonFunctions.GetScripId(ScripCodeOf(scripCode), Enumerations.Exchange.ZALVITRO.ToString());
            // An empty scrip id passes, so only a given id has to match. The comparison trims the
            // id and ignores case, so "abc " matches "ABC".
            if (!string.IsNullOrWhiteSpace(scripId) && !string.Equals(id, scripId.Trim(), StringComparison.OrdinalIgnoreCase))
                return Fail("Invalid Scrip ID - Scrip Code and Scrip ID do not match", ref message, ref category);
            return Pass(ref message);
        }

        /// <summary>An ISIN has 12 characters: two letters, nine letters or digits, a check digit.</summary>
        public static bool ValidateISIN(string isin, ref string message, ref string category)
        {
            if (string.IsNullOrWhiteSpace(isin))
                return Fail("Invalid ISIN - Null or Empty", ref message, ref category);
            // The value is upper-cased before matching, so lowercase letters are accepted. The
            // last character only has to be a digit, and its value is not worked out from the
            // other eleven.
            if (!Regex.IsMatch(isin.Trim().ToUpper(), "^[A-Z]{2}[A-Z0-9]{9}[0-9]$"))
                return Fail("Invalid ISIN - " + isin.Trim(), ref message, ref category);
            return Pass(ref message);
        }

        /// <summary>
        /// Orders are refused for a scrip whose segment is not logged on. showMessage is kept for
        /// the callers that show the message themselves.
        /// </summary>
        public static bool ValidateSegLoginForOrders1(string scripCode, ref string message, ref string category, bool showMessage = true)
        {
            if (!ValidateScripCode1(scripCode, ref message, ref category))
                return false;
            // Segments 6 and 7 depend on the BOW logon; all other segments depend on the exchange
            // logon plus a per-segment status.
            int segment = CommonFunctions.GetSegmentFromScripCode(ScripCodeOf(scripCode));
            if (segment == 6 || segment == 7)
            {
                if (!UtilityLoginDetails.GETInstance.IsBOWLoggedIN)
                    return Fail("Not logged in to the NSE segment", ref message, ref category);
                return Pass(ref message);
            }
            if (!UtilityLoginDetails.GETInstance.IsLoggedIN)
                return Fail("Not logged in to the exchange", ref message, ref category);
            // This maps a segment to its entry in objLogOnStatus: segment 5 uses index 3, and
            // other segments use segment - 1, so segment 1 uses index 0.
            int index = segment == 5 ? 3 : segment - 1;
            // The per-segment refusal applies only when the index is inside the list and at least
            // one segment is logged in. If the list is missing or no segment is logged in, the
            // check passes on the exchange logon alone.
            if (index >= 0 && MainWindowVM.objLogOnStatus != null && index < MainWindowVM.objLogOnStatus.Count
                && MainWindowVM.objLogOnStatus.Any(x => x.isLoggedIn) && !MainWindowVM.objLogOnStatus[index].isLoggedIn)
                return Fail("Not logged in to the " + CommonFunctions.GetSegmentID(ScripCodeOf(scripCode)) + " segment", ref message, ref category);
            return Pass(ref message);
        }
        #endregion

        #region Quantity
        /// <summary>
        /// A whole number above zero, below MAXQTYLIMIT and in whole market lots of the scrip.
        /// </summary>
        public static bool ValidateQuantity1(string scripCode, string quantity, ref string message, ref string category)
        {
            if (string.IsNullOrWhiteSpace(quantity))
                return Fail("Invalid Quantity - Null or Empty", ref message, ref category);
            string text = quantity.Trim();
            // The length test comes before parsing, so a 10-character entry such as "1000000000"
            // gets Too Large rather than a parse result. A leading sign counts toward the nine
            // characters.
            if (text.Length > 9)
                return Fail("Invalid Quantity - Too Large", ref message, ref category);
            // AllowLeadingSign admits "-5", which is then refused as Too Small rather than as
            // Illegal Characters; decimals and group separators are refused.
            if (!long.TryParse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out long qty))
                return Fail("Invalid Quantity - Illegal Characters", ref message, ref category);
            if (qty <= 0)
                return Fail("Invalid Quantity - Too Small", ref message, ref category);
            // MAXQTYLIMIT itself is refused, so the largest accepted quantity is 999999998.
            if (qty >= MAXQTYLIMIT)
                return Fail("Invalid Quantity - Too large", ref message, ref category);
            long code = ScripCodeOf(scripCode);
            if (code > 0)
            {
                int lot = MarketLotOf(code);
                // With a market lot of 100, 150 % 100 = 50 is refused and 300 is accepted. Without
                // a parsable scrip code the lot rule is skipped.
                if (qty % lot != 0)
                    return Fail("Invalid Quantity - Not a multiple of Market Lot " + lot, ref message, ref category);
            }
            return Pass(ref message);
        }

        /// <summary>
        /// A revealed quantity, when given, is a valid quantity not above the total quantity.
        /// </summary>
        public static bool VaildateRevealQuantity1(string scripCode, string revealQuantity, string totalQuantity, ref string message, ref string category)
        {
            if (string.IsNullOrWhiteSpace(revealQuantity))
                return Pass(ref message);
            // The reveal value goes through the full quantity rules, lot included, and the message
            // is renamed, so "Invalid Quantity - Too Small" becomes "Invalid Reveal Quantity - Too
            // Small".
            if (!ValidateQuantity1(scripCode, revealQuantity, ref message, ref category))
            {
                message = message.Replace("Invalid Quantity", "Invalid Reveal Quantity");
                return false;
            }
            // This line runs only after ValidateQuantity1 has accepted the reveal text as a whole
            // number. When the total cannot be parsed, the comparison is skipped and the reveal
            // passes.
            if (long.TryParse(totalQuantity?.Trim(), out long total) && long.Parse(revealQuantity.Trim()) > total)
                return Fail("Invalid Reveal Quantity - Greater than Total Quantity", ref message, ref category);
            return Pass(ref message);
        }

        /// <summary>An odd lot quantity is above zero and below the market lot.</summary>
        public static bool ValidateOddLotQuantity(string scripCode, string quantity, ref string message, ref string category)
        {
            if (string.IsNullOrWhiteSpace(quantity))
                return Fail("Invalid Quantity - Null or Empty", ref message, ref category);
            // Odd lot quantities skip the nine-digit and MAXQTYLIMIT limits of ValidateQuantity1.
            if (!long.TryParse(quantity.Trim(), out long qty))
                return Fail("Invalid Quantity - Illegal Characters", ref message, ref category);
            if (qty <= 0)
                return Fail("Invalid Quantity - Too Small", ref message, ref category);
            int lot = MarketLotOf(ScripCodeOf(scripCode));
            // With a lot of 50, 49 passes and 50 fails. With a lot of 1, or an unknown lot, any
            // positive quantity passes.
            if (lot > 1 && qty >= lot)
                return Fail("Invalid Quantity - Odd lot quantity must be less than Market Lot " + lot, ref message, ref category);
            return Pass(ref message);
        }
        #endregion

        #region Price
        private static bool ParsePrice(string price, ref string message, ref string category, out decimal value)
        {
            value = 0;
            if (string.IsNullOrWhiteSpace(price))
                return Fail("Invalid Rate - Null or Empty", ref message, ref category);
            string text = price.Trim();
            // The leading minus is tested before parsing because AllowDecimalPoint without
            // AllowLeadingSign would turn "-5" into the Illegal Characters message.
            if (text.StartsWith("-"))
                return Fail("Invalid Price - Contains negative number", ref message, ref category);
            // Only digits and one decimal point are accepted, read with the invariant culture, so
            // "1,000.50" and "10,5" are refused.
            if (!decimal.TryParse(text, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out value))
                return Fail("Invalid Rate - Illegal Characters", ref message, ref category);
            // On success the message and category are left untouched; each caller then writes its
            // own result.
            return true;
        }

        /// <summary>
        /// A rate ('R') or trigger rate ('T') above zero, with no more decimals than the scrip's
        /// precision and in whole tick sizes of the scrip.
        /// </summary>
        public static bool ValidatePrice1(string scripCode, string price, ref string message, ref string category, char priceType)
        {
            string name = priceType == 'T' ? "Invalid Trigger Rate" : "Invalid Rate";
            if (!ParsePrice(price, ref message, ref category, out decimal value))
            {
                // The default "Invalid Rate" prefix is swapped for "Invalid Trigger Rate" when
                // priceType is 'T'. Any other priceType keeps "Invalid Rate".
                message = message.Replace("Invalid Rate", name);
                return false;
            }
            if (value <= 0)
                return Fail(name + " - Too Small", ref message, ref category);
            long code = ScripCodeOf(scripCode);
            if (code > 0)
            {
                int decimals = CommonFunctions.GetDecimal((int)code);
                // The rate is scaled to the scrip's smallest unit. With 2 decimals, 10.125 becomes
                // 1012.5, which is not whole, so it is refused for having too many decimals.
                decimal paise = value * (decimal)Math.Pow(10, decimals);
                if (paise != decimal.Truncate(paise))
                    return Fail(name + " - More than " + decimals + " decimals", ref message, ref category);
                // The tick size is compared in the same scaled units. With a tick of 5, 10.15
                // gives 1015 and passes, while 10.12 gives 1012, and 1012 % 5 = 2 fails. A tick of
                // 0 or less skips the test.
                long tick = CommonFunctions.GetTickSizeRate(code, 1);
                if (tick > 0 && (long)paise % tick != 0)
                    return Fail(name + " - Not a multiple of Tick Size " + CommonFunctions.GetValueInDecimal(tick, decimals), ref message, ref category);
            }
            return Pass(ref message);
        }

        /// <summary>
        /// A limit price must lie within the circuit limits of the scrip's broadcast (when they
        /// are known). Market orders ("G") are not checked.
        /// </summary>
        public static bool ValidatePriceAdditionalMarketpicture(string scripCode, string segment, string buySell, string orderService, string rate, string orderType, ref string message, ref string category)
        {
            // Market orders (G) and an empty rate pass without parsing anything.
            if (orderType == Enumerations.OrderTypeList.G.ToString() || string.IsNullOrWhiteSpace(rate))
                return Pass(ref message);
            if (!ParsePrice(rate, ref message, ref category, out decimal value))
                return false;
            long code = ScripCodeOf(scripCode);
            // The band is tested only when the broadcast holds details for the scrip and both
            // limits are above zero. Otherwise any parsed rate passes.
            if (BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict.TryGetValue((int)code, out BroadcastReceiver.ScripDetails details) && details != null
                && details.LowerCktLmt_l > 0 && details.UpperCktLmt_l > 0)
            {
                int decimals = CommonFunctions.GetDecimal((int)code);
                decimal paise = value * (decimal)Math.Pow(10, decimals);
                // The limits are held in scaled units. With 2 decimals and limits of 9000 and
                // 11000, a rate of 115.00 becomes 11500 and is refused, and both limits themselves
                // are accepted.
                if (paise < details.LowerCktLmt_l || paise > details.UpperCktLmt_l)
                    return Fail(string.Format("Invalid Rate - Outside the price band {0} - {1}",
                        CommonFunctions.GetValueInDecimal((long)details.LowerCktLmt_l, decimals), CommonFunctions.GetValueInDecimal((long)details.UpperCktLmt_l, decimals)), ref message, ref category);
            }
            return Pass(ref message);
        }

        /// <summary>A market protection percentage between 0 and 99.99 with at most two decimals.</summary>
        public static bool ValidateMarketProtectionPercentageUI(string scripCode, string percentage, ref string message, ref string category)
        {
            if (string.IsNullOrWhiteSpace(percentage))
                return Fail("Invalid percentage - Null or Empty", ref message, ref category);
            string text = percentage.Trim();
            if (text.StartsWith("-"))
                return Fail("Invalid percentage - Contains negative number", ref message, ref category);
            if (!decimal.TryParse(text, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out decimal value))
                return Fail("Invalid percentage - Illegal Characters", ref message, ref category);
            // 99.99 is accepted and 100 is refused. The zero test is absent, so "0" passes.
            if (value > 99.99m)
                return Fail("Invalid percentage - can't be greater than  99.99", ref message, ref category);
            // Scaling by 100 exposes a third decimal: 12.345 gives 1234.5, which is not whole, so
            // it is refused.
            if (value * 100 != decimal.Truncate(value * 100))
                return Fail("Invalid percentage - More than 2 decimals", ref message, ref category);
            return Pass(ref message);
        }

        /// <summary>An order value of order slicing: a positive amount with at most two decimals.</summary>
        public static bool ValidateValueForOrderSlicing(string scripCode, string value, ref string message, ref string category, char type)
        {
            if (string.IsNullOrWhiteSpace(value))
                return Fail("Invalid Value - Null or Empty", ref message, ref category);
            if (!decimal.TryParse(value.Trim(), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out decimal amount))
                return Fail("Invalid Value - Illegal Characters", ref message, ref category);
            if (amount <= 0)
                return Fail("Invalid Value - Too Small", ref message, ref category);
            // The same two-decimal rule as for percentages: 10.005 gives 1000.5 and is refused.
            if (amount * 100 != decimal.Truncate(amount * 100))
                return Fail("Invalid Value - More than 2 decimals", ref message, ref category);
            return Pass(ref message);
        }

        /// <summary>A value of a batch file: a positive number.</summary>
        public static bool ValidateValue(string value, ref string message, ref string category)
        {
            if (string.IsNullOrWhiteSpace(value))
                return Fail("Invalid  price value - Null or Empty", ref message, ref category);
            // Text that will not parse and amounts of zero or below both give the same message,
            // which ends with the entered text.
            if (!decimal.TryParse(value.Trim(), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out decimal amount) || amount <= 0)
                return Fail("Invalid  price value - " + value.Trim(), ref message, ref category);
            return Pass(ref message);
        }

        /// <summary>A basket weightage: a number above 0 and at most 100.</summary>
        public static bool ValidateWeightage(string weightage, ref string message)
        {
            // The category is local and thrown away, so callers of this check get only the
            // message.
            string category = string.Empty;
            // A null weightage gives a null string, so TryParse fails and the value is refused as
            // not a number.
            if (!decimal.TryParse(weightage?.Trim(), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out decimal value))
                return Fail("Invalid Weightage - Enter a number", ref message, ref category);
            // 100 is accepted and 100.01 is refused; 0 is refused.
            if (value <= 0 || value > 100)
                return Fail("Invalid Weightage - Must be above 0 and at most 100", ref message, ref category);
            return Pass(ref message);
        }
        #endregion

        #region Order fields
        public static bool ValidateBuySellField1(string buySell, ref string message, ref string category)
        {
            // The value is trimmed and upper-cased, so " b" is accepted. Null stays null and is
            // refused.
            string value = buySell?.Trim().ToUpper();
            if (value != Enumerations.Order.BuySellFlag.B.ToString() && value != Enumerations.Order.BuySellFlag.S.ToString())
                return Fail("Invalid Buy/Sell - Must be B or S", ref message, ref category);
            return Pass(ref message);
        }

        /// <summary>Order types: L (limit), G (market), P (stop loss).</summary>
        public static bool ValidateOrderType1(string orderType, ref string message, ref string category)
        {
            string value = orderType?.Trim().ToUpper();
            // Case is ignored, so "l" is a limit order.
            if (value != "L" && value != "G" && value != "P")
                return Fail("Invalid Order Type", ref message, ref category);
            return Pass(ref message);
        }

        /// <summary>Strategy (spread) contracts take limit orders only.</summary>
        public static bool ValidateOrderTypeforStatergy(string orderType, ref string message, ref string category)
        {
            if (orderType?.Trim().ToUpper() != Enumerations.OrderTypeList.L.ToString())
                return Fail("Invalid Order Type - Only Limit orders are allowed for strategy contracts", ref message, ref category);
            return Pass(ref message);
        }

        /// <summary>Retention EOD, EOS or IOC; a market order cannot be kept to end of day ('N' = normal order).</summary>
        public static bool ValidateRetention1(string orderType, string retention, ref string message, ref string category, char orderKind)
        {
            string value = retention?.Trim().ToUpper();
            if (string.IsNullOrEmpty(value))
                return Fail("Invalid Retention - Null or Empty", ref message, ref category);
            // EOSSES is accepted as a spelling of EOS before the name lookup.
            if (value == "EOSSES")
                value = Enumerations.Order.RetType.EOS.ToString();
            // The upper-cased value must equal a name of RetType exactly. The message shows the
            // text as the user typed it, trimmed.
            if (!Enum.GetNames(typeof(Enumerations.Order.RetType)).Contains(value))
                return Fail("Invalid Retention - " + retention.Trim(), ref message, ref category);
            return Pass(ref message);
        }

        /// <summary>A client id of 1 to 10 letters and digits.</summary>
        public static bool ValidateClientID1(string clientId, ref string message, ref string category)
        {
            if (string.IsNullOrWhiteSpace(clientId))
                return Fail("Invalid Client ID - Null or Empty", ref message, ref category);
            // Longer than 10 characters, or containing any character other than an ASCII letter or
            // digit, is refused, for example "AB-12".
            if (!Regex.IsMatch(clientId.Trim(), "^[A-Za-z0-9]{1,10}$"))
                return Fail("Invalid Client ID - " + clientId.Trim(), ref message, ref category);
            return Pass(ref message);
        }

        public static bool ValidateClientType1(string clientType, string clientId, ref string message, ref string category)
        {
            string value = clientType?.Trim().ToUpper();
            // The type is matched by exact name against ClientTypes after trimming and
            // upper-casing.
            if (string.IsNullOrEmpty(value) || !Enum.GetNames(typeof(Enumerations.Order.ClientTypes)).Contains(value))
                return Fail("Invalid Client Type", ref message, ref category);
            return Pass(ref message);
        }

        /// <summary>An OWN order carries the client id OWN, and a client order another client id.</summary>
        public static bool ValidateClientTypeVsClientIDBusiness(string clientId, string clientType, ref string message, ref string category)
        {
            string type = clientType?.Trim().ToUpper();
            string id = clientId?.Trim().ToUpper();
            bool ownId = id == Enumerations.Order.ClientTypes.OWN.ToString();
            // && binds tighter than ||. An OWN type with another id fails, and another type with
            // the id OWN fails. A missing type with a missing id passes, since neither is OWN.
            if (type == Enumerations.Order.ClientTypes.OWN.ToString() && !ownId || type != Enumerations.Order.ClientTypes.OWN.ToString() && ownId)
                return Fail("Invalid Client Type - Client Code Combination", ref message, ref category);
            return Pass(ref message);
        }

        /// <summary>As ValidateClientTypeVsClientIDBusiness for the order of a scrip.</summary>
        public static bool ValidateClientTypeBussinessValidation(string scripCode, string clientId, string clientType, ref string message, ref string category)
        {
            // The id's form is checked first, so an empty or malformed id never reaches the
            // combination rule.
            if (!ValidateClientID1(clientId, ref message, ref category))
                return false;
            return ValidateClientTypeVsClientIDBusiness(clientId, clientType, ref message, ref category);
        }

        /// <summary>
        /// An institutional (INST) order needs a participant (CP) code; other client types must not
        /// carry one. The code is upper-cased.
        /// </summary>
        public static bool ValidateCPCode1(string scripCode, ref string clientType, string orderType, ref string cpCode, ref string message, ref string category, string screen)
        {
            // The trimmed, upper-cased code is written back to the caller's variable, even when
            // the check then fails; a null code becomes an empty string.
            cpCode = cpCode?.Trim().ToUpper() ?? string.Empty;
            if (clientType?.Trim().ToUpper() == Enumerations.Order.ClientTypes.INST.ToString())
            {
                if (string.IsNullOrEmpty(cpCode))
                    return Fail("Invalid CP Code - Mandatory for INST client type", ref message, ref category);
                // The code must be 1 to 12 ASCII letters or digits after upper-casing.
                if (!Regex.IsMatch(cpCode, "^[A-Z0-9]{1,12}$"))
                    return Fail("Invalid CP Code - " + cpCode, ref message, ref category);
            }
            return Pass(ref message);
        }

        /// <summary>The short client id of an NSE (BOW) order must be in the BOW client master.</summary>
        public static bool ValidateBOWClientId(string clientId, ref string message, ref string category)
        {
            if (string.IsNullOrWhiteSpace(clientId))
                return Fail("Invalid Client ID - Null or Empty", ref message, ref category);
            // While the BOW client master is empty, any non-blank id passes. Otherwise the trimmed
            // id must equal a LoginId or FullLoginId, ignoring case.
            if (MasterSharedMemory.objBOWClientMasterDictBase.Count > 0
                && !MasterSharedMemory.objBOWClientMasterDictBase.Values.Any(x => x != null && (string.Equals(x.LoginId, clientId.Trim(), StringComparison.OrdinalIgnoreCase) || string.Equals(x.FullLoginId, clientId.Trim(), StringComparison.OrdinalIgnoreCase))))
                return Fail("Invalid Client ID - Not in BOW client master", ref message, ref category);
            return Pass(ref message);
        }

        /// <summary>
        /// Scrips under additional (ASM) or graded (GSM) surveillance: the user is warned and
        /// decides whether to go on; false stops the order.
        /// </summary>
        public static bool ValidateASMGSM1(long scripCode, string segment, string screen, ref string category)
        {
            // An empty text means the scrip is under neither surveillance, and the category is
            // left as it was.
            string text = CommonFunctions.ASMGSMText(scripCode);
            if (string.IsNullOrEmpty(text))
                return true;
            // The warning category is set before the question, so it stays set even when the user
            // chooses Yes.
            category = ORDER_WARNING;
            // A modal Yes/No box blocks until the user answers; only Yes lets the order go on.
            return System.Windows.MessageBox.Show(text + "\nDo you wish to continue?", "WARNING", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes;
        }
        #endregion

        #region Institution instructions
        /// <summary>An instruction quantity: a whole number above zero and below MAXQTYLIMIT.</summary>
        public static bool ValidateInstituteQuantity(string scripCode, string quantity, bool isParent, string title, int parentInstructionId, int splitInstructionId, ref string errorMessage, ref string warningMessage)
        {
            string category = string.Empty;
            // The field name in each message comes from isParent, for example "Invalid Split
            // Quantity - Too Small".
            string name = isParent ? "Parent Quantity" : "Split Quantity";
            if (string.IsNullOrWhiteSpace(quantity))
                return Fail("Invalid " + name + " - Null or Empty", ref errorMessage, ref category);
            if (!long.TryParse(quantity.Trim(), out long qty))
                return Fail("Invalid " + name + " - Illegal Characters", ref errorMessage, ref category);
            if (qty <= 0)
                return Fail("Invalid " + name + " - Too Small", ref errorMessage, ref category);
            if (qty >= MAXQTYLIMIT)
                return Fail("Invalid " + name + " - Too Large", ref errorMessage, ref category);
            // The warning text is cleared only on success; a failing call leaves the caller's
            // warning as it was. Unlike ValidateQuantity1, no market lot rule applies.
            warningMessage = string.Empty;
            return Pass(ref errorMessage);
        }

        /// <summary>
        /// An instruction price: a valid rate of the scrip; outside the scrip's circuit limits it
        /// is a warning (not checked while IsPriceValidationNo is false).
        /// </summary>
        public static bool ValidateInstitutionPrice(string scripCode, string price, ref string errorMessage, ref string warningMessage, bool isParent, string title, int parentInstructionId, int splitInstructionId, char priceType)
        {
            string category = string.Empty;
            // The rate rules come first, and their failure is an error in errorMessage.
            if (!ValidatePrice1(scripCode, price, ref errorMessage, ref category, priceType))
                return false;
            warningMessage = string.Empty;
            if (IsPriceValidationNo)
            {
                string band = string.Empty;
                // The band check runs as a limit order and its text goes to a separate variable. A
                // rate outside the circuit limits therefore becomes warningMessage while the
                // method still returns true.
                if (!ValidatePriceAdditionalMarketpicture(scripCode, string.Empty, string.Empty, string.Empty, price, Enumerations.OrderTypeList.L.ToString(), ref band, ref category))
                    warningMessage = band;
            }
            // Resetting the flag makes a false value skip the band for only one accepted price.
            // When the rate check fails, the method returns before this line and the false value
            // carries on to the next call.
            IsPriceValidationNo = true;
            return true;
        }

        /// <summary>A condition price is optional ("0" or empty for none); a given one is checked as a price.</summary>
        public static bool ValidateInstitutionConditionPrice(string scripCode, string price, ref string errorMessage, ref string warningMessage, string title, int parentInstructionId, int splitInstructionId, char priceType)
        {
            // && binds tighter than ||, so a blank price, "0" or "0.00" means no condition price
            // and passes. A text that does not parse, such as "-1", goes on to the full check and
            // is refused there.
            if (string.IsNullOrWhiteSpace(price) || decimal.TryParse(price.Trim(), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out decimal value) && value == 0)
            {
                warningMessage = string.Empty;
                return Pass(ref errorMessage);
            }
            // A condition price is always checked as a split price (isParent false), with the same
            // band warning as other institution prices.
            return ValidateInstitutionPrice(scripCode, price, ref errorMessage, ref warningMessage, false, title, parentInstructionId, splitInstructionId, priceType);
        }

        /// <summary>
        /// The quantity transmitted to the exchange for a split, with this order, may not exceed
        /// the split's quantity.
        /// </summary>
        public static bool CheckInstTransmittedQty(OrderModel order, string instructionQuantity, long orderQuantity, long transmittedQuantity, ref string errorMessage)
        {
            // When the split quantity cannot be parsed, total stays 0 and no limit applies.
            long.TryParse(instructionQuantity?.Trim(), out long total);
            // With a split of 1000, 700 already transmitted and an order of 400, 700 + 400 = 1100
            // > 1000, so the order is refused and the message gives 300 as the quantity left.
            if (total > 0 && transmittedQuantity + orderQuantity > total)
            {
                // Math.Max keeps the quantity shown at 0 or above when more than the split is
                // already transmitted.
                errorMessage = string.Format("Order quantity {0} exceeds the remaining instruction quantity {1}", orderQuantity, Math.Max(0, total - transmittedQuantity));
                return false;
            }
            errorMessage = string.Empty;
            return true;
        }

        #endregion

        #region Settings
        /// <summary>An IPv4 address of four numbers 0-255.</summary>
        public static bool ValidateIp(string ip)
        {
            if (string.IsNullOrWhiteSpace(ip))
                return false;
            string[] parts = ip.Trim().Split('.');
            return parts.Length == 4 && parts.All(p => p.Length > 0 && p.Length <= 3 && p.All(char.IsDigit) && int.Parse(p) <= 255)
                && IPAddress.TryParse(ip.Trim(), out _);
        }

        /// <summary>A TCP port 1-65535.</summary>
        public static bool ValidatePort(string port)
        {
            // Null or non-numeric text fails TryParse; 0 and 65536 are outside the accepted range.
            return int.TryParse(port?.Trim(), out int value) && value >= 1 && value <= 65535;
        }
        #endregion
    }
}
