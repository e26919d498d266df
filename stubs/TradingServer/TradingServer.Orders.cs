// Stand-in server (TradingServer.cs): the order book of the exchange. It answers order entry,
// modify and cancel (1025) with the reply the program's order processors handle, keeps each
// trader's orders, matches an order against the resting orders of the same scrip on the other
// side (price, then time) and sends both traders the trade, kills what an immediate-or-cancel
// order leaves unmatched (1857), turns what a market order that traded leaves into a limit order
// (1858), triggers waiting stop-loss orders
// when a trade reaches their trigger rate, returns pending orders of a scrip on the exchange's
// action (ReturnOrders), and sends the orders back in the personal download (1092, 1097, 1170,
// 1173). It keeps each trader's two-sided quotes (1040: add, modify, delete), whose sides trade
// like orders (trades of type Q), and cancels orders or quotes in a mass on the exchange's action
// (MassCancel, QuoteMassCancel).
using System;
using System.Collections.Generic;
using System.Linq;
using CommonFrontEnd.Model.ETIMessageStructure;

namespace TradingServer
{
    /// <summary>
    /// An order as the exchange holds it.
    /// </summary>
    public class ExchangeOrder
    {
        public int MemberId;
        public int TraderId;
        public long OrderId;
        public int ScripCode;
        public string BuyOrSell;
        public string OrderType;
        public int Rate;
        public int TriggerRate;
        public int PendingQty;
        public int RevealQty;
        public int TradedQty;
        public short Retention;
        public short CAClass;
        public string ClientId;
        public string CPCode;
        public uint MessageTag;
        public DateTime Time;
        /// <summary>Pending, StopLoss (waiting for its trigger), Executed, Cancelled, Returned.</summary>
        public string State;
    }

    public partial class TradingServer
    {
        public const short OrderRejected = 1;
        /// <summary>Retention of an immediate-or-cancel order (the program's RetType: EOD, EOS, IOC).</summary>
        public const short ImmediateOrCancel = 2;
        private const int MarketRate = int.MinValue;

        public const string Pending = "Pending";
        public const string StopLoss = "StopLoss";
        public const string Executed = "Executed";
        public const string Cancelled = "Cancelled";
        public const string Returned = "Returned";

        private static readonly bool OrderHandlers =
            Handle(1025, (session, request, tag) => session.Server.OrderEntry(session, (EOrderRequest)request, tag)) &&
            Handle(1092, (session, request, tag) => session.Server.OrderDownload(session, 1092, tag)) &&
            Handle(1170, (session, request, tag) => session.Server.OrderDownload(session, 1170, tag)) &&
            Handle(1097, (session, request, tag) => session.Server.OrderDownload(session, 1097, tag)) &&
            Handle(1173, (session, request, tag) => session.Server.OrderDownload(session, 1173, tag)) &&
            Handle(1040, (session, request, tag) => session.Server.QuoteEntry(session, (EQuoteOrderRequest)request, tag));

        private readonly object _book = new object();
        private readonly List<ExchangeOrder> _orders = new List<ExchangeOrder>();
        private long _lastOrderId = 1000000;
        private uint _lastTradeId = 5000;

        /// <summary>
        /// The orders of one trader, as the exchange holds them.
        /// </summary>
        public List<ExchangeOrder> OrdersOf(int memberId, int traderId)
        {
            lock (_book)
                return _orders.Where(o => o.MemberId == memberId && o.TraderId == traderId).ToList();
        }

        #region Entry, modify, cancel
        private void OrderEntry(Session session, EOrderRequest request, uint tag)
        {
            lock (_book)
            {
                switch (request.AUDCode)
                {
                    case "A":
                        AddOrder(session, request, tag);
                        break;
                    case "U":
                        ModifyOrder(session, request, tag);
                        break;
                    case "D":
                        CancelOrder(session, request, tag);
                        break;
                    default:
                        session.Send(Reply(request, tag, OrderRejected, "Invalid order action " + request.AUDCode, 0), tag);
                        break;
                }
                ShowBook(request.ScripCode);
            }
        }

