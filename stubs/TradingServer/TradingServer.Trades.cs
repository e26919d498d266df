// Stand-in server (TradingServer.cs): the trades. It keeps each trader's trades of the day (as the
// trade download's rows) and answers the trader's and the admin's trade download from them; each
// trade it records goes at once to the trader's sessions and to the member's admin sessions as an
// online trade.
using System.Collections.Generic;
using System.Linq;
using CommonFrontEnd.Model.ETIMessageStructure;

namespace TradingServer
{
    public partial class TradingServer
    {
        private static readonly bool TradeHandlers =
            Handle(1095, (session, request, tag) => session.Server.TraderTradeDownload(session, tag)) &&
            Handle(50004, (session, request, tag) => session.Server.AdminTradeDownload(session, tag));

        /// <summary>
        /// The trader's trades of the day as download rows: those recorded here and those the
        /// order book made (kept as online rows, TradingServer.Orders.cs).
        /// </summary>
        private List<ETraderTradeUMSGrp> TradesOf(int memberId, int traderId)
        {
            List<object> day = DayOf(memberId, traderId);
            lock (day)
                return day.OfType<ETraderTradeUMSGrp>().Concat(day.OfType<ETraderTradeOnlineUMSGrp>().Select(DownloadRow)).ToList();
        }

        private static ETraderTradeUMSGrp DownloadRow(ETraderTradeOnlineUMSGrp trade)
        {
            return new ETraderTradeUMSGrp
            {
                ScripCode = trade.ScripCode, TradeId = trade.TradeId, Rate = trade.Rate, Qty = trade.Qty, OppMemberId = trade.OppMemberId,
                OppTraderId = trade.OppTraderId, Day = trade.Day, Month = trade.Month, Year = trade.Year, Hour = trade.Hour, Minute = trade.Minute,
                Second = trade.Second, ClientId = trade.ClientId, TransactionType = trade.TransactionType, BuyOrSell = trade.BuyOrSell,
                OrderTimeStamp = trade.OrderTimeStamp, TransactionId = trade.TransactionId, TransactionTag = trade.TransactionTag,
                CustCode = trade.CustCode, CAClass = trade.CAClass, Yield = trade.Yield, DirtyPrice = trade.DirtyPrice
            };
        }

        private static EAdminTradeDetailUMSGrp AdminRow(int traderId, ETraderTradeUMSGrp trade)
        {
            return new EAdminTradeDetailUMSGrp
            {
                TraderId = traderId, ScripCode = trade.ScripCode, TradeId = trade.TradeId, Rate = trade.Rate, Qty = trade.Qty,
                OppMemberId = trade.OppMemberId, OppTraderId = trade.OppTraderId, ClientId = trade.ClientId, BuyOrSell = trade.BuyOrSell,
                TransactionType = trade.TransactionType, TransactionId = trade.TransactionId, TransactionTag = trade.TransactionTag,
                CAClass = trade.CAClass, OrderTimeStamp = trade.OrderTimeStamp,
                TimeStamp = string.Format("{0}/{1}/{2}:{3}:{4}:{5}", trade.Day, trade.Month, trade.Year, trade.Hour, trade.Minute, trade.Second)
            };
        }

        /// <summary>
        /// Records a trade of a trader and sends it as an online trade to the trader's and the
        /// member's admin sessions.
        /// </summary>
        public void RecordTrade(int memberId, int traderId, ETraderTradeUMSGrp trade)
        {
            List<object> day = DayOf(memberId, traderId);
            lock (day)
                day.Add(trade);
            var online = new ETraderTradeOnlineUMSGrp
            {
                ScripCode = trade.ScripCode, TradeId = trade.TradeId, Rate = trade.Rate, Qty = trade.Qty, OppMemberId = trade.OppMemberId,
                OppTraderId = trade.OppTraderId, Day = trade.Day, Month = trade.Month, Year = trade.Year, Hour = trade.Hour, Minute = trade.Minute,
                Second = trade.Second, ClientId = trade.ClientId, TransactionType = trade.TransactionType, BuyOrSell = trade.BuyOrSell,
                OrderTimeStamp = trade.OrderTimeStamp, TransactionId = trade.TransactionId, TransactionTag = trade.TransactionTag,
                CustCode = trade.CustCode, CAClass = trade.CAClass
            };
            SendOnline(memberId, traderId, online);
        }

