// Stand-in server (TradingServer.cs): the trader's limits and the member's risk notices. It keeps
// each trader's gross buy and sell limits, net value limit and group-wise limits, each BOW user's
// deposits and each member's collateral (defaults from TradingServer.ini [Limits]), answers the
// trade limit and group-wise limit requests and the BOW margin position from them and the trader's
// trades of the day, and sends the capital adequacy notices and the broker suspension as the
// member's trades use its collateral: in the top band the member is in risk-reduction mode (its
// pending orders returned, 3233; new orders checked, 1920) until leaving it reactivates it (1872).
// It sends the member-level position notices (1873) as its proprietary position uses its
// position limit ([Limits] PositionLimit).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using CommonFrontEnd.Model.BOWMessageStructure;
using CommonFrontEnd.Model.ETIMessageStructure;

namespace TradingServer
{
    /// <summary>
    /// Limits of one trader, in rupees.
    /// </summary>
    public class TraderLimits
    {
        public long GrossBuy;
        public long GrossSell;
        public long NetValue;
        public int MaxQuantity;
        public int MaxValue;

        /// <summary>
        /// Group name to its buy and sell value limits.
        /// </summary>
        public readonly Dictionary<string, Tuple<long, long>> Groups = new Dictionary<string, Tuple<long, long>>();
        public decimal CashDeposit;
        public decimal AdditionalDeposit;
    }

    public partial class TradingServer
    {
        private static readonly bool LimitHandlers =
            Handle(1160, (session, request, tag) => session.Server.TradeLimit(session, tag)) &&
            Handle(1161, (session, request, tag) => session.Server.GroupWiseLimit(session, (ETradeGWLimitRequest)request, tag)) &&
            Handle(6004, (session, request, tag) => session.Server.BowMarginPosition(session, (BowListMarginPositionRequest)request, tag));

        private readonly ConcurrentDictionary<Tuple<int, int>, TraderLimits> _limits = new ConcurrentDictionary<Tuple<int, int>, TraderLimits>();

        /// <summary>
        /// The trader's limits, made from the [Limits] settings on first use.
        /// </summary>
        public TraderLimits LimitsOf(int memberId, int traderId)
        {
            return _limits.GetOrAdd(Tuple.Create(memberId, traderId), key =>
            {
                var limits = new TraderLimits
                {
                    GrossBuy = long.Parse(Setting("Limits.GrossBuy", "10000000")),
                    GrossSell = long.Parse(Setting("Limits.GrossSell", "10000000")),
                    NetValue = long.Parse(Setting("Limits.NetValue", "5000000")),
                    MaxQuantity = int.Parse(Setting("Limits.MaxQuantity", "100000")),
                    MaxValue = int.Parse(Setting("Limits.MaxValue", "2500000")),
                    CashDeposit = decimal.Parse(Setting("Limits.CashDeposit", "500000")),
                    AdditionalDeposit = decimal.Parse(Setting("Limits.AdditionalDeposit", "0"))
                };
                // Groups=A:2000000:2000000,B:1000000:1000000
                foreach (string group in Setting("Limits.Groups", "A:2000000:2000000,B:1000000:1000000").Split(','))
                {
                    string[] parts = group.Split(':');
                    limits.Groups[parts[0].Trim()] = Tuple.Create(long.Parse(parts[1]), long.Parse(parts[2]));
                }
                return limits;
            });
        }

        private readonly ConcurrentDictionary<int, long> _collateral = new ConcurrentDictionary<int, long>();
        private readonly ConcurrentDictionary<int, int> _collateralBand = new ConcurrentDictionary<int, int>();

        /// <summary>
        /// Sets the member's collateral in rupees; 0 (the default of [Limits] Collateral) sends no
        /// capital adequacy notices.
        /// </summary>
        public void SetCollateral(int memberId, long rupees)
        {
            _collateral[memberId] = rupees;
        }

        private long CollateralOf(int memberId)
        {
            return _collateral.GetOrAdd(memberId, key => long.Parse(Setting("Limits.Collateral", "0")));
        }

