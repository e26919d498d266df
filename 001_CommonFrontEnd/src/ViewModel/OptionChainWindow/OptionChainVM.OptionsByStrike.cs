/*
 * Builds the option chain grid for one underlying asset at one chosen strike price, with one row
 * per expiry, for the Derivative, Currency or Commodity segment named by the argument. Each branch
 * filters the matching ZALVITRO master dictionary to call and put contracts at the scaled strike
 * and turns each contract into an OptionChainModel. It fills that model from the live entry in
 * BroadcastMasterMemory.objScripDetailsConDict and merges call and put contracts of the same
 * expiry into a single row through ExpDateLstForStrickPrice_OptionChainGrid and CopyOptionSide.
 * The finished rows are sorted by expiry, given display dates and highlight colours, and the first
 * row is selected. The method then recounts the call and put open-interest totals.
 */
using BroadcastMaster;
using CommonFrontEnd.Common;
using static CommonFrontEnd.Common.Enumerations;
using CommonFrontEnd.Model.OptionChainWindow;
using CommonFrontEnd.SharedMemories;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;

namespace CommonFrontEnd.ViewModel.OptionChainWindow
{
    public partial class OptionChainVM : BaseViewModel
    {
        #region Populate data for option chain based on strick price
        /// <summary>
        /// Method to populate option chain data based on strike price
        /// </summary>
        private void PopulateDataForOptionChainBasedOnStrickPrice(string Segment)
        {
            // Every step runs inside one try block, so an exception from a failed parse, a missing
            // dictionary key or an empty Det array stops the rebuild and is only logged, leaving
            // the grid collections as far as they had been filled.
            try
            {
                // The three segment branches are separate if statements that compare the argument
                // with the enum names as text. A Segment string that matches none of them leaves
                // all grid collections untouched, and the method goes straight to the OI totals at
                // the end.
                if (Segment == Common.Enumerations.Order.ScripSegment.Derivative.ToString())
                {
                    // The grid rows, the temporary list and the list of seen expiries are all
                    // cleared before the loop. The grouping further down depends on the expiry
                    // list starting empty: a stale entry would send a contract to the merge path
                    // and make the Single lookup throw.
                    OptionChainItemSource.Clear();
                    TempOptionChainItemSource.Clear();
                    ExpDateLstForStrickPrice_OptionChainGrid.Clear();
                    // Master strike prices are held as integers in hundredths, so the selected
                    // strike text is scaled to match, for example "245.50" becomes 24550. Only
                    // contracts of the selected underlying with instrument type "IO" or "SO" are
                    // kept. Distinct drops repeated entries as judged by the equality of
                    // DerivativeMasterBase.
                    foreach (var item in (from x in MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO.Values.Cast<DerivativeMasterBase>() where x.UnderlyingAsset == UnderAssetSelected && x.StrikePrice == Convert.ToInt64(Convert.ToDecimal(StkPriceSelected) * 100) && (x.InstrumentType == "IO" || x.InstrumentType == "SO") select x).Distinct())
                    {
                        // Each contract gets its own new model. It becomes a grid row only if its
                        // expiry has not been seen yet; otherwise it only lends its call or put
                        // side to the row already created for that expiry.
                        OptionChainModel oOptionChainModel = new OptionChainModel();
                        // The master expiry text is parsed with the "dd-MMM-yyyy" pattern and
                        // stored as "yyyy-MM-dd" so that a plain string sort orders the rows by
                        // date. The merge lookup below also matches on this form, so it has to
                        // stay in place until after the loop.
                        oOptionChainModel.ExpiryDate = DateTime.ParseExact(item.ExpiryDate.ToString(), "dd-MMM-yyyy", CultureInfo.InvariantCulture).ToString("yyyy-MM-dd");

                        #region Call Option
                        // A call contract fills only the fields prefixed with C. CallScripCode is
                        // set even when no live data exists for the token, so the row still
                        // carries the contract token.
                        if (item.OptionType == "CE")
                        {
                            oOptionChainModel.CallScripCode = item.ContractTokenNum;
                            // Every live figure comes from the broadcast dictionary keyed by the
                            // token as an int. A contract without an entry there leaves all call
                            // figures at the model's defaults.
                            if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(Convert.ToInt32(item.ContractTokenNum)))
                            {
                                // All call fields are blanked before any of them is filled. CChg
                                // in particular is only written under the trade condition further
                                // down, so it stays empty when that condition fails.
                                oOptionChainModel.CCallOI = string.Empty;
                                oOptionChainModel.COIChg = string.Empty;
                                oOptionChainModel.CBQty = string.Empty;
                                oOptionChainModel.COQty = string.Empty;
                                oOptionChainModel.CBRate = string.Empty;
                                oOptionChainModel.CORate = string.Empty;
                                oOptionChainModel.CLTP = string.Empty;
                                oOptionChainModel.CChg = string.Empty;
                                // Open interest is read through the common helper using the
                                // exchange and segment enums, and its result is turned into text.
                                oOptionChainModel.CCallOI = Convert.ToString(CommonFrontEnd.Common.CommonFunctions.GetOpenInterest(Convert.ToInt32(item.ContractTokenNum), Enumerations.Exchange.ZALVITRO, Common.Enumerations.Segment.Derivative));
                                // A zero is shown as an empty cell. All three spellings "0",
                                // "0.00" and "0.0000" are tested, so the same check covers
                                // unformatted integers and values formatted to two or four
                                // decimals.
                                if ((oOptionChainModel.CCallOI == "0" || oOptionChainModel.CCallOI == "0.00" || oOptionChainModel.CCallOI == "0.0000"))
                                    oOptionChainModel.CCallOI = String.Empty;
                                // The change in open interest comes from a different helper that
                                // takes the exchange and segment as plain strings, not enums. Its
                                // zero result is blanked the same way.
                                oOptionChainModel.COIChg = Convert.ToString(CommonFrontEnd.Common.CommonFunctions.GetOpenInterestChange(Convert.ToInt32(item.ContractTokenNum), "ZALVITRO", "Derivative"));
                                if ((oOptionChainModel.COIChg == "0" || oOptionChainModel.COIChg == "0.00" || oOptionChainModel.COIChg == "0.0000"))
                                    oOptionChainModel.COIChg = String.Empty;

                                // Quantities and rates are read from Det[0], the first depth level
                                // of the broadcast entry. An entry with an empty Det array throws
                                // here, and the outer catch handles it.
                                oOptionChainModel.CBQty = Convert.ToString(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].Det[0].BuyQty_l);
                                if ((oOptionChainModel.CBQty == "0" || oOptionChainModel.CBQty == "0.00" || oOptionChainModel.CBQty == "0.0000"))
                                    oOptionChainModel.CBQty = String.Empty;
                                oOptionChainModel.COQty = Convert.ToString(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].Det[0].SellQty_l);
                                if ((oOptionChainModel.COQty == "0" || oOptionChainModel.COQty == "0.00" || oOptionChainModel.COQty == "0.0000"))
                                    oOptionChainModel.COQty = String.Empty;

                                // Broadcast rates are integers in hundredths, so they are divided
                                // by 100 and formatted to two places. For example a BuyRate_l of
                                // 12345 gives "123.45", and a rate of 0 gives "0.00", which the
                                // next line blanks.
                                oOptionChainModel.CBRate = string.Format("{0:0.00}", Convert.ToDecimal(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].Det[0].BuyRate_l) / 100);
                                if ((oOptionChainModel.CBRate == "0" || oOptionChainModel.CBRate == "0.00" || oOptionChainModel.CBRate == "0.0000"))
                                    oOptionChainModel.CBRate = String.Empty;
                                oOptionChainModel.CORate = string.Format("{0:0.00}", Convert.ToDecimal(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].Det[0].SellRate_l) / 100);
                                if ((oOptionChainModel.CORate == "0" || oOptionChainModel.CORate == "0.00" || oOptionChainModel.CORate == "0.0000"))
                                    oOptionChainModel.CORate = String.Empty;

                                // The last traded price uses the same hundredths scaling as the
                                // bid and offer rates, but it is read from the entry itself, not
                                // from a depth level.
                                oOptionChainModel.CLTP = string.Format("{0:0.00}", Convert.ToDecimal(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].LastTradeRate_l) / 100);
                                if ((oOptionChainModel.CLTP == "0" || oOptionChainModel.CLTP == "0.00" || oOptionChainModel.CLTP == "0.0000"))
                                    oOptionChainModel.CLTP = String.Empty;

