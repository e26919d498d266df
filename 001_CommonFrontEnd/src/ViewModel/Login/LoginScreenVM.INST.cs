/*
 * Builds the institution server's logon and logoff requests and hands them to
 * INSTAuthenticationProcessor. LogOn calls the logon with the screen's parsed ids once the
 * institution connection is open, and the logoff reads back the ids and password that LogOn stored
 * in UtilityLoginDetails.
 */
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Processor.INST;

namespace CommonFrontEnd.ViewModel
{
    /// <summary>
    /// The login screen's logon and logoff on the institution server.
    /// </summary>
    public partial class LoginScreenVM
    {
        partial void LogOnToInstitution(int memberId, int traderId, string password)
        {
            var request = new EAuthenticationINSTRequest();
            request.SourceMember = memberId;
            request.SourceTrader = traderId;
            request.Password = password;
            // Increments the shared counter before sending it, so a counter at 4 sends 5 and stays
            // at 5.
            request.SequenceNo = ++MainWindowVM.instsequencenumber;
            new INSTAuthenticationProcessor().ProcessLogonRequest(request);
        }

        internal partial void LogOffFromInstitution()
        {
            UtilityLoginDetails login = UtilityLoginDetails.GETInstance;
            var request = new ELogOffINSTRequest();
            request.SourceMember = login.MemberId;
            request.SourceTrader = login.TraderId;
            request.Password = login.DecryptedPassword;
            new INSTAuthenticationProcessor().ProcessInstLogOffRequest(request);
        }
    }
}