        private void AddOrder(Session session, EOrderRequest request, uint tag)
        {
            string error = CheckOrder(session, request);
            if (error != null)
            {
                session.Send(Reply(request, tag, OrderRejected, error, 0), tag);
                return;
            }
            var order = new ExchangeOrder
            {
                MemberId = session.MemberId,
                TraderId = session.TraderId,
                OrderId = ++_lastOrderId,
                ScripCode = request.ScripCode,
                BuyOrSell = request.BuyOrSell,
                OrderType = request.OrdType,
                Rate = request.Rate,
                TriggerRate = request.TriggeredRate,
                PendingQty = request.Qty,
                RevealQty = request.RevealQty,
                Retention = request.Retention,
                CAClass = request.CAClass,
                ClientId = request.ClientId,
                CPCode = request.CPcode,
                MessageTag = tag,
                Time = DateTime.Now,
                State = request.OrdType == "P" ? StopLoss : Pending,
            };
            _orders.Add(order);
            if (RiskReductionEntry(session, request, order, tag))
                return;
            session.Send(Reply(request, tag, 0, "Order Added", order.OrderId, order), tag);
            if (order.State == Pending)
            {
                Match(order);
                KillImmediateOrCancel(order);
                ConvertMarketRemainder(order);
            }
        }

        /// <summary>
        /// What a market order that traded leaves stays in the book as a limit order at the rate
        /// it last traded at, and its trader is told.
        /// </summary>
        private void ConvertMarketRemainder(ExchangeOrder order)
        {
            if (order.State != Pending || order.OrderType != "G" || order.TradedQty == 0)
                return;
            order.Rate = TradesOf(order.MemberId, order.TraderId).Where(t => t.TransactionId == (ulong)order.OrderId).Select(t => t.Rate).Last();
            order.OrderType = "L";
            SendTo(order.MemberId, order.TraderId, new EMarketOrderUMS { MessageType = 1858, ScripCode = order.ScripCode, OrderId = order.OrderId, OrderTag = (int)order.MessageTag, CnvtdRate = order.Rate });
        }

        /// <summary>
        /// An immediate-or-cancel order does not rest in the book: what its matching left is
        /// killed and its trader told.
        /// </summary>
        private void KillImmediateOrCancel(ExchangeOrder order)
        {
            if (order.Retention != ImmediateOrCancel || order.State != Pending || order.PendingQty == 0)
                return;
            int killed = order.PendingQty;
            order.PendingQty = 0;
            order.State = order.TradedQty > 0 ? Executed : Cancelled;
            SendTo(order.MemberId, order.TraderId, new EIOCCancelOrderUMS { MessageType = 1857, ScripCode = order.ScripCode, OrderId = order.OrderId, KilledQty = killed });
        }

        private void ModifyOrder(Session session, EOrderRequest request, uint tag)
        {
            ExchangeOrder order = Find(session, request.OrderId);
            string error = order == null ? "Order does not exist" : order.State != Pending && order.State != StopLoss ? "Order is " + order.State.ToLower() : CheckOrder(session, request);
            if (error != null)
            {
                session.Send(Reply(request, tag, OrderRejected, error, request.OrderId), tag);
                return;
            }
            order.Rate = request.Rate;
            order.TriggerRate = request.TriggeredRate;
            order.PendingQty = request.Qty;
            order.RevealQty = request.RevealQty;
            order.Retention = request.Retention;
            order.Time = DateTime.Now;
            session.Send(Reply(request, tag, 0, "Order Updated", order.OrderId, order), tag);
            if (order.State == Pending)
                Match(order);
        }

        private void CancelOrder(Session session, EOrderRequest request, uint tag)
        {
            ExchangeOrder order = Find(session, request.OrderId);
            if (order == null || (order.State != Pending && order.State != StopLoss))
            {
                session.Send(Reply(request, tag, OrderRejected, order == null ? "Order does not exist" : "Order is " + order.State.ToLower(), request.OrderId), tag);
                return;
            }
            order.State = Cancelled;
            session.Send(Reply(request, tag, 0, "Order Deleted", order.OrderId, order), tag);
        }

        /// <summary>
        /// The checks of the exchange: logged on, a scrip, a quantity, a rate unless at market, a
        /// stop-loss trigger not beyond its limit rate (a buy's at or below it, a sell's at or above).
        /// </summary>
        private static string CheckOrder(Session session, EOrderRequest request)
        {
            if (!session.LoggedOn)
                return "Not logged on";
            if (request.ScripCode <= 0)
                return "Invalid Scrip Code";
            if (request.BuyOrSell != "B" && request.BuyOrSell != "S")
                return "Invalid Buy/Sell";
            if (request.Qty <= 0)
                return "Invalid Quantity";
            if (request.RevealQty < 0 || request.RevealQty > request.Qty)
                return "Invalid Reveal Quantity";
            if (request.OrdType != "G" && request.Rate <= 0 && request.Rate != MarketRate)
                return "Invalid Rate";
            if (request.OrdType == "P" && request.TriggeredRate <= 0)
                return "Invalid Trigger Rate";
            if (request.OrdType == "P" && request.Rate != MarketRate && (request.BuyOrSell == "B" ? request.TriggeredRate > request.Rate : request.TriggeredRate < request.Rate))
                return "Trigger Rate beyond the Limit Rate";
            return null;
        }

