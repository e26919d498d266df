/*
 * Builds the future-chain rows for the selected underlying asset from the master contract
 * dictionaries in shared memory and the latest quotes in the broadcast dictionary.
 * PopulateDataForFutureChain picks a branch by comparing the segment string with the derivative,
 * currency and commodity enum names. Each branch clears FutureChainItemSource and builds one
 * FutureChainModel per matching futures contract, with price, depth, change, premium/discount and
 * open-interest text. It then swaps in an expiry-sorted copy and selects the first row. It also
 * records contract and asset tokens in the Used* fields, and any exception is logged rather than
 * rethrown.
 */
using System;
using System.Windows;
using System.ComponentModel.Design;
using System.Xml.Serialization;
using System.Timers;
using System.Windows.Threading;
using System.Net.NetworkInformation;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Linq;
using System.Security.Cryptography;
using System.Globalization;
using System.Net.Mail;
using CommonFrontEnd.ViewModel.Login;
using CommonFrontEnd.Common;
using CommonFrontEnd.View;
using BroadcastHelper;
using BroadcastMaster;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.Model.OptionChainWindow;

namespace CommonFrontEnd.ViewModel.OptionChainWindow
{
    public partial class OptionChainVM : BaseViewModel
    {
        /// <summary>
        /// PopulateDataForFutureChain
        /// </summary>
        /// <param name="Segment"></param>
        private void PopulateDataForFutureChain(string Segment)
        {
            // Any exception in any branch, such as a bad expiry string or a failed numeric
            // conversion, lands in the single catch at the end. Rows added before the failure stay
            // in the collection, unsorted and with no row selected.
            try
            {
                // The three segment checks are separate ifs compared against enum names. A segment
                // string that matches none of them leaves FutureChainItemSource and
                // SelectedItemFutureChain untouched.
                if (Segment == Common.Enumerations.Order.ScripSegment.Derivative.ToString())
                {
                    // Clearing first means rows from an earlier asset or segment never mix with
                    // the new ones. Clearing alone does not fire a reassignment of the property;
                    // the copy made after the loop does that.
                    FutureChainItemSource.Clear();
                    // Marks whether the first matching contract has been handled. That contract is
                    // the first one in dictionary enumeration order, not the earliest expiry, so
                    // UsedScripCode can differ from the row selected after sorting.
                    var FirstTime = false;

                    // The filter keeps only contracts of the selected underlying whose
                    // InstrumentType is exactly "IF" or "SF". The comparison is ordinal and
                    // case-sensitive, so other spellings are skipped.
                    foreach (var item in MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO.Values.Cast<DerivativeMasterBase>().Where(x => x.UnderlyingAsset == UnderAssetSelected && (x.InstrumentType == "IF" || x.InstrumentType == "SF")))
                    {
                        FutureChainModel objFutureChainModel = new FutureChainModel();
                        objFutureChainModel.ScripId = item.ScripId;
                        objFutureChainModel.ScripCode = item.ContractTokenNum;
                        objFutureChainModel.InstrumentType = item.InstrumentType;
                        // The master expiry such as "dd-MMM-yyyy" text is rewritten as yyyy-MM-dd.
                        // Fixed-width year, month and day fields make ordinary string ordering
                        // match date ordering in the sort below. ParseExact throws on any other
                        // layout, which aborts the whole population.
                        objFutureChainModel.ExpiryDate = System.DateTime.ParseExact(item.ExpiryDate, "dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture).ToString("yyyy-MM-dd");
                        // Only the first matching contract sets UsedScripCode and UsedIntrType.
                        // "IF" maps to the FutIndex name and "SF" to the FutStock name; no other
                        // value can reach here because of the filter.
                        if (!FirstTime)
                        {
                            UsedScripCode = item.ContractTokenNum;
                            if (item.InstrumentType == "IF")
                                UsedIntrType = Common.Enumerations.Order.DervInstrumentType.FutIndex.ToString();
                            else if (item.InstrumentType == "SF")
                                UsedIntrType = Common.Enumerations.Order.DervInstrumentType.FutStock.ToString();
                            FirstTime = true;
                            // Runs at most once per call, right after the Used* fields for this
                            // contract have been assigned.
                            FirstTimeAssetvalue();
                        }

                        // Contracts without a broadcast entry are still added as rows. They carry
                        // only ScripId, ScripCode, InstrumentType and ExpiryDate, and the other
                        // properties keep whatever the model starts with.
                        if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(Convert.ToInt32(item.ContractTokenNum)))
                        {
                            // Each quote field is blanked before it is filled. The premium and
                            // open-interest blocks below depend on this: if their inputs are
                            // missing, PremDisc and OI keep this empty value.
                            objFutureChainModel.Ltp = string.Empty;
                            objFutureChainModel.BRate = string.Empty;
                            objFutureChainModel.ORate = string.Empty;
                            objFutureChainModel.BQty = string.Empty;
                            objFutureChainModel.OQty = string.Empty;
                            objFutureChainModel.PremDisc = string.Empty;
                            objFutureChainModel.OI = string.Empty;
                            objFutureChainModel.OIChg = string.Empty;
                            // The raw last-trade integer is divided by 100 in decimal and shown
                            // with two decimals. For example, 1234550 becomes "12345.50".
                            objFutureChainModel.Ltp = string.Format("{0:0.00}", Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(item.ContractTokenNum)].LastTradeRate_l) / Convert.ToDecimal(100));

                            // A zero price formats as "0.00" under this format, so it is shown
                            // blank instead of as a price. Negative values are not blanked.
                            if (objFutureChainModel.Ltp == "0" || objFutureChainModel.Ltp == "0.00" || objFutureChainModel.Ltp == "0.0000") objFutureChainModel.Ltp = string.Empty;

                            // Chg is set only when the contract has traded and has a nonzero
                            // previous close. Otherwise Chg is not touched here and keeps the
                            // model's existing value.
                            if (BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(item.ContractTokenNum)].NoOfTrades_l > 0 && BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(item.ContractTokenNum)].PrevClosePrice_l != 0)
                            {
                                // The raw difference is scaled in double arithmetic and rounded to
                                // two places. For example, a last trade of 1234550 and a previous
                                // close of 1230000 give 4550 / 100 = 45.5, shown as "45.50". A
                                // fall gives a negative text.
                                objFutureChainModel.Chg = string.Format("{0}", Math.Round((BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(item.ContractTokenNum)].LastTradeRate_l - BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(item.ContractTokenNum)].PrevClosePrice_l) / Math.Pow(10, 2), 2).ToString("0.00"));
                            }

