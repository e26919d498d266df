// Stand-in server (TradingServer.cs): the auction and the odd-lot book. It holds the offers members
// enter for each auction scrip, changes and removes them on request and answers each request with
// the reply the program's auction processors read (offer id, reply code and text, time). It keeps
// the odd-lot orders entered, and answers the odd-lot query with the bids and offers of the scrip.
using System;
using System.Collections.Generic;
using System.Linq;
using CommonFrontEnd.Model.ETIMessageStructure;

namespace TradingServer
{
    public class AuctionOffer
    {
        public int OfferId;
        public int MemberId;
        public int TraderId;
        public int ScripCode;
        public int Qty;
        public int Rate;
        public string ClientId;
        public string DelvType;
    }

    public class OddLotOrder
    {
        public long OrderId;
        public string Side;
        public int ScripCode;
        public int Qty;
        public int Rate;
        public string ClientId;
    }

    public partial class TradingServer
    {
        private static readonly bool AuctionHandlers =
            Handle(10001, (session, request, tag) => session.Server.AddOffer(session, (EADDOrderRequest)request, tag)) &&
            Handle(10002, (session, request, tag) => session.Server.ModifyOffer(session, (EUpdateOrderRequest)request, tag)) &&
            Handle(10003, (session, request, tag) => session.Server.DeleteOffer(session, (EDeleteOrderRequest)request, tag)) &&
            Handle(20001, (session, request, tag) => session.Server.AddOddLotBuy(session, (EAddOddBuyOrderRequest)request, tag)) &&
            Handle(20002, (session, request, tag) => session.Server.AddOddLotSell(session, (EAddOddSellOrderRequest)request, tag)) &&
            Handle(20010, (session, request, tag) => session.Server.QueryOddLotBook(session, (EOddLotQueryRequest)request, tag));

        /// <summary>
        /// The offers held, by offer id.
        /// </summary>
        public readonly Dictionary<int, AuctionOffer> Offers = new Dictionary<int, AuctionOffer>();
        private int _lastOfferId;

        private static string CheckOffer(int qty, int rate)
        {
            if (qty <= 0)
                return "Invalid offer quantity";
            if (rate <= 0)
                return "Invalid offer rate";
            return null;
        }

        private AuctionOffer OwnOffer(Session session, int offerId, int scripCode)
        {
            AuctionOffer offer;
            lock (Offers)
                return Offers.TryGetValue(offerId, out offer) && offer.ScripCode == scripCode && offer.MemberId == session.MemberId && offer.TraderId == session.TraderId ? offer : null;
        }

        private void AddOffer(Session session, EADDOrderRequest request, uint tag)
        {
            DateTime now = DateTime.Now;
            var reply = new EADDOrderReply { MsgTag_l = request.MsgTag_l, AUDCode = "A", Day_c = now.Day.ToString(), Month_c = now.Month.ToString(), Year_c = now.Year.ToString(), Hour_c = now.Hour.ToString(), Minute_c = now.Minute.ToString(), Second_c = now.Second.ToString() };
            string error = session.LoggedOn ? CheckOffer(request.Qty_l, request.Rate_l) : "Not logged on";
            if (error != null)
            {
                reply.ReplyCode_s = Rejected;
                reply.ReplyText_ca = error;
                session.Send(reply, tag);
                return;
            }
            var offer = new AuctionOffer { MemberId = session.MemberId, TraderId = session.TraderId, ScripCode = request.ScripCode_l, Qty = request.Qty_l, Rate = request.Rate_l, ClientId = request.ClientId_ca, DelvType = request.DelvType_ca };
            lock (Offers)
            {
                offer.OfferId = ++_lastOfferId;
                Offers[offer.OfferId] = offer;
            }
            reply.ReplyCode_s = Accepted;
            reply.XActionId_l = offer.OfferId;
            reply.ReplyText_ca = string.Format("Offer {0} added: {1} @ {2:0.00}", offer.OfferId, offer.Qty, offer.Rate / 100.0);
            session.Send(reply, tag);
        }

        private void ModifyOffer(Session session, EUpdateOrderRequest request, uint tag)
        {
            DateTime now = DateTime.Now;
            var reply = new EUpdateOrderReply { MsgTag_l = request.MsgTag_l, XActionId_l = request.OfferId_l, Day_c = now.Day.ToString(), Month_c = now.Month.ToString(), Year_c = now.Year.ToString(), Hour_c = now.Hour.ToString(), Minute_c = now.Minute.ToString(), Second_c = now.Second.ToString() };
            AuctionOffer offer = OwnOffer(session, request.OfferId_l, request.ScripCode_l);
            string error = offer == null ? "Offer not found" : CheckOffer(request.Qty_l, request.Rate_l);
            if (error != null)
            {
                reply.ReplyCode_s = Rejected;
                reply.ReplyText_ca = error;
                session.Send(reply, tag);
                return;
            }
            lock (Offers)
            {
                offer.Qty = request.Qty_l;
                offer.Rate = request.Rate_l;
                offer.ClientId = request.ClientId_ca;
            }
            reply.ReplyCode_s = Accepted;
            reply.ReplyText_ca = string.Format("Offer {0} modified: {1} @ {2:0.00}", offer.OfferId, offer.Qty, offer.Rate / 100.0);
            session.Send(reply, tag);
        }

