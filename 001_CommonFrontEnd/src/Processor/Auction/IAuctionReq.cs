/*
 * Holds two auction contracts: one handles an EAuctionOrderBaseReply, and the other builds an
 * EAuctionOrderBaseRequest from a message type string.
 */
using System;
using CommonFrontEnd.Model.ETIMessageStructure;

namespace CommonFrontEnd.Processor.Auction
{
    public interface IAuctionReply
    {
        void ProcessAuctionResponse(EAuctionOrderBaseReply oOrderReply);
    }
    public interface IAuctionReq
    {
        EAuctionOrderBaseRequest ConvertAuctionRequest(String MsgType);
    }
}
