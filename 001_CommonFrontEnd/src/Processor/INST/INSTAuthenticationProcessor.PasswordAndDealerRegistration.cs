/*
 * Sends institution password-change, dealer-registration and personal-download requests, and
 * applies the matching responses to shared view models, in-memory dealer and trader tables, and
 * login details. Each outgoing request has its LocalTimeStamp blanked and is handed to
 * SenderController. A successful password change can lead into dealer self-registration or into
 * InstitutionPersonalDownload. A first successful registration also leads there, and that method
 * opens the download window and starts a background query thread.
 * ProcessEInstDealerRegistrationRequest stores AUDFlag, and ProcessInstDealerRegistrationResponse
 * reads it back, so each registration reply is handled against the most recently sent request.
 */
using CommonFrontEnd.Common;
using static CommonFrontEnd.Common.Enumerations;
using CommonFrontEnd.Controller;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View.Institution;
using CommonFrontEnd.View.Login;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Institution;
using CommonFrontEnd.ViewModel.Login;
using CommonFrontEnd.ViewModel.PersonalDownload;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;

namespace CommonFrontEnd.Processor.INST
{
    public partial class INSTAuthenticationProcessor : BaseRequest
    {
        /// <summary>
        /// Reuses an open ChangePassword window if one exists, otherwise creates one, and shows it
        /// modally with the main window as owner. Every step goes through uiContext.Send, which
        /// runs the delegate on the UI thread and blocks the caller until it finishes, so this can
        /// be called from a worker thread. Because ShowDialog blocks until the dialog closes, the
        /// window dictionary is updated only after the user closes the window.
        /// </summary>
        public void OpenPasswordWindow()
        {
            // Starts as null so each lambda below can assign or read it across the Send calls.
            View.Login.ChangePassword oChangePassword = null;
            uiContext.Send(x => oChangePassword = Application.Current.Windows.OfType<View.Login.ChangePassword>().FirstOrDefault(), null);
            if (oChangePassword != null)
            {
                uiContext.Send(x => oChangePassword.Focus(), null);
                uiContext.Send(x => oChangePassword.pwdBoxOldPassword.Focus(), null);
                uiContext.Send(x => oChangePassword.Owner = Application.Current.MainWindow, null);
                bool isVisible = false;
                uiContext.Send(x => isVisible = oChangePassword.IsVisible, null);
                // ShowDialog is skipped for a window that is already visible, because WPF throws
                // InvalidOperationException when ShowDialog is called on a shown window.
                if (!isVisible)
                {
                    uiContext.Send(x => oChangePassword.ShowDialog(), null);
                }
            }
            else
            {
                uiContext.Send(x => oChangePassword = new View.Login.ChangePassword(), null);
                uiContext.Send(x => oChangePassword.Owner = Application.Current.MainWindow, null);
                uiContext.Send(x => oChangePassword.Activate(), null);
                uiContext.Send(x => oChangePassword.pwdBoxOldPassword.Focus(), null);
                uiContext.Send(x => oChangePassword.ShowDialog(), null);
            }

            // Removes any entry under this window's name before adding it again, so the dictionary
            // is not left with an older entry for the same name.
            CommonFunctions.RemoveFromWindowsDict(oChangePassword?.Name);
            CommonFunctions.AddInWindowsDict(oChangePassword);
        }

