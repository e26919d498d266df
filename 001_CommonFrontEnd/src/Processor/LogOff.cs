/*
 * Builds the logoff request and handles its reply, whose only effect is to close the application.
 * Convert sends the password with blank contact and request-type fields and encodes the checked
 * segments as one letter in Filler_c.
 */
namespace CommonFrontEnd.Processor
{
    using CommonFrontEnd.Common;
    using CommonFrontEnd.Global;
    using CommonFrontEnd.Model;
    using CommonFrontEnd.Model.ETIMessageStructure;
    using CommonFrontEnd.ViewModel;
    using System;
    using System.Windows;

    /// <summary>
    /// logoff request class
    /// </summary>
    public class LogOff : IProcessor, IRequestProcessor
    {
        public EBaseRequest Convert(BaseRequest oBaseRequest)
        {
            LogOffRequest logOnRequest = oBaseRequest as LogOffRequest;
            ElogOffRequest objETILogOnReq = new ElogOffRequest();
            try
            {
                objETILogOnReq.Password = logOnRequest.Password;
                objETILogOnReq.EmailId = "";
                objETILogOnReq.PriMobileNo = "";
                objETILogOnReq.SecMobileNo = "";
                objETILogOnReq.RequestType = "";
                // The tests run from widest to narrowest and the first match wins. All three
                // segments give 'A', currency with equity 'G', currency with commodity 'H',
                // commodity with equity 'F', and single segments 'C', 'D' or 'E'. With none
                // checked, Filler_c keeps its default, and the derivative flag is not read.
                if (logOnRequest.EquitySegChk && logOnRequest.COMSegChk && logOnRequest.CurSegChk) { objETILogOnReq.Filler_c = 'A'; }
                else if (logOnRequest.CurSegChk && logOnRequest.EquitySegChk) { objETILogOnReq.Filler_c = 'G'; }
                else if (logOnRequest.CurSegChk && logOnRequest.COMSegChk) { objETILogOnReq.Filler_c = 'H'; }
                else if (logOnRequest.COMSegChk && logOnRequest.EquitySegChk) { objETILogOnReq.Filler_c = 'F'; }
                else if (logOnRequest.CurSegChk) { objETILogOnReq.Filler_c = 'C'; }
                else if (logOnRequest.COMSegChk) { objETILogOnReq.Filler_c = 'D'; }
                else if (logOnRequest.EquitySegChk) { objETILogOnReq.Filler_c = 'E'; }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
            return objETILogOnReq;
        }

        public void ProcessResponse(EBaseReply oEBaseReply)
        {
            ELogOffReply eLogoffReply = new ELogOffReply();
            eLogoffReply = oEBaseReply as ELogOffReply;
            // The reply contents are not inspected; any reply closes the application.
            MainWindowVM.OnCloseApplicationActivity();
        }

    }
}
