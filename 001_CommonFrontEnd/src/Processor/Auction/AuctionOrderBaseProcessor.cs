using System;
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.Auction;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.Processor.Auction
{
    /// <summary>
    /// Base of the auction order processors: message tags, the offers parked under their tag until
    /// the reply comes, and the events the auction windows listen to.
    /// </summary>
    public class AuctionOrderBaseProcessor
    {
        public static Action<object, string> AuctionOrderResponseReceived;
        public static Action<object, string> AuctionBatchOrderResponseReceived;
        public static Action<object, string> AuctionTouchLine_BatchResponseReceived;

        public uint GetOrderMessageTag()
        {
            UtilityLoginDetails.GETInstance.MaxMessageTag = UtilityLoginDetails.GETInstance.MaxMessageTag + 1;
            return System.Convert.ToUInt32(UtilityLoginDetails.GETInstance.MaxMessageTag);
        }

        /// <summary>
        /// Parks an offer under its message tag until the reply comes. A tag already parked is refused.
        /// </summary>
        public bool AuctionAddInDummyOrderMemory(uint messageTag, AuctionOrderModel oOrderModel)
        {
            if (oOrderModel == null)
                return false;
            return MemoryManager.AuctionDummyOrderMemory.TryAdd(messageTag, oOrderModel);
        }

        /// <summary>
        /// Keeps the offer held under the key as it is before a modify.
        /// </summary>
        public bool AddOrderInAuctionBackUpMemory(string key)
        {
            if (string.IsNullOrEmpty(key) || !MainWindowVM.AuctionOrderMemory.ContainsKey(key))
                return false;
            AuctionOrderModel oOrderModel = MainWindowVM.AuctionOrderMemory[key];
            MemoryManager.AuctionOrderBackupMemory.AddOrUpdate(key, oOrderModel, (oldKey, oldValue) => oOrderModel);
            return true;
        }

        /// <summary>
        /// Takes the offer parked under the reply's tag and completes it from the reply: reply code
        /// and text, offer id, time and the key it is held under.
        /// </summary>
        public AuctionOrderModel CreateOrderObjectOnSuccess(EAuctionOrderBaseReply oReply)
        {
            int msgTag = 0, offerId = 0;
            short replyCode = 0;
            string replyText = null, day = null, month = null, year = null, hour = null, minute = null, second = null, aud = null;
            if (oReply is EADDOrderReply add)
            {
                msgTag = add.MsgTag_l; replyCode = add.ReplyCode_s; offerId = add.XActionId_l; replyText = add.ReplyText_ca; aud = add.AUDCode ?? "A";
                day = add.Day_c; month = add.Month_c; year = add.Year_c; hour = add.Hour_c; minute = add.Minute_c; second = add.Second_c;
            }
            else if (oReply is EUpdateOrderReply upd)
            {
                msgTag = upd.MsgTag_l; replyCode = upd.ReplyCode_s; offerId = upd.XActionId_l; replyText = upd.ReplyText_ca; aud = "U";
                day = upd.Day_c; month = upd.Month_c; year = upd.Year_c; hour = upd.Hour_c; minute = upd.Minute_c; second = upd.Second_c;
            }
            else if (oReply is EDeleteOrderReply del)
            {
                msgTag = del.MsgTag_l; replyCode = del.ReplyCode_s; offerId = del.XActionId_l; replyText = del.ReplyText_ca; aud = "D";
                day = del.Day_c; month = del.Month_c; year = del.Year_c; hour = del.Hour_c; minute = del.Minute_c; second = del.Second_c;
            }

            if (msgTag == 0 && oReply != null)
                msgTag = (int)oReply.MessageTag;

            AuctionOrderModel oOrderModel;
            if (!MemoryManager.AuctionDummyOrderMemory.TryRemove((uint)msgTag, out oOrderModel))
                oOrderModel = new AuctionOrderModel { MessageTag = (uint)msgTag };

            oOrderModel.ReplyCode_s = replyCode;
            oOrderModel.ReplyText_ca = replyText;
            oOrderModel.AUD = aud;
            oOrderModel.Day_c = day; oOrderModel.Month_c = month; oOrderModel.Year_c = year;
            oOrderModel.Hour_c = hour; oOrderModel.Minute_c = minute; oOrderModel.Second_c = second;
            oOrderModel.Time = string.Format("{0}:{1}:{2}", hour, minute, second);
            if (replyCode == 0 && offerId > 0)
                oOrderModel.OfferId_l = offerId.ToString();
            if (string.IsNullOrEmpty(oOrderModel.OrderKey_l) && !string.IsNullOrEmpty(oOrderModel.OfferId_l))
                oOrderModel.OrderKey_l = string.Format("{0}_{1}", oOrderModel.ScripCode_l, oOrderModel.OfferId_l);
            return oOrderModel;
        }

        /// <summary>
        /// Tells the auction windows of a reply: deletes as AuctionDeleted, adds and modifies as
        /// AuctionExists; offers of a batch also go to the batch window that sent them.
        /// </summary>
        public void TakeActionOnReplyCode(AuctionOrderModel oOrderModel, string action)
        {
            if (oOrderModel == null)
                return;
            if (oOrderModel.IsAuctionBatchOrder)
                AuctionBatchOrderResponseReceived?.Invoke(oOrderModel, Enumerations.OrderExecutionStatus.AuctionBatch.ToString());
            if (oOrderModel.IsAuctionTouchLine_BatchOrder)
                AuctionTouchLine_BatchResponseReceived?.Invoke(oOrderModel, Enumerations.OrderExecutionStatus.AuctionTouchLineBatch.ToString());

            string status = action == "D" ? Enumerations.OrderExecutionStatus.AuctionDeleted.ToString() : Enumerations.OrderExecutionStatus.AuctionExists.ToString();
            AuctionOrderResponseReceived?.Invoke(oOrderModel, status);
        }
    }
}
