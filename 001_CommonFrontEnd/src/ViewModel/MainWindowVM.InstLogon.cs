using System;
using CommonFrontEnd.Common;
using CommonFrontEnd.Controller;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Processor.INST;

namespace CommonFrontEnd.ViewModel
{
    /// <summary>
    /// The institution logon of an exchange terminal.
    /// </summary>
    public partial class MainWindowVM
    {
        /// <summary>
        /// An exchange terminal logs on to the institution server with its session's ids, so that
        /// it is known there (registered) and gets the institution's messages.
        /// </summary>
        public void CheckBoltAdminRegistered()
        {
            try
            {
                UtilityLoginDetails login = UtilityLoginDetails.GETInstance;
                if (BaseController.GetConnection(ServerKind.INST) == null && !BaseController.Connect(ServerKind.INST))
                    return;
                BaseController.SendConnection(ServerKind.INST, login.MemberId, login.TraderId, 0);
                var request = new EAuthenticationINSTRequest();
                request.SourceMember = login.MemberId;
                request.SourceTrader = login.TraderId;
                request.Password = login.DecryptedPassword;
                new INSTAuthenticationProcessor().ProcessLogonRequest(request);
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
    }
}
