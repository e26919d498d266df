using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CommonFrontEnd.Common;
using CommonFrontEnd.Controller;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.BOWMessageStructure;
using CommonFrontEnd.Processor;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View.Login;
using CommonFrontEnd.ViewModel.PersonalDownload;

namespace CommonFrontEnd.ViewModel
{
    /// <summary>
    /// The login screen: logon to the exchange (or, for institution and BOW terminals, to the
    /// institution server), logoff, lock, and the password windows. The ids are refilled from
    /// Tws.ini [Login Settings].
    /// </summary>
    public partial class LoginScreenVM : BaseViewModel
    {
        private static LoginScreenVM _getInstanceLogin;

        public static LoginScreenVM GETInstanceLogin
        {
            get
            {
                if (_getInstanceLogin == null)
                    _getInstanceLogin = new LoginScreenVM();
                return _getInstanceLogin;
            }
        }

        #region Broadcast choices (saved by the institution logon)
        public static bool EquityBrdChk { get; set; } = true;
        public static bool DerBrdChk { get; set; }
        public static bool CurBrdChk { get; set; }
        public static bool CommodityBrdChk { get; set; }

        /// <summary>
        /// The rights the institution server gave the user.
        /// </summary>
        public static int UserAssignedRights { get; set; }
        #endregion

        #region Fields
        private string _MemberID;
        private string _TraderID;
        private string _BOWUserID;
        private string _Password;
        private string _ReplyMessage;
        private bool _txtLoginEnability = true;
        private bool _txtIsInstLoginEnability = true;
        private bool _LoginEnabilityOpp;
        private bool _IsLocked;
        private bool _EquitySegChk = true;
        private bool _DerSegChk;
        private bool _CurSegChk;
        private bool _COMSegChk;
        #endregion

        public LoginScreenVM()
        {
            MemberID = MainWindowVM.parser.GetSetting("Login Settings", "MEMBERID");
            TraderID = MainWindowVM.parser.GetSetting("Login Settings", "TRADERID");
            BOWUserID = MainWindowVM.parser.GetSetting("Login Settings", "BOWUSERID");
            Password = MainWindowVM.parser.GetSetting("Login Settings", "PASSWORD");
            MemoryManager.OnLogonReplyReceived += OnLogonReply;
        }

        #region Properties
        public string MemberID
        {
            get { return _MemberID; }
            set { _MemberID = value; NotifyPropertyChanged("MemberID"); }
        }

        public string TraderID
        {
            get { return _TraderID; }
            set { _TraderID = value; NotifyPropertyChanged("TraderID"); }
        }

        public string BOWUserID
        {
            get { return _BOWUserID; }
            set { _BOWUserID = value; NotifyPropertyChanged("BOWUserID"); }
        }

        /// <summary>
        /// The kinds of terminal of the screen's ComboBoxUserType, in BowLoginModel.UserType's order.
        /// </summary>
        public string[] UserTypes
        {
            get { return Enum.GetNames(typeof(BowLoginModel.UserType)); }
        }

        /// <summary>
        /// The kind picked (its index in UserTypes), kept in the login details: INST is an
        /// institution terminal, ZALVITRO the exchange's, ZALVITRO_BOW the exchange's with BOW.
        /// </summary>
        public int UserType
        {
            get
            {
                UtilityLoginDetails login = UtilityLoginDetails.GETInstance;
                return login.IsInstTerminal ? (int)BowLoginModel.UserType.INST : login.IsBowTerminal ? (int)BowLoginModel.UserType.ZALVITRO_BOW
                    : login.IsZalvitroTerminal ? (int)BowLoginModel.UserType.ZALVITRO : -1;
            }
            set
            {
                UtilityLoginDetails login = UtilityLoginDetails.GETInstance;
                login.IsInstTerminal = value == (int)BowLoginModel.UserType.INST;
                login.IsZalvitroTerminal = value == (int)BowLoginModel.UserType.ZALVITRO || value == (int)BowLoginModel.UserType.ZALVITRO_BOW;
                login.IsBowTerminal = value == (int)BowLoginModel.UserType.ZALVITRO_BOW;
                NotifyPropertyChanged("UserType");
            }
        }

        /// <summary>
        /// The BOW password box's password, read at logon for the BOW logon that follows.
        /// </summary>
        public string BOWPassword { get; set; }