        private ExchangeOrder Find(Session session, long orderId)
        {
            return _orders.FirstOrDefault(o => o.OrderId == orderId && o.MemberId == session.MemberId && o.TraderId == session.TraderId && o.OrderType != QuoteOrderType);
        }

        private static EOrderReply Reply(EOrderRequest request, uint tag, short code, string text, long orderId, ExchangeOrder order = null)
        {
            DateTime now = DateTime.Now;
            return new EOrderReply
            {
                MessageTag = tag,
                ReplyCode = code,
                ReplyTxt = text,
                TransactionId = orderId,
                AUDCode = request.AUDCode,
                BuyOrSell = request.BuyOrSell,
                OrderType = request.OrdType,
                Cpcode = request.CPcode,
                PendingQty = order == null ? 0 : order.PendingQty,
                TotalTradedQty = order == null ? 0 : order.TradedQty,
                Day = now.Day.ToString(),
                Month = now.Month.ToString(),
                Year = now.Year.ToString(),
                Hour = now.Hour.ToString(),
                Minute = now.Minute.ToString(),
                Second = now.Second.ToString(),
                MilliSecond = now.Millisecond.ToString(),
            };
        }
        #endregion

        #region Matching
        private static bool Crosses(ExchangeOrder incoming, ExchangeOrder resting)
        {
            bool incomingMarket = incoming.OrderType == "G" || incoming.Rate == MarketRate;
            bool restingMarket = resting.OrderType == "G" || resting.Rate == MarketRate;
            if (incomingMarket || restingMarket)
                return !(incomingMarket && restingMarket);
            return incoming.BuyOrSell == "B" ? incoming.Rate >= resting.Rate : incoming.Rate <= resting.Rate;
        }

        /// <summary>
        /// Trades the order against the resting orders of the scrip on the other side, best price
        /// first, then the oldest; each trade goes to both traders and may trigger stop-loss orders.
        /// </summary>
        private void Match(ExchangeOrder incoming)
        {
            while (incoming.PendingQty > 0 && incoming.State == Pending)
            {
                var candidates = _orders.Where(o => o != incoming && o.State == Pending && o.ScripCode == incoming.ScripCode
                                                    && o.BuyOrSell != incoming.BuyOrSell && Crosses(incoming, o));
                ExchangeOrder resting = (incoming.BuyOrSell == "B" ? candidates.OrderBy(o => o.Rate) : candidates.OrderByDescending(o => o.Rate))
                    .ThenBy(o => o.Time).FirstOrDefault();
                if (resting == null)
                    break;
                int qty = Math.Min(incoming.PendingQty, resting.PendingQty);
                int rate = resting.OrderType == "G" || resting.Rate == MarketRate ? incoming.Rate : resting.Rate;
                Trade(incoming, resting, qty, rate);
                TriggerStopLoss(incoming.ScripCode, rate);
            }
        }

        private void Trade(ExchangeOrder incoming, ExchangeOrder resting, int qty, int rate)
        {
            uint tradeId = ++_lastTradeId;
            Market.AddTrade(incoming.ScripCode, rate, qty);
            foreach (ExchangeOrder order in new[] { incoming, resting })
            {
                order.PendingQty -= qty;
                order.TradedQty += qty;
                if (order.PendingQty == 0)
                    order.State = Executed;
                ExchangeOrder other = order == incoming ? resting : incoming;
                DateTime now = DateTime.Now;
                var grp = new ETraderTradeOnlineUMSGrp
                {
                    ScripCode = (uint)order.ScripCode,
                    TradeId = tradeId,
                    Rate = rate,
                    Qty = qty,
                    OppMemberId = other.MemberId,
                    OppTraderId = other.TraderId,
                    Day = now.Day.ToString(),
                    Month = now.Month.ToString(),
                    Year = now.Year.ToString(),
                    Hour = now.Hour.ToString(),
                    Minute = now.Minute.ToString(),
                    Second = now.Second.ToString(),
                    ClientId = order.ClientId,
                    TransactionType = order.OrderType == QuoteOrderType ? QuoteOrderType : "N",
                    BuyOrSell = order.BuyOrSell,
                    OrderTimeStamp = order.Time.ToString("HH:mm:ss"),
                    TransactionId = (ulong)order.OrderId,
                    TransactionTag = order.MessageTag,
                    CAClass = (ushort)order.CAClass,
                };
                RecordTrade(order.MemberId, order.TraderId, grp);
            }
        }

