/*
 * Handles the return-order request of the personal download. Convert copies only the time, filler
 * and message tag into a new EOrderRetRequest. ProcessResponse passes the reply to the shared
 * normal/return routine with message type 1170.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.Processor.Order;
using System;

namespace CommonFrontEnd.Processor.Order
{
    public class OrderRetPersonalDownload : IOrderRequestProcessor, IPersonalProcessor
    {
        public EorderBaseRequest Convert(OrderNomralRequest oOrderRequest)
        {
            OrderNomralRequest oData = oOrderRequest;
            // Created before the try, so a null request still returns this object with default
            // fields after the error is logged.
            EOrderRetRequest oBufModel = new EOrderRetRequest();
            try
            {
                oBufModel.Hour = oData.Hour;
                oBufModel.Minute = oData.Minute;
                oBufModel.Second = oData.Second;
                oBufModel.Filler = oData.Filler;
                oBufModel.MessageTag = oData.MessageTag;
            }
            catch (Exception e)
            {
                CommonFrontEnd.Common.ExceptionUtility.LogError(e, -1);
            }
            return oBufModel;
        }

        public void ProcessResponse(EorderBaseReply oEorderBaseReply)
        {
            try
            {
                OrderNormalPersonalDownload.ProcessNormalandRetOrders(oEorderBaseReply, 1170);
            }
            catch (Exception e)
            {
                CommonFrontEnd.Common.ExceptionUtility.LogError(e, -1);
            }
        }

    }
}
