using System;
using System.IO;
using System.Linq;
using System.Windows;
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.Model;
using CommonFrontEnd.Processor;
using CommonFrontEnd.Model.Trade;
using CommonFrontEnd.Processor.BOW;
using CommonFrontEnd.Processor.Trade;
using CommonFrontEnd.View.DigitalClock;
using CommonFrontEnd.View.Login;
using CommonFrontEnd.View.Mobile;
using CommonFrontEnd.ViewModel.OTP;

namespace CommonFrontEnd.ViewModel
{
    /// <summary>
    /// The session: the login screen and lock, the password and OTP windows, the digital clock,
    /// the OTP timer, the trade download that waits for the OTP and the personal download's
    /// progress window.
    /// </summary>
    public partial class MainWindowVM
    {
        public static BowProcessor oBowProcessorRequest;

        /// <summary>
        /// The sequence number of the institution logons of the session; a rejected logon starts
        /// it again from 0.
        /// </summary>
        public static int instsequencenumber;

        /// <summary>
        /// Set when the exchange asked for an OTP after logon (TraderOTPUMS); the day's trades are
        /// then downloaded once it is verified (IsOTPVerified).
        /// </summary>
        public static bool OTPRequired;
        public static bool IsOTPVerified;

        /// <summary>
        /// Runs from an OTP's sending; when it elapses a new OTP can be asked for.
        /// </summary>
        public static System.Timers.Timer OTPTimer = NewOTPTimer();

        private static System.Timers.Timer NewOTPTimer()
        {
            var timer = new System.Timers.Timer(60000) { AutoReset = false };
            timer.Elapsed += (sender, e) => OTPVerificationVM.isResendEnable = true;
            return timer;
        }

