/*
 * Builds modify requests for existing auction orders and applies accepted replies to the shared
 * order memory. ConvertRequest first backs up the current order by its OrderKey_l. It then tags
 * the model, records it in the dummy order memory under that tag and converts it to an
 * EUpdateOrderRequest. ProcessOrderResponse rebuilds the order from the reply. An accepted reply
 * overwrites the stored entry through ModifyOldValueSameAsRequest, a rejected one leaves memory
 * unchanged, and both go to TakeActionOnReplyCode.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.Auction;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.ViewModel;
using System;
using System.Windows;

namespace CommonFrontEnd.Processor.Auction
{

    public class ModifyAuctionOrder : AuctionOrderBaseProcessor, IOrderRsProcessor, IAuctionOrderRqProcessor
    {
        
        public EAuctionOrderBaseRequest ConvertRequest(CommonFrontEnd.Model.Auction.AuctionOrderModel oAuctionOrderModel)
        {
            EAuctionOrderBaseRequest oEOrderBaseRequest = null;
            try
            {
                if (oAuctionOrderModel != null)
                {
                    oAuctionOrderModel.MessageTag = GetOrderMessageTag();

                    // The backup is taken before anything else so the order as it stood before the
                    // modify is kept. If the backup fails, the user is told and null is returned.
                    if (AddOrderInAuctionBackUpMemory(oAuctionOrderModel.OrderKey_l))
                    {
                        AuctionOrderModel oOrdermodel = new AuctionOrderModel();
                        // Indexing the backup dictionary throws if the key is absent. That
                        // exception is caught below and null is returned.
                        oOrdermodel = MemoryManager.AuctionOrderBackupMemory[oAuctionOrderModel.OrderKey_l];

                        // If the dummy memory insert fails here, null is returned without any
                        // message, unlike a failed backup.
                        if (AuctionAddInDummyOrderMemory(oAuctionOrderModel.MessageTag,oAuctionOrderModel))
                        {
                            oEOrderBaseRequest = Convert(oAuctionOrderModel);
                        }
                    }
                    else
                    {
                        MessageBox.Show("Failed to add order in order memory");
                    }
                }
            }
            catch (Exception exc)
            {
                ExceptionUtility.LogError(exc);
            }
            finally
            {

            }
            return oEOrderBaseRequest;
        }

        public EAuctionOrderBaseRequest Convert(CommonFrontEnd.Model.Auction.AuctionOrderModel omodel)
        {
            EUpdateOrderRequest RequestOrderAuction = null;

            if (omodel != null)
            {
                RequestOrderAuction = new EUpdateOrderRequest();
                RequestOrderAuction.ScripCode_l = omodel.ScripCode_l;
                RequestOrderAuction.MsgTag_l = System.Convert.ToInt32(omodel.MessageTag);
                RequestOrderAuction.Qty_l = omodel.OfferQty_l;
                RequestOrderAuction.Rate_l = omodel.OfferRate_l;
                RequestOrderAuction.OfferId_l = System.Convert.ToInt32(omodel.OfferId_l); 
                RequestOrderAuction.ClientId_ca = omodel.ClientId_ca;
                // As in add, the notice number comes from the shared auction details singleton,
                // while quantity and rate come from the model's offer values.
                RequestOrderAuction.NoticeNo_ca = Global.UtilityAuctionDetails.GetInstance.AuctionNoticeNo;
                RequestOrderAuction.DelvType_ca = omodel.DelvType_ca;

            }
            return RequestOrderAuction;
        }
        public void ProcessOrderResponse(CommonFrontEnd.Model.ETIMessageStructure.EAuctionOrderBaseReply oOrderReply)
        {
            
            try
            {
                string xActionType = string.Empty;
                if (oOrderReply != null)
                {
                    AuctionOrderModel orderObject = new AuctionOrderModel();
                    // If the reply is not an EUpdateOrderReply, the cast yields null. The
                    // exception is logged and no action is taken.
                    if ((oOrderReply as EUpdateOrderReply).ReplyCode_s == 0)
                    {
                        // for accepted orders
                        orderObject = CreateOrderObjectOnSuccess(oOrderReply);
                        orderObject.InternalOrderStatus = Common.Enumerations.OrderExecutionStatus.AuctionExists.ToString();
                        ModifyOldValueSameAsRequest(orderObject.OrderKey_l, orderObject);
                    }
                    else
                    {
                        // for rejected orders
                        orderObject = CreateOrderObjectOnSuccess(oOrderReply);

                    }
                    TakeActionOnReplyCode(orderObject, "U");
                }
            }
            catch (Exception exc)
            {
                    ExceptionUtility.LogError(exc);
            }
            finally
            {

            }
        }


        /// <summary>
        /// MOdifying oldValue - Same as value in dictionary
        /// </summary>
        /// <param name="key"></param>
        /// <param name="oOrderModel"></param>
        private void ModifyOldValueSameAsRequest(string key, AuctionOrderModel oOrderModel)
        {
            // Only an existing key is updated. A key not already in memory is not added, so an
            // accepted reply for an unknown order leaves memory unchanged.
            if (MainWindowVM.AuctionOrderMemory.ContainsKey(key))
            {
                (MainWindowVM.AuctionOrderMemory)[key] = oOrderModel;
            }
        }
    }
}
