using CommonFrontEnd.Model.Order;
using CommonFrontEnd.Model.Trade;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.ViewModel;
using System;
using System.Linq;

namespace CommonFrontEnd.Common
{
    /// <summary>
    /// The trader's gross buy and sell limits (Limit.g_Limit): checked when an order is sent,
    /// charged with the value of orders and downloaded trades, released when orders come back.
    /// </summary>
    public static partial class CommonFunctions
    {
        private static readonly object LimitLock = new object();

        /// <summary>
        /// Creates the limit memory of the four segments at logon from the gross limits of the
        /// logon status (0 equity, 1 derivatives, 2 currency, 3 commodity); nothing is utilised.
        /// </summary>
        public static void InitializeLimitMemory()
        {
            lock (LimitLock)
            {
                LimitDetails[] limits = new LimitDetails[4];
                for (int i = 0; i < limits.Length; i++)
                {
                    limits[i] = new LimitDetails();
                    if (MainWindowVM.objLogOnStatus != null && i < MainWindowVM.objLogOnStatus.Count && MainWindowVM.objLogOnStatus[i] != null)
                    {
                        limits[i].GrossBuyLimit = MainWindowVM.objLogOnStatus[i].GrossBuyLimit;
                        limits[i].GrossSellLimit = MainWindowVM.objLogOnStatus[i].GrossSellLimit;
                    }
                }
                Limit.g_Limit = limits;
            }
        }

        private static LimitDetails LimitOf(string segment)
        {
            int index = GetSegment(segment);
            LimitDetails[] limits = Limit.g_Limit;
            if (index < 0 || limits == null || index >= limits.Length)
                return null;
            return limits[index];
        }

