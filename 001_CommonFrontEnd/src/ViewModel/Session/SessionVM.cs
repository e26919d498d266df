namespace CommonFrontEnd.ViewModel.Session
{
    /// <summary>
    /// The session broadcast window: the market sessions of each segment.
    /// </summary>
    public class SessionVM : BaseViewModel
    {
    }
}
