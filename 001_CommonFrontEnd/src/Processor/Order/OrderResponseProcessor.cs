/*
 * Routes incoming replies. Order replies go to whichever handler was given at construction, and
 * quote replies go straight to static QuoteEntryVM methods. Each constructor sets only one handler
 * field, so the caller must use the constructor that matches the ProcessResponse overload it will
 * call.
 */
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.ViewModel.Order;

namespace CommonFrontEnd.Processor.Order
{
    public class OrderResponseProcessor
    {
        private IProcessor _Processor;
        private IOrderRsProcessor _OrderRsProcessor;
        
        public OrderResponseProcessor(IProcessor Processor)
        {
            this._Processor = Processor;
        }

        public OrderResponseProcessor(IOrderRsProcessor Processor)
        {
            this._OrderRsProcessor = Processor;
        }
        
        public void ProcessResponse(OrderModel oOrderModel)
        {
            this._Processor.ProcessResponse(oOrderModel);
        }

        public void ProcessResponse(EorderBaseReply oEorderBaseReply)
        {
            // A null reply is ignored rather than passed on to the handler.
            if (oEorderBaseReply != null)
            {
                this._OrderRsProcessor.ProcessOrderResponse(oEorderBaseReply);
            }
        }

        public void ProcessResponse(EQuoteOrderReply obj)
        {
            QuoteEntryVM.UpdateDataonResponse(obj);
        }
        public void ProcessResponse(EQuoteRejectionResponse obj)
        {
            QuoteEntryVM.QuoteRejectionResponse(obj);
        }
        public void ProcessResponse(EQuoteMassCancellationUMS obj)
        {
            QuoteEntryVM.QuoteMassCancellationResponse(obj);
        }


    }
}