        /// <summary>
        /// Side and rupee value (price × quantity × multiplier) of an order or trade; false for
        /// other models.
        /// </summary>
        private static bool TryGetLimitValue(object model, int action, out bool isBuy, out double value)
        {
            isBuy = true;
            value = 0;
            if (model is OrderModel order)
            {
                isBuy = order.BuySellIndicator == Enumerations.Order.BuySellFlag.B.ToString();
                int decimals = order.decimalPoint > 0 ? order.decimalPoint : GetDecimal((int)order.ScripCode);
                // New and rejected orders count in full; returned and downloaded orders by what
                // is still open; a killed IOC order by the killed quantity.
                long quantity = order.OriginalQty;
                if (action == Limit.ORDRETURN || action == Limit.ORDDNLD)
                    quantity = order.PendingQuantity > 0 ? order.PendingQuantity : order.OriginalQty;
                else if (action == Limit.IOCACTION)
                    quantity = order.KillQty > 0 ? order.KillQty : order.PendingQuantity;
                value = order.Price / Math.Pow(10, decimals) * quantity * GetTradableLotValue(order.ScripCode);
                return true;
            }
            if (model is TradeUMS trade)
            {
                isBuy = trade.Side == 1;
                int decimals = trade.DecimalLocator > 0 ? trade.DecimalLocator : GetDecimal((int)trade.ScripCode);
                long multiplier = trade.QuantityMultiplier > 0 ? trade.QuantityMultiplier : 1;
                value = trade.Rate / Math.Pow(10, decimals) * trade.LastQty * multiplier * GetTradableLotValue(trade.ScripCode);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Applies a limit action (Limit.ORDAUD, REJECTED, ...) of an order or trade of the
        /// segment. ORDAUD of a new order (mode 0) fails, with the reason in the order's reply
        /// text, when its value is above the available gross limit of its side; a limit of 0 is
        /// no limit. LIMITVIOLATE (order accepted for sending), ORDDNLD and TRDDNLD charge the
        /// value; REJECTED, ORDRETURN and IOCACTION release it. Only the ZALVITRO limits are kept.
        /// </summary>
        public static bool ValidateLimit(string exchange, int mode, int action, string segment, object model)
        {
            if (!string.IsNullOrEmpty(exchange) && exchange != Enumerations.Exchange.ZALVITRO.ToString())
                return true;
            LimitDetails limit = LimitOf(segment);
            if (limit == null || !TryGetLimitValue(model, action, out bool isBuy, out double value))
                return true;

            lock (LimitLock)
            {
                switch (action)
                {
                    case Limit.ORDAUD:
                        if (mode != 0)
                            return true;
                        double limitAmount = isBuy ? limit.GrossBuyLimit : limit.GrossSellLimit;
                        double available = isBuy ? limit.AvailGrossBuyLimit : limit.AvailGrossSellLimit;
                        if (limitAmount > 0 && value > available)
                        {
                            if (model is OrderModel order)
                                order.ReplyText = string.Format("Gross {0} limit exceeded. Available : {1}, Order value : {2}",
                                    isBuy ? "buy" : "sell", FormatDecimal((decimal)Math.Max(available, 0), 2), FormatDecimal((decimal)value, 2));
                            return false;
                        }
                        return true;
                    case Limit.LIMITVIOLATE:
                    case Limit.ORDDNLD:
                    case Limit.TRDDNLD:
                        if (isBuy) limit.UtilisedGrossBuy += value; else limit.UtilisedGrossSell += value;
                        return true;
                    case Limit.REJECTED:
                    case Limit.ORDRETURN:
                    case Limit.IOCACTION:
                        if (isBuy) limit.UtilisedGrossBuy = Math.Max(0, limit.UtilisedGrossBuy - value);
                        else limit.UtilisedGrossSell = Math.Max(0, limit.UtilisedGrossSell - value);
                        return true;
                    default:
                        return true;
                }
            }
        }

        /// <summary>Charges the value of an order accepted for sending to the limit of its segment index.</summary>
        public static void CalculateGrossValue(int segmentIndex, int action, OrderModel order)
        {
            LimitDetails[] limits = Limit.g_Limit;
            if (order == null || limits == null || segmentIndex < 0 || segmentIndex >= limits.Length)
                return;
            ValidateLimit(Enumerations.Exchange.ZALVITRO.ToString(), 0, action, order.Segment, order);
        }

        private static string LakhText(double rupees)
        {
            return rupees <= 0 ? "0.00" : FormatDecimal((decimal)rupees / 100000m, 2);
        }

        /// <summary>
        /// Title of an order window with the available limits of a segment (segmentIndex 0
        /// equity ... 4 eGR) in lakhs: "&lt;title&gt; EQX - Buy Limit: [x L], Sell Limit: [y L]".
        /// The part of the old title before " - " is kept as the window name; "N" adds no
        /// segment name.
        /// </summary>
        public static string GetTraderLimit(int segmentIndex, LimitDetails limit, string screen, string title, bool update)
        {
            string name = title ?? string.Empty;
            int dash = name.IndexOf(" - ");
            if (dash >= 0)
                name = name.Substring(0, dash);
            string[] segmentNames = { "EQX", "EDX", "CDX", "COM", "EGR" };
            string[] words = name.Split(' ');
            if (words.Length > 0 && segmentNames.Contains(words[words.Length - 1]))
                name = string.Join(" ", words.Take(words.Length - 1));
            if (screen != "N" && segmentIndex >= 0 && segmentIndex < segmentNames.Length)
                name = name + " " + segmentNames[segmentIndex];
            if (limit == null)
                return name;
            return string.Format("{0} - Buy Limit: [{1} L], Sell Limit: [{2} L]", name, LakhText(limit.AvailGrossBuyLimit), LakhText(limit.AvailGrossSellLimit));
        }

        /// <summary>Limit part of the fast order entry title: "B:[x L] S:[y L]" in lakhs.</summary>
        public static string FOE_GetTraderLimit(LimitDetails limit, string limitValue, bool update)
        {
            if (limit == null)
                return limitValue;
            return string.Format("B:[{0} L] S:[{1} L]", LakhText(limit.AvailGrossBuyLimit), LakhText(limit.AvailGrossSellLimit));
        }
    }
}