        /// <summary>
        /// Waiting stop-loss orders of the scrip whose trigger the traded rate reached become
        /// pending limit orders (buy: rate at or above the trigger; sell: at or below).
        /// </summary>
        private void TriggerStopLoss(int scripCode, int tradedRate)
        {
            foreach (ExchangeOrder order in _orders.Where(o => o.State == StopLoss && o.ScripCode == scripCode
                         && (o.BuyOrSell == "B" ? tradedRate >= o.TriggerRate : tradedRate <= o.TriggerRate)).ToList())
            {
                order.State = Pending;
                order.OrderType = "L";
                DateTime now = DateTime.Now;
                SendTo(order.MemberId, order.TraderId, new ESLTriggerUMS
                {
                    ScripCode = order.ScripCode,
                    OrderId = order.OrderId,
                    Rate = order.Rate,
                    Qty = order.PendingQty,
                    RevealQty = order.RevealQty,
                    OrderTag = (int)order.MessageTag,
                    Type = "L",
                    BuyOrSell = order.BuyOrSell,
                    Day = now.Day.ToString(),
                    Month = now.Month.ToString(),
                    Year = now.Year.ToString(),
                    Hour = now.Hour.ToString(),
                    Minute = now.Minute.ToString(),
                    Second = now.Second.ToString(),
                });
                Match(order);
            }
        }

        /// <summary>
        /// Puts the scrip's pending orders on the market's book (TradingServer.Market.cs), which the
        /// broadcast feed and the market-picture query show.
        /// </summary>
        private void ShowBook(int scripCode)
        {
            var pending = _orders.Where(o => o.ScripCode == scripCode && o.State == Pending).OrderBy(o => o.Time)
                .Select(o => new BookOrder { OrderId = o.OrderId, MemberId = o.MemberId, TraderId = o.TraderId, Buy = o.BuyOrSell == "B", Rate = o.Rate, Qty = o.PendingQty }).ToList();
            Market.SetOrders(scripCode, pending.Where(o => o.Buy).OrderByDescending(o => o.Rate), pending.Where(o => !o.Buy).OrderBy(o => o.Rate));
        }

        private void SendTo(int memberId, int traderId, object message)
        {
            foreach (Session session in Sessions(ServerKind.Exchange).Where(s => s.MemberId == memberId && s.TraderId == traderId && s.LoggedOn))
                session.Send(message, 0);
        }
        #endregion

        #region Returned orders
        /// <summary>
        /// The exchange gives back the pending and waiting stop-loss orders of a scrip (an admin
        /// delete, or the scrip's capital action) and tells their traders; returns how many.
        /// </summary>
        public int ReturnOrders(int scripCode)
        {
            lock (_book)
            {
                var returned = _orders.Where(o => o.ScripCode == scripCode && o.OrderType != QuoteOrderType && (o.State == Pending || o.State == StopLoss)).ToList();
                foreach (var byTrader in returned.GroupBy(o => Tuple.Create(o.MemberId, o.TraderId)))
                {
                    var message = new EOnlineReturnOrder { MsgType = 1855, lstOnlineReturnOrders = new List<object>() };
                    foreach (ExchangeOrder order in byTrader)
                    {
                        order.State = Returned;
                        message.lstOnlineReturnOrders.Add(new EOnlineReturnOrderUMS
                        {
                            ScripCode = order.ScripCode,
                            OrderId = order.OrderId,
                            PendQty = order.PendingQty,
                            OrderTag = (int)order.MessageTag,
                            CAClass = order.CAClass,
                        });
                    }
                    message.NoOfRecs = (short)message.lstOnlineReturnOrders.Count;
                    SendTo(byTrader.Key.Item1, byTrader.Key.Item2, message);
                }
                ShowBook(scripCode);
                return returned.Count;
            }
        }
        #endregion

