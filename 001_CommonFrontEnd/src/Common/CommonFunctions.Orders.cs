using CommonFrontEnd.Global;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.ViewModel.Profiling;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;

namespace CommonFrontEnd.Common
{
    /// <summary>
    /// Building orders from the fields of the order windows, and the order checks the windows
    /// share (blocked scrips and groups, CP codes, surveillance messages, rate keys).
    /// </summary>
    public static partial class CommonFunctions
    {
        #region Order model
        /// <summary>
        /// Fills an order from the fields of an order window. Quantities and the rate are the
        /// texts typed; the rate goes to Price in paise of the scrip's precision (0 for a market
        /// order). flag1/flag2 are the window's GTC/GTD-style flags and are not part of the order;
        /// orderAction is A (add), U (modify) or D (delete) and sets Mode 0, 1 or 2.
        /// </summary>
        public static void ModelCreation(string scripCode, string scripId, string segment, string buySell, string quantity, string revealQuantity, string rate, string orderStatus,
            string clientType, string clientId, string orderType, string retention, string cpCode, bool flag1, bool flag2, string marketProtection, string orderAction, ref OrderModel order)
        {
            if (order == null)
                order = new OrderModel();
            long code;
            long.TryParse(scripCode?.Trim(), out code);
            string segmentName = string.IsNullOrEmpty(segment) ? GetSegmentID(code) : segment;
            int decimals = GetDecimal((int)code, Enumerations.Exchange.ZALVITRO.ToString(), segmentName);
            bool isNse = segmentName == Enumerations.Segment.NEquity.ToString() || segmentName == Enumerations.Segment.NDerivative.ToString();

            order.ScripCode = code;
            order.Symbol = string.IsNullOrEmpty(scripId) ? GetScripId(code, Enumerations.Exchange.ZALVITRO.ToString(), segmentName) : scripId;
            order.ScripName = GetScripName(code, isNse ? Enumerations.Exchange.NSE.ToString() : Enumerations.Exchange.ZALVITRO.ToString(), segmentName);
            order.Segment = segmentName;
            order.SegmentFlag = SegmentFlag(segmentName);
            order.Exchange = isNse ? Enumerations.Exchange.NSE.ToString() : Enumerations.Exchange.ZALVITRO.ToString();
            order.IsBOWOrder = isNse;
            order.BuySellIndicator = buySell?.Trim().ToUpper();
            int.TryParse(quantity?.Trim(), out int qty);
            order.OriginalQty = qty;
            order.PendingQuantity = qty;
            int.TryParse(revealQuantity?.Trim(), out int reveal);
            order.RevealQty = reveal > 0 ? reveal : qty;
            order.decimalPoint = decimals;
            int.TryParse(GetMarketLot(code), out int lot);
            order.MarketLot = lot;
            order.TickSize = GetTickSize(code);
            order.Group = GetGroupName(code, order.Exchange, segmentName);
            order.ClientType = clientType?.Trim().ToUpper();
            order.ClientId = clientId?.Trim().ToUpper();
            order.OrderType = orderType?.Trim().ToUpper();
            order.OrderRetentionStatus = retention?.Trim();
            order.ParticipantCode = cpCode?.Trim().ToUpper();
            // Sent as a whole number (OrderBaseProcessor.Convert); none given is 0.
            order.ProtectionPercentage = string.IsNullOrWhiteSpace(marketProtection) ? "0" : marketProtection;

            bool isMarket = order.OrderType == Enumerations.OrderTypeList.G.ToString() || string.IsNullOrWhiteSpace(rate)
                || rate.Trim().ToUpper() == ConstantMessages.ORDER_TYPE_PF_CONV || rate.Trim() == "/";
            if (!isMarket && decimal.TryParse(rate.Trim(), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out decimal price))
            {
                order.Price = (long)Math.Round(price * (decimal)Math.Pow(10, decimals));
                order.PriceS = FormatDecimal(price, decimals);
            }
            else
            {
                order.Price = 0;
                order.PriceS = ConstantMessages.ORDER_TYPE_PF_CONV;
            }

            string action = string.IsNullOrWhiteSpace(orderAction) ? Enumerations.Order.Modes.A.ToString() : orderAction.Trim().ToUpper();
            order.OrderAction = action;
            order.Mode = action == Enumerations.Order.Modes.U.ToString() ? 1 : action == Enumerations.Order.Modes.D.ToString() ? 2 : 0;
        }