        private void DeleteOffer(Session session, EDeleteOrderRequest request, uint tag)
        {
            DateTime now = DateTime.Now;
            var reply = new EDeleteOrderReply { MsgTag_l = request.MsgTag_l, XActionId_l = request.XActionId_l, Day_c = now.Day.ToString(), Month_c = now.Month.ToString(), Year_c = now.Year.ToString(), Hour_c = now.Hour.ToString(), Minute_c = now.Minute.ToString(), Second_c = now.Second.ToString() };
            AuctionOffer offer = OwnOffer(session, request.XActionId_l, request.ScripCode_l);
            if (offer == null)
            {
                reply.ReplyCode_s = Rejected;
                reply.ReplyText_ca = "Offer not found";
                session.Send(reply, tag);
                return;
            }
            lock (Offers)
                Offers.Remove(offer.OfferId);
            reply.ReplyCode_s = Accepted;
            reply.ReplyText_ca = string.Format("Offer {0} deleted", offer.OfferId);
            session.Send(reply, tag);
        }

        #region Odd lot
        /// <summary>
        /// The odd-lot orders held, in the order they came.
        /// </summary>
        public readonly List<OddLotOrder> OddLotBook = new List<OddLotOrder>();
        private long _lastOddLotOrderId = 5000000;

        private OddLotOrder AddOddLot(Session session, string side, int scripCode, int qty, int rate, string clientId, out string error)
        {
            error = !session.LoggedOn ? "Not logged on" : qty <= 0 ? "Invalid quantity" : rate <= 0 ? "Invalid rate" : null;
            if (error != null)
                return null;
            var order = new OddLotOrder { Side = side, ScripCode = scripCode, Qty = qty, Rate = rate, ClientId = clientId };
            lock (OddLotBook)
            {
                order.OrderId = ++_lastOddLotOrderId;
                OddLotBook.Add(order);
            }
            return order;
        }

        private void AddOddLotBuy(Session session, EAddOddBuyOrderRequest request, uint tag)
        {
            DateTime now = DateTime.Now;
            string error;
            OddLotOrder order = AddOddLot(session, "B", request.ScripCode_l, request.Qty_l, request.Rate_l, request.ClientId_ca, out error);
            session.Send(new EAddOddBuyOrderReply
            {
                MsgTag_l = request.MsgTag_l, ReplyCode = order == null ? Rejected : Accepted, TransactionId_l = order == null ? 0 : order.OrderId,
                ReplyText_ca = error ?? "Odd lot buy order accepted", Day_c = now.Day.ToString(), Month_c = now.Month.ToString(), Year_c = now.Year.ToString(),
                Hour_c = now.Hour.ToString(), Minute_c = now.Minute.ToString(), Second_c = now.Second.ToString()
            }, tag);
        }

        private void AddOddLotSell(Session session, EAddOddSellOrderRequest request, uint tag)
        {
            DateTime now = DateTime.Now;
            string error;
            OddLotOrder order = AddOddLot(session, "S", request.ScripCode_l, request.Qty_l, request.Rate_l, request.ClientId_ca, out error);
            session.Send(new EAddOddSellOrderReply
            {
                MsgTag_l = request.MsgTag_l, ReplyCode = order == null ? Rejected : Accepted, TransactionId_l = order == null ? 0 : order.OrderId,
                ReplyText_ca = error ?? "Odd lot sell order accepted", Day_c = now.Day.ToString(), Month_c = now.Month.ToString(), Year_c = now.Year.ToString(),
                Hour_c = now.Hour.ToString(), Minute_c = now.Minute.ToString(), Second_c = now.Second.ToString()
            }, tag);
        }

        /// <summary>
        /// Answers the query, then sends the scrip's bids (best rate first) and offers (lowest first).
        /// </summary>
        private void QueryOddLotBook(Session session, EOddLotQueryRequest request, uint tag)
        {
            if (!session.LoggedOn)
            {
                session.Send(new EOddLotQueryReply { MsgTag_l = request.MsgTag_l, ReplyCode_s = Rejected, ReplyText_ca = "Not logged on" }, tag);
                return;
            }
            List<OddLotOrder> orders;
            lock (OddLotBook)
                orders = OddLotBook.Where(o => o.ScripCode == request.ScripCode_l).ToList();
            session.Send(new EOddLotQueryReply { MsgTag_l = request.MsgTag_l, ReplyCode_s = Accepted, ReplyText_ca = "Odd lot market depth" }, tag);
            foreach (string side in new[] { "B", "S" })
            {
                var entries = orders.Where(o => o.Side == side).OrderBy(o => side == "B" ? -o.Rate : o.Rate).ThenBy(o => o.OrderId)
                    .Select(o => new EBESTODDLOT_ST { OrderId_l = o.OrderId, Qty_l = o.Qty, Rate_l = o.Rate }).ToList();
                session.Send(new EBESTODDLOTUMS { ScripCode_l = request.ScripCode_l, MsgTag_l = request.MsgTag_l, NoOfRecs_s = entries.Count, Type_c = side, lstBESTODDLOT_ST = entries }, tag);
            }
        }
        #endregion
    }
}