        /// <summary>
        /// Opens the personal download window and starts the download query on a background thread.
        /// Institution terminals always show the window. Other terminals show it only when no saved
        /// login setting exists for this trader.
        /// </summary>
        public void InstitutionPersonalDownload()
        {
            InstPersonalDLoad = true;
            if (UtilityLoginDetails.GETInstance.IsInstTerminal)
            {
                View.PersonalDownload.PersonalDownload oPersonalDownloadView = new View.PersonalDownload.PersonalDownload();
                // The role is compared by its string form. Only Admin changes the welcome text and
                // the visibility strings; other roles keep whatever PersonalDownloadVM already
                // holds.
                if (UtilityLoginDetails.GETInstance.Role.ToString() == "Admin")
                {
                    PersonalDownloadVM.GetInstance.WelcomeMsg = "Welcome to BoltPro Admin Institution Terminal.";
                    PersonalDownloadVM.GetInstance.IsInstTerminal = "Visible";
                    PersonalDownloadVM.GetInstance.IsTWSTerminal = "Hidden";
                }
                oPersonalDownloadView.Activate();
                oPersonalDownloadView.Show();
                CommonFunctions.AddInWindowsDict(oPersonalDownloadView);
                // The progress bar is switched on before the query thread starts, and the query
                // runs on its own named thread so the UI thread stays free.
                MainWindowVM.LoadNPProgressBar(true);
                Thread thread = new Thread(PersonalDownloadVM.QueryINSTPersonalDownload); thread.Name = "PersonalDownloadThread"; thread.Start();
            }
            else
            {
                View.PersonalDownload.PersonalDownload oPersonalDownloadView = new View.PersonalDownload.PersonalDownload();
                if (UtilityLoginDetails.GETInstance.Role.ToString() == "Admin")
                {
                    PersonalDownloadVM.GetInstance.WelcomeMsg = "Welcome to BoltPro Admin Terminal.";
                    PersonalDownloadVM.GetInstance.IsInstTerminal = "Hidden";
                    PersonalDownloadVM.GetInstance.IsTWSTerminal = "Visible";
                }
                //Checking for Inst Login.
                string TraderID = string.Format("{0}{1}{2}", "INSTTRADING", UtilityLoginDetails.GETInstance.MemberId.ToString(), UtilityLoginDetails.GETInstance.TraderId.ToString());
                // The chained assignment stores the looked-up setting in InstTraderPrevLogin as
                // well as in the local variable.
                var isInstTraderIsPreviousLogin = UtilityLoginDetails.GETInstance.InstTraderPrevLogin = MainWindowVM.parser.GetSetting("Login Settings", TraderID);
                // A null setting means no earlier login was recorded, so the window is shown.
                // Otherwise the view is built but never shown, yet the download still runs.
                if (isInstTraderIsPreviousLogin == null)
                {
                    oPersonalDownloadView.Activate();
                    oPersonalDownloadView.Show();
                    CommonFunctions.AddInWindowsDict(oPersonalDownloadView);
                }
                MainWindowVM.LoadNPProgressBar(true);
                Thread thread = new Thread(PersonalDownloadVM.QueryINSTPersonalDownload); thread.Name = "PersonalDownloadThread"; thread.Start();
            }
        }

        /// <summary>
        /// Clears LocalTimeStamp and hands the request to SenderController.
        /// </summary>
        public void ProcessChangePWDRequest(EChangePWDINSTRequest oEChangePWDINSTRequest)
        {
            oEChangePWDINSTRequest.LocalTimeStamp = string.Empty;
            SenderController.GetInstance.CheckAvailableMemory(oEChangePWDINSTRequest);
        }