        /// <summary>Complete client id of a short client id of the client profile; empty when none.</summary>
        public static string SetCompleteClientID(string shortClientId)
        {
            if (string.IsNullOrWhiteSpace(shortClientId))
                return string.Empty;
            string id = shortClientId.Trim();
            var client = ClientProfilingVM.GetInstance.ObjClientCollection?.FirstOrDefault(x => string.Equals(x.ShortClientId, id, StringComparison.OrdinalIgnoreCase));
            if (client != null && !string.IsNullOrWhiteSpace(client.CompleteClientId))
                return client.CompleteClientId.Trim().ToUpper();
            if (MasterSharedMemory.objClientMasterDict.TryGetValue(id, out MasterSharedMemory.ClientMaster master) && !string.IsNullOrWhiteSpace(master.CompleteClientId))
                return master.CompleteClientId.Trim().ToUpper();
            return string.Empty;
        }

        /// <summary>
        /// An institutional (INST) order needs a CP code; the user is told when it is missing.
        /// </summary>
        public static bool CPcodecheck(string clientType, string cpCode, string segment, string clientId)
        {
            if (clientType?.Trim().ToUpper() == Enumerations.Order.ClientTypes.INST.ToString() && string.IsNullOrWhiteSpace(cpCode))
            {
                MessageBox.Show("CP Code is mandatory for INST client type.", ConstantMessages.Error, MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reason and filter (Enumerations.ReturnedOrderReason) of a returned order: RRM returns
        /// (message 1920), quote mass cancellations, and other cancellations whose reason is the
        /// exchange's text when it sends one.
        /// </summary>
        public static void GetReasonCodeForReturnedOrders(int messageType, long reasonCode, out string filterType, out string reason, string reasonText = "")
        {
            if (messageType == 1920)
            {
                filterType = Enumerations.ReturnedOrderReason.RRM.ToString();
                reason = "Returned in RRM";
            }
            else if (messageType == (int)Enumerations.OrderTypeDownload.QuoteCancelUMS)
            {
                filterType = Enumerations.ReturnedOrderReason.MASSCANCEL.ToString();
                reason = "Mass cancelled" + (reasonCode != 0 ? " (reason " + reasonCode + ")" : string.Empty);
            }
            else
            {
                filterType = Enumerations.ReturnedOrderReason.OTHER.ToString();
                reason = !string.IsNullOrWhiteSpace(reasonText) ? reasonText.Trim() : "Order returned (reason " + reasonCode + ")";
            }
        }
        #endregion

        #region Blocked scrips and groups
        /// <summary>
        /// Whether orders in the scrip are blocked by the user's order profile (its group is
        /// blocked, or it is in the temporary block list); tells the user so when showMessage is 1.
        /// </summary>
        public static bool GetStatusForScripBlockByUser(long scripCode, int showMessage)
        {
            string group = GetGroupName(scripCode, Enumerations.Exchange.ZALVITRO.ToString(), GetSegmentID(scripCode));
            bool blocked = (!string.IsNullOrEmpty(group) && ScripBlockLst.Contains(group))
                || (Scrip4L6LBlock && MasterSharedMemory.TempBlockList.Contains(scripCode));
            if (blocked && showMessage == 1)
                MessageBox.Show("Scrip " + GetScripId(scripCode, Enumerations.Exchange.ZALVITRO.ToString()) + " is blocked for orders.", ConstantMessages.Warning, MessageBoxButton.OK, MessageBoxImage.Warning);
            return blocked;
        }

        /// <summary>Groups the order profile blocks: F and G, P, and the trade-to-trade groups.</summary>
        public static List<string> CheckLstBlockScrips()
        {
            List<string> groups = new List<string>();
            OrderProfilingVM profile = OrderProfilingVM.GetInstance;
            if (profile.GrpFandGChecked) { groups.Add("F"); groups.Add("G"); }
            if (profile.GrpPChecked) groups.Add("P");
            if (profile.GrpT2TChecked) { groups.Add("T"); groups.Add("TS"); groups.Add("XT"); }
            return groups;
        }

        public static void FillLstBlockScrips(List<string> groups)
        {
            ScripBlockLst = groups ?? new List<string>();
        }

        /// <summary>Loads the blocked groups of the order profile at logon.</summary>
        public static void BlockUnblockScripGrpOnLoginCheck()
        {
            FillLstBlockScrips(CheckLstBlockScrips());
        }

        /// <summary>Remembers a scrip the exchange flags for block deals.</summary>
        public static void UpdateBlockDealScrip(long scripCode)
        {
            lock (BlockDealScrips)
            {
                if (!BlockDealScrips.Contains(scripCode))
                    BlockDealScrips.Add(scripCode);
            }
        }

        /// <summary>Scrips the exchange flags for block deals.</summary>
        public static List<long> BlockDealScrips = new List<long>();
        #endregion

        #region Surveillance
        /// <summary>Tells the user about the surveillance stages of the scrip of an order.</summary>
        public static void ASMGSMErrorMessage(long scripCode, string segment, string screen)
        {
            string text = ASMGSMText(scripCode);
            if (!string.IsNullOrEmpty(text))
                MessageBox.Show(text, ConstantMessages.Warning, MessageBoxButton.OK, MessageBoxImage.Warning);
        }
        #endregion
    }
}
