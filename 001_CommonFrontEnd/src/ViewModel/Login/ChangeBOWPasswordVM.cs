/*
 * View model behind the change-password window. It handles the window's geometry, show/hide
 * toggles for three password fields, and the submit and close commands. The constructor restores
 * the window's position and size from the shared configuration dictionary and reads the
 * password-expiry days from app settings, and closing writes the current geometry back into that
 * same dictionary object. Each toggle moves text between a PasswordBox and a static plain-text
 * property, and submit reads whichever of the two is showing before routing the request by
 * terminal type. Static properties raise StaticPropertyChanged so bindings to them refresh.
 */
using System;
using System.Configuration;
using System.Linq;
using CommonFrontEnd.Model;
using CommonFrontEnd.Common;
using System.ComponentModel;
using CommonFrontEnd.Global;
using CommonFrontEnd.Processor.INST;
using CommonFrontEnd.Processor;
using CommonFrontEnd.Processor.BOW;
using CommonFrontEnd.View.Login;
using System.Windows;
using System.Windows.Controls;
using CommonFrontEnd.ViewModel.PersonalDownload;
using CommonFrontEnd.SharedMemories;

namespace CommonFrontEnd.ViewModel.Login
{
    /// <summary>
    /// Instance properties notify through PropertyChanged and static ones through the separate
    /// StaticPropertyChanged event. Every setter raises its event, even when the value is
    /// unchanged.
    /// </summary>
    class ChangeBOWPasswordVM : INotifyPropertyChanged
    {
        #region Members
        /// <summary>
        /// Created anew on each non-BOW submit with a ChangePassword strategy, and null until the
        /// first such submit.
        /// </summary>
        private LoginRequestProcessor oLoginRequestProcessor = null;
        /// <summary>
        /// Geometry defaults, held as strings. They apply when the configuration has no CHGPASSWORD
        /// window position; otherwise the constructor overwrites them.
        /// </summary>
        private string _LeftPosition = "345";
        private string _TopPosition = "200";
        private string _Width = "449";
        private string _Height = "358.914";
        /// <summary>
        /// Holder boxes used when a field is in plain-text mode. In hidden mode the submit handler
        /// replaces each reference with the PasswordBox passed in the command parameter, so after
        /// such a submit they point at those controls.
        /// </summary>
        private PasswordBox oOldPasswordBox = new PasswordBox();
        private PasswordBox oNewPasswordBox = new PasswordBox();
        private PasswordBox oConfirmPwdBox = new PasswordBox();
        /// <summary>
        /// Password expiry period in days, read from the PasswordExpiryDays app setting, with 14 as
        /// the fallback.
        /// </summary>
        private int mintNoofDays;
        /// <summary>
        /// Static, so the last submitted new password stays reachable beyond this instance. It is
        /// set on every submit before the match check.
        /// </summary>
        public static string NewPasswordChangePwd;
        /// <summary>
        /// Set to the confirm value only when new and confirm match, just before the request is
        /// sent.
        /// </summary>
        public static string bownewpassword = string.Empty;
        private TextBox oOldPasswordTxtBox;
        /// <summary>
        /// Backing field of the static ReplyTextBox, shared by every instance and by the static
        /// ClearData.
        /// </summary>
        private static string _ReplyTextBox;
        /// <summary>
        /// Show/hide switches for the old, new and confirm fields. The toggle handlers show the
        /// text when the matching flag is true and hide it when false.
        /// </summary>
        bool _IsLectorModeEnabled = false;
        bool _IsNewPwdLectorModeEnabled = false;
        bool _IsConfirmPwdLectorModeEnabled = false;
        private RelayCommand _ChgPwdWindowClosing;
        /// <summary>
        /// Static plain-text copies of the three fields while they are shown as text. Being static,
        /// ClearData can reset them without an instance.
        /// </summary>
        private static string _txtVisiblePasswordbox;
        /// <summary>
        /// Holds Visible or Hidden. The submit handler compares the plain-text ones to the exact
        /// string Visible to decide where to read each password from.
        /// </summary>
        private string _txtVisiblePasswordboxVisibility;
        private string _txtPasswordboxVisibility;
        /// <summary>
        /// Maximum password length: 15 on an INST terminal and 10 otherwise, set in the
        /// constructor.
        /// </summary>
        private int _MaxLength_Inst;
        private static string _txtVisibleNewPasswordbox;
        private string _txtVisibleNewPasswordboxVisibility;
        private string _txtNewPasswordboxVisibility;
        private static string _txtVisibleConfirmPasswordbox;
        private string _txtVisibleConfirmPasswordboxVisibility;
        private string _txtConfirmPasswordboxVisibility;
        /// <summary>
        /// Image paths for the three toggle buttons: Show.png while hidden and Hide.png while
        /// shown.
        /// </summary>
        private string _LectorImage;
        private string _LectorNewImage;
        private string _LectorConfirmImage;
        private string _ReenterNewPassword = string.Empty;
        private string _TxtReply;
        /// <summary>
        /// Command fields are created lazily on the first get and reused afterwards.
        /// </summary>
        private RelayCommand _myLocationChanged;
        private RelayCommand _btnChangeBOWPassword;
        private RelayCommand _click_Close;
        private RelayCommand _CmdOldPwdLector;
        private RelayCommand _CmdconfirmPwdLector;
        private RelayCommand _CmdnewPwdLector;
        #endregion