        /// <summary>
        /// ResetPassword chooses the path. A string holding only the NUL character takes the
        /// change/reset handling, and "I" sends the reply text to the admin dealer reset view
        /// model. Any other value is ignored.
        /// </summary>
        public void ProcessChangePWDResponse(EChangePWDINSTResponse eEChangePWDResponse)
        {
            if (eEChangePWDResponse.ResetPassword == "\0")
            {
                ChangePasswordReply oChangePasswordReply = new ChangePasswordReply();
                oChangePasswordReply.ReplyCode = Convert.ToInt16(eEChangePWDResponse.ReplyCode);
                oChangePasswordReply.ReplyMsg = eEChangePWDResponse.ReplyText;
                // passwordreset "ch" routes the reply to ChangePassordResAction, and any other
                // value routes it to TradePasswordResetAction. A callback that is null is skipped,
                // so the reply is dropped if nothing is listening.
                if (UtilityLoginDetails.GETInstance.passwordreset.ToLower() == "ch")
                {
                    if (MemoryManager.ChangePassordResAction != null)
                    {
                        MemoryManager.ChangePassordResAction(oChangePasswordReply);
                    }
                }
                else
                {
                    if (MemoryManager.TradePasswordResetAction != null)
                    {
                        MemoryManager.TradePasswordResetAction(oChangePasswordReply);
                    }
                }
                // ReplyCode 0 is treated as success. Any other code goes to the failure branch
                // below.
                if (eEChangePWDResponse.ReplyCode == 0)
                {
                    if (UtilityLoginDetails.GETInstance.passwordreset.ToLower() == "tr")
                    {
                        // Compares against false.ToString(), i.e. "False". When the
                        // default-password button is disabled, the reply reads as a dealer reset;
                        // otherwise it reads as a default password change.
                        if (TraderPasswordResetVM.btnChangeDefaultPasswordEnabled == false.ToString())
                            TraderPasswordResetVM.txtReply = "Dealer Password Reset Successful";
                        else
                            TraderPasswordResetVM.txtReply = "Change Default Password Successful";
                    }
                    else
                    {
                        // Reached on success for any passwordreset other than "tr", which includes
                        // "ch".
                        UtilityLoginDetails.GETInstance.IsGraceLoggedIn = false;

                        // SelfRegistrationFlag "R" starts dealer self-registration, and any other
                        // non-empty value marks the user registered and starts the personal
                        // download. The flag is cleared afterwards, so each setting acts only
                        // once. An empty flag does nothing further.
                        if (!string.IsNullOrEmpty(SelfRegistrationFlag))
                        {
                            if (!string.IsNullOrWhiteSpace(SelfRegistrationFlag) && SelfRegistrationFlag == "R")
                            {
                                SelfRegisterDealerTrader();
                                SelfRegistrationFlag = "";
                            }
                            else
                            {
                                UtilityLoginDetails.GETInstance.IsSelfRegistered = true;
                                SelfRegistrationFlag = "";
                                InstitutionPersonalDownload();
                            }
                        }
                    }
                }
                else
                {
                    // On failure only the "ch" path reopens the password window for another try. A
                    // failed "tr" reset is reported only through the callback.
                    if (UtilityLoginDetails.GETInstance.passwordreset.ToLower() == "ch")
                    {
                        OpenPasswordWindow();
                    }
                }
            }
            else if (eEChangePWDResponse.ResetPassword == "I") //for ADMIN.
            {
                AdmDealerPasswordResetVM.getInstance.txtReply = eEChangePWDResponse.ReplyText;
            }
        }

        /// <summary>
        /// AUDFlag is kept in a shared field for the response handler to read. If a second request
        /// is sent before the first reply arrives, the first reply is handled with the second
        /// request's flag.
        /// </summary>
        public void ProcessEInstDealerRegistrationRequest(EInstDealerRegistrationRequest eInstDealerRegistrationRequest)
        {
            AUDFlag = eInstDealerRegistrationRequest.AUDFlag;
            eInstDealerRegistrationRequest.LocalTimeStamp = string.Empty;
            SenderController.GetInstance.CheckAvailableMemory(eInstDealerRegistrationRequest);
        }

