/*
 * Sends an institution admin's reset of a dealer's password to the institution server.
 * ResetPassword calls it only when UsesInstitutionServer is true, passing the checked dealer id
 * and the chosen password.
 */
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Processor.INST;

namespace CommonFrontEnd.ViewModel.Login
{
    /// <summary>
    /// An institution admin's reset of a dealer's password on the institution server.
    /// </summary>
    public partial class TraderPasswordResetVM
    {
        partial void ResetOnInstitution(int dealerId, string password)
        {
            UtilityLoginDetails login = UtilityLoginDetails.GETInstance;
            var request = new EChangePWDINSTRequest();
            // The admin's own ids fill the source fields, and the dealer being reset goes in
            // RequestInstTraderId.
            request.SourceMember = login.InstId;
            request.SourceTrader = login.DealerId;
            request.RequestInstTraderId = dealerId;
            request.OldPassword = "";
            request.NewPassword = password;
            new INSTAuthenticationProcessor().ProcessChangePWDRequest(request);
        }
    }
}