        /// <summary>
        /// After a trade: the share of the member's collateral its traders' buys of the day use,
        /// sent as a capital adequacy notice when it enters another band (below 70%, 70-80, 80-90,
        /// 90 and above). Entering the last band puts the member in risk-reduction mode for equity
        /// (a broker suspension, its pending orders returned); leaving it takes it out (a
        /// reactivation).
        /// </summary>
        private void CheckCollateral(int memberId)
        {
            long total = CollateralOf(memberId);
            if (total <= 0)
                return;
            decimal used = 0;
            foreach (Tuple<int, int> key in Day.Keys.Where(k => k.Item1 == memberId).ToList())
            {
                decimal bought, sold;
                TradedValues(key.Item1, key.Item2, out bought, out sold);
                used += bought;
            }
            int percentage = (int)(used * 10000 / total);
            int band = Band(percentage);
            int previous = _collateralBand.GetOrAdd(memberId, 0);
            if (band == previous)
                return;
            _collateralBand[memberId] = band;
            DateTime now = DateTime.Now;
            var notice = new ECapitalInfoUMSDet
            {
                TMCode = memberId, Percentage = percentage, TotalCollateral = total * 100, UtilizedCollateral = (long)(used * 100),
                UnutilizedCollateral = Math.Max(0, total * 100 - (long)(used * 100)),
                CapitalStatusNew = (short)(band == 3 ? 1 : previous == 3 ? 2 : 0),
                SegmentType = ((int)'1').ToString(), RRMStatus = band == 3 ? "Y" : "N", Status = "", Flag = "", ProductType = "",
                Year = now.Year.ToString(), Month = now.Month.ToString(), Day = now.Day.ToString(), Hour = now.Hour.ToString(),
                Min = now.Minute.ToString(), Sec = now.Second.ToString(), CPCode = "", ClientID = "",
                Message = string.Format("Collateral utilization {0:0.00}%", percentage / 100m)
            };
            foreach (Session session in Sessions(ServerKind.Exchange).Where(s => s.LoggedOn && s.MemberId == memberId))
            {
                session.Send(new ECapitalInfoUMS { NoOfRecs = 1, lstCapitalInfoUMSDet = new List<object> { notice } }, 0);
                if (band == 3)
                    session.Send(new EBrokerSuspension
                    {
                        Reason = "C", FillerA = "", Year = notice.Year, Month = notice.Month, Day = notice.Day,
                        Hour = notice.Hour, Minute = notice.Min, Second = notice.Sec
                    }, 0);
                else if (previous == 3)
                    session.Send(new EBrokerReactivation { Message = "Member " + memberId + " has been reactivated by Exchange", TraderId = session.TraderId }, 0);
            }
            if (band == 3)
                ReturnForRiskReduction(memberId);
        }

        /// <summary>Below 70%, 70-80, 80-90, 90 and above (percentages in hundredths).</summary>
        private static int Band(int percentage)
        {
            return percentage < 7000 ? 0 : percentage < 8000 ? 1 : percentage < 9000 ? 2 : 3;
        }

        private bool InRiskReduction(int memberId)
        {
            int band;
            return _collateralBand.TryGetValue(memberId, out band) && band == 3;
        }

        /// <summary>
        /// Entering risk-reduction mode returns all the member's pending orders; each trader is told
        /// of each (ECancelledOrderUMS, the reason text and who returned it in Filler8).
        /// </summary>
        private void ReturnForRiskReduction(int memberId)
        {
            lock (_book)
            {
                DateTime now = DateTime.Now;
                foreach (ExchangeOrder order in _orders.Where(o => o.MemberId == memberId && o.OrderType != QuoteOrderType && (o.State == Pending || o.State == StopLoss)).ToList())
                {
                    order.State = Returned;
                    SendTo(order.MemberId, order.TraderId, new ECancelledOrderUMS
                    {
                        NoOfRecs = 1, InstrmntCode = order.ScripCode, Quantity = order.PendingQty, OrderId = order.OrderId, Year = now.Year.ToString(), Month = now.Month.ToString(),
                        Day = now.Day.ToString(), Hour = now.Hour.ToString(), Minute = now.Minute.ToString(), Second = now.Second.ToString(),
                        Filler5 = "", Filler6 = "", Filler7 = "", Filler8 = "Returned in risk reduction mode~RMS",
                    });
                }
            }
        }

