/*
 * Holds one handler, chosen by the constructor used, and forwards each non-null reply to it,
 * logging any exception. Only the field for that constructor is set, so the other Process method
 * finds its handler null and its exception is caught and logged.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.ETIMessageStructure;
using System;

namespace CommonFrontEnd.Processor.Order
{
    public class OrderUMSProcessor
    {
        private IAuctionUMSProcessor _AuctionUMSProcessor;
        private IOrderUMSProcessor _OrderUMSProcessor;

        /// <summary>
        /// Builds a dispatcher for order replies; only ProcessOrderUMS has a handler.
        /// </summary>
        public OrderUMSProcessor(IOrderUMSProcessor _Processor)
        {
            _OrderUMSProcessor = _Processor;
        }

        /// <summary>
        /// Builds a dispatcher for auction replies; only ProcessAuctionUMS has a handler.
        /// </summary>
        public OrderUMSProcessor(IAuctionUMSProcessor _Processor)
        {
            _AuctionUMSProcessor = _Processor;
        }
        public void ProcessOrderUMS(EorderBaseReply oEorderBaseReply)
        {
            try
            {
                if (oEorderBaseReply != null)
                {
                    _OrderUMSProcessor.ProcessOrderResponseUMS(oEorderBaseReply);
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
        }

        public void ProcessAuctionUMS(EorderBaseReply oEorderBaseReply)
        {
            try
            {
                if (oEorderBaseReply != null)
                {
                    _AuctionUMSProcessor.ProcessAuctionResponseUMS(oEorderBaseReply);
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
        }
    }
}
