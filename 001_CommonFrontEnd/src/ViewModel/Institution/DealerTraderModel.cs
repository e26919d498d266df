namespace CommonFrontEnd.ViewModel.Institution
{
    /// <summary>
    /// One registered dealer or trader of the institution.
    /// </summary>
    public class DealerTraderModel : BaseViewModel
    {
    }
}