        /// <summary>
        /// In risk-reduction mode the exchange takes a new order under its check (reply -784) and
        /// then tells its fate (ERRMUMS): a sale, which squares off, and a purchase for immediate
        /// or cancel are accepted and go to the book; any other purchase is returned. False when
        /// the member is not in that mode.
        /// </summary>
        private bool RiskReductionEntry(Session session, EOrderRequest request, ExchangeOrder order, uint tag)
        {
            if (!InRiskReduction(session.MemberId))
                return false;
            session.Send(Reply(request, tag, -784, "Order under risk reduction check", order.OrderId, order), tag);
            bool accepted = order.BuyOrSell == "S" || order.Retention == ImmediateOrCancel;
            if (!accepted)
                order.State = Returned;
            DateTime now = DateTime.Now;
            session.Send(new ERRMUMS
            {
                NoOfRecs = 1,
                lstRRMDetailUMSGrp = new List<object>
                {
                    new ERRMDetailUMSGrp
                    {
                        ScripCode = order.ScripCode, Rate = order.Rate, Qty = order.PendingQty, OrderTag = (int)tag, OrderId = order.OrderId, Event = (short)(accepted ? 0 : 1),
                        Retention = order.Retention, Type = order.OrderType, filler4 = "A", Client = order.ClientId, Cpcode = order.CPCode ?? "", Message = accepted ? "Accepted" : "Returned",
                        Year = now.Year.ToString(), Month = now.Month.ToString(), Day = now.Day.ToString(), Hour = now.Hour.ToString(), Minute = now.Minute.ToString(),
                        Second = now.Second.ToString(), filler5 = "", filler6 = "",
                    }
                }
            }, 0);
            if (accepted && order.State == Pending)
            {
                Match(order);
                KillImmediateOrCancel(order);
            }
            return true;
        }

        private readonly ConcurrentDictionary<int, long> _positionLimit = new ConcurrentDictionary<int, long>();
        private readonly ConcurrentDictionary<int, int> _positionBand = new ConcurrentDictionary<int, int>();

        /// <summary>
        /// Sets the member's proprietary position limit in rupees; 0 (the default of [Limits]
        /// PositionLimit) sends no position notices.
        /// </summary>
        public void SetPositionLimit(int memberId, long rupees)
        {
            _positionLimit[memberId] = rupees;
        }

        /// <summary>
        /// After a trade: the member's proprietary position (what its traders' OWN trades of the day
        /// bought less what they sold, in rupees, either way) as a share of its position limit, sent
        /// as a member-level position notice when it enters another band.
        /// </summary>
        private void CheckPositionLimit(int memberId)
        {
            long limit = _positionLimit.GetOrAdd(memberId, key => long.Parse(Setting("Limits.PositionLimit", "0")));
            if (limit <= 0)
                return;
            decimal position = 0;
            foreach (Tuple<int, int> key in Day.Keys.Where(k => k.Item1 == memberId).ToList())
                position += TradesOf(key.Item1, key.Item2).Where(t => t.ClientId == "OWN").Sum(t => (t.BuyOrSell == "B" ? 1 : -1) * t.Rate * (decimal)t.Qty) / 100;
            int percentage = (int)(Math.Abs(position) * 10000 / limit);
            int band = Band(percentage);
            int previous = _positionBand.GetOrAdd(memberId, 0);
            if (band == previous)
                return;
            _positionBand[memberId] = band;
            DateTime now = DateTime.Now;
            var notice = new EMemLevelPosDetailUMSGrp
            {
                ScripCode = 0, AlertType = 1, Percentage = percentage, SegType = 1, ClientId = "OWN", chMemberId = memberId.ToString(), Filler7 = limit, Filler8 = (long)Math.Abs(position),
                Filler12 = band > previous ? ">" : "<", Year = now.Year.ToString(), Month = now.Month.ToString(), Day = now.Day.ToString(), Hour = now.Hour.ToString(),
                Minute = now.Minute.ToString(), Second = now.Second.ToString(), Filler13 = "", Filler14 = "", Message = "", Cpcode = "", Filler15 = "",
            };
            foreach (Session session in Sessions(ServerKind.Exchange).Where(s => s.LoggedOn && s.MemberId == memberId))
                session.Send(new EMemLevelPosUMS { NoOfRecs = 1, lstMemLevelPosDetailUMSGrp = new List<object> { notice } }, 0);
        }

