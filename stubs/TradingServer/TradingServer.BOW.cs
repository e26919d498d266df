// Stand-in server (TradingServer.cs): the BOW server's masters. After a BOW logon it sends the
// member's client master (EBowClientUMS) and the clients' participant users
// (EBowParticipantUserMasterUMS), from the BOW clients it holds: the file of TradingServer.ini
// [Files] BowClients, beside the users file, one client a line:
// member,usid,login id,first name,last name,back office id,status,type,created at,flag,admin usid,participants
// where participants are code:exchange:market:flag, separated by ';'.
// It keeps the orders BOW users send (6010: add, modify, cancel) and answers each with the order
// reply the program's order processors read, under the request's message type.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CommonFrontEnd.Model.BOWMessageStructure;
using CommonFrontEnd.Model.ETIMessageStructure;

namespace TradingServer
{
    public class BowClient
    {
        public int MemberId;
        public EBowClientDetailsUMS Client;
        public List<EBowParticipantUserMasterDetailsUMS> Participants = new List<EBowParticipantUserMasterDetailsUMS>();
    }

    public partial class TradingServer
    {
        private static readonly bool BowOrderHandlers =
            Handle(6010, (session, request, tag) => session.Server.BowOrderEntry(session, (BOWOrderRequest)request, tag));

        private readonly List<ExchangeOrder> _bowOrders = new List<ExchangeOrder>();
        private long _lastBowOrderId = 3000000;

        /// <summary>
        /// The orders a BOW user holds, by scrip's internal token (ScripCode).
        /// </summary>
        public List<ExchangeOrder> BowOrdersOf(int memberId, int traderId)
        {
            lock (_bowOrders)
                return _bowOrders.Where(o => o.MemberId == memberId && o.TraderId == traderId).ToList();
        }

        /// <summary>
        /// A BOW order: added when it names a scrip, a quantity and (unless at market) a rate;
        /// modified or cancelled while pending.
        /// </summary>
        private void BowOrderEntry(Session session, BOWOrderRequest request, uint tag)
        {
            lock (_bowOrders)
            {
                bool add = request.AUDCode == "A";
                ExchangeOrder order = add ? null : _bowOrders.FirstOrDefault(o => o.OrderId == request.OrderId && o.MemberId == session.MemberId && o.TraderId == session.TraderId);
                string error = !session.LoggedOn ? "Not logged on"
                    : add || request.AUDCode == "U" || request.AUDCode == "D" ? null : "Invalid order action " + request.AUDCode;
                if (error == null && !add && (order == null || order.State != Pending))
                    error = order == null ? "Order does not exist" : "Order is " + order.State.ToLower();
                if (error == null && request.AUDCode != "D")
                    error = request.InternalToken <= 0 ? "Invalid Scrip" : request.BuyOrSell != "B" && request.BuyOrSell != "S" ? "Invalid Buy/Sell"
                        : request.Qty <= 0 ? "Invalid Quantity" : request.RevealQty < 0 || request.RevealQty > request.Qty ? "Invalid Reveal Quantity"
                        : request.OrdType != "G" && request.Price <= 0 ? "Invalid Rate" : null;
                if (error == null && add)
                {
                    order = new ExchangeOrder { MemberId = session.MemberId, TraderId = session.TraderId, OrderId = ++_lastBowOrderId, ScripCode = (int)request.InternalToken,
                        BuyOrSell = request.BuyOrSell, OrderType = request.OrdType, ClientId = request.ClientId, CPCode = request.CPcode, CAClass = request.CAClass, MessageTag = tag, State = Pending };
                    _bowOrders.Add(order);
                }
                if (error == null && request.AUDCode == "D")
                    order.State = Cancelled;
                else if (error == null)
                {
                    order.Rate = (int)request.Price;
                    order.PendingQty = request.Qty;
                    order.RevealQty = request.RevealQty;
                    order.Retention = request.Retention;
                    order.Time = DateTime.Now;
                }
                DateTime now = DateTime.Now;
                session.Send(new EOrderReply
                {
                    MessageTag = tag, ReplyCode = error == null ? Accepted : OrderRejected,
                    ReplyTxt = error ?? (add ? "Order Added" : request.AUDCode == "U" ? "Order Updated" : "Order Deleted"),
                    TransactionId = error == null ? order.OrderId : request.OrderId, AUDCode = request.AUDCode, BuyOrSell = request.BuyOrSell, OrderType = request.OrdType,
                    Cpcode = request.CPcode, PendingQty = error == null ? order.PendingQty : 0, Day = now.Day.ToString(), Month = now.Month.ToString(),
                    Year = now.Year.ToString(), Hour = now.Hour.ToString(), Minute = now.Minute.ToString(), Second = now.Second.ToString(), MilliSecond = now.Millisecond.ToString(),
                }, tag, null, 6010);
            }
        }

        private List<BowClient> _bowClients;

        /// <summary>
        /// The clients of the BOW members, read from the BOW clients file when first asked for.
        /// </summary>
        public List<BowClient> BowClients
        {
            get
            {
                lock (Users)
                {
                    if (_bowClients == null)
                        _bowClients = ReadBowClients(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(_usersFile)), Setting("Files.BowClients", "bow_clients.txt")));
                    return _bowClients;
                }
            }
        }

        private static List<BowClient> ReadBowClients(string file)
        {
            var clients = new List<BowClient>();
            if (!File.Exists(file))
                return clients;
            foreach (string line in File.ReadAllLines(file))
            {
                if (line.Trim() == "" || line.StartsWith("#"))
                    continue;
                string[] f = line.Split(',').Select(x => x.Trim()).ToArray();
                var client = new BowClient
                {
                    MemberId = int.Parse(f[0]),
                    Client = new EBowClientDetailsUMS { USID = long.Parse(f[1]), LoginId = f[2], FirstName = f[3], LastName = f[4], BackOfficeId = f[5], Status = f[6], Type = f[7], CreatedAt = f[8], Flag = f[9], AdminUsId = f[10] }
                };
                foreach (string participant in f[11].Split(new[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] p = participant.Split(':');
                    client.Participants.Add(new EBowParticipantUserMasterDetailsUMS { ParticipantCode = p[0], ExchangeID = int.Parse(p[1]), MarketID = int.Parse(p[2]), ClientID = f[2], Flag = p[3] });
                }
                clients.Add(client);
            }
            return clients;
        }

        /// <summary>
        /// Sends the logged-on BOW member's client master and participant users.
        /// </summary>
        private void SendBowMasters(Session session)
        {
            List<BowClient> clients;
            lock (Users)
                clients = BowClients.Where(c => c.MemberId == session.MemberId).ToList();
            session.Send(new EBowClientUMS { NoOfRecords = (uint)clients.Count, lstEBowClientDetailsUMS = clients.Select(c => (object)c.Client).ToList() }, 0);
            List<object> participants = clients.SelectMany(c => c.Participants).Cast<object>().ToList();
            session.Send(new EBowParticipantUserMasterUMS { NoOfRecords = (uint)participants.Count, lstEBowParticipantUserMasterDetailsUMS = participants }, 0);
        }
    }
}