        /// <summary>
        /// The password kept in the settings; the screen's password box is read at logon.
        /// </summary>
        public string Password
        {
            get { return _Password; }
            set { _Password = value; NotifyPropertyChanged("Password"); }
        }

        /// <summary>
        /// The answer to the last logon, logoff or unlock.
        /// </summary>
        public string ReplyMessage
        {
            get { return _ReplyMessage; }
            set { _ReplyMessage = value; NotifyPropertyChanged("ReplyMessage"); }
        }

        /// <summary>
        /// The ids and the Login button can be used (not logged on).
        /// </summary>
        public bool txtLoginEnability
        {
            get { return _txtLoginEnability; }
            set { _txtLoginEnability = value; NotifyPropertyChanged("txtLoginEnability"); }
        }

        /// <summary>
        /// An institution logon can be sent (none is on its way).
        /// </summary>
        public bool txtIsInstLoginEnability
        {
            get { return _txtIsInstLoginEnability; }
            set { _txtIsInstLoginEnability = value; NotifyPropertyChanged("txtIsInstLoginEnability"); }
        }

        /// <summary>
        /// Log off, lock and change password can be used (logged on).
        /// </summary>
        public bool LoginEnabilityOpp
        {
            get { return _LoginEnabilityOpp; }
            set { _LoginEnabilityOpp = value; NotifyPropertyChanged("LoginEnabilityOpp"); }
        }

        public bool IsLocked
        {
            get { return _IsLocked; }
            set { _IsLocked = value; NotifyPropertyChanged("IsLocked"); }
        }

        public bool EquitySegChk
        {
            get { return _EquitySegChk; }
            set { _EquitySegChk = value; NotifyPropertyChanged("EquitySegChk"); }
        }

        public bool DerSegChk
        {
            get { return _DerSegChk; }
            set { _DerSegChk = value; NotifyPropertyChanged("DerSegChk"); }
        }

        public bool CurSegChk
        {
            get { return _CurSegChk; }
            set { _CurSegChk = value; NotifyPropertyChanged("CurSegChk"); }
        }

        public bool COMSegChk
        {
            get { return _COMSegChk; }
            set { _COMSegChk = value; NotifyPropertyChanged("COMSegChk"); }
        }

        public bool EquityBrd
        {
            get { return EquityBrdChk; }
            set { EquityBrdChk = value; NotifyPropertyChanged("EquityBrd"); }
        }

        public bool DerBrd
        {
            get { return DerBrdChk; }
            set { DerBrdChk = value; NotifyPropertyChanged("DerBrd"); }
        }

        public bool CurBrd
        {
            get { return CurBrdChk; }
            set { CurBrdChk = value; NotifyPropertyChanged("CurBrd"); }
        }

        public bool CommodityBrd
        {
            get { return CommodityBrdChk; }
            set { CommodityBrdChk = value; NotifyPropertyChanged("CommodityBrd"); }
        }
        #endregion

        #region Commands
        private RelayCommand _LoginCommand;
        private RelayCommand _LogOffCommand;
        private RelayCommand _LockMeCommand;
        private RelayCommand _CloseCommand;
        private RelayCommand _ChangePasswordCommand;
        private RelayCommand _ChangeBOWPasswordCommand;

        /// <summary>
        /// Its parameter is the screen's password boxes (PasswordBoxesConverter): the password's, BOW's.
        /// </summary>
        public RelayCommand LoginCommand
        {
            get { return _LoginCommand ?? (_LoginCommand = new RelayCommand(e => { BOWPassword = PasswordOf(e, 2); LogOn(PasswordOf(e, 1)); })); }
        }

        public RelayCommand LogOffCommand
        {
            get { return _LogOffCommand ?? (_LogOffCommand = new RelayCommand(e => LogOff())); }
        }

        public RelayCommand LockMeCommand
        {
            get { return _LockMeCommand ?? (_LockMeCommand = new RelayCommand(e => LockMe())); }
        }

        public RelayCommand CloseCommand
        {
            get { return _CloseCommand ?? (_CloseCommand = new RelayCommand(e => CloseScreen())); }
        }

        public RelayCommand ChangePasswordCommand
        {
            get { return _ChangePasswordCommand ?? (_ChangePasswordCommand = new RelayCommand(e => OpenChangePassword())); }
        }

        public RelayCommand ChangeBOWPasswordCommand
        {
            get { return _ChangeBOWPasswordCommand ?? (_ChangeBOWPasswordCommand = new RelayCommand(e => OpenChangeBOWPassword())); }
        }

