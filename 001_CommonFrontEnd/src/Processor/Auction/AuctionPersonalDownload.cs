/*
 * Files the auction personal-download replies into shared memory. Scrip detail replies fill
 * MainWindowVM.AuctionMaster and the auction subscription list, and they record the current
 * notice, auction and settlement numbers in UtilityAuctionDetails. Pending-offer replies become
 * AuctionOrderModel entries in MainWindowVM.AuctionOrderMemory, and each offer takes its scrip id
 * and name from AuctionMaster. So an offer processed before its scrip's detail reply has those two
 * fields unset. Each handler catches and logs its own exceptions, so a reply that fails partway
 * keeps whatever entries it added before the failure.
 */
using SubscribeScrip_Auction = SubscribeList.SubscribeScrip_Auction;
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Processor.Order;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.PersonalDownload;
using CommonFrontEnd.Model.Auction;
using CommonFrontEnd.Controller;
using System;
using CommonFrontEnd.Global;
using System.Collections.Generic;
using SubscribeList;

namespace CommonFrontEnd.Processor.Auction
{
    /// <summary>
    /// Handles the auction personal download: copies a connection request's message tag into a new
    /// request, files scrip detail replies into the auction master list and the trader's pending
    /// offers into the auction order memory.
    /// </summary>
    public class AuctionPersonalDownload : IAuctionRequestProcessor, IPersonalProcessorAuction
    {   
        /// <summary>
        /// Builds a fresh request and copies only MessageTag into it, so every other field stays at
        /// its default. If the input is null, the exception is logged and the blank request is
        /// still returned.
        /// </summary>
        public EAuctionOrderBaseRequest Convert(EAUCTIONCONNREQ oOrderRequest)
        {
            EAUCTIONCONNREQ queryInfo = oOrderRequest;
            EAUCTIONCONNREQ additionlOrderInfo = new EAUCTIONCONNREQ();

            try
            {
                additionlOrderInfo.MessageTag = queryInfo.MessageTag;              
            }
            catch (Exception ex1)
            {
               ExceptionUtility.LogError(ex1);
            }
            return additionlOrderInfo;
        }

        public EorderBaseRequest AuctionConvert(AuctionScripMasterModel oOrderModel)
        {
            EOrderRequest oConvertedRequest = null;
            try
            {
                if (oOrderModel != null)
                {

                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);

            }
            finally
            {

            }
            return oConvertedRequest;
        }
    