        /// <summary>
        /// Records a trade the order book made (as its online row) and sends it like RecordTrade.
        /// </summary>
        public void RecordTrade(int memberId, int traderId, ETraderTradeOnlineUMSGrp online)
        {
            List<object> day = DayOf(memberId, traderId);
            lock (day)
                day.Add(online);
            SendOnline(memberId, traderId, online);
        }

        private void SendOnline(int memberId, int traderId, ETraderTradeOnlineUMSGrp online)
        {
            foreach (Session session in Sessions(ServerKind.Exchange).Where(s => s.LoggedOn && s.MemberId == memberId))
            {
                if (session.TraderId == traderId)
                    session.Send(new ETraderTradeOnlineUMS { NoOfRecords = 1, lstETraderTradeOnlineUMSGrp = new List<object> { online } }, 0);
                else if (session.User != null && session.User.Role == "Admin")
                    session.Send(new EAdminTradeOnlineUMS { NoOfRecords = 1, lstEAdminTradeDetailOnlineUMSGrp = new List<object> { AdminOnlineRow(traderId, DownloadRow(online)) } }, 0);
            }
            CheckCollateral(memberId);
            CheckPositionLimit(memberId);
        }

        private static EAdminTradeDetailOnlineUMSGrp AdminOnlineRow(int traderId, ETraderTradeUMSGrp trade)
        {
            EAdminTradeDetailUMSGrp row = AdminRow(traderId, trade);
            return new EAdminTradeDetailOnlineUMSGrp
            {
                TraderId = row.TraderId, ScripCode = row.ScripCode, TradeId = row.TradeId, Rate = row.Rate, Qty = row.Qty, OppMemberId = row.OppMemberId,
                OppTraderId = row.OppTraderId, TimeStamp = row.TimeStamp, OrderTimeStamp = row.OrderTimeStamp, ClientId = row.ClientId,
                TransactionType = row.TransactionType, BuyOrSell = row.BuyOrSell, TransactionId = row.TransactionId, TransactionTag = row.TransactionTag
            };
        }

        private void TraderTradeDownload(Session session, uint tag)
        {
            if (!session.LoggedOn)
            {
                session.Send(new ETraderTradeReply { ReplyCode = Rejected }, tag);
                return;
            }
            List<ETraderTradeUMSGrp> trades = TradesOf(session.MemberId, session.TraderId);
            session.Send(new ETraderTradeReply { ReplyCode = Accepted }, tag);
            // One trade a message: the program's trade processors keep one record of each, and a
            // frame holds at most 2048 bytes.
            foreach (ETraderTradeUMSGrp trade in trades)
                session.Send(new ETraderTradeUMS { NoOfRecords = 1, lstETraderTradeUMSGrp = new List<object> { trade } }, tag);
            session.Send(new ETraderTradeEndOfDownload { NoOfRecords = trades.Count }, tag);
        }

        /// <summary>
        /// All traders' trades of the admin's member.
        /// </summary>
        private void AdminTradeDownload(Session session, uint tag)
        {
            if (!session.LoggedOn || session.User == null || session.User.Role != "Admin")
            {
                session.Send(new EAdminTradeReply { ReplyCode = Rejected, ReplyMsg = "Not an admin" }, tag);
                return;
            }
            var rows = new List<object>();
            foreach (var entry in Day.Where(d => d.Key.Item1 == session.MemberId))
                rows.AddRange(TradesOf(entry.Key.Item1, entry.Key.Item2).Select(t => (object)AdminRow(entry.Key.Item2, t)));
            session.Send(new EAdminTradeReply { ReplyCode = Accepted, ReplyMsg = "Trade download" }, tag);
            foreach (object row in rows)
                session.Send(new EAdminTradeUMS { NoOfRecords = 1, lstEAdminTradeDetailUMSGrp = new List<object> { row } }, tag);
            session.Send(new EAdminEndOfDownload { NoOfRecords = rows.Count }, tag);
        }
    }
}
