/*
 * Builds delete requests for auction orders and applies their replies to the shared order memory.
 * ConvertRequest tags the model, records it in the dummy order memory under that tag, and converts
 * it to an EDeleteOrderRequest with message type 10003. ProcessOrderResponse turns the reply into
 * an AuctionOrderModel. On success, the stored entry for its OrderKey_l is replaced by one marked
 * AuctionDeleted. On rejection, the model is marked Deleted and memory is not touched. Every
 * non-null reply then reaches TakeActionOnReplyCode.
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

    public class DeleteAuctionOrder : AuctionOrderBaseProcessor, IOrderRsProcessor, IAuctionOrderRqProcessor
    {
        
        public EAuctionOrderBaseRequest ConvertRequest(CommonFrontEnd.Model.Auction.AuctionOrderModel oOrderModel)
        {
            EAuctionOrderBaseRequest oEOrderBaseRequest = null;
            try
            {
                // A null model skips everything and returns null without showing a message.
                if (oOrderModel != null)
                {
                    oOrderModel.MessageTag = GetOrderMessageTag();

                    if(AuctionAddInDummyOrderMemory(oOrderModel.MessageTag, oOrderModel))
                    {
                        oEOrderBaseRequest = Convert(oOrderModel);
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
            EDeleteOrderRequest RequestOrderAuction = null;
            if (omodel != null)
            {
                RequestOrderAuction = new EDeleteOrderRequest();
                RequestOrderAuction.ScripCode_l = omodel.ScripCode_l;
                RequestOrderAuction.MsgTag_l = System.Convert.ToInt32(omodel.MessageTag);
                // The request carries both the numeric MsgTag_l and the original MessageTag.
                RequestOrderAuction.MessageTag = (omodel.MessageTag);
                RequestOrderAuction.MsgType_l = 10003;
                // The offer id goes into XActionId_l. Unlike add and modify, the notice number
                // here is taken from the model rather than from the shared auction details.
                RequestOrderAuction.XActionId_l = System.Convert.ToInt32(omodel.OfferId_l);
                RequestOrderAuction.NoticeNo_ca = omodel.NoticeNo_ca;
                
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

                    // If the reply is not an EDeleteOrderReply, the cast yields null. The
                    // exception is caught and logged, and no action is taken.
                    if ((oOrderReply as EDeleteOrderReply).ReplyCode_s == 0)
                    {
                        // for deleting orders
                        orderObject = CreateOrderObjectOnSuccess(oOrderReply);
                        if (orderObject.ReplyCode_s == 0)
                        {
                            orderObject.InternalOrderStatus = Common.Enumerations.OrderExecutionStatus.AuctionDeleted.ToString();


                            // Removing and then adding leaves the entry holding the new
                            // AuctionDeleted model whether or not the key was there before. The
                            // deleted order therefore stays in memory instead of disappearing.
                            if ((MainWindowVM.AuctionOrderMemory).ContainsKey(orderObject.OrderKey_l))
                            {
                                (MainWindowVM.AuctionOrderMemory).Remove(orderObject.OrderKey_l);
                            }
                            if (!(MainWindowVM.AuctionOrderMemory).ContainsKey(orderObject.OrderKey_l))
                            {
                                (MainWindowVM.AuctionOrderMemory).Add(orderObject.OrderKey_l, orderObject);
                            }
                            
                        }
                    }
                    else
                    {
                        // for rejected orders
                        orderObject = CreateOrderObjectOnSuccess(oOrderReply);
                        orderObject.InternalOrderStatus = Common.Enumerations.OrderExecutionStatus.Deleted.ToString();
                    }
                    TakeActionOnReplyCode(orderObject, "D");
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
    }
}
