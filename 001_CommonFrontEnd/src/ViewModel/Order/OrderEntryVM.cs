namespace CommonFrontEnd.ViewModel.Order
{
    /// <summary>
    /// The swift order entry window: the normal order entry in a compact window of its own.
    /// ScreenTypes are the screen ids orders carry so that the replies reach the screen that sent
    /// them.
    /// </summary>
    public class OrderEntryVM : NormalOrderEntryVM
    {
        public enum ScreenTypes
        {
            Normal = 6,
            Fast = 7,
            StopLoss = 9,
            OddLot = 12,
            OrderSlicing = 17,
            Basket = 18,
            TimeBasedSlicing = 19
        }
    }
}
