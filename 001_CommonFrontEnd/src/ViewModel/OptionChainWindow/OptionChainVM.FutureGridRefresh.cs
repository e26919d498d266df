/*
 * Fills the option chain window's future grid with live market figures, and finds the call or put
 * contract token for a chosen strike. The two FindScripcode methods scan the master dictionary for
 * the selected segment and store the matching contract token in PutScripCodeForNOE. The two timer
 * starters each create a System.Timers.Timer in the shared DataGridRefreshTimer field and attach
 * it to a grid refresh handler. They also run that handler once straight away, so the grid does
 * not wait for the first tick. The future grid handler reads each row's entry from the broadcast
 * dictionary, scales the integer rates into decimal text, derives change, premium or discount and
 * open interest, and blanks zero values.
 */
using CommonFrontEnd.Common;
using static CommonFrontEnd.Common.Enumerations;
using CommonFrontEnd.Model.OptionChainWindow;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace CommonFrontEnd.ViewModel.OptionChainWindow
{
    using Order = CommonFrontEnd.Common.Enumerations.Order;

    public partial class OptionChainVM : BaseViewModel
    {
        /// <summary>
        /// Finds the call (CE) contract that matches the selected underlying, expiry and strike,
        /// and stores its token in PutScripCodeForNOE. The segment is compared as text against
        /// distinct enum names, so at most one branch runs. If several master entries match, the
        /// loop leaves the last one's token. If none match, PutScripCodeForNOE keeps whatever value
        /// it held before.
        /// </summary>
        public void FindScripcodeForCall_OnStrikePriceSelect()
        {
            if (this.ScripSelectedSegment == Order.ScripSegment.Derivative.ToString())
            {
                // The selected strike is scaled by 100 and rounded to a whole number so the ==
                // test against the master StrikePrice compares whole values; for example, 17500.5
                // becomes 1750050. Rounding removes floating-point residue that would make the
                // exact comparison fail.
                double TempStrickPrice = Math.Round(Convert.ToDouble(StkPriceSelected) * 100); string EXPDate = SelectedItemOptionChain.ExpiryDate;
                foreach (DerivativeMasterBase master in MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO.Values.Cast<DerivativeMasterBase>().Where(x => x.UnderlyingAsset == UnderAssetSelected && x.DisplayExpiryDate == EXPDate && x.StrikePrice == TempStrickPrice && x.OptionType == "CE"))
                    PutScripCodeForNOE = master.ContractTokenNum;
            }
            if (this.ScripSelectedSegment == Order.ScripSegment.Currency.ToString())
            {
                // Currency strikes use a scale of 10000 instead of 100, so a strike of 82.25
                // becomes 822500 before it is compared.
                double TempStrickPrice = Math.Round(Convert.ToDouble(StkPriceSelected) * 10000); string EXPDate = SelectedItemOptionChain.ExpiryDate;
                foreach (CurrencyMasterBase master in MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO.Values.Cast<CurrencyMasterBase>().Where(x => x.UnderlyingAsset == UnderAssetSelected && x.DisplayExpiryDate == EXPDate && x.StrikePrice == TempStrickPrice && x.OptionType == "CE"))
                    PutScripCodeForNOE = master.ContractTokenNum;
            }
            if (this.ScripSelectedSegment == Order.ScripSegment.Commodity.ToString())
            {

                double TempStrickPrice = Math.Round(Convert.ToDouble(StkPriceSelected) * 100); string EXPDate = SelectedItemOptionChain.ExpiryDate;
                // Commodity master entries expose Asset, DisplayExpiry and ContractTokenNumber
                // rather than the field names used by the other two segments; apart from that, the
                // filter is the same.
                foreach (ZALVITROCommodityMasterBaseCO master in MasterSharedMemory.objMasterCommodityDictBaseZALVITRO.Values.Cast<ZALVITROCommodityMasterBaseCO>().Where(x => x.Asset == UnderAssetSelected && x.DisplayExpiry == EXPDate && x.StrikePrice == TempStrickPrice && x.OptionType == "CE"))
                    PutScripCodeForNOE = master.ContractTokenNumber;
            }
        }

        /// <summary>
        /// Does the same as the call lookup above but filters on option type PE instead of CE. It
        /// writes the same PutScripCodeForNOE field, so whichever of the two methods runs last
        /// decides the stored token.
        /// </summary>
        public void FindScripcodeForPut_OnStrikePriceSelect()
        {
            if (this.ScripSelectedSegment == Order.ScripSegment.Derivative.ToString())
            {
                double TempStrickPrice = Math.Round(Convert.ToDouble(StkPriceSelected) * 100); string EXPDate = SelectedItemOptionChain.ExpiryDate;
                foreach (DerivativeMasterBase master in MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO.Values.Cast<DerivativeMasterBase>().Where(x => x.UnderlyingAsset == UnderAssetSelected && x.DisplayExpiryDate == EXPDate && x.StrikePrice == TempStrickPrice && x.OptionType == "PE"))
                    PutScripCodeForNOE = master.ContractTokenNum;
            }
            if (this.ScripSelectedSegment == Order.ScripSegment.Currency.ToString())
            {
                // Uses the same 10000 scale as the currency call lookup; both must match the
                // strike format held in the currency master.
                double TempStrickPrice = Math.Round(Convert.ToDouble(StkPriceSelected) * 10000); string EXPDate = SelectedItemOptionChain.ExpiryDate;
                foreach (CurrencyMasterBase master in MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO.Values.Cast<CurrencyMasterBase>().Where(x => x.UnderlyingAsset == UnderAssetSelected && x.DisplayExpiryDate == EXPDate && x.StrikePrice == TempStrickPrice && x.OptionType == "PE"))
                    PutScripCodeForNOE = master.ContractTokenNum;
            }
            if (this.ScripSelectedSegment == Order.ScripSegment.Commodity.ToString())
            {

                double TempStrickPrice = Math.Round(Convert.ToDouble(StkPriceSelected) * 100); string EXPDate = SelectedItemOptionChain.ExpiryDate;
                foreach (ZALVITROCommodityMasterBaseCO master in MasterSharedMemory.objMasterCommodityDictBaseZALVITRO.Values.Cast<ZALVITROCommodityMasterBaseCO>().Where(x => x.Asset == UnderAssetSelected && x.DisplayExpiry == EXPDate && x.StrikePrice == TempStrickPrice && x.OptionType == "PE"))
                    PutScripCodeForNOE = master.ContractTokenNumber;
            }
            
        }
        /// <summary>
        /// Starts refreshing the future grid every 3000 ms.
        /// </summary>
        public void DataGrigRefreshTimerFuture()
        {
            // The new timer is assigned to the shared DataGridRefreshTimer field, which
            // DataGrigRefreshTimerOption also writes.
            DataGridRefreshTimer = new System.Timers.Timer();
            DataGridRefreshTimer.Interval = 3000;
            // Elapsed is raised on a thread-pool thread, so on every tick the handler body runs
            // off the UI thread.
            DataGridRefreshTimer.Elapsed += DataGridTimer_ElapsedFutureGrid;
            DataGridRefreshTimer.Start();
            // Calls the handler directly so the grid is filled at once rather than after the first
            // 3000 ms interval; the handler never reads the null event args.
            DataGridTimer_ElapsedFutureGrid(DataGridRefreshTimer, null);
        }
        /// <summary>
        /// Same setup for the option grid, at a 4000 ms interval.
        /// </summary>
        public void DataGrigRefreshTimerOption()
        {
            DataGridRefreshTimer = new System.Timers.Timer();
            DataGridRefreshTimer.Interval = 4000;
            DataGridRefreshTimer.Elapsed += DataGridTimer_ElapsedOptionGrid;
            DataGridRefreshTimer.Start();
            // Immediate first refresh, as in the future variant.
            DataGridTimer_ElapsedOptionGrid(DataGridRefreshTimer, null);
        }

        /// <summary>
        /// Updates every row of FutureChainItemSource in place from the broadcast data. Rows whose
        /// token is not in objScripDetailsConDict are left as they are. Derivative and Commodity
        /// rows use two implied decimals (divide by 100), and Currency rows use four (divide by
        /// 10000). Each displayed field is written as text, and a zero value is replaced by an
        /// empty string so the cell shows blank.
        /// </summary>
        public void DataGridTimer_ElapsedFutureGrid(object sender, System.Timers.ElapsedEventArgs e)
        {
            {
                // A null source means no future rows are loaded yet, and the tick then does
                // nothing.
                if (FutureChainItemSource != null)
                {
                    // Count is read on every pass, so the loop follows the collection's size as it
                    // stands during the tick.
                    for (int i = 0; i < FutureChainItemSource.Count; i++)
                    {
                        // The segment is compared with literal text here; any value other than
                        // these two and "Currency" updates nothing.
                        if (ScripSelectedSegment == "Derivative" || ScripSelectedSegment == "Commodity")
                        {
                            // ScripCode is converted to int for every lookup; a code that is not
                            // numeric would make Convert.ToInt32 throw.
                            if (BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(Convert.ToInt32(FutureChainItemSource[i].ScripCode)))
                            {
                                // LastTradeRate_l holds the price scaled by 100. Converting to
                                // decimal before dividing keeps two exact decimals, so 1752550
                                // becomes "17525.50".
                                FutureChainItemSource[i].Ltp = String.Format("{0:0.00}", Convert.ToDecimal(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(FutureChainItemSource[i].ScripCode)].LastTradeRate_l) / 100);
                                // A zero price shows as blank. The same three-way text test is
                                // used for every field in this handler, whatever that field's
                                // format.
                                if (FutureChainItemSource[i].Ltp == "0" || FutureChainItemSource[i].Ltp == "0.00" || FutureChainItemSource[i].Ltp == "0.0000")
                                    FutureChainItemSource[i].Ltp = string.Empty;
                                // Change is recomputed only when the scrip has traded and has a
                                // previous close; otherwise Chg keeps its value from the previous
                                // tick.
                                if (BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(FutureChainItemSource[i].ScripCode)].NoOfTrades_l > 0 &&
                                BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(FutureChainItemSource[i].ScripCode)].PrevClosePrice_l != 0)
                                {
                                    // The sign test and the displayed value use the same rounded
                                    // difference. For example, a last rate of 1752575 and a
                                    // previous close of 1750000 give 2575 / 100 = 25.75.
                                    if (Math.Round((BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(FutureChainItemSource[i].ScripCode)].LastTradeRate_l - BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(FutureChainItemSource[i].ScripCode)].PrevClosePrice_l) / Math.Pow(10, 2), 2) >= 0)
                                    {
                                        // A non-negative change gets an explicit plus sign, giving
                                        // "+25.75"; a zero change shows as "+0.00".
                                        FutureChainItemSource[i].Chg = String.Format("{0}{1}", "+", Math.Round((BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(FutureChainItemSource[i].ScripCode)].LastTradeRate_l - BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(FutureChainItemSource[i].ScripCode)].PrevClosePrice_l) / Math.Pow(10, 2), 2).ToString("0.00"));
                                    }
                                    else
                                    {
                                        // A negative value already carries its minus sign from
                                        // ToString, so no prefix is added, for example "-12.40".
                                        FutureChainItemSource[i].Chg = String.Format("{0}", Math.Round((BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(FutureChainItemSource[i].ScripCode)].LastTradeRate_l - BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(FutureChainItemSource[i].ScripCode)].PrevClosePrice_l) / Math.Pow(10, 2), 2).ToString("0.00"));
                                    }
                                }

                                // Buy and sell rates come from the first element of Det and are
                                // scaled by 100, like the last traded price.
                                FutureChainItemSource[i].BRate = String.Format("{0:0.00}", Convert.ToDecimal(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(FutureChainItemSource[i].ScripCode)].Det[0].BuyRate_l) / 100);
                                if (FutureChainItemSource[i].BRate == "0" || FutureChainItemSource[i].BRate == "0.00" || FutureChainItemSource[i].BRate == "0.0000")
                                    FutureChainItemSource[i].BRate = string.Empty;
                                // The sell rate uses the same scale and zero blanking as the buy
                                // rate.
                                FutureChainItemSource[i].ORate = String.Format("{0:0.00}", Convert.ToDecimal(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(FutureChainItemSource[i].ScripCode)].Det[0].SellRate_l) / 100);
                                if (FutureChainItemSource[i].ORate == "0" || FutureChainItemSource[i].ORate == "0.00" || FutureChainItemSource[i].ORate == "0.0000")
                                    FutureChainItemSource[i].ORate = string.Empty;
                                // Quantities are converted directly without scaling, so a zero
                                // quantity yields "0", which is then blanked.
                                FutureChainItemSource[i].BQty = Convert.ToString(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(FutureChainItemSource[i].ScripCode)].Det[0].BuyQty_l);
                                if (FutureChainItemSource[i].BQty == "0" || FutureChainItemSource[i].BQty == "0.00" || FutureChainItemSource[i].BQty == "0.0000")
                                    FutureChainItemSource[i].BQty = string.Empty;
                                FutureChainItemSource[i].OQty = Convert.ToString(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(FutureChainItemSource[i].ScripCode)].Det[0].SellQty_l);
                                if (FutureChainItemSource[i].OQty == "0" || FutureChainItemSource[i].OQty == "0.00" || FutureChainItemSource[i].OQty == "0.0000")
                                    FutureChainItemSource[i].OQty = string.Empty;

                                // Premium or discount must be computed after Ltp is set above,
                                // because it reads the formatted Ltp text. Instrument types other
                                // than IF and SF leave PremDisc unchanged.
                                if (FutureChainItemSource[i].InstrumentType == "IF") // For Future index
                                {
                                    // The master entry is looked up by ScripCode as it stands, not
                                    // by the int form used for the broadcast dictionary. Its
                                    // AssestTokenNum identifies the underlying, whose last price
                                    // GetLTPBCast returns as text.
                                    string LTPUnderlIndex = CommonFunctions.GetLTPBCast(Convert.ToInt32(MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO[FutureChainItemSource[i].ScripCode].AssestTokenNum), "FutIndex");
                                    string FutureLTP = FutureChainItemSource[i].Ltp;
                                    // If the future Ltp is blank (which is how a zero price is
                                    // shown) or the underlying price is blank, PremDisc is left
                                    // empty.
                                    if (!string.IsNullOrEmpty(LTPUnderlIndex) && !string.IsNullOrEmpty(FutureLTP))
                                    {
                                        // Both texts are parsed as decimals and subtracted; for
                                        // example, 17525.50 - 17480.25 gives "45.25". A positive
                                        // result is a premium over the underlying and a negative
                                        // one is a discount.
                                        FutureChainItemSource[i].PremDisc = Convert.ToString(Convert.ToDecimal(FutureLTP) - Convert.ToDecimal(LTPUnderlIndex));
                                    }
                                    else
                                    {
                                        FutureChainItemSource[i].PremDisc = string.Empty;
                                    }
                                }
                                else if (FutureChainItemSource[i].InstrumentType == "SF") // For Future Stock
                                {
                                    // Same calculation for stock futures, passing "FutStock" to
                                    // GetLTPBCast.
                                    string LTPUnderlIndex = CommonFunctions.GetLTPBCast(Convert.ToInt32(MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO[FutureChainItemSource[i].ScripCode].AssestTokenNum), "FutStock");
                                    string FutureLTP = FutureChainItemSource[i].Ltp;
                                    if (!string.IsNullOrEmpty(LTPUnderlIndex) && !string.IsNullOrEmpty(FutureLTP))
                                    {
                                        FutureChainItemSource[i].PremDisc = Convert.ToString(Convert.ToDecimal(FutureLTP) - Convert.ToDecimal(LTPUnderlIndex));
                                    }
                                    else
                                    {
                                        FutureChainItemSource[i].PremDisc = string.Empty;
                                    }
                                }
                                // Within this branch the segment is either Derivative or
                                // Commodity, so the else below handles Commodity rows.
                                // GetOpenInterest takes the segment as an enum, while
                                // GetOpenInterestChange takes it as text.
                                if (ScripSelectedSegment == "Derivative")
                                {
                                    // The open interest result is turned into text, so a zero
                                    // result becomes "0" and is blanked by the next test.
                                    FutureChainItemSource[i].OI = Convert.ToString(CommonFunctions.GetOpenInterest(Convert.ToInt32(FutureChainItemSource[i].ScripCode), CommonFrontEnd.Common.Enumerations.Exchange.ZALVITRO, Segment.Derivative));
                                    if (FutureChainItemSource[i].OI == "0" || FutureChainItemSource[i].OI == "0.00" || FutureChainItemSource[i].OI == "0.0000")
                                        FutureChainItemSource[i].OI = string.Empty;
                                    FutureChainItemSource[i].OIChg = Convert.ToString(CommonFunctions.GetOpenInterestChange(Convert.ToInt32(FutureChainItemSource[i].ScripCode), "ZALVITRO", "Derivative"));
                                    if (FutureChainItemSource[i].OIChg == "0" || FutureChainItemSource[i].OIChg == "0.00" || FutureChainItemSource[i].OIChg == "0.0000")
                                        FutureChainItemSource[i].OIChg = string.Empty;
                                }
                                else
                                {
                                    // Commodity rows ask for open interest under
                                    // Segment.Commodity, with the matching text for the change
                                    // call.
                                    FutureChainItemSource[i].OI = Convert.ToString(CommonFunctions.GetOpenInterest(Convert.ToInt32(FutureChainItemSource[i].ScripCode), CommonFrontEnd.Common.Enumerations.Exchange.ZALVITRO, Segment.Commodity));
                                    if (FutureChainItemSource[i].OI == "0" || FutureChainItemSource[i].OI == "0.00" || FutureChainItemSource[i].OI == "0.0000")
                                        FutureChainItemSource[i].OI = string.Empty;
                                    FutureChainItemSource[i].OIChg = Convert.ToString(CommonFunctions.GetOpenInterestChange(Convert.ToInt32(FutureChainItemSource[i].ScripCode), "ZALVITRO", "Commodity"));
                                    if (FutureChainItemSource[i].OIChg == "0" || FutureChainItemSource[i].OIChg == "0.00" || FutureChainItemSource[i].OIChg == "0.0000")
                                        FutureChainItemSource[i].OIChg = string.Empty;
                                }

                            }
                        }
                        // Currency rows repeat the same steps with four implied decimals instead
                        // of two.
                        if (ScripSelectedSegment == "Currency")
                        {
                            if (BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(Convert.ToInt32(FutureChainItemSource[i].ScripCode)))
                            {
                                // Dividing by 10000 and formatting to four places turns 823450
                                // into "82.3450"; a zero price gives "0.0000", which the next test
                                // blanks.
                                FutureChainItemSource[i].Ltp = String.Format("{0:0.0000}", Convert.ToDecimal(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(FutureChainItemSource[i].ScripCode)].LastTradeRate_l) / 10000);
                                if (FutureChainItemSource[i].Ltp == "0" || FutureChainItemSource[i].Ltp == "0.00" || FutureChainItemSource[i].Ltp == "0.0000")
                                    FutureChainItemSource[i].Ltp = string.Empty;
                                // As above, Chg is refreshed only once the scrip has traded and
                                // has a nonzero previous close.
                                if (BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(FutureChainItemSource[i].ScripCode)].NoOfTrades_l > 0 &&
                                BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(FutureChainItemSource[i].ScripCode)].PrevClosePrice_l != 0)
                                {
                                    // The difference is divided by 10^4 and rounded to four
                                    // places: a last rate of 823450 and a previous close of 822500
                                    // give 0.0950, shown as "+0.0950".
                                    if (Math.Round((BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(FutureChainItemSource[i].ScripCode)].LastTradeRate_l - BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(FutureChainItemSource[i].ScripCode)].PrevClosePrice_l) / Math.Pow(10, 4), 4) >= 0)
                                    {
                                       FutureChainItemSource[i].Chg = String.Format("{0}{1}", "+", Math.Round((BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(FutureChainItemSource[i].ScripCode)].LastTradeRate_l - BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(FutureChainItemSource[i].ScripCode)].PrevClosePrice_l) / Math.Pow(10, 4), 4).ToString("0.0000"));
                                    }
                                    else
                                    {
                                        FutureChainItemSource[i].Chg = String.Format("{0}", Math.Round((BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(FutureChainItemSource[i].ScripCode)].LastTradeRate_l - BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(FutureChainItemSource[i].ScripCode)].PrevClosePrice_l) / Math.Pow(10, 4), 4).ToString("0.0000"));
                                    }
                                }
                                // Buy and sell rates from Det[0] also use the 10000 scale and the
                                // four-place format.
                                FutureChainItemSource[i].BRate = String.Format("{0:0.0000}", Convert.ToDecimal(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(FutureChainItemSource[i].ScripCode)].Det[0].BuyRate_l) / 10000);
                                if (FutureChainItemSource[i].BRate == "0" || FutureChainItemSource[i].BRate == "0.00" || FutureChainItemSource[i].BRate == "0.0000")
                                    FutureChainItemSource[i].BRate = string.Empty;
                                FutureChainItemSource[i].ORate = String.Format("{0:0.0000}", Convert.ToDecimal(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(FutureChainItemSource[i].ScripCode)].Det[0].SellRate_l) / 10000);
                                if (FutureChainItemSource[i].ORate == "0" || FutureChainItemSource[i].ORate == "0.00" || FutureChainItemSource[i].ORate == "0.0000")
                                    FutureChainItemSource[i].ORate = string.Empty;
                                // Currency quantities are not scaled either, so a zero quantity
                                // becomes "0" and is blanked.
                                FutureChainItemSource[i].BQty = Convert.ToString(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(FutureChainItemSource[i].ScripCode)].Det[0].BuyQty_l);
                                if (FutureChainItemSource[i].BQty == "0" || FutureChainItemSource[i].BQty == "0.00" || FutureChainItemSource[i].BQty == "0.0000")
                                    FutureChainItemSource[i].BQty = string.Empty;
                                FutureChainItemSource[i].OQty = Convert.ToString(BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(FutureChainItemSource[i].ScripCode)].Det[0].SellQty_l);
                                if (FutureChainItemSource[i].OQty == "0" || FutureChainItemSource[i].OQty == "0.00" || FutureChainItemSource[i].OQty == "0.0000")
                                    FutureChainItemSource[i].OQty = string.Empty;

                                // Premium or discount here still reads the master entry from
                                // objMasterDerivativeDictBaseZALVITRO, keyed by ScripCode, and is
                                // set only for IF and SF rows.
                                if (FutureChainItemSource[i].InstrumentType == "IF") // For Future index
                                {
                                    string LTPUnderlIndex = CommonFunctions.GetLTPBCast(Convert.ToInt32(MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO[FutureChainItemSource[i].ScripCode].AssestTokenNum), "FutIndex");
                                    string FutureLTP = FutureChainItemSource[i].Ltp;
                                    if (!string.IsNullOrEmpty(LTPUnderlIndex) && !string.IsNullOrEmpty(FutureLTP))
                                    {
                                        FutureChainItemSource[i].PremDisc = Convert.ToString(Convert.ToDecimal(FutureLTP) - Convert.ToDecimal(LTPUnderlIndex));
                                    }
                                    else
                                    {
                                        FutureChainItemSource[i].PremDisc = string.Empty;
                                    }
                                }
                                else if (FutureChainItemSource[i].InstrumentType == "SF") // For Future Stock
                                {
                                    string LTPUnderlIndex = CommonFunctions.GetLTPBCast(Convert.ToInt32(MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO[FutureChainItemSource[i].ScripCode].AssestTokenNum), "FutStock");
                                    string FutureLTP = FutureChainItemSource[i].Ltp;
                                    if (!string.IsNullOrEmpty(LTPUnderlIndex) && !string.IsNullOrEmpty(FutureLTP))
                                    {
                                        FutureChainItemSource[i].PremDisc = Convert.ToString(Convert.ToDecimal(FutureLTP) - Convert.ToDecimal(LTPUnderlIndex));
                                    }
                                    else
                                    {
                                        FutureChainItemSource[i].PremDisc = string.Empty;
                                    }
                                }
                                // Open interest and its change are requested under the Currency
                                // segment, and zero values are blanked as for the other fields.
                                FutureChainItemSource[i].OI = Convert.ToString(CommonFunctions.GetOpenInterest(Convert.ToInt32(FutureChainItemSource[i].ScripCode), CommonFrontEnd.Common.Enumerations.Exchange.ZALVITRO, Segment.Currency));
                                if (FutureChainItemSource[i].OI == "0" || FutureChainItemSource[i].OI == "0.00" || FutureChainItemSource[i].OI == "0.0000")
                                    FutureChainItemSource[i].OI = string.Empty;
                                FutureChainItemSource[i].OIChg = Convert.ToString(CommonFunctions.GetOpenInterestChange(Convert.ToInt32(FutureChainItemSource[i].ScripCode), "ZALVITRO", "Currency"));
                                if (FutureChainItemSource[i].OIChg == "0" || FutureChainItemSource[i].OIChg == "0.00" || FutureChainItemSource[i].OIChg == "0.0000")
                                    FutureChainItemSource[i].OIChg = string.Empty;
                            }
                        }

                    }
                }
            }            
        }
    }
}