        #region Public Properties
        public string LeftPosition
        {
            get { return _LeftPosition; }
            set { _LeftPosition = value; NotifyPropertyChanged("LeftPosition"); }
        }
        public string TopPosition
        {
            get { return _TopPosition; }
            set { _TopPosition = value; NotifyPropertyChanged("TopPosition"); }
        }
        public string Width
        {
            get { return _Width; }
            set { _Width = value; NotifyPropertyChanged("Width"); }
        }
        public string Height
        {
            get { return _Height; }
            set { _Height = value; NotifyPropertyChanged("Height"); }
        }
        /// <summary>
        /// Message text shown to the user. It is static so ClearData can set it, and it notifies
        /// through StaticPropertyChanged.
        /// </summary>
        public static string ReplyTextBox
        {
            get { return _ReplyTextBox; }
            set { _ReplyTextBox = value; NotifyStaticPropertyChanged("ReplyTextBox"); }
        }
        public RelayCommand ChgPwdWindowClosing
        {
            get
            {
                // Passes the command parameter to ChgPwdWindow_Closing, where the strings Close
                // and AutoClose select whether the window is hidden.
                return _ChgPwdWindowClosing ?? (_ChgPwdWindowClosing = new RelayCommand(e => ChgPwdWindow_Closing(e)));
            }
        }

        /// <summary>
        /// Initialised with an empty delegate so NotifyStaticPropertyChanged can invoke it without
        /// a null check. WPF binds to static properties by listening for an event with this name
        /// and signature.
        /// </summary>
        public static event EventHandler<PropertyChangedEventArgs> StaticPropertyChanged = delegate { };
        #endregion

        #region Constructor
        /// <summary>
        /// Instantiates Change BOW Password VM
        /// </summary>
        public ChangeBOWPasswordVM()
        {
            // All three fields start hidden, with Show images and the plain-text overlays set to
            // Hidden.
            LectorImage = "/Images/Show.png";
            LectorNewImage = "/Images/Show.png";
            LectorConfirmImage = "/Images/Show.png";
            CheckFlagForIsINST();
            txtVisiblePasswordboxVisibility = "Hidden";
            txtVisibleNewPasswordboxVisibility = "Hidden";
            txtVisibleConfirmPasswordboxVisibility = "Hidden";
            // Saved geometry maps Down to Height and Right to Width, the same pairing
            // Windows_CHPasswordLocationChanged uses to save. For example, a stored Right of 449
            // comes back as Width 449.
            if (SharedMemories.ConfigurationMasterMemory.ConfigurationDict.ContainsKey("WindowsPosition"))
            {
                BoltAppSettingsWindowsPosition configWindowsPosition = new BoltAppSettingsWindowsPosition();
                configWindowsPosition = (BoltAppSettingsWindowsPosition)SharedMemories.ConfigurationMasterMemory.ConfigurationDict["WindowsPosition"];
                if (configWindowsPosition != null && configWindowsPosition.CHGPASSWORD != null && configWindowsPosition.CHGPASSWORD.WNDPOSITION != null)
                {
                    Height = configWindowsPosition.CHGPASSWORD.WNDPOSITION.Down.ToString();
                    TopPosition = configWindowsPosition.CHGPASSWORD.WNDPOSITION.Top.ToString();
                    LeftPosition = configWindowsPosition.CHGPASSWORD.WNDPOSITION.Left.ToString();
                    Width = (configWindowsPosition.CHGPASSWORD.WNDPOSITION.Right).ToString();
                }
            }

            // AppSettingsReader.GetValue throws when the key is missing or cannot convert to int.
            // That case and an explicit 0 both fall back to 14 days, while a negative setting is
            // kept as it is.
            var config = new System.Configuration.AppSettingsReader();
            try
            {

                mintNoofDays = (int)config.GetValue("PasswordExpiryDays", typeof(int));
                if (mintNoofDays == 0)
                {
                    mintNoofDays = 14;
                }

            }
            catch (Exception ex)
            {

                mintNoofDays = 14;
            }
            
        }


