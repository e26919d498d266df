/*
 * Handles the logoff notice for the institutional link, acting only when the reply code is -7 and
 * ignoring every other code. When the institutional socket is down, it either closes the
 * application or, for a non-institutional terminal with an equity connection, drives a retry
 * counter kept on the shared UtilityLoginDetails instance. When the socket is still up, it reports
 * the disconnection, may ask the user, and then marks the institutional session as logged off.
 */
namespace CommonFrontEnd.Processor
{
    using CommonFrontEnd.Common;
    using CommonFrontEnd.Global;
    using CommonFrontEnd.Model.ETIMessageStructure;
    using CommonFrontEnd.ViewModel;
    using System.Windows;

    public class LogOffUMS : IProcessor
    {
        public void ProcessResponse(EBaseReply oEBaseReply)
        {
            UtilityLoginDetails objUtilties = UtilityLoginDetails.GETInstance;
            ELogOffUMS eLogoffReplyUMS = new ELogOffUMS();
            eLogoffReplyUMS = oEBaseReply as ELogOffUMS;
            // The method has no exception handling, so a reply of another type (null after the
            // cast) throws to the caller.
            if (eLogoffReplyUMS.ReplyCode == -7)
            {
                UtilityLoginDetails.GETInstance.IsInstLoginRequestSent = false;
                if (!UtilityLoginDetails.GETInstance.IsInstSocketConnected)
                {
                    // Institutional terminals, and terminals that are not Zalvitro terminals,
                    // close the application when the socket is already down.
                    if (UtilityLoginDetails.GETInstance.IsInstTerminal || !UtilityLoginDetails.GETInstance.IsZalvitroTerminal)
                    {
                        MainWindowVM.OnCloseApplicationActivity();
                    }
                    else if (!UtilityLoginDetails.GETInstance.IsInstTerminal && UtilityLoginDetails.GETInstance.IsEqConnected)
                    {
                        // AutoInstRequestCount steps through a fixed sequence across repeated
                        // replies. At 0, 1 and 2 it runs the registration check and counts up. At
                        // 3 it counts up to 4 and starts the automatic institutional request once.
                        // From 4 on, or when negative, nothing more happens.
                        if (UtilityLoginDetails.GETInstance.AutoInstRequestCount >= 0)
                        {
                            if (UtilityLoginDetails.GETInstance.AutoInstRequestCount <= 2)
                            {
                                if (UtilityLoginDetails.GETInstance.IsEqConnected)
                                {
                                    MainWindowVM.GetInstance.CheckBoltAdminRegistered();
                                }
                                UtilityLoginDetails.GETInstance.AutoInstRequestCount++;
                            }
                            else if (UtilityLoginDetails.GETInstance.AutoInstRequestCount == 3)
                            {
                                UtilityLoginDetails.GETInstance.AutoInstRequestCount++;
                                CommonFunctions.IntiateAutoInstRequest();
                            }
                        }
                    }
                }
                else
                {
                        //Display Message in message window
                        string strReasonMessage = "You are disconnected from " + "BITS Server.";
                        CommonMessagingWindowVM.CMWDisplayINSTMessage(strReasonMessage, "UMS", "1132");
                        // Stays true for non-institutional terminals, which get no dialog, so they
                        // always reach the logoff step below; institutional terminals continue
                        // only if the dialog returns true.
                        bool bshowDiaglog = true;

                        if(UtilityLoginDetails.GETInstance.IsInstTerminal)
                            bshowDiaglog = CustomMessageBoxVM.GetInstance.INSTShowDialog(strReasonMessage, "Warning", "MainwindowDisconnection");

                        string stralertMessage = strReasonMessage;
                        CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", "", "", "", "", "", stralertMessage, 0, 0);

                        // Only non-institutional terminals that still have an equity or BOW
                        // session mark the institutional server as disconnected.
                        if (!UtilityLoginDetails.GETInstance.IsInstTerminal && (UtilityLoginDetails.GETInstance.IsEqConnected || UtilityLoginDetails.GETInstance.IsBOWLoggedIN))
                            UtilityLoginDetails.GETInstance.IsInstServerConnected = false;

                    if (bshowDiaglog)
                    {
                        if (UtilityLoginDetails.GETInstance.IsInstTerminal || !UtilityLoginDetails.GETInstance.IsZalvitroTerminal)
                        {
                            MainWindowVM.OnCloseApplicationActivity();
                        }
                        // Cleared whether or not the application close above was called, as long
                        // as the dialog result allowed this block to run.
                        UtilityLoginDetails.GETInstance.IsINSTLoggedIN = false;
                    }
                }
            }


        }
    }
}
