/*
 * Builds the ETI trade query for the auction trade download, carrying over only the caller's
 * message tag.
 */
using CommonFrontEnd.Model.Auction;
using CommonFrontEnd.Model.ETIMessageStructure;
using System;

namespace CommonFrontEnd.Processor.Auction
{
    public class AuctionTradePersonalDownload : IRequestProcessor
    {
        public EAuctionBaseTradeRequest Convert(AuctionBaseTradeRequest oBaseTradeRequest)
        {
            ETradeQueryRequest oTradeQueryReq = new ETradeQueryRequest();
            // The input must be an AucTradeQueryRequest: for any other type the cast yields null,
            // and the next line throws.
            AucTradeQueryRequest oBaseRequest = oBaseTradeRequest as AucTradeQueryRequest;
            oTradeQueryReq.MsgTag_l = oBaseRequest.MsgTag_l;
        
            return oTradeQueryReq;
        }
    }
}
