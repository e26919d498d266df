/*
 * Refreshes the live market columns of every option chain row on a timer tick, reading per-scrip
 * snapshots from BroadcastMasterMemory.objScripDetailsConDict keyed by each row's call and put
 * scrip code as an integer. Each side of a row is blanked first and refilled only when its scrip
 * code is found in the dictionary, so a missing scrip shows empty cells instead of values from an
 * earlier tick. Derivative and Commodity rows show prices scaled by 100 with two decimals, and
 * Currency rows show prices scaled by 10000 with four decimals. Zero values are replaced by
 * blanks. After the row pass, CountTotalCallOI and CountTotalPutOI run.
 */
using System;
using System.Timers;
using System.Windows;
using CommonFrontEnd.Model.OptionChainWindow;
using BroadcastMaster;
using System.Windows.Controls;
using System.Windows.Interactivity;
using CommonFrontEnd.Common;

namespace CommonFrontEnd.ViewModel.OptionChainWindow
{
    public partial class OptionChainVM : BaseViewModel
    {
        /// <summary>
        /// Static, so one value is shared by every OptionChainVM instance; this method neither
        /// reads nor writes it.
        /// </summary>
        public static string GlobleUnderlyingAsset = string.Empty;

        /// <summary>
        /// Has the ElapsedEventHandler signature of System.Timers.Timer, so it can be attached to a
        /// timer's Elapsed event; sender and e are not used. Each field read repeats
        /// Convert.ToInt32 and a dictionary lookup, so the work per tick grows with the number of
        /// rows times the number of fields filled.
        /// </summary>
        public void DataGridTimer_ElapsedOptionGrid(object sender, ElapsedEventArgs e)
        {
            // When the source is null, no row is touched, but control still reaches the two total
            // recounts at the end of the method.
            if (OptionChainItemSource != null)
            {

                // Rows are updated in place through the indexer, and the collection itself is
                // never replaced here; Count is read again on every iteration.
                for (int i = 0; i < OptionChainItemSource.Count; i++)
                {
                    // ScripSelectedSegment is compared as text against the enum names, so only an
                    // exact match to the Derivative or Commodity name enters this block. These two
                    // segments share one layout and differ only in the segment handed to the open
                    // interest helpers; any other segment text skips the block.
                    if (ScripSelectedSegment == CommonFrontEnd.Common.Enumerations.Segment.Derivative.ToString() || ScripSelectedSegment == CommonFrontEnd.Common.Enumerations.Segment.Commodity.ToString())
                    {
                        // All eight call-side fields are cleared before the lookup. If the call
                        // scrip code is absent from the dictionary, these blanks are what the row
                        // shows. Without the clearing, values written on an earlier tick would
                        // stay visible.
                        OptionChainItemSource[i].CCallOI = string.Empty;
                        OptionChainItemSource[i].COIChg = string.Empty;
                        OptionChainItemSource[i].CBQty = string.Empty;
                        OptionChainItemSource[i].COQty = string.Empty;
                        OptionChainItemSource[i].CBRate = string.Empty;
                        OptionChainItemSource[i].CORate = string.Empty;
                        OptionChainItemSource[i].CLTP = string.Empty;
                        OptionChainItemSource[i].CChg = string.Empty;
                        // Convert.ToInt32 turns the stored call scrip code into the dictionary
                        // key. If the code text is not a valid integer, it throws, and the rest of
                        // the tick, including the total recounts, does not run.
                        if (BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(Convert.ToInt32(OptionChainItemSource[i].CallScripCode)))
                        {
                            // The segment is tested again here only to choose which Segment value
                            // is passed to the open interest helpers; the quantity, rate,
                            // last-price and change steps after this if/else are common to both
                            // segments.
                            if (ScripSelectedSegment == CommonFrontEnd.Common.Enumerations.Segment.Derivative.ToString())
                            {
                                // GetOpenInterest takes exchange and segment as enum values. Its
                                // result is turned into text so that it can be compared with the
                                // zero spellings on the next line.
                                OptionChainItemSource[i].CCallOI = Convert.ToString(CommonFrontEnd.Common.CommonFunctions.GetOpenInterest(Convert.ToInt32(OptionChainItemSource[i].CallScripCode), CommonFrontEnd.Common.Enumerations.Exchange.ZALVITRO, CommonFrontEnd.Common.Enumerations.Segment.Derivative));
                                // A zero open interest is shown as an empty cell. The three
                                // spellings cover an integer zero and a zero formatted with two or
                                // four decimals; any other text, a negative value included, is
                                // kept.
                                if (OptionChainItemSource[i].CCallOI == "0" || OptionChainItemSource[i].CCallOI == "0.00" || OptionChainItemSource[i].CCallOI == "0.0000")
                                    OptionChainItemSource[i].CCallOI = string.Empty;
                              
                                // GetOpenInterestChange receives exchange and segment as plain
                                // strings rather than enum values. The segment text here is the
                                // same name tested by the surrounding checks.
                                OptionChainItemSource[i].COIChg = Convert.ToString(CommonFrontEnd.Common.CommonFunctions.GetOpenInterestChange(Convert.ToInt32(OptionChainItemSource[i].CallScripCode), "ZALVITRO", "Derivative"));
                                if (OptionChainItemSource[i].COIChg == "0" || OptionChainItemSource[i].COIChg == "0.00" || OptionChainItemSource[i].COIChg == "0.0000")
                                    OptionChainItemSource[i].COIChg = string.Empty;
                                
                            }
                            else if (ScripSelectedSegment == CommonFrontEnd.Common.Enumerations.Segment.Commodity.ToString())
                            {
                                // This is the same as the Derivative branch but passes
                                // Segment.Commodity, and the change call below gets the text
                                // "Commodity".
                                OptionChainItemSource[i].CCallOI = Convert.ToString(CommonFrontEnd.Common.CommonFunctions.GetOpenInterest(Convert.ToInt32(OptionChainItemSource[i].CallScripCode), CommonFrontEnd.Common.Enumerations.Exchange.ZALVITRO, CommonFrontEnd.Common.Enumerations.Segment.Commodity));
                                if (OptionChainItemSource[i].CCallOI == "0" || OptionChainItemSource[i].CCallOI == "0.00" || OptionChainItemSource[i].CCallOI == "0.0000")
                                    OptionChainItemSource[i].CCallOI = string.Empty;
                                
                                OptionChainItemSource[i].COIChg = Convert.ToString(CommonFrontEnd.Common.CommonFunctions.GetOpenInterestChange(Convert.ToInt32(OptionChainItemSource[i].CallScripCode), "ZALVITRO", "Commodity"));
                                if (OptionChainItemSource[i].COIChg == "0" || OptionChainItemSource[i].COIChg == "0.00" || OptionChainItemSource[i].COIChg == "0.0000")
                                    OptionChainItemSource[i].COIChg = string.Empty;
                                
                            }
                            
                            // Quantities come from the first entry of the scrip's Det collection.
                            // BuyQty_l is written as plain integer text, so a zero arrives as "0"
                            // and the check below blanks it.
                            OptionChainItemSource[i].CBQty = Convert.ToString(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].CallScripCode)].Det[0].BuyQty_l);
                            if (OptionChainItemSource[i].CBQty == "0" || OptionChainItemSource[i].CBQty == "0.00" || OptionChainItemSource[i].CBQty == "0.0000")
                                OptionChainItemSource[i].CBQty = string.Empty;
                            
                            // SellQty_l is read from the same first Det entry and is blanked on
                            // zero in the same way.
                            OptionChainItemSource[i].COQty = Convert.ToString(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].CallScripCode)].Det[0].SellQty_l);
                            if (OptionChainItemSource[i].COQty == "0" || OptionChainItemSource[i].COQty == "0.00" || OptionChainItemSource[i].COQty == "0.0000")
                                OptionChainItemSource[i].COQty = string.Empty;
                            
