/*
 * Keeps the main window's message list, newest first, and writes each line to the message log as
 * well. Every public method formats its input into text, a category, an activity name and a
 * colour, then calls AddMessage. AddMessage numbers the line from a static counter, inserts it on
 * the UI thread when an application exists, and writes it to the log. A failure while adding a
 * line is logged and swallowed, so the caller is never interrupted.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using CommonFrontEnd.Common;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.Model.Trade;

namespace CommonFrontEnd.ViewModel
{
    /// <summary>
    /// The message window of the main window: one line for each request sent, reply and unsolicited
    /// message received, each also written to the day's message log.
    /// </summary>
    public class CommonMessagingWindowVM : BaseViewModel
    {
        /// <summary>
        /// This counter is shared by all lines and pre-incremented, so the first line gets 1 and
        /// each later line gets the next number.
        /// </summary>
        private static long messageSeq;

        /// <summary>
        /// Text put before the category of the lines of BOW orders.
        /// </summary>
        public static string gBowstrAppend = "BOW ";

        public static ObservableCollection<CommonMessagingWindowModel> Messages { get; } = new ObservableCollection<CommonMessagingWindowModel>();

        private static void AddMessage(string message, string category, string activityName, string color, object data = null, string scripId = null)
        {
            try
            {
                // MessageTime keeps the full timestamp for the line, while Time is the HH:mm:ss
                // text shown in the window.
                var line = new CommonMessagingWindowModel
                {
                    MessageSeq = ++messageSeq,
                    MessageTime = DateTime.Now,
                    Time = DateTime.Now.ToString("HH:mm:ss"),
                    Message = message,
                    Category = category,
                    ActivityName = activityName,
                    CatColor = color,
                    ScripID = scripId,
                    Data = data
                };
                // With no running application the list is changed directly. Otherwise
                // Dispatcher.Invoke runs the insert on the UI thread and waits for it. Index 0
                // keeps the newest line at the top.
                if (Application.Current == null)
                    Messages.Insert(0, line);
                else
                    Application.Current.Dispatcher.Invoke(() => Messages.Insert(0, line));
                // The log is written after the insert, under the "CMW" tag, with the same line
                // object that was shown.
                MainWindowVM.WriteLogFiles("CMW", null, line);
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }

        public static void ProcessMiscellaneousMessages(string message, string category, string color = "Black")
        {
            // A miscellaneous message uses its category as its activity name too, and defaults to
            // black.
            AddMessage(message, category, category, color);
        }

        public static void ProcessOnlineOrders(OrderModel order, string activity)
        {
            // The order's Symbol is read here, outside AddMessage's try, so a null order throws to
            // the caller. Order lines are black with category "Ord"; request lines below are blue
            // with "Req".
            AddMessage(OrderText(order) + " " + activity, "Ord", activity, "Black", order, order.Symbol);
        }

        public static void ProcessOnlineOrdersRequest(OrderModel order, string activity)
        {
            AddMessage(OrderText(order) + " " + activity, "Req", activity, "Blue", order, order.Symbol);
        }

        public static void ProcessOnlineTrades(TradeUMS trade)
        {
            // A trade line reads as scrip code, buy/sell flag, last quantity @ rate in rupees,
            // then "Traded", in green. The scrip code is used as the line's ScripID.
            AddMessage(string.Format("{0} {1} {2}@{3} Traded", trade.ScripCode, trade.BSFlag, trade.LastQty, trade.RateInRupeesString), "Trd", "Trade", "Green", trade, trade.ScripCode.ToString());
        }

        private static string OrderText(OrderModel order)
        {
            return string.Format("{0} {1} {2}@{3} {4}", order.Symbol, order.BuySellIndicator, order.OriginalQty, order.Price, order.OrderId);
        }

        /// <summary>
        /// A line of the institution server: messageType is "Req", "Res" or "UMS", messageId the
        /// message number.
        /// </summary>
        public static void CMWDisplayINSTMessage(string message, string messageType, string messageId)
        {
            AddMessage(message, messageType, messageId, "Black");
        }

        public static void CMWParentINST(object parent, string message, string messageType)
        {
            // For these institution lines the object passed in is kept in Data, and the fixed text
            // or "Parent" names the activity.
            AddMessage(message, messageType, "Parent", "Black", parent);
        }

        public static void CMWSplitINST(object split, string message, string messageType, string messageId)
        {
            AddMessage(message, messageType, messageId, "Black", split);
        }

        public static void CMWParentAllocation(object allocation, string messageType, string messageId)
        {
            AddMessage("Parent Allocation", messageType, messageId, "Black", allocation);
        }

        public static void CMWSplitAllocation(object allocation, string messageType, string messageId)
        {
            AddMessage("Split Allocation", messageType, messageId, "Black", allocation);
        }

        public static void CMWOtherTerminal(object order, string messageType, string messageId)
        {
            AddMessage("Other Terminal Order", messageType, messageId, "Black", order);
        }

        public static void CMWOtherTerminalPosition(object position, string messageType, string messageId)
        {
            AddMessage("Other Terminal Position", messageType, messageId, "Black", position);
        }
    }
}