        #region Start
        /// <summary>
        /// After the main window: the location id if none is kept, then the login screen.
        /// </summary>
        public static void StartSession()
        {
            try
            {
                LocationIDVM.AskIfMissing();
                LoginScreenVM.ShowScreen();
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
        #endregion

        #region Downloads after logon
        /// <summary>
        /// The day's trades: all of the member's for an admin, else the trader's own.
        /// </summary>
        public static void SendTradeRequest()
        {
            try
            {
                var request = new TradeRequest();
                request.Hour = "0";
                request.Minute = "0";
                request.Second = "0";
                request.Filler = "";
                if (UtilityLoginDetails.GETInstance.Role?.ToLower() == "admin")
                    new TradeRequestProcessor(new AdminTradePersonalDownload()).ProcessRequest(request, 50004);
                else
                    new TradeRequestProcessor(new TraderTradePersonalDownload()).ProcessRequest(request, 1095);
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }

        /// <summary>
        /// Shows the personal download's progress window (true) or hides it.
        /// </summary>
        public static void LoadNPProgressBar(bool show)
        {
            Application.Current?.Dispatcher.Invoke(() =>
            {
                var window = Application.Current.Windows.OfType<View.Trade.PersonalDownloadProgessWindow>().FirstOrDefault();
                if (show)
                    (window ?? new View.Trade.PersonalDownloadProgessWindow()).Show();
                else
                    window?.Hide();
            });
        }
        #endregion

        #region Session end
        /// <summary>
        /// Logs off the institution when logged on there (its reply logs off BOW and comes back here,
        /// or ends an institution terminal), else the exchange (its reply closes the program), else
        /// closes it.
        /// </summary>
        public static void GenerateCloseRequest()
        {
            try
            {
                UtilityLoginDetails login = UtilityLoginDetails.GETInstance;
                if (login.IsINSTLoggedIN)
                    LoginScreenVM.GETInstanceLogin.LogOffFromInstitution();
                else if (login.IsLoggedIN && login.IsEqConnected)
                {
                    var request = new LogOffRequest();
                    request.MemberID = (uint)login.MemberId;
                    request.TraderID = (uint)login.TraderId;
                    request.Password = login.DecryptedPassword;
                    request.EquitySegChk = login.IsEQXChecked;
                    request.CurSegChk = login.IsCURChecked;
                    request.COMSegChk = login.IsCOMChecked;
                    new LoginRequestProcessor(new LogOff()).ProcessRequest(request);
                }
                else
                    OnCloseApplicationActivity();
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }

        /// <summary>
        /// Logs off BOW.
        /// </summary>
        public static void GenerateBowCloseRequest()
        {
            BowProcessor.BowLogOffRequest();
        }

        /// <summary>
        /// A BOW-only user (logged on through the institution server's BOW members) has the
        /// session without an exchange logon.
        /// </summary>
        public void ProcessOnlyBOWActivity()
        {
            UtilityLoginDetails login = UtilityLoginDetails.GETInstance;
            login.IsBowTerminal = true;
            login.IsLoggedIN = true;
            LoginScreenVM.GETInstanceLogin.ControleEnability();
            UpdateInstMenuItem();
            AssignTitle();
        }
        #endregion

        #region Masters
        /// <summary>
        /// The exchange's master files are issued each trading day: a file of the "Master files"
        /// folder older than the session's date is reported in the message window.
        /// </summary>
        public void CheckRegulatoryFileDate()
        {
            try
            {
                if (!Directory.Exists(MasterSharedMemory.MarketMastersPath))
                    return;
                DateTime today = UtilityLoginDetails.GETInstance.TodaysDateTime.Date;
                foreach (string file in Directory.GetFiles(MasterSharedMemory.MarketMastersPath))
                {
                    DateTime written = File.GetLastWriteTime(file);
                    if (written.Date < today)
                        CommonMessagingWindowVM.ProcessMiscellaneousMessages(Path.GetFileName(file) + " is dated " + written.ToString("dd-MMM-yyyy") + ": download the day's file.", "INST", "Red");
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
        #endregion

        #region Menu commands
        private RelayCommand _LoginCommand;
        private RelayCommand _LockMeCommand;
        private RelayCommand _PasswordResetCommand;
        private RelayCommand _AdminOTPResetCommand;
        private RelayCommand _AdminDealerPasswordResetCommand;
        private RelayCommand _DigitalClockCommand;
        private RelayCommand _TwsHelpCommand;

        public RelayCommand LoginCommand
        {
            get { return _LoginCommand ?? (_LoginCommand = new RelayCommand(e => LoginScreenVM.ShowScreen())); }
        }

        public RelayCommand LockMeCommand
        {
            get { return _LockMeCommand ?? (_LockMeCommand = new RelayCommand(e => LoginScreenVM.GETInstanceLogin.LockMe())); }
        }

        /// <summary>
        /// An institution's users reset a dealer's password, the exchange's a trader's.
        /// </summary>
        public RelayCommand PasswordResetCommand
        {
            get
            {
                return _PasswordResetCommand ?? (_PasswordResetCommand = new RelayCommand(e =>
                {
                    if (UtilityLoginDetails.GETInstance.IsInstTerminal)
                        ShowWindow(() => new DealerPasswordReset());
                    else
                        ShowWindow(() => new View.Login.TraderPasswordReset());
                }));
            }
        }

        public RelayCommand AdminOTPResetCommand
        {
            get { return _AdminOTPResetCommand ?? (_AdminOTPResetCommand = new RelayCommand(e => ShowWindow(() => new AdminOTP()))); }
        }

        public RelayCommand AdminDealerPasswordResetCommand
        {
            get { return _AdminDealerPasswordResetCommand ?? (_AdminDealerPasswordResetCommand = new RelayCommand(e => ShowWindow(() => new AdmDealerPasswordReset()))); }
        }

        public RelayCommand DigitalClockCommand
        {
            get { return _DigitalClockCommand ?? (_DigitalClockCommand = new RelayCommand(e => ShowWindow(() => new CustomDigitalWindow()))); }
        }

        /// <summary>
        /// Opens the program's help (Help/Tws.chm), as the option calculator's help button does;
        /// nothing is shown if the help file is absent.
        /// </summary>
        public RelayCommand TwsHelpCommand
        {
            get
            {
                return _TwsHelpCommand ?? (_TwsHelpCommand = new RelayCommand(e =>
                {
                    if (File.Exists(DirectoryCHMFile.ToString()))
                        System.Windows.Forms.Help.ShowHelp(null, DirectoryCHMFile.ToString());
                }));
            }
        }

        /// <summary>
        /// Shows the open window of the kind, or a new one.
        /// </summary>
        private static void ShowWindow<T>(Func<T> create) where T : Window
        {
            T window = Application.Current.Windows.OfType<T>().FirstOrDefault() ?? create();
            window.Owner = Application.Current.MainWindow;
            window.Show();
            window.Activate();
        }

        /// <summary>
        /// Opens the OTP window when the exchange asks for an OTP and starts its timer; when the
        /// exchange holds no mobile number of the trader, the trader registers one first.
        /// </summary>
        public static void ShowOTPVerification(string mobileNo)
        {
            OTPRequired = true;
            IsOTPVerified = false;
            OTPTimer.Stop();
            OTPTimer.Start();
            if (string.IsNullOrEmpty(mobileNo))
                Application.Current?.Dispatcher.Invoke(() => ShowWindow(() => new MobileRegistration()));
            else
                Application.Current?.Dispatcher.Invoke(() => ShowWindow(() => new OTPVerification()));
        }
        #endregion
    }
}