        #region Personal download
        /// <summary>
        /// The trader's orders of the kind asked for: pending (1092), returned (1170), waiting
        /// stop-loss (1097) and returned stop-loss (1173).
        /// </summary>
        private void OrderDownload(Session session, int messageType, uint tag)
        {
            List<ExchangeOrder> orders;
            lock (_book)
            {
                orders = _orders.Where(o => o.MemberId == session.MemberId && o.TraderId == session.TraderId).ToList();
            }
            bool stopLoss = messageType == 1097 || messageType == 1173;
            string state = messageType == 1092 ? Pending : messageType == 1097 ? StopLoss : Returned;
            orders = orders.Where(o => o.State == state && o.OrderType != QuoteOrderType && (o.OrderType == "P") == stopLoss).ToList();
            EOrderNomralUMS ums = messageType == 1092 ? new EOrderNomralUMS() : messageType == 1170 ? new EOrderRetUMS()
                : messageType == 1097 ? (EOrderNomralUMS)new EOrderStopLossUMS() : new EOrderRetStopLossUMS();
            ums.lstEOrderNomralUMSGrp = new List<object>();
            foreach (ExchangeOrder order in orders)
                ums.lstEOrderNomralUMSGrp.Add(stopLoss ? (object)StopLossRow(order, messageType == 1173) : NormalRow(order, messageType == 1170));
            ums.NoOfRecords = (uint)ums.lstEOrderNomralUMSGrp.Count;
            session.Send(ums, tag);
        }

        private static EOrderNomralUMSGrp NormalRow(ExchangeOrder order, bool returned)
        {
            EOrderNomralUMSGrp row = returned ? new EOrderRetUMSGrp() : new EOrderNomralUMSGrp();
            row.ScripCode = (uint)order.ScripCode;
            row.OrderId = order.OrderId;
            row.Rate = order.Rate;
            row.RevealQty = order.RevealQty;
            row.PendQty = order.PendingQty;
            row.Retention = order.Retention;
            row.OrderTag = (int)order.MessageTag;
            row.TriggerRate = order.TriggerRate;
            row.Type_c = order.OrderType;
            row.BuyOrSell = order.BuyOrSell;
            row.Day = order.Time.Day.ToString();
            row.Month = order.Time.Month.ToString();
            row.Year = order.Time.Year.ToString();
            row.Hour = order.Time.Hour.ToString();
            row.Minute = order.Time.Minute.ToString();
            row.Second = order.Time.Second.ToString();
            row.ClientId = order.ClientId;
            row.CAClass = (ushort)order.CAClass;
            row.Cpcode = order.CPCode;
            row.IsOnline = "N";
            return row;
        }

        private static EOrderStopLossUMSGrp StopLossRow(ExchangeOrder order, bool returned)
        {
            EOrderStopLossUMSGrp row = returned ? new EOrderRetStopLossUMSGrp() : new EOrderStopLossUMSGrp();
            row.ScripCode = order.ScripCode;
            row.SLOrderId = order.OrderId;
            row.TrgRate = order.TriggerRate;
            row.LmtRate = order.Rate;
            row.Qty = order.PendingQty;
            row.RevealQty = order.RevealQty;
            row.Retention = order.Retention;
            row.OrderTag = (int)order.MessageTag;
            row.Type = order.OrderType;
            row.BuyOrSell = order.BuyOrSell;
            row.Day = order.Time.Day.ToString();
            row.Month = order.Time.Month.ToString();
            row.Year = order.Time.Year.ToString();
            row.Hour = order.Time.Hour.ToString();
            row.Minute = order.Time.Minute.ToString();
            row.Second = order.Time.Second.ToString();
            row.ClientId = order.ClientId;
            row.CAClass = order.CAClass;
            row.Cpcode = order.CPCode;
            row.IsOnline = "N";
            return row;
        }
        #endregion

        #region Quotes
        /// <summary>
        /// A trader's quote in one scrip. Each side rests in the book as an order of type Q, which
        /// trades like any other; a side is absent when nothing of it is left.
        /// </summary>
        public class Quote
        {
            public int MemberId;
            public int TraderId;
            public int ScripCode;
            public int ProductId;
            public ExchangeOrder Buy;
            public ExchangeOrder Sell;

