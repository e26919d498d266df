/*
 * Builds an institution change-password request from the logged-in session and hands it to a new
 * INSTAuthenticationProcessor. ChangePassword in ChangePasswordVM.cs calls this only for a
 * logged-in institution terminal.
 */
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Processor.INST;

namespace CommonFrontEnd.ViewModel.Login
{
    /// <summary>
    /// The own password change on the institution server.
    /// </summary>
    public partial class ChangePasswordVM
    {
        partial void ChangeInstitutionPassword(string oldPassword, string newPassword)
        {
            UtilityLoginDetails login = UtilityLoginDetails.GETInstance;
            var request = new EChangePWDINSTRequest();
            request.SourceMember = login.InstId;
            request.SourceTrader = login.DealerId;
            // The dealer is both the sender and the trader whose password changes.
            request.RequestInstTraderId = login.DealerId;
            request.OldPassword = oldPassword;
            request.NewPassword = newPassword;
            new INSTAuthenticationProcessor().ProcessChangePWDRequest(request);
        }
    }
}