                            // Rates come from the first element of Det and are scaled by 100 like
                            // the last-trade price. A zero rate ends up as "0.00" and is then
                            // blanked.
                            objFutureChainModel.BRate = string.Format("{0:0.00}", Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(item.ContractTokenNum)].Det[0].BuyRate_l) / Convert.ToDecimal(100));
                            if (objFutureChainModel.BRate == "0" || objFutureChainModel.BRate == "0.00" || objFutureChainModel.BRate == "0.0000") objFutureChainModel.BRate = string.Empty;

                            objFutureChainModel.ORate = string.Format("{0:0.00}", Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(item.ContractTokenNum)].Det[0].SellRate_l) / Convert.ToDecimal(100));
                            if (objFutureChainModel.ORate == "0" || objFutureChainModel.ORate == "0.00" || objFutureChainModel.ORate == "0.0000") objFutureChainModel.ORate = string.Empty;

                            // Quantities are converted without scaling, so a zero quantity becomes
                            // "0", which the check below blanks.
                            objFutureChainModel.BQty = Convert.ToString(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(item.ContractTokenNum)].Det[0].BuyQty_l);
                            if (objFutureChainModel.BQty == "0" || objFutureChainModel.BQty == "0.00" || objFutureChainModel.BQty == "0.0000") objFutureChainModel.BQty = string.Empty;

                            objFutureChainModel.OQty = Convert.ToString(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(item.ContractTokenNum)].Det[0].SellQty_l);
                            if (objFutureChainModel.OQty == "0" || objFutureChainModel.OQty == "0.00" || objFutureChainModel.OQty == "0.0000") objFutureChainModel.OQty = string.Empty;

                            #region premium/Dicount
                            // Premium/discount is the future's displayed LTP minus the LTP of its
                            // underlying. The underlying token comes from the contract's
                            // AssestTokenNum in the derivative master, and the "FutIndex" or
                            // "FutStock" argument is chosen by instrument type.
                            if (item.InstrumentType == "IF")
                            {
                                string IndexLTP = Common.CommonFunctions.GetLTPBCast(Convert.ToInt32(MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO[item.ContractTokenNum].AssestTokenNum), "FutIndex");

                                string FUTLTP = objFutureChainModel.Ltp;

                                // Both sides must be non-empty. A blanked zero LTP on the future,
                                // or a null or empty LTP from GetLTPBCast, leaves PremDisc empty.
                                if (!string.IsNullOrEmpty(IndexLTP) && !string.IsNullOrEmpty(FUTLTP))
                                {
                                    // The subtraction parses the two formatted strings back to
                                    // decimal. For example, "12345.50" minus "12300.25" gives
                                    // 45.25, and a future below its underlying gives a negative
                                    // value.
                                    objFutureChainModel.PremDisc = Convert.ToString(Convert.ToDecimal(FUTLTP) - Convert.ToDecimal(IndexLTP));
                                }
                                else
                                {
                                    objFutureChainModel.PremDisc = string.Empty;
                                }

                            }
                            else if (item.InstrumentType == "SF")
                            {
                                // This is the same calculation as the index branch, with the stock
                                // asset's LTP fetched under the "FutStock" mode.
                                string FUTSTLTP = Common.CommonFunctions.GetLTPBCast(Convert.ToInt32(MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO[item.ContractTokenNum].AssestTokenNum), "FutStock");
                                string FUTLTP = objFutureChainModel.Ltp;
                                if (!string.IsNullOrEmpty(FUTSTLTP) && !string.IsNullOrEmpty(FUTLTP))
                                {
                                    objFutureChainModel.PremDisc = Convert.ToString(Convert.ToDecimal(FUTLTP) - Convert.ToDecimal(FUTSTLTP));
                                }
                                else
                                {
                                    objFutureChainModel.PremDisc = string.Empty;
                                }
                            }
                            #endregion

                            // Open interest is fetched by contract token for the derivative
                            // segment and turned into text. A zero result is blanked by the
                            // following check.
                            objFutureChainModel.OI = Convert.ToString(Common.CommonFunctions.GetOpenInterest(Convert.ToInt32(item.ContractTokenNum), Common.Enumerations.Exchange.ZALVITRO, Common.Enumerations.Segment.Derivative));
                            if (objFutureChainModel.OI == "0" || objFutureChainModel.OI == "0.00" || objFutureChainModel.OI == "0.0000") objFutureChainModel.OI = string.Empty;

                            // The open-interest change uses string exchange and segment names
                            // here, while GetOpenInterest above takes enum values. A zero change
                            // is blanked just like OI.
                            objFutureChainModel.OIChg = Convert.ToString(Common.CommonFunctions.GetOpenInterestChange(Convert.ToInt32(item.ContractTokenNum), "ZALVITRO", "Derivative"));
                            if (objFutureChainModel.OIChg == "0" || objFutureChainModel.OIChg == "0.00" || objFutureChainModel.OIChg == "0.0000") objFutureChainModel.OIChg = string.Empty;
                        }
                        // Rows are added in dictionary enumeration order; the sort that follows
                        // fixes the final order.
                        FutureChainItemSource.Add(objFutureChainModel);
                    }
                    // Assigning a new sorted collection replaces the instance the view is bound
                    // to, rather than reordering in place. OrderBy is stable, so contracts with
                    // the same expiry keep their enumeration order.
                    FutureChainItemSource = new ObservableCollection<FutureChainModel>(FutureChainItemSource.OrderBy(x => x.ExpiryDate));


                    // With no matching contracts, the collection stays empty and
                    // SelectedItemFutureChain keeps its previous value.
                    if (FutureChainItemSource.Count > 0)
                    {
                        SelectedItemFutureChain = FutureChainItemSource[0];
                    }
                }
                #region FCF
                // The currency branch keeps the derivative branch's shape but uses four-decimal
                // prices and records both contract and asset tokens.
                if (Segment == Common.Enumerations.Order.ScripSegment.Currency.ToString())
                {

                    FutureChainItemSource.Clear();
                    var FirstTime = false;
                    // Contracts are kept when the underlying matches and InstrumentName contains
                    // "FUT". This is a case-sensitive substring test, not an exact match on
                    // instrument type as in the derivative branch.
                    foreach (var item in MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO.Values.Cast<CurrencyMasterBase>().Where(x => x.UnderlyingAsset == UnderAssetSelected && x.InstrumentName.Contains("FUT")))
                    {
                        FutureChainModel objFutureChainModel = new FutureChainModel();
                        objFutureChainModel.ScripId = item.ScripId;
                        objFutureChainModel.ScripCode = item.ContractTokenNum;
                        // AssetTokenNumber is set only in this branch, so derivative and commodity
                        // rows leave it at the model's default.
                        objFutureChainModel.AssetTokenNumber = item.AssestTokenNum;
                        objFutureChainModel.InstrumentType = item.InstrumentType;
                        objFutureChainModel.ExpiryDate = System.DateTime.ParseExact(item.ExpiryDate, "dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture).ToString("yyyy-MM-dd");
                        // The first contract in enumeration order supplies
                        // UsedCurrencyContractTokenNum and UsedCurrencyAssetTokenNum before
                        // FirstTimeAssetvalue runs. Later contracts do not change them.
                        if (!FirstTime)
                        {
                            UsedCurrencyContractTokenNum = item.ContractTokenNum;
                            UsedCurrencyAssetTokenNum = item.AssestTokenNum;
                            FirstTime = true;
                            FirstTimeAssetvalue();
                        }
                        // Rows without a broadcast entry are added with only identity and expiry
                        // fields, the same as in the derivative branch.
                        if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(Convert.ToInt32(item.ContractTokenNum)))
                        {
                            objFutureChainModel.Ltp = string.Empty;
                            objFutureChainModel.BRate = string.Empty;
                            objFutureChainModel.ORate = string.Empty;
                            objFutureChainModel.BQty = string.Empty;
                            objFutureChainModel.OQty = string.Empty;
                            objFutureChainModel.PremDisc = string.Empty;
                            objFutureChainModel.OI = string.Empty;
                            objFutureChainModel.OIChg = string.Empty;
                            // Currency prices are divided by 10000 and shown with four decimals.
                            // For example, 745025 becomes "74.5025", and zero becomes "0.0000",
                            // which the next check blanks.
                            objFutureChainModel.Ltp = string.Format("{0:0.0000}", Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(item.ContractTokenNum)].LastTradeRate_l) / Convert.ToDecimal(10000));

                            if (objFutureChainModel.Ltp == "0" || objFutureChainModel.Ltp == "0.00" || objFutureChainModel.Ltp == "0.0000") objFutureChainModel.Ltp = string.Empty;

                            // The same traded and nonzero-previous-close guard applies; otherwise
                            // Chg is left as the model already holds it.
                            if (BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(item.ContractTokenNum)].NoOfTrades_l > 0 && BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(item.ContractTokenNum)].PrevClosePrice_l != 0)
                            {
                                // Scaling and rounding use four places. For example, 745025 minus
                                // 744000 gives 1025 / 10000 = 0.1025, shown as "0.1025".
                                objFutureChainModel.Chg = string.Format("{0}", Math.Round((BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(item.ContractTokenNum)].LastTradeRate_l - BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(item.ContractTokenNum)].PrevClosePrice_l) / Math.Pow(10, 4), 4).ToString("0.0000"));
                            }
                            // Depth rates use the same divide-by-10000, four-decimal rule as the
                            // last-trade price.
                            objFutureChainModel.BRate = string.Format("{0:0.0000}", Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(item.ContractTokenNum)].Det[0].BuyRate_l) / Convert.ToDecimal(10000));

                            if (objFutureChainModel.BRate == "0" || objFutureChainModel.BRate == "0.00" || objFutureChainModel.BRate == "0.0000") objFutureChainModel.BRate = string.Empty;

                            objFutureChainModel.ORate = string.Format("{0:0.0000}", Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(item.ContractTokenNum)].Det[0].SellRate_l) / Convert.ToDecimal(10000));

                            if (objFutureChainModel.ORate == "0" || objFutureChainModel.ORate == "0.00" || objFutureChainModel.ORate == "0.0000") objFutureChainModel.ORate = string.Empty;

                            objFutureChainModel.BQty = Convert.ToString(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(item.ContractTokenNum)].Det[0].BuyQty_l);

                            if (objFutureChainModel.BQty == "0" || objFutureChainModel.BQty == "0.00" || objFutureChainModel.BQty == "0.0000") objFutureChainModel.BQty = string.Empty;

                            objFutureChainModel.OQty = Convert.ToString(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(item.ContractTokenNum)].Det[0].SellQty_l);

                            if (objFutureChainModel.OQty == "0" || objFutureChainModel.OQty == "0.00" || objFutureChainModel.OQty == "0.0000") objFutureChainModel.OQty = string.Empty;

                            #region premium/Dicount

                            // The premium block runs only when this currency contract's
                            // InstrumentType is exactly "IF" or "SF", and it looks up the asset
                            // token in the derivative master. For any other type, PremDisc stays
                            // empty from the reset above.
                            if (item.InstrumentType == "IF")
                            {
                                string IndexLTP = Common.CommonFunctions.GetLTPBCast(Convert.ToInt32(MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO[item.ContractTokenNum].AssestTokenNum), "FutIndex");

                                string FUTLTP = objFutureChainModel.Ltp;

                                if (!string.IsNullOrEmpty(IndexLTP) && !string.IsNullOrEmpty(FUTLTP))
                                {
                                    objFutureChainModel.PremDisc = Convert.ToString(Convert.ToDecimal(FUTLTP) - Convert.ToDecimal(IndexLTP));
                                }
                                else
                                {
                                    objFutureChainModel.PremDisc = string.Empty;
                                }

                            }
                            else if (item.InstrumentType == "SF")
                            {
                                string FUTSTLTP = Common.CommonFunctions.GetLTPBCast(Convert.ToInt32(MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO[item.ContractTokenNum].AssestTokenNum), "FutStock");

                                string FUTLTP = objFutureChainModel.Ltp;

                                if (!string.IsNullOrEmpty(FUTSTLTP) && !string.IsNullOrEmpty(FUTLTP))
                                {
                                    objFutureChainModel.PremDisc = Convert.ToString(Convert.ToDecimal(FUTLTP) - Convert.ToDecimal(FUTSTLTP));
                                }
                                else
                                {
                                    objFutureChainModel.PremDisc = string.Empty;
                                }
                            }
                            #endregion

                            // Open interest and its change are fetched for the currency segment,
                            // and zero results are shown blank.
                            objFutureChainModel.OI = Convert.ToString(Common.CommonFunctions.GetOpenInterest(Convert.ToInt32(item.ContractTokenNum), Common.Enumerations.Exchange.ZALVITRO, Common.Enumerations.Segment.Currency));
                            if (objFutureChainModel.OI == "0" || objFutureChainModel.OI == "0.00" || objFutureChainModel.OI == "0.0000") objFutureChainModel.OI = string.Empty;
                            objFutureChainModel.OIChg = Convert.ToString(Common.CommonFunctions.GetOpenInterestChange(Convert.ToInt32(item.ContractTokenNum), "ZALVITRO", "Currency"));
                            if (objFutureChainModel.OIChg == "0" || objFutureChainModel.OIChg == "0.00" || objFutureChainModel.OIChg == "0.0000") objFutureChainModel.OIChg = string.Empty;
                        }
                        FutureChainItemSource.Add(objFutureChainModel);
                    }
                    // Sorting and first-row selection follow the same rules as the derivative
                    // branch.
                    FutureChainItemSource = new ObservableCollection<FutureChainModel>(FutureChainItemSource.OrderBy(x => x.ExpiryDate));

                    if (FutureChainItemSource.Count > 0)
                    {
                        SelectedItemFutureChain = FutureChainItemSource[0];
                    }
                }
                #endregion

                #region
                // The commodity branch has no first-time flag and does not call
                // FirstTimeAssetvalue.
                if (Segment == Common.Enumerations.Order.ScripSegment.Commodity.ToString())
                {
                    FutureChainItemSource.Clear();
                    // Commodity contracts are matched on Asset rather than UnderlyingAsset, and on
                    // ProductType containing "FUT".
                    foreach (var item in MasterSharedMemory.objMasterCommodityDictBaseZALVITRO.Values.Cast<ZALVITROCommodityMasterBaseCO>().Where(x => x.Asset == UnderAssetSelected&& x.ProductType.Contains("FUT")))
                    {
                        FutureChainModel objFutureChainModel = new FutureChainModel();
                        // Both ScripId and InstrumentType take InstrumentLongName, so the premium
                        // checks below compare that long name with "IF" and "SF".
                        objFutureChainModel.ScripId = item.InstrumentLongName;
                        objFutureChainModel.ScripCode = item.ContractTokenNumber;                        
                        objFutureChainModel.InstrumentType = item.InstrumentLongName;
                        objFutureChainModel.ExpiryDate = System.DateTime.ParseExact(item.Expiry, "dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture).ToString("yyyy-MM-dd");

                        // These fields are overwritten on every iteration. After the loop they
                        // hold the tokens of the last contract enumerated, not of the first or
                        // earliest-expiry row.
                        UsedCommodityContractTokenNum = item.ContractTokenNumber;
                        UsedCommodityAssetTokenNum = item.AssetCode;
                      
  
                        // Rows without a broadcast entry are still added, carrying only identity
                        // and expiry fields.
                        if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(Convert.ToInt32(item.ContractTokenNumber)))
                        {
                            objFutureChainModel.Ltp = string.Empty;
                            objFutureChainModel.BRate = string.Empty;
                            objFutureChainModel.ORate = string.Empty;
                            objFutureChainModel.BQty = string.Empty;
                            objFutureChainModel.OQty = string.Empty;
                            objFutureChainModel.PremDisc = string.Empty;
                            objFutureChainModel.OI = string.Empty;
                            objFutureChainModel.OIChg = string.Empty;
                            // Commodity prices use the two-decimal, divide-by-100 scaling of the
                            // derivative branch. For example, 5678900 becomes "56789.00".
                            objFutureChainModel.Ltp = string.Format("{0:0.00}", Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(item.ContractTokenNumber)].LastTradeRate_l) / Convert.ToDecimal(100));

                            if (objFutureChainModel.Ltp == "0" || objFutureChainModel.Ltp == "0.00" || objFutureChainModel.Ltp == "0.0000") objFutureChainModel.Ltp = string.Empty;

                            if (BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(item.ContractTokenNumber)].NoOfTrades_l > 0 && BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(item.ContractTokenNumber)].PrevClosePrice_l != 0)
                            {
                                // The change is scaled by 100 and rounded to two places, shown
                                // only when the contract has traded and the previous close is
                                // nonzero.
                                objFutureChainModel.Chg = string.Format("{0}", Math.Round((BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(item.ContractTokenNumber)].LastTradeRate_l - BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(item.ContractTokenNumber)].PrevClosePrice_l) / Math.Pow(10, 2), 2).ToString("0.00"));
                            }
                            objFutureChainModel.BRate = string.Format("{0:0.00}", Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(item.ContractTokenNumber)].Det[0].BuyRate_l) / Convert.ToDecimal(100));

                            if (objFutureChainModel.BRate == "0" || objFutureChainModel.BRate == "0.00" || objFutureChainModel.BRate == "0.0000") objFutureChainModel.BRate = string.Empty;

                            objFutureChainModel.ORate = string.Format("{0:0.00}", Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(item.ContractTokenNumber)].Det[0].SellRate_l) / Convert.ToDecimal(100));

                            if (objFutureChainModel.ORate == "0" || objFutureChainModel.ORate == "0.00" || objFutureChainModel.ORate == "0.0000") objFutureChainModel.ORate = string.Empty;

                            objFutureChainModel.BQty = Convert.ToString(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(item.ContractTokenNumber)].Det[0].BuyQty_l);

                            if (objFutureChainModel.BQty == "0" || objFutureChainModel.BQty == "0.00" || objFutureChainModel.BQty == "0.0000") objFutureChainModel.BQty = string.Empty;

                            objFutureChainModel.OQty = Convert.ToString(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(item.ContractTokenNumber)].Det[0].SellQty_l);

                            if (objFutureChainModel.OQty == "0" || objFutureChainModel.OQty == "0.00" || objFutureChainModel.OQty == "0.0000") objFutureChainModel.OQty = string.Empty;

                            #region premium/Dicount

                            // The premium/discount is filled only when InstrumentLongName is
                            // exactly "IF" or "SF". In every other case PremDisc remains the empty
                            // string set above.
                            if (item.InstrumentLongName == "IF")
                            {
                                // The underlying token is read from the derivative master using
                                // this commodity contract's token as the key.
                                string IndexLTP = Common.CommonFunctions.GetLTPBCast(Convert.ToInt32(MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO[item.ContractTokenNumber].AssestTokenNum), "FutIndex");

                                string FUTLTP = objFutureChainModel.Ltp;

                                if (!string.IsNullOrEmpty(IndexLTP) && !string.IsNullOrEmpty(FUTLTP))
                                {
                                    objFutureChainModel.PremDisc = Convert.ToString(Convert.ToDecimal(FUTLTP) - Convert.ToDecimal(IndexLTP));
                                }
                                else
                                {
                                    objFutureChainModel.PremDisc = string.Empty;
                                }
                            }
                            else if (item.InstrumentLongName == "SF")
                            {
                                string FUTSTLTP = Common.CommonFunctions.GetLTPBCast(Convert.ToInt32(MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO[item.ContractTokenNumber].AssestTokenNum), "FutStock");

                                string FUTLTP = objFutureChainModel.Ltp;

                                if (!string.IsNullOrEmpty(FUTSTLTP) && !string.IsNullOrEmpty(FUTLTP))
                                {
                                    objFutureChainModel.PremDisc = Convert.ToString(Convert.ToDecimal(FUTLTP) - Convert.ToDecimal(FUTSTLTP));
                                }
                                else
                                {
                                    objFutureChainModel.PremDisc = string.Empty;
                                }
                            }
                            #endregion

                            // Open interest and its change are fetched for the commodity segment,
                            // and a zero result is shown blank.
                            objFutureChainModel.OI = Convert.ToString(Common.CommonFunctions.GetOpenInterest(Convert.ToInt32(item.ContractTokenNumber), Common.Enumerations.Exchange.ZALVITRO, Common.Enumerations.Segment.Commodity));

                            if (objFutureChainModel.OI == "0" || objFutureChainModel.OI == "0.00" || objFutureChainModel.OI == "0.0000") objFutureChainModel.OI = string.Empty;
                            objFutureChainModel.OIChg = Convert.ToString(Common.CommonFunctions.GetOpenInterestChange(Convert.ToInt32(item.ContractTokenNumber), "ZALVITRO", "Commodity"));

                            if (objFutureChainModel.OIChg == "0" || objFutureChainModel.OIChg == "0.00" || objFutureChainModel.OIChg == "0.0000") objFutureChainModel.OIChg = string.Empty;

                        }
                        FutureChainItemSource.Add(objFutureChainModel);
                    }
                    // Replacing the collection with an expiry-sorted copy and selecting index 0
                    // puts the nearest expiry first.
                    FutureChainItemSource = new ObservableCollection<FutureChainModel>(FutureChainItemSource.OrderBy(x => x.ExpiryDate));


                    if (FutureChainItemSource.Count > 0)
                    {
                        SelectedItemFutureChain = FutureChainItemSource[0];
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Logging is the only handling; the method returns normally. The caller cannot
                // tell a failed population from a successful one with few rows.
                Common.ExceptionUtility.LogError(ex);
            }
        }
    }
}
