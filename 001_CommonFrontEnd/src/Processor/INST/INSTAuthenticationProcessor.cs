/*
 * Runs logon and logoff with the institution server and applies each reply to login state shared
 * through UtilityLoginDetails, MainWindowVM, LoginScreenVM and the saved settings.
 * ProcessLogonRequest fills in a logon request, marks it as sent and hands it to SenderController.
 * ProcessResponse clears that mark once a terminal reply arrives. A first successful reply from
 * source member 20000 or 20001 while IsOnlyBowFirstResponse is set starts the BOW logon instead.
 * Other replies set rights, roles, the clock, menus and settings, or reopen the login screen on
 * failure. ProcessInstLogOffResponse either ends an institutional terminal's process or sends
 * close requests.
 */
using System;
using System.Threading;
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.View;
using CommonFrontEnd.View.Login;
using CommonFrontEnd.Processor.BOW;
using System.Windows;
using System.Linq;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.DigitalClock;
using CommonFrontEnd.ViewModel.Institution;
using System.Diagnostics;
using CommonFrontEnd.ViewModel.Settings;
using CommonFrontEnd.SharedMemories;
using static CommonFrontEnd.Common.CommonFunctions;
using CommonFrontEnd.ViewModel.Profiling;
using Microsoft.Win32;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Net;
using CommonFrontEnd.Controller;

namespace CommonFrontEnd.Processor.INST
{
    public partial class INSTAuthenticationProcessor : BaseRequest
    {
        private static Timer InvokeTimer;
        public static Action<object, string> AllocationReceived, SplitReceived;
        /// <summary>
        /// Holds the exchange timestamp of the first successful only-BOW reply, parsed in
        /// ProcessResponse. It keeps the default DateTime until such a reply arrives.
        /// </summary>
        public static DateTime OnlyBOwTodaysDateTime = new DateTime();