        /// <summary>
        /// Rupee value bought and sold in the trader's trades of the day (rates in paise).
        /// </summary>
        private void TradedValues(int memberId, int traderId, out decimal bought, out decimal sold)
        {
            List<ETraderTradeUMSGrp> trades = TradesOf(memberId, traderId);
            bought = trades.Where(t => t.BuyOrSell == "B").Sum(t => t.Rate * (decimal)t.Qty) / 100;
            sold = trades.Where(t => t.BuyOrSell == "S").Sum(t => t.Rate * (decimal)t.Qty) / 100;
        }

        private void TradeLimit(Session session, uint tag)
        {
            if (!session.LoggedOn)
            {
                session.Send(new ETradeLimitReply { ReplyCode = Rejected, ReplyTxt = "Not logged on" }, tag);
                return;
            }
            TraderLimits limits = LimitsOf(session.MemberId, session.TraderId);
            session.Send(new ETradeLimitReply
            {
                ReplyCode = Accepted, MsgTag = tag, ReplyTxt = "Trade limits", TraderId = session.TraderId, Alias = "",
                GrossLimitBuy = limits.GrossBuy, GrossLimitSell = limits.GrossSell, NetValue = limits.NetValue,
                MaxQuantity = limits.MaxQuantity, MaxValue = limits.MaxValue
            }, tag);
        }

        /// <summary>
        /// The group limits of the trader the request names (an admin may ask for any of its member's).
        /// </summary>
        private void GroupWiseLimit(Session session, ETradeGWLimitRequest request, uint tag)
        {
            int traderId = (int)request.TraderId;
            bool allowed = session.LoggedOn && (traderId == session.TraderId || (session.User != null && session.User.Role == "Admin"));
            if (!allowed || FindUser(session.MemberId, traderId) == null)
            {
                session.Send(new ETradeGWLimitReply { ReplyCode = Rejected, MsgTag = tag, ReplyTxt = allowed ? "Trader not found" : "Not allowed" }, tag);
                return;
            }
            List<object> groups = LimitsOf(session.MemberId, traderId).Groups
                .Select(g => (object)new EGroupWiseLimitDet { GroupName = g.Key, Filler = "", BuyValue = g.Value.Item1, SellValue = g.Value.Item2 }).ToList();
            session.Send(new ETradeGWLimitReply { ReplyCode = Accepted, MsgTag = tag, ReplyTxt = "Group-wise limits", NoOfRecs = groups.Count, lstTraderGwLimitGrp = groups }, tag);
        }

        /// <summary>
        /// The BOW user's deposits, what its buys of the day use of them and its sales.
        /// </summary>
        private void BowMarginPosition(Session session, BowListMarginPositionRequest request, uint tag)
        {
            User user = BowUser(request.USLoginId ?? "");
            if (!session.LoggedOn || user == null || user.TraderId != session.TraderId)
            {
                session.Send(new BowListMarginPositionReply { ReplyCode = Rejected, ReplyMsg = "Not logged on as " + request.USLoginId }, tag);
                return;
            }
            TraderLimits limits = LimitsOf(user.MemberId, user.TraderId);
            decimal bought, sold;
            TradedValues(user.MemberId, user.TraderId, out bought, out sold);
            session.Send(new BowListMarginPositionReply
            {
                ReplyCode = Accepted, ReplyMsg = "",
                CashDeposit = limits.CashDeposit.ToString("0.00"), AdditionalDeposit = limits.AdditionalDeposit.ToString("0.00"),
                PLMargin = "0.00", MTMMargin = "0.00", EquitySales = sold.ToString("0.00"), DepositUsed = bought.ToString("0.00"),
                DepositRemaining = (limits.CashDeposit + limits.AdditionalDeposit - bought).ToString("0.00")
            }, tag);
        }
    }
}