            public int BuyRate { get { return Buy == null ? 0 : Buy.Rate; } }
            public int BuyQty { get { return Buy == null || Buy.State != Pending ? 0 : Buy.PendingQty; } }
            public int SellRate { get { return Sell == null ? 0 : Sell.Rate; } }
            public int SellQty { get { return Sell == null || Sell.State != Pending ? 0 : Sell.PendingQty; } }
        }

        private const int NoValue = int.MinValue;
        private const string QuoteOrderType = "Q";
        private const int QuoteInvalidPrice = 8, QuoteInvalidQty = 106, QuoteAlreadyCancelled = 116;
        private readonly List<Quote> _quotes = new List<Quote>();

        public List<Quote> QuotesOf(int memberId, int traderId)
        {
            lock (_book)
                return _quotes.Where(q => q.MemberId == memberId && q.TraderId == traderId).ToList();
        }

        /// <summary>
        /// A quote request: the first for a scrip adds the quote, later ones change its sides; a
        /// side sent as NOVALUE is left as it is, a side of quantity 0 is taken away, and a quote
        /// with no side left is deleted. A request not logged on or without a scrip is refused
        /// whole (rejection response); a wrong side is refused in the reply's rejected entries.
        /// </summary>
        private void QuoteEntry(Session session, EQuoteOrderRequest request, uint tag)
        {
            lock (_book)
            {
                if (!session.LoggedOn || request.ScripCode_l <= 0)
                {
                    string text = !session.LoggedOn ? "Not logged on" : "Invalid Scrip Code";
                    session.Send(new EQuoteRejectionResponse { MessageTag = tag, OrderReferencetag_ll = request.OrderReferencetag_ll, RejectedReasonType = 1,
                        ReasonTextLength = (short)text.Length, RejectedReasonText = text, QuoteOrderResRepeat = new List<object>() }, tag);
                    return;
                }
                Quote quote = _quotes.FirstOrDefault(q => q.MemberId == session.MemberId && q.TraderId == session.TraderId && q.ScripCode == request.ScripCode_l);
                int reason = CheckQuoteSide(request.BuyQty_l, request.BuyPrice_l);
                if (reason == 0)
                    reason = CheckQuoteSide(request.SellQty_l, request.SellPrice_l);
                bool buy = quote != null ? quote.BuyQty > 0 : false, sell = quote != null ? quote.SellQty > 0 : false;
                if (request.BuyQty_l != NoValue)
                    buy = request.BuyQty_l > 0;
                if (request.SellQty_l != NoValue)
                    sell = request.SellQty_l > 0;
                if (reason == 0 && quote == null && !buy && !sell)
                    reason = request.BuyQty_l == 0 || request.SellQty_l == 0 ? QuoteAlreadyCancelled : QuoteInvalidQty;
                if (reason != 0)
                {
                    session.Send(QuoteReply(request, tag, new QuoteOrderResRepeat { ScripCode_l = request.ScripCode_l, BuyQty_l = request.BuyQty_l, SellQty_l = request.SellQty_l, RejectedReason = reason, Status = 1 }), tag);
                    return;
                }
                if (quote == null)
                {
                    quote = new Quote { MemberId = session.MemberId, TraderId = session.TraderId, ScripCode = request.ScripCode_l };
                    _quotes.Add(quote);
                }
                quote.ProductId = request.ProductID_l;
                if (request.BuyQty_l != NoValue)
                    quote.Buy = QuoteSide(session, quote.Buy, request, "B", request.BuyQty_l, request.BuyPrice_l, tag);
                if (request.SellQty_l != NoValue)
                    quote.Sell = QuoteSide(session, quote.Sell, request, "S", request.SellQty_l, request.SellPrice_l, tag);
                if (quote.BuyQty <= 0 && quote.SellQty <= 0)
                    _quotes.Remove(quote);
                session.Send(QuoteReply(request, tag, null), tag);
                foreach (ExchangeOrder side in new[] { quote.Buy, quote.Sell })
                    if (side != null && side.State == Pending)
                        Match(side);
                ShowBook(quote.ScripCode);
            }
        }