        private static string PasswordOf(object passwordBoxes, int position)
        {
            var boxes = passwordBoxes as Tuple<object, object, object>;
            object box = boxes != null ? (position == 1 ? boxes.Item1 : boxes.Item2) : position == 1 ? passwordBoxes : null;
            var passwordBox = box as PasswordBox;
            return passwordBox != null ? passwordBox.Password : box as string;
        }
        #endregion

        #region Logon
        /// <summary>
        /// Sends the logon of the ids on the screen: institution and BOW terminals log on to the
        /// institution server, the others to the exchange. While locked, the password unlocks.
        /// </summary>
        public void LogOn(string password)
        {
            try
            {
                if (IsLocked)
                {
                    Unlock(password);
                    return;
                }
                int memberId, traderId;
                if (!int.TryParse(MemberID, out memberId) || !int.TryParse(TraderID, out traderId))
                {
                    ReplyMessage = "Enter Member Id and Trader Id";
                    return;
                }
                if (string.IsNullOrEmpty(password))
                {
                    ReplyMessage = "Enter Password";
                    return;
                }
                UtilityLoginDetails login = UtilityLoginDetails.GETInstance;
                login.MemberId = memberId;
                login.TraderId = traderId;
                // The user's workspace profile (Profile/TwsPro<member><trader, five digits>.ini).
                login.FileName = memberId + traderId.ToString().PadLeft(5, '0');
                login.DecryptedPassword = password;
                login.IsEQXChecked = EquitySegChk;
                login.IsCURChecked = CurSegChk;
                login.IsCOMChecked = COMSegChk;
                ReplyMessage = "Logon request sent";

                if (login.IsInstTerminal || login.IsBowTerminal)
                {
                    if (!Connected(ServerKind.INST, memberId, traderId))
                        return;
                    txtIsInstLoginEnability = false;
                    LogOnToInstitution(memberId, traderId, password);
                }
                else
                {
                    if (!Connected(ServerKind.Exchange, memberId, traderId))
                        return;
                    var request = new LogonRequest();
                    request.MemberID = (uint)memberId;
                    request.TraderID = (uint)traderId;
                    request.Password = password;
                    request.EquitySegChk = EquitySegChk;
                    request.DerSegChk = DerSegChk;
                    request.CurSegChk = CurSegChk;
                    request.COMSegChk = COMSegChk;
                    new LoginRequestProcessor(new LogOn()).ProcessRequest(request);
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }

        /// <summary>
        /// The institution server's logon and logoff (LoginScreenVM.INST.cs).
        /// </summary>
        partial void LogOnToInstitution(int memberId, int traderId, string password);
        internal partial void LogOffFromInstitution();

        /// <summary>
        /// Uses the open connection to the server or opens it from BOLT.ini, and announces the user.
        /// </summary>
        private bool Connected(ServerKind kind, int memberId, int traderId)
        {
            if (BaseController.GetConnection(kind) == null && !BaseController.Connect(kind))
            {
                ReplyMessage = "Unable to connect to the " + (kind == ServerKind.INST ? "institution" : "trading") + " server";
                return false;
            }
            BaseController.SendConnection(kind, memberId, traderId, 0);
            if (kind == ServerKind.Exchange)
                UtilityLoginDetails.GETInstance.IsEqConnected = true;
            else
                UtilityLoginDetails.GETInstance.IsInstSocketConnected = true;
            return true;
        }

        /// <summary>
        /// The exchange's logon reply: on success the session is logged in, the ids saved, the
        /// title and clock set and the personal download started, and an exchange terminal logs on
        /// to the institution server for its instructions; otherwise the reason is shown.
        /// </summary>
        private void OnLogonReply(LogonReply reply)
        {
            if (reply.ReplyCode != 0)
            {
                UtilityLoginDetails.GETInstance.IsLoggedIN = false;
                ReplyMessage = reply.ReplyMsg;
                return;
            }
            UtilityLoginDetails.GETInstance.IsLoggedIN = true;
            ReplyMessage = reply.ReplyMsg;
            MainWindowVM.parser.AddSetting("Login Settings", "MEMBERID", MemberID);
            MainWindowVM.parser.AddSetting("Login Settings", "TRADERID", TraderID);
            MainWindowVM.parser.AddSetting("Login Settings", "BOWUSERID", BOWUserID ?? "");
            MainWindowVM.parser.SaveSettings(MainWindowVM.TwsINIPath.ToString());
            ControleEnability();
            MainWindowVM.AssignTitle();
            MemoryManager.UpdateDigitalClock?.Invoke(UtilityLoginDetails.GETInstance.TodaysDateTime);
            MainWindowVM.LoadNPProgressBar(true);
            PersonalDownloadVM.StartPersonalDownload();
            // The first attempt, which the retries of the institution's refusal and logoff repeat.
            if (UtilityLoginDetails.GETInstance.IsZalvitroTerminal && !UtilityLoginDetails.GETInstance.IsINSTLoggedIN)
                MainWindowVM.GetInstance.CheckBoltAdminRegistered();
        }
        #endregion

        #region Logoff, lock, close
        public void LogOff()
        {
            try
            {
                UtilityLoginDetails login = UtilityLoginDetails.GETInstance;
                if (login.IsINSTLoggedIN)
                    LogOffFromInstitution();
                if (login.IsLoggedIN && login.IsEqConnected)
                {
                    var request = new LogOffRequest();
                    request.MemberID = (uint)login.MemberId;
                    request.TraderID = (uint)login.TraderId;
                    request.Password = login.DecryptedPassword;
                    request.EquitySegChk = EquitySegChk;
                    request.CurSegChk = CurSegChk;
                    request.COMSegChk = COMSegChk;
                    new LoginRequestProcessor(new LogOff()).ProcessRequest(request);
                }
                login.IsLoggedIN = false;
                ControleEnability();
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }

        /// <summary>
        /// Locks the terminal: the screen shows as a dialog, which blocks the other windows until
        /// the logged-in user's password hides it (Unlock).
        /// </summary>
        public void LockMe()
        {
            if (!UtilityLoginDetails.GETInstance.IsLoggedIN)
                return;
            IsLocked = true;
            ReplyMessage = "Terminal locked: enter your password";
            LoginScreen screen = Application.Current.Windows.OfType<LoginScreen>().FirstOrDefault() ?? new LoginScreen();
            screen.Hide();
            screen.ShowDialog();
        }

        private void Unlock(string password)
        {
            if (password == UtilityLoginDetails.GETInstance.DecryptedPassword)
            {
                IsLocked = false;
                ReplyMessage = "";
                Application.Current?.Windows.OfType<LoginScreen>().FirstOrDefault()?.Hide();
            }
            else
                ReplyMessage = "Incorrect Password";
        }

        private void CloseScreen()
        {
            if (IsLocked)
                return;
            Application.Current?.Windows.OfType<LoginScreen>().FirstOrDefault()?.Close();
        }

        /// <summary>
        /// Shows the login screen (made once, then hidden and shown again).
        /// </summary>
        public static void ShowScreen()
        {
            LoginScreen screen = Application.Current.Windows.OfType<LoginScreen>().FirstOrDefault() ?? new LoginScreen();
            screen.Show();
            screen.Activate();
        }
        #endregion

        #region Enabling and rights
        /// <summary>
        /// Enables the controls of the logged-in or logged-off state.
        /// </summary>
        public void ControleEnability()
        {
            bool loggedIn = UtilityLoginDetails.GETInstance.IsLoggedIN || UtilityLoginDetails.GETInstance.IsINSTLoggedIN;
            txtLoginEnability = !loggedIn;
            LoginEnabilityOpp = loggedIn;
        }

        /// <summary>
        /// Applies the rights the institution server gave: a user with no rights can't change
        /// settings on this screen beyond its own password.
        /// </summary>
        public void ControlRightsAccess()
        {
            NotifyStaticPropertyChanged("UserAssignedRights");
            ControleEnability();
        }
        #endregion

        #region Password windows
        private void OpenChangePassword()
        {
            View.Login.ChangePassword window = Application.Current.Windows.OfType<View.Login.ChangePassword>().FirstOrDefault() ?? new View.Login.ChangePassword();
            window.Owner = Application.Current.MainWindow;
            window.Show();
            window.Activate();
        }

        private void OpenChangeBOWPassword()
        {
            ChangePasswordBOW window = Application.Current.Windows.OfType<ChangePasswordBOW>().FirstOrDefault() ?? new ChangePasswordBOW();
            window.Owner = Application.Current.MainWindow;
            window.Show();
            window.Activate();
        }
        #endregion
    }
}
