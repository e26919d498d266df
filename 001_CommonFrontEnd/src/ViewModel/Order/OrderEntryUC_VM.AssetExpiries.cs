/*
 * Rebuilds the list of expiry dates offered for the selected underlying asset and picks a default
 * expiry. The static method reads the shared selection state (segment, instrument type and asset)
 * and the matching in-memory master dictionary. It filters that dictionary's contracts, turns each
 * expiry into a string, removes duplicates and writes the result into the shared ExpDateLst
 * collection. For three segments the strings are year-first, sorted, and then passed through
 * DisplayDateInComboBox. The NDerivative segment produces day-first strings in its own order. Any
 * exception is logged, and the collection is left as far as it had been built.
 */
using CommonFrontEnd.Common;
using static CommonFrontEnd.Common.Enumerations;
using static CommonFrontEnd.Common.Enumerations.Order;
using CommonFrontEnd.Model;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.Utility;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using MasterSharedMemory = CommonFrontEnd.SharedMemories.MasterSharedMemory;

namespace CommonFrontEnd.ViewModel.Order
{
    public partial class OrderEntryUC_VM : INotifyPropertyChanged
    {
        /// <summary>
        /// The method is static, so it works only on the shared static state of the view model.
        /// SelectedSegment, IntrTypeSelected and AssetSelected must be set before the call, because
        /// every filter reads them. When no segment matches, the collection and the selection are
        /// left untouched.
        /// </summary>
        private static void OnChange_Asset()
        {
            try
            {
                // The four segment checks are separate if statements, but SelectedSegment can
                // equal at most one segment name, so at most one block runs per call.
                if (SelectedSegment == ScripSegment.Derivative.ToString())
                {
                    // The collection is created on first use and emptied on later calls, so
                    // expiries from a previously selected asset never remain alongside the new
                    // query's dates.
                    if (ExpDateLst == null) ExpDateLst = new ObservableCollection<string>();
                    ExpDateLst.Clear();
                    // With no assets loaded, the collection stays empty and the current
                    // ExpDateSelected is kept.
                    if (AssetList.Count() > 0 && AssetList != null)
                    {
                        // The instrument type string picks which filter applies: Call and Put
                        // filter option contracts by OptionType "CE" and "PE". An instrument type
                        // with no branch here adds no dates.
                        if (IntrTypeSelected == InstrumentType.Call.ToString())
                        {

                            // Each matching contract's expiry is parsed from day, abbreviated
                            // month name and year, then rewritten as numeric year-month-day. Many
                            // contracts of one asset share an expiry, and Distinct keeps one
                            // string per date. A value not in that exact form makes ParseExact
                            // throw FormatException, which ends the method in the catch below with
                            // only the dates added so far. The descending order on the raw
                            // ExpiryDate string does not decide what the user sees, because the
                            // list is sorted again afterwards.
                            foreach (var uDate in (from x in MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO.Values.Cast<DerivativeMasterBase>().OrderByDescending(y => y.ExpiryDate) where x.UnderlyingAsset == AssetSelected && x.OptionType == "CE" select DateTime.ParseExact(x.ExpiryDate, "dd-MMM-yyyy", CultureInfo.InvariantCulture).ToString("yyyy-MM-dd")
                                                  into expDate
                                 select expDate).Distinct())
                            {                                   
                                ExpDateLst.Add(uDate);
                            }

                        }
                        else if (IntrTypeSelected == InstrumentType.Put.ToString())
                        {

                            foreach (var uDate in (from x in MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO.Values.Cast<DerivativeMasterBase>().OrderByDescending(y => y.ExpiryDate) where x.UnderlyingAsset == AssetSelected && x.OptionType == "PE" select DateTime.ParseExact(x.ExpiryDate, "dd-MMM-yyyy", CultureInfo.InvariantCulture).ToString("yyyy-MM-dd")
                                 into expDate
                                 select expDate).Distinct())
                            {                               
                                ExpDateLst.Add(uDate);
                            }

                        }
                        else if (IntrTypeSelected == InstrumentType.Future.ToString())
                        {

                            // Futures are matched by InstrumentType "SF" or "IF" rather than by
                            // OptionType.
                            foreach (var uDate in (from x in MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO.Values.Cast<DerivativeMasterBase>().OrderByDescending(y => y.ExpiryDate) where x.UnderlyingAsset == AssetSelected && (x.InstrumentType == "SF" || x.InstrumentType == "IF") select DateTime.ParseExact(x.ExpiryDate, "dd-MMM-yyyy", CultureInfo.InvariantCulture).ToString("yyyy-MM-dd")
                                 into expDate
                                 select expDate).Distinct())
                            {                               
                                ExpDateLst.Add(uDate);
                            }
                        }
                        else if (IntrTypeSelected == InstrumentType.PairOption.ToString())
                        {
                            // Pair options are matched on StrategyID 15 instead of an option or
                            // instrument type.
                            foreach (var uDate in (from x in MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO.Values.Cast<DerivativeMasterBase>().OrderByDescending(y => y.ExpiryDate) where x.UnderlyingAsset == AssetSelected && x.StrategyID == 15 select DateTime.ParseExact(x.ExpiryDate, "dd-MMM-yyyy", CultureInfo.InvariantCulture).ToString("yyyy-MM-dd")
                                 into expDate
                                 select expDate).Distinct())
                            {                               
                                ExpDateLst.Add(uDate);
                            }
                        }
                        // Year-first, zero-padded strings compare in the same order as the dates
                        // they hold, so this plain string sort puts the earliest expiry first.
                        ExpDateLst = new ObservableCollection<string>(ExpDateLst.OrderBy(p => p));
                        // The sorted year-first list is passed to DisplayDateInComboBox, and the
                        // collection it returns replaces ExpDateLst. The combo box therefore shows
                        // the returned collection rather than the sorted one.
                        var objDate = DisplayDateInComboBox(ExpDateLst);
                        ExpDateLst.Clear();
                        ExpDateLst = objDate;
                        if (ExpDateLst.Count > 0 && ExpDateLst != null)
                        {
                            // Setting null first means the next assignment is always a change of
                            // value whenever the chosen expiry is non-null, even if it equals the
                            // previous selection. Anything that reacts to ExpDateSelected changing
                            // therefore runs again for the new asset.
                            ExpDateSelected = null;
                            // A non-null MasterSharedMemory.g_Expiry takes precedence and is used
                            // even when it is not among the rebuilt dates. Otherwise the first
                            // entry of the returned list is chosen.
                            ExpDateSelected = (MasterSharedMemory.g_Expiry != null ? MasterSharedMemory.g_Expiry : ExpDateLst[0]);
                        }
                    }
                }
                // Currency follows the same steps as Derivative but reads the currency master
                // dictionary instead.
                if (SelectedSegment == ScripSegment.Currency.ToString())
                {
                    if (ExpDateLst == null) ExpDateLst = new ObservableCollection<string>();
                    ExpDateLst.Clear();
                    if (AssetList.Count() > 0 && AssetList != null)
                    {
                        if (IntrTypeSelected == InstrumentType.Call.ToString())
                        {

                            foreach (var uDate in (from x in MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO.Values.Cast<CurrencyMasterBase>().OrderByDescending(y => y.ExpiryDate) where x.UnderlyingAsset == AssetSelected && x.OptionType == "CE" select DateTime.ParseExact(x.ExpiryDate, "dd-MMM-yyyy", CultureInfo.InvariantCulture).ToString("yyyy-MM-dd")
                                 into expDate
                                 select expDate).Distinct())
                            {                               
                                ExpDateLst.Add(uDate);
                            }

                        }
                        else if (IntrTypeSelected == InstrumentType.Put.ToString())
                        {

                            foreach (var uDate in (from x in MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO.Values.Cast<CurrencyMasterBase>().OrderByDescending(y => y.ExpiryDate) where x.UnderlyingAsset == AssetSelected && x.OptionType == "PE" select DateTime.ParseExact(x.ExpiryDate, "dd-MMM-yyyy", CultureInfo.InvariantCulture).ToString("yyyy-MM-dd")
                                 into expDate
                                 select expDate).Distinct())
                            {                             
                                ExpDateLst.Add(uDate);
                            }

                        }
                        else if (IntrTypeSelected == InstrumentType.Future.ToString())
                        {

                            // Currency futures match any of the three InstrumentType codes FUTIRD,
                            // FUTCUR and FUTIRT.
                            foreach (var uDate in (from x in MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO.Values.Cast<CurrencyMasterBase>().OrderByDescending(y => y.ExpiryDate) where x.UnderlyingAsset == AssetSelected && (x.InstrumentType == "FUTIRD" || x.InstrumentType == "FUTCUR" || x.InstrumentType == "FUTIRT") select DateTime.ParseExact(x.ExpiryDate, "dd-MMM-yyyy", CultureInfo.InvariantCulture).ToString("yyyy-MM-dd")
                                 into expDate
                                 select expDate).Distinct())
                            {                                
                                ExpDateLst.Add(uDate);
                            }
                        }
                        else if (IntrTypeSelected == InstrumentType.PairOption.ToString())
                        {
                            // As in the Derivative block, pair options are matched on StrategyID
                            // 15.
                            foreach (var uDate in (from x in MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO.Values.Cast<CurrencyMasterBase>().OrderByDescending(y => y.ExpiryDate) where x.UnderlyingAsset == AssetSelected && x.StrategyID == 15 select DateTime.ParseExact(x.ExpiryDate, "dd-MMM-yyyy", CultureInfo.InvariantCulture).ToString("yyyy-MM-dd")
                                 into expDate
                                 select expDate).Distinct())
                            {                              
                                ExpDateLst.Add(uDate);
                            }
                        }

                        else if (IntrTypeSelected == InstrumentType.Straddle.ToString())
                        {
                            // Straddle has a branch only in this segment and is matched on
                            // StrategyID 28. In the other segments, selecting it adds no dates.
                            foreach (var uDate in (from x in MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO.Values.Cast<CurrencyMasterBase>().OrderByDescending(y => y.ExpiryDate) where x.UnderlyingAsset == AssetSelected && x.StrategyID == 28 select DateTime.ParseExact(x.ExpiryDate, "dd-MMM-yyyy", CultureInfo.InvariantCulture).ToString("yyyy-MM-dd")
                                 into expDate
                                 select expDate).Distinct())
                            {                          
                                ExpDateLst.Add(uDate);
                            }
                        }
                        // This block uses the same re-sort, conversion and default selection as
                        // the Derivative block.
                        ExpDateLst = new ObservableCollection<string>(ExpDateLst.OrderBy(p => p));
                        var objDate = DisplayDateInComboBox(ExpDateLst);
                        ExpDateLst.Clear();
                        ExpDateLst = objDate;
                        if (ExpDateLst.Count > 0 && ExpDateLst != null)
                        {
                            ExpDateSelected = null;
                            ExpDateSelected = (MasterSharedMemory.g_Expiry != null ? MasterSharedMemory.g_Expiry : ExpDateLst[0]);
                        }
                    }
                }
                // Commodity contracts use the Asset and Expiry fields. The query sorts on
                // ExpiryDate but parses Expiry, so only Expiry must be in the day, month-name,
                // year form.
                if (SelectedSegment == ScripSegment.Commodity.ToString())
                {
                    if (ExpDateLst == null) ExpDateLst = new ObservableCollection<string>();
                    ExpDateLst.Clear();
                    if (AssetList.Count() > 0 && AssetList != null)
                    {
                        if (IntrTypeSelected == InstrumentType.Call.ToString())
                        {
                            foreach (var uDate in (from x in MasterSharedMemory.objMasterCommodityDictBaseZALVITRO.Values.Cast<ZALVITROCommodityMasterBaseCO>().OrderByDescending(y => y.ExpiryDate) where x.Asset==AssetSelected && x.OptionType == "CE" select DateTime.ParseExact(x.Expiry, "dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture).ToString("yyyy-MM-dd")
                                 into expDate
                                 select expDate).Distinct())
                            {                             
                                ExpDateLst.Add(uDate);
                            }

                        }
                        else if (IntrTypeSelected == InstrumentType.Put.ToString())
                        {

                            foreach (var uDate in (from x in MasterSharedMemory.objMasterCommodityDictBaseZALVITRO.Values.Cast<ZALVITROCommodityMasterBaseCO>().OrderByDescending(y => y.ExpiryDate) where x.Asset == AssetSelected && x.OptionType == "PE" select DateTime.ParseExact(x.Expiry, "dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture).ToString("yyyy-MM-dd")
                                 into expDate
                                 select expDate).Distinct())
                            {                              
                                ExpDateLst.Add(uDate);
                            }

                        }
                        else if (IntrTypeSelected == InstrumentType.OptFutCall.ToString())
                        {
                            // OptFutCall and OptFutPut use exactly the same OptionType filters as
                            // Call and Put, so both pairs yield the same expiry list for an asset.
                            foreach (var uDate in (from x in MasterSharedMemory.objMasterCommodityDictBaseZALVITRO.Values.Cast<ZALVITROCommodityMasterBaseCO>().OrderByDescending(y => y.ExpiryDate) where x.Asset == AssetSelected && x.OptionType == "CE" select DateTime.ParseExact(x.Expiry, "dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture).ToString("yyyy-MM-dd")
                                 into expDate
                                 select expDate).Distinct())
                            {                              
                                ExpDateLst.Add(uDate);
                            }

                        }
                        else if (IntrTypeSelected == InstrumentType.OptFutPut.ToString())
                        {
                            foreach (var uDate in (from x in MasterSharedMemory.objMasterCommodityDictBaseZALVITRO.Values.Cast<ZALVITROCommodityMasterBaseCO>().OrderByDescending(y => y.ExpiryDate) where x.Asset == AssetSelected && x.OptionType == "PE" select DateTime.ParseExact(x.Expiry, "dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture).ToString("yyyy-MM-dd")
                                 into expDate
                                 select expDate).Distinct())
                            {                            
                                ExpDateLst.Add(uDate);
                            }
                        }
                        else if (IntrTypeSelected == InstrumentType.Future.ToString())
                        {

                            // Commodity futures are matched on ProductType "FUTCOM" and not on
                            // InstrumentType.
                            foreach (var uDate in (from x in MasterSharedMemory.objMasterCommodityDictBaseZALVITRO.Values.Cast<ZALVITROCommodityMasterBaseCO>().OrderByDescending(y => y.ExpiryDate) where x.Asset == AssetSelected && x.ProductType == "FUTCOM" select DateTime.ParseExact(x.Expiry, "dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture).ToString("yyyy-MM-dd")
                                 into expDate
                                 select expDate).Distinct())
                            {                              
                                ExpDateLst.Add(uDate);
                            }
                        }
                        // This is the same sort-and-convert step as in the other segments, putting
                        // the earliest expiry first before DisplayDateInComboBox.
                        ExpDateLst = new ObservableCollection<string>(ExpDateLst.OrderBy(p => p));
                        var objDate = DisplayDateInComboBox(ExpDateLst);
                        ExpDateLst.Clear();
                        ExpDateLst = objDate;
                        if (ExpDateLst.Count > 0 && ExpDateLst != null)
                        {
                            ExpDateSelected = null;
                            ExpDateSelected = (MasterSharedMemory.g_Expiry != null ? MasterSharedMemory.g_Expiry : ExpDateLst[0]);
                        }
                    }
                }
                // The NDerivative block differs from the others in three ways. It reads
                // DisplayExpiryDate, which is already year-first, and it outputs day-month-year
                // strings. It also neither re-sorts nor calls DisplayDateInComboBox.
                if (SelectedSegment == ScripSegment.NDerivative.ToString())
                {
                    if (ExpDateLst == null) ExpDateLst = new ObservableCollection<string>();
                    ExpDateLst.Clear();
                    if (AssetList.Count() > 0 && AssetList != null)
                    {
                        if (IntrTypeSelected == InstrumentType.Call.ToString())
                        {

                            // Ordering by the year-first DisplayExpiryDate before conversion gives
                            // chronological order, and Distinct keeps the first occurrence of each
                            // string. The list therefore stays earliest first, even though
                            // day-first strings would not sort correctly on their own. A
                            // DisplayExpiryDate not in exact year-month-day form throws and is
                            // caught below.
                            foreach (var uDate in (from x in MasterSharedMemory.objNseDerivativeMasterDictBaseZALVITRO.Values.Cast<NseDerivativeBase>().OrderBy(y => y.DisplayExpiryDate) where x.UnderlyingAsset == AssetSelected && x.OptionType == "CE" select DateTime.ParseExact(x.DisplayExpiryDate, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture).ToString("dd-MM-yyyy")
                                                             into expDate
                                                             select expDate).Distinct())
                            {
                                ExpDateLst.Add(uDate);
                            }

                        }
                        else if (IntrTypeSelected == InstrumentType.Put.ToString())
                        {

                            foreach (var uDate in (from x in MasterSharedMemory.objNseDerivativeMasterDictBaseZALVITRO.Values.Cast<NseDerivativeBase>().OrderBy(y => y.DisplayExpiryDate) where x.UnderlyingAsset == AssetSelected && x.OptionType == "PE" select DateTime.ParseExact(x.DisplayExpiryDate, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture).ToString("dd-MM-yyyy")
                                 into expDate
                                 select expDate).Distinct())
                            {
                                ExpDateLst.Add(uDate);
                            }

                        }
                        else if (IntrTypeSelected == InstrumentType.Future.ToString())
                        {

                            // Futures here match InstrumentType "FUTIDX" or "FUTSTK".
                            foreach (var uDate in (from x in MasterSharedMemory.objNseDerivativeMasterDictBaseZALVITRO.Values.Cast<NseDerivativeBase>().OrderBy(y => y.DisplayExpiryDate) where x.UnderlyingAsset == AssetSelected && (x.InstrumentType == "FUTIDX" || x.InstrumentType == "FUTSTK") select DateTime.ParseExact(x.DisplayExpiryDate, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture).ToString("dd-MM-yyyy")
                                 into expDate
                                 select expDate).Distinct())
                            {
                                ExpDateLst.Add(uDate);
                            }
                        }

                        // The default is chosen as in the other segments, so without g_Expiry it
                        // is ExpDateLst[0], the earliest day-first date.
                        if (ExpDateLst.Count > 0 && ExpDateLst != null)
                        {
                            ExpDateSelected = null;
                            ExpDateSelected = (MasterSharedMemory.g_Expiry != null ? MasterSharedMemory.g_Expiry : ExpDateLst[0]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from parsing, from casting the dictionary values or from the later
                // steps are logged with -1 as the second argument and not rethrown. The UI keeps
                // whatever collection and selection existed at the point of failure.
                ExceptionUtility.LogError(ex, -1);
            }
        }
    }
}