        /// <summary>
        /// Sets the limit through the property so the change notification fires.
        /// </summary>
        private void CheckFlagForIsINST()
        {
            if (UtilityLoginDetails.GETInstance.IsInstTerminal)
            {
                MaxLength_Inst = 15;
            }
            else
                MaxLength_Inst = 10;
        }
        #endregion

        #region METHODS
        /// <summary>
        /// Writes the current geometry into the shared WindowsPosition object in place, so later
        /// readers of that dictionary entry see it. Nothing is written when the entry or its
        /// CHGPASSWORD position is absent.
        /// </summary>
        private void Windows_CHPasswordLocationChanged(object e)
        {
            try
            {
                if (SharedMemories.ConfigurationMasterMemory.ConfigurationDict.ContainsKey("WindowsPosition"))
                {
                    BoltAppSettingsWindowsPosition configWindowsPosition = (BoltAppSettingsWindowsPosition)SharedMemories.ConfigurationMasterMemory.ConfigurationDict["WindowsPosition"];

                    if (configWindowsPosition != null && configWindowsPosition.CHGPASSWORD != null && configWindowsPosition.CHGPASSWORD.WNDPOSITION != null)
                    {
                        // Convert.ToInt32 on a string needs a whole number. The default Height of
                        // 358.914 throws FormatException, which the catch logs, after Left, Top
                        // and Right have already been stored.
                        configWindowsPosition.CHGPASSWORD.WNDPOSITION.Left = Convert.ToInt32(LeftPosition);
                        configWindowsPosition.CHGPASSWORD.WNDPOSITION.Top = Convert.ToInt32(TopPosition);
                        configWindowsPosition.CHGPASSWORD.WNDPOSITION.Right = Convert.ToInt32(Width);
                        configWindowsPosition.CHGPASSWORD.WNDPOSITION.Down = Convert.ToInt32(Height);
                    }
                }

            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }

        }

        /// <summary>
        /// Static, so it runs without an instance. It blanks the three PasswordBoxes of the first
        /// open ChangePassword window and then clears the static plain-text copies. A ReplyFlag of
        /// 1 also clears the message; any other value keeps it.
        /// </summary>
        public static void ClearData(int ReplyFlag)
        {
            var window = Application.Current.Windows.OfType<CommonFrontEnd.View.Login.ChangePassword>().FirstOrDefault();
            if (window != null)
            {
                if (window.pwdBoxConfirmPassword != null)
                {
                    window.pwdBoxConfirmPassword.Password = string.Empty;
                }
                if (window.pwdBoxNewPassword != null)
                {
                    window.pwdBoxNewPassword.Password = string.Empty;
                }
                if (window.pwdBoxOldPassword != null)
                {
                    window.pwdBoxOldPassword.Password = string.Empty;
                }

            }
            // These setters raise StaticPropertyChanged, so bound plain-text overlays empty at
            // once.
            txtVisiblePasswordbox = string.Empty;
            txtVisibleNewPasswordbox = string.Empty;
            txtVisibleConfirmPasswordbox = string.Empty;

            if (ReplyFlag == 1)
                ReplyTextBox = string.Empty;
        }

        /// <summary>
        /// Outside a grace login, every call clears the fields and saves geometry, and only the
        /// parameter Close hides the window. Under a grace login nothing is cleared or saved and
        /// only AutoClose hides it, so Close leaves the window shown.
        /// </summary>
        public void ChgPwdWindow_Closing(object e)
        {
            if (!UtilityLoginDetails.GETInstance.IsGraceLoggedIn)
            {
                ClearData(1);
                Windows_CHPasswordLocationChanged(e);
                // Convert.ToString lets the parameter be compared as a string, and a null
                // parameter fails the first test.
                if (e != null && Convert.ToString(e) == "Close")
                {
                    ReplyTextBox = string.Empty;
                    var window = Application.Current.Windows.OfType<ChangePasswordBOW>().FirstOrDefault();
                    if (window != null)
                    {
                        // Unregisters the window by name through
                        // CommonFunctions.RemoveFromWindowsDict, then hides it rather than closing
                        // it, so the same window object remains.
                        CommonFunctions.RemoveFromWindowsDict(window?.Name);
                        window.Hide();

                        MainWindowVM.FocusOnMainWindow();

                    }
                }
            }

            else if (UtilityLoginDetails.GETInstance.IsGraceLoggedIn)
            {
                if (e != null && Convert.ToString(e) == "AutoClose")
                {                  
                    var window = Application.Current.Windows.OfType<ChangePasswordBOW>().FirstOrDefault();
                    if (window != null)
                    {
                        CommonFunctions.RemoveFromWindowsDict(window?.Name);
                        window.Hide();

                        MainWindowVM.FocusOnMainWindow();
                    }
                }
            }
            // Runs on every close path. For a logged-in INST terminal with IsInstAuthResponse set,
            // the flag stays true and PersonalDownloadVM.autoReset is signalled.
            if (UtilityLoginDetails.GETInstance.IsInstTerminal && UtilityLoginDetails.GETInstance.IsLoggedIN && INSTAuthenticationProcessor.IsInstAuthResponse)
            {
                INSTAuthenticationProcessor.IsInstAuthResponse = true;
                PersonalDownloadVM.autoReset.Set();
            }
        }

