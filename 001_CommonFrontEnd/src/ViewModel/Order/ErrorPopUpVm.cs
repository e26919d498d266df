using CommonFrontEnd.Model.Order;

namespace CommonFrontEnd.ViewModel.Order
{
    /// <summary>
    /// The order error pop-up: shows the last order error set before it opens.
    /// </summary>
    public class ErrorPopUpVm : BaseViewModel
    {
        /// <summary>
        /// The error the next pop-up shows.
        /// </summary>
        public static string LastError { get; set; }

        private string _errorMessage;
        public string ErrorMessage { get { return _errorMessage; } set { _errorMessage = value; NotifyPropertyChanged("ErrorMessage"); } }

        public ErrorPopUpVm()
        {
            ErrorMessage = LastError;
        }

        /// <summary>
        /// The text of the exchange's answer to an order, for its entry window; a rejection's text
        /// is also shown in the pop-up.
        /// </summary>
        public static string Reply(OrderModel order)
        {
            if (order.ReplyCode > 0)
            {
                LastError = order.ReplyText;
                UiThread.Run(() => new View.Order.ErrorPopUpWindow().Show());
            }
            return order.ReplyText;
        }
    }
}