        /// <summary>
        /// Sets IsDealerInfoSubmited whatever the outcome; all other work needs a non-null response
        /// with ReplyCode 0. Institution terminals update DealerMemory, and the Admin role updates
        /// TraderMemory. Other roles get only the first-registration handling and the final flag
        /// check.
        /// </summary>
        public void ProcessInstDealerRegistrationResponse(EInstDealerRegistrationResponse eInstDealerRegistrationResponse)
        {
            AddEditDealerTraderRegistrationViewModel.GetInstance.IsDealerInfoSubmited = true;
            if (eInstDealerRegistrationResponse != null && eInstDealerRegistrationResponse.ReplyCode == 0)
            {
                // The first successful registration closes the form, shows a confirmation and
                // starts the personal download. Setting IsSelfRegistered first makes this happen
                // only once.
                if (!UtilityLoginDetails.GETInstance.IsSelfRegistered)
                {
                    UtilityLoginDetails.GETInstance.IsSelfRegistered = true;
                    AddEditDealerTraderRegistrationViewModel.GetInstance.CloseWindowOnEsc();
                    MessageBox.Show("Online institution trading registration successful.", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                    InstitutionPersonalDownload();
                }
                int DealerId = (int)eInstDealerRegistrationResponse.DealerID;
                if (UtilityLoginDetails.GETInstance.IsInstTerminal)
                {
                    // DealerMemory key, e.g. InstId 12 and DealerId 5 give 12 * 10000 + 5 =
                    // 120005. Keys for different institutions stay apart only while DealerId is
                    // below 10000.
                    int Identifier = UtilityLoginDetails.GETInstance.InstId * 10000 + DealerId;
                    if (AUDFlag == "D")
                    {
                        // The message reads the dealer name before the entry is removed below.
                        string msg = "User " + DealerId.ToString() + "-" + MainWindowVM.GetInstance.DealerMemory[Identifier].DealerName + " deleted successfully.";
                        CommonMessagingWindowVM.ProcessMiscellaneousMessages(msg, "INST", "Black");
                        if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(Identifier))
                        {
                            MainWindowVM.GetInstance.DealerMemory.Remove(Identifier);
                        }
                        // Passing 0 refreshes the dealer list after the deletion.
                        DealerTraderViewModel.GetInstance.GetDealerListForSelectedDealer(0);
                        DealerTraderViewModel.GetInstance.ReplyMessage = "Dealer deleted successfully.";
                    }
                    else if (AUDFlag == "A" || AUDFlag == "U")
                    {
                        AddEditDealerTraderRegistrationViewModel.GetInstance.Clear();
                        if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(Identifier))
                        {
                            // An existing entry is replaced with the record held in
                            // DummyDealerTraderMemory under the same key.
                            MainWindowVM.GetInstance.DealerMemory[Identifier] = MemoryManager.DummyDealerTraderMemory[Identifier];
                            AddEditDealerTraderRegistrationViewModel.GetInstance.CloseWindowOnEsc();
                            DealerTraderViewModel.GetInstance.GetDealerListForSelectedDealer(Identifier);
                            // DealerId 0 is the institution admin record, so its institute name,
                            // short name and internal id are copied into the login details.
                            if (DealerId == 0)
                            {
                                UtilityLoginDetails.GETInstance.InstName = MemoryManager.DummyDealerTraderMemory[Identifier].InstituteName;
                                UtilityLoginDetails.GETInstance.ShortName = MemoryManager.DummyDealerTraderMemory[Identifier].ShortName;
                                UtilityLoginDetails.GETInstance.InternalID = MemoryManager.DummyDealerTraderMemory[Identifier].InternalID;
                                DealerTraderViewModel.GetInstance.ReplyMessage = MainWindowVM.GetInstance.DealerMemory[Identifier].InstituteName + ", Institution admin updated successfully.";
                            }
                            else
                            {
                                // Activated and Suspended messages are produced only when the
                                // change did not come from the submit button. isSubmitButtonClick
                                // is reset only in the plain update branch.
                                if (DealerTraderViewModel.GetInstance.IsActive && !AddEditDealerTraderRegistrationViewModel.GetInstance.isSubmitButtonClick)
                                {
                                    string Msg = "User " + DealerId.ToString() + "-" + MainWindowVM.GetInstance.DealerMemory[Identifier].DealerName + " is Activated.";
                                    CommonMessagingWindowVM.ProcessMiscellaneousMessages(Msg, "INST", "Black");
                                    DealerTraderViewModel.GetInstance.ReplyMessage = MainWindowVM.GetInstance.DealerMemory[Identifier].DealerName + ", Dealer Activated.";
                                }
                                else if (DealerTraderViewModel.GetInstance.IsSuspended && !AddEditDealerTraderRegistrationViewModel.GetInstance.isSubmitButtonClick)
                                {
                                    string Msg = "User " + DealerId.ToString() + "-" + MainWindowVM.GetInstance.DealerMemory[Identifier].DealerName + " is Suspended.";
                                    CommonMessagingWindowVM.ProcessMiscellaneousMessages(Msg, "INST", "Black");
                                    DealerTraderViewModel.GetInstance.ReplyMessage = MainWindowVM.GetInstance.DealerMemory[Identifier].DealerName + ", Dealer Suspended.";
                                }
                                else
                                {
                                    string Msg = "User " + DealerId.ToString() + "-" + MainWindowVM.GetInstance.DealerMemory[Identifier].DealerName + " is updated successfully.";
                                    CommonMessagingWindowVM.ProcessMiscellaneousMessages(Msg, "INST", "Black");
                                    DealerTraderViewModel.GetInstance.ReplyMessage = MainWindowVM.GetInstance.DealerMemory[Identifier].DealerName + ",  updated successfully.";
                                    AddEditDealerTraderRegistrationViewModel.GetInstance.isSubmitButtonClick = false;
                                }
                            }
                        }
                        else
                        {
                            // For a new dealer, a record held under key -1 takes precedence. It
                            // gets its Identifier and DealerTraderId from the response and is
                            // added under the computed key.
                            if (MemoryManager.DummyDealerTraderMemory.ContainsKey(-1))
                            {
                                MemoryManager.DummyDealerTraderMemory[-1].Identifier = Identifier;
                                MemoryManager.DummyDealerTraderMemory[-1].DealerTraderId = DealerId;
                                MainWindowVM.GetInstance.DealerMemory.Add(Identifier, MemoryManager.DummyDealerTraderMemory[-1]);
                                string msg = "User " + DealerId.ToString() + "-" + MainWindowVM.GetInstance.DealerMemory[Identifier].DealerName + " is created successfully.";
                                CommonMessagingWindowVM.ProcessMiscellaneousMessages(msg, "INST", "Black");
                            }
                            else
                            {
                                // Without a -1 record, the record is expected under the computed
                                // key itself.
                                MemoryManager.DummyDealerTraderMemory[Identifier].Identifier = Identifier;
                                MemoryManager.DummyDealerTraderMemory[Identifier].DealerTraderId = DealerId;
                                if (DealerId == 0)
                                {
                                    UtilityLoginDetails.GETInstance.InstName = MemoryManager.DummyDealerTraderMemory[Identifier].InstituteName;
                                    UtilityLoginDetails.GETInstance.ShortName = MemoryManager.DummyDealerTraderMemory[Identifier].ShortName;
                                    UtilityLoginDetails.GETInstance.InternalID = MemoryManager.DummyDealerTraderMemory[Identifier].InternalID;
                                }
                                if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(Identifier))
                                    MainWindowVM.GetInstance.DealerMemory[Identifier] = MemoryManager.DummyDealerTraderMemory[Identifier];
                                else
                                    MainWindowVM.GetInstance.DealerMemory.Add(Identifier, MemoryManager.DummyDealerTraderMemory[Identifier]);
                            }
                            // The server's reply text is shown in the registration form for a
                            // newly created dealer.
                            AddEditDealerTraderRegistrationViewModel.GetInstance.ErrorMessage = eInstDealerRegistrationResponse.ReplyText;

                            // The dealer list is refreshed only when a DealerTraderView window is
                            // open.
                            DealerTraderView DealerTrader = Application.Current.Windows.OfType<DealerTraderView>().FirstOrDefault();
                            if (DealerTrader != null)
                            {
                                DealerTraderViewModel.GetInstance.GetDealerListForSelectedDealer(Identifier);
                            }
                        }
                    }
                }
                else if (UtilityLoginDetails.GETInstance.Role.ToString().ToLower() == CommonFrontEnd.Common.Enumerations.Role.Admin.ToString().ToLower())
                {
                    UtilityLoginDetails.GETInstance.IsSelfRegistered = true;
                    int Admin = Convert.ToInt32(UtilityLoginDetails.GETInstance.MemberId);
                    // TraderMemory key with a larger multiplier than the institution case, e.g.
                    // member 345 and DealerId 7 give 345 * 100000 + 7 = 34500007.
                    int Identifier = Admin * 100000 + DealerId;
                    if (AUDFlag == "D")
                    {
                        // Unlike the institution branch, deletion posts no messaging-window entry.
                        if (MainWindowVM.GetInstance.TraderMemory.ContainsKey(Identifier))
                        {
                            MainWindowVM.GetInstance.TraderMemory.Remove(Identifier);
                        }
                        DealerTraderViewModel.GetInstance.GetDealerListForSelectedDealer(0);
                        DealerTraderViewModel.GetInstance.ReplyMessage = "Broker deleted successfully.";
                    }
                    else if (AUDFlag == "A" || AUDFlag == "U")
                    {
                        AddEditDealerTraderRegistrationViewModel.GetInstance.Clear();
                        if (MainWindowVM.GetInstance.TraderMemory.ContainsKey(Identifier))
                        {
                            MainWindowVM.GetInstance.TraderMemory[Identifier] = MemoryManager.DummyDealerTraderMemory[Identifier];
                            AddEditDealerTraderRegistrationViewModel.GetInstance.CloseWindowOnEsc();
                            DealerTraderViewModel.GetInstance.GetDealerListForSelectedDealer(Identifier);
                            // Both 0 and 200 are treated as the admin record here, and SebiRegNo
                            // is copied too.
                            if (DealerId == 0 || DealerId == 200)
                            {
                                UtilityLoginDetails.GETInstance.InstName = MemoryManager.DummyDealerTraderMemory[Identifier].InstituteName;
                                UtilityLoginDetails.GETInstance.ShortName = MemoryManager.DummyDealerTraderMemory[Identifier].ShortName;
                                UtilityLoginDetails.GETInstance.SebiRegNo = MemoryManager.DummyDealerTraderMemory[Identifier].SebiRegNo;
                                UtilityLoginDetails.GETInstance.InternalID = MemoryManager.DummyDealerTraderMemory[Identifier].InternalID;
                                DealerTraderViewModel.GetInstance.ReplyMessage = MainWindowVM.GetInstance.TraderMemory[Identifier].InstituteName + ", Online Institution admin updated successfully.";
                            }
                            else
                            {
                                DealerTraderViewModel.GetInstance.ReplyMessage = MainWindowVM.GetInstance.TraderMemory[Identifier].DealerName + ", Broker updated successfully.";
                            }
                        }
                        else
                        {
                            // Same handling of the -1 record as in the institution branch, keyed
                            // into TraderMemory instead.
                            if (MemoryManager.DummyDealerTraderMemory.ContainsKey(-1))
                            {
                                MemoryManager.DummyDealerTraderMemory[-1].Identifier = Identifier;
                                MemoryManager.DummyDealerTraderMemory[-1].DealerTraderId = DealerId;
                                MainWindowVM.GetInstance.TraderMemory.Add(Identifier, MemoryManager.DummyDealerTraderMemory[-1]);
                            }
                            else
                            {
                                MemoryManager.DummyDealerTraderMemory[Identifier].Identifier = Identifier;
                                MemoryManager.DummyDealerTraderMemory[Identifier].DealerTraderId = DealerId;

                                // When the key is new, the login details are taken from this
                                // record before it is added.
                                if (MainWindowVM.GetInstance.TraderMemory.ContainsKey(Identifier))
                                    MainWindowVM.GetInstance.TraderMemory[Identifier] = MemoryManager.DummyDealerTraderMemory[Identifier];
                                else
                                {
                                    UtilityLoginDetails.GETInstance.InstName = MemoryManager.DummyDealerTraderMemory[Identifier].InstituteName;
                                    UtilityLoginDetails.GETInstance.ShortName = MemoryManager.DummyDealerTraderMemory[Identifier].ShortName;
                                    UtilityLoginDetails.GETInstance.SebiRegNo = MemoryManager.DummyDealerTraderMemory[Identifier].SebiRegNo;
                                    UtilityLoginDetails.GETInstance.InternalID = MemoryManager.DummyDealerTraderMemory[Identifier].InternalID;
                                    MainWindowVM.GetInstance.TraderMemory.Add(Identifier, MemoryManager.DummyDealerTraderMemory[Identifier]);
                                }
                            }

                            DealerTraderView DealerTrader = Application.Current.Windows.OfType<DealerTraderView>().FirstOrDefault();
                            if (DealerTrader != null)
                            {
                                DealerTraderViewModel.GetInstance.GetDealerListForSelectedDealer(Identifier);
                            }

                            // Enumerable.Range takes a start and a count, so Range(20000, 20001)
                            // covers 20000 through 40000. A SourceMember in that span on a
                            // terminal without the IsZalvitroTerminal flag shows the server reply.
                            // Otherwise a fixed success text is shown.
                            if (Enumerable.Range(20000, 20001).Contains(eInstDealerRegistrationResponse.SourceMember) && !UtilityLoginDetails.GETInstance.IsZalvitroTerminal)
                                AddEditDealerTraderRegistrationViewModel.GetInstance.ErrorMessage = eInstDealerRegistrationResponse.ReplyText;
                            else
                                AddEditDealerTraderRegistrationViewModel.GetInstance.ErrorMessage = "Broker Saved Successfully";
                        }
                    }
                }