                            // BuyRate_l is an integer scaled by 100. Converting it to decimal
                            // before the division keeps the fraction, and the format gives exactly
                            // two decimals: 12345 becomes "123.45" and 5 becomes "0.05". A zero
                            // rate formats as "0.00", which the next check blanks.
                            OptionChainItemSource[i].CBRate = string.Format("{0:0.00}", (Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].CallScripCode)].Det[0].BuyRate_l) / 100));
                            if (OptionChainItemSource[i].CBRate == "0" || OptionChainItemSource[i].CBRate == "0.00" || OptionChainItemSource[i].CBRate == "0.0000")
                                OptionChainItemSource[i].CBRate = string.Empty;
                            
                            // SellRate_l uses the same scaling by 100 and the same two-decimal
                            // format as the buy rate.
                            OptionChainItemSource[i].CORate = string.Format("{0:0.00}", (Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].CallScripCode)].Det[0].SellRate_l) / 100));
                            if (OptionChainItemSource[i].CORate == "0" || OptionChainItemSource[i].CORate == "0.00" || OptionChainItemSource[i].CORate == "0.0000")
                                OptionChainItemSource[i].CORate = string.Empty;
                            
                            // LastTradeRate_l also uses the scaling by 100, but it is read from
                            // the scrip entry itself rather than from Det[0].
                            OptionChainItemSource[i].CLTP = string.Format("{0:0.00}", (Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].CallScripCode)].LastTradeRate_l) / 100));
                            if (OptionChainItemSource[i].CLTP == "0" || OptionChainItemSource[i].CLTP == "0.00" || OptionChainItemSource[i].CLTP == "0.0000")
                                OptionChainItemSource[i].CLTP = string.Empty;
                            
                            // The change is computed only when NoOfTrades_l is above zero and
                            // PrevClosePrice_l is not zero. Otherwise CChg keeps the blank set at
                            // the start of the row. The inner if/else below is the whole body of
                            // this unbraced if.
                            if (BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].CallScripCode)].NoOfTrades_l > 0 && BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].CallScripCode)].PrevClosePrice_l != 0)
                                if(Math.Round((BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].CallScripCode)].LastTradeRate_l - BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].CallScripCode)].PrevClosePrice_l) / Math.Pow(10, 2), 2) >= 0)
                                {
                                    // Math.Pow returns a double, so the difference is divided and
                                    // rounded in double and then formatted with two decimals
                                    // behind a literal plus. For example, 12500 against 12000
                                    // gives 500 / 100 = 5, shown as "+5.00". Equal prices give
                                    // "+0.00" because zero passes the >= 0 test.
                                    OptionChainItemSource[i].CChg = string.Format("{0}{1}", "+", Math.Round(((BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].CallScripCode)].LastTradeRate_l - BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].CallScripCode)].PrevClosePrice_l) / Math.Pow(10, (2))), 2).ToString("0.00"));
                                }
                                else
                                {
                                    // Negative results already carry a minus sign from ToString,
                                    // so no prefix is added. For example, 11950 against 12000
                                    // gives -50 / 100 = -0.5, shown as "-0.50".
                                    OptionChainItemSource[i].CChg = string.Format("{0}", Math.Round(((BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].CallScripCode)].LastTradeRate_l - BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].CallScripCode)].PrevClosePrice_l) / Math.Pow(10, (2))), 2).ToString("0.00"));
                                }
                        }

                        // The put side repeats the call steps against PutScripCode. It is cleared
                        // on its own because the put scrip can be in the dictionary when the call
                        // scrip is not, or the reverse.
                        OptionChainItemSource[i].PPutOI = string.Empty;
                        OptionChainItemSource[i].POIChg = string.Empty;
                        OptionChainItemSource[i].PBQty = string.Empty;
                        OptionChainItemSource[i].POQty = string.Empty;
                        OptionChainItemSource[i].PBRate = string.Empty;
                        OptionChainItemSource[i].PORate = string.Empty;
                        OptionChainItemSource[i].PLTP = string.Empty;
                        OptionChainItemSource[i].PChg = string.Empty;
                        // The key is derived from PutScripCode in the same way, and a non-integer
                        // code throws just as on the call side.
                        if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(Convert.ToInt32(OptionChainItemSource[i].PutScripCode)))
                        {
                            // As on the call side, the segment only chooses the Segment value and
                            // text passed to the two open interest helpers.
                            if (ScripSelectedSegment == CommonFrontEnd.Common.Enumerations.Segment.Derivative.ToString())
                            {
                                // The put open interest for the Derivative segment is blanked on
                                // the same three zero spellings.
                                OptionChainItemSource[i].PPutOI = Convert.ToString(CommonFrontEnd.Common.CommonFunctions.GetOpenInterest(Convert.ToInt32(OptionChainItemSource[i].PutScripCode), CommonFrontEnd.Common.Enumerations.Exchange.ZALVITRO, CommonFrontEnd.Common.Enumerations.Segment.Derivative));
                                if (OptionChainItemSource[i].PPutOI == "0" || OptionChainItemSource[i].PPutOI == "0.00" || OptionChainItemSource[i].PPutOI == "0.0000")
                                    OptionChainItemSource[i].PPutOI = string.Empty;
                                OptionChainItemSource[i].POIChg = Convert.ToString(CommonFrontEnd.Common.CommonFunctions.GetOpenInterestChange(Convert.ToInt32(OptionChainItemSource[i].PutScripCode), "ZALVITRO", "Derivative"));
                                if (OptionChainItemSource[i].POIChg == "0" || OptionChainItemSource[i].POIChg == "0.00" || OptionChainItemSource[i].POIChg == "0.0000")
                                    OptionChainItemSource[i].POIChg = string.Empty;
                            }
                            else if (ScripSelectedSegment == CommonFrontEnd.Common.Enumerations.Segment.Commodity.ToString())
                            {
                                // This Commodity branch mirrors the Derivative one, with
                                // Segment.Commodity and the text "Commodity".
                                OptionChainItemSource[i].PPutOI = Convert.ToString(CommonFrontEnd.Common.CommonFunctions.GetOpenInterest(Convert.ToInt32(OptionChainItemSource[i].PutScripCode), CommonFrontEnd.Common.Enumerations.Exchange.ZALVITRO, CommonFrontEnd.Common.Enumerations.Segment.Commodity));
                                if (OptionChainItemSource[i].PPutOI == "0" || OptionChainItemSource[i].PPutOI == "0.00" || OptionChainItemSource[i].PPutOI == "0.0000")
                                    OptionChainItemSource[i].PPutOI = string.Empty;
                                OptionChainItemSource[i].POIChg = Convert.ToString(CommonFrontEnd.Common.CommonFunctions.GetOpenInterestChange(Convert.ToInt32(OptionChainItemSource[i].PutScripCode), "ZALVITRO", "Commodity"));
                                if (OptionChainItemSource[i].POIChg == "0" || OptionChainItemSource[i].POIChg == "0.00" || OptionChainItemSource[i].POIChg == "0.0000")
                                    OptionChainItemSource[i].POIChg = string.Empty;
                            }
                            // Put quantities are taken from the first Det entry of the put scrip
                            // and written as integer text.
                            OptionChainItemSource[i].PBQty = Convert.ToString(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].PutScripCode)].Det[0].BuyQty_l);
                            if (OptionChainItemSource[i].PBQty == "0" || OptionChainItemSource[i].PBQty == "0.00" || OptionChainItemSource[i].PBQty == "0.0000")
                                OptionChainItemSource[i].PBQty = string.Empty;
                            OptionChainItemSource[i].POQty = Convert.ToString(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].PutScripCode)].Det[0].SellQty_l);
                            if (OptionChainItemSource[i].POQty == "0" || OptionChainItemSource[i].POQty == "0.00" || OptionChainItemSource[i].POQty == "0.0000")
                                OptionChainItemSource[i].POQty = string.Empty;
                            
                            // Put rates are divided by 100 as decimals and shown with two
                            // decimals; for example, 250 becomes "2.50".
                            OptionChainItemSource[i].PBRate = string.Format("{0:0.00}", (Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].PutScripCode)].Det[0].BuyRate_l) / 100));
                            if (OptionChainItemSource[i].PBRate == "0" || OptionChainItemSource[i].PBRate == "0.00" || OptionChainItemSource[i].PBRate == "0.0000")
                                OptionChainItemSource[i].PBRate = string.Empty;
                            
                            OptionChainItemSource[i].PORate = string.Format("{0:0.00}", (Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].PutScripCode)].Det[0].SellRate_l) / 100));
                            if (OptionChainItemSource[i].PORate == "0" || OptionChainItemSource[i].PORate == "0.00" || OptionChainItemSource[i].PORate == "0.0000")
                                OptionChainItemSource[i].PORate = string.Empty;

                            // The put last-traded price comes from the scrip entry, is scaled by
                            // 100 and is blanked when it formats as "0.00".
                            OptionChainItemSource[i].PLTP = string.Format("{0:0.00}", (Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].PutScripCode)].LastTradeRate_l) / 100));
                            if (OptionChainItemSource[i].PLTP == "0" || OptionChainItemSource[i].PLTP == "0.00" || OptionChainItemSource[i].PLTP == "0.0000")
                                OptionChainItemSource[i].PLTP = string.Empty;

                            // The same guard applies: with no trades or no previous close, PChg
                            // stays blank.
                            if (BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].PutScripCode)].NoOfTrades_l > 0 && BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].PutScripCode)].PrevClosePrice_l != 0)
                                if (Math.Round((BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].PutScripCode)].LastTradeRate_l - BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].PutScripCode)].PrevClosePrice_l) / Math.Pow(10, 2), 2) >= 0)
                                {
                                    // Same arithmetic as the call change: for example, 800 against
                                    // 650 gives 150 / 100 = 1.5, shown as "+1.50".
                                    OptionChainItemSource[i].PChg = string.Format("{0}{1}", "+", Math.Round(((BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].PutScripCode)].LastTradeRate_l - BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].PutScripCode)].PrevClosePrice_l) / Math.Pow(10, (2))), 2).ToString("0.00"));
                                }
                                else
                                {
                                    // For example, 600 against 650 gives -50 / 100 = -0.5, shown
                                    // as "-0.50".
                                    OptionChainItemSource[i].PChg = string.Format("{0}", Math.Round(((BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].PutScripCode)].LastTradeRate_l - BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].PutScripCode)].PrevClosePrice_l) / Math.Pow(10, (2))), 2).ToString("0.00"));
                                }
                        }
                    }

                    // This is a separate test, not an else: because the segment text can equal
                    // only one enum name, a row passes through at most one of the two blocks.
                    // Currency prices are scaled by 10000 and shown with four decimals.
                    if (ScripSelectedSegment == CommonFrontEnd.Common.Enumerations.Segment.Currency.ToString())
                    {
                        // The call side is cleared first for the same reason as in the other
                        // segments: an absent scrip then shows blanks rather than values from an
                        // earlier tick.
                        OptionChainItemSource[i].CCallOI = string.Empty;
                        OptionChainItemSource[i].COIChg = string.Empty;
                        OptionChainItemSource[i].CBQty = string.Empty;
                        OptionChainItemSource[i].COQty = string.Empty;
                        OptionChainItemSource[i].CBRate = string.Empty;
                        OptionChainItemSource[i].CORate = string.Empty;
                        OptionChainItemSource[i].CLTP = string.Empty;
                        OptionChainItemSource[i].CChg = string.Empty;

                        // For a Currency row, a call scrip code missing from the dictionary leaves
                        // all eight call fields blank.
                        if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(Convert.ToInt32(OptionChainItemSource[i].CallScripCode)))
                        {
                           
                            // The open interest helper is called with Segment.Currency. The result
                            // is blanked on the same zero spellings used for the other segments.
                            OptionChainItemSource[i].CCallOI = Convert.ToString(CommonFrontEnd.Common.CommonFunctions.GetOpenInterest(Convert.ToInt32(OptionChainItemSource[i].CallScripCode), CommonFrontEnd.Common.Enumerations.Exchange.ZALVITRO, CommonFrontEnd.Common.Enumerations.Segment.Currency));
                            if (OptionChainItemSource[i].CCallOI == "0" || OptionChainItemSource[i].CCallOI == "0.00" || OptionChainItemSource[i].CCallOI == "0.0000")
                                OptionChainItemSource[i].CCallOI = string.Empty;

                            // The change helper again receives exchange and segment as strings,
                            // here "ZALVITRO" and "Currency".
                            OptionChainItemSource[i].COIChg = Convert.ToString(CommonFrontEnd.Common.CommonFunctions.GetOpenInterestChange(Convert.ToInt32(OptionChainItemSource[i].CallScripCode), "ZALVITRO", "Currency"));
                            if (OptionChainItemSource[i].COIChg == "0" || OptionChainItemSource[i].COIChg == "0.00" || OptionChainItemSource[i].COIChg == "0.0000")
                                OptionChainItemSource[i].COIChg = string.Empty;

                            // Quantities are not rescaled in any segment; only rates and prices
                            // are divided.
                            OptionChainItemSource[i].CBQty = Convert.ToString(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].CallScripCode)].Det[0].BuyQty_l);
                            if (OptionChainItemSource[i].CBQty == "0" || OptionChainItemSource[i].CBQty == "0.00" || OptionChainItemSource[i].CBQty == "0.0000")
                                OptionChainItemSource[i].CBQty = string.Empty;

                            OptionChainItemSource[i].COQty = Convert.ToString(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].CallScripCode)].Det[0].SellQty_l);
                            if (OptionChainItemSource[i].COQty == "0" || OptionChainItemSource[i].COQty == "0.00" || OptionChainItemSource[i].COQty == "0.0000")
                                OptionChainItemSource[i].COQty = string.Empty;

                            // BuyRate_l is divided by 10000 as a decimal and shown with four
                            // decimals: 825000 becomes "82.5000". A zero rate formats as "0.0000",
                            // one of the three spellings that are blanked.
                            OptionChainItemSource[i].CBRate = string.Format("{0:0.0000}", (Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].CallScripCode)].Det[0].BuyRate_l)/10000));
                            if (OptionChainItemSource[i].CBRate == "0" || OptionChainItemSource[i].CBRate == "0.00" || OptionChainItemSource[i].CBRate == "0.0000")
                                OptionChainItemSource[i].CBRate = string.Empty;

                            // SellRate_l uses the same scaling by 10000 and the same four-decimal
                            // format.
                            OptionChainItemSource[i].CORate = string.Format("{0:0.0000}", (Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].CallScripCode)].Det[0].SellRate_l)/10000));
                            if (OptionChainItemSource[i].CORate == "0" || OptionChainItemSource[i].CORate == "0.00" || OptionChainItemSource[i].CORate == "0.0000")
                                OptionChainItemSource[i].CORate = string.Empty;

                            // The last-traded price is likewise divided by 10000 and read from the
                            // scrip entry rather than from Det[0].
                            OptionChainItemSource[i].CLTP = string.Format("{0:0.0000}", (Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].CallScripCode)].LastTradeRate_l)/10000));
                            if (OptionChainItemSource[i].CLTP == "0" || OptionChainItemSource[i].CLTP == "0.00" || OptionChainItemSource[i].CLTP == "0.0000")
                                OptionChainItemSource[i].CLTP = string.Empty;

                            // The guard is unchanged, but the sign test below divides by 10 to the
                            // 4th and rounds to four places.
                            if (BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].CallScripCode)].NoOfTrades_l > 0 && BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].CallScripCode)].PrevClosePrice_l != 0)
                                if (Math.Round((BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].CallScripCode)].LastTradeRate_l - BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].CallScripCode)].PrevClosePrice_l) / Math.Pow(10, 4), 4) >= 0)
                                {
                                    // In this branch, both prices are converted to decimal before
                                    // subtracting and dividing by 10000, so the arithmetic is
                                    // decimal rather than double. For example, 825250 against
                                    // 825000 gives 250 / 10000 = 0.025, shown as "+0.0250".
                                    OptionChainItemSource[i].CChg = string.Format("{0}{1}", "+", Convert.ToDecimal(Math.Round(((Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].CallScripCode)].LastTradeRate_l) - Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].CallScripCode)].PrevClosePrice_l))/10000), 4)).ToString("0.0000"));
                                }
                                else
                                {
                                    // This branch subtracts and divides in double, converts the
                                    // result to decimal and rounds it to four places. For example,
                                    // 824750 against 825000 gives -250 / 10000 = -0.025, shown as
                                    // "-0.0250".
                                    OptionChainItemSource[i].CChg = string.Format("{0}", Convert.ToDecimal(Math.Round(Convert.ToDecimal((BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].CallScripCode)].LastTradeRate_l - BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].CallScripCode)].PrevClosePrice_l) / Math.Pow(10, (4))), 4)).ToString("0.0000"));
                                }
                        }

                        // The put side for Currency is cleared before its own lookup, independent
                        // of whether the call scrip was found.
                        OptionChainItemSource[i].PPutOI = string.Empty;
                        OptionChainItemSource[i].POIChg = string.Empty;
                        OptionChainItemSource[i].PBQty = string.Empty;
                        OptionChainItemSource[i].POQty = string.Empty;
                        OptionChainItemSource[i].PBRate = string.Empty;
                        OptionChainItemSource[i].PORate = string.Empty;
                        OptionChainItemSource[i].PLTP = string.Empty;
                        OptionChainItemSource[i].PChg = string.Empty;
                        // Only when the put scrip code is present are the put fields below
                        // refilled.
                        if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(Convert.ToInt32(OptionChainItemSource[i].PutScripCode)))
                        {
                            // The put open interest is requested with Segment.Currency and blanked
                            // when zero.
                            OptionChainItemSource[i].PPutOI = Convert.ToString(CommonFrontEnd.Common.CommonFunctions.GetOpenInterest(Convert.ToInt32(OptionChainItemSource[i].PutScripCode), CommonFrontEnd.Common.Enumerations.Exchange.ZALVITRO, CommonFrontEnd.Common.Enumerations.Segment.Currency));
                            if (OptionChainItemSource[i].PPutOI == "0" || OptionChainItemSource[i].PPutOI == "0.00" || OptionChainItemSource[i].PPutOI == "0.0000")
                                OptionChainItemSource[i].PPutOI = string.Empty;

                            // The put open interest change is requested with "ZALVITRO" and
                            // "Currency" as text and blanked when zero.
                            OptionChainItemSource[i].POIChg = Convert.ToString(CommonFrontEnd.Common.CommonFunctions.GetOpenInterestChange(Convert.ToInt32(OptionChainItemSource[i].PutScripCode), "ZALVITRO", "Currency"));
                            if (OptionChainItemSource[i].POIChg == "0" || OptionChainItemSource[i].POIChg == "0.00" || OptionChainItemSource[i].POIChg == "0.0000")
                                OptionChainItemSource[i].POIChg = string.Empty;

                            // The put buy and sell quantities come from Det[0] of the put scrip as
                            // integer text.
                            OptionChainItemSource[i].PBQty = Convert.ToString(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].PutScripCode)].Det[0].BuyQty_l);
                            if (OptionChainItemSource[i].PBQty == "0" || OptionChainItemSource[i].PBQty == "0.00" || OptionChainItemSource[i].PBQty == "0.0000")
                                OptionChainItemSource[i].PBQty = string.Empty;

                            OptionChainItemSource[i].POQty = Convert.ToString(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].PutScripCode)].Det[0].SellQty_l);
                            if (OptionChainItemSource[i].POQty == "0" || OptionChainItemSource[i].POQty == "0.00" || OptionChainItemSource[i].POQty == "0.0000")
                                OptionChainItemSource[i].POQty = string.Empty;

                            // Put rates are divided by 10000 as decimals and shown with four
                            // decimals; for example, 12500 becomes "1.2500".
                            OptionChainItemSource[i].PBRate = string.Format("{0:0.0000}", (Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].PutScripCode)].Det[0].BuyRate_l)/10000));
                            if (OptionChainItemSource[i].PBRate == "0" || OptionChainItemSource[i].PBRate == "0.00" || OptionChainItemSource[i].PBRate == "0.0000")
                                OptionChainItemSource[i].PBRate = string.Empty;

                            OptionChainItemSource[i].PORate = string.Format("{0:0.0000}", (Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].PutScripCode)].Det[0].SellRate_l)/10000));
                            if (OptionChainItemSource[i].PORate == "0" || OptionChainItemSource[i].PORate == "0.00" || OptionChainItemSource[i].PORate == "0.0000")
                                OptionChainItemSource[i].PORate = string.Empty;

                            // The put last-traded price is scaled by 10000 and is blanked when it
                            // formats as "0.0000".
                            OptionChainItemSource[i].PLTP = string.Format("{0:0.0000}", (Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].PutScripCode)].LastTradeRate_l)/10000));
                            if (OptionChainItemSource[i].PLTP == "0" || OptionChainItemSource[i].PLTP == "0.00" || OptionChainItemSource[i].PLTP == "0.0000")
                                OptionChainItemSource[i].PLTP = string.Empty;

                            // The same trade-count and previous-close guard applies; when it
                            // fails, PChg stays blank.
                            if (BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].PutScripCode)].NoOfTrades_l > 0 && BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].PutScripCode)].PrevClosePrice_l != 0)
                                if (Math.Round((BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].PutScripCode)].LastTradeRate_l - BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].PutScripCode)].PrevClosePrice_l) / Math.Pow(10, 4), 4) >= 0)
                                {
                                    // Unlike the call branch, this one computes in double before
                                    // converting to decimal. For example, 12500 against 12000
                                    // gives 500 / 10000 = 0.05, shown as "+0.0500".
                                    OptionChainItemSource[i].PChg = string.Format("{0}{1}", "+", Convert.ToDecimal(Math.Round(Convert.ToDecimal((BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].PutScripCode)].LastTradeRate_l - BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].PutScripCode)].PrevClosePrice_l) / Math.Pow(10, (4))), 4)).ToString("0.0000"));
                                }
                                else
                                {
                                    // For example, 11900 against 12000 gives -100 / 10000 = -0.01,
                                    // shown as "-0.0100".
                                    OptionChainItemSource[i].PChg = string.Format("{0}", Convert.ToDecimal(Math.Round(Convert.ToDecimal((BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].PutScripCode)].LastTradeRate_l - BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(OptionChainItemSource[i].PutScripCode)].PrevClosePrice_l) / Math.Pow(10, (4))), 4)).ToString("0.0000"));
                                }
                        }
                    }
                }
                
            }
            // The totals are recounted on every tick, even when the source is null, and only after
            // the row loop. Anything they read from the rows therefore reflects this tick's
            // writes, including fields just blanked.
            CountTotalCallOI();
            // The put total is recounted right after the call total.
            CountTotalPutOI();
        }
    }
}
