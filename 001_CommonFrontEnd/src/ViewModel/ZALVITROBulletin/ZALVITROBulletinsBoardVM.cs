namespace CommonFrontEnd.ViewModel.ZALVITROBulletin
{
    /// <summary>
    /// The exchange's bulletin board.
    /// </summary>
    public class ZALVITROBulletinsBoardVM : BaseViewModel
    {
    }
}