        public void ProcessResponse(EScripDetailUMS oEorderBaseReply)
        {
            try
            {
                // 10011 selects the branch of AuctionProcessors that records the auction details
                // and files the scrip groups.
                AuctionProcessors(oEorderBaseReply, 10011);
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }

        /// <summary>
        /// The trader's offers still pending at the exchange: each one not yet held is kept in
        /// MainWindowVM.AuctionOrderMemory as an existing offer and handed to the auction windows.
        /// </summary>
        public void ProcessResponse(EPendingOrderUMS oPendingOffers)
        {
            try
            {
                // A null reply or a null offer list returns at once, leaving memory unchanged.
                if (oPendingOffers?.lstEAUCORDERDETAILS == null)
                    return;
                foreach (EAUCORDERDETAILS oDetail in oPendingOffers.lstEAUCORDERDETAILS)
                {
                    AuctionOrderModel oOrderModel = new AuctionOrderModel();
                    oOrderModel.ScripCode_l = oDetail.ScripCode_l;
                    // If the scrip is not yet in AuctionMaster, the offer is kept without
                    // ScripId_ca and ScripName_ca.
                    if (MainWindowVM.AuctionMaster.ContainsKey(oDetail.ScripCode_l))
                    {
                        oOrderModel.ScripId_ca = MainWindowVM.AuctionMaster[oDetail.ScripCode_l].ScripId_ca;
                        oOrderModel.ScripName_ca = MainWindowVM.AuctionMaster[oDetail.ScripCode_l].ScripName_ca;
                    }
                    oOrderModel.OfferId_l = oDetail.OfferId_l.ToString();
                    // The key joins scrip code and offer id, for example scrip 500112 with offer 7
                    // gives "500112_7". This is the key the duplicate check below uses.
                    oOrderModel.OrderKey_l = string.Format("{0}_{1}", oDetail.ScripCode_l, oDetail.OfferId_l);
                    oOrderModel.OfferRate_l = oDetail.Rate_l;
                    oOrderModel.OfferQty_l = oDetail.Qty_l;
                    oOrderModel.ClientId_ca = oDetail.ClientId_ca;
                    oOrderModel.DelvType_ca = oDetail.Delvtype_ca;
                    oOrderModel.Day_c = oDetail.Day_c; oOrderModel.Month_c = oDetail.Month_c; oOrderModel.Year_c = oDetail.Year_c;
                    oOrderModel.Hour_c = oDetail.Hour_c; oOrderModel.Minute_c = oDetail.Minute_c; oOrderModel.Second_c = oDetail.Second_c;
                    // The time parts are joined with colons exactly as received, with no padding
                    // added.
                    oOrderModel.Time = string.Format("{0}:{1}:{2}", oDetail.Hour_c, oDetail.Minute_c, oDetail.Second_c);
                    oOrderModel.InternalOrderStatus = Enumerations.OrderExecutionStatus.AuctionExists.ToString();
                    // The model is built before this check, but an offer whose key is already held
                    // is skipped. The stored entry is not updated, and no event fires for it.
                    if (MainWindowVM.AuctionOrderMemory.ContainsKey(oOrderModel.OrderKey_l))
                        continue;
                    MainWindowVM.AuctionOrderMemory.Add(oOrderModel.OrderKey_l, oOrderModel);
                    // Each new offer is announced once, with the AuctionExists status text, and
                    // only if something has subscribed.
                    AuctionOrderBaseProcessor.AuctionOrderResponseReceived?.Invoke(oOrderModel, Enumerations.OrderExecutionStatus.AuctionExists.ToString());
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }

        /// <summary>
        /// Takes a scrip detail reply and a message type. With 10011, it stores the reply's notice,
        /// auction and settlement numbers, marks the auction as connected, and then adds each new
        /// scrip in the reply's group list to the master list and the subscription list.
        /// </summary>
        internal static void AuctionProcessors(EScripDetailUMS oEorderBaseReply, int MessageType)
        {
            try
            {

                EScripDetailUMS oOrderBaseInfo = null;
                EOrderNomralUMS oDTRecordCountInfo = null;

                if (MessageType == 10011)
                {
                    oOrderBaseInfo = oEorderBaseReply;
                    // These values overwrite the previous ones on every 10011 reply, so the last
                    // reply processed sets the current auction.
                    UtilityAuctionDetails.GetInstance.AuctionNoticeNo = oOrderBaseInfo.NoticeNo_ca;
                    UtilityAuctionDetails.GetInstance.AuctionNumber = oOrderBaseInfo.AucNo_s;
                    UtilityAuctionDetails.GetInstance.AuctionSettNo = oOrderBaseInfo.SettlementNo_s;
                    UtilityAuctionDetails.GetInstance.IsAuctionConnected = true;
                }
                else if (MessageType == 1170)
                {
                    MainWindowVM.objLogOnStatus[UtilityLoginDetails.GETInstance.SegmentIndex].RetOrdersDwnldCount += oOrderBaseInfo.NoOfRecords_l;
                    PersonalDownloadVM.GetInstance.ReturnOrdersCount += oOrderBaseInfo.NoOfRecords_l;
                }

                // Scrips are filed only when the 10011 branch has set oOrderBaseInfo. A null or
                // empty group list files nothing.
                if (oOrderBaseInfo != null)
                {
                    if (oOrderBaseInfo.lstScripDetailUMSGRP != null)
                    {
                        if (oOrderBaseInfo.lstScripDetailUMSGRP.Count > 0)
                        {
                            int A_i = oOrderBaseInfo.lstScripDetailUMSGRP.Count;
                            for (int i = 0; i < A_i; i++)
                            {
                                AuctionScripMasterModel ojModel = new AuctionScripMasterModel();
                                
                                    EScripDetailUMSGRP ojScricMaster = new EScripDetailUMSGRP();
                                    // Every group element must be an EScripDetailUMSGRP. If one is
                                    // not, the cast throws, the catch below ends the loop, and the
                                    // later scrips in the reply are not filed.
                                    ojScricMaster = (EScripDetailUMSGRP)oOrderBaseInfo.lstScripDetailUMSGRP[i];

                                    if (ojScricMaster != null)
                                    {                                                                              
                                    }

                                    ojModel.ScripCode_l = ojScricMaster.ScripCode_l;
                                    ojModel.CutOffRate_l = ojScricMaster.CutOffRate_l;
                                    ojModel.HawalaRate_l = ojScricMaster.HawalaRate_l;
                                    ojModel.ClosingRate_l = ojScricMaster.ClosingRate_l;
                                    ojModel.CloseOutRate_l = ojScricMaster.CloseOutRate_l;
                                    ojModel.FloorPrice_l = ojScricMaster.FloorPrice_l;
                                    ojModel.AuctionQty_l = ojScricMaster.AuctionQty_l;
                                    ojModel.MktLot_l = ojScricMaster.MktLot_l;
                                    ojModel.Tick_s = ojScricMaster.Tick_s;
                                    ojModel.ScripId_ca = ojScricMaster.ScripId_ca;
                                    ojModel.ScripName_ca = ojScricMaster.ScripName_ca;
                                    ojModel.GroupName_c = ojScricMaster.GroupName_c;
                                    // The settlement number comes from the reply header, so every
                                    // scrip in one reply shares it.
                                    ojModel.SettlementNo_s = oOrderBaseInfo.SettlementNo_s;

                                    // The first model stored for a scrip code stays. A later reply
                                    // with new rates for the same code leaves AuctionMaster and
                                    // the subscription list unchanged.
                                    if (!MainWindowVM.AuctionMaster.ContainsKey(ojModel.ScripCode_l))
                                    {
                                        MainWindowVM.AuctionMaster.Add(ojModel.ScripCode_l, ojModel);

                                        SubscribeScrip_Auction objModel = new SubscribeScrip_Auction();
                                        objModel.ScripCode_l = ojModel.ScripCode_l;
                                        // A subscription entry is created only for a scrip newly
                                        // added to the master list, with UpdateFlag_s set to 1.
                                        objModel.UpdateFlag_s = 1;

                                        if (SubscribeScripMemory.objMasterSubscribeScrip_Auction.ContainsKey(ojModel.ScripCode_l))
                                        {

                                        }
                                        else
                                        {

                                            // Reached only when the code is not yet subscribed, so
                                            // an existing subscription entry is kept as it is.
                                            SubscribeScripMemory.objMasterSubscribeScrip_Auction.TryAdd(ojModel.ScripCode_l, objModel);
                                        }
                                    }                   
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // An exception here stops the remaining groups, but the scrips and auction details
                // stored before it stay in place.
                ExceptionUtility.LogError(ex);
            }

        }

    }
}