                                // The change column is filled only after at least one trade and
                                // when a previous close exists. With no trades, or a previous
                                // close of 0, CChg keeps the empty value set above.
                                if (BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].NoOfTrades_l > 0 &&
                                    BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].PrevClosePrice_l != 0)
                                {
                                    // The change is the difference of the raw last trade and
                                    // previous close divided by 100 and rounded to two places. The
                                    // sign of that rounded value decides which branch formats it.
                                    if (Math.Round((BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].LastTradeRate_l - BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].PrevClosePrice_l) / Math.Pow(10, 2), 2) >= 0)
                                    {
                                        // A change of zero or more gets an explicit "+" prefix.
                                        // For example a last trade of 12550 against a previous
                                        // close of 12000 gives 550 / 100 = 5.5, shown as "+5.50",
                                        // and an unchanged price shows "+0.00".
                                        oOptionChainModel.CChg = string.Format("{0}{1}", "+", Math.Round((BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].LastTradeRate_l - BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].PrevClosePrice_l) / Math.Pow(10, 2), 2).ToString("0.00"));
                                    }
                                    else
                                    {
                                        // A negative value already carries its minus sign, so it
                                        // is formatted without a prefix. For example 11800 against
                                        // 12000 gives -2, shown as "-2.00".
                                        oOptionChainModel.CChg = string.Format("{0}", Math.Round((BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].LastTradeRate_l - BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].PrevClosePrice_l) / Math.Pow(10, 2), 2).ToString("0.00"));
                                    }
                                }
                            }
                        }
                        #endregion

                        #region Put Option
                        // The put branch mirrors the call branch field by field, writing only the
                        // fields prefixed with P and PutScripCode. A contract passes at most one
                        // of the two branches, because its OptionType is a single value.
                        if (item.OptionType == "PE")
                        {
                            oOptionChainModel.PutScripCode = item.ContractTokenNum;
                            // Without a broadcast entry for the put token, only PutScripCode is
                            // set on this model.
                            if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(Convert.ToInt32(item.ContractTokenNum)))
                            {
                                // The put fields are blanked first for the same reason as on the
                                // call side: PChg is written only when the trade condition holds.
                                oOptionChainModel.PPutOI = string.Empty;
                                oOptionChainModel.POIChg = string.Empty;
                                oOptionChainModel.PBQty = string.Empty;
                                oOptionChainModel.POQty = string.Empty;
                                oOptionChainModel.PBRate = string.Empty;
                                oOptionChainModel.PORate = string.Empty;
                                oOptionChainModel.PLTP = string.Empty;
                                oOptionChainModel.PChg = string.Empty;

                                // Put open interest uses the same helper and arguments as the call
                                // side, applied to the put token.
                                oOptionChainModel.PPutOI = Convert.ToString(CommonFrontEnd.Common.CommonFunctions.GetOpenInterest(Convert.ToInt32(item.ContractTokenNum), Enumerations.Exchange.ZALVITRO, Common.Enumerations.Segment.Derivative));
                                if ((oOptionChainModel.PPutOI == "0" || oOptionChainModel.PPutOI == "0.00" || oOptionChainModel.PPutOI == "0.0000"))
                                    oOptionChainModel.PPutOI = String.Empty;
                                oOptionChainModel.POIChg = Convert.ToString(CommonFrontEnd.Common.CommonFunctions.GetOpenInterestChange(Convert.ToInt32(item.ContractTokenNum), "ZALVITRO", "Derivative"));
                                if ((oOptionChainModel.POIChg == "0" || oOptionChainModel.POIChg == "0.00" || oOptionChainModel.POIChg == "0.0000"))
                                    oOptionChainModel.POIChg = String.Empty;

                                // Put quantities also come from the first depth level, and a zero
                                // is blanked as "0".
                                oOptionChainModel.PBQty = Convert.ToString(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].Det[0].BuyQty_l);
                                if ((oOptionChainModel.PBQty == "0" || oOptionChainModel.PBQty == "0.00" || oOptionChainModel.PBQty == "0.0000"))
                                    oOptionChainModel.PBQty = String.Empty;
                                oOptionChainModel.POQty = Convert.ToString(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].Det[0].SellQty_l);
                                if ((oOptionChainModel.POQty == "0" || oOptionChainModel.POQty == "0.00" || oOptionChainModel.POQty == "0.0000"))
                                    oOptionChainModel.POQty = String.Empty;

                                // Put rates are divided by 100 and shown to two places, with the
                                // zero result "0.00" blanked.
                                oOptionChainModel.PBRate = string.Format("{0:0.00}", Convert.ToDecimal(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].Det[0].BuyRate_l) / 100);
                                if ((oOptionChainModel.PBRate == "0" || oOptionChainModel.PBRate == "0.00" || oOptionChainModel.PBRate == "0.0000"))
                                    oOptionChainModel.PBRate = String.Empty;
                                oOptionChainModel.PORate = string.Format("{0:0.00}", Convert.ToDecimal(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].Det[0].SellRate_l) / 100);
                                if ((oOptionChainModel.PORate == "0" || oOptionChainModel.PORate == "0.00" || oOptionChainModel.PORate == "0.0000"))
                                    oOptionChainModel.PORate = String.Empty;

                                oOptionChainModel.PLTP = string.Format("{0:0.00}", Convert.ToDecimal(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].LastTradeRate_l) / 100);
                                if ((oOptionChainModel.PLTP == "0" || oOptionChainModel.PLTP == "0.00" || oOptionChainModel.PLTP == "0.0000"))
                                    oOptionChainModel.PLTP = String.Empty;

                                // The same trade and previous-close guard decides whether PChg is
                                // filled. The "+" prefix again covers a zero change.
                                if (BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].NoOfTrades_l > 0 &&
                                    BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].PrevClosePrice_l != 0)
                                {
                                    if (Math.Round((BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].LastTradeRate_l - BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].PrevClosePrice_l) / Math.Pow(10, 2), 2) >= 0)
                                    {
                                        oOptionChainModel.PChg = string.Format("{0}{1}", "+", Math.Round((BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].LastTradeRate_l - BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].PrevClosePrice_l) / Math.Pow(10, 2), 2).ToString("0.00"));
                                    }
                                    else
                                    {
                                        oOptionChainModel.PChg = string.Format("{0}", Math.Round((BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].LastTradeRate_l - BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].PrevClosePrice_l) / Math.Pow(10, 2), 2).ToString("0.00"));
                                    }
                                }
                            }
                        }
                        #endregion

                        // Rows are grouped by DisplayExpiryDate. The first contract seen for an
                        // expiry becomes a new grid row, and that expiry is recorded so later
                        // contracts of the same expiry take the merge path.
                        if (!(ExpDateLstForStrickPrice_OptionChainGrid.Contains(item.DisplayExpiryDate)))
                        {
                            ExpDateLstForStrickPrice_OptionChainGrid.Add(item.DisplayExpiryDate);
                            OptionChainItemSource.Add(oOptionChainModel);
                        }
                        else
                        {

                            // The merge path finds the existing row by the "yyyy-MM-dd"
                            // ExpiryDate, not by DisplayExpiryDate. Single throws unless exactly
                            // one row matches, so each display expiry must map to exactly one
                            // parsed expiry date.
                            int index = OptionChainItemSource.IndexOf(OptionChainItemSource.Single(x => x.ExpiryDate == oOptionChainModel.ExpiryDate));
                            // The existing row, the freshly built model and the option type are
                            // handed to CopyOptionSide. The new model itself is not added to the
                            // grid.
                            CopyOptionSide(OptionChainItemSource[index], oOptionChainModel, item.OptionType);
                        }
                    }

                    // The rows are ordered by the "yyyy-MM-dd" text, which is chronological, and
                    // the property is given a new collection instead of being sorted in place. The
                    // Clear calls at the start of a later run therefore act on this new instance.
                    OptionChainItemSource = new ObservableCollection<OptionChainModel>(OptionChainItemSource.OrderBy(x => x.ExpiryDate));
                    for (int i = 0; i < OptionChainItemSource.Count; i++)
                    {
                        // Once sorting is done, each expiry is rewritten from "yyyy-MM-dd" to
                        // "dd-MM-yyyy" for display. Doing this before the sort would order the
                        // rows by day of month instead of by date.
                        OptionChainItemSource[i].ExpiryDate = DateTime.ParseExact(OptionChainItemSource[i].ExpiryDate, "yyyy-MM-dd", CultureInfo.InvariantCulture).ToString("dd-MM-yyyy");
                    }

                    #region Highlight Different colour 
                    // The highlight depends on how the underlying's value compares with the
                    // selected strike, and it is applied to every row alike.
                    if (!string.IsNullOrEmpty(AssetValue))
                    {
                        // Both strings are converted with Convert.ToDecimal, and text that is not
                        // a number throws into the outer catch. For example an AssetValue of "250"
                        // against a strike of "245.50" takes this branch, while an equal value
                        // takes the else branch.
                        if (Convert.ToDecimal(AssetValue) > Convert.ToDecimal(StkPriceSelected))
                        {
                            for (int i = 0; i < OptionChainItemSource.Count; i++)
                            {
                                // When the underlying is above the strike, call OI cells get
                                // "#7af5bd" and put OI cells get "#fcf8cf".
                                OptionChainItemSource[i].Color_CCallOI = "#7af5bd";
                                OptionChainItemSource[i].Color_PPutOI = "#fcf8cf";
                            }
                        }
                        else
                        {
                            // When the underlying is at or below the strike, the two colour
                            // strings are swapped between the call and put OI cells.
                            for (int i = 0; i < OptionChainItemSource.Count; i++)
                            {
                                OptionChainItemSource[i].Color_CCallOI = "#fcf8cf";
                                OptionChainItemSource[i].Color_PPutOI = "#7af5bd";
                            }
                        }
                    }
                    else
                    {
                        // An empty or null AssetValue gets the same colours as the at-or-below
                        // case, so every row still receives a colour.
                        for (int i = 0; i < OptionChainItemSource.Count; i++)
                        {
                            OptionChainItemSource[i].Color_CCallOI = "#fcf8cf";
                            OptionChainItemSource[i].Color_PPutOI = "#7af5bd";
                        }
                    }
                    #endregion

                    // The earliest expiry row is selected after sorting. With no matching
                    // contracts the grid is empty and the selection keeps its earlier value.
                    if (OptionChainItemSource.Count > 0)
                    {
                        SelectedItemOptionChain = OptionChainItemSource[0];
                    }

                }

                #region Currency
                // The Currency branch follows the same flow, but it reads the currency master,
                // scales by ten thousand, and shows four decimals.
                if (Segment == Common.Enumerations.Order.ScripSegment.Currency.ToString())
                {
                    // Clearing the collections here matters only if this branch runs on its own.
                    // Because the segment tests exclude each other, at most one branch clears and
                    // refills them.
                    OptionChainItemSource.Clear();
                    TempOptionChainItemSource.Clear();
                    ExpDateLstForStrickPrice_OptionChainGrid.Clear();
                    // Currency strikes are held in ten-thousandths, so for example "74.25" becomes
                    // 742500. The filter here is on OptionType "CE" or "PE", not on instrument
                    // type, and Distinct again removes repeated master entries.
                    foreach (var item in (from x in MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO.Values.Cast<CurrencyMasterBase>() where x.UnderlyingAsset == UnderAssetSelected && x.StrikePrice == Convert.ToInt64(Convert.ToDecimal(StkPriceSelected) * 10000) && (x.OptionType == "CE" || x.OptionType == "PE") select x).Distinct())
                    {
                        OptionChainModel oOptionChainModel = new OptionChainModel();
                        // The expiry is converted to the sortable "yyyy-MM-dd" form exactly as in
                        // the derivative branch.
                        oOptionChainModel.ExpiryDate = DateTime.ParseExact(item.ExpiryDate.ToString(), "dd-MMM-yyyy", CultureInfo.InvariantCulture).ToString("yyyy-MM-dd");
                        // Default colours are set on each new model, but the highlight pass after
                        // sorting overwrites both colours on every row.
                        oOptionChainModel.Color_PPutOI = "#fcf8cf";
                        oOptionChainModel.Color_CCallOI = "#7af5bd";
                        #region Call Option
                        if (item.OptionType == "CE")
                        {
                            oOptionChainModel.CallScripCode = item.ContractTokenNum;
                            // Without a broadcast entry only CallScripCode is set, and the model
                            // does not reach the temporary list below.
                            if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(Convert.ToInt32(item.ContractTokenNum)))
                            {
                                // Blanking first leaves CChg empty when there is no trade or
                                // previous close.
                                oOptionChainModel.CCallOI = string.Empty;
                                oOptionChainModel.COIChg = string.Empty;
                                oOptionChainModel.CBQty = string.Empty;
                                oOptionChainModel.COQty = string.Empty;
                                oOptionChainModel.CBRate = string.Empty;
                                oOptionChainModel.CORate = string.Empty;
                                oOptionChainModel.CLTP = string.Empty;
                                oOptionChainModel.CChg = string.Empty;
                                // Open interest is requested with the Currency segment enum, and
                                // the change below is requested with the "Currency" string.
                                oOptionChainModel.CCallOI = Convert.ToString(CommonFrontEnd.Common.CommonFunctions.GetOpenInterest(Convert.ToInt32(item.ContractTokenNum), Enumerations.Exchange.ZALVITRO, Common.Enumerations.Segment.Currency));
                                if ((oOptionChainModel.CCallOI == "0" || oOptionChainModel.CCallOI == "0.00" || oOptionChainModel.CCallOI == "0.0000"))
                                    oOptionChainModel.CCallOI = String.Empty;
                                oOptionChainModel.COIChg = Convert.ToString(CommonFrontEnd.Common.CommonFunctions.GetOpenInterestChange(Convert.ToInt32(item.ContractTokenNum), "ZALVITRO", "Currency"));
                                if ((oOptionChainModel.COIChg == "0" || oOptionChainModel.COIChg == "0.00" || oOptionChainModel.COIChg == "0.0000"))
                                    oOptionChainModel.COIChg = String.Empty;

                                oOptionChainModel.CBQty = Convert.ToString(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].Det[0].BuyQty_l);
                                if ((oOptionChainModel.CBQty == "0" || oOptionChainModel.CBQty == "0.00" || oOptionChainModel.CBQty == "0.0000"))
                                    oOptionChainModel.CBQty = String.Empty;
                                oOptionChainModel.COQty = Convert.ToString(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].Det[0].SellQty_l);
                                if ((oOptionChainModel.COQty == "0" || oOptionChainModel.COQty == "0.00" || oOptionChainModel.COQty == "0.0000"))
                                    oOptionChainModel.COQty = String.Empty;

                                // Currency rates are divided by 10000 and formatted to four
                                // places. For example 742500 gives "74.2500", and a zero rate
                                // gives "0.0000", which the blank check catches.
                                oOptionChainModel.CBRate = string.Format("{0:0.0000}", Convert.ToDecimal(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].Det[0].BuyRate_l) / 10000);
                                if ((oOptionChainModel.CBRate == "0" || oOptionChainModel.CBRate == "0.00" || oOptionChainModel.CBRate == "0.0000"))
                                    oOptionChainModel.CBRate = String.Empty;
                                oOptionChainModel.CORate = string.Format("{0:0.0000}", Convert.ToDecimal(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].Det[0].SellRate_l) / 10000);
                                if ((oOptionChainModel.CORate == "0" || oOptionChainModel.CORate == "0.00" || oOptionChainModel.CORate == "0.0000"))
                                    oOptionChainModel.CORate = String.Empty;

                                // The currency last traded price uses the same four-decimal
                                // scaling as its rates.
                                oOptionChainModel.CLTP = string.Format("{0:0.0000}", Convert.ToDecimal(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].LastTradeRate_l) / 10000);
                                if ((oOptionChainModel.CLTP == "0" || oOptionChainModel.CLTP == "0.00" || oOptionChainModel.CLTP == "0.0000"))
                                    oOptionChainModel.CLTP = String.Empty;

                                // The change is filled under the same guard as in the other
                                // segments: at least one trade and a non-zero previous close.
                                if (BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].NoOfTrades_l > 0 &&
                                    BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].PrevClosePrice_l != 0)
                                {
                                    // The sign is tested on the difference divided by 10^4 and
                                    // rounded to four places, matching the currency scale.
                                    if (Math.Round((BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].LastTradeRate_l - BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].PrevClosePrice_l) / Math.Pow(10, 4), 4) >= 0)
                                    {
                                        // The positive branch converts both raw values to decimal
                                        // before subtracting and dividing by 10000. For example
                                        // 742650 against 742500 gives 150 / 10000 = 0.015, shown
                                        // as "+0.0150".
                                        oOptionChainModel.CChg = string.Format("{0}{1}", "+", Convert.ToDecimal(Math.Round((Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].LastTradeRate_l) - Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].PrevClosePrice_l)) / 10000, 4)).ToString("0.0000"));
                                    }
                                    else
                                    {
                                        // The negative branch divides by Math.Pow(10, 4) in double
                                        // and converts the quotient to decimal before rounding to
                                        // four places. For example 742400 against 742500 gives
                                        // "-0.0100".
                                        oOptionChainModel.CChg = string.Format("{0}", Convert.ToDecimal(Math.Round((Convert.ToDecimal((BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].LastTradeRate_l - BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].PrevClosePrice_l) / Math.Pow(10, 4))), 4)).ToString("0.0000"));
                                    }
                                }

                                // Only call models that have a broadcast entry are added to
                                // TempOptionChainItemSource. The put branch below adds nothing to
                                // it.
                                TempOptionChainItemSource.Add(oOptionChainModel);
                            }
                        }
                        #endregion

                        #region Put Option
                        // Put contracts fill only the fields prefixed with P and PutScripCode,
                        // using the same four-decimal rules as the currency call side.
                        if (item.OptionType == "PE")
                        {
                            oOptionChainModel.PutScripCode = item.ContractTokenNum;
                            // A put token missing from the broadcast dictionary leaves its row
                            // with only PutScripCode set.
                            if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(Convert.ToInt32(item.ContractTokenNum)))
                            {
                                // PChg depends on the trade guard further down, so all put fields
                                // are reset to empty first.
                                oOptionChainModel.PPutOI = string.Empty;
                                oOptionChainModel.POIChg = string.Empty;
                                oOptionChainModel.PBQty = string.Empty;
                                oOptionChainModel.POQty = string.Empty;
                                oOptionChainModel.PBRate = string.Empty;
                                oOptionChainModel.PORate = string.Empty;
                                oOptionChainModel.PLTP = string.Empty;
                                oOptionChainModel.PChg = string.Empty;

                                // Put open interest is requested with the Currency segment enum,
                                // and the change below is requested with the "Currency" string.
                                oOptionChainModel.PPutOI = Convert.ToString(CommonFrontEnd.Common.CommonFunctions.GetOpenInterest(Convert.ToInt32(item.ContractTokenNum), Enumerations.Exchange.ZALVITRO, Common.Enumerations.Segment.Currency));
                                if ((oOptionChainModel.PPutOI == "0" || oOptionChainModel.PPutOI == "0.00" || oOptionChainModel.PPutOI == "0.0000"))
                                    oOptionChainModel.PPutOI = String.Empty;
                                oOptionChainModel.POIChg = Convert.ToString(CommonFrontEnd.Common.CommonFunctions.GetOpenInterestChange(Convert.ToInt32(item.ContractTokenNum), "ZALVITRO", "Currency"));
                                if ((oOptionChainModel.POIChg == "0" || oOptionChainModel.POIChg == "0.00" || oOptionChainModel.POIChg == "0.0000"))
                                    oOptionChainModel.POIChg = String.Empty;

                                // Put quantities come from Det[0], so an empty depth array throws
                                // into the outer catch.
                                oOptionChainModel.PBQty = Convert.ToString(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].Det[0].BuyQty_l);
                                if ((oOptionChainModel.PBQty == "0" || oOptionChainModel.PBQty == "0.00" || oOptionChainModel.PBQty == "0.0000"))
                                    oOptionChainModel.PBQty = String.Empty;
                                oOptionChainModel.POQty = Convert.ToString(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].Det[0].SellQty_l);
                                if ((oOptionChainModel.POQty == "0" || oOptionChainModel.POQty == "0.00" || oOptionChainModel.POQty == "0.0000"))
                                    oOptionChainModel.POQty = String.Empty;

                                // Put rates are divided by 10000 and formatted to four decimals,
                                // and "0.0000" is blanked.
                                oOptionChainModel.PBRate = string.Format("{0:0.0000}", Convert.ToDecimal(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].Det[0].BuyRate_l) / 10000);
                                if ((oOptionChainModel.PBRate == "0" || oOptionChainModel.PBRate == "0.00" || oOptionChainModel.PBRate == "0.0000"))
                                    oOptionChainModel.PBRate = String.Empty;
                                oOptionChainModel.PORate = string.Format("{0:0.0000}", Convert.ToDecimal(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].Det[0].SellRate_l) / 10000);
                                if ((oOptionChainModel.PORate == "0" || oOptionChainModel.PORate == "0.00" || oOptionChainModel.PORate == "0.0000"))
                                    oOptionChainModel.PORate = String.Empty;

                                // The last traded price uses the same divide-by-10000 scaling and
                                // four-decimal format.
                                oOptionChainModel.PLTP = string.Format("{0:0.0000}", Convert.ToDecimal(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].LastTradeRate_l) / 10000);
                                if ((oOptionChainModel.PLTP == "0" || oOptionChainModel.PLTP == "0.00" || oOptionChainModel.PLTP == "0.0000"))
                                    oOptionChainModel.PLTP = String.Empty;

                                // Like the call side, PChg stays empty without trades or without a
                                // previous close.
                                if (BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].NoOfTrades_l > 0 &&
                                    BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].PrevClosePrice_l != 0)
                                {
                                    // The sign test again uses the double quotient rounded to four
                                    // places.
                                    if (Math.Round((BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].LastTradeRate_l - BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].PrevClosePrice_l) / Math.Pow(10, 4), 4) >= 0)
                                    {
                                        // A zero or rising change gets the "+" prefix, so an
                                        // unchanged price shows "+0.0000".
                                        oOptionChainModel.PChg = string.Format("{0}{1}", "+", Convert.ToDecimal(Math.Round(Convert.ToDecimal((BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].LastTradeRate_l - BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].PrevClosePrice_l) / Math.Pow(10, 4)), 4)).ToString("0.0000"));
                                    }
                                    else
                                    {
                                        // A falling change keeps its own minus sign, with four
                                        // decimals.
                                        oOptionChainModel.PChg = string.Format("{0}", Convert.ToDecimal(Math.Round(Convert.ToDecimal((BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].LastTradeRate_l - BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNum))].PrevClosePrice_l) / Math.Pow(10, 4)), 4)).ToString("0.0000"));
                                    }
                                }
                            }
                        }
                        #endregion

                        // Currency rows are grouped by DisplayExpiryDate the same way as
                        // derivative rows.
                        if (!(ExpDateLstForStrickPrice_OptionChainGrid.Contains(item.DisplayExpiryDate)))
                        {
                            ExpDateLstForStrickPrice_OptionChainGrid.Add(item.DisplayExpiryDate);
                            OptionChainItemSource.Add(oOptionChainModel);
                        }
                        else
                        {
                            // The existing row is found by its parsed ExpiryDate. Single throws if
                            // two rows share that date or none has it.
                            int index = OptionChainItemSource.IndexOf(OptionChainItemSource.Single(x => x.ExpiryDate == oOptionChainModel.ExpiryDate));

                            // The new currency model and its option type are passed to
                            // CopyOptionSide together with the row already in the grid for this
                            // expiry.
                            CopyOptionSide(OptionChainItemSource[index], oOptionChainModel, item.OptionType);

                        }
                    }

                    // Sorting replaces the collection instance, and the dates are then rewritten
                    // to "dd-MM-yyyy" for display, in that order.
                    OptionChainItemSource = new ObservableCollection<OptionChainModel>(OptionChainItemSource.OrderBy(x => x.ExpiryDate));
                    for (int i = 0; i < OptionChainItemSource.Count; i++)
                    {
                        OptionChainItemSource[i].ExpiryDate = DateTime.ParseExact(OptionChainItemSource[i].ExpiryDate, "yyyy-MM-dd", CultureInfo.InvariantCulture).ToString("dd-MM-yyyy");
                    }

                    #region Highlight Different colour 
                    // The same comparison of underlying value and strike sets the colours on every
                    // currency row, replacing the defaults assigned when each model was built.
                    if (!string.IsNullOrEmpty(AssetValue))
                    {
                        // Both values go through Convert.ToDecimal, and a higher underlying value
                        // gives call OI cells "#7af5bd".
                        if (Convert.ToDecimal(AssetValue) > Convert.ToDecimal(StkPriceSelected))
                        {
                            for (int i = 0; i < OptionChainItemSource.Count; i++)
                            {
                                OptionChainItemSource[i].Color_CCallOI = "#7af5bd";
                                OptionChainItemSource[i].Color_PPutOI = "#fcf8cf";
                            }
                        }
                        else
                        {
                            // The at-or-below case swaps the two colour strings.
                            for (int i = 0; i < OptionChainItemSource.Count; i++)
                            {
                                OptionChainItemSource[i].Color_CCallOI = "#fcf8cf";
                                OptionChainItemSource[i].Color_PPutOI = "#7af5bd";
                            }
                        }
                    }
                    else
                    {
                        // With no underlying value, rows get the same colours as the at-or-below
                        // case.
                        for (int i = 0; i < OptionChainItemSource.Count; i++)
                        {
                            OptionChainItemSource[i].Color_CCallOI = "#fcf8cf";
                            OptionChainItemSource[i].Color_PPutOI = "#7af5bd";
                        }
                    }
                    #endregion

                    // The earliest currency expiry becomes the selected row, but only if any row
                    // was built.
                    if (OptionChainItemSource.Count > 0)
                    {
                        SelectedItemOptionChain = OptionChainItemSource[0];
                    }
                }
                #endregion

                #region Commodity
                // The Commodity branch reads a differently shaped master type whose fields are
                // Asset, Expiry, DisplayExpiry and ContractTokenNumber, and it uses the hundredths
                // scaling.
                if (Segment == Common.Enumerations.Order.ScripSegment.Commodity.ToString())
                {
                    // All three collections start empty for this segment as well, which the expiry
                    // grouping below depends on.
                    OptionChainItemSource.Clear();
                    TempOptionChainItemSource.Clear();
                    ExpDateLstForStrickPrice_OptionChainGrid.Clear();
                    // The strike is scaled by 100 as in the derivative branch, and only "CE" and
                    // "PE" contracts of the selected asset are kept. This query has no Distinct,
                    // so any repeated master entry is processed again and takes the merge path for
                    // its expiry.
                    foreach (var item in (from x in MasterSharedMemory.objMasterCommodityDictBaseZALVITRO.Values.Cast<ZALVITROCommodityMasterBaseCO>() where x.Asset == UnderAssetSelected && x.StrikePrice == Convert.ToInt64(Convert.ToDecimal(StkPriceSelected) * 100) && (x.OptionType == "CE" || x.OptionType == "PE") select x))
                    {
                        OptionChainModel oOptionChainModel = new OptionChainModel();
                        // Expiry is parsed from "dd-MMM-yyyy" into the sortable form, and a value
                        // in any other pattern throws into the outer catch.
                        oOptionChainModel.ExpiryDate = DateTime.ParseExact(item.Expiry.ToString(), "dd-MMM-yyyy", CultureInfo.InvariantCulture).ToString("yyyy-MM-dd");
                        // These starting colours are replaced by the highlight pass once the rows
                        // are sorted.
                        oOptionChainModel.Color_PPutOI = "#fcf8cf";
                        oOptionChainModel.Color_CCallOI = "#7af5bd";
                        #region Call Option
                        if (item.OptionType == "CE")
                        {
                            // A commodity call stores ContractTokenNumber as its scrip code
                            // whether or not live data exists.
                            oOptionChainModel.CallScripCode = item.ContractTokenNumber;
                            // Live commodity data is looked up by the token converted to int, the
                            // same key used for the other segments.
                            if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(Convert.ToInt32(item.ContractTokenNumber)))
                            {
                                // Blanking first keeps CChg empty when the trade guard below
                                // fails.
                                oOptionChainModel.CCallOI = string.Empty;
                                oOptionChainModel.COIChg = string.Empty;
                                oOptionChainModel.CBQty = string.Empty;
                                oOptionChainModel.COQty = string.Empty;
                                oOptionChainModel.CBRate = string.Empty;
                                oOptionChainModel.CORate = string.Empty;
                                oOptionChainModel.CLTP = string.Empty;
                                oOptionChainModel.CChg = string.Empty;

                                // Open interest is requested with the Commodity segment enum, and
                                // the change below is requested with the "Commodity" string.
                                oOptionChainModel.CCallOI = Convert.ToString(CommonFrontEnd.Common.CommonFunctions.GetOpenInterest(Convert.ToInt32(item.ContractTokenNumber), Enumerations.Exchange.ZALVITRO, Common.Enumerations.Segment.Commodity));
                                if ((oOptionChainModel.CCallOI == "0" || oOptionChainModel.CCallOI == "0.00" || oOptionChainModel.CCallOI == "0.0000"))
                                    oOptionChainModel.CCallOI = String.Empty;
                                oOptionChainModel.COIChg = Convert.ToString(CommonFrontEnd.Common.CommonFunctions.GetOpenInterestChange(Convert.ToInt32(item.ContractTokenNumber), "ZALVITRO", "Commodity"));
                                if ((oOptionChainModel.COIChg == "0" || oOptionChainModel.COIChg == "0.00" || oOptionChainModel.COIChg == "0.0000"))
                                    oOptionChainModel.COIChg = String.Empty;

                                // Commodity quantities come from the first depth level, and a zero
                                // is shown blank.
                                oOptionChainModel.CBQty = Convert.ToString(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNumber))].Det[0].BuyQty_l);
                                if ((oOptionChainModel.CBQty == "0" || oOptionChainModel.CBQty == "0.00" || oOptionChainModel.CBQty == "0.0000"))
                                    oOptionChainModel.CBQty = String.Empty;
                                oOptionChainModel.COQty = Convert.ToString(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNumber))].Det[0].SellQty_l);
                                if ((oOptionChainModel.COQty == "0" || oOptionChainModel.COQty == "0.00" || oOptionChainModel.COQty == "0.0000"))
                                    oOptionChainModel.COQty = String.Empty;

                                // Commodity rates use hundredths, so for example 5025 becomes
                                // "50.25", and zero becomes "0.00" and is blanked.
                                oOptionChainModel.CBRate = string.Format("{0:0.00}", Convert.ToDecimal(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNumber))].Det[0].BuyRate_l) / 100);
                                if ((oOptionChainModel.CBRate == "0" || oOptionChainModel.CBRate == "0.00" || oOptionChainModel.CBRate == "0.0000"))
                                    oOptionChainModel.CBRate = String.Empty;
                                oOptionChainModel.CORate = string.Format("{0:0.00}", Convert.ToDecimal(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNumber))].Det[0].SellRate_l) / 100);
                                if ((oOptionChainModel.CORate == "0" || oOptionChainModel.CORate == "0.00" || oOptionChainModel.CORate == "0.0000"))
                                    oOptionChainModel.CORate = String.Empty;

                                // The last traded price follows the same divide-by-100,
                                // two-decimal rule.
                                oOptionChainModel.CLTP = string.Format("{0:0.00}", Convert.ToDecimal(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNumber))].LastTradeRate_l) / 100);
                                if ((oOptionChainModel.CLTP == "0" || oOptionChainModel.CLTP == "0.00" || oOptionChainModel.CLTP == "0.0000"))
                                    oOptionChainModel.CLTP = String.Empty;

                                // The change needs at least one trade and a non-zero previous
                                // close, otherwise CChg stays empty.
                                if (BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNumber))].NoOfTrades_l > 0 &&
                                    BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNumber))].PrevClosePrice_l != 0)
                                {
                                    // The difference is divided by 100 and rounded to two places
                                    // before its sign is tested.
                                    if (Math.Round((BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNumber))].LastTradeRate_l - BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNumber))].PrevClosePrice_l) / Math.Pow(10, 2), 2) >= 0)
                                    {
                                        // A non-negative change is prefixed with "+", so a
                                        // difference of 250 shows "+2.50".
                                        oOptionChainModel.CChg = string.Format("{0}{1}", "+", Math.Round((BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNumber))].LastTradeRate_l - BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNumber))].PrevClosePrice_l) / Math.Pow(10, 2), 2).ToString("0.00"));
                                    }
                                    else
                                    {
                                        // A negative change is shown with its own minus sign, so a
                                        // difference of -75 shows "-0.75".
                                        oOptionChainModel.CChg = string.Format("{0}", Math.Round((BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNumber))].LastTradeRate_l - BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNumber))].PrevClosePrice_l) / Math.Pow(10, 2), 2).ToString("0.00"));
                                    }
                                }
                            }
                        }
                        #endregion

                        #region Put Option
                        // The commodity put branch fills only the fields prefixed with P and
                        // PutScripCode.
                        if (item.OptionType == "PE")
                        {
                            oOptionChainModel.PutScripCode = item.ContractTokenNumber;
                            // A put contract with no broadcast entry keeps only its scrip code.
                            if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(Convert.ToInt32(item.ContractTokenNumber)))
                            {
                                // The reset guarantees PChg is empty unless the trade guard
                                // passes.
                                oOptionChainModel.PPutOI = string.Empty;
                                oOptionChainModel.POIChg = string.Empty;
                                oOptionChainModel.PBQty = string.Empty;
                                oOptionChainModel.POQty = string.Empty;
                                oOptionChainModel.PBRate = string.Empty;
                                oOptionChainModel.PORate = string.Empty;
                                oOptionChainModel.PLTP = string.Empty;
                                oOptionChainModel.PChg = string.Empty;

                                // Open interest and its change for the put are requested with the
                                // Commodity segment, once as an enum and once as a string.
                                oOptionChainModel.PPutOI = Convert.ToString(CommonFrontEnd.Common.CommonFunctions.GetOpenInterest(Convert.ToInt32(item.ContractTokenNumber), Enumerations.Exchange.ZALVITRO, Common.Enumerations.Segment.Commodity));
                                if ((oOptionChainModel.PPutOI == "0" || oOptionChainModel.PPutOI == "0.00" || oOptionChainModel.PPutOI == "0.0000"))
                                    oOptionChainModel.PPutOI = String.Empty;
                                oOptionChainModel.POIChg = Convert.ToString(CommonFrontEnd.Common.CommonFunctions.GetOpenInterestChange(Convert.ToInt32(item.ContractTokenNumber), "ZALVITRO", "Commodity"));
                                if ((oOptionChainModel.POIChg == "0" || oOptionChainModel.POIChg == "0.00" || oOptionChainModel.POIChg == "0.0000"))
                                    oOptionChainModel.POIChg = String.Empty;

                                // Put bid and offer quantities are read from Det[0], with zeros
                                // blanked.
                                oOptionChainModel.PBQty = Convert.ToString(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNumber))].Det[0].BuyQty_l);
                                if ((oOptionChainModel.PBQty == "0" || oOptionChainModel.PBQty == "0.00" || oOptionChainModel.PBQty == "0.0000"))
                                    oOptionChainModel.PBQty = String.Empty;
                                oOptionChainModel.POQty = Convert.ToString(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNumber))].Det[0].SellQty_l);
                                if ((oOptionChainModel.POQty == "0" || oOptionChainModel.POQty == "0.00" || oOptionChainModel.POQty == "0.0000"))
                                    oOptionChainModel.POQty = String.Empty;

                                // Put rates are divided by 100 and shown to two decimals.
                                oOptionChainModel.PBRate = string.Format("{0:0.00}", Convert.ToDecimal(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNumber))].Det[0].BuyRate_l) / 100);
                                if ((oOptionChainModel.PBRate == "0" || oOptionChainModel.PBRate == "0.00" || oOptionChainModel.PBRate == "0.0000"))
                                    oOptionChainModel.PBRate = String.Empty;
                                oOptionChainModel.PORate = string.Format("{0:0.00}", Convert.ToDecimal(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNumber))].Det[0].SellRate_l) / 100);
                                if ((oOptionChainModel.PORate == "0" || oOptionChainModel.PORate == "0.00" || oOptionChainModel.PORate == "0.0000"))
                                    oOptionChainModel.PORate = String.Empty;

                                // The put's last traded price uses the same hundredths scale.
                                oOptionChainModel.PLTP = string.Format("{0:0.00}", Convert.ToDecimal(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNumber))].LastTradeRate_l) / 100);
                                if ((oOptionChainModel.PLTP == "0" || oOptionChainModel.PLTP == "0.00" || oOptionChainModel.PLTP == "0.0000"))
                                    oOptionChainModel.PLTP = String.Empty;

                                // The same guard as on the call side controls PChg.
                                if (BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNumber))].NoOfTrades_l > 0 &&
                                    BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNumber))].PrevClosePrice_l != 0)
                                {
                                    // The sign is tested on the rounded two-decimal change.
                                    if (Math.Round((BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNumber))].LastTradeRate_l - BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNumber))].PrevClosePrice_l) / Math.Pow(10, 2), 2) >= 0)
                                    {
                                        // Zero and positive changes get the "+" prefix.
                                        oOptionChainModel.PChg = string.Format("{0}{1}", "+", Math.Round((BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNumber))].LastTradeRate_l - BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNumber))].PrevClosePrice_l) / Math.Pow(10, 2), 2).ToString("0.00"));
                                    }
                                    else
                                    {
                                        // Negative changes are formatted without a prefix.
                                        oOptionChainModel.PChg = string.Format("{0}", Math.Round((BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNumber))].LastTradeRate_l - BroadcastMasterMemory.objScripDetailsConDict[(Convert.ToInt32(item.ContractTokenNumber))].PrevClosePrice_l) / Math.Pow(10, 2), 2).ToString("0.00"));
                                    }
                                }
                            }
                        }
                        #endregion

                        // Commodity rows are grouped by DisplayExpiry. The first contract of an
                        // expiry adds the row, and later ones merge into it.
                        if (!(ExpDateLstForStrickPrice_OptionChainGrid.Contains(item.DisplayExpiry)))
                        {
                            ExpDateLstForStrickPrice_OptionChainGrid.Add(item.DisplayExpiry);
                            OptionChainItemSource.Add(oOptionChainModel);
                        }
                        else
                        {

                            // The lookup matches the parsed expiry, so Single needs exactly one
                            // commodity row with that date.
                            int index = OptionChainItemSource.IndexOf(OptionChainItemSource.Single(x => x.ExpiryDate == oOptionChainModel.ExpiryDate));
                            // The row already in the grid for this expiry, the new model and the
                            // option type go to CopyOptionSide.
                            CopyOptionSide(OptionChainItemSource[index], oOptionChainModel, item.OptionType);
                        }
                    }

                    // Sorting on the "yyyy-MM-dd" text orders the commodity rows by date and
                    // assigns a new collection.
                    OptionChainItemSource = new ObservableCollection<OptionChainModel>(OptionChainItemSource.OrderBy(x => x.ExpiryDate));
                    for (int i = 0; i < OptionChainItemSource.Count; i++)
                    {
                        // Dates are turned into "dd-MM-yyyy" only after sorting, which keeps the
                        // chronological order.
                        OptionChainItemSource[i].ExpiryDate = DateTime.ParseExact(OptionChainItemSource[i].ExpiryDate, "yyyy-MM-dd", CultureInfo.InvariantCulture).ToString("dd-MM-yyyy");
                    }

                    #region Highlight Different colour 
                    // The highlight rule is the same as in the other segments and overwrites the
                    // per-model defaults.
                    if (!string.IsNullOrEmpty(AssetValue))
                    {
                        // A higher underlying value than the strike gives call OI cells "#7af5bd"
                        // and put OI cells "#fcf8cf".
                        if (Convert.ToDecimal(AssetValue) > Convert.ToDecimal(StkPriceSelected))
                        {
                            for (int i = 0; i < OptionChainItemSource.Count; i++)
                            {
                                OptionChainItemSource[i].Color_CCallOI = "#7af5bd";
                                OptionChainItemSource[i].Color_PPutOI = "#fcf8cf";
                            }
                        }
                        else
                        {
                            // Otherwise the call and put colour strings are swapped.
                            for (int i = 0; i < OptionChainItemSource.Count; i++)
                            {
                                OptionChainItemSource[i].Color_CCallOI = "#fcf8cf";
                                OptionChainItemSource[i].Color_PPutOI = "#7af5bd";
                            }
                        }
                    }
                    else
                    {
                        // An empty AssetValue falls back to the at-or-below colours.
                        for (int i = 0; i < OptionChainItemSource.Count; i++)
                        {
                            OptionChainItemSource[i].Color_CCallOI = "#fcf8cf";
                            OptionChainItemSource[i].Color_PPutOI = "#7af5bd";
                        }
                    }
                    #endregion

                    // When at least one commodity row exists, the earliest expiry is selected.
                    if (OptionChainItemSource.Count > 0)
                    {
                        SelectedItemOptionChain = OptionChainItemSource[0];
                    }

                }
                #endregion

                // The call and put OI totals are recounted after any branch, and also when the
                // segment matched none of them. Neither runs if an exception was thrown earlier.
                CountTotalCallOI();
                CountTotalPutOI();

            }
            catch (Exception ex)
            {
                // The exception is logged with -1 as its second argument and is not rethrown, so
                // the caller gets no sign that the rebuild failed.
                ExceptionUtility.LogError(ex, -1);
            }
        }
        #endregion
    }
}
