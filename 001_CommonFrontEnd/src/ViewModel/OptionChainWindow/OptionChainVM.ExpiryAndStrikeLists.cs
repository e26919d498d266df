/*
 * Fills the option chain window's expiry and strike pickers from master contract dictionaries in
 * shared memory, filtered by the selected underlying asset. PopulateExpDate rebuilds ExpDateLst as
 * "ALL" followed by each distinct expiry in date order, then selects the earliest expiry.
 * PopulateStrikePrc filters by UnderAssetSelected and also by ExpDateSelected for derivatives and
 * currency, so it should run after the expiry list and selection are set. Both methods branch on
 * the segment name, and a segment matching none of the three leaves the lists untouched;
 * exceptions are logged and not rethrown.
 */
using CommonFrontEnd.Common;
using static CommonFrontEnd.Common.Enumerations;
using CommonFrontEnd.SharedMemories;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace CommonFrontEnd.ViewModel.OptionChainWindow
{
    using Order = CommonFrontEnd.Common.Enumerations.Order;

    public partial class OptionChainVM : BaseViewModel
    {
        void PopulateExpDate(string Segment)
        {
            try
            {
                string AssetId = string.Empty;
                string ExpirtDt = string.Empty;

                // A null asset becomes an empty string, so the query below matches only records
                // whose asset is empty.
                AssetId = UnderAssetSelected != null ? UnderAssetSelected : string.Empty;
                if (Segment == Order.ScripSegment.Derivative.ToString())
                {
                    ExpDateLst.Clear();
                    // Ordering by the raw "dd-MMM-yyyy" text is alphabetical rather than by date,
                    // so the list is sorted again after conversion.
                    var NSEDerList =
                    (from DerivativeMasterBase DerDetails
                     in MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO.Values.Cast<DerivativeMasterBase>().OrderBy(y => y.ExpiryDate).Where(x => x.UnderlyingAsset == AssetId)
                     select DerDetails).ToList();
                    foreach (var Det in NSEDerList)
                    {
                        // Converts to ISO form, e.g. "15-JAN-2025" becomes "2025-01-15", so that a
                        // plain string sort is chronological. An expiry in any other format
                        // throws, and the catch below leaves ExpDateLst partly filled.
                        ExpirtDt = DateTime.ParseExact(Det.ExpiryDate, "dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture).ToString("yyyy-MM-dd");
                        // Many contracts share an expiry, so each date is added once.
                        if (!ExpDateLst.Contains(ExpirtDt))
                            ExpDateLst.Add(ExpirtDt);
                    }
                    var ord = new ObservableCollection<string>(ExpDateLst.OrderBy(p => p));
                    ObservableCollection<string> ExpDateLstFin = new ObservableCollection<string>();
                    ExpDateLstFin.Add("ALL");
                    foreach (var d in ord)
                    {
                        // Turns ISO text back into display form, e.g. "2025-01-15" becomes
                        // "15-01-2025"; PopulateStrikePrc parses this exact "dd-MM-yyyy" format.
                        ExpDateLstFin.Add(DateTime.ParseExact(d, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture).ToString("dd-MM-yyyy"));
                    }
                    // The old collection is emptied before the property is pointed at the new one,
                    // so any holder of the old instance sees it empty.
                    ExpDateLst.Clear();
                    ExpDateLst = ExpDateLstFin;
                    // Index 0 is always "ALL", so a count above one means at least one real
                    // expiry, and index 1 is the earliest.
                    if (ExpDateLst != null && ExpDateLst.Count > 1)
                        ExpDateSelected = ExpDateLst[1];
                    else
                    {
                        ExpDateSelected = "";
                    }
                }
                // Same steps as the derivative branch, reading the currency dictionary.
                if (Segment == Order.ScripSegment.Currency.ToString())
                {
                    ExpDateLst.Clear();
                    var NSEDerList =
                    (from CurrencyMasterBase DerDetails
                     in MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO.Values.Cast<CurrencyMasterBase>().OrderBy(y => y.ExpiryDate).Where(x => x.UnderlyingAsset == AssetId)
                     select DerDetails).ToList();
                    foreach (var Det in NSEDerList)
                    {
                        ExpirtDt = DateTime.ParseExact(Det.ExpiryDate, "dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture).ToString("yyyy-MM-dd");
                        if (!ExpDateLst.Contains(ExpirtDt))
                            ExpDateLst.Add(ExpirtDt);
                    }
                    var ord = new ObservableCollection<string>(ExpDateLst.OrderBy(p => p));
                    ObservableCollection<string> ExpDateLstFin = new ObservableCollection<string>();
                    ExpDateLstFin.Add("ALL");
                    foreach (var d in ord)
                    {
                        ExpDateLstFin.Add(DateTime.ParseExact(d, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture).ToString("dd-MM-yyyy"));
                    }
                    ExpDateLst.Clear();
                    ExpDateLst = ExpDateLstFin;
                    if (ExpDateLst != null && ExpDateLst.Count > 1)
                        ExpDateSelected = ExpDateLst[1];
                    else
                    { ExpDateSelected = ""; }
                }
                // Commodity records are filtered on Asset and the date is read from Expiry; the
                // later string sort decides the final order.
                if (Segment == Order.ScripSegment.Commodity.ToString())
                {
                    ExpDateLst.Clear();
                    var NSEDerList =
                    (from ZALVITROCommodityMasterBaseCO DerDetails
                     in MasterSharedMemory.objMasterCommodityDictBaseZALVITRO.Values.Cast<ZALVITROCommodityMasterBaseCO>().OrderBy(y => y.ExpiryDate).Where(x => x.Asset == AssetId)
                     select DerDetails).ToList();
                    foreach (var Det in NSEDerList)
                    {
                        ExpirtDt = DateTime.ParseExact(Det.Expiry, "dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture).ToString("yyyy-MM-dd");
                        if (!ExpDateLst.Contains(ExpirtDt))
                            ExpDateLst.Add(ExpirtDt);
                    }
                    var ord = new ObservableCollection<string>(ExpDateLst.OrderBy(p => p));
                    ObservableCollection<string> ExpDateLstFin = new ObservableCollection<string>();
                    ExpDateLstFin.Add("ALL");
                    foreach (var d in ord)
                    {
                        ExpDateLstFin.Add(DateTime.ParseExact(d, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture).ToString("dd-MM-yyyy"));
                    }
                    ExpDateLst.Clear();
                    ExpDateLst = ExpDateLstFin;
                    if (ExpDateLst != null && ExpDateLst.Count > 1)
                        ExpDateSelected = ExpDateLst[1];
                    else
                    {
                        ExpDateSelected = "";
                    }
                }

            }
            catch (Exception ex)
            {
                // The error is logged and swallowed, so the previous selection stays in place.
                ExceptionUtility.LogError(ex, -1);
            }
        }
        /// <summary>
        /// Rebuilds StkPrcLst as "ALL" followed by each distinct nonzero strike for the selected
        /// asset and, for derivatives and currency, the selected expiry.
        /// </summary>
        void PopulateStrikePrc(string Segment)
        {
            try
            {
                string AssetId = string.Empty;
                string ExpiryDt = string.Empty;

                string StrikePrice = string.Empty;


                AssetId = UnderAssetSelected != null ? UnderAssetSelected : string.Empty;
                // Expects the "dd-MM-yyyy" text produced by PopulateExpDate; "ALL" or empty turns
                // the expiry filter off.
                ExpiryDt = ExpDateSelected != null ? ExpDateSelected : string.Empty;

                if (Segment == Order.ScripSegment.Derivative.ToString())
                {
                    StkPrcLst.Clear();
                    StkPrcLst.Add("ALL");
                    // Inside the filter, the selected date is reparsed for each record and
                    // reformatted in upper case, e.g. "15-01-2025" becomes "15-JAN-2025", and
                    // compared with the stored text. The "ALL" and empty checks come first, so
                    // parsing is skipped in those cases, while any other format throws and is
                    // caught below.
                    var NSEDerList =
                    (from DerivativeMasterBase DerDetails
                     in MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO.Values.Cast<DerivativeMasterBase>().OrderBy(y => y.StrikePrice).Where(x => x.UnderlyingAsset == AssetId && (ExpiryDt == "ALL" || ExpiryDt == string.Empty || x.ExpiryDate == DateTime.ParseExact(ExpiryDt, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture).ToString("dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture).ToUpper()))
                     select DerDetails).ToList();
                    foreach (var Det in NSEDerList)
                    {
                        // Records with a zero strike are left out.
                        if (Det.StrikePrice != 0)
                        {
                            // The strike is formatted to two places, converted to decimal and back
                            // to text, and that text is the key for removing duplicates. Order
                            // follows the StrikePrice sort above.
                            StrikePrice = Convert.ToString(Convert.ToDecimal(CommonFunctions.DisplayInDecimalFormatTouch(Det.StrikePrice, 2)));
                            if (!StkPrcLst.Contains(StrikePrice))
                                StkPrcLst.Add(StrikePrice);
                        }
                    }
                    // "ALL" was added first, so the count is never zero here and the selection
                    // always becomes "ALL".
                    if (StkPrcLst != null && StkPrcLst.Count > 0)
                        StkPriceSelected = StkPrcLst[0];
                    else
                    {
                        StkPriceSelected = "";
                    }
                }
                if (Segment == Order.ScripSegment.Currency.ToString())
                {
                    StkPrcLst.Clear();
                    StkPrcLst.Add("ALL");
                    var NSEDerList =
                    (from CurrencyMasterBase DerDetails
                     in MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO.Values.Cast<CurrencyMasterBase>().OrderBy(y => y.StrikePrice).Where(x => x.UnderlyingAsset == AssetId && (ExpiryDt == "ALL" || ExpiryDt == string.Empty || x.ExpiryDate == DateTime.ParseExact(ExpiryDt, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture).ToString("dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture).ToUpper()))
                     select DerDetails).ToList();
                    foreach (var Det in NSEDerList)
                    {
                        if (Det.StrikePrice != 0)
                        {
                            // Currency strikes are formatted to four places, not two.
                            StrikePrice = Convert.ToString(Convert.ToDecimal(CommonFunctions.DisplayInDecimalFormatTouch(Det.StrikePrice, 4)));
                            if (!StkPrcLst.Contains(StrikePrice))
                                StkPrcLst.Add(StrikePrice);
                        }
                    }
                    if (StkPrcLst != null && StkPrcLst.Count > 0)
                        StkPriceSelected = StkPrcLst[0];
                    else
                    {
                        StkPriceSelected = "";
                    }
                }
                if (Segment == Order.ScripSegment.Commodity.ToString())
                {
                    StkPrcLst.Clear();
                    StkPrcLst.Add("ALL");
                    // This branch ignores the selected expiry and uses UnderAssetSelected without
                    // the empty-string substitution. Only CE and PE records count, and with no
                    // OrderBy the strikes keep the dictionary's enumeration order.
                    var NSEDerList =
                    (from ZALVITROCommodityMasterBaseCO DerDetails
                     in MasterSharedMemory.objMasterCommodityDictBaseZALVITRO.Values.Cast<ZALVITROCommodityMasterBaseCO>().Where(x => x.Asset == UnderAssetSelected && (x.OptionType == "CE" || x.OptionType == "PE"))
                     select DerDetails).ToList();
                    foreach (var Det in NSEDerList)
                    {
                        if (Det.StrikePrice != 0)
                        {
                            StrikePrice = Convert.ToString(Convert.ToDecimal(CommonFunctions.DisplayInDecimalFormatTouch(Det.StrikePrice, 2)));
                            if (!StkPrcLst.Contains(StrikePrice))
                                StkPrcLst.Add(StrikePrice);
                        }
                    }
                    if (StkPrcLst != null && StkPrcLst.Count > 0)
                        StkPriceSelected = StkPrcLst[0];
                    else
                    {
                        StkPriceSelected = "";
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged and swallowed, so StkPrcLst may hold only the entries added before the
                // failure.
                ExceptionUtility.LogError(ex, -1);
            }
        }
    }
}
