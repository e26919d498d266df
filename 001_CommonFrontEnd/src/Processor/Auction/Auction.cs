/*
 * Builds auction-level requests from a numeric message type, such as connection, scrip and
 * pending-order requests, and handles the connection reply. Each request it builds gets a new
 * message tag from the base processor.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.ETIMessageStructure;
using System;

namespace CommonFrontEnd.Processor.Auction
{
    public class Auction : AuctionOrderBaseProcessor, IAuctionReq, IAuctionReply
    {   
        public EAuctionOrderBaseRequest ConvertAuctionRequest(string MsgType)
        {   
            EAuctionOrderBaseRequest eauctionOrderBaseRequest = null;
            try
            {

                // Int32.Parse throws on a null or non-numeric type, and the catch logs it and
                // returns null. Type 10012 and any unlisted type also return null.
                switch (Int32.Parse(MsgType))
                {
                    case 10018: EAUCTIONCONNREQ eAUCTIONCONNREQ = new EAUCTIONCONNREQ();
                        eAUCTIONCONNREQ.MessageTag=GetOrderMessageTag();
                        eauctionOrderBaseRequest = eAUCTIONCONNREQ as EAuctionOrderBaseRequest; 
                        break;
                    case 10011 : EScripReqMsgREQ eScripReqMsgREQ= new EScripReqMsgREQ();
                        eScripReqMsgREQ.MessageTag = GetOrderMessageTag();
                        eauctionOrderBaseRequest = eScripReqMsgREQ as EAuctionOrderBaseRequest;
                        break;
                    case 10012:
                        break;

                    case 10008:
                        EPendingOrderRequest eauctionRMSPendingOrderReq = new EPendingOrderRequest();
                        eauctionRMSPendingOrderReq.MessageTag = GetOrderMessageTag();
                        // The pending-order request carries the auction number and notice number
                        // held in the shared auction details singleton.
                        eauctionRMSPendingOrderReq.AuctionNo_s = Global.UtilityAuctionDetails.GetInstance.AuctionNumber;
                        eauctionRMSPendingOrderReq.NoticeNo_c = Global.UtilityAuctionDetails.GetInstance.AuctionNoticeNo;
                        eauctionOrderBaseRequest = eauctionRMSPendingOrderReq;
                        break;
                    default:
                        eauctionOrderBaseRequest = null;
                        break;
                }
            }
            catch (Exception exc)
            {
                ExceptionUtility.LogError(exc);
            }
            return eauctionOrderBaseRequest;
        }

        public void ProcessAuctionResponse(EAuctionOrderBaseReply oOrderReply)
        {
            // The reply must be an EAUCTIONCONNREPLY. There is no try block here, so any other
            // type makes the cast yield null and reading ReplyCode_s throws to the caller.
            EAUCTIONCONNREPLY eauctionconnreply = new EAUCTIONCONNREPLY();
            eauctionconnreply = (object)oOrderReply as EAUCTIONCONNREPLY;
            if (eauctionconnreply.ReplyCode_s == 0)
            {
                // On reply code 0, a request processor is constructed around a new
                // AddAuctionOrder.
                AuctionOrderRequestProcessor AuctionRequestProcessor = new AuctionOrderRequestProcessor(new AddAuctionOrder());
            }
        }
       
    }
   
   
}
