/*
 * Builds the rows of the option chain grid for the selected underlying asset and expiry in the
 * derivative, currency or commodity segment. Each row holds one strike, with call columns on one
 * side and put columns on the other. PopulateDataForOptionChain takes contracts from the ZALVITRO
 * master dictionaries, reads live quote fields from BroadcastMasterMemory.objScripDetailsConDict
 * and turns scaled integer prices into display strings. A call and a put at the same strike are
 * merged into one row through CopyOptionSide. The rows and strikes are then sorted together, the
 * strike nearest AssetValue is found, the open interest cells on either side of it are coloured
 * and that row is selected. UnderAssetSelected, ExpDateSelected and AssetValue are read from the
 * rest of the partial class, so they should hold the current choices before the call.
 */
#region _H_ Namespace, Usings

using BroadcastMaster;
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.OptionChainWindow;
using CommonFrontEnd.SharedMemories;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Order = CommonFrontEnd.Common.Enumerations.Order;

#endregion _H_


namespace CommonFrontEnd.ViewModel.OptionChainWindow
{
    using Order = CommonFrontEnd.Common.Enumerations.Order;

    public partial class OptionChainVM : BaseViewModel
    {
        /// <summary>
        /// Rebuilds the grid for the segment whose name Segment holds, compared against the
        /// ToString() of Order.ScripSegment members. The three blocks are tested one after another,
        /// and a value that matches none leaves the collections as they were while the two OI
        /// totals still run. Any exception is logged in the catch and not rethrown. Causes include
        /// a non-numeric AssetValue, a token outside Int32 range or a failed row lookup. Such a
        /// failure can leave OptionChainItemSource partly filled and unsorted.
        /// </summary>
        private void PopulateDataForOptionChain(string Segment)
        {
            try
            {

                // Derivative block. Strikes and rates are integers scaled by 100 and are shown
                // with two decimals.
                if (Segment == Order.ScripSegment.Derivative.ToString())
                {
                    // All four collections are emptied first, so the rebuild starts from nothing.
                    // TempOptionChainItemSource and ExpDateLstForStrickPrice_OptionChainGrid are
                    // only cleared by this method, never refilled.
                    OptionChainItemSource.Clear();
                    TempOptionChainItemSource.Clear();
                    ExpDateLstForStrickPrice_OptionChainGrid.Clear();
                    StrickPrice_OptionChainGrid.Clear();
                    // Selects derivative contracts of the chosen asset and display expiry whose
                    // StrategyID is -1 and whose InstrumentType is IO or SO. Unlike the other two
                    // segments, this query does not filter on OptionType, and only CE and PE
                    // contracts fill a side below. ToList materialises the selection before the
                    // loop starts.
                    foreach (CommonFrontEnd.SharedMemories.DerivativeMasterBase objDerMaster in (from x in MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO.Values.Cast<DerivativeMasterBase>()
                                                                                                 where x.UnderlyingAsset == UnderAssetSelected && x.DisplayExpiryDate == ExpDateSelected && x.StrategyID == -1 && (x.InstrumentType == "IO" || x.InstrumentType == "SO")
                                                                                                 select x).Distinct().ToList())
                    {
                        // A fresh model is built for every contract. If its strike already has a
                        // row, this object only carries one side's values into that row and is
                        // then dropped.
                        OptionChainModel OptionChainData = new OptionChainModel();
                        // The strike is divided as a decimal, so no cents are lost: 1850000
                        // becomes "18500.00". This string is also the key used to find the
                        // existing row when the other side of the strike arrives.
                        OptionChainData.OcStrkPrc = String.Format("{0:0.00}", Convert.ToDecimal(objDerMaster.StrikePrice) / 100);
                        OptionChainData.ExpiryDate = objDerMaster.DisplayExpiryDate;
                        // The unscaled long is kept for sorting. Sorting the formatted strings
                        // would put "900.00" after "18500.00", because text compares character by
                        // character.
                        OptionChainData.OcStrkPrcLong = objDerMaster.StrikePrice;
                        // Call side. CallScripCode is set even when no quote is held for the
                        // token, so the row keeps the token when the quote fields below are
                        // skipped.
                        if (objDerMaster.OptionType == "CE")
                        {
                            OptionChainData.CallScripCode = objDerMaster.ContractTokenNum;
                            // Quote fields are filled only when the broadcast dictionary has an
                            // entry for this token, keyed by the token converted to int. A token
                            // outside int range makes Convert.ToInt32 throw OverflowException,
                            // which ends the rebuild in the catch.
                            if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(Convert.ToInt32(objDerMaster.ContractTokenNum)))
                            {
                                // Each call column is reset to empty before it is computed. A
                                // field whose computation is skipped, such as the change column
                                // when there are no trades, therefore shows blank instead of an
                                // earlier value.
                                OptionChainData.CCallOI = String.Empty;
                                OptionChainData.COIChg = String.Empty;
                                OptionChainData.CBQty = String.Empty;
                                OptionChainData.COQty = String.Empty;
                                OptionChainData.CBRate = String.Empty;
                                OptionChainData.CORate = String.Empty;
                                OptionChainData.CLTP = String.Empty;
                                OptionChainData.CChg = String.Empty;


                                // Open interest comes from CommonFunctions for this token in the
                                // derivative segment. The result is converted to text so the zero
                                // test on the next line can compare strings.
                                OptionChainData.CCallOI = Convert.ToString(CommonFrontEnd.Common.CommonFunctions.GetOpenInterest(Convert.ToInt32(objDerMaster.ContractTokenNum), CommonFrontEnd.Common.Enumerations.Exchange.ZALVITRO, CommonFrontEnd.Common.Enumerations.Segment.Derivative));
                                // Zero is shown as a blank cell. The three literals cover the zero
                                // forms the values here can take: "0" for plain integers, "0.00"
                                // for two-decimal prices and "0.0000" for four-decimal ones.
                                if (OptionChainData.CCallOI == "0" || OptionChainData.CCallOI == "0.00" || OptionChainData.CCallOI == "0.0000") OptionChainData.CCallOI = String.Empty;
                                // Exchange.ZALVITRO.ToString() yields the enum member name, which
                                // is the same text as the "ZALVITRO" literal passed on the put
                                // side. Both sides therefore ask for the same exchange.
                                OptionChainData.COIChg = Convert.ToString(CommonFrontEnd.Common.CommonFunctions.GetOpenInterestChange(Convert.ToInt32(objDerMaster.ContractTokenNum), CommonFrontEnd.Common.Enumerations.Exchange.ZALVITRO.ToString(), "Derivative"));
                                if (OptionChainData.COIChg == "0" || OptionChainData.COIChg == "0.00" || OptionChainData.COIChg == "0.0000") OptionChainData.COIChg = String.Empty;
                                // Bid and offer quantities come from the first entry of the Det
                                // collection on this token's detail record. They are shown
                                // unscaled.
                                OptionChainData.CBQty = Convert.ToString(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objDerMaster.ContractTokenNum)].Det[0].BuyQty_l);
                                if (OptionChainData.CBQty == "0" || OptionChainData.CBQty == "0.00" || OptionChainData.CBQty == "0.0000") OptionChainData.CBQty = String.Empty;
                                OptionChainData.COQty = Convert.ToString(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objDerMaster.ContractTokenNum)].Det[0].SellQty_l);
                                if (OptionChainData.COQty == "0" || OptionChainData.COQty == "0.00" || OptionChainData.COQty == "0.0000") OptionChainData.COQty = String.Empty;
                                // Rates use the same scaling as strikes: a BuyRate_l of 12550 is
                                // shown as "125.50". A zero rate formats as "0.00" and is blanked
                                // on the next line.
                                OptionChainData.CBRate = String.Format("{0:0.00}", Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objDerMaster.ContractTokenNum)].Det[0].BuyRate_l) / 100);
                                if (OptionChainData.CBRate == "0" || OptionChainData.CBRate == "0.00" || OptionChainData.CBRate == "0.0000") OptionChainData.CBRate = String.Empty;
                                OptionChainData.CORate = String.Format("{0:0.00}", Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objDerMaster.ContractTokenNum)].Det[0].SellRate_l) / 100);
                                if (OptionChainData.CORate == "0" || OptionChainData.CORate == "0.00" || OptionChainData.CORate == "0.0000") OptionChainData.CORate = String.Empty;
                                // The last traded rate follows the same scaling, so 12550 becomes
                                // "125.50".
                                OptionChainData.CLTP = String.Format("{0:0.00}", Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objDerMaster.ContractTokenNum)].LastTradeRate_l) / 100);
                                if (OptionChainData.CLTP == "0" || OptionChainData.CLTP == "0.00" || OptionChainData.CLTP == "0.0000") OptionChainData.CLTP = String.Empty;
                                // The change column is filled only after at least one trade and
                                // only when a previous close exists. Otherwise it stays at the
                                // empty string set above. Without the close check, a zero close
                                // would show the whole last price as the change.
                                if (BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objDerMaster.ContractTokenNum)].NoOfTrades_l > 0 && BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objDerMaster.ContractTokenNum)].PrevClosePrice_l != 0)
                                {
                                    // The difference of the two scaled rates is divided by 10 to
                                    // the power 2 as a double and rounded to two places. A result
                                    // of zero or more gets an explicit plus sign.
                                    if (Math.Round((BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objDerMaster.ContractTokenNum)].LastTradeRate_l - BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objDerMaster.ContractTokenNum)].PrevClosePrice_l) / Math.Pow(10, 2), 2) >= 0)
                                    {
                                        // Example: a LastTradeRate_l of 12550 against a
                                        // PrevClosePrice_l of 12000 gives 550 / 100 = 5.5, shown
                                        // as "+5.50". An unchanged price shows "+0.00".
                                        OptionChainData.CChg = string.Format("{0}{1}", "+", (Math.Round((BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objDerMaster.ContractTokenNum)].LastTradeRate_l - BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objDerMaster.ContractTokenNum)].PrevClosePrice_l) / Math.Pow(10, 2), 2)).ToString("0.00"));
                                    }
                                    else
                                    {
                                        // A negative difference already carries its minus sign
                                        // from ToString: 11800 against 12000 gives -2, shown as
                                        // "-2.00".
                                        OptionChainData.CChg = string.Format("{0}", (Math.Round((BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objDerMaster.ContractTokenNum)].LastTradeRate_l - BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objDerMaster.ContractTokenNum)].PrevClosePrice_l) / Math.Pow(10, 2), 2)).ToString("0.00"));
                                    }
                                }
                            }
                        }
                        // The put side mirrors the call side field for field, writing the
                        // P-prefixed columns and PutScripCode. OptionType cannot equal both "CE"
                        // and "PE", so at most one of the two blocks runs for a contract.
                        if (objDerMaster.OptionType == "PE")
                        {
                            OptionChainData.PutScripCode = objDerMaster.ContractTokenNum;
                            // As for calls, nothing below runs without a broadcast entry for the
                            // token. In that case this method leaves the put quote columns of the
                            // row unset.
                            if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(Convert.ToInt32(objDerMaster.ContractTokenNum)))
                            {

                                OptionChainData.PPutOI = String.Empty;
                                OptionChainData.POIChg = String.Empty;
                                OptionChainData.PBQty = String.Empty;
                                OptionChainData.POQty = String.Empty;
                                OptionChainData.PBRate = String.Empty;
                                OptionChainData.PORate = String.Empty;
                                OptionChainData.PLTP = String.Empty;
                                OptionChainData.PChg = String.Empty;
                                // Put open interest uses the same helper and the same derivative
                                // segment as the call side; only the target column differs.
                                OptionChainData.PPutOI = Convert.ToString(CommonFrontEnd.Common.CommonFunctions.GetOpenInterest(Convert.ToInt32(objDerMaster.ContractTokenNum), CommonFrontEnd.Common.Enumerations.Exchange.ZALVITRO, CommonFrontEnd.Common.Enumerations.Segment.Derivative));
                                if (OptionChainData.PPutOI == "0" || OptionChainData.PPutOI == "0.00" || OptionChainData.PPutOI == "0.0000") OptionChainData.PPutOI = String.Empty;
                                OptionChainData.POIChg = Convert.ToString(CommonFrontEnd.Common.CommonFunctions.GetOpenInterestChange(Convert.ToInt32(objDerMaster.ContractTokenNum), "ZALVITRO", "Derivative"));
                                if (OptionChainData.POIChg == "0" || OptionChainData.POIChg == "0.00" || OptionChainData.POIChg == "0.0000") OptionChainData.POIChg = String.Empty;
                                // Put bid and offer quantities are read from the same Det[0]
                                // position, but on the put's own token.
                                OptionChainData.PBQty = Convert.ToString(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objDerMaster.ContractTokenNum)].Det[0].BuyQty_l);
                                if (OptionChainData.PBQty == "0" || OptionChainData.PBQty == "0.00" || OptionChainData.PBQty == "0.0000") OptionChainData.PBQty = String.Empty;
                                OptionChainData.POQty = Convert.ToString(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objDerMaster.ContractTokenNum)].Det[0].SellQty_l);
                                if (OptionChainData.POQty == "0" || OptionChainData.POQty == "0.00" || OptionChainData.POQty == "0.0000") OptionChainData.POQty = String.Empty;
                                // Put rates are also divided by 100: a BuyRate_l of 4000 is shown
                                // as "40.00".
                                OptionChainData.PBRate = String.Format("{0:0.00}", Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objDerMaster.ContractTokenNum)].Det[0].BuyRate_l) / 100);
                                if (OptionChainData.PBRate == "0" || OptionChainData.PBRate == "0.00" || OptionChainData.PBRate == "0.0000") OptionChainData.PBRate = String.Empty;
                                OptionChainData.PORate = String.Format("{0:0.00}", Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objDerMaster.ContractTokenNum)].Det[0].SellRate_l) / 100);
                                if (OptionChainData.PORate == "0" || OptionChainData.PORate == "0.00" || OptionChainData.PORate == "0.0000") OptionChainData.PORate = String.Empty;
                                OptionChainData.PLTP = String.Format("{0:0.00}", Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objDerMaster.ContractTokenNum)].LastTradeRate_l) / 100);
                                if (OptionChainData.PLTP == "0" || OptionChainData.PLTP == "0.00" || OptionChainData.PLTP == "0.0000") OptionChainData.PLTP = String.Empty;
                                // Same gate as the call side: with no trades or no previous close,
                                // PChg stays blank.
                                if (BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objDerMaster.ContractTokenNum)].NoOfTrades_l > 0 && BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objDerMaster.ContractTokenNum)].PrevClosePrice_l != 0)
                                {
                                    // Example: 3950 against 4000 gives -0.5, so the else branch
                                    // shows "-0.50", while 4100 against 4000 shows "+1.00".
                                    if (Math.Round((BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objDerMaster.ContractTokenNum)].LastTradeRate_l - BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objDerMaster.ContractTokenNum)].PrevClosePrice_l) / Math.Pow(10, 2), 2) >= 0)
                                    {
                                        OptionChainData.PChg = string.Format("{0}{1}", "+", Math.Round((BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objDerMaster.ContractTokenNum)].LastTradeRate_l - BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objDerMaster.ContractTokenNum)].PrevClosePrice_l) / Math.Pow(10, 2), 2).ToString("0.00"));
                                    }
                                    else
                                    {
                                        OptionChainData.PChg = string.Format("{0}", Math.Round((BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objDerMaster.ContractTokenNum)].LastTradeRate_l - BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objDerMaster.ContractTokenNum)].PrevClosePrice_l) / Math.Pow(10, 2), 2).ToString("0.00"));
                                    }
                                }
                            }
                        }
                        // StrickPrice_OptionChainGrid records which strikes already have a row.
                        // The first contract at a strike, call or put, adds the row, and the other
                        // side is merged in later. This keeps one row per strike, which the index
                        // match between the two collections after sorting depends on.
                        if (!(StrickPrice_OptionChainGrid.Contains(objDerMaster.StrikePrice)))
                        {
                            StrickPrice_OptionChainGrid.Add(objDerMaster.StrikePrice);
                            OptionChainItemSource.Add(OptionChainData);
                        }
                        else
                        {
                            // Single finds the row whose formatted strike equals this one. Each
                            // strike has only one row, so exactly one match exists; if not, Single
                            // throws and the rebuild ends in the catch. A second contract of the
                            // same type at the same strike overwrites that side's columns.
                            int Indx = OptionChainItemSource.IndexOf(OptionChainItemSource.Single(x => x.OcStrkPrc == OptionChainData.OcStrkPrc));
                            // The columns of this contract's side are copied into the existing row.
                            CopyOptionSide(OptionChainItemSource[Indx], OptionChainData, objDerMaster.OptionType);
                        }
                    }
                    // Both collections are rebuilt in ascending order of the same long strike, and
                    // each strike appears once in each. Row i of OptionChainItemSource therefore
                    // holds strike StrickPrice_OptionChainGrid[i]. The nearest-strike search below
                    // returns an index into the strike list and uses it directly as a row index.
                    // New collection instances replace the old ones instead of being sorted in
                    // place.
                    OptionChainItemSource = new ObservableCollection<OptionChainModel>(OptionChainItemSource.OrderBy(x => x.OcStrkPrcLong));
                    StrickPrice_OptionChainGrid = new ObservableCollection<long>(StrickPrice_OptionChainGrid.OrderBy(p => p));

                    // FirstValue is the distance of the current strike from the asset value,
                    // SecondValue is the smallest distance seen so far, and MinValueLocation is
                    // the index of that strike. All three stay 0 when there are no strikes.
                    long FirstValue = 0;
                    long SecondValue = 0;
                    long MinValueLocation = 0;
                    // The nearest-strike colouring needs an asset value. When AssetValue is null
                    // or empty, the else branch colours every row alike and selects the first row.
                    // A non-numeric AssetValue makes Convert.ToDecimal throw, which leaves the
                    // rows sorted but neither coloured nor selected.
                    if (!string.IsNullOrEmpty(AssetValue))
                    {

                        // Walks the sorted strikes and stops at the first one that is not strictly
                        // closer than the best so far. Because strikes rise, the distance falls up
                        // to the nearest strike and then grows. Example: strikes 1840000, 1850000
                        // and 1860000 with AssetValue "18530.25" (1853025 once scaled) give
                        // distances 13025, 3025 and 6975. Index 1 becomes MinValueLocation, and
                        // the loop breaks at index 2.
                        for (int i = 0; i < StrickPrice_OptionChainGrid.Count; i++)
                        {
                            if (i == 0)
                            {
                                // AssetValue is scaled by 100 to match the stored strikes.
                                // Convert.ToInt64 rounds any fraction of a hundredth to the
                                // nearest integer, and halves go to the even value.
                                FirstValue = StrickPrice_OptionChainGrid[i] - Convert.ToInt64(Convert.ToDecimal(AssetValue) * 100);
                                if (FirstValue < 0)
                                {
                                    // Negating turns the signed gap into an absolute distance, so
                                    // strikes below and above the asset value are compared on
                                    // equal terms.
                                    FirstValue = FirstValue * (-1);
                                }
                                // The first strike only seeds the best distance; MinValueLocation
                                // keeps its initial 0 for it.
                                SecondValue = FirstValue;
                            }
                            else
                            {
                                FirstValue = StrickPrice_OptionChainGrid[i] - Convert.ToInt64(Convert.ToDecimal(AssetValue) * 100);
                                if (FirstValue < 0)
                                {
                                    FirstValue = FirstValue * (-1);
                                }
                                // The test is strictly less than, so an equal distance counts as
                                // no improvement and ends the search. Of two strikes at the same
                                // distance, the lower one is kept.
                                if (FirstValue < SecondValue)
                                {
                                    MinValueLocation = i;
                                    SecondValue = FirstValue;
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }

                        // Rows whose strike is below the nearest strike get call OI colour
                        // "#7af5bd" and put OI colour "#fcf8cf". The nearest strike and every row
                        // above it get the pair swapped, so the colour boundary falls exactly on
                        // the selected row.
                        for (int i = 0; i < OptionChainItemSource.Count; i++)
                        {
                            if (i < MinValueLocation)
                            {
                                OptionChainItemSource[i].Color_CCallOI = "#7af5bd";
                                OptionChainItemSource[i].Color_PPutOI = "#fcf8cf";
                            }
                            else
                            {
                                OptionChainItemSource[i].Color_CCallOI = "#fcf8cf";
                                OptionChainItemSource[i].Color_PPutOI = "#7af5bd";
                            }
                        }

                        if (OptionChainItemSource.Count > 0)
                        {
                            // The nearest-strike row becomes the selected item. The Count check
                            // keeps an empty chain from indexing row 0, since MinValueLocation is
                            // 0 when there were no strikes.
                            SelectedItemOptionChain = OptionChainItemSource[Convert.ToInt32(MinValueLocation)];
                        }
                    }
                    else
                    {
                        // Without an asset value, every row gets the same pair used at and above
                        // the nearest strike in the branch above.
                        for (int i = 0; i < OptionChainItemSource.Count; i++)
                        {
                            OptionChainItemSource[i].Color_CCallOI = "#fcf8cf";
                            OptionChainItemSource[i].Color_PPutOI = "#7af5bd";
                        }
                        if (OptionChainItemSource.Count > 0)
                        {
                            // The first row, the lowest strike after sorting, is selected instead.
                            SelectedItemOptionChain = OptionChainItemSource[0];
                        }
                    }


                }
                // Currency block. It takes the same steps as the derivative block, but strikes and
                // rates are scaled by 10000 and shown with four decimals.
                if (Segment == Order.ScripSegment.Currency.ToString())
                {
                    OptionChainItemSource.Clear();
                    TempOptionChainItemSource.Clear();
                    ExpDateLstForStrickPrice_OptionChainGrid.Clear();
                    StrickPrice_OptionChainGrid.Clear();
                    // Currency contracts are selected by asset, display expiry and an OptionType
                    // of CE or PE only. There is no StrategyID or InstrumentType filter and no
                    // Distinct here.
                    foreach (CommonFrontEnd.SharedMemories.CurrencyMasterBase objCurrMaster in (from x in MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO.Values.Cast<CurrencyMasterBase>()
                                                                                                where x.UnderlyingAsset == UnderAssetSelected && x.DisplayExpiryDate == ExpDateSelected && (x.OptionType == "CE" || x.OptionType == "PE")
                                                                                                select x).ToList())
                    {
                        OptionChainModel OptionChainData = new OptionChainModel();
                        // Currency strikes are divided by 10000: 745000 becomes "74.5000". Four
                        // decimals keep every stored digit, so the string stays unique per strike.
                        OptionChainData.OcStrkPrc = String.Format("{0:0.0000}", Convert.ToDecimal(objCurrMaster.StrikePrice) / 10000);
                        OptionChainData.ExpiryDate = objCurrMaster.DisplayExpiryDate;
                        OptionChainData.OcStrkPrcLong = objCurrMaster.StrikePrice;
                        if (objCurrMaster.OptionType == "CE")
                        {
                            OptionChainData.CallScripCode = objCurrMaster.ContractTokenNum;
                            // Same presence check on the broadcast dictionary as in the derivative
                            // block. Without an entry, only CallScripCode is set for this side.
                            if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(Convert.ToInt32(objCurrMaster.ContractTokenNum)))
                            {
                                OptionChainData.CCallOI = String.Empty;
                                OptionChainData.COIChg = String.Empty;
                                OptionChainData.CBQty = String.Empty;
                                OptionChainData.COQty = String.Empty;
                                OptionChainData.CBRate = String.Empty;
                                OptionChainData.CORate = String.Empty;
                                OptionChainData.CLTP = String.Empty;
                                OptionChainData.CChg = String.Empty;


                                // Open interest is requested for the currency segment, and the
                                // change call on the next line passes the segment as the text
                                // "Currency".
                                OptionChainData.CCallOI = Convert.ToString(CommonFrontEnd.Common.CommonFunctions.GetOpenInterest(Convert.ToInt32(objCurrMaster.ContractTokenNum), CommonFrontEnd.Common.Enumerations.Exchange.ZALVITRO, CommonFrontEnd.Common.Enumerations.Segment.Currency));
                                if (OptionChainData.CCallOI == "0" || OptionChainData.CCallOI == "0.00" || OptionChainData.CCallOI == "0.0000") OptionChainData.CCallOI = String.Empty;
                                OptionChainData.COIChg = Convert.ToString(CommonFrontEnd.Common.CommonFunctions.GetOpenInterestChange(Convert.ToInt32(objCurrMaster.ContractTokenNum), "ZALVITRO", "Currency"));
                                if (OptionChainData.COIChg == "0" || OptionChainData.COIChg == "0.00" || OptionChainData.COIChg == "0.0000") OptionChainData.COIChg = String.Empty;
                                OptionChainData.CBQty = Convert.ToString(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNum)].Det[0].BuyQty_l);
                                if (OptionChainData.CBQty == "0" || OptionChainData.CBQty == "0.00" || OptionChainData.CBQty == "0.0000") OptionChainData.CBQty = String.Empty;
                                OptionChainData.COQty = Convert.ToString(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNum)].Det[0].SellQty_l);
                                if (OptionChainData.COQty == "0" || OptionChainData.COQty == "0.00" || OptionChainData.COQty == "0.0000") OptionChainData.COQty = String.Empty;
                                // Rates are divided by 10000 and shown with four decimals: a
                                // BuyRate_l of 745250 shows "74.5250". A zero rate formats as
                                // "0.0000", which the next line blanks.
                                OptionChainData.CBRate = String.Format("{0:0.0000}", Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNum)].Det[0].BuyRate_l) / 10000);
                                if (OptionChainData.CBRate == "0" || OptionChainData.CBRate == "0.00" || OptionChainData.CBRate == "0.0000") OptionChainData.CBRate = String.Empty;
                                OptionChainData.CORate = String.Format("{0:0.0000}", Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNum)].Det[0].SellRate_l) / 10000);
                                if (OptionChainData.CORate == "0" || OptionChainData.CORate == "0.00" || OptionChainData.CORate == "0.0000") OptionChainData.CORate = String.Empty;
                                OptionChainData.CLTP = String.Format("{0:0.0000}", Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNum)].LastTradeRate_l) / 10000);
                                if (OptionChainData.CLTP == "0" || OptionChainData.CLTP == "0.00" || OptionChainData.CLTP == "0.0000") OptionChainData.CLTP = String.Empty;
                                // Same trade-count and previous-close gate as in the derivative
                                // block; otherwise CChg stays empty.
                                if (BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNum)].NoOfTrades_l > 0 && BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNum)].PrevClosePrice_l != 0)
                                {
                                    // For the sign test, the difference is divided by 10 to the
                                    // power 4 as a double and rounded to four places.
                                    if (Math.Round((BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNum)].LastTradeRate_l - BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNum)].PrevClosePrice_l) / Math.Pow(10, 4), 4) >= 0)
                                    {
                                        // The positive branch subtracts as decimals and divides by
                                        // decimal 10000 before rounding to four places. Example:
                                        // 745500 against 745000 gives 0.05, shown as "+0.0500".
                                        OptionChainData.CChg = string.Format("{0}{1}", "+", Convert.ToDecimal((Math.Round((Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNum)].LastTradeRate_l) - Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNum)].PrevClosePrice_l)) / 10000, 4))).ToString("0.0000"));
                                    }
                                    else
                                    {
                                        // The negative branch computes in double and converts to
                                        // decimal before rounding. Both branches format with
                                        // "0.0000": 744800 against 745000 gives "-0.0200".
                                        OptionChainData.CChg = string.Format("{0}", Convert.ToDecimal(Math.Round(Convert.ToDecimal((BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNum)].LastTradeRate_l - BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNum)].PrevClosePrice_l) / Math.Pow(10, 4)), 4)).ToString("0.0000"));
                                    }
                                }
                            }
                        }
                        // Put side of a currency contract: the same steps with the P-prefixed
                        // columns and the 10000 scaling.
                        if (objCurrMaster.OptionType == "PE")
                        {
                            OptionChainData.PutScripCode = objCurrMaster.ContractTokenNum;
                            if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(Convert.ToInt32(objCurrMaster.ContractTokenNum)))
                            {

                                OptionChainData.PPutOI = String.Empty;
                                OptionChainData.POIChg = String.Empty;
                                OptionChainData.PBQty = String.Empty;
                                OptionChainData.POQty = String.Empty;
                                OptionChainData.PBRate = String.Empty;
                                OptionChainData.PORate = String.Empty;
                                OptionChainData.PLTP = String.Empty;
                                OptionChainData.PChg = String.Empty;
                                // Put open interest and its change are also requested for the
                                // currency segment.
                                OptionChainData.PPutOI = Convert.ToString(CommonFrontEnd.Common.CommonFunctions.GetOpenInterest(Convert.ToInt32(objCurrMaster.ContractTokenNum), CommonFrontEnd.Common.Enumerations.Exchange.ZALVITRO, CommonFrontEnd.Common.Enumerations.Segment.Currency));
                                if (OptionChainData.PPutOI == "0" || OptionChainData.PPutOI == "0.00" || OptionChainData.PPutOI == "0.0000") OptionChainData.PPutOI = String.Empty;
                                OptionChainData.POIChg = Convert.ToString(CommonFrontEnd.Common.CommonFunctions.GetOpenInterestChange(Convert.ToInt32(objCurrMaster.ContractTokenNum), "ZALVITRO", "Currency"));
                                if (OptionChainData.POIChg == "0" || OptionChainData.POIChg == "0.00" || OptionChainData.POIChg == "0.0000") OptionChainData.POIChg = String.Empty;
                                OptionChainData.PBQty = Convert.ToString(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNum)].Det[0].BuyQty_l);
                                if (OptionChainData.PBQty == "0" || OptionChainData.PBQty == "0.00" || OptionChainData.PBQty == "0.0000") OptionChainData.PBQty = String.Empty;
                                OptionChainData.POQty = Convert.ToString(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNum)].Det[0].SellQty_l);
                                if (OptionChainData.POQty == "0" || OptionChainData.POQty == "0.00" || OptionChainData.POQty == "0.0000") OptionChainData.POQty = String.Empty;
                                // Put rates use the four-decimal scaling as well: a BuyRate_l of
                                // 12500 shows "1.2500".
                                OptionChainData.PBRate = String.Format("{0:0.0000}", Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNum)].Det[0].BuyRate_l) / 10000);
                                if (OptionChainData.PBRate == "0" || OptionChainData.PBRate == "0.00" || OptionChainData.PBRate == "0.0000") OptionChainData.PBRate = String.Empty;
                                OptionChainData.PORate = String.Format("{0:0.0000}", Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNum)].Det[0].SellRate_l) / 10000);
                                if (OptionChainData.PORate == "0" || OptionChainData.PORate == "0.00" || OptionChainData.PORate == "0.0000") OptionChainData.PORate = String.Empty;
                                OptionChainData.PLTP = String.Format("{0:0.0000}", Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNum)].LastTradeRate_l) / 10000);
                                if (OptionChainData.PLTP == "0" || OptionChainData.PLTP == "0.00" || OptionChainData.PLTP == "0.0000") OptionChainData.PLTP = String.Empty;
                                // Same gate as the call side: with no trades or no previous close,
                                // PChg stays blank.
                                if (BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNum)].NoOfTrades_l > 0 && BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNum)].PrevClosePrice_l != 0)
                                {
                                    if (Math.Round((BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNum)].LastTradeRate_l - BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNum)].PrevClosePrice_l) / Math.Pow(10, 4), 4) >= 0)
                                    {
                                        // Both put branches compute in double, convert to decimal
                                        // and round to four places. Example: 12600 against 12500
                                        // gives "+0.0100".
                                        OptionChainData.PChg = string.Format("{0}{1}", "+", Convert.ToDecimal(Math.Round(Convert.ToDecimal((BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNum)].LastTradeRate_l - BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNum)].PrevClosePrice_l) / Math.Pow(10, 4)), 4)).ToString("0.0000"));
                                    }
                                    else
                                    {
                                        OptionChainData.PChg = string.Format("{0}", Convert.ToDecimal(Math.Round(Convert.ToDecimal((BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNum)].LastTradeRate_l - BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNum)].PrevClosePrice_l) / Math.Pow(10, 4)), 4)).ToString("0.0000"));
                                    }
                                }
                            }
                        }
                        // One row per strike, as in the derivative block. Here the formatted
                        // strike key is the four-decimal string.
                        if (!(StrickPrice_OptionChainGrid.Contains(objCurrMaster.StrikePrice)))
                        {
                            StrickPrice_OptionChainGrid.Add(objCurrMaster.StrikePrice);
                            OptionChainItemSource.Add(OptionChainData);
                        }
                        else
                        {
                            // The matching row is found by the four-decimal strike string. The
                            // contract's side is then copied in, and the rest of the row is left
                            // as it was.
                            int Indx = OptionChainItemSource.IndexOf(OptionChainItemSource.Single(x => x.OcStrkPrc == OptionChainData.OcStrkPrc));
                            CopyOptionSide(OptionChainItemSource[Indx], OptionChainData, objCurrMaster.OptionType);
                        }
                    }
                    // Rows and strikes are sorted together again, so a strike index can be used as
                    // a row index.
                    OptionChainItemSource = new ObservableCollection<OptionChainModel>(OptionChainItemSource.OrderBy(x => x.OcStrkPrcLong));
                    StrickPrice_OptionChainGrid = new ObservableCollection<long>(StrickPrice_OptionChainGrid.OrderBy(p => p));

                    long FirstValue = 0;
                    long SecondValue = 0;
                    long MinValueLocation = 0;
                    // The currency nearest-strike search uses the same walk as the derivative
                    // block and stops at the first step that brings no improvement.
                    if (!string.IsNullOrEmpty(AssetValue))
                    {

                        for (int i = 0; i < StrickPrice_OptionChainGrid.Count; i++)
                        {
                            if (i == 0)
                            {
                                // AssetValue is scaled by 10000 here to match currency strikes.
                                // "74.5125" becomes 745125, so against strikes 745000 and 747500
                                // the distances are 125 and 2375, and index 0 stays nearest.
                                FirstValue = StrickPrice_OptionChainGrid[i] - Convert.ToInt64(Convert.ToDecimal(AssetValue) * 10000);
                                if (FirstValue < 0)
                                {
                                    FirstValue = FirstValue * (-1);
                                }
                                SecondValue = FirstValue;
                            }
                            else
                            {
                                FirstValue = StrickPrice_OptionChainGrid[i] - Convert.ToInt64(Convert.ToDecimal(AssetValue) * 10000);
                                if (FirstValue < 0)
                                {
                                    FirstValue = FirstValue * (-1);
                                }
                                // Strictly less than again, so a tie keeps the lower strike and
                                // ends the walk.
                                if (FirstValue < SecondValue)
                                {
                                    MinValueLocation = i;
                                    SecondValue = FirstValue;
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }

                        // Colouring uses the same split at MinValueLocation as the derivative
                        // block.
                        for (int i = 0; i < OptionChainItemSource.Count; i++)
                        {
                            if (i < MinValueLocation)
                            {
                                OptionChainItemSource[i].Color_CCallOI = "#7af5bd";
                                OptionChainItemSource[i].Color_PPutOI = "#fcf8cf";
                            }
                            else
                            {
                                OptionChainItemSource[i].Color_CCallOI = "#fcf8cf";
                                OptionChainItemSource[i].Color_PPutOI = "#7af5bd";
                            }
                        }

                        if (OptionChainItemSource.Count > 0)
                        {
                            // MinValueLocation is a long and is converted to int for the indexer.
                            // It is always below Count here, because it came from a strike list of
                            // the same length as the rows.
                            SelectedItemOptionChain = OptionChainItemSource[Convert.ToInt32(MinValueLocation)];
                        }
                    }
                    else
                    {
                        // With no asset value, all currency rows take the colour pair used at and
                        // above the nearest strike.
                        for (int i = 0; i < OptionChainItemSource.Count; i++)
                        {
                            OptionChainItemSource[i].Color_CCallOI = "#fcf8cf";
                            OptionChainItemSource[i].Color_PPutOI = "#7af5bd";
                        }
                        if (OptionChainItemSource.Count > 0)
                        {
                            SelectedItemOptionChain = OptionChainItemSource[0];
                        }
                    }
                }

                // Commodity block. It takes the derivative steps, with prices scaled by 100, but
                // reads the commodity master, whose members are named Asset, DisplayExpiry and
                // ContractTokenNumber.
                if (Segment == Order.ScripSegment.Commodity.ToString())
                {
                    OptionChainItemSource.Clear();
                    TempOptionChainItemSource.Clear();
                    ExpDateLstForStrickPrice_OptionChainGrid.Clear();
                    StrickPrice_OptionChainGrid.Clear();
                    // Commodity contracts are selected by asset, display expiry and an OptionType
                    // of CE or PE. There is no StrategyID filter and no Distinct.
                    foreach (CommonFrontEnd.SharedMemories.ZALVITROCommodityMasterBaseCO objCurrMaster in (from x in MasterSharedMemory.objMasterCommodityDictBaseZALVITRO.Values.Cast<ZALVITROCommodityMasterBaseCO>()
                                                                                                      where x.Asset == UnderAssetSelected && x.DisplayExpiry == ExpDateSelected && (x.OptionType == "CE" || x.OptionType == "PE")
                                                                                                      select x).ToList())
                    {
                        OptionChainModel OptionChainData = new OptionChainModel();
                        // Strike scaling is 100, as for derivatives: 512500 shows "5125.00".
                        OptionChainData.OcStrkPrc = String.Format("{0:0.00}", Convert.ToDecimal(objCurrMaster.StrikePrice) / 100);
                        OptionChainData.ExpiryDate = objCurrMaster.DisplayExpiry;
                        OptionChainData.OcStrkPrcLong = objCurrMaster.StrikePrice;
                        if (objCurrMaster.OptionType == "CE")
                        {
                            OptionChainData.CallScripCode = objCurrMaster.ContractTokenNumber;
                            // Quote fields need a broadcast entry for the token converted to int,
                            // as in the other segments.
                            if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(Convert.ToInt32(objCurrMaster.ContractTokenNumber)))
                            {
                                OptionChainData.CCallOI = String.Empty;
                                OptionChainData.COIChg = String.Empty;
                                OptionChainData.CBQty = String.Empty;
                                OptionChainData.COQty = String.Empty;
                                OptionChainData.CBRate = String.Empty;
                                OptionChainData.CORate = String.Empty;
                                OptionChainData.CLTP = String.Empty;
                                OptionChainData.CChg = String.Empty;


                                // Open interest and its change are requested for the commodity
                                // segment, the change with the text "Commodity".
                                OptionChainData.CCallOI = Convert.ToString(CommonFrontEnd.Common.CommonFunctions.GetOpenInterest(Convert.ToInt32(objCurrMaster.ContractTokenNumber), CommonFrontEnd.Common.Enumerations.Exchange.ZALVITRO, CommonFrontEnd.Common.Enumerations.Segment.Commodity));
                                if (OptionChainData.CCallOI == "0" || OptionChainData.CCallOI == "0.00" || OptionChainData.CCallOI == "0.0000") OptionChainData.CCallOI = String.Empty;
                                OptionChainData.COIChg = Convert.ToString(CommonFrontEnd.Common.CommonFunctions.GetOpenInterestChange(Convert.ToInt32(objCurrMaster.ContractTokenNumber), "ZALVITRO", "Commodity"));
                                if (OptionChainData.COIChg == "0" || OptionChainData.COIChg == "0.00" || OptionChainData.COIChg == "0.0000") OptionChainData.COIChg = String.Empty;
                                OptionChainData.CBQty = Convert.ToString(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNumber)].Det[0].BuyQty_l);
                                if (OptionChainData.CBQty == "0" || OptionChainData.CBQty == "0.00" || OptionChainData.CBQty == "0.0000") OptionChainData.CBQty = String.Empty;
                                OptionChainData.COQty = Convert.ToString(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNumber)].Det[0].SellQty_l);
                                if (OptionChainData.COQty == "0" || OptionChainData.COQty == "0.00" || OptionChainData.COQty == "0.0000") OptionChainData.COQty = String.Empty;
                                // Commodity rates are divided by 100 and shown with two decimals:
                                // a BuyRate_l of 51225 shows "512.25".
                                OptionChainData.CBRate = String.Format("{0:0.00}", Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNumber)].Det[0].BuyRate_l) / 100);
                                if (OptionChainData.CBRate == "0" || OptionChainData.CBRate == "0.00" || OptionChainData.CBRate == "0.0000") OptionChainData.CBRate = String.Empty;
                                OptionChainData.CORate = String.Format("{0:0.00}", Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNumber)].Det[0].SellRate_l) / 100);
                                if (OptionChainData.CORate == "0" || OptionChainData.CORate == "0.00" || OptionChainData.CORate == "0.0000") OptionChainData.CORate = String.Empty;
                                OptionChainData.CLTP = String.Format("{0:0.00}", Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNumber)].LastTradeRate_l) / 100);
                                if (OptionChainData.CLTP == "0" || OptionChainData.CLTP == "0.00" || OptionChainData.CLTP == "0.0000") OptionChainData.CLTP = String.Empty;
                                // Change is shown only after at least one trade and against a
                                // non-zero previous close.
                                if (BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNumber)].NoOfTrades_l > 0 && BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNumber)].PrevClosePrice_l != 0)
                                {
                                    if (Math.Round((BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNumber)].LastTradeRate_l - BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNumber)].PrevClosePrice_l) / Math.Pow(10, 2), 2) >= 0)
                                    {
                                        // Example: 51200 against 50000 gives 12, shown as
                                        // "+12.00".
                                        OptionChainData.CChg = string.Format("{0}{1}", "+", (Math.Round((BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNumber)].LastTradeRate_l - BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNumber)].PrevClosePrice_l) / Math.Pow(10, 2), 2)).ToString("0.00"));
                                    }
                                    else
                                    {
                                        // A fall keeps ToString's own minus sign: 49900 against
                                        // 50000 gives "-1.00".
                                        OptionChainData.CChg = string.Format("{0}", (Math.Round((BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNumber)].LastTradeRate_l - BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNumber)].PrevClosePrice_l) / Math.Pow(10, 2), 2)).ToString("0.00"));
                                    }
                                }
                            }
                        }
                        // Put side of a commodity contract, using the same scaling and zero
                        // blanking as the call side.
                        if (objCurrMaster.OptionType == "PE")
                        {
                            OptionChainData.PutScripCode = objCurrMaster.ContractTokenNumber;
                            if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(Convert.ToInt32(objCurrMaster.ContractTokenNumber)))
                            {

                                OptionChainData.PPutOI = String.Empty;
                                OptionChainData.POIChg = String.Empty;
                                OptionChainData.PBQty = String.Empty;
                                OptionChainData.POQty = String.Empty;
                                OptionChainData.PBRate = String.Empty;
                                OptionChainData.PORate = String.Empty;
                                OptionChainData.PLTP = String.Empty;
                                OptionChainData.PChg = String.Empty;
                                OptionChainData.PPutOI = Convert.ToString(CommonFrontEnd.Common.CommonFunctions.GetOpenInterest(Convert.ToInt32(objCurrMaster.ContractTokenNumber), CommonFrontEnd.Common.Enumerations.Exchange.ZALVITRO, CommonFrontEnd.Common.Enumerations.Segment.Commodity));
                                if (OptionChainData.PPutOI == "0" || OptionChainData.PPutOI == "0.00" || OptionChainData.PPutOI == "0.0000") OptionChainData.PPutOI = String.Empty;
                                OptionChainData.POIChg = Convert.ToString(CommonFrontEnd.Common.CommonFunctions.GetOpenInterestChange(Convert.ToInt32(objCurrMaster.ContractTokenNumber), "ZALVITRO", "Commodity"));
                                if (OptionChainData.POIChg == "0" || OptionChainData.POIChg == "0.00" || OptionChainData.POIChg == "0.0000") OptionChainData.POIChg = String.Empty;
                                OptionChainData.PBQty = Convert.ToString(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNumber)].Det[0].BuyQty_l);
                                if (OptionChainData.PBQty == "0" || OptionChainData.PBQty == "0.00" || OptionChainData.PBQty == "0.0000") OptionChainData.PBQty = String.Empty;
                                OptionChainData.POQty = Convert.ToString(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNumber)].Det[0].SellQty_l);
                                if (OptionChainData.POQty == "0" || OptionChainData.POQty == "0.00" || OptionChainData.POQty == "0.0000") OptionChainData.POQty = String.Empty;
                                // Put rates are divided by 100: a BuyRate_l of 2050 shows "20.50".
                                OptionChainData.PBRate = String.Format("{0:0.00}", Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNumber)].Det[0].BuyRate_l) / 100);
                                if (OptionChainData.PBRate == "0" || OptionChainData.PBRate == "0.00" || OptionChainData.PBRate == "0.0000") OptionChainData.PBRate = String.Empty;
                                OptionChainData.PORate = String.Format("{0:0.00}", Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNumber)].Det[0].SellRate_l) / 100);
                                if (OptionChainData.PORate == "0" || OptionChainData.PORate == "0.00" || OptionChainData.PORate == "0.0000") OptionChainData.PORate = String.Empty;
                                OptionChainData.PLTP = String.Format("{0:0.00}", Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNumber)].LastTradeRate_l) / 100);
                                if (OptionChainData.PLTP == "0" || OptionChainData.PLTP == "0.00" || OptionChainData.PLTP == "0.0000") OptionChainData.PLTP = String.Empty;
                                // Same gate as the call side: with no trades or no previous close,
                                // PChg stays blank.
                                if (BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNumber)].NoOfTrades_l > 0 && BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNumber)].PrevClosePrice_l != 0)
                                {
                                    if (Math.Round((BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNumber)].LastTradeRate_l - BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNumber)].PrevClosePrice_l) / Math.Pow(10, 2), 2) >= 0)
                                    {
                                        // Example: 2100 against 2000 gives 1, shown as "+1.00".
                                        OptionChainData.PChg = string.Format("{0}{1}", "+", Math.Round((BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNumber)].LastTradeRate_l - BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNumber)].PrevClosePrice_l) / Math.Pow(10, 2), 2).ToString("0.00"));
                                    }
                                    else
                                    {
                                        OptionChainData.PChg = string.Format("{0}", Math.Round((BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNumber)].LastTradeRate_l - BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(objCurrMaster.ContractTokenNumber)].PrevClosePrice_l) / Math.Pow(10, 2), 2).ToString("0.00"));
                                    }
                                }
                            }
                        }
                        // The first contract at a commodity strike adds the row; a later one
                        // merges its side into it.
                        if (!(StrickPrice_OptionChainGrid.Contains(objCurrMaster.StrikePrice)))
                        {
                            StrickPrice_OptionChainGrid.Add(objCurrMaster.StrikePrice);
                            OptionChainItemSource.Add(OptionChainData);
                        }
                        else
                        {
                            // As in the derivative block, the columns of this contract's side are
                            // copied into a row that already exists for this strike.
                            int Indx = OptionChainItemSource.IndexOf(OptionChainItemSource.Single(x => x.OcStrkPrc == OptionChainData.OcStrkPrc));
                            CopyOptionSide(OptionChainItemSource[Indx], OptionChainData, objCurrMaster.OptionType);
                        }
                    }
                    // The commodity rows and strikes are sorted together by the long strike, so
                    // the strike index matches the row index.
                    OptionChainItemSource = new ObservableCollection<OptionChainModel>(OptionChainItemSource.OrderBy(x => x.OcStrkPrcLong));
                    StrickPrice_OptionChainGrid = new ObservableCollection<long>(StrickPrice_OptionChainGrid.OrderBy(p => p));

                    long FirstValue = 0;
                    long SecondValue = 0;
                    long MinValueLocation = 0;
                    if (!string.IsNullOrEmpty(AssetValue))
                    {

                        for (int i = 0; i < StrickPrice_OptionChainGrid.Count; i++)
                        {
                            if (i == 0)
                            {
                                // AssetValue is scaled by 100 to line up with commodity strikes
                                // before the distance is taken.
                                FirstValue = StrickPrice_OptionChainGrid[i] - Convert.ToInt64(Convert.ToDecimal(AssetValue) * 100);
                                if (FirstValue < 0)
                                {
                                    FirstValue = FirstValue * (-1);
                                }
                                SecondValue = FirstValue;
                            }
                            else
                            {
                                FirstValue = StrickPrice_OptionChainGrid[i] - Convert.ToInt64(Convert.ToDecimal(AssetValue) * 100);
                                if (FirstValue < 0)
                                {
                                    FirstValue = FirstValue * (-1);
                                }
                                // An equal or larger distance ends the walk, so the lower of two
                                // equidistant strikes is kept.
                                if (FirstValue < SecondValue)
                                {
                                    MinValueLocation = i;
                                    SecondValue = FirstValue;
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }

                        // Rows below the nearest strike and rows at or above it get swapped colour
                        // pairs, as in the other blocks.
                        for (int i = 0; i < OptionChainItemSource.Count; i++)
                        {
                            if (i < MinValueLocation)
                            {
                                OptionChainItemSource[i].Color_CCallOI = "#7af5bd";
                                OptionChainItemSource[i].Color_PPutOI = "#fcf8cf";
                            }
                            else
                            {
                                OptionChainItemSource[i].Color_CCallOI = "#fcf8cf";
                                OptionChainItemSource[i].Color_PPutOI = "#7af5bd";
                            }
                        }

                        if (OptionChainItemSource.Count > 0)
                        {
                            // The nearest-strike row is selected; with no rows, the Count check
                            // skips selection.
                            SelectedItemOptionChain = OptionChainItemSource[Convert.ToInt32(MinValueLocation)];
                        }
                    }
                    else
                    {
                        // Here, unlike the derivative and currency blocks, rows with no asset
                        // value take the pair used below the nearest strike: call OI "#7af5bd" and
                        // put OI "#fcf8cf".
                        for (int i = 0; i < OptionChainItemSource.Count; i++)
                        {
                            OptionChainItemSource[i].Color_CCallOI = "#7af5bd";
                            OptionChainItemSource[i].Color_PPutOI = "#fcf8cf";
                        }
                        if (OptionChainItemSource.Count > 0)
                        {
                            // The first row, the lowest strike after sorting, is selected.
                            SelectedItemOptionChain = OptionChainItemSource[0];
                        }
                    }
                }
                // The two OI totals are recomputed after whichever block ran. They also run when
                // Segment matched no block, in which case they see the rows left from before.
                CountTotalCallOI();
                CountTotalPutOI();
            }
            catch (Exception ex)
            {
                // The error is logged and swallowed, so the caller gets no signal, and the two
                // totals are skipped for that run.
                ExceptionUtility.LogError(ex);
            }
        }

        /// <summary>
        /// Copies the columns of one contract's side into the row that already holds its strike or
        /// expiry: the put columns for PE, the call columns for CE. The other side on the row is kept,
        /// so a call and a put can arrive in either order.
        /// </summary>
        private static void CopyOptionSide(OptionChainModel row, OptionChainModel data, string optionType)
        {
            // Only the side named by optionType is written, and any other value copies nothing.
            // Strike, expiry and colour fields are not touched, so the row keeps its own.
            if (optionType == "PE")
            {
                row.PBQty = data.PBQty;
                row.PBRate = data.PBRate;
                row.PChg = data.PChg;
                row.PLTP = data.PLTP;
                row.POIChg = data.POIChg;
                row.POQty = data.POQty;
                row.PORate = data.PORate;
                row.PPutOI = data.PPutOI;
                row.PutScripCode = data.PutScripCode;
            }
            else if (optionType == "CE")
            {
                row.CBQty = data.CBQty;
                row.CBRate = data.CBRate;
                row.CChg = data.CChg;
                row.CLTP = data.CLTP;
                row.COIChg = data.COIChg;
                row.COQty = data.COQty;
                row.CORate = data.CORate;
                row.CCallOI = data.CCallOI;
                row.CallScripCode = data.CallScripCode;
            }
        }


    }
}