                // Applies only when IsInstAuthResponse is already true on a logged-in institution
                // terminal. It then marks the user self-registered.
                if (Global.UtilityLoginDetails.GETInstance.IsInstTerminal && Global.UtilityLoginDetails.GETInstance.IsLoggedIN && IsInstAuthResponse)
                {
                    IsInstAuthResponse = true;
                    Global.UtilityLoginDetails.GETInstance.IsSelfRegistered = true;
                }
            }
        }

        /// <summary>
        /// Clears LocalTimeStamp and passes the request on to SenderController; the request helpers
        /// below follow the same two steps.
        /// </summary>
        public static void ProcessPersonalDownloadRequest(EINSTPersonalDownloadRequest oEINSTPersonalDownloadRequest)
        {
            oEINSTPersonalDownloadRequest.LocalTimeStamp = "";
            SenderController.GetInstance.CheckAvailableMemory(oEINSTPersonalDownloadRequest);
        }

        /// <summary>
        /// Same two steps for the member part of the personal download.
        /// </summary>
        internal static void ProcessPersonalDownloadMemberRequest(EINSTPersonalDownloadMemberRequest oEINSTPersonalDownloadMemberRequest)
        {
            oEINSTPersonalDownloadMemberRequest.LocalTimeStamp = "";
            SenderController.GetInstance.CheckAvailableMemory(oEINSTPersonalDownloadMemberRequest);
        }

        /// <summary>
        /// Same two steps for the broker empanelment download.
        /// </summary>
        internal static void ProcessPersonalDownloadBrokerEmpanelmentRequest(EINSTPersonalDownloadBrokerEmpanelmentRequest oEINSTPersonalDownloadDownloadBrokerEmpanelmentRequest)
        {
            oEINSTPersonalDownloadDownloadBrokerEmpanelmentRequest.LocalTimeStamp = "";
            SenderController.GetInstance.CheckAvailableMemory(oEINSTPersonalDownloadDownloadBrokerEmpanelmentRequest);
        }

        /// <summary>
        /// Same two steps for the request for traders mapped to the selected dealer.
        /// </summary>
        public static void ProcessInstituteSelectedDealerMappedTraderRequest(EInstituteSelectedDealerMappedTraderRequest eInstituteSelectedDealerMappedTraderRequest)
        {
            eInstituteSelectedDealerMappedTraderRequest.LocalTimeStamp = "";
            SenderController.GetInstance.CheckAvailableMemory(eInstituteSelectedDealerMappedTraderRequest);
        }
        
        /// <summary>
        /// Same two steps for the institution settings download.
        /// </summary>
        internal static void ProcessPersonalDownloadInstitutionSettingsRequest(EINSTSettingsPersonalDownloadRequest oEINSTSettingsPersonalDownloadRequest)
        {
            oEINSTSettingsPersonalDownloadRequest.LocalTimeStamp = "";
            SenderController.GetInstance.CheckAvailableMemory(oEINSTSettingsPersonalDownloadRequest);
        }

        /// <summary>
        /// Same two steps for the institution reports download.
        /// </summary>
        internal static void ProcessPersonalDownloadInstitutionReportsRequest(EINSTReportsPersonalDownloadRequest oEINSTReportsPersonalDownloadRequest)
        {
            oEINSTReportsPersonalDownloadRequest.LocalTimeStamp = "";
            SenderController.GetInstance.CheckAvailableMemory(oEINSTReportsPersonalDownloadRequest);
        }
    }
}
