namespace CommonFrontEnd.ViewModel.PersonalDownload
{
    /// <summary>
    /// The personal download that follows logon: the day's orders, trades and the rest.
    /// </summary>
    public class PersonalDownloadVM : BaseViewModel
    {
    }
}
