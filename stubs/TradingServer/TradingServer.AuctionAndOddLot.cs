// Stand-in server (TradingServer.cs): the auction and the odd-lot book. The auction of the day and
// its scrips (quantity wanted, market lot, floor and ceiling) come from Auction.ini. It holds the
// offers members enter for each auction scrip, changes and removes them on request and answers each
// request with the reply the program's auction processors read (offer id, reply code and text,
// time). It answers the scrip download, the trader's pending offers, the market info of a scrip
// (best offers, cut-off rate, cumulative quantity) and the trade query from what it holds. When the
// offers of a scrip cover its auction quantity, the lowest offers (first come first at equal rates)
// are executed at their rates and each trader is sent his trades. It keeps the odd-lot orders
// entered with their traders, answers the odd-lot query with the bids and offers of the scrip, and
// lets a trader grab an odd-lot order of the other side, which trades with its owner.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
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
        public DateTime Time;
    }

    public class AuctionScrip
    {
        public int ScripCode;
        public string ScripId;
        public string ScripName;
        public string Group;
        /// <summary>
        /// The quantity the auction still wants; 0 once its offers have been executed.
        /// </summary>
        public int AuctionQty;
        public int MktLot;
        public short Tick;
        public int ClosingRate;
        public int FloorPrice;
        public int CeilPrice;
        public int LastTradeRate;
    }

    public class AuctionTrade
    {
        public int MemberId;
        public int TraderId;
        public int ScripCode;
        public int OfferId;
        public int Rate;
        public int Qty;
        public string ClientId;
        public string DelvType;
        public DateTime Time;
    }

    public class OddLotOrder
    {
        public int MemberId;
        public int TraderId;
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
            Handle(10004, (session, request, tag) => session.Server.QueryAuctionTrades(session, (ETradeQueryRequest)request, tag)) &&
            Handle(10008, (session, request, tag) => session.Server.QueryPendingOffers(session, (EPendingOrderRequest)request, tag)) &&
            Handle(10011, (session, request, tag) => session.Server.SendAuctionScrips(session, tag)) &&
            Handle(2222, (session, request, tag) => session.Server.AuctionMarketInfo(session, (EAuctionMarketInfoRequest)request, tag)) &&
            Handle(20001, (session, request, tag) => session.Server.AddOddLotBuy(session, (EAddOddBuyOrderRequest)request, tag)) &&
            Handle(20002, (session, request, tag) => session.Server.AddOddLotSell(session, (EAddOddSellOrderRequest)request, tag)) &&
            Handle(20010, (session, request, tag) => session.Server.QueryOddLotBook(session, (EOddLotQueryRequest)request, tag)) &&
            Handle(20015, (session, request, tag) => session.Server.GrabSell(session, (EOddLotSellGrabRequest)request, tag)) &&
            Handle(20016, (session, request, tag) => session.Server.GrabBuy(session, (EOddLotGrabRequest)request, tag));

        /// <summary>
        /// The offers held, by offer id.
        /// </summary>
        public readonly Dictionary<int, AuctionOffer> Offers = new Dictionary<int, AuctionOffer>();
        private int _lastOfferId;

        private string CheckOffer(int scripCode, int qty, int rate)
        {
            AuctionScrip scrip;
            if (!AuctionScrips.TryGetValue(scripCode, out scrip))
                return "Scrip not in auction";
            if (scrip.AuctionQty <= 0)
                return "Auction completed";
            if (qty <= 0 || qty % scrip.MktLot != 0)
                return "Invalid offer quantity";
            if (qty > scrip.AuctionQty)
                return "Offer quantity exceeds auction quantity";
            if (rate <= 0 || rate % scrip.Tick != 0)
                return "Invalid offer rate";
            if (rate < scrip.FloorPrice || rate > scrip.CeilPrice)
                return "Offer rate outside floor and ceiling";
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
            string error = session.LoggedOn ? CheckOffer(request.ScripCode_l, request.Qty_l, request.Rate_l) : "Not logged on";
            if (error != null)
            {
                reply.ReplyCode_s = Rejected;
                reply.ReplyText_ca = error;
                session.Send(reply, tag);
                return;
            }
            var offer = new AuctionOffer { MemberId = session.MemberId, TraderId = session.TraderId, ScripCode = request.ScripCode_l, Qty = request.Qty_l, Rate = request.Rate_l, ClientId = request.ClientId_ca, DelvType = request.DelvType_ca, Time = now };
            lock (Offers)
            {
                offer.OfferId = ++_lastOfferId;
                Offers[offer.OfferId] = offer;
            }
            reply.ReplyCode_s = Accepted;
            reply.XActionId_l = offer.OfferId;
            reply.ReplyText_ca = string.Format("Offer {0} added: {1} @ {2:0.00}", offer.OfferId, offer.Qty, offer.Rate / 100.0);
            session.Send(reply, tag);
            RunAuction(offer.ScripCode);
        }

        private void ModifyOffer(Session session, EUpdateOrderRequest request, uint tag)
        {
            DateTime now = DateTime.Now;
            var reply = new EUpdateOrderReply { MsgTag_l = request.MsgTag_l, XActionId_l = request.OfferId_l, Day_c = now.Day.ToString(), Month_c = now.Month.ToString(), Year_c = now.Year.ToString(), Hour_c = now.Hour.ToString(), Minute_c = now.Minute.ToString(), Second_c = now.Second.ToString() };
            AuctionOffer offer = OwnOffer(session, request.OfferId_l, request.ScripCode_l);
            string error = offer == null ? "Offer not found" : CheckOffer(request.ScripCode_l, request.Qty_l, request.Rate_l);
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
            RunAuction(offer.ScripCode);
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

        #region Auction scrips, market info and trades
        private Dictionary<int, AuctionScrip> _auctionScrips;
        private string _noticeNo;
        private short _auctionNo;
        private short _settlementNo;

        /// <summary>
        /// The scrips of the day's auction (Auction.ini [Scrips]), by scrip code.
        /// </summary>
        public Dictionary<int, AuctionScrip> AuctionScrips
        {
            get { return LazyInitializer.EnsureInitialized(ref _auctionScrips, ReadAuction); }
        }

        /// <summary>
        /// The auction trades made, in order.
        /// </summary>
        public readonly List<AuctionTrade> AuctionTrades = new List<AuctionTrade>();

        private Dictionary<int, AuctionScrip> ReadAuction()
        {
            string name = Setting("Files.Auction", "Auction.ini");
            string file = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(_usersFile)), name);
            if (!File.Exists(file))
                file = Path.Combine(AppContext.BaseDirectory, name);
            var scrips = new Dictionary<int, AuctionScrip>();
            ReadIni(file, (section, key, value) =>
            {
                if (section == "Auction" && key == "NoticeNo")
                    _noticeNo = value;
                else if (section == "Auction" && key == "AuctionNo")
                    _auctionNo = short.Parse(value);
                else if (section == "Auction" && key == "SettlementNo")
                    _settlementNo = short.Parse(value);
                else if (section == "Scrips")
                {
                    string[] f = value.Split(',');
                    scrips[int.Parse(key)] = new AuctionScrip
                    {
                        ScripCode = int.Parse(key), ScripId = f[0], ScripName = f[1], Group = f[2], AuctionQty = int.Parse(f[3]), MktLot = int.Parse(f[4]),
                        Tick = short.Parse(f[5]), ClosingRate = int.Parse(f[6]), FloorPrice = int.Parse(f[7]), CeilPrice = int.Parse(f[8])
                    };
                }
            });
            return scrips;
        }

        /// <summary>
        /// The auction download: the scrips of the auction with their quantities and rates.
        /// </summary>
        private void SendAuctionScrips(Session session, uint tag)
        {
            var scrips = AuctionScrips.Values.OrderBy(s => s.ScripCode).Select(s => (object)new EScripDetailUMSGRP
            {
                ScripCode_l = s.ScripCode, CutOffRate_l = s.CeilPrice, ClosingRate_l = s.ClosingRate, FloorPrice_l = s.FloorPrice, AuctionQty_l = s.AuctionQty,
                MktLot_l = s.MktLot, Tick_s = s.Tick, ScripId_ca = s.ScripId, ScripName_ca = s.ScripName, GroupName_c = s.Group
            }).ToList();
            session.Send(new EScripDetailUMS { MsgTag_l = (int)tag, NoOfRecords_l = scrips.Count, AucNo_s = _auctionNo, SettlementNo_s = _settlementNo, NoticeNo_ca = _noticeNo, lstScripDetailUMSGRP = scrips }, tag);
        }

        /// <summary>
        /// The market info of an auction scrip: its five best (lowest) offer rates with their
        /// quantities, the cumulative quantity offered and the cut-off rate, the rate of the offer
        /// that covers the auction quantity (or the highest offered while it is not covered).
        /// </summary>
        private void AuctionMarketInfo(Session session, EAuctionMarketInfoRequest request, uint tag)
        {
            var reply = new EAuctionMarketInfoReply { MsgTag_l = request.MsgTag_l, ScripCode_l = request.ScripCodes_la, NoticeNo_ca = _noticeNo, AuctionNo_s = _auctionNo };
            AuctionScrip scrip;
            if (!session.LoggedOn || !AuctionScrips.TryGetValue(request.ScripCodes_la, out scrip))
            {
                reply.ReplyCode_s = Rejected;
                reply.ReplyText_ca = session.LoggedOn ? "Scrip not in auction" : "Not logged on";
                reply.lstBESTOFFERRATE = new List<object>();
                session.Send(reply, tag);
                return;
            }
            List<AuctionOffer> offers;
            lock (Offers)
                offers = Offers.Values.Where(o => o.ScripCode == scrip.ScripCode).OrderBy(o => o.Rate).ThenBy(o => o.OfferId).ToList();
            var levels = offers.GroupBy(o => o.Rate).Select(g => new EBESTOFFERRATE { OfferRate_l = g.Key, OfferQty_l = g.Sum(o => (long)o.Qty) }).Take(5).ToList();
            int cutOff = 0;
            long cumulative = 0;
            foreach (AuctionOffer offer in offers)
            {
                cumulative += offer.Qty;
                if (cutOff == 0 || cumulative - offer.Qty < scrip.AuctionQty)
                    cutOff = offer.Rate;
            }
            reply.ReplyCode_s = Accepted;
            reply.ReplyText_ca = "Auction market info";
            reply.NoOfRecs_s = (short)levels.Count;
            reply.AucQty_l = scrip.AuctionQty;
            reply.CeilPrice_l = scrip.CeilPrice;
            reply.FloorPrice_l = scrip.FloorPrice;
            reply.CutOffRate_l = cutOff;
            reply.LTradePrice_l = scrip.LastTradeRate;
            reply.CummQty_l = cumulative;
            reply.lstBESTOFFERRATE = levels.Cast<object>().Concat(Enumerable.Range(0, 5 - levels.Count).Select(i => (object)new EBESTOFFERRATE())).ToList();
            session.Send(reply, tag);
        }

        /// <summary>
        /// Executes the auction of a scrip once its offers cover the quantity wanted: lowest rates
        /// first, then the earliest offers; each offer trades at its own rate, the last one may in
        /// part. The traders logged on are sent their trades.
        /// </summary>
        private void RunAuction(int scripCode)
        {
            AuctionScrip scrip;
            if (!AuctionScrips.TryGetValue(scripCode, out scrip))
                return;
            var trades = new List<AuctionTrade>();
            lock (Offers)
            {
                var offers = Offers.Values.Where(o => o.ScripCode == scripCode).OrderBy(o => o.Rate).ThenBy(o => o.OfferId).ToList();
                if (scrip.AuctionQty <= 0 || offers.Sum(o => (long)o.Qty) < scrip.AuctionQty)
                    return;
                DateTime now = DateTime.Now;
                foreach (AuctionOffer offer in offers)
                {
                    int qty = Math.Min(offer.Qty, scrip.AuctionQty);
                    trades.Add(new AuctionTrade { MemberId = offer.MemberId, TraderId = offer.TraderId, ScripCode = scripCode, OfferId = offer.OfferId, Rate = offer.Rate, Qty = qty, ClientId = offer.ClientId, DelvType = offer.DelvType, Time = now });
                    offer.Qty -= qty;
                    scrip.AuctionQty -= qty;
                    scrip.LastTradeRate = offer.Rate;
                    if (offer.Qty == 0)
                        Offers.Remove(offer.OfferId);
                    if (scrip.AuctionQty == 0)
                        break;
                }
            }
            lock (AuctionTrades)
                AuctionTrades.AddRange(trades);
            foreach (var byTrader in trades.GroupBy(t => Tuple.Create(t.MemberId, t.TraderId)))
            {
                var details = byTrader.Select(t => (object)new ED_AUCTRADEDETAILS
                {
                    TraderId_l = t.TraderId, ScripCode_l = t.ScripCode, OfferId_l = t.OfferId, Rate_l = t.Rate, ExecQty_l = t.Qty, Day_c = t.Time.Day.ToString(),
                    Month_c = t.Time.Month.ToString(), Year_c = t.Time.Year.ToString(), Hour_c = t.Time.Hour.ToString(), Minute_c = t.Time.Minute.ToString(),
                    Second_c = t.Time.Second.ToString(), Delvtype_ca = t.DelvType, ClientId_ca = t.ClientId, NoticeNo = _noticeNo, AuctionNo_s = _auctionNo
                }).ToList();
                foreach (Session trader in Sessions(ServerKind.Exchange).Where(s => s.LoggedOn && s.MemberId == byTrader.Key.Item1 && s.TraderId == byTrader.Key.Item2))
                    trader.Send(new EOnlineTradeUMS { NoOfRecords_l = details.Count, lstD_AUCTRADEDETAILS = details }, 0);
            }
        }

        /// <summary>
        /// The trader's offers still pending (their quantity left).
        /// </summary>
        private void QueryPendingOffers(Session session, EPendingOrderRequest request, uint tag)
        {
            List<AuctionOffer> offers;
            lock (Offers)
                offers = session.LoggedOn ? Offers.Values.Where(o => o.MemberId == session.MemberId && o.TraderId == session.TraderId).OrderBy(o => o.OfferId).ToList() : new List<AuctionOffer>();
            var details = offers.Select(o => (object)new EAUCORDERDETAILS
            {
                ScripCode_l = o.ScripCode, OfferId_l = o.OfferId, Rate_l = o.Rate, Qty_l = o.Qty, Day_c = o.Time.Day.ToString(), Month_c = o.Time.Month.ToString(),
                Year_c = o.Time.Year.ToString(), Hour_c = o.Time.Hour.ToString(), Minute_c = o.Time.Minute.ToString(), Second_c = o.Time.Second.ToString(),
                Delvtype_ca = o.DelvType, ClientId_ca = o.ClientId
            }).ToList();
            session.Send(new EPendingOrderUMS { MsgTag_l = request.MsgTag_l, NoOfRecs_l = details.Count, lstEAUCORDERDETAILS = details }, tag);
        }

        /// <summary>
        /// The trader's auction trades of the day.
        /// </summary>
        private void QueryAuctionTrades(Session session, ETradeQueryRequest request, uint tag)
        {
            List<AuctionTrade> trades;
            lock (AuctionTrades)
                trades = session.LoggedOn ? AuctionTrades.Where(t => t.MemberId == session.MemberId && t.TraderId == session.TraderId).ToList() : new List<AuctionTrade>();
            var details = trades.Select(t => (object)new ETQ_AUCTRADEDETAILS
            {
                TraderId_l = t.TraderId, ScripCode_l = t.ScripCode, OfferId_l = t.OfferId, Rate_l = t.Rate, ExecQty_l = t.Qty, Day_c = t.Time.Day.ToString(),
                Month_c = t.Time.Month.ToString(), Year_c = t.Time.Year.ToString(), Hour_c = t.Time.Hour.ToString(), Minute_c = t.Time.Minute.ToString(),
                Second_c = t.Time.Second.ToString(), Delvtype_ca = t.DelvType, ClientId_ca = t.ClientId, NoticeNo = _noticeNo, AuctionNo_s = _auctionNo
            }).ToList();
            session.Send(new ETradeQueryUMS { MsgTag_l = request.MsgTag_l, NoOfRecords_l = details.Count, lstTQ_AUCTRADEDETAILS = details }, tag);
        }
        #endregion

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
            var order = new OddLotOrder { MemberId = session.MemberId, TraderId = session.TraderId, Side = side, ScripCode = scripCode, Qty = qty, Rate = rate, ClientId = clientId };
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
        /// A grab takes up (part of) an odd-lot order of the other side at its rate: a buy grab an
        /// offer, a sell grab a bid; the order's owner and the grabber each get the trade (type O,
        /// of the order grabbed). Returns the reply text; error is null when it is done.
        /// </summary>
        private string Grab(Session session, string side, int scripCode, long orderId, int qty, string clientId, int tag, out string error)
        {
            error = null;
            if (!session.LoggedOn)
                return error = "Not logged on";
            lock (OddLotBook)
            {
                OddLotOrder order = OddLotBook.FirstOrDefault(o => o.OrderId == orderId && o.ScripCode == scripCode && o.Side == side);
                if (order == null)
                    return error = "Odd lot order not found";
                if (qty <= 0 || qty > order.Qty)
                    return error = "Invalid grab quantity";
                order.Qty -= qty;
                if (order.Qty == 0)
                    OddLotBook.Remove(order);
                uint tradeId;
                lock (_book)
                    tradeId = ++_lastTradeId;
                RecordTrade(order.MemberId, order.TraderId, OddLotTrade(order, tradeId, qty, order.Side, session.MemberId, session.TraderId, order.ClientId, 0));
                RecordTrade(session.MemberId, session.TraderId, OddLotTrade(order, tradeId, qty, side == "S" ? "B" : "S", order.MemberId, order.TraderId, clientId, tag));
                return string.Format("Odd lot order {0} grabbed: {1} @ {2:0.00}", order.OrderId, qty, order.Rate / 100.0);
            }
        }

        private static ETraderTradeOnlineUMSGrp OddLotTrade(OddLotOrder order, uint tradeId, int qty, string buyOrSell, int oppMemberId, int oppTraderId, string clientId, int tag)
        {
            DateTime now = DateTime.Now;
            return new ETraderTradeOnlineUMSGrp
            {
                ScripCode = (uint)order.ScripCode, TradeId = tradeId, Rate = order.Rate, Qty = qty, OppMemberId = oppMemberId, OppTraderId = oppTraderId,
                Day = now.Day.ToString(), Month = now.Month.ToString(), Year = now.Year.ToString(), Hour = now.Hour.ToString(), Minute = now.Minute.ToString(),
                Second = now.Second.ToString(), ClientId = clientId, TransactionType = "O", BuyOrSell = buyOrSell, OrderTimeStamp = now.ToString("HH:mm:ss"),
                TransactionId = (ulong)order.OrderId, TransactionTag = (uint)tag,
            };
        }

        private void GrabBuy(Session session, EOddLotGrabRequest request, uint tag)
        {
            string error;
            string text = Grab(session, "S", request.ScripCode_l, request.OrderId_l, request.Qty_l, request.ClientId_ca, request.MsgTag_l, out error);
            session.Send(new EOddLotGrabReply { MsgTag_l = request.MsgTag_l, ReplyCode_s = error == null ? Accepted : Rejected, ReplyText_ca = text }, tag);
        }

        private void GrabSell(Session session, EOddLotSellGrabRequest request, uint tag)
        {
            string error;
            string text = Grab(session, "B", request.ScripCode_l, request.OrderId_l, request.Qty_l, request.ClientId_ca, request.MsgTag_l, out error);
            session.Send(new EOddLotSellGrabReply { MsgTag_l = request.MsgTag_l, ReplyCode_s = error == null ? Accepted : Rejected, ReplyText_ca = text }, tag);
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
