/*
 * Builds the logon request and turns the logon reply into a LogonReply while pushing server data
 * into shared state. Convert copies credentials and contact fields, replacing null or empty
 * contact fields with empty strings, and packs four segment flags into one character.
 * ProcessResponse checks the server version first, then copies settlement, clock and failure data
 * and stores per-segment flags in MainWindowVM.objLogOnStatus. It then sets the trading date and
 * time, and always raises MemoryManager.OnLogonReplyReceived at the end.
 */
namespace CommonFrontEnd.Processor
{
    using CommonFrontEnd.Common;
    using CommonFrontEnd.Global;
    using CommonFrontEnd.Model;
    using CommonFrontEnd.Model.ETIMessageStructure;
    using CommonFrontEnd.SharedMemories;
    using CommonFrontEnd.View;
    using CommonFrontEnd.ViewModel;
    using CommonFrontEnd.ViewModel.DigitalClock;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Windows;

    /// <summary>
    /// logon request class
    /// </summary>
    public class LogOn : IProcessor, IRequestProcessor
    {
        public EBaseRequest Convert(BaseRequest oBaseRequest)
        {
            LogonRequest logOnRequest = oBaseRequest as LogonRequest;

            ELogonRequest objETILogOnReq = new ELogonRequest();

            try
            {
                objETILogOnReq.Password = logOnRequest.Password;
                // The trader ID travels in the message tag field.
                objETILogOnReq.MessageTag = logOnRequest.TraderID;
                objETILogOnReq.EmailId = !string.IsNullOrEmpty(logOnRequest.EmailId) ? logOnRequest.EmailId : objETILogOnReq.EmailId = "";
                objETILogOnReq.PriMobileNo = !string.IsNullOrEmpty(logOnRequest.PriMobileNo) ? logOnRequest.PriMobileNo : objETILogOnReq.PriMobileNo = "";
                objETILogOnReq.SecMobileNo = !string.IsNullOrEmpty(logOnRequest.SecMobileNo) ? logOnRequest.SecMobileNo : objETILogOnReq.SecMobileNo = "";
                objETILogOnReq.RequestType = !string.IsNullOrEmpty(logOnRequest.RequestType) ? logOnRequest.RequestType : objETILogOnReq.RequestType = "";
                // Flags are appended in the order commodity, currency, derivative, equity, forming
                // a binary string read with the most significant bit first. For example, commodity
                // and equity checked with the others unchecked gives "1001", which parses to 9, so
                // Filler_c becomes the character with code 9; the value ranges from 0 to 15.
                List<int> lstbin = new List<int>();
                lstbin.Add(logOnRequest.COMSegChk == true ? 1 : 0);
                lstbin.Add(logOnRequest.CurSegChk == true ? 1 : 0);
                lstbin.Add(logOnRequest.DerSegChk == true ? 1 : 0);
                lstbin.Add(logOnRequest.EquitySegChk == true ? 1 : 0);
                string strbin = string.Empty;
                foreach (int i in lstbin)
                {
                    strbin += i;
                }
                objETILogOnReq.Filler_c = (char)System.Convert.ToInt32(strbin,2);
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
            return objETILogOnReq;
        }

        public void ProcessResponse(EBaseReply oEBaseReply)
        {
            LogonReply oLogOnBase = new LogonReply();
            try
            {
                ELogonReply oEBaseCstm = oEBaseReply as ELogonReply;
                oLogOnBase.ReplyCode = oEBaseCstm.ReplyCode;
                // The authentication failure text is matched without regard to case and shown as
                // an incorrect password. A null message throws here and skips straight to the
                // finally block.
                oLogOnBase.ReplyMsg = oEBaseCstm.ReplyMsg.ToLower() == "connection authentication failed" ? "Incorrect Password" : oEBaseCstm.ReplyMsg;
                MainWindow mw = Application.Current?.Windows.OfType<MainWindow>().FirstOrDefault();
                
                // A different version, or a release number below the local one, blocks logon: once
                // the user presses OK the process is killed.
                if (oEBaseCstm.TWSCurVersion != UtilityLoginDetails.TwsCurrentVersion || System.Convert.ToInt32(oEBaseCstm.TWSCurRelease) < System.Convert.ToInt32(UtilityLoginDetails.TwsCurrentRelease))
                {
                    MessageBoxResult result = System.Windows.MessageBox.Show(mw, "IML Version Mismatched. ", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    if (result == MessageBoxResult.OK)
                    {
                        Process.GetCurrentProcess().Kill();
                    }
                }

                oLogOnBase.NormSettNo = oEBaseCstm.NormSettNo;
                oLogOnBase.Hour = oEBaseCstm.Hour;
                oLogOnBase.Minute = oEBaseCstm.Minute;
                oLogOnBase.Second = oEBaseCstm.Second;
                oLogOnBase.Year = oEBaseCstm.Year;
                oLogOnBase.Month = oEBaseCstm.Month;
                oLogOnBase.Day = oEBaseCstm.Day;

                oLogOnBase.FailureCount = oEBaseCstm.FailureCount;
                // Positions 0, 1 and 2 take the equity, derivative and currency flags and position
                // 4 takes the query interval, so the array must hold at least five entries.
                MainWindowVM.objLogOnStatus[0].HFLFFLag = oEBaseCstm.EquityHFLFFlag;
                MainWindowVM.objLogOnStatus[1].HFLFFLag = oEBaseCstm.DerHFLFFlag;
                MainWindowVM.objLogOnStatus[2].HFLFFLag = oEBaseCstm.CurrHFLFFlag;
                MainWindowVM.objLogOnStatus[4].HFLFFLag = oEBaseCstm.TLQueryInterval;
                CommonFunctions.InitializeLimitMemory();

                // When the hour is zero, the stored date and the clock are left unchanged.
                // Otherwise both get the same date and time built from the reply, and parts that
                // do not form a valid date throw and are logged.
                if (System.Convert.ToInt32(oLogOnBase.Hour) != 0)
                {
                    UtilityLoginDetails.GETInstance.TodaysDateTime = new DateTime(System.Convert.ToInt32(oLogOnBase.Year), System.Convert.ToInt32(oLogOnBase.Month), System.Convert.ToInt32(oLogOnBase.Day), System.Convert.ToInt32(oLogOnBase.Hour), System.Convert.ToInt32(oLogOnBase.Minute), System.Convert.ToInt32(oLogOnBase.Second));
                    CustomDigitalWindowVM.GetInstance.CustomTodaysTime = new DateTime(System.Convert.ToInt32(oLogOnBase.Year), System.Convert.ToInt32(oLogOnBase.Month), System.Convert.ToInt32(oLogOnBase.Day), System.Convert.ToInt32(oLogOnBase.Hour), System.Convert.ToInt32(oLogOnBase.Minute), System.Convert.ToInt32(oLogOnBase.Second));
                }
                MainWindowVM.GetInstance.UpdateInstMenuItem();
                UtilityLoginDetails.GETInstance.IsPeerConnected = oEBaseCstm.RollSettNo;
            }
            catch (Exception Ex)
            {
                ExceptionUtility.LogError(Ex);
            }
            finally
            {
                // Raised in finally, so listeners get a reply even when a step above threw; in
                // that case only the fields copied before the failure are filled.
                MemoryManager.OnLogonReplyReceived?.Invoke(oLogOnBase);
            }
        }
    }
}
