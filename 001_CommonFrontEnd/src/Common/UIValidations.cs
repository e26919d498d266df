/*
 * Checks the raw text of order-entry fields and returns an empty string when a field passes or a
 * user-facing message when it fails. ValidateAllUIFields runs the single-field checks in a fixed
 * order and returns the first message it gets, so the user sees one error at a time. The scrip
 * code and scrip ID checks choose a master dictionary in MasterSharedMemory by segment name, so
 * those dictionaries must be loaded before the checks are used. Each method logs any exception
 * through ExceptionUtility and returns the message set before the throw, empty if none was set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CommonFrontEnd.Common;
using static CommonFrontEnd.Common.Enumerations.Order;
using static System.Enum;
using CommonFrontEnd.SharedMemories;


namespace CommonFrontEnd.Common
{
    /// <summary>
    /// Holds no state; every method is static and reads only its arguments and, for scrip checks,
    /// the shared master dictionaries.
    /// </summary>
    public class UIValidations
    {
        /// <summary>
        /// Checks the limit rate only for order types L, K and P; any other type returns an empty
        /// string without looking at the rate. Later checks overwrite the message from earlier
        /// ones, so the last failing rule decides the text.
        /// </summary>
        public static string ValidateRateUI(string scripCode,string orderType, string rate)
        {
            string strvalidationmessage = string.Empty;
            try
            {
                if(orderType == "L" || orderType == "K" || orderType == "P")
                {
                    if (!string.IsNullOrEmpty(rate))
                    {
                        // Only a trailing minus is flagged, e.g. "12-" gives "Illegal Characters
                        // in Rate".
                        if (rate.Contains("-"))
                        {
                            if (rate.EndsWith("-"))
                            {
                                strvalidationmessage = "Illegal Characters in Rate";
                            }
                        }
                        if (rate.Contains("."))
                        {
                            // Both ends must be a dot to fail, so "." or ".5." give "Invalid rate"
                            // while "12.5" passes.
                            if (rate.StartsWith(".") && rate.EndsWith("."))
                            {
                                strvalidationmessage = "Invalid rate";
                            }
                        }
                    }
                    else
                    {
                        // A null or empty rate fails for these order types.
                        strvalidationmessage = "Invalid rate";
                    }
                }              
            }
            catch (Exception ex)
            {
                // The message set before the exception is returned, so an exception never by
                // itself produces an error text.
                ExceptionUtility.LogError(ex);
            }
            return strvalidationmessage;
        }
        /// <summary>
        /// Requires a trigger rate when OCO is checked or when the order type is P; with neither
        /// condition the method returns an empty string.
        /// </summary>
        public static string ValidateTriggerRateUI(string scripCode, string orderType, string triggerRate,bool isOcoChecked)
        {
            string strvalidationmessage = string.Empty;
            try
            {
                if (isOcoChecked)
                {
                    if (!string.IsNullOrEmpty(triggerRate))
                    {
                        if (triggerRate.Contains("-"))
                        {
                            // Unlike the rate check, a minus fails only when it is at both ends,
                            // e.g. "-" or "-5-".
                            if (triggerRate.StartsWith("-") && triggerRate.EndsWith("-"))
                            {
                                strvalidationmessage = "Illegal Characters in Trigger Rate";
                            }
                        }
                        if (triggerRate.Contains("."))
                        {
                            if (triggerRate.StartsWith(".") && triggerRate.EndsWith("."))
                            {
                                strvalidationmessage = "Invalid trigger rate";
                            }
                        }
                    }
                    else
                    {
                        strvalidationmessage = "Invalid trigger rate";
                    }
                }

                // This block runs independently of the OCO block, so when both apply the same
                // string is checked twice and gives the same message.
                if (orderType == "P")
                {
                    if (!string.IsNullOrEmpty(triggerRate))
                    {
                        if (triggerRate.Contains("-"))
                        {
                            if (triggerRate.StartsWith("-") && triggerRate.EndsWith("-"))
                            {
                                strvalidationmessage = "Illegal Characters in Trigger Rate";
                            }
                        }
                        if (triggerRate.Contains("."))
                        {
                            if (triggerRate.StartsWith(".") && triggerRate.EndsWith("."))
                            {
                                strvalidationmessage = "Invalid trigger rate";
                            }
                        }
                    }
                    else
                    {
                        strvalidationmessage = "Invalid trigger rate";
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
            return strvalidationmessage;
        }
        /// <summary>
        /// Applies three rules in an else-if chain, so only the first one that matches sets the
        /// message; all of them give the same text.
        /// </summary>
        public static string ValidateQtyUI(string scripCode, string qty)
        {
            string strvalidationmessage = string.Empty;
            try
            {
                if (!string.IsNullOrEmpty(qty))
                {
                    // Fails only when the text both starts and ends with a dot, such as "." alone.
                    if (qty.Contains(".") && qty.StartsWith(".") && qty.EndsWith("."))
                    {
                        strvalidationmessage = "Invalid Total Quantity";
                    }
                    else if (qty.Contains("-"))
                    {
                        strvalidationmessage = "Invalid Total Quantity";
                    }
                    else if(qty == "0")
                    {
                        strvalidationmessage = "Invalid Total Quantity";
                    }

                }
                else
                {
                    // A null or empty quantity fails.
                    strvalidationmessage = "Invalid Total Quantity";
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
            return strvalidationmessage;
        }
        /// <summary>
        /// Uses the same rules as ValidateQtyUI, so an empty reveal quantity also fails rather than
        /// being treated as optional.
        /// </summary>
        public static string ValidateRevealQtyUI(string scripCode, string revealQty)
        {
            string strvalidationmessage = string.Empty;
            try
            {
                if (!string.IsNullOrEmpty(revealQty))
                {
                    if (revealQty.Contains(".") && revealQty.StartsWith(".") && revealQty.EndsWith("."))
                    {
                        strvalidationmessage = "Invalid Reveal Quantity";
                    }
                    else if (revealQty.Contains("-"))
                    {
                        strvalidationmessage = "Invalid Reveal Quantity";
                    }
                    else if(revealQty == "0")
                    {
                        strvalidationmessage = "Invalid Reveal Quantity";
                    }
                }
                else
                {
                    strvalidationmessage = "Invalid Reveal Quantity";
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
            return strvalidationmessage;
        }
        /// <summary>
        /// Fails when nothing is selected or when the selection is not in the allowed list.
        /// </summary>
        public static string ValidateClientTypeUI(string scripCode, string clienttypeselected, List<string> Clienttypelst)
        {
            string strvalidationmessage = string.Empty;
            try
            {
                if (string.IsNullOrEmpty(clienttypeselected))
                {
                    strvalidationmessage = "Invalid Client Type";
                }
                // The membership check is skipped when the list is null or empty, so then any
                // non-empty selection passes; List.Contains uses default string equality, which is
                // case-sensitive.
                if (Clienttypelst !=null && Clienttypelst.Count > 0 && !Clienttypelst.Contains(clienttypeselected))
                {
                    strvalidationmessage = "Invalid Client Type";
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
            return strvalidationmessage;
        }
        /// <summary>
        /// Picks the master dictionary by segment and checks that the code, read as a 64-bit
        /// number, is one of its keys; a segment matching none of the five names returns an empty
        /// string.
        /// </summary>
        public static string ValidateScripCodeUI(string scripCode, string segment)
        {
            string strvalidationmessage = string.Empty;
            try
            {
                // The segment is compared with the enum member's name as text, so the caller must
                // pass that exact name.
                if (segment == ScripSegment.Equity.ToString())
                {
                    if (!string.IsNullOrEmpty(scripCode))
                    {
                        // Returns at the first character that char.IsNumber rejects, e.g. "50A"
                        // fails at "A"; char.IsNumber also accepts numeric characters outside 0-9.
                        char[] Chars = scripCode.ToCharArray();
                        foreach (char ch in Chars)
                        {
                            if (!char.IsNumber(ch))
                            {
                                strvalidationmessage = "Invalid ScripCode";
                                return strvalidationmessage;
                            }
                        }
                        // Convert.ToInt64 throws on text that is too long to fit or not parseable,
                        // which goes to the catch block with the message still empty.
                        Int64 ScripToken = Convert.ToInt64(scripCode);
                        // Equity codes are looked up in objMastertxtDictBaseZALVITRO, e.g.
                        // "500325" becomes key 500325.
                        if (!SharedMemories.MasterSharedMemory.objMastertxtDictBaseZALVITRO.ContainsKey(ScripToken))
                        {
                            strvalidationmessage = "Invalid ScripCode";
                        }
                    }
                    else
                    {
                        strvalidationmessage = "Invalid ScripCode";
                    }
                }
                else if (segment == ScripSegment.Debt.ToString())
                {
                    if (!string.IsNullOrEmpty(scripCode))
                    {
                        char[] Chars = scripCode.ToCharArray();
                        foreach (char ch in Chars)
                        {
                            if (!char.IsNumber(ch))
                            {
                                strvalidationmessage = "Invalid ScripCode";
                                return strvalidationmessage;
                            }
                        }
                        Int64 ScripToken = Convert.ToInt64(scripCode);
                        // Debt reuses the same dictionary as Equity, so a code valid in one of
                        // these segments is valid in the other.
                        if (!SharedMemories.MasterSharedMemory.objMastertxtDictBaseZALVITRO.ContainsKey(ScripToken))
                        {
                            strvalidationmessage = "Invalid ScripCode";
                        }
                    }
                    else
                    {
                        strvalidationmessage = "Invalid ScripCode";
                    }

                }
                else if (segment == ScripSegment.Derivative.ToString())
                {
                    if (!string.IsNullOrEmpty(scripCode))
                    {
                        char[] Chars = scripCode.ToCharArray();
                        foreach (char ch in Chars)
                        {
                            if (!char.IsNumber(ch))
                            {
                                strvalidationmessage = "Invalid ScripCode";
                                return strvalidationmessage;
                            }
                        }
                        Int64 ScripToken = Convert.ToInt64(scripCode);
                        // Derivative codes are checked against their own dictionary.
                        if (!SharedMemories.MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO.ContainsKey(ScripToken))
                        {
                            strvalidationmessage = "Invalid ScripCode";
                        }
                    }
                    else
                    {
                        strvalidationmessage = "Invalid ScripCode";
                    }
                }
                else if (segment == ScripSegment.Currency.ToString())
                {
                    if (!string.IsNullOrEmpty(scripCode))
                    {
                        char[] Chars = scripCode.ToCharArray();
                        foreach (char ch in Chars)
                        {
                            if (!char.IsNumber(ch))
                            {
                                strvalidationmessage = "Invalid ScripCode";
                                return strvalidationmessage;
                            }
                        }
                        Int64 ScripToken = Convert.ToInt64(scripCode);
                        // Currency codes are checked against their own dictionary.
                        if (!SharedMemories.MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO.ContainsKey(ScripToken))
                        {
                            strvalidationmessage = "Invalid ScripCode";
                        }
                    }
                    else
                    {
                        strvalidationmessage = "Invalid ScripCode";
                    }
                }
                else if (segment == ScripSegment.Commodity.ToString())
                {
                    if (!string.IsNullOrEmpty(scripCode))
                    {
                        char[] Chars = scripCode.ToCharArray();
                        foreach (char ch in Chars)
                        {
                            if (!char.IsNumber(ch))
                            {
                                strvalidationmessage = "Invalid ScripCode";
                                return strvalidationmessage;
                            }
                        }
                        Int64 ScripToken = Convert.ToInt64(scripCode);
                        // Commodity codes are checked against their own dictionary.
                        if (!SharedMemories.MasterSharedMemory.objMasterCommodityDictBaseZALVITRO.ContainsKey(ScripToken))
                        {
                            strvalidationmessage = "Invalid ScripCode";
                        }
                    }
                    else
                    {
                        strvalidationmessage = "Invalid ScripCode";
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
            return strvalidationmessage;

        }
        /// <summary>
        /// Checks that some master record for the segment has a matching ID; an unrecognized
        /// segment returns an empty string.
        /// </summary>
        public static string ValidateScripIDUI(string scripID, string segment)
        {
            string strvalidationmessage = string.Empty;

            try
            {
                if (segment == ScripSegment.Equity.ToString())
                {
                    if (!string.IsNullOrEmpty(scripID))
                    {                     
                       // Any scans every value in the dictionary, so the cost grows with the
                       // master's size; the string comparison is exact and case-sensitive.
                       if(! SharedMemories.MasterSharedMemory.objMastertxtDictBaseZALVITRO.Values.Any(x=>x.ScripId == scripID))
                        {
                            strvalidationmessage = "Invalid Scrip ID";
                        }                     
                    }
                    else
                    {
                        strvalidationmessage = "Invalid Scrip ID";
                    }
                }

                else if (segment == ScripSegment.Debt.ToString())
                {
                    if (!string.IsNullOrEmpty(scripID))
                    {
                        // Debt searches the same dictionary as Equity.
                        if (!SharedMemories.MasterSharedMemory.objMastertxtDictBaseZALVITRO.Values.Any(x => x.ScripId == scripID))
                        {
                            strvalidationmessage = "Invalid Scrip ID";
                        }
                    }
                    else
                    {
                        strvalidationmessage = "Invalid Scrip ID";
                    }

                }
                else if (segment == ScripSegment.Derivative.ToString())
                {
                    if (!string.IsNullOrEmpty(scripID))
                    {
                        if (!SharedMemories.MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO.Values.Any(x => x.ScripId == scripID))
                        {
                            strvalidationmessage = "Invalid Scrip ID";
                        }
                    }
                    else
                    {
                        strvalidationmessage = "Invalid Scrip ID";
                    }
                }
                else if (segment == ScripSegment.Currency.ToString())
                {
                    if (!string.IsNullOrEmpty(scripID))
                    {
                        if (!SharedMemories.MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO.Values.Any(x => x.ScripId == scripID))
                        {
                            strvalidationmessage = "Invalid Scrip ID";
                        }
                    }
                    else
                    {
                        strvalidationmessage = "Invalid Scrip ID";
                    }
                }
                else if (segment == ScripSegment.Commodity.ToString())
                {
                    if (!string.IsNullOrEmpty(scripID))
                    {
                        // For Commodity the entered text is matched against InstrumentLongName
                        // instead of ScripId.
                        if (!SharedMemories.MasterSharedMemory.objMasterCommodityDictBaseZALVITRO.Values.Any(x => x.InstrumentLongName == scripID))
                        {
                            strvalidationmessage = "Invalid Scrip ID";
                        }
                    }
                    else
                    {
                        strvalidationmessage = "Invalid Scrip ID";
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
            return strvalidationmessage;
        }
        /// <summary>
        /// Fails when the ID is null, empty or all spaces, or when a space remains inside it after
        /// trimming.
        /// </summary>
        public static string ValidateShortClientID(string ShortClientID)
        {
            string strvalidationmessage = string.Empty;

            try
            {
                // The null-conditional operator turns a null ID into null, which IsNullOrEmpty
                // treats as empty and sends to the failure branch.
                if (!string.IsNullOrEmpty(ShortClientID?.TrimStart().TrimEnd()))
                {
                    string strShortClientId = ShortClientID?.TrimStart().TrimEnd();
                    // Trimming removes only outer whitespace, so " AB12 " passes while "AB 12"
                    // fails.
                    if (strShortClientId.Contains(" "))
                    {
                        strvalidationmessage = "Invalid Client ID";
                    }
                }
                else
                {
                    strvalidationmessage = "Invalid Client ID";
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
            return strvalidationmessage;
        }
        #region New UI Fileds Validation
        /// <summary>
        /// Returns the first failing field's message or an empty string when every field passes.
        /// </summary>
        public static string ValidateAllUIFields(string scripCode,string scripID, string orderType, string rate,string triggerRate,string MarketProtectionPercent, string qty, string revealQty, 
            string clienttypeselected, List<string> Clienttypelst, string segment, string ShortClientID, bool isOcoChecked)
        {
            string strvalidationmessage = string.Empty;
            try
            {
                // The order is quantity, reveal quantity, rate, trigger rate, client type, client
                // ID, scrip code and scrip ID. For example, a quantity of "0" with an empty client
                // ID returns only "Invalid Total Quantity".
                strvalidationmessage = ValidateQtyUI(scripCode, qty);
                if (!string.IsNullOrEmpty(strvalidationmessage))
                {
                    return strvalidationmessage;
                }
                
                strvalidationmessage = ValidateRevealQtyUI(scripCode, revealQty);
                if (!string.IsNullOrEmpty(strvalidationmessage))
                {
                    return strvalidationmessage;
                }
                
                strvalidationmessage = ValidateRateUI(scripCode,orderType, rate);
                if (!string.IsNullOrEmpty(strvalidationmessage))
                {
                    return strvalidationmessage;
                }
                
                strvalidationmessage = ValidateTriggerRateUI(scripCode,orderType,triggerRate, isOcoChecked);
                if (!string.IsNullOrEmpty(strvalidationmessage))
                {
                    return strvalidationmessage;
                }
                
                strvalidationmessage = ValidateClientTypeUI(scripCode, clienttypeselected, Clienttypelst);
                if (!string.IsNullOrEmpty(strvalidationmessage))
                {
                    return strvalidationmessage;
                }
                
                strvalidationmessage = ValidateShortClientID(ShortClientID);
                if (!string.IsNullOrEmpty(strvalidationmessage))
                {
                    return strvalidationmessage;
                }
                // The dictionary-based scrip checks run last, so they are reached only when every
                // string check has passed.
                strvalidationmessage = ValidateScripCodeUI(scripCode,segment);
                if (!string.IsNullOrEmpty(strvalidationmessage))
                {
                    return strvalidationmessage;
                }

                strvalidationmessage = ValidateScripIDUI(scripID,segment);
                if (!string.IsNullOrEmpty(strvalidationmessage))
                {
                    return strvalidationmessage;
                }


            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
            // Reaching here after all checks means every validator returned an empty string, which
            // callers read as success.
            return strvalidationmessage;
        }      
        #endregion New UI Fileds Validation
    }
}
