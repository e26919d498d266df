// Stand-in server (TradingServer.cs): the order book of the exchange. It answers order entry,
// modify and cancel (1025) with the reply the program's order processors handle, keeps each
// trader's orders, matches an order against the resting orders of the same scrip on the other
// side (price, then time) and sends both traders the trade, triggers waiting stop-loss orders
// when a trade reaches their trigger rate, returns pending orders of a scrip on the exchange's
// action (ReturnOrders), and sends the orders back in the personal download (1092, 1097, 1170,
// 1173).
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
            Handle(1173, (session, request, tag) => session.Server.OrderDownload(session, 1173, tag));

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
            session.Send(Reply(request, tag, 0, "Order Added", order.OrderId, order), tag);
            if (order.State == Pending)
                Match(order);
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
        /// The checks of the exchange: logged on, a scrip, a quantity, a rate unless at market.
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
            return null;
        }

        private ExchangeOrder Find(Session session, long orderId)
        {
            return _orders.FirstOrDefault(o => o.OrderId == orderId && o.MemberId == session.MemberId && o.TraderId == session.TraderId);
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
                    TransactionType = "N",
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
                var returned = _orders.Where(o => o.ScripCode == scripCode && (o.State == Pending || o.State == StopLoss)).ToList();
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
            orders = orders.Where(o => o.State == state && (o.OrderType == "P") == stopLoss).ToList();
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
    }
}
