/*
 * Translates member query models into outgoing exchange requests and turns the exchange's
 * market-information replies into in-memory scrip snapshots for the normal, auction and odd-lot
 * markets. Each reply handler copies the reply into a view-side object and skips any field that
 * holds a sentinel or a negative value. It then stores a converted copy in BroadcastMasterMemory
 * and pushes the object to the market watch, best-five, order entry, batch and institution view
 * models. After that it works through queues of pending per-scrip queries held in static lists on
 * CommonFunctions and AuctionDetVM, stopping early so that later replies carry the remaining work.
 * Basket and batch runs share counters and flags on CommonFunctions and MainWindowVM, which this
 * class advances, resets or clears as a run proceeds, finishes or is stopped.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Login;
using CommonFrontEnd.ViewModel.Order;
using CommonFrontEnd.ViewModel.Touchline;
using CommonFrontEnd.ViewModel.Auction;
using CommonFrontEnd.ViewModel.Institution;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using BroadcastMaster;
using SubscribeList;

namespace CommonFrontEnd.Processor.Order
{
    /// <summary>
    /// Implements the request and response processor interfaces for the normal, auction and odd-lot
    /// markets, including the separate best-five reply path. It holds no fields, and all shared
    /// state lives in static members of other classes, so separate instances act on the same
    /// queues, counters and stores.
    /// </summary>
    public class MemberQuery : IRequestProcessor, IResponseProcessor, IAuctRequestProcessor, IAucResponseProcessor, IOddLotRequestProcessor, IOddLotResponseProcessor,IOddLotBFResponseProcessor
    {
        #region Auction
        /// <summary>
        /// Builds an auction market-info request by copying the message tag, scrip count, scrip
        /// code list and filler from the query model. The model is cast with as, so any other
        /// BaseMemberQuery type makes oModel null. The first access then throws, the catch logs it,
        /// and the caller still receives a request with its default field values.
        /// </summary>
        public EBaseRequest ConvertAuc(BaseMemberQuery oBaseTradeRequest)
        {
            EAuctionMarketInfoRequest request = new EAuctionMarketInfoRequest();
            QEAuctionMarketInfoRequest oModel = oBaseTradeRequest as QEAuctionMarketInfoRequest;
            try
            {
                request.MessageTag = (uint)oModel.MessageTag;
                request.NoOfScrips_s = oModel.NoOfScrips_s; 
                request.ScripCodes_la = oModel.ScripCodes_la;
                request.Filler_s = oModel.Filler_s; 
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
            return request;
        }

        /// <summary>
        /// Handles a best-five detail reply and reads only the first entry of lstEODDLOTDETBCASTST,
        /// so the reply must carry at least one entry. Otherwise the indexer throws, the catch logs
        /// the error and no view model is updated. Unlike ProcessResponse, this path makes no
        /// reply-code check and fills no real depth. The snapshot is stored before the view models
        /// are notified, and the pending touchline queue is continued afterwards.
        /// </summary>
        public void ProcessResponseBFResponse(EBaseRequest oBaseMemberQuery)
        {
            try
            {
                // This is int.MinValue held as a long. A price field equal to it counts as having
                // no value, and the matching target is left at its default. Example: OpenRate_l =
                // -2147483648 skips the assignment, while OpenRate_l = 10050 is copied.
                long MaxValue = -2147483648;
                ScripDetails objScripDetails = new ScripDetails();
                EODDLOTDETBCAST oModelMemberQuery = oBaseMemberQuery as EODDLOTDETBCAST;
                EODDLOTDETBCASTST oModel = oModelMemberQuery.lstEODDLOTDETBCASTST[0];

                objScripDetails.ScriptCode_ZalvitroToken_NseToken = oModel.ScripCode_l;
                if (oModel.OpenRate_l != MaxValue) { objScripDetails.openRateL = oModel.OpenRate_l; }
                if (oModel.PrevCloseRate_l != MaxValue) { objScripDetails.PrevcloseRateL = oModel.PrevCloseRate_l; }
                if (oModel.HighRate_l != MaxValue) { objScripDetails.highRateL = oModel.HighRate_l; }
                if (oModel.LowRate_l != MaxValue) { objScripDetails.lowRateL = oModel.LowRate_l; }
                // Counts and volumes are tested by their text. Any negative value renders with a
                // minus sign and is skipped, so -1 and -2147483648 are both dropped while 0 is
                // copied.
                if (!oModel.NoOfTrades_l.ToString().Contains("-")) { objScripDetails.NoOfTrades = oModel.NoOfTrades_l; }
                // Convert.ToInt32 throws OverflowException for a volume beyond the int range. The
                // catch then logs it, and every later step, including storage and notifications,
                // is skipped for this reply.
                if (!oModel.TradedVolume_l.ToString().Contains("-")) { objScripDetails.TrdVolume = System.Convert.ToInt32(oModel.TradedVolume_l); }
                if (!oModel.TradedValue_l.ToString().Contains("-")) { objScripDetails.TrdValue = oModel.TradedValue_l; }
                if (!oModel.LastTradeQty_l.ToString().Contains("-")) { objScripDetails.lastTradeQtyL = System.Convert.ToInt32(oModel.LastTradeQty_l); }
                if (oModel.LastTradeRate_l != MaxValue) { objScripDetails.lastTradeRateL = oModel.LastTradeRate_l; }
                if (oModel.TClosePrice_l != MaxValue) { objScripDetails.closeRateL = oModel.TClosePrice_l; }
                if (oModel.LowerCktLmt_l != MaxValue) { objScripDetails.LowerCtLmt = oModel.LowerCktLmt_l; }
                if (oModel.UpperCktLmt_l != MaxValue) { objScripDetails.UprCtLmt = oModel.UpperCktLmt_l; }
                // The weighted average is dropped only for these two specific values rather than
                // for the int.MinValue sentinel. Any other value, including other negatives, is
                // copied.
                if (oModel.WtAvgRate_l != -1566804069 && oModel.WtAvgRate_l != -2077252342) { objScripDetails.wtAvgRateL = oModel.WtAvgRate_l; }
                if (oModel.MarketType_s != MaxValue) { objScripDetails.MarketType = oModel.MarketType_s; }
                if (oModel.SessionNo_s != MaxValue) { objScripDetails.SessionNo = oModel.SessionNo_s; }

                // The time is built as hour:minute:second without padding; if the parts are the
                // integers 9, 5 and 7 the result is "9:5:7". AddingToMasterBroadcastMemory splits
                // this string on ':' and parses each part with Int16.Parse, so each part must
                // render as a number. Otherwise that method logs the error and stores nothing,
                // though the view models below are still notified.
                objScripDetails.LastTradeTime = string.Format("{00}:{01}:{02}", oModel.LTPHour_c, oModel.LTPMin_c, oModel.LTPSec_c);

                // This reply carries no depth, so five default BestFive entries are added. On this
                // path listBestFive therefore always holds exactly five entries with default rates
                // and quantities, and AddingToMasterBroadcastMemory copies them into Det.
                objScripDetails.listBestFive = new List<BestFive>();
                for (int i = 0; i < 5; i++)
                {
                    BestFive objBestFive = new BestFive();
                    objScripDetails.listBestFive.Add(objBestFive);
                }
                // Unit_c is converted through its integer code to the char with that code. A
                // negative value is skipped by the same minus-sign test.
                if(!oModel.Unit_c.ToString().Contains("-")) { objScripDetails.Unit_c =System.Convert.ToChar(System.Convert.ToInt32(oModel.Unit_c)); }

                #region Adding to BroadCast Memory
                // The snapshot is stored before any view model is notified, so a handler that
                // reads BroadcastMasterMemory would already find this snapshot.
                AddingToMasterBroadcastMemory(objScripDetails);
                #endregion
                // Every view model receives the same ScripDetails instance. The static delegates
                // are invoked with ?., so a window that has not subscribed is skipped, while the
                // GetInstance members are called directly.
                MarketWatchVM.objBroadCastProcessor_OnBroadCastRecievedNew(objScripDetails);
                BestFiveVM.objBroadCastProcessor_OnBroadCastRecieved(objScripDetails);
                NormalOrderEntryVM.OETouchlineValue?.Invoke(objScripDetails);                
                NormalOrderEntryVM.GetInstance.objBroadCastProcessor_OnBroadCastRecievedNew(objScripDetails);
                BatchOrderVM.GetInstance.updateBatchCollectionForLTP(objScripDetails);
                InstitutionParentInstructionViewModel.LTPValueForParentInstruction?.Invoke(objScripDetails);
                InstitutionSplitInstructionViewModel.LTPValueForSplitInstruction?.Invoke(objScripDetails);
                InstitutionParentSplitInstructionViewModel.ActionRefresh?.Invoke(objScripDetails);
                //if scrip for touch line is requested during market picture is in progress
                while (CommonFunctions.TouchLineScripQueryList.Count > 0)
                {
                    // Each pass queries the head of the list and then removes it. The loop stops
                    // once MarketPicQuery returns true, leaving the rest for a later reply.
                    // Example: with [A, B, C], if A returns false and B returns true, A and B are
                    // removed and C waits.
                    bool InLoading = CommonFunctions.MarketPicQuery(CommonFunctions.TouchLineScripQueryList[0]);
                    CommonFunctions.TouchLineScripQueryList.RemoveAt(0);
                    if (InLoading)
                    { break; }
                }

                
            }          
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
        }
        #endregion Auction

        #region Normal Market
        /// <summary>
        /// Builds a normal-market info request from the query model's message tag, scrip count and
        /// scrip codes. As in ConvertAuc, a model of another type leaves oModel null; the exception
        /// is logged and a request with default fields is returned.
        /// </summary>
        public EBaseRequest Convert(BaseMemberQuery oBaseTradeRequest)
        {
            EQUERYPCASMKTINFOREQ request = new EQUERYPCASMKTINFOREQ();
            QUERYPCASMKTINFOREQ oModel = oBaseTradeRequest as QUERYPCASMKTINFOREQ;
            try
            {
                request.MessageTag = (uint)oModel.MessageTag;
                request.NoOfScrips_s = oModel.NoOfScrips_s; 
                request.ScripCodes_la= oModel.ScripCodes_la;
                
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
            return request;
        }

        /// <summary>
        /// Handles a normal-market info reply. The fields, depth, storage and view-model
        /// notifications run only when ReplyCode_s is 0. The touchline queue and the basket and
        /// batch continuations run for any reply that gets that far, so a failed reply still moves
        /// a basket or batch run along. Any exception is logged and ends processing at the point
        /// where it was thrown.
        /// </summary>
        public void ProcessResponse(EBaseRequest oBaseMemberQuery)
        {
            try
            {
                // There are three sentinels. int.MinValue marks rates and most other fields,
                // 4294967295 (uint.MaxValue) marks the cancelled order counts, and long.MinValue
                // marks depth quantities and cancelled quantities. A field equal to its sentinel
                // leaves the target at its default.
                long MaxValue = -2147483648;
                long MaxValue2 = 4294967295;
                long MaxVal =long.MinValue;
                ScripDetails objScripDetails = new ScripDetails();
                EPCASQUERYMKTINFOREPLY oModel = oBaseMemberQuery as EPCASQUERYMKTINFOREPLY;
                objScripDetails.ScriptCode_ZalvitroToken_NseToken = oModel.ScripCode_l;
                if(oModel.ReplyCode_s==0)
                {
                    if (oModel.OpenRate_l != MaxValue) { objScripDetails.openRateL = oModel.OpenRate_l; }
                    // CloseRate_l in this reply fills the previous-close field, while TodayClose_l
                    // below fills closeRateL.
                    if (oModel.CloseRate_l != MaxValue) { objScripDetails.PrevcloseRateL = oModel.CloseRate_l; }
                    if (oModel.HighRate_l != MaxValue) { objScripDetails.highRateL = oModel.HighRate_l; }
                    if (oModel.LowRate_l != MaxValue) { objScripDetails.lowRateL = oModel.LowRate_l; }
                    if (!oModel.NoOfTrades_l.ToString().Contains("-")) { objScripDetails.NoOfTrades = oModel.NoOfTrades_l; }
                    if(!oModel.TradedVolume_l.ToString().Contains("-")) { objScripDetails.TrdVolume = oModel.TradedVolume_l; }
                    if (!oModel.TradedValue_l.ToString().Contains("-")) { objScripDetails.TrdValue = oModel.TradedValue_l; }                        
                    if (!oModel.LtradeQty_l.ToString().Contains("-")) { objScripDetails.lastTradeQtyL = oModel.LtradeQty_l; }
                    if (oModel.LtradeRate_l != MaxValue) { objScripDetails.lastTradeRateL = oModel.LtradeRate_l; }
                    if (oModel.TodayClose_l != MaxValue) { objScripDetails.closeRateL = oModel.TodayClose_l; }
                    // The block deal reference rate, the indicative equilibrium price and
                    // quantity, and the total buy and sell quantities use the minus-sign test, so
                    // only non-negative values are copied.
                    if (!oModel.BlockDealRefRate_l.ToString().Contains("-")) { objScripDetails.BRP = oModel.BlockDealRefRate_l; }
                    if (!oModel.IndicativeEPrice_l.ToString().Contains("-")) { objScripDetails.IndicateEqPrice = oModel.IndicativeEPrice_l; }
                    if (!oModel.IndicativeEQty_l.ToString().Contains("-")) { objScripDetails.IndicateEqQty = oModel.IndicativeEQty_l; }
                    if (!oModel.TotBuyQty_l.ToString().Contains("-")) { objScripDetails.totBuyQtyL = oModel.TotBuyQty_l; }
                    if (!oModel.TotSellQty_l.ToString().Contains("-")) { objScripDetails.totSellQtyL = oModel.TotSellQty_l; }
                    if (oModel.LowerCktLimit_l != MaxValue) { objScripDetails.LowerCtLmt = oModel.LowerCktLimit_l; }
                    if (oModel.UpperCktLimit_l != MaxValue) { objScripDetails.UprCtLmt = oModel.UpperCktLimit_l; }
                    // These are the same two excluded values as in ProcessResponseBFResponse.
                    if (oModel.WeightedAvg_l != -1566804069 && oModel.WeightedAvg_l != -2077252342) { objScripDetails.wtAvgRateL = oModel.WeightedAvg_l; }
                    if (oModel.MarketType_s != MaxValue) { objScripDetails.MarketType = oModel.MarketType_s; }
                    if (oModel.SessionNo_s != MaxValue) { objScripDetails.SessionNo = oModel.SessionNo_s; }

                    objScripDetails.listBestFive = new List<BestFive>();
                    // Up to NoOfPricePoint_s depth levels are read from lstPCASBESTRATESOLDGrp.
                    // That count must not exceed the list's length, or the indexer throws and
                    // nothing is stored or notified. A zero or negative count leaves listBestFive
                    // empty and the top-level bid and ask fields at their defaults.
                    for (int i = 0; i < oModel.NoOfPricePoint_s; i++)
                    {
                        BestFive objBestFive = new BestFive();
                        cEPCASBESTRATESOLD objcEPCASBESTRATESOLD = new cEPCASBESTRATESOLD();
                        objcEPCASBESTRATESOLD = (cEPCASBESTRATESOLD)(oModel.lstPCASBESTRATESOLDGrp[i]);

                        // A null entry skips that level, so listBestFive can end up shorter than
                        // NoOfPricePoint_s, with later levels placed at lower indexes.
                        if (objcEPCASBESTRATESOLD != null)
                        {
                            if (objcEPCASBESTRATESOLD.BuyRate_l != MaxValue) { objBestFive.BuyRateL = objcEPCASBESTRATESOLD.BuyRate_l; }
                            // Quantities use long.MinValue as their no-value marker while rates
                            // use int.MinValue. Bid counts use the minus-sign test instead.
                            if (objcEPCASBESTRATESOLD.BuyQty_l != MaxVal) { objBestFive.BuyQtyL = objcEPCASBESTRATESOLD.BuyQty_l; }
                            if (!objcEPCASBESTRATESOLD.NoOfBidBuy_l.ToString().Contains("-")) { objBestFive.NoOfBidBuyL = objcEPCASBESTRATESOLD.NoOfBidBuy_l; }                            
                            if (objcEPCASBESTRATESOLD.SellRate_l != MaxValue) { objBestFive.SellRateL = objcEPCASBESTRATESOLD.SellRate_l; }
                            if (objcEPCASBESTRATESOLD.SellQty_l != MaxVal) { objBestFive.SellQtyL = objcEPCASBESTRATESOLD.SellQty_l; }
                            if (!objcEPCASBESTRATESOLD.NoOfBidSell_l.ToString().Contains("-")) { objBestFive.NoOfBidSellL = objcEPCASBESTRATESOLD.NoOfBidSell_l; }

                            objScripDetails.listBestFive.Add(objBestFive);

                            // Level 0 is also copied to the top-level best bid and ask fields. If
                            // entry 0 is null, those fields keep their defaults even when deeper
                            // levels exist.
                            if (i == 0)
                            {
                                objScripDetails.BuyRateL = objBestFive.BuyRateL;
                                objScripDetails.BuyQtyL = objBestFive.BuyQtyL;
                                objScripDetails.NoOfBidBuyL = objBestFive.NoOfBidBuyL;
                                objScripDetails.SellRateL = objBestFive.SellRateL;
                                objScripDetails.SellQtyL = objBestFive.SellQtyL;
                                objScripDetails.NoOfBidSellL = objBestFive.NoOfBidSellL;
                            }
                        }
                    } //end for loop

                    // This uses the same unpadded hour:minute:second format as the best-five path.
                    // It must be set before AddingToMasterBroadcastMemory runs, because that
                    // method parses it back.
                    objScripDetails.LastTradeTime = string.Format("{00}:{01}:{02}", oModel.LTPHour_c, oModel.LTPMinute_c, oModel.LTPSecond_c);
                    if(!oModel.Unit_c.ToString().Contains("-")) { objScripDetails.Unit_c = System.Convert.ToChar(System.Convert.ToInt32(oModel.Unit_c)); }

                    // AlNnFlag_c is copied as the block deal flag. Only the exact string "Y"
                    // registers the scrip through UpdateBlockDealScrip here, and only "Y" sets the
                    // 'Y' char in AddingToMasterBroadcastMemory.
                    objScripDetails.BlockDeal_c = oModel.AlNnFlag_c;
                    if (objScripDetails.BlockDeal_c == "Y")
                        CommonFunctions.UpdateBlockDealScrip(oModel.ScripCode_l);

                    // The HasLppCome flag is carried over from the stored snapshot for this scrip.
                    // When no snapshot is stored, the flag keeps whatever value ScripDetails
                    // starts with.
                    if (BroadcastMasterMemory.objScripDetailsConDict != null && BroadcastMasterMemory.objScripDetailsConDict.Keys.Contains(objScripDetails.ScriptCode_ZalvitroToken_NseToken))
                    {
                        objScripDetails.HasLppCome = BroadcastMasterMemory.objScripDetailsConDict[objScripDetails.ScriptCode_ZalvitroToken_NseToken].HasLppCome;
                    }

                    // Once a scrip's execution price limits have been recorded, later replies keep
                    // the stored limits instead of the values in the reply.
                    if (objScripDetails.HasLppCome == true)
                    {
                        objScripDetails.UpperLimitExecutionPrice = BroadcastMasterMemory.objScripDetailsConDict[objScripDetails.ScriptCode_ZalvitroToken_NseToken].UpperLimitExecutionPrice;
                        objScripDetails.LowerLimitExecutionPrice = BroadcastMasterMemory.objScripDetailsConDict[objScripDetails.ScriptCode_ZalvitroToken_NseToken].LowerLimitExecutionPrice;
                    }
                    else
                    {
                        // NoValueFlag_LRUR ends up reflecting only the lower limit, because the
                        // second check always overwrites it. Example: with the upper limit present
                        // and the lower equal to int.MinValue, the flag ends true; with the upper
                        // missing and the lower present, it ends false.
                        if (oModel.UpperLimitExecutionPrice_l != MaxValue) { objScripDetails.UpperLimitExecutionPrice = oModel.UpperLimitExecutionPrice_l; objScripDetails.NoValueFlag_LRUR = false; }
                        //else (data item not available)
                        else { objScripDetails.NoValueFlag_LRUR = true; }

                        if (oModel.LowerLimitExecutionPrice_l != MaxValue) { objScripDetails.LowerLimitExecutionPrice = oModel.LowerLimitExecutionPrice_l; objScripDetails.NoValueFlag_LRUR = false; }
                        else { objScripDetails.NoValueFlag_LRUR = true; }
                    }

                    // Cancelled quantities are compared with long.MinValue, and cancelled order
                    // counts with uint.MaxValue.
                    if (oModel.CancelledBuyQty_l != MaxVal) { objScripDetails.CancelledBuyQty = oModel.CancelledBuyQty_l; }              
                    if (oModel.CancelledBuyOrders_l != MaxValue2) { objScripDetails.CancelledBuyOrders = oModel.CancelledBuyOrders_l; }
                    if (oModel.CancelledSellQty_l != MaxVal) { objScripDetails.CancelledSellQty = oModel.CancelledSellQty_l; }        
                    if (oModel.CancelledSellOrders_l != MaxValue2) { objScripDetails.CancelledSellOrders = oModel.CancelledSellOrders_l; }

                    #region Adding to BroadCast Memory
                    AddingToMasterBroadcastMemory(objScripDetails);
                    #endregion
                    // This is the same fan-out as the best-five path, plus the auction offer entry
                    // window. The batch update comes last and is guarded.
                    MarketWatchVM.objBroadCastProcessor_OnBroadCastRecievedNew(objScripDetails);
                    BestFiveVM.objBroadCastProcessor_OnBroadCastRecieved(objScripDetails);
                    NormalOrderEntryVM.OETouchlineValue?.Invoke(objScripDetails);
                    AuctionOfferEntryVM.AuctionOfferEntryTouchLine?.Invoke(objScripDetails);
                    NormalOrderEntryVM.GetInstance.objBroadCastProcessor_OnBroadCastRecievedNew(objScripDetails);
                    InstitutionParentInstructionViewModel.LTPValueForParentInstruction?.Invoke(objScripDetails);
                    InstitutionSplitInstructionViewModel.LTPValueForSplitInstruction?.Invoke(objScripDetails);                    
                    InstitutionParentSplitInstructionViewModel.ActionRefresh?.Invoke(objScripDetails);
                    // The batch grid is updated only when a BatchOrderVM instance already exists,
                    // checked through its backing field so that GetInstance is not reached
                    // otherwise.
                    if(BatchOrderVM._GetInstance != null)
                        BatchOrderVM.GetInstance.updateBatchCollectionForLTP(objScripDetails);                    
                }
                //if scrip for touch line is requested during market picture is in progress
                while (CommonFunctions.TouchLineScripQueryList.Count > 0)
                {
                    bool InLoading = CommonFunctions.MarketPicQuery(CommonFunctions.TouchLineScripQueryList[0]);
                    CommonFunctions.TouchLineScripQueryList.RemoveAt(0);
                    if (InLoading)
                    { break; }
                }
                // A session number of 3 or more lets a basket run move on to the next scrip. Below
                // 3, a basket order entry run is stopped: its counter and request flags are reset,
                // Add and Resubmit are re-enabled, and the user is told submission is not allowed
                // before the continuous session. The early return also skips the batch check
                // below. A basket profiling run moves on whatever the session.
                if (MainWindowVM.isRequestFromBasket)
                {
                    if (oModel.SessionNo_s >= 3)
                    {
                        NextQueryTobeSent();
                    }
                    else
                    {
                        if (CommonFunctions.BasketOERequest)
                        {
                            CommonFunctions.BasketOERequestCount = 0;
                            BasketOrderEntryVM.GetInstance.IsAddEnabled = true;
                            BasketOrderEntryVM.GetInstance.IsResubmitEnable = true;
                            MainWindowVM.isRequestFromBasket = false;
                            MainWindowVM.isRequestFromBatch = false;
                            MainWindowVM.IsMarketRequestCompleted = true;
                            // The segment is looked up from the scrip code and then used to
                            // resolve the scrip ID shown in the message.
                            string segmentId = CommonFunctions.GetSegmentID(oModel.ScripCode_l);
                            string ScripID = CommonFunctions.GetScripId(oModel.ScripCode_l, "ZALVITRO", segmentId);
                            MessageBox.Show("Basket submission for Scrip ID : " + ScripID + " not allowed before Continous session", "Message", MessageBoxButton.OK, MessageBoxImage.Hand);
                            BasketOrderEntryVM.GetInstance.ViewReply = string.Empty;
                            return;
                        }
                        else if (CommonFunctions.BasketProfRequest)
                        {
                            NextQueryTobeSent();
                        }
                    }
                }

                // Batch runs always move on to the next scrip, whatever the session number or
                // reply code.
                if (MainWindowVM.isRequestFromBatch)
                    NextQueryTobeSent();
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
        }

        /// <summary>
        /// Advances the counter of the active run and resumes sending from the new index.
        /// Precedence is basket order entry first, then basket profiling, then batch. Batch runs
        /// share BasketOERequestCount with basket order entry. If none of the three flags is set,
        /// nothing happens.
        /// </summary>
        private void NextQueryTobeSent()
        {
            if (CommonFunctions.BasketOERequest)
            {
                CommonFunctions.BasketOERequestCount++;
                SendRequestForNext(CommonFunctions.BasketOERequestCount);
            }
            else if (CommonFunctions.BasketProfRequest)
            {
                CommonFunctions.BasketProfRequestCount++;
                SendRequestForNext(CommonFunctions.BasketProfRequestCount);
            }
            else if (MainWindowVM.isRequestFromBatch)
            {
                CommonFunctions.BasketOERequestCount++;
                SendRequestForNext(CommonFunctions.BasketOERequestCount);
            }
        }

        /// <summary>
        /// Starting at the given index into CommonFunctions.ScripCodeLists, skips scrips whose
        /// broadcast has already arrived. It sends one AuctionMemberQueryBF for the first scrip
        /// that still lacks data and returns, so the reply to that query drives the next step. Past
        /// the end, it clears the list, resets the counter and runs the final action. An empty list
        /// does nothing. Example: with [X, Y, Z] and index 1, if Y has HasBroadcastCome true the
        /// counter moves to 2. Z is not stored, so Z is queried, and its reply raises the index to
        /// 3, finishing the run.
        /// </summary>
        private void SendRequestForNext(int basketOERequestCount)
        {
            // The while repeats only through the continue below. Every other path returns or
            // reaches the break at the end, so one pass sends at most one query or completes the
            // run.
            while (CommonFunctions.ScripCodeLists.Count > 0)
            {
                // The parameter serves as the index into ScripCodeLists for all three modes.
                if (basketOERequestCount < CommonFunctions.ScripCodeLists.Count)
                {
                    if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(CommonFunctions.ScripCodeLists[basketOERequestCount]))
                    {
                        // The dictionary key already matched, but the entry is found again by
                        // scanning the values for ScripCode_l, and the equality test below repeats
                        // that match.
                        BroadcastReceiver.ScripDetails objScripDetails = BroadcastMasterMemory.objScripDetailsConDict.Values.Where(x => x.ScripCode_l == CommonFunctions.ScripCodeLists[basketOERequestCount]).FirstOrDefault();

                        // A scrip is skipped only when its stored snapshot reports
                        // HasBroadcastCome. The active mode's counter is advanced, and the
                        // parameter is re-synced from it before the next pass.
                        if (objScripDetails != null && objScripDetails.HasBroadcastCome == true && objScripDetails.ScripCode_l == CommonFunctions.ScripCodeLists[basketOERequestCount])
                        {
                            if (CommonFunctions.BasketOERequest)
                            {
                                CommonFunctions.BasketOERequestCount++;
                                basketOERequestCount = CommonFunctions.BasketOERequestCount;
                            }
                            else if (CommonFunctions.BasketProfRequest)
                            {
                                CommonFunctions.BasketProfRequestCount++;
                                basketOERequestCount = CommonFunctions.BasketProfRequestCount;
                            }
                            else if (MainWindowVM.isRequestFromBatch)
                            {
                                CommonFunctions.BasketOERequestCount++;
                                basketOERequestCount = CommonFunctions.BasketOERequestCount;
                            }

                            continue;
                        }
                        else
                        {
                            if (CommonFunctions.BasketOERequest)
                            {
                                // A false isReqSendingContinue means the run was stopped. The list
                                // is then cleared, the counter reset, the flag set back to true
                                // for the next run and the market request marked complete. Only
                                // the basket order entry branches re-enable the Add button.
                                if (MainWindowVM.isReqSendingContinue)
                                    CommonFunctions.AuctionMemberQueryBF(CommonFunctions.ScripCodeLists[CommonFunctions.BasketOERequestCount]);
                                else
                                {
                                    basketOERequestCount = 0;
                                    CommonFunctions.BasketOERequestCount = 0;
                                    CommonFunctions.ScripCodeLists.Clear();
                                    MainWindowVM.isReqSendingContinue = true;
                                    MainWindowVM.IsMarketRequestCompleted = true;
                                    BasketOrderEntryVM.GetInstance.IsAddEnabled = true;
                                    return;
                                }
                            }
                            else if (CommonFunctions.BasketProfRequest)
                            {
                                if (MainWindowVM.isReqSendingContinue)
                                    CommonFunctions.AuctionMemberQueryBF(CommonFunctions.ScripCodeLists[CommonFunctions.BasketProfRequestCount]);
                                else
                                {
                                    basketOERequestCount = 0;
                                    CommonFunctions.BasketProfRequestCount = 0;
                                    CommonFunctions.ScripCodeLists.Clear();
                                    MainWindowVM.isReqSendingContinue = true;
                                    MainWindowVM.IsMarketRequestCompleted = true;
                                    return;
                                }
                            }
                            else if (MainWindowVM.isRequestFromBatch)
                            {
                                if (MainWindowVM.isReqSendingContinue)
                                    CommonFunctions.AuctionMemberQueryBF(CommonFunctions.ScripCodeLists[CommonFunctions.BasketOERequestCount]);
                                else
                                {
                                    basketOERequestCount = 0;
                                    CommonFunctions.BasketOERequestCount = 0;
                                    CommonFunctions.ScripCodeLists.Clear();
                                    MainWindowVM.isReqSendingContinue = true;
                                    MainWindowVM.IsMarketRequestCompleted = true;
                                    return;
                                }
                            }
                        }
                    }
                    else
                    {
                        // A scrip with no stored snapshot is treated like one whose broadcast has
                        // not arrived: it is queried, or the run is ended if it was stopped.
                        if (CommonFunctions.BasketOERequest)
                        {
                            if (MainWindowVM.isReqSendingContinue)
                                CommonFunctions.AuctionMemberQueryBF(CommonFunctions.ScripCodeLists[CommonFunctions.BasketOERequestCount]);
                            else
                            {
                                basketOERequestCount = 0;
                                CommonFunctions.BasketOERequestCount = 0;
                                CommonFunctions.ScripCodeLists.Clear();
                                MainWindowVM.isReqSendingContinue = true;
                                BasketOrderEntryVM.GetInstance.IsAddEnabled = true;
                                MainWindowVM.IsMarketRequestCompleted = true;
                                return;
                            }
                        }
                        else if (CommonFunctions.BasketProfRequest)
                        {
                            if (MainWindowVM.isReqSendingContinue)
                                CommonFunctions.AuctionMemberQueryBF(CommonFunctions.ScripCodeLists[CommonFunctions.BasketProfRequestCount]);
                            else
                            {
                                basketOERequestCount = 0;
                                CommonFunctions.BasketProfRequestCount = 0;
                                CommonFunctions.ScripCodeLists.Clear();
                                MainWindowVM.isReqSendingContinue = true;
                                MainWindowVM.IsMarketRequestCompleted = true;
                                return;
                            }
                        }
                        else if (MainWindowVM.isRequestFromBatch)
                        {
                            if (MainWindowVM.isReqSendingContinue)
                                CommonFunctions.AuctionMemberQueryBF(CommonFunctions.ScripCodeLists[CommonFunctions.BasketOERequestCount]);
                            else
                            {
                                basketOERequestCount = 0;
                                CommonFunctions.BasketOERequestCount = 0;
                                CommonFunctions.ScripCodeLists.Clear();
                                MainWindowVM.isReqSendingContinue = true;
                                MainWindowVM.IsMarketRequestCompleted = true;

                                return;
                            }
                        }
                    }
                }
                else
                {
                    // Once the index passes the end, the list is always cleared. The active mode's
                    // counter is then reset and its completion step runs:
                    // BasketOrderEntryVM.addbtnClick, BasketProfilingVM.AddScripCalculation with
                    // the stored selection, shares and mode, or BatchOrderVM.PageUp_DownPress.
                    basketOERequestCount = 0;
                    CommonFunctions.ScripCodeLists.Clear();

                    if (CommonFunctions.BasketOERequest)
                    {
                        CommonFunctions.BasketOERequestCount = 0;
                        BasketOrderEntryVM.GetInstance.addbtnClick();
                    }
                    else if (CommonFunctions.BasketProfRequest)
                    {
                        CommonFunctions.BasketProfRequestCount = 0;
                        BasketProfilingVM.GetInstance.AddScripCalculation(BasketProfilingVM.SelectedItem, BasketProfilingVM.Shares, BasketProfilingVM.Mode);
                    }
                    else if (MainWindowVM.isRequestFromBatch)
                    {
                        CommonFunctions.BasketOERequestCount = 0;
                        BatchOrderVM.GetInstance.PageUp_DownPress();
                    }
                }
                break;
            }
        }

        /// <summary>
        /// Handles an auction market-info reply. On a zero reply code it copies quantities, prices,
        /// the notice number and the best offer levels into an AUCTIONMPBDETNFCAST and stores it;
        /// on any other code nothing is stored. In both cases it then continues AuctionDetVM's
        /// pending auction query list.
        /// </summary>
        public void ProcessResponseAuc(EBaseRequest oBaseMemberQuery)
        {
            try
            {
                long MaxValue = -2147483648;
                AUCTIONMPBDETNFCAST objScripDetails = new AUCTIONMPBDETNFCAST();
                EAuctionMarketInfoReply oModel = oBaseMemberQuery as EAuctionMarketInfoReply;
                objScripDetails.InstrumentCode_l = oModel.ScripCode_l;
                if (oModel.ReplyCode_s == 0)
                {
                    if (oModel.CummQty_l != MaxValue) { objScripDetails.CumulativeQty_l = oModel.CummQty_l; }
                    if (oModel.CutOffRate_l != MaxValue) { objScripDetails.CutoffRate_l  = oModel.CutOffRate_l; }
                    if (oModel.CeilPrice_l != MaxValue) { objScripDetails.CeilPrice_l = oModel.CeilPrice_l; }
                    if (oModel.AucQty_l != MaxValue) { objScripDetails.AuctionQty_l = oModel.AucQty_l; }
                    if (!oModel.NoOfRecs_s.ToString().Contains("-")) { objScripDetails.NoOfRecs_s = oModel.NoOfRecs_s; }
                    // The notice number is copied whenever it is not null, with no sentinel test.
                    if (oModel.NoticeNo_ca != null) { objScripDetails.NoticeNumber_ca = oModel.NoticeNo_ca; }
                    if (oModel.FloorPrice_l != MaxValue) { objScripDetails.FloorPrice_l = oModel.FloorPrice_l; }

                    objScripDetails.DetBestCutOffRates_sa = new List<BroadcastReceiver.AMPBESTCUT_OFF_RATES>();
                    // Exactly five levels are read, so lstBESTOFFERRATE must hold at least five
                    // entries, or the indexer throws and the snapshot is not stored. Null entries
                    // are skipped, which can leave fewer than five in DetBestCutOffRates_sa.
                    for (int i = 0; i < 5; i++)
                    {
                        EBESTOFFERRATE objEBESTOFFERRATE = new EBESTOFFERRATE();
                        {
                            objEBESTOFFERRATE = (EBESTOFFERRATE)oModel.lstBESTOFFERRATE[i];
                        }
                        BroadcastReceiver.AMPBESTCUT_OFF_RATES objAMPBESTCUT_OFF_RATES = new BroadcastReceiver.AMPBESTCUT_OFF_RATES();
                        if (objEBESTOFFERRATE != null)
                        {
                            if (objEBESTOFFERRATE.OfferRate_l != MaxValue) { objAMPBESTCUT_OFF_RATES.CutOffRate_l = objEBESTOFFERRATE.OfferRate_l; }
                            // OfferQty_l is compared with int.MinValue, the price sentinel, unlike
                            // the normal-market quantities.
                            if (objEBESTOFFERRATE.OfferQty_l != MaxValue) { objAMPBESTCUT_OFF_RATES.OfferQty_l = objEBESTOFFERRATE.OfferQty_l; }
                            objScripDetails.DetBestCutOffRates_sa.Add(objAMPBESTCUT_OFF_RATES);
                        }
                    }
                    AddingToAuctionMasterBroadcastMemory(objScripDetails);
                }

                // Queued auction scrips whose broadcast has already arrived are dropped without a
                // query. The first one still lacking data is queried and removed, and that ends
                // the loop, so its reply continues the queue. Example: with [P, Q], where P has
                // HasBroadcastCome true and Q is not stored, P is removed and Q is queried.
                while (AuctionDetVM.TouchLineScripQueryList_Auction.Count > 0)
                {
                    BroadcastReceiver.AUCTIONMPBDETNFCAST auctionBroadCast = BroadcastMasterMemory.objScripDetailsConDictAuction.Values.Where(x => x.InstrumentCode_l == AuctionDetVM.TouchLineScripQueryList_Auction[0]).FirstOrDefault();

                    if (auctionBroadCast != null && auctionBroadCast.HasBroadcastCome == true && auctionBroadCast.InstrumentCode_l == AuctionDetVM.TouchLineScripQueryList_Auction[0])
                    {
                        AuctionDetVM.TouchLineScripQueryList_Auction.RemoveAt(0);
                    }
                    else
                    {
                        AuctionDetVM.AuctionMemberQueryBF(AuctionDetVM.TouchLineScripQueryList_Auction[0]);
                        AuctionDetVM.TouchLineScripQueryList_Auction.RemoveAt(0);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
        }        

        /// <summary>
        /// Copies an auction snapshot into a new BroadcastReceiver object, turning the best cut-off
        /// levels from a list into an array and skipping null levels. It then stores the object
        /// under its instrument code and enqueues it on SubscribeScripQueue_Auction. The stored
        /// entry is replaced, not merged, so any field not copied here takes the new object's
        /// default. AuctionTradingSession_s and AuctionNumber_s are copied too, though
        /// ProcessResponseAuc leaves them unset.
        /// </summary>
        private void AddingToAuctionMasterBroadcastMemory(AUCTIONMPBDETNFCAST s)
        {
            try
            {
                BroadcastReceiver.AUCTIONMPBDETNFCAST objAUCTIONMPBDETNFCAST = new  BroadcastReceiver.AUCTIONMPBDETNFCAST();
                objAUCTIONMPBDETNFCAST.InstrumentCode_l = s.InstrumentCode_l;
                objAUCTIONMPBDETNFCAST.NoOfRecs_s = s.NoOfRecs_s;
                objAUCTIONMPBDETNFCAST.FloorPrice_l = s.FloorPrice_l;
                objAUCTIONMPBDETNFCAST.CutoffRate_l = s.CutoffRate_l;
                objAUCTIONMPBDETNFCAST.CumulativeQty_l = s.CumulativeQty_l;
                objAUCTIONMPBDETNFCAST.AuctionTradingSession_s = s.AuctionTradingSession_s;
                objAUCTIONMPBDETNFCAST.CeilPrice_l = s.CeilPrice_l;
                objAUCTIONMPBDETNFCAST.AuctionQty_l = s.AuctionQty_l;
                objAUCTIONMPBDETNFCAST.AuctionNumber_s = s.AuctionNumber_s;

                objAUCTIONMPBDETNFCAST.DetBestCutOffRates_sa = new BroadcastReceiver.AMPBESTCUT_OFF_RATES[objAUCTIONMPBDETNFCAST.DetBestCutOffRates_sa.Count()];

                List<BroadcastReceiver.AMPBESTCUT_OFF_RATES> DetBestCutOffRates_sa = new List<BroadcastReceiver.AMPBESTCUT_OFF_RATES>();
                int len = s.DetBestCutOffRates_sa.Count();
                for (int i = 0; i < len; i++)
                {
                    BroadcastReceiver.AMPBESTCUT_OFF_RATES oAMPBESTCUT_OFF_RATES = new BroadcastReceiver.AMPBESTCUT_OFF_RATES();
                    BroadcastReceiver.AMPBESTCUT_OFF_RATES oA = new BroadcastReceiver.AMPBESTCUT_OFF_RATES();
                    oA = s.DetBestCutOffRates_sa[i];
                    if (oA != null)
                    {
                        oAMPBESTCUT_OFF_RATES.CutOffRate_l = oA.CutOffRate_l;
                        oAMPBESTCUT_OFF_RATES.OfferQty_l = oA.OfferQty_l;
                        DetBestCutOffRates_sa.Add(oAMPBESTCUT_OFF_RATES);
                    }
                }
                objAUCTIONMPBDETNFCAST.DetBestCutOffRates_sa = DetBestCutOffRates_sa.ToArray();

                // An existing key is overwritten; otherwise TryAdd inserts the new entry. Both
                // branches enqueue the same object that was stored.
                if (BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDictAuction != null &&
                    BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDictAuction.Keys.Contains(objAUCTIONMPBDETNFCAST.InstrumentCode_l))
                {
                    BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDictAuction[objAUCTIONMPBDETNFCAST.InstrumentCode_l] = objAUCTIONMPBDETNFCAST;
                    SubscribeScripMemory.SubscribeScripQueue_Auction.Enqueue(objAUCTIONMPBDETNFCAST);
                }
                else
                {
                    // TryAdd leaves an entry that is already present untouched and returns false,
                    // but the object is still enqueued.
                    BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDictAuction.TryAdd(objAUCTIONMPBDETNFCAST.InstrumentCode_l, objAUCTIONMPBDETNFCAST);
                    SubscribeScripMemory.SubscribeScripQueue_Auction.Enqueue(objAUCTIONMPBDETNFCAST);
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
        }

        /// <summary>
        /// Converts a view-side ScripDetails into a BroadcastReceiver.ScripDetails and stores it in
        /// objScripDetailsConDict under the scrip code. Both reply paths use it. LastTradeTime must
        /// already hold three ':'-separated numbers and listBestFive must be set; otherwise the
        /// exception is logged here, nothing is stored, and the caller carries on.
        /// </summary>
        public void AddingToMasterBroadcastMemory(ScripDetails objScripDetails)
        {
            try
            {
                // A fresh object is built on every call. The only things kept from an earlier
                // stored snapshot are HasLppCome and, when that is true, the execution price
                // limits read below.
                BroadcastReceiver.ScripDetails oScripDetails = new BroadcastReceiver.ScripDetails();
                oScripDetails.ScripCode_l = objScripDetails.ScriptCode_ZalvitroToken_NseToken;
                oScripDetails.OpenRate_l = objScripDetails.openRateL;
                oScripDetails.PrevClosePrice_l = objScripDetails.PrevcloseRateL;
                oScripDetails.HighRate_l = objScripDetails.highRateL;
                oScripDetails.LowRate_l = objScripDetails.lowRateL;
                oScripDetails.NoOfTrades_l = objScripDetails.NoOfTrades;
                oScripDetails.TradedVolume_l = objScripDetails.TrdVolume;
                oScripDetails.TradedValue_l = objScripDetails.TrdValue;
                oScripDetails.LastTradeQty_l = objScripDetails.lastTradeQtyL;
                oScripDetails.LastTradeRate_l = objScripDetails.lastTradeRateL;
                oScripDetails.CloseRate_l = objScripDetails.closeRateL;
                oScripDetails.BRP = objScripDetails.BRP;
                oScripDetails.IndicativeEqPrice_l = objScripDetails.IndicateEqPrice;
                oScripDetails.IndicativeEqQuantity_l = objScripDetails.IndicateEqQty;
                oScripDetails.TotBuyQty_l = objScripDetails.totBuyQtyL;
                oScripDetails.TotSellQty_l = objScripDetails.totSellQtyL;
                oScripDetails.LowerCktLmt_l = objScripDetails.LowerCtLmt;
                oScripDetails.UpperCktLmt_l = objScripDetails.UprCtLmt;
                oScripDetails.LowerLimitExecutionPrice = objScripDetails.LowerLimitExecutionPrice;
                oScripDetails.UpperLimitExecutionPrice =objScripDetails.UpperLimitExecutionPrice;
                oScripDetails.CancelledBuyQty = objScripDetails.CancelledBuyQty;  
                oScripDetails.CancelledBuyOrders = objScripDetails.CancelledBuyOrders;
                oScripDetails.CancelledSellQty = objScripDetails.CancelledSellQty;    
                oScripDetails.CancelledSellOrders = objScripDetails.CancelledSellOrders;
                oScripDetails.WtAvgRate_l = objScripDetails.wtAvgRateL;
                oScripDetails.MarketType_s = (short)objScripDetails.MarketType;
                oScripDetails.SessionNo_s = (short)objScripDetails.SessionNo;
                // Each Split call re-splits the same string; "9:5:7" gives 9, 5 and 7. A part that
                // is not numeric throws here, and the snapshot is not stored.
                oScripDetails.LTP_HH_s = Int16.Parse(objScripDetails.LastTradeTime.Split(':')[0]);
                oScripDetails.LTP_MM_s = Int16.Parse(objScripDetails.LastTradeTime.Split(':')[1]);
                oScripDetails.LTP_SS_s = Int16.Parse(objScripDetails.LastTradeTime.Split(':')[2]);
                oScripDetails.Unit_c= objScripDetails.Unit_c;
                // The segment is derived from the scrip code, not taken from the reply.
                oScripDetails.Segment = CommonFunctions.GetBroadcastSegmentFromScripCode(oScripDetails.ScripCode_l);

                // Only the string "Y" sets the char flag; any other value leaves BlockDeal_c at
                // its default.
                if (objScripDetails.BlockDeal_c == "Y")
                    oScripDetails.BlockDeal_c = 'Y';
                
                oScripDetails.Det = new BroadcastReceiver.BestFive[oScripDetails.Det.Count()];

                List<BroadcastReceiver.BestFive> oBestFive = new List<BroadcastReceiver.BestFive>();
                int len = objScripDetails.listBestFive.Count();
                // Null best-five entries are skipped, so Det holds only the levels present, in the
                // same order.
                for (int i = 0; i < len; i++)
                {
                    BroadcastReceiver.BestFive oBestFive1 = new BroadcastReceiver.BestFive();
                    BestFive oB = new BestFive();
                    oB = objScripDetails.listBestFive[i];
                    if (oB != null)
                    {
                        oBestFive1.BuyRate_l = oB.BuyRateL;
                        oBestFive1.BuyQty_l = oB.BuyQtyL;
                        oBestFive1.NoOfBidBuy_l = oB.NoOfBidBuyL;
                        oBestFive1.SellQty_l = oB.SellQtyL;
                        oBestFive1.SellRate_l = oB.SellRateL;
                        oBestFive1.NoOfBidSell_l = oB.NoOfBidSellL;
                        oBestFive.Add(oBestFive1);
                    }
                }
                oScripDetails.Det = oBestFive.ToArray();

                // An existing snapshot's HasLppCome is carried over, and when it is true the
                // stored execution limits replace the ones just copied. HasLppCome is then set
                // true whenever NoValueFlag_LRUR is false, so once a reply brings a lower limit,
                // later replies keep the stored limits, since ProcessResponse checks the same
                // flag. Example: a first reply with both limits stores them with HasLppCome true,
                // and a later reply with other limits still ends with the first pair.
                if (BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict != null &&
                    BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict.Keys.Contains(objScripDetails.ScriptCode_ZalvitroToken_NseToken))
                {
                    oScripDetails.HasLppCome = BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[objScripDetails.ScriptCode_ZalvitroToken_NseToken].HasLppCome;
                    if (oScripDetails.HasLppCome == true)
                    {
                        oScripDetails.UpperLimitExecutionPrice = BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[objScripDetails.ScriptCode_ZalvitroToken_NseToken].UpperLimitExecutionPrice;
                        oScripDetails.LowerLimitExecutionPrice = BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[objScripDetails.ScriptCode_ZalvitroToken_NseToken].LowerLimitExecutionPrice;
                    }
                    if (objScripDetails.NoValueFlag_LRUR == false)
                    {
                        oScripDetails.HasLppCome = true;
                    }

                    BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[objScripDetails.ScriptCode_ZalvitroToken_NseToken] = oScripDetails;
                }
                else
                {
                    if (objScripDetails.NoValueFlag_LRUR == false)
                    {
                        oScripDetails.HasLppCome = true;
                    }
                    // With no stored snapshot, TryAdd inserts the new one, and HasLppCome is set
                    // only from NoValueFlag_LRUR.
                    BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict.TryAdd(objScripDetails.ScriptCode_ZalvitroToken_NseToken, oScripDetails);
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
        }
        #endregion NormalMarket

        #region OddLot

        /// <summary>
        /// Builds an odd-lot query request from the model's message tag, scrip code, upper quantity
        /// limit and MsgTag_l. A model of another type is logged, and the request is returned with
        /// its defaults.
        /// </summary>
        public EBaseRequest ConvertOddLot(BaseMemberQuery oBaseTradeRequest)
        {
            EOddLotQueryRequest request = new EOddLotQueryRequest();
            EOddLotQueryRequestMemQuery oModel = oBaseTradeRequest as EOddLotQueryRequestMemQuery;
            try
            {
                request.MessageTag = (uint)oModel.MessageTag;
                request.ScripCode_l = oModel.ScripCode_l;

                request.UpperLmtQty_l = oModel.UpperLmtQty_l;

                request.MsgTag_l = oModel.MsgTag_l;

            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
            return request;
        }

        /// <summary>
        /// Only a zero reply code has any effect. The same text is set as the odd-lot entry
        /// window's reply and sent to the messaging window with the "Qry" tag in black. Other reply
        /// codes are ignored without a message, and no market data is read from this reply.
        /// </summary>
        public void ProcessResponseOddLot(EBaseRequest oBaseMemberQuery)
        {
            try
            {
                EOddLotQueryReply oModel = oBaseMemberQuery as EOddLotQueryReply;
                if (oModel.ReplyCode_s == 0)
                {
                    GrabOddLotOrderEntryVM.GetInsatance.ReplyTxt = "Odd Lot Market Depth Refreshed.";
                    CommonMessagingWindowVM.ProcessMiscellaneousMessages("Odd Lot Market Depth Refreshed.", "Qry", "Black");
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
        }

        #endregion OddLot
    }
}