        private static void NotifyStaticPropertyChanged(string propertyName)
        {
            // The sender is null because the properties are static.
            StaticPropertyChanged(null, new PropertyChangedEventArgs(propertyName));
        }

        #endregion


        #region PropertyChanged Notify
        //Event handler declaration inorder to notify UI thread about the changed property
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged on this instance. An empty name, the default, tells WPF that
        /// every property may have changed.
        /// </summary>
        private void NotifyPropertyChanged(string propertyName = "")
        {
            if (this.PropertyChanged != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                PropertyChanged(this, e);
            }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Plain-text copy of the old password while it is shown. Show copies the text into it and
        /// Hide copies it back into the PasswordBox, so edits made in plain-text mode are kept.
        /// </summary>
        public static string txtVisiblePasswordbox
        {
            get { return _txtVisiblePasswordbox; }
            set { _txtVisiblePasswordbox = value; NotifyStaticPropertyChanged("txtVisiblePasswordbox"); }
        }

        public string txtVisiblePasswordboxVisibility
        {
            get { return _txtVisiblePasswordboxVisibility; }
            set { _txtVisiblePasswordboxVisibility = value; NotifyPropertyChanged("txtVisiblePasswordboxVisibility"); }
        }

        public string txtPasswordboxVisibility
        {
            get { return _txtPasswordboxVisibility; }
            set { _txtPasswordboxVisibility = value; NotifyPropertyChanged("txtPasswordboxVisibility"); }
        }
        /// <summary>
        /// Notifies on set so listeners see the terminal-specific limit.
        /// </summary>
        public int MaxLength_Inst
        {
            get { return _MaxLength_Inst; }
            set { _MaxLength_Inst = value; NotifyPropertyChanged("MaxLength_Inst"); }
        }

        public static string txtVisibleNewPasswordbox
        {
            get { return _txtVisibleNewPasswordbox; }
            set { _txtVisibleNewPasswordbox = value; NotifyStaticPropertyChanged("txtVisibleNewPasswordbox"); }
        }

        public string txtVisibleNewPasswordboxVisibility
        {
            get { return _txtVisibleNewPasswordboxVisibility; }
            set { _txtVisibleNewPasswordboxVisibility = value; NotifyPropertyChanged("txtVisibleNewPasswordboxVisibility"); }
        }

        public string txtNewPasswordboxVisibility
        {
            get { return _txtNewPasswordboxVisibility; }
            set { _txtNewPasswordboxVisibility = value; NotifyPropertyChanged("txtNewPasswordboxVisibility"); }
        }

        public static string txtVisibleConfirmPasswordbox
        {
            get { return _txtVisibleConfirmPasswordbox; }
            set { _txtVisibleConfirmPasswordbox = value; NotifyStaticPropertyChanged("txtVisibleConfirmPasswordbox"); }
        }

        public string txtVisibleConfirmPasswordboxVisibility
        {
            get { return _txtVisibleConfirmPasswordboxVisibility; }
            set { _txtVisibleConfirmPasswordboxVisibility = value; NotifyPropertyChanged("txtVisibleConfirmPasswordboxVisibility"); }
        }

        public string txtConfirmPasswordboxVisibility
        {
            get { return _txtConfirmPasswordboxVisibility; }
            set { _txtConfirmPasswordboxVisibility = value; NotifyPropertyChanged("txtConfirmPasswordboxVisibility"); }
        }

        /// <summary>
        /// PasswordVisibility reads this flag to choose between show and hide; it does not flip it.
        /// </summary>
        public bool IsLectorModeEnabled
        {
            get { return _IsLectorModeEnabled; }
            set { _IsLectorModeEnabled = value; NotifyPropertyChanged("IsLectorModeEnabled"); }
        }

        public bool IsNewPwdLectorModeEnabled
        {
            get { return _IsNewPwdLectorModeEnabled; }
            set { _IsNewPwdLectorModeEnabled = value; NotifyPropertyChanged("IsNewPwdLectorModeEnabled"); }
        }

        public bool IsConfirmPwdLectorModeEnabled
        {
            get { return _IsConfirmPwdLectorModeEnabled; }
            set { _IsConfirmPwdLectorModeEnabled = value; NotifyPropertyChanged("IsConfirmPwdLectorModeEnabled"); }
        }

        public string LectorImage
        {
            get { return _LectorImage; }
            set { _LectorImage = value; NotifyPropertyChanged("LectorImage"); }
        }

        public string LectorNewImage
        {
            get { return _LectorNewImage; }
            set { _LectorNewImage = value; NotifyPropertyChanged("LectorNewImage"); }
        }

        public string LectorConfirmImage
        {
            get { return _LectorConfirmImage; }
            set { _LectorConfirmImage = value; NotifyPropertyChanged("LectorConfirmImage"); }
        }

        public string ReenterNewPassword
        {
            get { return _ReenterNewPassword; }
            set { _ReenterNewPassword = value; NotifyPropertyChanged("ReenterNewPassword"); }
        }

        public string TxtReply
        {
            get { return _TxtReply; }
            set { _TxtReply = value; NotifyPropertyChanged("TxtReply"); }
        }

        /// <summary>
        /// Location-changed command, which saves geometry the same way closing does.
        /// </summary>
        public RelayCommand myLocationChanged
        {
            get
            {
                return _myLocationChanged ?? (_myLocationChanged = new RelayCommand(e => Windows_CHPasswordLocationChanged(e)));
            }
        }
        /// <summary>
        /// Submit command. Its parameter must be a three-item tuple of the old, new and confirm
        /// PasswordBoxes.
        /// </summary>
        public RelayCommand btnChangeBOWPassword
        {
            get
            {
                return _btnChangeBOWPassword ?? (_btnChangeBOWPassword = new RelayCommand(e => ChangeBOWPassword_Click(e)));
            }
        }
        /// <summary>
        /// Close-button command. It only saves geometry and leaves the fields and the window as
        /// they are.
        /// </summary>
        public RelayCommand click_Close
        {
            get
            {
                return _click_Close ?? (_click_Close = new RelayCommand(e => ChangePasswordClose_Click(e)));
            }
        }

        public RelayCommand CmdOldPwdLector
        {
            get { return _CmdOldPwdLector ?? (_CmdOldPwdLector = new RelayCommand(e => PasswordVisibility(e))); }
        }

        /// <summary>
        /// The command parameter must be a PasswordBox. For anything else the as cast yields null
        /// and Show or Hide throws on the Password access.
        /// </summary>
        void PasswordVisibility(object e)
        {
            PasswordBox pwdbox = e as PasswordBox;
            if (IsLectorModeEnabled == false)
            {
                HidePassword(pwdbox);

            }
            else
            {
                ShowPassword(pwdbox);
            }
        }

        /// <summary>
        /// Swaps the overlay in: Hide.png icon, plain-text box Visible and PasswordBox Hidden, then
        /// copies the text into the static string.
        /// </summary>
        void ShowPassword(PasswordBox pwdbox)
        {
            LectorImage = "/Images/Hide.png";
            txtVisiblePasswordboxVisibility = "Visible";
            txtPasswordboxVisibility = "Hidden";
            txtVisiblePasswordbox = pwdbox.Password;
        }

        /// <summary>
        /// Reverse of ShowPassword. Writing Password back keeps edits, so typing abc1 in the
        /// overlay leaves abc1 in the PasswordBox.
        /// </summary>
        void HidePassword(PasswordBox pwdbox)
        {
            LectorImage = "/Images/Show.png";
            txtVisiblePasswordboxVisibility = "Hidden";
            txtPasswordboxVisibility = "Visible";
            pwdbox.Password = txtVisiblePasswordbox;
        }

        public RelayCommand CmdconfirmPwdLector
        {
            get { return _CmdconfirmPwdLector ?? (_CmdconfirmPwdLector = new RelayCommand(e => CmdconfirmPwdLector_Click(e))); }
        }

        /// <summary>
        /// Same show/hide switch as PasswordVisibility for the confirm field, driven by
        /// IsConfirmPwdLectorModeEnabled.
        /// </summary>
        void CmdconfirmPwdLector_Click(object e)
        {
            PasswordBox pwdbox = e as PasswordBox;
            if (IsConfirmPwdLectorModeEnabled == false)
            {
                HideConfirmPassword(pwdbox);

            }
            else
            {
                ShowConfirmPassword(pwdbox);
            }
        }

        public RelayCommand CmdnewPwdLector
        {
            get { return _CmdnewPwdLector ?? (_CmdnewPwdLector = new RelayCommand(e => CmdnewPwdLector_Click(e))); }
        }

        /// <summary>
        /// Same switch for the new-password field, driven by IsNewPwdLectorModeEnabled.
        /// </summary>
        void CmdnewPwdLector_Click(object e)
        {
            PasswordBox pwdbox = e as PasswordBox;
            if (IsNewPwdLectorModeEnabled == false)
            {
                HideNewPassword(pwdbox);

            }
            else
            {
                ShowNewPassword(pwdbox);
            }
        }

        /// <summary>
        /// Shows the new password as text and copies its value into the static
        /// txtVisibleNewPasswordbox.
        /// </summary>
        void ShowNewPassword(PasswordBox pwdbox)
        {
            LectorNewImage = "/Images/Hide.png";
            txtVisibleNewPasswordboxVisibility = "Visible";
            txtNewPasswordboxVisibility = "Hidden";
            txtVisibleNewPasswordbox = pwdbox.Password;
        }

        /// <summary>
        /// Hides the new-password overlay and writes any plain-text edits back into the
        /// PasswordBox.
        /// </summary>
        void HideNewPassword(PasswordBox pwdbox)
        {
            LectorNewImage = "/Images/Show.png";
            txtVisibleNewPasswordboxVisibility = "Hidden";
            txtNewPasswordboxVisibility = "Visible";
            pwdbox.Password = txtVisibleNewPasswordbox;
        }

        /// <summary>
        /// Shows the confirm password as text and copies its value into the static
        /// txtVisibleConfirmPasswordbox.
        /// </summary>
        void ShowConfirmPassword(PasswordBox pwdbox)
        {
            LectorConfirmImage = "/Images/Hide.png";
            txtVisibleConfirmPasswordboxVisibility = "Visible";
            txtConfirmPasswordboxVisibility = "Hidden";
            txtVisibleConfirmPasswordbox = pwdbox.Password;
        }

        /// <summary>
        /// Hides the confirm overlay and writes any plain-text edits back into the PasswordBox.
        /// </summary>
        void HideConfirmPassword(PasswordBox pwdbox)
        {
            LectorConfirmImage = "/Images/Show.png";
            txtVisibleConfirmPasswordboxVisibility = "Hidden";
            txtConfirmPasswordboxVisibility = "Visible";
            pwdbox.Password = txtVisibleConfirmPasswordbox;
        }

        private void ChangePasswordClose_Click(object e)
        {
            Windows_CHPasswordLocationChanged(e);
        }
        
        /// <summary>
        /// Reads each password from the plain-text copy when that field's overlay is Visible, and
        /// otherwise from the tuple's PasswordBox, so the value matches what the user sees. Here
        /// only new and confirm are compared. On a match, BOW terminals send through BowProcessor
        /// and all others build a request for LoginRequestProcessor.
        /// </summary>
        private void ChangeBOWPassword_Click(object e)
        {
            ChangePasswordRequest oChangePasswordRequest = new ChangePasswordRequest();

            // A direct cast, so a parameter that is not a Tuple<object, object, object> throws
            // InvalidCastException. The same happens in hidden mode for an item that is not a
            // PasswordBox.
            Tuple<object, object, object> values = (Tuple<object, object, object>)e;

            if (txtVisiblePasswordboxVisibility == "Visible")
            {
                // Writes into the holder box, which after an earlier hidden-mode submit is the
                // PasswordBox passed then.
                oOldPasswordBox.Password = txtVisiblePasswordbox;
            }
            else
            {
                oOldPasswordBox = (PasswordBox)values.Item1;
            }

            if (txtVisibleNewPasswordboxVisibility == "Visible")
            {
                oNewPasswordBox.Password = txtVisibleNewPasswordbox;
                // NewPasswordChangePwd is set in both branches before the match check, so it holds
                // the new value even when the submit is rejected.
                NewPasswordChangePwd = oNewPasswordBox.Password;
            }
            else
            {
                oNewPasswordBox = (PasswordBox)values.Item2;
                NewPasswordChangePwd = oNewPasswordBox.Password;
            }

            if (txtVisibleConfirmPasswordboxVisibility == "Visible")
            {
                oConfirmPwdBox.Password = txtVisibleConfirmPasswordbox;
            }
            else
            {
                oConfirmPwdBox = (PasswordBox)values.Item3;
            }

            string oldPassword = oOldPasswordBox.Password;
            string newPassword = oNewPasswordBox.Password;
            string confirmPwd = oConfirmPwdBox.Password;

            // Validate the entered passwords.
            if (newPassword == confirmPwd)
            {
                // Set only after the match passes; new abc12345 with confirm abc12345 stores
                // abc12345 before the request goes out.
                bownewpassword = confirmPwd;
                if (UtilityLoginDetails.GETInstance.IsBowTerminal)
                {
                    // BowProcessor receives all three values, including confirm.
                    BowProcessor.BowChgPwdRequest(oldPassword, newPassword, confirmPwd);
                
                }
                else
                {
                    // Fills the request, then processes it with the ChangePassword strategy from
                    // CommonFrontEnd.Processor. The full name is needed because the view namespace
                    // also has a ChangePassword type.
                    CreateEQXChangePwdRequest(ref oChangePasswordRequest, oldPassword, newPassword);
                    oLoginRequestProcessor = new LoginRequestProcessor(new CommonFrontEnd.Processor.ChangePassword());
                    oLoginRequestProcessor.ProcessRequest(oChangePasswordRequest);
                }
            }
            else
            {
                // A mismatch sends nothing; only the message changes, and the fields keep their
                // text.
                ReplyTextBox = "New Password and Confirm Password don't match";
               
            }
          
        }

        /// <summary>
        /// Runs the checks in a fixed order and stops at the first failure, which sets
        /// ReplyTextBox, writes a validation-error log entry and returns false. Blank fields come
        /// first. Non-INST terminals then check for all-digit or all-letter values and for new or
        /// confirm shorter than 8, while INST terminals check for spaces. Last come the old
        /// password against DecryptedPassword, old equal to new, and new against confirm.
        /// </summary>
        private bool ValidatePasswords(string oldPassword, string newPassword, string confirmPwd)
        {
            string oldPasswordforLog = string.Empty;
            string newPasswordforLog = string.Empty;
            string _date = string.Empty;
            string _id = string.Empty;

            // The ToString calls need non-null arguments, and an empty string fails here.
            if (string.IsNullOrEmpty(oldPassword.ToString()))
            {
                ReplyTextBox = "Old Password Field cannot be blank";
                oldPasswordforLog = "Old Password";
                CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", "Change Password", oldPasswordforLog, newPasswordforLog,
                        _date, _id, ReplyTextBox, 0, 0);
                return false;
            }
            else if (string.IsNullOrEmpty(newPassword.ToString()))
            {
                ReplyTextBox = "New Password Field cannot be blank";
                oldPasswordforLog = "New Password";
                CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", "Change Password", oldPasswordforLog, newPasswordforLog,
                       _date, _id, ReplyTextBox, 0, 0);
                return false;
            }
            else if (string.IsNullOrEmpty(confirmPwd.ToString()))
            {
                ReplyTextBox = "Confirm Password Field cannot be blank";
                oldPasswordforLog = "Confirm Password";
                CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", "Change Password", oldPasswordforLog, newPasswordforLog,
                       _date, _id, ReplyTextBox, 0, 0);
                return false;
            }
            else
            {
                if (!UtilityLoginDetails.GETInstance.IsInstTerminal)
                {
                    // All-digit check, so 12345678 fails here. An empty string would also satisfy
                    // All, but blanks were already rejected above.
                    if (oldPassword.All(c => "0123456789".Contains(c)))
                    {
                        ReplyTextBox = "Old Password should be AlphaNumeric";
                        oldPasswordforLog = "Old Password";
                        CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", "Change Password", oldPasswordforLog, newPasswordforLog,
                               _date, _id, ReplyTextBox, 0, 0);
                        return false;
                    }
                    else if (newPassword.All(c => "0123456789".Contains(c)))
                    {
                        ReplyTextBox = "New Password should be AlphaNumeric";
                        oldPasswordforLog = "New Password";
                        CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", "Change Password", oldPasswordforLog, newPasswordforLog,
                               _date, _id, ReplyTextBox, 0, 0);
                        return false;
                    }
                    else if (confirmPwd.All(c => "0123456789".Contains(c)))
                    {
                        ReplyTextBox = "Confirm Password should be AlphaNumeric";
                        oldPasswordforLog = "Confirm Password";
                        CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", "Change Password", oldPasswordforLog, newPasswordforLog,
                               _date, _id, ReplyTextBox, 0, 0);
                        return false;
                    }
                    else if (System.Text.RegularExpressions.Regex.IsMatch(oldPassword, "^[a-zA-Z]+$"))
                    {
                        ReplyTextBox = "Old Password should be AlphaNumeric";
                        oldPasswordforLog = "Old Password";
                        CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", "Change Password", oldPasswordforLog, newPasswordforLog,
                               _date, _id, ReplyTextBox, 0, 0);
                        return false;
                    }
                    else if (System.Text.RegularExpressions.Regex.IsMatch(newPassword, "^[a-zA-Z]+$"))
                    {
                        ReplyTextBox = "New Password should be AlphaNumeric";
                        oldPasswordforLog = "New Password";
                        CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", "Change Password", oldPasswordforLog, newPasswordforLog,
                               _date, _id, ReplyTextBox, 0, 0);
                        return false;
                    }
                    else if (System.Text.RegularExpressions.Regex.IsMatch(confirmPwd, "^[a-zA-Z]+$"))
                    {
                        ReplyTextBox = "Confirm Password should be AlphaNumeric";
                        oldPasswordforLog = "Confirm Password";
                        CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", "Change Password", oldPasswordforLog, newPasswordforLog,
                               _date, _id, ReplyTextBox, 0, 0);
                        return false;
                    }
                    else if (newPassword.ToString().Length < 8)
                    {
                        ReplyTextBox = "New Password should be more than 8 digits";
                        oldPasswordforLog = "New Password";
                        CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", "Change Password", oldPasswordforLog, newPasswordforLog,
                               _date, _id, ReplyTextBox, 0, 0);
                        return false;
                    }
                    else if (confirmPwd.ToString().Length < 8)
                    {
                        ReplyTextBox = "Confirm Password should be more than 8 digits";
                        oldPasswordforLog = "Confirm Password";
                        CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", "Change Password", oldPasswordforLog, newPasswordforLog,
                               _date, _id, ReplyTextBox, 0, 0);
                        return false;
                    }
                }
                else
                {
                    // INST terminals skip the mix and length rules; only a space in new or confirm
                    // is rejected.
                    if (newPassword.Contains(" "))
                    {
                        ReplyTextBox = "New Password should not contain space";
                        oldPasswordforLog = "New Password";
                        CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", "Change Password", oldPasswordforLog, newPasswordforLog,
                               _date, _id, ReplyTextBox, 0, 0);
                        return false;
                    }
                    else if (confirmPwd.Contains(" "))
                    {
                        ReplyTextBox = "Confirm Password should not contain space";
                        oldPasswordforLog = "Confirm Password";
                        CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", "Change Password", oldPasswordforLog, newPasswordforLog,
                               _date, _id, ReplyTextBox, 0, 0);
                        return false;
                    }
                }
                // Compared with the password held in UtilityLoginDetails, and a mismatch stops
                // before any new-password comparison.
                if (UtilityLoginDetails.GETInstance.DecryptedPassword != oldPassword)
                {
                    ReplyTextBox = "Incorrect Old password";
                    oldPasswordforLog = "Old Password";
                    CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", "Change Password", oldPasswordforLog, newPasswordforLog,
                           _date, _id, ReplyTextBox, 0, 0);
                    return false;
                }
                else if (UtilityLoginDetails.GETInstance.DecryptedPassword == newPassword && UtilityLoginDetails.GETInstance.DecryptedPassword == confirmPwd)
                {
                    ReplyTextBox = "Old & New Passwords cannot be same";
                    oldPasswordforLog = "Old Password";
                    newPasswordforLog = "Old Password";
                    CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", "Change Password", oldPasswordforLog, newPasswordforLog,
                          _date, _id, ReplyTextBox, 0, 0);
                    return false;
                }
                else if (newPassword != confirmPwd)
                {
                    ReplyTextBox = "New and Confirm passwords do not match";
                    oldPasswordforLog = "Old Password";
                    newPasswordforLog = "Old Password";
                    CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", "Change Password", oldPasswordforLog, newPasswordforLog,
                          _date, _id, ReplyTextBox, 0, 0);
                    return false;
                }
                else
                {
                    // Success clears the message text.
                    ReplyTextBox = "";
                    return true;
                }
            }
        }


        private string decrypt(Char[] EncrypterdPwd, int key)
        {
            for (int i = 0; i < EncrypterdPwd.Length; i++)
            {
                EncrypterdPwd[i] = (char)(EncrypterdPwd[i] + key);
            }
            return new String(EncrypterdPwd);
        }

        /// <summary>
        /// Fills the request in place, with Market and Exchange fixed at 1 and Filler_c blank.
        /// Convert.ToUInt16 throws for ids that do not fit 0 to 65535.
        /// </summary>
        public void CreateEQXChangePwdRequest(ref ChangePasswordRequest oChangePasswordRequest, string OldPassword, string NewPassword)
        {
            oChangePasswordRequest.MemberID = Convert.ToUInt16(UtilityLoginDetails.GETInstance.MemberId);
            oChangePasswordRequest.TraderID = Convert.ToUInt16(UtilityLoginDetails.GETInstance.TraderId);
            oChangePasswordRequest.Password = OldPassword;
            oChangePasswordRequest.Market = 1;
            oChangePasswordRequest.Exchange = 1;
            oChangePasswordRequest.NewPassword = NewPassword;
            oChangePasswordRequest.Filler_c = "";

            // Copies TraderId into RequestTraderId, recording the trader id this request was built
            // with.
            UtilityLoginDetails.GETInstance.RequestTraderId = UtilityLoginDetails.GETInstance.TraderId;

        }
        #endregion
    }
}
