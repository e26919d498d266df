namespace CommonFrontEnd.ViewModel.Trade
{
    /// <summary>
    /// View model of the Option window, which holds no settings of its own.
    /// </summary>
    public class OptionVM : BaseViewModel
    {
    }
}