        /// <summary>
        /// A side of a quote as the request sets it: the side before is taken out of the book, and
        /// a quantity above 0 puts the side in again at its rate.
        /// </summary>
        private ExchangeOrder QuoteSide(Session session, ExchangeOrder before, EQuoteOrderRequest request, string buyOrSell, int qty, int rate, uint tag)
        {
            if (before != null && before.State == Pending)
                before.State = Cancelled;
            if (qty <= 0)
                return null;
            var side = new ExchangeOrder
            {
                MemberId = session.MemberId,
                TraderId = session.TraderId,
                OrderId = ++_lastOrderId,
                ScripCode = request.ScripCode_l,
                BuyOrSell = buyOrSell,
                OrderType = QuoteOrderType,
                Rate = rate,
                PendingQty = qty,
                RevealQty = qty,
                CAClass = request.CAClass_s,
                ClientId = request.ClientId_ca,
                CPCode = request.Cpcode_ca,
                MessageTag = tag,
                Time = DateTime.Now,
                State = Pending,
            };
            _orders.Add(side);
            return side;
        }

        private static int CheckQuoteSide(int qty, int rate)
        {
            if (qty == NoValue || qty == 0)
                return 0;
            if (qty < 0)
                return QuoteInvalidQty;
            return rate <= 0 ? QuoteInvalidPrice : 0;
        }

        private static EQuoteOrderReply QuoteReply(EQuoteOrderRequest request, uint tag, QuoteOrderResRepeat rejected)
        {
            return new EQuoteOrderReply
            {
                MessageTag = tag,
                OrderReferencetag_ll = request.OrderReferencetag_ll,
                ResponseId = request.MsgTag_l,
                ProductIdentifier = request.ProductID_l,
                NoOfRejectedEntries = (short)(rejected == null ? 0 : 1),
                QuoteOrderResRepeat = rejected == null ? new List<object>() : new List<object> { rejected },
            };
        }

        /// <summary>
        /// The exchange cancels the quotes of a product (a reason code of the mass action) but
        /// those of the scrips it names as not affected, and tells their traders; returns how many
        /// it cancelled.
        /// </summary>
        public int QuoteMassCancel(int productId, short reason, params int[] notAffectedScrips)
        {
            lock (_book)
            {
                var cancelled = _quotes.Where(q => q.ProductId == productId && !notAffectedScrips.Contains(q.ScripCode)).ToList();
                foreach (var byTrader in cancelled.GroupBy(q => Tuple.Create(q.MemberId, q.TraderId)))
                {
                    SendTo(byTrader.Key.Item1, byTrader.Key.Item2, new EQuoteMassCancellationUMS
                    {
                        ProductID = productId,
                        Reason = reason,
                        NotAffectedIntrCount = notAffectedScrips.Length,
                        Group = "",
                        LastMessage = "Y",
                        QuoteMassCancelUMSRepeat = notAffectedScrips.Select(s => (object)new QuoteMassCancelUMSRepeat { NotAffectedIntrID = s }).ToList(),
                    });
                }
                foreach (Quote quote in cancelled)
                {
                    foreach (ExchangeOrder side in new[] { quote.Buy, quote.Sell })
                        if (side != null && side.State == Pending)
                            side.State = Cancelled;
                    _quotes.Remove(quote);
                    ShowBook(quote.ScripCode);
                }
                return cancelled.Count;
            }
        }
        #endregion

        #region Mass cancel
        /// <summary>
        /// The exchange cancels the pending and waiting stop-loss orders of a scrip of the equity
        /// segment for a mass-action reason (0 admin delete, 1 stop trading, ...) and tells their
        /// traders; returns how many.
        /// </summary>
        public int MassCancel(int scripCode, short reason)
        {
            lock (_book)
            {
                var cancelled = _orders.Where(o => o.ScripCode == scripCode && o.OrderType != QuoteOrderType && (o.State == Pending || o.State == StopLoss)).ToList();
                foreach (var byTrader in cancelled.GroupBy(o => Tuple.Create(o.MemberId, o.TraderId)))
                {
                    SendTo(byTrader.Key.Item1, byTrader.Key.Item2, new EMassCancelUMS
                    {
                        LastFragment = "1",
                        MassActionReason = reason.ToString(),
                        MassActionReportID = (++_lastTradeId).ToString(),
                        Pad2 = "",
                        SecurityID = scripCode,
                        // No market segment: the cancel is of one scrip only.
                        MarketSegmentID = -1,
                        Fillerl1 = 1,
                        NoOFNotAffectedOrders = 0,
                        lstNoOFNotAffectedOrdersUMSGrp = new List<object>(),
                    });
                }
                foreach (ExchangeOrder order in cancelled)
                    order.State = Returned;
                ShowBook(scripCode);
                return cancelled.Count;
            }
        }
        #endregion
    }
}
