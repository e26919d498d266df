/*
 * Handles the stop-loss request of the personal download. Convert copies only the time, filler and
 * message tag into a new EOrderStopLossRequest. ProcessResponse hands the reply to the shared
 * routine in OrderRetStopPersonalDownload with message type 1097, which selects stop-loss
 * counters, StopExist status and the limit check.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.Processor.Order;
using System;


namespace CommonFrontEnd.Processor.Order
{
    public class OrderStopLossPersonalDownload : IOrderRequestProcessor, IPersonalProcessor
    {
        public EorderBaseRequest Convert(OrderNomralRequest oOrderRequest)
        {
            OrderNomralRequest oData = oOrderRequest;
            // Created before the try, so a null request still returns this object with default
            // fields after the error is logged.
            EOrderStopLossRequest oBufModel = new EOrderStopLossRequest();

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

                OrderRetStopPersonalDownload.ProcessRetStopandStopLossOrders(oEorderBaseReply, 1097);
            }
            catch (Exception e)
            {
                CommonFrontEnd.Common.ExceptionUtility.LogError(e, -1);
            }
        }

    }
    
}
