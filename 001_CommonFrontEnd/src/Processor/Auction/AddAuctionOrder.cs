/*
 * Builds add-order requests for an auction and handles their replies. ConvertRequest puts a fresh
 * message tag on the model, records the model in the dummy order memory under that tag, and only
 * then converts it to an EADDOrderRequest. ProcessOrderResponse turns the exchange reply into an
 * AuctionOrderModel. Accepted orders are stored in MainWindowVM.AuctionOrderMemory by OrderKey_l,
 * rejected ones are marked Deleted, and every non-null reply goes on to TakeActionOnReplyCode.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.Auction;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.ViewModel;
using System;
using System.Linq;
using System.Windows;

namespace CommonFrontEnd.Processor.Auction
{


    public class AddAuctionOrder : AuctionOrderBaseProcessor, IOrderRsProcessor, IAuctionOrderRqProcessor
    {
       
        public EAuctionOrderBaseRequest ConvertRequest(CommonFrontEnd.Model.Auction.AuctionOrderModel oOrderModel)
        {
            EAuctionOrderBaseRequest oEOrderBaseRequest = null;
            try
            {
                // The tag must be set first because it is both the dummy-memory key and the value
                // that Convert copies into MsgTag_l.
                oOrderModel.MessageTag = GetOrderMessageTag();

                if (AuctionAddInDummyOrderMemory(oOrderModel.MessageTag, oOrderModel))
                {
                    oEOrderBaseRequest = Convert(oOrderModel);
                }
                else
                {
                    // When the insert fails, no request is built and null is returned, so the
                    // caller gets nothing to send.
                    MessageBox.Show("Failed to add order in order memory");
                }
            }
            catch (Exception exc)
            {
                // Any exception is logged and null is returned, including one from converting the
                // tag to Int32 in Convert.
                ExceptionUtility.LogError(exc);
            }
            finally
            {

            }
            return oEOrderBaseRequest;
        }

        public EAuctionOrderBaseRequest Convert(CommonFrontEnd.Model.Auction.AuctionOrderModel omodel)
        {
            EADDOrderRequest RequestOrderAuction = null;
            // A null model gives a null request rather than an exception.
            if (omodel != null)
            {
                RequestOrderAuction = new EADDOrderRequest();
                RequestOrderAuction.ScripCode_l = omodel.ScripCode_l;
                RequestOrderAuction.MsgTag_l =System.Convert.ToInt32(omodel.MessageTag);
                RequestOrderAuction.Qty_l = omodel.OfferQty_l;
                RequestOrderAuction.Rate_l = omodel.OfferRate_l;
                RequestOrderAuction.OfferId_l =System.Convert.ToInt32(omodel.OfferId_l);
                RequestOrderAuction.ClientId_ca = omodel.ClientId_ca;
                // The notice number comes from the shared auction details singleton, not from the
                // model.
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

                    // Only reply code 0 counts as booked. If the reply is not an EADDOrderReply,
                    // the cast yields null, and the exception that follows is logged by the catch
                    // below.
                    if (new int[] { 0 }.Any(x => x == (oOrderReply as EADDOrderReply).ReplyCode_s))
                    {
                        // for booked orders
                        orderObject = CreateOrderObjectOnSuccess(oOrderReply);
                        if (orderObject.ReplyCode_s == 0)
                        {
                            orderObject.InternalOrderStatus = Common.Enumerations.OrderExecutionStatus.AuctionExists.ToString();
                            // A key that is already present is left as it is, so a repeated reply
                            // does not replace the stored order.
                            if (!MainWindowVM.AuctionOrderMemory.ContainsKey(orderObject.OrderKey_l))
                            {
                                (MainWindowVM.AuctionOrderMemory).Add(orderObject.OrderKey_l, orderObject);
                            }
                            
                        }
                    }
                    else
                    {
                        //for rejected orders
                        orderObject = CreateOrderObjectOnSuccess(oOrderReply);
                        orderObject.InternalOrderStatus = Common.Enumerations.OrderExecutionStatus.Deleted.ToString();
                    }
                    TakeActionOnReplyCode(orderObject, "A");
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
