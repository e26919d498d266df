/*
 * Backs the institution file-settings window, covering SFTP connection details, local input and
 * output paths, the auto-recall timer, randomization, report interval and execution time window.
 * BindData copies the stored values from INSTAuthenticationProcessor.iNSTFilesettingsModel and the
 * INI file into bindable properties. Setters and text-changed commands filter typed input, and
 * ControlEnable switches SFTP-related controls on or off whenever IncrementalSftp changes.
 * SaveChanges validates the edits, fills both a processor-side model and an
 * EInstitutionSettingsRequest with the same values, hands the request to a new
 * INSTAuthenticationProcessor and hides the window. The password travels between a PasswordBox and
 * the plain string txtVisibleShowPasswordbox, depending on which of the two is currently shown.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.Processor.INST;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View.Settings;
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;

namespace CommonFrontEnd.ViewModel.Settings
{
    /// <summary>
    /// A single instance is normally reached through GetInstance. Some state is static and shared
    /// across instances: the last window looked up, the SFTP-updated flag and the broker-master
    /// enable flag.
    /// </summary>
    public class INSTFileSettingsVM : BaseViewModel
    {
        /// <summary>
        /// Holds whichever InstFileSettings window was last found by EscapeWindow or
        /// CloseWindowsOnEscape_Click. It is looked up again on every call rather than kept from
        /// construction.
        /// </summary>
        private static InstFileSettings mWindow;
        private bool _IncrementalSftp;
        /// <summary>
        /// Raised to true by SaveChanges whenever an SFTP field differs from the stored model. It
        /// is sent as 1 when true and 2 otherwise. The code here only ever sets it to true.
        /// </summary>
        public static bool IsAnySFTPSettingsUpdated;
        public static bool IsSFTPPasswordLess ;
        public static INSTFileSettingsVM _getinstance;
        private string _InstructionFilePath;
        private string _RemotePath;
        private string _OutPath;
        private string _OutputFilePath;
        private string _PortNumber;
        private string _AutoRecallTimer;
        private string _Username;
        /// <summary>
        /// Starts as true, so onChangeOfConnectivityMode enables controls until IsISNT is changed.
        /// </summary>
        private bool _isISNT = true;
        private bool _SftpCheckBox;
        private bool _BrokerMaster;
        private bool _IsRandomization;
        private string _Password;
        private string _TextIPAdress;
        private string _sftpTime;
        private string _IPAddress;
        private string _Time;
        private string _INSTFileTime;
        private string _ParentUploadSetting;
        private bool _Logindiff30mins;
        private bool _Logindiff1Hour;
        private string _DealerIdSelection;
        private bool _DealerNameRadioBtn;
        private bool _DealerIDRadioBtn;
        private string _txtVisibleShowPasswordbox;
        private string _txtVisiblePasswordVisibility;
        private string _adminlogin;
        private string _txtVisibleShowPasswordboxVisibility;
        private string _txtShowINSTFileVisi;
        private string _LectorShowImage;
        /// <summary>
        /// Resolved once, when the field initializer runs, before the constructor body. BindData
        /// and SaveChanges read and write its time text boxes, so an InstFileSettings window must
        /// already be open when this view model is created.
        /// </summary>
        readonly InstFileSettings oInstFileSettings = Application.Current.Windows.OfType<InstFileSettings>().FirstOrDefault();
        private bool _CtrEnable;
        private string _UserId;
        private bool _txtLoginFile;
        private bool _txtSftpLogin;
        private bool _txtUser;
        private bool _txtpassword;
        private bool _passWordlessBox;
        private bool _LectorImage;
        private bool _txtremotepath;
        private bool _BrowseFile;
        private bool _UploadFromPath;
        private static bool _BrokerMasterDailyUploadEnabled;
        private bool _IsShowPwdLectorModeEnabled = false;
        private bool _passWordless = false;

        /// <summary>
        /// The calls run in a fixed order. BindData loads stored values, ControlEnable and the two
        /// role checks then adjust enable and visibility state, and HideConfirmPassword copies the
        /// loaded password string into the window's PasswordBox.
        /// </summary>
        public INSTFileSettingsVM()
        {
            LectorShowImage = "/Images/Show.png";
            BindData();
            ControlEnable();
            SftpEnable();
            SFTPVisible();

            var window = Application.Current.Windows.OfType<InstFileSettings>().FirstOrDefault();
            if (window != null)
            {
                HideConfirmPassword(window.pwdShowBoxPassword);
            }
        }

        /// <summary>
        /// Created lazily on first read and then reused, so every later caller shares the same
        /// loaded state.
        /// </summary>
        public static INSTFileSettingsVM GetInstance
        {
            get
            {
                if (_getinstance == null) { _getinstance = new INSTFileSettingsVM(); }
                return _getinstance;
            }
        }

        #region Properties
        /// <summary>
        /// The setter calls ControlEnable before notifying. Any assignment therefore re-applies the
        /// enabled state of every SFTP field, including the ones made when a validation step fails.
        /// </summary>
        public bool IncrementalSftp
        {
            get { return _IncrementalSftp; }
            set
            {
                _IncrementalSftp = value;
                ControlEnable();
                NotifyPropertyChanged("IncrementalSftp");
            }
        }

        public string InstructionFilePath
        {
            get { return _InstructionFilePath; }
            set
            {
                _InstructionFilePath = value;
                NotifyPropertyChanged("InstructionFilePath");
            }
        }

        /// <summary>
        /// Raises no change notification, so assigning this from code, as BindData does, does not
        /// refresh an already-bound view. OutPath, Username, ParentUploadSetting, IsISNT and
        /// adminlogin behave the same way.
        /// </summary>
        public string RemotePath
        {
            get { return _RemotePath; }
            set
            {
                _RemotePath = value;
            }
        }
        public string OutPath
        {
            get { return _OutPath; }
            set
            {
                _OutPath = value;
            }
        }
        public string OutputFilePath
        {
            get { return _OutputFilePath; }
            set
            {
                _OutputFilePath = value;
                NotifyPropertyChanged("OutputFilePath");
            }
        }
  
        public string PortNumber
        {
            get { return _PortNumber; }
            set
            {
                _PortNumber = value;
                NotifyPropertyChanged("PortNumber");
            }
        }
        /// <summary>
        /// Each run of non-digits is collapsed to a single dot. For example, "12a3" becomes "12.3".
        /// AutoRecallTimerChange later strips the dot out entirely.
        /// </summary>
        public string AutoRecallTimer
        {
            get { return _AutoRecallTimer; }
            set
            {
                _AutoRecallTimer = value;
                _AutoRecallTimer = Regex.Replace(_AutoRecallTimer, "[^0-9]+", ".");
                NotifyPropertyChanged("AutoRecallTimer");
            }
        }
        public string Username
        {
            get { return _Username; }
            set
            {
                _Username = value;
            }
        }
        public bool SftpCheckBox
        {
            get { return _SftpCheckBox; }
            set
            {
                _SftpCheckBox = value;
                NotifyPropertyChanged("SftpCheckBox");
            }
        }

      
        public bool BrokerMaster
        {
            get { return _BrokerMaster; }
            set
            {
                _BrokerMaster = value;
                NotifyPropertyChanged("BrokerMaster");
            }
        }

        public bool IsRandomization
        {
            get { return _IsRandomization; }
            set
            {
                _IsRandomization = value;
                NotifyPropertyChanged("IsRandomization");
            }
        }

        /// <summary>
        /// Holds the stored SFTP password as loaded. The value actually saved is taken from
        /// txtVisibleShowPasswordbox.
        /// </summary>
        public string Password
        {
            get { return _Password; }
            set
            {
                _Password = value;
                NotifyPropertyChanged("Password");
            }
        }
        public bool IsISNT
        {
            get { return _isISNT; }
            set { _isISNT = value; }
        }

        public string TextIPAdress
        {
            get { return _TextIPAdress; }
            set
            {
                _TextIPAdress = value;
                NotifyPropertyChanged("TextIPAdress");
            }
        }

        public string sftpTime
        {
            get { return _sftpTime; }
            set
            {
                _sftpTime = value;
                NotifyPropertyChanged("sftpTime");
            }
        }

        public string IPAddress
        {
            get { return _IPAddress; }
            set
            {
                _IPAddress = value;
                NotifyPropertyChanged("IPAddress");
            }
        }

        public string Time
        {
            get { return _Time; }
            set
            {
                _Time = value;
                NotifyPropertyChanged("Time");
            }
        }

        public string INSTFileTime
        {
            get { return _INSTFileTime; }
            set
            {
                _INSTFileTime = value;
                NotifyPropertyChanged("INSTFileTime");
            }
        }

        public string ParentUploadSetting
        {
            get { return _ParentUploadSetting; }
            set
            {
                _ParentUploadSetting = value;
            }
        }
        public bool Logindiff30mins
        {
            get { return _Logindiff30mins; }
            set
            {
                _Logindiff30mins = value;
                NotifyPropertyChanged("Logindiff30mins");
            }
        }

        public bool Logindiff1Hour
        {
            get { return _Logindiff1Hour; }
            set
            {
                _Logindiff1Hour = value;
                NotifyPropertyChanged("Logindiff1Hour");
            }
        }



        public string DealerIdSelection
        {
            get { return _DealerIdSelection; }
            set
            {
                _DealerIdSelection = value;
                NotifyPropertyChanged("DealerIdSelection");
            }
        }

        public bool DealerNameRadioBtn
        {
            get { return _DealerNameRadioBtn; }
            set
            {
                _DealerNameRadioBtn = value;
                NotifyPropertyChanged("DealerNameRadioBtn");
            }
        }

        public bool DealerIDRadioBtn
        {
            get { return _DealerIDRadioBtn; }
            set
            {
                _DealerIDRadioBtn = value;
                NotifyPropertyChanged("DealerIDRadioBtn");
            }
        }


        /// <summary>
        /// Plain-text copy of the password. It is bound to the visible text box and is the string
        /// SaveChanges stores and sends.
        /// </summary>
        public string txtVisibleShowPasswordbox
        {
            get
            {
                return _txtVisibleShowPasswordbox;
            }
            set
            {
                _txtVisibleShowPasswordbox = value;
                NotifyPropertyChanged("txtVisibleShowPasswordbox");
            }
        }

        public string txtVisiblePasswordVisibility
        {
            get
            {
                return _txtVisiblePasswordVisibility;
            }
            set
            {
                _txtVisiblePasswordVisibility = value;
                NotifyPropertyChanged("txtVisiblePasswordVisibility");
            }
        }

        public string adminlogin
        {
            get
            {
                return _adminlogin;
            }
            set
            {
                _adminlogin = value;
            }
        }

        public string txtVisibleShowPasswordboxVisibility
        {
            get
            {
                return _txtVisibleShowPasswordboxVisibility;
            }
            set
            {
                _txtVisibleShowPasswordboxVisibility = value;
                NotifyPropertyChanged("txtVisibleShowPasswordboxVisibility");
            }
        }

        public string txtShowINSTFileVisi
        {
            get
            {
                return _txtShowINSTFileVisi;
            }
            set
            {
                _txtShowINSTFileVisi = value;
                NotifyPropertyChanged("txtShowINSTFileVisi");
            }
        }

        public bool IsShowPwdLectorModeEnabled
        {
            get
            {
                return _IsShowPwdLectorModeEnabled;
            }
            set
            {
                _IsShowPwdLectorModeEnabled = value;
                NotifyPropertyChanged("IsShowPwdLectorModeEnabled");
            }
        }

        public string LectorShowImage
        {
            get
            {
                return _LectorShowImage;
            }
            set
            {
                _LectorShowImage = value;
                NotifyPropertyChanged("LectorShowImage");
            }
        }

        public bool CtrEnable
        {
            get { return _CtrEnable; }
            set
            {
                _CtrEnable = value;
                NotifyPropertyChanged("CtrEnable");
            }
        }

        public string UserId
        {
            get { return _UserId; }
            set
            {
                _UserId = value;
                NotifyPropertyChanged("UserId");
            }
        }

        public bool txtLoginFile
        {
            get { return _txtLoginFile; }
            set
            {
                _txtLoginFile = value;
                NotifyPropertyChanged("txtLoginFile");
            }
        }

        public bool txtSftpLogin
        {
            get { return _txtSftpLogin; }
            set
            {
                _txtSftpLogin = value;
                NotifyPropertyChanged("txtSftpLogin");
            }
        }

        public bool txtUser
        {
            get { return _txtUser; }
            set
            {
                _txtUser = value;
                NotifyPropertyChanged("txtUser");
            }
        }

        public bool txtpassword
        {
            get { return _txtpassword; }
            set
            {
                _txtpassword = value;
                NotifyPropertyChanged("txtpassword");
            }
        }

        public bool PassWordlessBox
        {
            get
            {
                return _passWordlessBox;
            }
            set
            {
                _passWordlessBox = value;
                NotifyPropertyChanged("PassWordlessBox");
            }
        }

        /// <summary>
        /// Toggles the password field's enabled flag in the opposite direction: true disables it
        /// and false enables it. A later ControlEnable call can overwrite that flag again.
        /// </summary>
        public bool PassWordless
        {
            get
            {
                return _passWordless;
            }
            set
            {
                _passWordless = value;
                if (value)
                {
                    txtpassword = false;

                }
                else
                {
                    txtpassword = true;
                }
                NotifyPropertyChanged("PassWordless");

            }
        }

        public bool LectorImage
        {
            get { return _LectorImage; }
            set
            {
                _LectorImage = value;
                NotifyPropertyChanged("LectorImage");
            }
        }

        public bool txtremotepath
        {
            get { return _txtremotepath; }
            set
            {
                _txtremotepath = value;
                NotifyPropertyChanged("txtremotepath");
            }
        }

        public bool BrowseFile
        {
            get { return _BrowseFile; }
            set
            {
                _BrowseFile = value;
                NotifyPropertyChanged("BrowseFile");
            }
        }

        public bool UploadFromPath
        {
            get { return _UploadFromPath; }
            set
            {
                _UploadFromPath = value;
                NotifyPropertyChanged("UploadFromPath");
            }

        }

        /// <summary>
        /// Static, so it raises NotifyStaticPropertyChanged instead of the instance notification.
        /// ControlEnable sets it from MemoryManager.BrokerEmpanelmentFlag.
        /// </summary>
        public static bool BrokerMasterDailyUploadEnabled
        {
            get { return _BrokerMasterDailyUploadEnabled; }
            set
            {

                _BrokerMasterDailyUploadEnabled = value;
                NotifyStaticPropertyChanged("BrokerMasterDailyUploadEnabled");
            }
        }
        #endregion

        #region Relay Commands
        /// <summary>
        /// Each command below is built on first access and then cached in its backing field, so the
        /// view always binds to the same RelayCommand instance.
        /// </summary>
        private RelayCommand _btnSave_Click;
        public RelayCommand btnSave_Click
        {
            get
            {
                return _btnSave_Click ?? (_btnSave_Click = new RelayCommand(e => SaveChanges(e)));
            }
        }
        private RelayCommand _TxtPortNumber_TextChanged;
        public RelayCommand TxtPortNumber_TextChanged
        {
            get
            {
                return _TxtPortNumber_TextChanged ?? (_TxtPortNumber_TextChanged = new RelayCommand(e => TxtPortNumber_TextChangedevent(e)));
            }
        }
        private RelayCommand _TextIPAdress_TextChanged;
        public RelayCommand TextIPAdress_TextChanged
        {
            get
            {
                return _TextIPAdress_TextChanged ?? (_TextIPAdress_TextChanged = new RelayCommand(e => TextIPAdress_TextChangedevent(e)));
            }
        }
        private RelayCommand _TextRemotePath_TextChanged;
        public RelayCommand TextRemotePath_TextChanged
        {
            get
            {
                return _TextRemotePath_TextChanged ?? (_TextRemotePath_TextChanged = new RelayCommand(e => TextRemotePath_TextChangedevent(e)));
            }
        }
        private RelayCommand _TextOutPath_TextChanged;
        public RelayCommand TextOutPath_TextChanged
        {
            get
            {
                return _TextOutPath_TextChanged ?? (_TextOutPath_TextChanged = new RelayCommand(e => TextOutPath_TextChangedevent(e)));
            }
        }
        private RelayCommand _TextOutputFilePath_TextChanged;
        public RelayCommand TextOutputFilePath_TextChanged
        {
            get
            {
                return _TextOutputFilePath_TextChanged ?? (_TextOutputFilePath_TextChanged = new RelayCommand(e => TextOutputFilePath_TextChangedevent(e)));
            }
        }
        private RelayCommand _CloseWindowsOnEscape;
        public RelayCommand CloseWindowsOnEscape
        {
            get
            {
                return _CloseWindowsOnEscape ?? (_CloseWindowsOnEscape = new RelayCommand(e => CloseWindowsOnEscape_Click(e)));
            }
        }

        private RelayCommand _ShortCut_Escape;
        public RelayCommand ShortCut_Escape
        {
            get
            {
                return _ShortCut_Escape ?? (_ShortCut_Escape = new RelayCommand(e => EscapeWindow(e)));
            }
        }
        private RelayCommand _CmdShowPwdLector;
        public RelayCommand CmdShowPwdLector
        {
            get
            {
                return _CmdShowPwdLector ?? (_CmdShowPwdLector = new RelayCommand(e => CmdShowPwdLector_Click(e)));
            }
        }
        private RelayCommand _TxtAutoRecallTimer_TextChanged;
        public RelayCommand TxtAutoRecallTimer_TextChanged
        {
            get
            {
                return _TxtAutoRecallTimer_TextChanged ?? (_TxtAutoRecallTimer_TextChanged = new RelayCommand(e => AutoRecallTimerChange(e)));
            }
        }
        #endregion
        #region PrivateEvents
        /// <summary>
        /// Runs after the setter's filter and removes every non-digit. For example, "12.3" becomes
        /// "123". Assigning the result goes through the setter again, which leaves an all-digit
        /// string unchanged.
        /// </summary>
        private void AutoRecallTimerChange(object e)
        {
            if (AutoRecallTimer != null) { AutoRecallTimer = System.Text.RegularExpressions.Regex.Replace(AutoRecallTimer, @"[^0-9]+", ""); }
        }


        /// <summary>
        /// Any exception is logged and swallowed, so a partly loaded state is left as it is.
        /// </summary>
        public void BindData()
        {
            try
            {
                Password = INSTAuthenticationProcessor.iNSTFilesettingsModel.SFTPPassword;
                // Stored flags use 1 for true; any other value reads as false.
                PassWordless = INSTAuthenticationProcessor.iNSTFilesettingsModel.IsSFTPPasswordless == 1 ? true : false;
                // IncrementalSftp is assigned later in this method, and its setter calls
                // ControlEnable, which assigns txtpassword again.
                if (PassWordless)
                {
                    txtpassword = false;
                }
                txtVisibleShowPasswordbox = Password;
                TextIPAdress = INSTAuthenticationProcessor.iNSTFilesettingsModel.SFTPAddress;
                PortNumber = INSTAuthenticationProcessor.iNSTFilesettingsModel.SFTPPort;
                Username = INSTAuthenticationProcessor.iNSTFilesettingsModel.SFTPUserName;
                RemotePath = INSTAuthenticationProcessor.iNSTFilesettingsModel.SFTPInputFilePath;
                OutPath = INSTAuthenticationProcessor.iNSTFilesettingsModel.SFTPOutputFilePath;
                InstructionFilePath = INSTAuthenticationProcessor.iNSTFilesettingsModel.InputFilePath;
                OutputFilePath = INSTAuthenticationProcessor.iNSTFilesettingsModel.OutputFilePath;
                INSTFileTime = INSTAuthenticationProcessor.iNSTFilesettingsModel.AutoReportGenIntervalTime.ToString();
                // A stored interval of 1 selects the 30-minute option and 2 selects the 1-hour
                // option. Any other value leaves both radio buttons as they were.
                if ((INSTFileTime) == "1")
                {
                    Logindiff30mins = true;
                    Logindiff1Hour = false;
                }
                else if ((INSTFileTime) == "2")
                {
                    Logindiff30mins = false;
                    Logindiff1Hour = true;
                }
                DealerIdSelection = INSTAuthenticationProcessor.iNSTFilesettingsModel.DealerReferenceID.ToString();
                // A value of 1 selects the dealer-name option and 2 selects the dealer-ID option.
                // SaveChanges writes 2 only when the ID option is checked and 1 otherwise.
                if ((DealerIdSelection) == "1")
                {
                    DealerNameRadioBtn = true;
                    DealerIDRadioBtn = false;
                }
                else if ((DealerIdSelection) == "2")
                {
                    DealerNameRadioBtn = false;
                    DealerIDRadioBtn = true;
                }
                ParentUploadSetting = INSTAuthenticationProcessor.iNSTFilesettingsModel.ParentFileUploadMethod.ToString();

                if (ParentUploadSetting == null)
                {
                    ParentUploadSetting = "1";
                }

                // A value of "1" means browsing for a file; anything else selects uploading from a
                // path. When SFTP is on, ControlEnable has forced UploadFromPath on and BrowseFile
                // off.
                if (ParentUploadSetting == "1")
                {
                    BrowseFile = true;
                }
                
                else
                {
                    UploadFromPath = true;
                }
                // A stored timer of 0 is shown as "99999". Any other value is shown as stored.
                AutoRecallTimer = INSTAuthenticationProcessor.iNSTFilesettingsModel.AutoRecallTimer.ToString() == "0" ? "99999" : INSTAuthenticationProcessor.iNSTFilesettingsModel.AutoRecallTimer.ToString();
                short result = INSTAuthenticationProcessor.iNSTFilesettingsModel.BrokerMasterDailyUpload;
                if (result == 1)
                {
                    BrokerMaster = true;
                }
                else
                {
                    BrokerMaster = false;
                }
               

                short IsSftp = INSTAuthenticationProcessor.iNSTFilesettingsModel.IsSFTP;
                // The IncrementalSftp setter calls ControlEnable, so the SFTP controls are enabled
                // or disabled at this point.
                IncrementalSftp = IsSftp == 1 ? true : false;
                
                short RPassword = INSTAuthenticationProcessor.iNSTFilesettingsModel.IsSFTPPasswordless;
               

                short IsUpdated = INSTAuthenticationProcessor.iNSTFilesettingsModel.IsAnySFTPSettingsUpdated;
               

                short isRandomization= INSTAuthenticationProcessor.iNSTFilesettingsModel.IsRandomization;
                IsRandomization = isRandomization == 1 ? true : false;

                // Both keys are read from the "INST File Time" section of the file at
                // MainWindowVM.INSTINIPath into one reused 255-character buffer. An empty default
                // leaves the window's existing text unchanged.
                StringBuilder foundType = new StringBuilder(255);
                string stringValue = string.Empty;
                TitleBarHelperClass.GetPrivateProfileString("INST File Time", "AutoExecStartTime", "", foundType, 255, MainWindowVM.INSTINIPath.ToString());
                stringValue = foundType.ToString();
                if (!string.IsNullOrEmpty(stringValue)) oInstFileSettings.ExecutionStartTimeTextFile.Text = stringValue;
                TitleBarHelperClass.GetPrivateProfileString("INST File Time", "AutoExecEndTime", "", foundType, 255, MainWindowVM.INSTINIPath.ToString());
                stringValue = foundType.ToString();
                if (!string.IsNullOrEmpty(stringValue)) oInstFileSettings.ExecutionEndTimeTextFile.Text = stringValue;
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
        }
        
        /// <summary>
        /// Mirrors IsISNT into CtrEnable, logging rather than throwing on failure.
        /// </summary>
        public void onChangeOfConnectivityMode()
        {
            try
            {
                if (IsISNT == true)
                {
                    CtrEnable = true;
                }
                else
                {
                    CtrEnable = false;
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }

        }
        /// <summary>
        /// Hides the window rather than closing it, so the same window and this view model can be
        /// shown again. Before hiding, it re-enables and activates the owner window so input
        /// returns there. It needs an open InstFileSettings window, because it reads its Owner
        /// without a null check.
        /// </summary>
        private void EscapeWindow(object e)
        {
            mWindow = Application.Current.Windows.OfType<InstFileSettings>().FirstOrDefault();
            CommonFunctions.SetWindowsLocation(mWindow);
            if (mWindow.Owner != null)
            {
                mWindow.Owner.IsEnabled = true;
                mWindow.Owner.Focus();
                mWindow.Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(mWindow?.Name);

            mWindow.Hide();
            MainWindowVM.FocusOnMainWindow.Invoke();
        }

        /// <summary>
        /// Adds key to every byte in place, the inverse of encrypt. Convert.ToByte throws
        /// OverflowException if a result goes above 255.
        /// </summary>
        public void decrypt(byte[] password, int key)
        {
            for (int z = 0; z < password.Length; z++)
            {
                int f = (Convert.ToInt32(password[z])) + key;
                password[z] = Convert.ToByte(f);
            }
        }
        
        /// <summary>
        /// The role is compared case-insensitively with the InstAdmin name. A null role gives null,
        /// which never matches, so the checkbox is off.
        /// </summary>
        public void SftpEnable()
        {

            if (UtilityLoginDetails.GETInstance.Role?.ToLower() == UserType.InstAdmin.ToString().ToLower())
            {
                SftpCheckBox = true;
            }
            else
            {
                SftpCheckBox = false;
            }
        }
        /// <summary>
        /// Same role test as SftpEnable, but the result is a visibility string for the bound
        /// admin-only controls.
        /// </summary>
        private void SFTPVisible()
        {
          
            if (UtilityLoginDetails.GETInstance.Role?.ToLower() == UserType.InstAdmin.ToString().ToLower())
            {
                adminlogin = ConstantMessages.Visible;
            }
            else
            {
                adminlogin = "Collapsed";
            }
        }
        /// <summary>
        /// With SFTP on, this enables the login, user, password and remote-path fields and the
        /// passwordless option, forces upload-from-path and shows the password. With SFTP off, it
        /// disables those fields and hides the password, but leaves PassWordlessBox, UploadFromPath
        /// and BrowseFile as they were.
        /// </summary>
        public void ControlEnable()
        {
            if (IncrementalSftp)
            {
                txtLoginFile = true;
                txtSftpLogin = true;
                txtUser = true;
                txtpassword = true; 
                LectorImage = true;
                txtremotepath = true;
                PassWordlessBox = true;
                UploadFromPath = true;
                BrowseFile = false;
                txtVisiblePasswordVisibility = "Visible";
                
              
            }
            else
            {
                txtLoginFile = false;
                txtSftpLogin = false;
                txtUser = false;
                txtpassword = false; 
                LectorImage = false;
                txtremotepath = false;
                txtVisiblePasswordVisibility = "Hidden";


            }
            if (MemoryManager.BrokerEmpanelmentFlag) BrokerMasterDailyUploadEnabled = true;
            else BrokerMasterDailyUploadEnabled = false;
        }

        private static void DisplayErrorMessage()
        {
            MessageBox.Show("IP Address should not be blank.", ConstantMessages.Warning, MessageBoxButton.OK);
        }

        /// <summary>
        /// All checks run before anything is built or sent. Any early return leaves the stored
        /// model and the server untouched, and the window stays open.
        /// </summary>
        private void SaveChanges(object e)
        {
            string encryptPass = string.Empty;
            // These two values snapshot the stored SFTP and passwordless flags so the edited
            // values can be compared against them.
            bool PreIncrementalSFTP = INSTAuthenticationProcessor.iNSTFilesettingsModel.IsSFTP == 1 ? true : false;
            bool PrePassWordless = INSTAuthenticationProcessor.iNSTFilesettingsModel.IsSFTPPasswordless == 1 ? true : false;
            // Browse-file upload cannot be combined with SFTP. The message differs by role, and
            // nothing is saved.
            if (BrowseFile && IncrementalSftp)
            {
                if (UtilityLoginDetails.GETInstance.Role?.ToLower() == UserType.InstAdmin.ToString().ToLower())
                {
                   
                    MessageBox.Show("Please Uncheck SFTP Checkbox", ConstantMessages.Warning, MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                else 
                {
                    MessageBox.Show("Cannot change Parent Upload Method, when SFTP is activated", ConstantMessages.Warning, MessageBoxButton.OK, MessageBoxImage.Warning);

                }
               

            }
            else
            {
                if (IncrementalSftp != PreIncrementalSFTP)
                {
                    IsAnySFTPSettingsUpdated = true;
                }

                if (IncrementalSftp)
                {

                    // Each required SFTP field follows the same pattern. An empty value shows a
                    // warning, turns IncrementalSftp off (which disables the SFTP controls through
                    // ControlEnable) and returns. A value differing from the stored model marks
                    // SFTP settings as updated.
                    if (string.IsNullOrEmpty(TextIPAdress))
                    {
                        MessageBox.Show("Ip address cannot be empty", ConstantMessages.Warning, MessageBoxButton.OK, MessageBoxImage.Warning);
                        IncrementalSftp = false;
                        return;
                    }
                    
                    if (!(TextIPAdress.Equals(INSTAuthenticationProcessor.iNSTFilesettingsModel.SFTPAddress)))
                    {
                        IsAnySFTPSettingsUpdated = true;
                    }

                    if (string.IsNullOrEmpty(PortNumber))
                    {
                        MessageBox.Show("Port cannot be empty", ConstantMessages.Warning, MessageBoxButton.OK, MessageBoxImage.Warning);
                        IncrementalSftp = false;
                        return;
                    }
                    
                    if (!(PortNumber.Equals(INSTAuthenticationProcessor.iNSTFilesettingsModel.SFTPPort)))
                    {
                        IsAnySFTPSettingsUpdated = true;
                    }

                    if (string.IsNullOrEmpty(Username))
                    {
                        MessageBox.Show("Username cannot be empty", ConstantMessages.Warning, MessageBoxButton.OK, MessageBoxImage.Warning);
                        IncrementalSftp = false;
                        return;
                    }
                    
                    if (!(Username.Equals(INSTAuthenticationProcessor.iNSTFilesettingsModel.SFTPUserName)))
                    {
                        IsAnySFTPSettingsUpdated = true;
                    }
                    if (!PassWordless)
                    {
                        var window = Application.Current.Windows.OfType<InstFileSettings>().FirstOrDefault();
                        string pwdstring;
                        // The command parameter is expected to be the window's PasswordBox.
                        // Whichever control is not currently shown is synchronised from the one
                        // that is, so txtVisibleShowPasswordbox and the box hold the same text
                        // afterwards.
                        var passwordBox = e as PasswordBox;
                        if (txtShowINSTFileVisi != "Visible")
                        {
                            passwordBox.Password = txtVisibleShowPasswordbox;
                            pwdstring = passwordBox.Password.Trim();
                        }
                        else
                        {
                            txtVisibleShowPasswordbox = passwordBox.Password;
                            pwdstring = passwordBox.Password.Trim();
                        }
                        if (string.IsNullOrWhiteSpace(pwdstring))
                        {
                            MessageBox.Show("Password cannot be empty", ConstantMessages.Warning, MessageBoxButton.OK, MessageBoxImage.Warning);
                            IncrementalSftp = false;
                            return;
                        }
                       
                        // The comparison uses the trimmed text, while the value stored and sent
                        // later is the untrimmed txtVisibleShowPasswordbox.
                        if (!(pwdstring.Equals(INSTAuthenticationProcessor.iNSTFilesettingsModel.SFTPPassword)))
                        {
                            IsAnySFTPSettingsUpdated = true;
                        }

                        int length = txtVisibleShowPasswordbox.Length;
                        byte[] pass = new byte[length];
                        // At most the first 50 characters are copied as ASCII; any remaining bytes
                        // in the array stay zero. For example, a 60-character password gives 50
                        // copied bytes followed by 10 zero bytes.
                        int checkLength = length > 50 ? 50 : length;
                        Encoding.ASCII.GetBytes(txtVisibleShowPasswordbox, 0, checkLength, pass, 0);

                        encrypt(pass, 10);
                        encryptPass = Encoding.ASCII.GetString(pass, 0, length).ToString();

                    }

                    if (string.IsNullOrEmpty(RemotePath))
                    {
                        MessageBox.Show("RemotePath address cannot be empty", ConstantMessages.Warning, MessageBoxButton.OK, MessageBoxImage.Warning);
                        IncrementalSftp = false;
                        return;
                    }
                    
                    if (!(RemotePath.Equals(INSTAuthenticationProcessor.iNSTFilesettingsModel.SFTPInputFilePath)))
                    {
                        IsAnySFTPSettingsUpdated = true;
                    }

                    if (string.IsNullOrEmpty(OutPath))
                    {
                        MessageBox.Show("OutPath address cannot be empty", ConstantMessages.Warning, MessageBoxButton.OK, MessageBoxImage.Warning);
                        IncrementalSftp = false;
                        return;
                    }
                   

                    // A passwordless change is only checked when OutPath is unchanged. If OutPath
                    // changed, the flag is already true, so either way any change sets it.
                    if (!(OutPath.Equals(INSTAuthenticationProcessor.iNSTFilesettingsModel.SFTPOutputFilePath)))
                    {
                        IsAnySFTPSettingsUpdated = true;
                    }
                    else if (!(PrePassWordless == PassWordless))
                        
                    {
                        IsAnySFTPSettingsUpdated = true;
                    }
                }
                
                if (InstructionFilePath != null)
                {
                    InstructionFilePath = Regex.Replace(InstructionFilePath, "" , "");
                }
                if (OutputFilePath == null) { OutputFilePath = string.Empty; }
                // Null output is turned into an empty string first. Equal paths show a warning and
                // call BindData, which reloads every field from the stored model and discards the
                // edits.
                if (InstructionFilePath == OutputFilePath)
                {
                    MessageBox.Show("Input file path and output file path should be different", ConstantMessages.Warning, MessageBoxButton.OK, MessageBoxImage.Warning);
                    BindData();
                }
                else if (!CommonFunctions.ValidateDirectoryPath(InstructionFilePath))
                {
                    MessageBox.Show("Illegal characters in input file path", ConstantMessages.Error, MessageBoxButton.OK, MessageBoxImage.Stop);
                }
                else if (!CommonFunctions.ValidateDirectoryPath(OutputFilePath))
                {
                    MessageBox.Show("Illegal characters in output file path", ConstantMessages.Error, MessageBoxButton.OK, MessageBoxImage.Stop);
                }
                else
                {
                    // Only a change from the stored randomization state asks for confirmation.
                    // Answering No returns without saving anything.
                    if (IsRandomization != (INSTAuthenticationProcessor.iNSTFilesettingsModel.IsRandomization == Convert.ToInt16(Enumerations.IsRandomization.True)))
                    {
                         if (MessageBox.Show("Enabling/Disabling radomization of brokers will clear the current broker mappings and force all the active dealer to log off. Are you sure you want to enable this feature?", ConstantMessages.Warning, MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.No)
                            return;
                    }
                    // Hides the exchange option in both split-instruction views when randomization
                    // is on, and shows it otherwise. This happens before the time checks, so it
                    // takes effect even if a later check returns.
                    if (IsRandomization)
                    {
                        ViewModel.Institution.InstitutionSplitInstructionViewModel.GetInstance.ExchVisibility = ConstantMessages.Collapsed;
                        ViewModel.Institution.InstitutionParentSplitInstructionViewModel.GetInstance.isVisibleExecuteExchange = ConstantMessages.Collapsed;
                    }
                    else
                    {
                        ViewModel.Institution.InstitutionSplitInstructionViewModel.GetInstance.ExchVisibility = ConstantMessages.Visible;
                        ViewModel.Institution.InstitutionParentSplitInstructionViewModel.GetInstance.isVisibleExecuteExchange = ConstantMessages.Visible;
                    }
                    if (string.IsNullOrEmpty(oInstFileSettings.ExecutionStartTimeTextFile.Text) || string.IsNullOrWhiteSpace(oInstFileSettings.ExecutionStartTimeTextFile.Text))
                    {
                        System.Windows.MessageBox.Show("Start Time cannot be empty", ConstantMessages.Warning, MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                    if (string.IsNullOrEmpty(oInstFileSettings.ExecutionEndTimeTextFile.Text) || string.IsNullOrWhiteSpace(oInstFileSettings.ExecutionEndTimeTextFile.Text))
                    {
                        System.Windows.MessageBox.Show("End Time cannot be empty", ConstantMessages.Warning, MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                    // Both texts are parsed with Convert.ToDateTime, and only the time of day is
                    // compared. Minutes must fall on a quarter hour, and the span must be at least
                    // an hour. For example, 09:15 to 10:00 gives 45 minutes and is rejected, while
                    // 09:15 to 10:15 is accepted.
                    if (oInstFileSettings.ExecutionStartTimeTextFile.Text != null && oInstFileSettings.ExecutionEndTimeTextFile.Text != null)
                    {
                        var datetime = Convert.ToDateTime(oInstFileSettings.ExecutionStartTimeTextFile.Text);
                        var datetime1 = Convert.ToDateTime(oInstFileSettings.ExecutionEndTimeTextFile.Text);
                        TimeSpan start = new TimeSpan(datetime.Hour, datetime.Minute, datetime.Second);
                        TimeSpan end = new TimeSpan(datetime1.Hour, datetime1.Minute, datetime1.Second);
                        if (start >= end)
                        {
                            System.Windows.MessageBox.Show("Start Time must be less than End Time", ConstantMessages.Warning, MessageBoxButton.OK, MessageBoxImage.Warning);
                            return;
                        }
                        else if (datetime.Minute != 0 && datetime.Minute != 15 && datetime.Minute != 30 && datetime.Minute != 45)
                        {
                            System.Windows.MessageBox.Show("Start Time minutes must be 0, 15, 30 or 45 only", ConstantMessages.Warning, MessageBoxButton.OK, MessageBoxImage.Warning);
                            return;
                        }
                        else if (datetime1.Minute != 0 && datetime1.Minute != 15 && datetime1.Minute != 30 && datetime1.Minute != 45)
                        {
                            System.Windows.MessageBox.Show("End Time minutes must be 0, 15, 30 or 45 only", ConstantMessages.Warning, MessageBoxButton.OK, MessageBoxImage.Warning);
                            return;
                        }
                        else
                        {

                            TimeSpan ts = datetime1 - datetime;
                            // Only Hours and Minutes of the difference are used, so seconds are
                            // ignored. For example, 1:30 gives 1 × 60 + 30 = 90.
                            int minuteCount = ts.Hours * 60 + ts.Minutes;

                            if (minuteCount < 60)
                            {
                                System.Windows.MessageBox.Show("Start and End Time difference must be minimum one hour", ConstantMessages.Warning, MessageBoxButton.OK, MessageBoxImage.Warning);
                                return;
                            }
                        }
                    }
                    
                    // A fresh model is filled with the values about to be sent and assigned to the
                    // processor's static dummyiNSTFilesettingsModel. The stored
                    // iNSTFilesettingsModel itself is not changed here.
                    INSTAuthenticationProcessor.dummyiNSTFilesettingsModel = new INSTFilesettingsModel();
                    if (!string.IsNullOrEmpty(InstructionFilePath) && !string.IsNullOrWhiteSpace(InstructionFilePath))
                        INSTAuthenticationProcessor.dummyiNSTFilesettingsModel.InputFilePath = InstructionFilePath;
                    else { MessageBox.Show("InputFilePath cannot be empty", "ERROR", MessageBoxButton.OK); return; }

                    if (!string.IsNullOrEmpty(OutputFilePath)  && !string.IsNullOrWhiteSpace(OutputFilePath))
                        INSTAuthenticationProcessor.dummyiNSTFilesettingsModel.OutputFilePath = OutputFilePath;
                    else { MessageBox.Show("OutputFilePath cannot be empty", "ERROR", MessageBoxButton.OK); return; }

                    INSTAuthenticationProcessor.dummyiNSTFilesettingsModel.DealerReferenceID = DealerIDRadioBtn == true ? (short)2 : (short)1;
                    
                    int recallTimer;
                    // The timer must parse as an int. For example, "12.3" is rejected, while "123"
                    // is stored as 123.
                    if (!string.IsNullOrEmpty(AutoRecallTimer) && !int.TryParse(AutoRecallTimer, out recallTimer))
                    { MessageBox.Show("AutoRecallTimer must be a whole number", "ERROR", MessageBoxButton.OK); return; }
                    if (!string.IsNullOrEmpty(AutoRecallTimer))
                        INSTAuthenticationProcessor.dummyiNSTFilesettingsModel.AutoRecallTimer = Convert.ToInt32(AutoRecallTimer);
                    else { MessageBox.Show("AutoRecallTimer cannot be empty", "ERROR", MessageBoxButton.OK); return; }


                    // Flags are encoded as shorts. For upload method and report interval, 2 means
                    // upload-from-path or 1-hour and 1 means the other choice. For broker-master,
                    // SFTP, SFTP-updated and passwordless, 1 means true and 2 means false.
                    INSTAuthenticationProcessor.dummyiNSTFilesettingsModel.ParentFileUploadMethod = UploadFromPath == true ? (short)2 : (short)1;
                    INSTAuthenticationProcessor.dummyiNSTFilesettingsModel.AutoReportGenIntervalTime = Logindiff1Hour == true ? (short)2 : (short)1;
                    INSTAuthenticationProcessor.dummyiNSTFilesettingsModel.BrokerMasterDailyUpload = BrokerMaster == true ? (short)1 : (short)2;
                    INSTAuthenticationProcessor.dummyiNSTFilesettingsModel.IsRandomization = IsRandomization == true ? Convert.ToInt16(Enumerations.IsRandomization.True) : Convert.ToInt16(Enumerations.IsRandomization.False);
                    INSTAuthenticationProcessor.dummyiNSTFilesettingsModel.IsSFTP = IncrementalSftp == true ? (short)1 : (short)2;

                    INSTAuthenticationProcessor.dummyiNSTFilesettingsModel.SFTPAddress = string.IsNullOrWhiteSpace(TextIPAdress) ? string.Empty : TextIPAdress;
                    INSTAuthenticationProcessor.dummyiNSTFilesettingsModel.SFTPPort = string.IsNullOrWhiteSpace(PortNumber) ? string.Empty : PortNumber;
                    INSTAuthenticationProcessor.dummyiNSTFilesettingsModel.SFTPUserName = string.IsNullOrWhiteSpace(Username) ? string.Empty : Username;
                    INSTAuthenticationProcessor.dummyiNSTFilesettingsModel.SFTPPassword = string.IsNullOrWhiteSpace(txtVisibleShowPasswordbox) ? string.Empty : txtVisibleShowPasswordbox;
                    INSTAuthenticationProcessor.dummyiNSTFilesettingsModel.SFTPInputFilePath = string.IsNullOrWhiteSpace(RemotePath) ? string.Empty : RemotePath;
                    INSTAuthenticationProcessor.dummyiNSTFilesettingsModel.SFTPOutputFilePath = string.IsNullOrWhiteSpace(OutPath) ? string.Empty : OutPath;
                    INSTAuthenticationProcessor.dummyiNSTFilesettingsModel.IsAnySFTPSettingsUpdated = IsAnySFTPSettingsUpdated == true ? (short)1 : (short)2;

                    INSTAuthenticationProcessor.dummyiNSTFilesettingsModel.IsSFTPPasswordless = PassWordless == true ? (short)1 : (short)2;


                    // The request repeats the same values as the model, with -1 for both target
                    // fields and a zero random key. The source member and trader come from the
                    // current login details.
                    EInstitutionSettingsRequest oInstitutionSettingsRequestData = new EInstitutionSettingsRequest();
                    oInstitutionSettingsRequestData.MessageTag = (uint)INSTMessageID.InstitutionUpdateSettings;
                    oInstitutionSettingsRequestData.TargetMember = -1;
                    oInstitutionSettingsRequestData.TargetTrader = -1;
                    oInstitutionSettingsRequestData.SourceMember = UtilityLoginDetails.GETInstance.InstId;
                    oInstitutionSettingsRequestData.SourceTrader = UtilityLoginDetails.GETInstance.DealerId;
                    oInstitutionSettingsRequestData.RandomKey = 0;
                    // Without broker empanelment, the request carries -1 for broker-master upload
                    // instead of 1 or 2. The model above always gets 1 or 2.
                    if (MemoryManager.BrokerEmpanelmentFlag)
                        oInstitutionSettingsRequestData.BrokerMasterDailyUpload = BrokerMaster == true ? (short)1 : (short)2;
                    else
                        oInstitutionSettingsRequestData.BrokerMasterDailyUpload = -1;
                    oInstitutionSettingsRequestData.AutoReportGenIntervalTime = Logindiff1Hour == true ? (short)2 : (short)1;
                    oInstitutionSettingsRequestData.DealerReferenceID = DealerIDRadioBtn == true ? (short)2 : (short)1;
                    oInstitutionSettingsRequestData.ParentFileUploadMethod = UploadFromPath == true ? (short)2 : (short)1;
                    oInstitutionSettingsRequestData.AutoRecallTimer = Convert.ToInt32(AutoRecallTimer);
                    oInstitutionSettingsRequestData.InputFilePath = InstructionFilePath;
                    oInstitutionSettingsRequestData.OutputFilePath = OutputFilePath;
                    oInstitutionSettingsRequestData.IsRandomization = Convert.ToInt16(IsRandomization ? Enumerations.IsRandomization.True : Enumerations.IsRandomization.False);
                    oInstitutionSettingsRequestData.IsSFTP = IncrementalSftp == true ? (short)1 : (short)2;
                    oInstitutionSettingsRequestData.SFTPAddress = string.IsNullOrWhiteSpace(TextIPAdress) ? string.Empty : TextIPAdress;
                    oInstitutionSettingsRequestData.SFTPPort = string.IsNullOrWhiteSpace(PortNumber) ? string.Empty : PortNumber;
                    oInstitutionSettingsRequestData.SFTPUserName = string.IsNullOrWhiteSpace(Username) ? string.Empty : Username;
                    oInstitutionSettingsRequestData.SFTPPassword = string.IsNullOrWhiteSpace(txtVisibleShowPasswordbox) ? string.Empty : txtVisibleShowPasswordbox;
                    oInstitutionSettingsRequestData.SFTPInputFilePath = string.IsNullOrWhiteSpace(RemotePath) ? string.Empty : RemotePath;
                    oInstitutionSettingsRequestData.SFTPOutputFilePath = string.IsNullOrWhiteSpace(OutPath) ? string.Empty : OutPath;
                    oInstitutionSettingsRequestData.IsAnySFTPSettingsUpdated = IsAnySFTPSettingsUpdated == true ? (short)1 : (short)2;
                    oInstitutionSettingsRequestData.IsSFTPPasswordless = PassWordless == true ? (short)1 : (short)2;
                    
                    InstitutionSettingsRequest = new INSTAuthenticationProcessor();
                    // The request is handed to a newly created processor, and the window is then
                    // hidden through EscapeWindow without waiting for any reply.
                    InstitutionSettingsRequest.ProcessInstitutionSettingsRequest(oInstitutionSettingsRequestData);
                    EscapeWindow(e);

                }
            }
        }
        private INSTAuthenticationProcessor InstitutionSettingsRequest = null;
        /// <summary>
        /// Subtracts key from every byte in place, the inverse of decrypt. Convert.ToByte throws
        /// OverflowException when a byte is smaller than the key, because the result is negative.
        /// </summary>
        public void encrypt(byte[] password, int key)
        {
            for (int z = 0; z < password.Length; z++)
            {
                var f = Convert.ToInt32(password[z]) - key;
                password[z] = Convert.ToByte(f);
            }

        }
        /// <summary>
        /// Switches between the masked PasswordBox and the plain text box according to
        /// IsShowPwdLectorModeEnabled, copying the password across in the direction of the switch.
        /// </summary>
        private void CmdShowPwdLector_Click(object e)
        {
            var window = Application.Current.Windows.OfType<InstFileSettings>().FirstOrDefault();
            if (!IsShowPwdLectorModeEnabled)
            {

                HideConfirmPassword(window.pwdShowBoxPassword);
            }
            else
            {

                ShowConfirmPassword(window.pwdShowBoxPassword);
            }

        }
        /// <summary>
        /// Shows the plain text box with the hide icon and copies the masked password into the
        /// plain string.
        /// </summary>
        private void ShowConfirmPassword(PasswordBox pwdbox)
        {
            LectorShowImage = "/Images/Hide.png";
            txtVisibleShowPasswordboxVisibility = "Visible";
            txtShowINSTFileVisi = "Hidden";

            txtVisibleShowPasswordbox = pwdbox.Password;


        }

        /// <summary>
        /// Shows the PasswordBox with the show icon and copies the plain string back into it. The
        /// constructor calls this so the loaded password appears masked.
        /// </summary>
        private void HideConfirmPassword(PasswordBox pwdbox)
        {
            LectorShowImage = "/Images/Show.png";
            txtVisibleShowPasswordboxVisibility = "Hidden";
            txtShowINSTFileVisi = "Visible";
            pwdbox.Password = txtVisibleShowPasswordbox;

        }
        /// <summary>
        /// Unlike EscapeWindow, this closes the window outright and does nothing when no
        /// InstFileSettings window is open.
        /// </summary>
        public static void CloseWindowsOnEscape_Click(object e)
        {
            mWindow = Application.Current.Windows.OfType<InstFileSettings>().FirstOrDefault();
            mWindow?.Close();
        }
        /// <summary>
        /// Strips every non-digit from the port as it is typed. For example, "22a" becomes "22".
        /// </summary>
        private void TxtPortNumber_TextChangedevent(object e)
        {
            if (PortNumber != null)
            {
                PortNumber = System.Text.RegularExpressions.Regex.Replace(PortNumber, @"[^0-9]+", "");
            }
        }
        private void TextIPAdress_TextChangedevent(object e)
        {
            if (TextIPAdress != null)
            {
                TextIPAdress = System.Text.RegularExpressions.Regex.Replace(TextIPAdress, @"[^0-9]+", ".");
            }
        }
        private void TextRemotePath_TextChangedevent(object e)
        {
            if (RemotePath != null) { RemotePath = System.Text.RegularExpressions.Regex.Replace(RemotePath, @"", ""); }
        }
        private void TextOutPath_TextChangedevent(object e)
        {
            if (OutPath != null) {  OutPath = System.Text.RegularExpressions.Regex.Replace(OutPath, @"", ""); }
        }
        private void TextOutputFilePath_TextChangedevent(object e)
        {
            if (OutputFilePath != null) {  OutputFilePath = System.Text.RegularExpressions.Regex.Replace(OutputFilePath, @"", ""); }
        }
        #endregion
    }
}
