using CommonFrontEnd.Global;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.ViewModel;
using System.Linq;

namespace CommonFrontEnd.Common
{
    /// <summary>
    /// Checks that read the memories of the order and institution windows (MainWindowVM).
    /// </summary>
    public static partial class Validations
    {
        /// <summary>A market picture query needs the exchange logon and no query already running.</summary>
        public static bool MarketPictureRequest(ref string message)
        {
            string category = string.Empty;
            if (!UtilityLoginDetails.GETInstance.IsLoggedIN)
                return Fail("Not logged in to the exchange", ref message, ref category);
            if (!MainWindowVM.IsMarketRequestCompleted)
                return Fail("Market picture request is in progress. Please wait.", ref message, ref category);
            return Pass(ref message);
        }

        /// <summary>A modified split order may not raise the transmitted quantity above the split's quantity.</summary>
        public static bool CheckUpdateInstTransmittedQty(OrderModel order, ref string errorMessage)
        {
            errorMessage = string.Empty;
            if (order == null || !MainWindowVM.GetInstance.InstructionMemory.TryGetValue(order.SplitID, out var split) || split == null)
                return true;
            OrderModel original = MemoryManager.OrderDictionary.Values.FirstOrDefault(x => x != null && x.OrderId == order.OrderId && x.ScripCode == order.ScripCode);
            long increase = order.OriginalQty - (original != null ? original.OriginalQty : order.OriginalQty);
            if (increase <= 0)
                return true;
            return CheckInstTransmittedQty(order, split.Quantity, increase, split.TransmittedQty, ref errorMessage);
        }
    }
}
