/*
 * Routes member queries through injected strategy objects. The request processors turn a
 * BaseMemberQuery into an EBaseRequest with their converter (Convert, ConvertAuc or ConvertOddLot)
 * and hand the result to the SenderController singleton's CheckAvailableMemory. The response
 * processors pass an incoming EBaseRequest straight to their handler. Regular, auction and odd-lot
 * queries each get their own pair, so a caller picks the class matching the query kind and
 * supplies the matching interface implementation.
 */
using System;
using System.Text;
using CommonFrontEnd.Controller;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.Model.ETIMessageStructure;

namespace CommonFrontEnd.Processor.Order
{
    internal class MemberQueryRequestProcessor
    {
        /// <summary>
        /// Set only by the constructor, which accepts null without checking; a null processor
        /// surfaces as a NullReferenceException on the first ProcessRequest call.
        /// </summary>
        IRequestProcessor _Processor;
        public MemberQueryRequestProcessor(IRequestProcessor Processor)
        {
            _Processor = Processor;
        }

        public void ProcessRequest(BaseMemberQuery oBaseMemberQueryRequest)
        {
            // Conversion must finish before the send step, because CheckAvailableMemory receives
            // only the converted request and never the original query.
            EBaseRequest oEBaseRequest = _Processor.Convert(oBaseMemberQueryRequest);
            SenderController.GetInstance.CheckAvailableMemory(oEBaseRequest);
        }
    }

    /// <summary>
    /// Holds no state of its own beyond the handler, so every response is forwarded unchanged and
    /// any processing happens in the IResponseProcessor implementation.
    /// </summary>
    internal class MemberQueryResponseProcessor
    {
        IResponseProcessor _Processor;
        IOddLotBFResponseProcessor _processor;
        public MemberQueryResponseProcessor(IResponseProcessor Processor)
        {
            _Processor = Processor;
        }

        public void ProcessResponse(EBaseRequest oBaseMemberQuery)
        {
            _Processor.ProcessResponse(oBaseMemberQuery);
        }
    }

    internal class MemberQueryResponseProcessorOddLot
    {
        IOddLotBFResponseProcessor _processor;
        public MemberQueryResponseProcessorOddLot(IOddLotBFResponseProcessor Processor)
        {
            _processor = Processor;
        }

        /// <summary>
        /// Forwards to the handler's ProcessResponseBFResponse method, the only odd-lot variant
        /// here that uses IOddLotBFResponseProcessor instead of IOddLotResponseProcessor.
        /// </summary>
        public void ProcessResponseOdd(EBaseRequest oBaseMemberQuery)
        {
            _processor.ProcessResponseBFResponse(oBaseMemberQuery);
        }
    }
    internal class MemberAuctionQueryResponseProcessor
    {
        IAucResponseProcessor _Processor;
        public MemberAuctionQueryResponseProcessor(IAucResponseProcessor Processor)
        {
            _Processor = Processor;
        }

        public void ProcessResponseAuc(EBaseRequest oBaseMemberQuery)
        {
            _Processor.ProcessResponseAuc(oBaseMemberQuery);
        }
    }

    internal class MemberAuctionQueryRequestProcessor
    {
        IAuctRequestProcessor _Processor;
        public MemberAuctionQueryRequestProcessor(IAuctRequestProcessor Processor)
        {
            _Processor = Processor;
        }

        public void ProcessRequest(BaseMemberQuery oBaseMemberQueryRequest)
        {
            // Same flow as the regular request path, except that the auction converter's
            // ConvertAuc builds the outgoing request.
            EBaseRequest oEBaseRequest = _Processor.ConvertAuc(oBaseMemberQueryRequest);
            SenderController.GetInstance.CheckAvailableMemory(oEBaseRequest);
        }
    }

    internal class MemberOddLotQueryRequestProcessor
    {
        IOddLotRequestProcessor _Processor;
        public MemberOddLotQueryRequestProcessor(IOddLotRequestProcessor Processor)
        {
            _Processor = Processor;
        }

        public void ProcessRequest(BaseMemberQuery oBaseMemberQueryRequest)
        {
            EBaseRequest oEBaseRequest = _Processor.ConvertOddLot(oBaseMemberQueryRequest);
            SenderController.GetInstance.CheckAvailableMemory(oEBaseRequest);
        }
    }

    internal class MemberOddLotQueryResponseProcessor
    {
        IOddLotResponseProcessor _Processor;

        public MemberOddLotQueryResponseProcessor(IOddLotResponseProcessor Processor)
        {
            _Processor = Processor;
        }

        /// <summary>
        /// Odd-lot responses go to ProcessResponseOddLot on the IOddLotResponseProcessor handler.
        /// </summary>
        public void ProcessResponseOddLot(EBaseRequest oBaseMemberQuery)
        {
            _Processor.ProcessResponseOddLot(oBaseMemberQuery);
        }
    }
}