        public void ProcessLogonRequest(EAuthenticationINSTRequest eAuthenticationINSTRequest)
        {
            // The version number is converted to an integer here, so the stored VersionNo value
            // must be numeric text.
            eAuthenticationINSTRequest.VersionNumber = Convert.ToInt32(UtilityLoginDetails.GETInstance.VersionNo);
            eAuthenticationINSTRequest.LocalTimeStamp = string.Empty;
            eAuthenticationINSTRequest.AppName = string.Empty;
            // IP1 takes the host's IPv4 address from GetIPv4addres, and IP2 stays empty. If the
            // host has no IPv4 address, IP1 is an empty string too.
            eAuthenticationINSTRequest.IP1 = GetIPv4addres();
            eAuthenticationINSTRequest.IP2 = string.Empty;
            // Raised before the send. ProcessResponse lowers it again in its terminal branch once
            // any reply is handled there.
            UtilityLoginDetails.GETInstance.IsInstLoginRequestSent = true;
            SenderController.GetInstance.CheckAvailableMemory(eAuthenticationINSTRequest);
        }
        /// <summary>
        /// We are using this method instead of ETIMessageHeaderHelper.GetLocalIPAddress() method
        /// because this method is taking IPV6 address and catches in duplicate IP Address issue in INST Server
        /// </summary>
        public string GetIPv4addres()
        {
            // Starts empty, so a host with no IPv4 addresses returns an empty string.
            string localIP = string.Empty;
            string host = Dns.GetHostName();
            IPAddress[] HostAddress = Dns.GetHostAddresses(host);
            // Only InterNetwork (IPv4) entries are kept. Each one overwrites localIP, so the last
            // IPv4 address wins: with addresses A, then an IPv6 address, then B, the result is B.
            foreach (IPAddress hostVal in HostAddress.Where(ip => ip.AddressFamily == AddressFamily.InterNetwork))
            {
                localIP = hostVal.ToString();
            }
            return localIP;
        }
        /// <summary>
        /// Routes a logon reply. Source member 20000 or 20001, while the first only-BOW reply is
        /// still awaited, goes to the BOW branch; every other reply goes to the terminal branch.
        /// The BOW branch can call this method again, and the recursive call lands in the terminal
        /// branch.
        /// </summary>
        public void ProcessResponse(EAuthenticationINSTResponse eAuthenticationINSTResponse)
        {

            /*Condition to call BOW Logon Request when First response from Institute server received
            & When received status of Response is '0' (i.e. Successfull Inst Logon Request) */
            if (Enumerable.Contains(Enumerable.Range(20000, 2), eAuthenticationINSTResponse.SourceMember) && IsOnlyBowFirstResponse == true)
            {
                // BOw Login
                if (eAuthenticationINSTResponse.ReplyCode == 0)
                {
                    // Cleared first so that later replies from the same members, including the
                    // recursive call below, skip this branch.
                    IsOnlyBowFirstResponse = false;
                    // ParseExact throws if the timestamp does not match "yyyy-MM-dd HH:mm:ss:fff"
                    // exactly, with a colon before the milliseconds. The milliseconds are read
                    // here but dropped below, because the clock values are rebuilt from seconds.
                    OnlyBOwTodaysDateTime = DateTime.ParseExact(eAuthenticationINSTResponse.ExchangeTimestamp, "yyyy-MM-dd HH:mm:ss:fff", null);
                    // The clock is moved only when the parsed hour is non-zero. A stamp at 00:xx
                    // leaves TodaysDateTime, the custom clock and the digital clock as they were.
                    if (Convert.ToInt32(OnlyBOwTodaysDateTime.Hour) != 0)
                    {
                        UtilityLoginDetails.GETInstance.TodaysDateTime = new DateTime(Convert.ToInt32(OnlyBOwTodaysDateTime.Year), Convert.ToInt32(OnlyBOwTodaysDateTime.Month), Convert.ToInt32(OnlyBOwTodaysDateTime.Day),
                                                        Convert.ToInt32(OnlyBOwTodaysDateTime.Hour),
                                                        Convert.ToInt32(OnlyBOwTodaysDateTime.Minute),
                                                        Convert.ToInt32(OnlyBOwTodaysDateTime.Second));
                        CustomDigitalWindowVM.GetInstance.CustomTodaysTime = new DateTime(Convert.ToInt32(OnlyBOwTodaysDateTime.Year), Convert.ToInt32(OnlyBOwTodaysDateTime.Month), Convert.ToInt32(OnlyBOwTodaysDateTime.Day),
                                                          Convert.ToInt32(OnlyBOwTodaysDateTime.Hour),
                                                          Convert.ToInt32(OnlyBOwTodaysDateTime.Minute),
                                                          Convert.ToInt32(OnlyBOwTodaysDateTime.Second));
                        // The null-conditional call means nothing happens when no clock handler is
                        // subscribed.
                        MemoryManager.UpdateDigitalClock?.Invoke(UtilityLoginDetails.GETInstance.TodaysDateTime);
                    }
                    // Trader 0 or 200 goes on to the BOW logon itself. Any other trader id is
                    // marked BOW-logged-in directly and handled as a terminal reply.
                    if (Enumerable.Any(new[] { 0, 200 }, x => x == eAuthenticationINSTResponse.SourceTrader))
                    {
                        // The BowProcessor is created once and its connection started only then.
                        // Later replies reuse the existing processor and just send another logon
                        // request.
                        if (MainWindowVM.oBowProcessorRequest == null)
                        {
                            MainWindowVM.oBowProcessorRequest = new BowProcessor();
                            MainWindowVM.oBowProcessorRequest.StartNseEqtConnection();
                        }
                        MainWindowVM.oBowProcessorRequest?.BowLogOnRequest();
                    }
                    else
                    {
                        UtilityLoginDetails.GETInstance.IsBOWLoggedIN = true;
                        MainWindowVM.GetInstance.ProcessOnlyBOWActivity();
                        // IsOnlyBowFirstResponse is now false, so this re-entry takes the terminal
                        // branch with the same reply: rights, settings and login flags are applied
                        // there.
                        ProcessResponse(eAuthenticationINSTResponse);
                    }
                    // The reply is kept whether or not the BOW logon was started here.
                    ParkedOnlyBowAuthReponse = eAuthenticationINSTResponse;
                }
                else if (eAuthenticationINSTResponse.ReplyCode > 0)
                {
                    // This is a retry ladder on MainWindowVM's AutoInstRequestCount. At 0, the
                    // reply text is shown as an error. At 1 or 2, BOLT admin registration is
                    // checked when equity is connected, and the count is raised by one. At 3, the
                    // count becomes 4 and a new automatic institution request starts. At 4 or
                    // more, nothing happens, so the count 1 steps 2, 3, 4 and then stops.
                    if (MainWindowVM.GetInstance.AutoInstRequestCount > 0)
                    {
                        if (MainWindowVM.GetInstance.AutoInstRequestCount > 2)
                        {
                            if (MainWindowVM.GetInstance.AutoInstRequestCount == 3)
                            {
                                MainWindowVM.GetInstance.AutoInstRequestCount++;
                                CommonFunctions.IntiateAutoInstRequest();
                            }
                        }
                        else
                        {
                            if (UtilityLoginDetails.GETInstance.IsEqConnected)
                            {
                                MainWindowVM.GetInstance.CheckBoltAdminRegistered();
                            }
                            MainWindowVM.GetInstance.AutoInstRequestCount++;
                        }

                    }
                    else
                    {
                        MessageBox.Show(eAuthenticationINSTResponse.ReplyText, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    // A failed reply is kept as well, replacing any earlier one.
                    ParkedOnlyBowAuthReponse = eAuthenticationINSTResponse;
                }


            }
            else // For Zalvitro Terminal and INST Server
            {
                // Reached for every reply outside the first only-BOW case, successful or not. The
                // socket is marked connected, the logon request is no longer outstanding, and
                // member and trader ids are stored before ReplyCode is looked at.
                UtilityLoginDetails.GETInstance.IsInstSocketConnected = true;
                UtilityLoginDetails.GETInstance.IsInstLoginRequestSent = false;
                LoginScreenVM.GETInstanceLogin.txtIsInstLoginEnability = false;
                CommonMessagingWindowModel mModel = new CommonMessagingWindowModel();
                UtilityLoginDetails.GETInstance.InstId = eAuthenticationINSTResponse.SourceMember;
                UtilityLoginDetails.GETInstance.DealerId = eAuthenticationINSTResponse.SourceTrader;
                // BYPASSLOGIN is saved as "1" before the outcome is known, so even a failed reply
                // leaves it set.
                MainWindowVM.parser.AddSetting("Login Settings", "BYPASSLOGIN", "1");
                MainWindowVM.parser.SaveSettings();

                UtilityLoginDetails.GETInstance.NewRole = CommonFunctions.GetRole(eAuthenticationINSTResponse.Role);
                if (UtilityLoginDetails.GETInstance.IsInstTerminal)
                {
                    UtilityLoginDetails.GETInstance.NewRole = CommonFunctions.GetRole(eAuthenticationINSTResponse.Role);
                    // Unlike the BOW branch, the stamp is split by hand and the hour is not
                    // checked. For a time part "09:15:30:123", the time split gives 9, 15 and 30,
                    // and the milliseconds in the fourth piece are ignored. A stamp without a
                    // space or with fewer pieces would make the indexing below throw.
                    if (!string.IsNullOrEmpty(eAuthenticationINSTResponse.ExchangeTimestamp))
                    {
                        var dateTimeSplit = eAuthenticationINSTResponse.ExchangeTimestamp.Split(' ');
                        var dateSplit = dateTimeSplit[0].Split('-');
                        var timeSplit = dateTimeSplit[1].Split(':');

                        UtilityLoginDetails.GETInstance.TodaysDateTime = new DateTime(Convert.ToInt32(dateSplit[0]), Convert.ToInt32(dateSplit[1]), Convert.ToInt32(dateSplit[2]),
                                                           Convert.ToInt32(timeSplit[0]),
                                                           Convert.ToInt32(timeSplit[1]),
                                                           Convert.ToInt32(timeSplit[2]));
                        CustomDigitalWindowVM.GetInstance.CustomTodaysTime = new DateTime(Convert.ToInt32(dateSplit[0]), Convert.ToInt32(dateSplit[1]), Convert.ToInt32(dateSplit[2]),
                                                                                 Convert.ToInt32(timeSplit[0]),
                                                                                 Convert.ToInt32(timeSplit[1]),
                                                                                 Convert.ToInt32(timeSplit[2]));
                        MemoryManager.UpdateDigitalClock?.Invoke(UtilityLoginDetails.GETInstance.TodaysDateTime);
                    }
                }

                // ReplyCode 0 is a valid login, a positive code is a rejection, and a negative
                // code falls through with only the shared steps above applied.
                if (eAuthenticationINSTResponse.ReplyCode == 0)// valid user
                {
                    // The same rights value is published to both the login screen and the
                    // institution access-rights view model before screen rights are initialised.
                    LoginScreenVM.UserAssignedRights = eAuthenticationINSTResponse.Rights;
                    CommonFrontEnd.ViewModel.Institution.InstitutionAccessRightsViewModel.UserRights = eAuthenticationINSTResponse.Rights;
                    LoginScreenVM.GETInstanceLogin.ControlRightsAccess();

                    MemoryManager.RightsInitializeToscreens(eAuthenticationINSTResponse.UserRights);
                    // IsLoggedIN is set only for Zalvitro and institutional terminals. The three
                    // institution flags below are set for every successful reply.
                    if (UtilityLoginDetails.GETInstance.IsZalvitroTerminal || UtilityLoginDetails.GETInstance.IsInstTerminal)
                    {
                        UtilityLoginDetails.GETInstance.IsLoggedIN = true;
                    }
                    UtilityLoginDetails.GETInstance.IsINSTLoggedIN = true;
                    UtilityLoginDetails.GETInstance.IsInstConnectedAfterLogin = true;
                    UtilityLoginDetails.GETInstance.IsInstServerConnected = true;

                    MainWindowVM.parser.AddSetting("Login Settings", "BYPASSLOGIN", "1");
                    MainWindowVM.mwindow = Application.Current?.Windows.OfType<MainWindow>().FirstOrDefault();
                    MainWindowVM.parser.SaveSettings();
                    // Only on an institutional terminal are the member, dealer and broadcast
                    // choices saved, menus, rights, timers and title refreshed, and the login
                    // screen closed.
                    if (UtilityLoginDetails.GETInstance.IsInstTerminal)
                    {
                        MainWindowVM.parser.AddSetting("Login Settings", "INSTMEMBERID", UtilityLoginDetails.GETInstance.InstId.ToString());
                        MainWindowVM.parser.AddSetting("Login Settings", "DEALERID", UtilityLoginDetails.GETInstance.DealerId.ToString());
                        // Block Trade Broadcast Member Settings..
                        MainWindowVM.parser.AddSetting("Login Settings", "WITHEQTBCAST", LoginScreenVM.EquityBrdChk.ToString().ToUpper());
                        MainWindowVM.parser.AddSetting("Login Settings", "WITHDERVBCAST", LoginScreenVM.DerBrdChk.ToString().ToUpper());
                        MainWindowVM.parser.AddSetting("Login Settings", "WITHBOLTPBCAST", LoginScreenVM.CurBrdChk.ToString().ToUpper());
                        MainWindowVM.parser.AddSetting("Login Settings", "WITHCOMMBCAST", LoginScreenVM.CommodityBrdChk.ToString().ToUpper());
                        MainWindowVM.parser.SaveSettings();
                        LoginScreenVM.GETInstanceLogin.ControleEnability();
                        MainWindowVM.GetInstance.UpdateInstMenuItem();
                        MainWindowVM.GetInstance.IntializeRightsForInstMenuItem();
                        DoNotShowSettingVM.GetInstance.Loadwhilelogin();
                        MainWindowVM.AssignTitle();
                        MemoryManager.StartInstTimers();
                        MainWindowVM.parser.AddSetting("Download Settings", "CURRENTVERSION", UtilityLoginDetails.GETInstance.VersionNo);
                        // This save passes TwsINIPath explicitly, unlike the other saves in this
                        // method.
                        MainWindowVM.parser.SaveSettings(MainWindowVM.TwsINIPath.ToString());
                        LoginScreen LScreen = Application.Current?.Windows.OfType<LoginScreen>().SingleOrDefault();
                        if (LScreen != null)
                        {
                            LScreen.Close();
                        }
                        // Role is compared by its trimmed text against the InstDealer enum name,
                        // case-sensitively.
                        if (UtilityLoginDetails.GETInstance.Role.ToString().Trim() == UserType.InstDealer.ToString())
                        {
                            // Self Registeration Check for Dealer
                            UtilityLoginDetails.GETInstance.IsSelfRegistered = true;
                        }


                        // Only the exact value "Y" triggers a reset. The return skips everything
                        // after this point for this reply: order settings, the counter reset, the
                        // login-timer stop, the dealer flags, registration or download, and the
                        // broadcast start.
                        if (!string.IsNullOrWhiteSpace(eAuthenticationINSTResponse.ResetPassword) && eAuthenticationINSTResponse.ResetPassword == "Y")
                        {
                            IsInstAuthResponse = true;
                            // The first Filler2 character is kept as the self-registration flag,
                            // so the password window opens with the same flag that the "R" check
                            // below would have used.
                            SelfRegistrationFlag = eAuthenticationINSTResponse.Filler2[0].ToString();
                            UtilityLoginDetails.GETInstance.IsGraceLoggedIn = true;
                            MessageBox.Show("Password expired, Kindly reset", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                            OpenPasswordWindow();
                            return;
                        }
                    }
                    else
                    {
                        #region cdsl version
                        // The same expired-password stop applies, but it is skipped for Zalvitro
                        // terminals.
                        if (!string.IsNullOrWhiteSpace(eAuthenticationINSTResponse.ResetPassword) && eAuthenticationINSTResponse.ResetPassword == "Y" && !UtilityLoginDetails.GETInstance.IsZalvitroTerminal)
                        {
                            IsInstAuthResponse = true;
                            SelfRegistrationFlag = eAuthenticationINSTResponse.Filler2[0].ToString();
                            UtilityLoginDetails.GETInstance.IsGraceLoggedIn = true;
                            MessageBox.Show("Password expired, Kindly reset", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                            OpenPasswordWindow();
                            return;
                        }
                        #endregion
                        // The key joins the member and trader ids with no separator. MemberId 123
                        // and TraderId 45 give "INSTTRADING12345".
                        MainWindowVM.parser.AddSetting("Login Settings", "INSTTRADING" + UtilityLoginDetails.GETInstance.MemberId.ToString() + UtilityLoginDetails.GETInstance.TraderId.ToString(), "1");
                        MainWindowVM.parser.SaveSettings();
                        MainWindowVM.GetInstance.UpdateInstMenuItem();
                    }
                    #region Order Settings 
                    // The comparison ignores case. A null Role compares unequal, which takes the
                    // else path and turns retail order entry on.
                    if (UtilityLoginDetails.GETInstance.Role?.ToLower() == Enumerations.Role.Trader.ToString().ToLower())
                    {
                        MainWindowVM.VisibilityBITSorderentry = ConstantMessages.Visible;
                        SettingsVM.VisibilityBITSOrderSettings = ConstantMessages.Visible;
                        // Retail order entry is on only when the saved RETAILORDERENTRYCHECK is
                        // exactly "1". Anything else, including a missing setting, sets the
                        // flooding key and allows institution order entry.
                        MainWindowVM.RetailOrderEntryFlag = MainWindowVM.parser.GetSetting("Login Settings", "RETAILORDERENTRYCHECK") == "1";
                        if (!MainWindowVM.RetailOrderEntryFlag)
                        {
                            MainWindowVM.BlockFloodingKey = true;
                            BITSOrderSettingsVM.GetInstance.AllowedInstOrderEntry = true;
                        }
                    }
                    else
                    {
                        MainWindowVM.RetailOrderEntryFlag = true;
                    }
                    #endregion
                    // A successful login resets the UtilityLoginDetails retry counter that the
                    // rejection ladder below reads. MainWindowVM's counter used in the BOW branch
                    // is a separate value.
                    UtilityLoginDetails.GETInstance.AutoInstRequestCount = 0;

                    // The login timer is stopped only when one exists, so a reply with no timer
                    // pending goes on normally.
                    if (InstLogintimer != null)
                    {
                        InstLogintimer.Stop();
                    }
                    MemoryManager.ReadColumnHeaders();

                    // The second Filler2 character sets the dealer's active state. The code 0x1E
                    // makes the dealer active, and 0x1F makes the dealer inactive and shows the
                    // suspension message. Any other value, or a Filler2 of one character, leaves
                    // IsActiveDealer unchanged.
                    if (eAuthenticationINSTResponse.Filler2.Count() > 1 && eAuthenticationINSTResponse.Filler2[1] == '\x001E')
                        MainWindowVM.IsActiveDealer = true;
                    else if (eAuthenticationINSTResponse.Filler2.Count() > 1 && eAuthenticationINSTResponse.Filler2[1] == '\x001F')
                    {
                        MainWindowVM.IsActiveDealer = false;
                        CommonMessagingWindowVM.CMWDisplayINSTMessage("You are suspended by your admin.", "Res", "4010");
                    }

                    // "R" in the first Filler2 character leads to registration handling. Dealer id
                    // 200 is treated as already registered: its admin and dealer-trader menus are
                    // collapsed and the personal download starts. Other dealers open the
                    // dealer/trader registration. Without "R", the user is marked self-registered
                    // and the download starts.
                    if (eAuthenticationINSTResponse.Filler2[0].ToString() == "R")
                    {
                        if (UtilityLoginDetails.GETInstance.DealerId == 200)
                        {
                            UtilityLoginDetails.GETInstance.IsSelfRegistered = true;
                            MainWindowVM.MenuItemAdminRegistrationvisiblity = "Collapsed";
                            MainWindowVM.MenuItemAddDealerTraderVisibility = "Collapsed";
                            MainWindowVM.MenuItemDealerTraderVisibility = "Collapsed";
                            InstitutionPersonalDownload();
                        } 
                        else
                            SelfRegisterDealerTrader();
                    }
                    else
                    // Dealer Trader Registration
                    {
                        UtilityLoginDetails.GETInstance.IsSelfRegistered = true;
                        InstitutionPersonalDownload();
                    }
                    // Institution admins and dealers also load the DP settlement master and check
                    // the regulatory file date.
                    if (UtilityLoginDetails.GETInstance.Role.ToLower() == Enumerations.Role.InstAdmin.ToString().ToLower() || UtilityLoginDetails.GETInstance.Role?.ToLower() == Enumerations.Role.InstDealer.ToString().ToLower())
                    {
                        MasterSharedMemory.ReadDPSetlMaster();
                        MainWindowVM.GetInstance.CheckRegulatoryFileDate();
                    }
                    if (UtilityLoginDetails.GETInstance.IsInstTerminal) MainWindowVM.GetInstance.StartBroadCast();

                }
                // invalid user
                else if (eAuthenticationINSTResponse.ReplyCode > 0)
                {
                    if (UtilityLoginDetails.GETInstance.IsInstTerminal)
                    {
                        MainWindowVM.parser.AddSetting("Login Settings", "INSTMEMBERID", UtilityLoginDetails.GETInstance.InstId.ToString());
                        MainWindowVM.parser.AddSetting("Login Settings", "DEALERID", UtilityLoginDetails.GETInstance.DealerId.ToString());
                        // Block Trade Broadcast Member Settings..
                        MainWindowVM.parser.AddSetting("Login Settings", "WITHEQTBCAST", LoginScreenVM.EquityBrdChk.ToString().ToUpper());
                        MainWindowVM.parser.AddSetting("Login Settings", "WITHDERVBCAST", LoginScreenVM.DerBrdChk.ToString().ToUpper());
                        MainWindowVM.parser.AddSetting("Login Settings", "WITHBOLTPBCAST", LoginScreenVM.CurBrdChk.ToString().ToUpper());
                        MainWindowVM.parser.AddSetting("Login Settings", "WITHCOMMBCAST", LoginScreenVM.CommodityBrdChk.ToString().ToUpper());
                        MainWindowVM.parser.SaveSettings();
                        LoginScreen LScreen = Application.Current.Windows.OfType<LoginScreen>().SingleOrDefault();
                        // An existing login screen only gets focus. Otherwise a new one is
                        // created, shown and registered in the window dictionary.
                        if (LScreen != null) LScreen?.Focus();
                        else
                        {
                            LScreen = new LoginScreen();
                            LScreen.Activate();
                            LScreen.Show();
                            LScreen.AddInWindowsDict();
                        }
                        LoginScreenVM.GETInstanceLogin.MemberID = MainWindowVM.parser.GetSetting("Login Settings", "MEMBERID");
                        LoginScreenVM.GETInstanceLogin.TraderID = MainWindowVM.parser.GetSetting("Login Settings", "TRADERID");
                        LoginScreenVM.GETInstanceLogin.BOWUserID = MainWindowVM.parser.GetSetting("Login Settings", "BOWUSERID");
                        LoginScreenVM.GETInstanceLogin.Password = MainWindowVM.parser.GetSetting("Login Settings", "PASSWORD");
                        TitleBarHelperClass.WritePrivateProfileString("Login Settings", "BOWPASSWORD", "", MainWindowVM.TwsINIPath.ToString());
                        System.Windows.MessageBox.Show(eAuthenticationINSTResponse.ReplyText, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        LoginScreenVM.GETInstanceLogin.txtLoginEnability = true;
                        LoginScreenVM.GETInstanceLogin.txtIsInstLoginEnability = true;
                        // The institution sequence number goes back to 0, so the next logon
                        // attempt starts a new sequence.
                        MainWindowVM.instsequencenumber = 0;
                        LScreen?.Focus();
                    }
                    else
                    {
                        // Other terminals recalculate time-based slicing quantities first, but
                        // only for a trader with equity connected. After that comes the same 1/2/3
                        // retry ladder as the BOW branch, here on UtilityLoginDetails' counter,
                        // and at 0 the reason is shown as an error.
                        if (UtilityLoginDetails.GETInstance.IsEqConnected && UtilityLoginDetails.GETInstance.Role?.ToLower() == Enumerations.Role.Trader.ToString().ToLower())
                        {
                            MainWindowVM.GetInstance.CalculateQtyForTimeBasedSlicingInstruction();
                        }
                        if (UtilityLoginDetails.GETInstance.AutoInstRequestCount > 0)
                        {
                            if (UtilityLoginDetails.GETInstance.AutoInstRequestCount > 2)
                            {
                                if (UtilityLoginDetails.GETInstance.AutoInstRequestCount == 3)
                                {
                                    UtilityLoginDetails.GETInstance.AutoInstRequestCount++;
                                    CommonFunctions.IntiateAutoInstRequest();
                                }
                            }
                            else
                            {
                                if (UtilityLoginDetails.GETInstance.IsEqConnected)
                                {
                                    MainWindowVM.GetInstance.CheckBoltAdminRegistered();
                                }
                                UtilityLoginDetails.GETInstance.AutoInstRequestCount++;
                            }

                        }
                        else
                        {
                            System.Windows.MessageBox.Show(eAuthenticationINSTResponse.ReplyText, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }

                }
            }
        }


        public void ProcessInstLogOffRequest(ELogOffINSTRequest eLogOffINSTRequest)
        {
            // The timestamp is blanked here, and the request goes out through the same
            // SenderController path as logon.
            eLogOffINSTRequest.LocalTimeStamp = string.Empty;
            SenderController.GetInstance.CheckAvailableMemory(eLogOffINSTRequest);
        }
        /// <summary>
        /// Applies a logoff reply. A non-zero ReplyCode shows the reason, but the logoff still
        /// proceeds: the institution login flag is cleared in every case.
        /// </summary>
        public void ProcessInstLogOffResponse(ELogOffINSTResponse eLogOffINSTResponse)
        {
            LoginScreenVM.GETInstanceLogin.txtIsInstLoginEnability = false;
            CommonMessagingWindowModel mModel = new CommonMessagingWindowModel();
            if (eLogOffINSTResponse.ReplyCode != 0)
            {
                System.Windows.MessageBox.Show("LogOff: " + eLogOffINSTResponse.ReplyText, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            UtilityLoginDetails.GETInstance.IsINSTLoggedIN = false;
            LoginScreenVM.GETInstanceLogin.LoginEnabilityOpp = false;
            // An institutional terminal runs the close's steps (the queued alert history, the IML
            // process, the log's end), closes the login screen and then ends its own process.
            if (UtilityLoginDetails.GETInstance.IsInstTerminal)
            {
                UtilityLoginDetails.GETInstance.IsLoggedIN = false;
                LoginScreenVM.GETInstanceLogin.LoginEnabilityOpp = false;
                LoginScreenVM.GETInstanceLogin.ControleEnability();
                MainWindowVM.GetInstance.UpdateInstMenuItem();
                MainWindowVM.AssignTitle();
                MainWindowVM.OnCloseApplicationActivity();

                LoginScreen LScreen = Application.Current.Windows.OfType<LoginScreen>().SingleOrDefault();
                if (LScreen != null)
                {
                    LScreen.Close();
                }
                MainWindowVM.parser.AddSetting("Login Settings", "BYPASSLOGIN", "1");
                MainWindowVM.parser.SaveSettings();


                // The IML process is looked up by the name in MainWindowVM.IMLName, and only the
                // first match is killed. The current process is then ended.
                Process FindImlProcess = new Process();
                FindImlProcess = Process.GetProcessesByName(MainWindowVM.IMLName).FirstOrDefault();
                if (FindImlProcess != null) FindImlProcess.Kill();
                Process.GetCurrentProcess().Kill();

                FindImlProcess = Process.GetProcessesByName(MainWindowVM.ExeProcessName).FirstOrDefault();
                if (FindImlProcess != null) FindImlProcess.Kill();
                Process.GetCurrentProcess().Kill();
            }
            else
            {
                // On other terminals, the INSTTRADING key for this member and trader and
                // BYPASSLOGIN are saved as "1" before the close requests are generated.
                MainWindowVM.parser.AddSetting("Login Settings", "INSTTRADING" + UtilityLoginDetails.GETInstance.MemberId.ToString() + UtilityLoginDetails.GETInstance.TraderId.ToString(), "1");
                MainWindowVM.parser.AddSetting("Login Settings", "BYPASSLOGIN", "1");
                MainWindowVM.parser.SaveSettings();
                // When BOW is also logged in, its close request is generated before the general
                // close request. Otherwise only the general close request is sent.
                if (UtilityLoginDetails.GETInstance.IsBOWLoggedIN)
                {
                    MainWindowVM.GenerateBowCloseRequest();
                    MainWindowVM.GenerateCloseRequest();
                }
                else
                {
                    MainWindowVM.GenerateCloseRequest();
                }
            }


        }
        /// <summary>
        /// Starts dealer/trader self-registration after an "R" login reply. It marks the auth reply
        /// as received, clears the selected dealer in the registration view model so none is
        /// preselected, marks the user as not self-registered, and opens admin registration as if
        /// its menu had been clicked, with a null argument.
        /// </summary>
        private static void SelfRegisterDealerTrader()
        {
            IsInstAuthResponse = true;
            AddEditDealerTraderRegistrationViewModel.GetInstance._selectedDealerIdentifier = null;
            UtilityLoginDetails.GETInstance.IsSelfRegistered = false;
            MainWindowVM.GetInstance.AdminRegistrationclick(null);

        }

    }
}
