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
    }
}
