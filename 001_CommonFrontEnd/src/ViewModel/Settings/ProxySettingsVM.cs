/*
 * Edits the proxy server settings kept in the "PROXY SERVER SETTINGS" section of the shared ini
 * parser. The constructor reads the stored values (BindData) and copies them into the bound text
 * fields (LoadData). The proxy and non-proxy choices are a mutually exclusive pair: each setter
 * clears the other and calls onChangeOfConnectivityMode to enable or disable the inputs. Save
 * validates the fields, shifts the password bytes with encrypt, and writes each key followed by a
 * file save; BindData reverses the shift with decrypt when loading. A show/hide toggle moves the
 * password between the window's PasswordBox and a plain-text copy held in
 * txtVisibleShowProxyPasswordbox.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using System.Windows.Controls;
using CommonFrontEnd.View.Settings;

namespace CommonFrontEnd.ViewModel.Settings
{
    class ProxySettingsVM: BaseViewModel
    {
        #region Properties


        private bool _IsProxy;
        /// <summary>
        /// Setting true fills the SOCKS port with 1080 when both the port and the IP are blank,
        /// clears any error, and switches the non-proxy flag off. Setting false has no side effect.
        /// </summary>
        public bool IsProxy
        {

            get { return _IsProxy; }
            set
            {
                _IsProxy = value;
                NotifyPropertyChanged("IsProxy");
                if (value == true)
                {

                    if (string.IsNullOrWhiteSpace(TextSOCKSPort) && IsProxy == true && string.IsNullOrWhiteSpace(TextIPAdress))
                    {
                        TextSOCKSPort = "1080";
                    }
                    ErrorMessage = string.Empty;
                    // IsNonProxy acts only when set to true, so setting it false here does not
                    // call back into this setter.
                    IsNonProxy = false;
                    onChangeOfConnectivityMode();
                }

            }

        }

        private string _txtVisiblePasswordVisibility;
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

        private bool _CtrEnable;
        public bool CtrEnable
        {
            get { return _CtrEnable; }
            set
            {
                _CtrEnable = value;
                this.NotifyPropertyChanged("CtrEnable");
            }
        }

        private bool _IsNonProxy;
        /// <summary>
        /// Setting true switches to direct connection. A configured proxy (IsProxy with an IP) asks
        /// for confirmation first, and Yes writes ISPROXY=0 to the file at once.
        /// </summary>
        public bool IsNonProxy
        {
            get { return _IsNonProxy; }
            set
            {
                _IsNonProxy = value;
                NotifyPropertyChanged("IsNonProxy");
                if (value == true)
                {
                    ErrorMessage = string.Empty;
                    // Removes the 1080 filled in by IsProxy only while the IP is still blank, so a
                    // port the user typed with an address is kept.
                    if (TextSOCKSPort == "1080" && IsNonProxy == true && string.IsNullOrWhiteSpace(TextIPAdress))
                    {
                        TextSOCKSPort = string.Empty;
                    }
                    if (IsProxy == true && !string.IsNullOrEmpty(TextIPAdress))
                    {
                        var result = System.Windows.MessageBox.Show("\nAre you sure you want to disable proxy settings?", "WARNING", System.Windows.MessageBoxButton.YesNo, MessageBoxImage.Question);
                        if (result == MessageBoxResult.Yes)
                        {
                            MainWindowVM.parser.AddSetting("PROXY SERVER SETTINGS", "ISPROXY", "0");
                            MainWindowVM.parser.SaveSettings(MainWindowVM.TwsINIPath.ToString());
                        }
                        else
                        {
                            // Answering No restores proxy mode; the IsProxy setter in turn sets
                            // this flag back to false, and the early return skips the code below.
                            IsProxy = true;
                            return;
                        }
                    }

                    IsProxy = false;
                    onChangeOfConnectivityMode();
                }
            }
        }

        private string _ErrorMessage;
        public string ErrorMessage
        {
            get
            {
                return _ErrorMessage;
            }
            set
            {
                _ErrorMessage = value;
                NotifyPropertyChanged("ErrorMessage");
            }
        }

        private String _TextIPAdress;
        public String TextIPAdress
        {
            get
            {
                return _TextIPAdress;
            }
            set
            {
                _TextIPAdress = value;
                NotifyPropertyChanged("TextIPAdress");
            }
        }

        private String _TextHTTPPort;
        public String TextHTTPPort
        {
            get
            {
                return _TextHTTPPort;
            }
            set
            {
                _TextHTTPPort = value;
                NotifyPropertyChanged("TextHTTPPort");
            }
        }


        private String _TextSOCKSPort;
        public String TextSOCKSPort
        {
            get
            {
                return _TextSOCKSPort;
            }
            set
            {
                _TextSOCKSPort = value;
                NotifyPropertyChanged("TextSOCKSPort");
            }
        }

        /// <summary>
        /// Raw values read from the ini file by BindData; LoadData copies them into the Text* and
        /// UserText fields that the view edits, so these keep the stored values.
        /// </summary>
        private String _IPaddress;
        public String IPaddress
        {
            get
            {
                return _IPaddress;
            }
            set
            {
                _IPaddress = value;
                NotifyPropertyChanged("IPaddress");
            }
        }


        private String _HTTPPort;
        public String HTTPPort
        {
            get
            {
                return _HTTPPort;
            }
            set
            {
                _HTTPPort = value;
                NotifyPropertyChanged("HTTPPort");
            }
        }

        private String _SOCKSPort;
        public String SOCKSPort
        {
            get
            {
                return _SOCKSPort;
            }
            set
            {
                _SOCKSPort = value;
                NotifyPropertyChanged("SOCKSPort");
            }
        }
        private String _UserId;
        public String UserId
        {
            get
            {
                return _UserId;
            }
            set
            {
                _UserId = value;
                NotifyPropertyChanged("UserId");
            }
        }

        private String _Password;
        public String Password
        {
            get
            {
                return _Password;
            }
            set
            {
                _Password = value;
                NotifyPropertyChanged("Password");
            }
        }

        /// <summary>
        /// Raw ISPROXY value: "1" selects proxy, while "0" or a missing key selects non-proxy in
        /// LoadData. Any other value, including an empty string, selects neither.
        /// </summary>
        private String _IsProxyCheck;
        public String IsProxyCheck
        {
            get
            {
                return _IsProxyCheck;
            }
            set
            {
                _IsProxyCheck = value;
                NotifyPropertyChanged("IsProxyCheck");
            }
        }

        private string _UserText;
        public string UserText
        {
            get
            {
                return _UserText;
            }
            set
            {
                _UserText = value;
                NotifyPropertyChanged("UserText");
            }
        }

        private string _PasswordText;
        public string PasswordText
        {
            get
            {
                return _PasswordText;
            }
            set
            {
                _PasswordText = value;
                NotifyPropertyChanged("PasswordText");
            }
        }
        #endregion
        #region RelayCommand

        private RelayCommand _SavebtnClick;

        public RelayCommand SavebtnClick
        {
            get
            {
                return _SavebtnClick ?? (_SavebtnClick = new RelayCommand(e => this.SaveButtonClick(e)));
            }
        }



        private RelayCommand _CmdShowProxyPwdLector;
        public RelayCommand CmdShowProxyPwdLector
        {
            get
            {
                return _CmdShowProxyPwdLector ?? (_CmdShowProxyPwdLector = new RelayCommand(e => this.CmdShowProxyPwdLector_Click(e)));
            }
        }

        private RelayCommand _closeWindowOnEscCommand;
        public RelayCommand CloseWindowOnEscCommand
        {
            get
            {
                return _closeWindowOnEscCommand ?? (_closeWindowOnEscCommand = new RelayCommand(e => this.CloseWindowOnEsc()));
            }
        }
        #endregion


        #region Show Password In plaintext

        /// <summary>
        /// The show-password command reads this flag as it stands when the command runs: true shows
        /// the plain text, false hides it again.
        /// </summary>
        private bool _IsShowProxyPwdLectorModeEnabled = false;

        public bool IsShowProxyPwdLectorModeEnabled
        {
            get { return _IsShowProxyPwdLectorModeEnabled; }
            set
            {
                _IsShowProxyPwdLectorModeEnabled = value;
                NotifyPropertyChanged("IsShowProxyPwdLectorModeEnabled");
            }
        }

        private string _LectorShowProxyImage;
        public string LectorShowProxyImage
        {
            get
            {
                return _LectorShowProxyImage;
            }
            set
            {
                _LectorShowProxyImage = value;
                NotifyPropertyChanged("LectorShowProxyImage");
            }
        }


        /// <summary>
        /// The two visibility strings are always set as opposites, "Visible" and "Hidden", so only
        /// one of the plain-text box and the PasswordBox shows at a time.
        /// </summary>
        private string _txtVisibleShowProxyPasswordboxVisibility;
        public string txtVisibleShowProxyPasswordboxVisibility
        {
            get
            {
                return _txtVisibleShowProxyPasswordboxVisibility;
            }
            set
            {
                _txtVisibleShowProxyPasswordboxVisibility = value;
                NotifyPropertyChanged("txtVisibleShowProxyPasswordboxVisibility");
            }
        }
        private string _txtShowProxyPasswordboxVisibility;
        public string txtShowProxyPasswordboxVisibility
        {
            get
            {
                return _txtShowProxyPasswordboxVisibility;
            }
            set
            {
                _txtShowProxyPasswordboxVisibility = value;
                NotifyPropertyChanged("txtShowProxyPasswordboxVisibility");
            }
        }
        /// <summary>
        /// Plain-text copy of the password. SaveButtonClick encrypts this value, not the
        /// PasswordBox text directly.
        /// </summary>
        private string _txtVisibleShowProxyPasswordbox;
        public string txtVisibleShowProxyPasswordbox
        {
            get
            {
                return _txtVisibleShowProxyPasswordbox;
            }
            set
            {
                _txtVisibleShowProxyPasswordbox = value;
                NotifyPropertyChanged("txtVisibleShowProxyPasswordbox");
            }
        }

        private void CmdShowProxyPwdLector_Click(object e)
        {
            ProxySettings settings = Application.Current.Windows.OfType<ProxySettings>().FirstOrDefault();
            if (IsShowProxyPwdLectorModeEnabled == false)
            {
                HideConfirmPassword(settings.pwdShowProxyBoxPassword);
            }
            else
            {
                ShowConfirmPassword(settings.pwdShowProxyBoxPassword);
            }
        }

        private void ShowConfirmPassword(PasswordBox pwdbox)
        {
            LectorShowProxyImage = "/Images/Hide.png";
            txtVisibleShowProxyPasswordboxVisibility = "Visible";
            txtShowProxyPasswordboxVisibility = "Hidden";
            // Copies the PasswordBox contents into the plain-text copy so the text being shown is
            // current.
            txtVisibleShowProxyPasswordbox = pwdbox.Password;
        }

        private void HideConfirmPassword(PasswordBox pwdbox)
        {
            LectorShowProxyImage = "/Images/Show.png";
            txtVisibleShowProxyPasswordboxVisibility = "Hidden";
            txtShowProxyPasswordboxVisibility = "Visible";
            // Writes any edits made in plain-text mode back into the PasswordBox before it becomes
            // visible again.
            pwdbox.Password = txtVisibleShowProxyPasswordbox;
        }
        #endregion

        #region functions
        /// <summary>
        /// ISPROXY is read before LoadData runs, because LoadData picks the proxy or non-proxy mode
        /// from IsProxyCheck. A stored "0" is written back and saved unchanged.
        /// </summary>
        public ProxySettingsVM()
        {
            ErrorMessage = string.Empty;
            IsProxyCheck = MainWindowVM.parser.GetSetting("PROXY SERVER SETTINGS", "ISPROXY");
            if (IsProxyCheck == "0")
            {
                MainWindowVM.parser.AddSetting("PROXY SERVER SETTINGS", "ISPROXY", "0");
                MainWindowVM.parser.SaveSettings(MainWindowVM.TwsINIPath.ToString());
            }
            BindData();
            LoadData();
            LectorShowProxyImage = "/Images/Show.png";
            // LoadData sets the SOCKS port to 1080 when none is stored; in non-proxy mode with no
            // IP that default is blanked again.
            if (TextSOCKSPort == "1080" && IsNonProxy == true && string.IsNullOrWhiteSpace(TextIPAdress))
            {
                TextSOCKSPort = string.Empty;
            }
        }
        /// <summary>
        /// This function will bind the data from the ini file.
        /// </summary>
        public void BindData()
        {
            try
            {
                IPaddress = MainWindowVM.parser.GetSetting("PROXY SERVER SETTINGS", "IPAddress");
                HTTPPort = MainWindowVM.parser.GetSetting("PROXY SERVER SETTINGS", "HTTPPort");
                SOCKSPort = MainWindowVM.parser.GetSetting("PROXY SERVER SETTINGS", "SOCKSPort");
                UserId = MainWindowVM.parser.GetSetting("PROXY SERVER SETTINGS", "ProxyUser");
                Password = MainWindowVM.parser.GetSetting("PROXY SERVER SETTINGS", "ProxyPassword");
                // Reverses the byte shift applied on save: with key 10, a stored byte 87 becomes
                // 97.
                if (!string.IsNullOrEmpty(Password))
                {
                    int count = Password.Length;
                    byte[] asciiBytes = new byte[count];

                    // Only the first 50 characters are converted, but the array has one slot per
                    // character and the string is rebuilt from all count bytes.
                    int countLength = count > 50 ? 50 : count;
                    System.Text.Encoding.ASCII.GetBytes(Password, 0, countLength, asciiBytes, 0);
                    decrypt(asciiBytes, 10);
                    Password = System.Text.Encoding.ASCII.GetString(asciiBytes, 0, count);
                }
            }
            catch (Exception exc)
            {
                ExceptionUtility.LogError(exc);
            }
        }

        /// <summary>
        ///  load data to ui
        /// </summary>
        public void LoadData()
        {
            try
            {
                ProxySettings settings = Application.Current.Windows.OfType<ProxySettings>().FirstOrDefault();

                if (!string.IsNullOrEmpty(IPaddress))
                {
                    TextIPAdress = IPaddress;
                }
                if (!string.IsNullOrEmpty(HTTPPort))
                {
                    TextHTTPPort = HTTPPort;
                }
                // A stored port that is empty or already 1080 shows as 1080; any other stored
                // value, e.g. "9050", is shown as it is.
                if (!string.IsNullOrEmpty(SOCKSPort) && SOCKSPort != "1080")
                {
                    TextSOCKSPort = SOCKSPort;
                }
                else
                {
                    TextSOCKSPort = "1080";
                }
                if (!string.IsNullOrEmpty(UserId))
                {
                    UserText = UserId;
                }
                if (!string.IsNullOrEmpty(Password))
                {
                    txtVisibleShowProxyPasswordbox = Password;
                    // Fills the window's PasswordBox directly, because a PasswordBox's Password
                    // cannot be bound.
                    settings.pwdShowProxyBoxPassword.Password = txtVisibleShowProxyPasswordbox;
                }
                // Selecting a mode runs that flag's setter, which also sets the enabled state
                // through onChangeOfConnectivityMode.
                if (IsProxyCheck == "0")
                {
                    IsNonProxy = true;
                }
                else if (IsProxyCheck == "1")
                {
                    IsProxy = true;
                }
                else if (IsProxyCheck == null)
                {
                    IsNonProxy = true;
                }

            }
            catch (Exception exc)
            {
                ExceptionUtility.LogError(exc);
            }
        }


        /// <summary>
        /// Checks run in order and stop at the first failure, shown through ErrorMessage: IP, SOCKS
        /// port blank, port above 65535, then user. For example, a port of "70000" gives "SOCKSPort
        /// is out of range." A non-numeric port makes Convert.ToInt32 throw; the catch logs it and
        /// no message is shown.
        /// </summary>
        public void SaveButtonClick(object e)
        {
            try
            {
                ErrorMessage = string.Empty;
                ProxySettings settings = Application.Current.Windows.OfType<ProxySettings>().FirstOrDefault();
                if (string.IsNullOrEmpty(TextIPAdress))
                {
                    ErrorMessage = "IP Adress cannot be blank.";
                    return;
                }
                if (string.IsNullOrEmpty(TextSOCKSPort))
                {
                    ErrorMessage = "SOCKSPort cannot be blank.";
                    return;
                }
                if (Convert.ToInt32(TextSOCKSPort) > 65535)
                {
                    ErrorMessage = "SOCKSPort is out of range.";
                    return;
                }
                if (string.IsNullOrEmpty(UserText))
                {
                    ErrorMessage = "User cannot be blank.";
                    return;
                }
                string password;
                // The command parameter is expected to be the window's PasswordBox; anything else
                // gives null here.
                var pwdbox = e as PasswordBox;
                // Whichever box is showing is the source, and the two are synced, so the
                // plain-text copy encrypted below matches what the user sees. The trimmed value is
                // used only for the blank check; the untrimmed copy is what gets stored.
                if (txtVisibleShowProxyPasswordboxVisibility == "Visible")
                {
                    pwdbox.Password = txtVisibleShowProxyPasswordbox;
                    password = pwdbox.Password.Trim();
                }
                else
                {
                    txtVisibleShowProxyPasswordbox = pwdbox.Password;
                    password = pwdbox.Password.Trim();
                }

                if (string.IsNullOrWhiteSpace(password))
                {
                    ErrorMessage = "Please Enter Valid Password";
                    return;
                }

                // Each key is saved to disk right after it is added, and ISPROXY=1 is written
                // last, after the password.
                MainWindowVM.parser.AddSetting("PROXY SERVER SETTINGS", "IPAddress", TextIPAdress);
                MainWindowVM.parser.SaveSettings(MainWindowVM.TwsINIPath.ToString());
                MainWindowVM.parser.AddSetting("PROXY SERVER SETTINGS", "SOCKSPort", TextSOCKSPort);
                MainWindowVM.parser.SaveSettings(MainWindowVM.TwsINIPath.ToString());
                MainWindowVM.parser.AddSetting("PROXY SERVER SETTINGS", "ProxyUser", UserText);
                MainWindowVM.parser.SaveSettings(MainWindowVM.TwsINIPath.ToString());



                // The same 50-character conversion as in BindData, then a shift by key 10:
                // character 'a' (97) is stored as byte 87.
                int count = txtVisibleShowProxyPasswordbox.Length;
                byte[] asciiBytes = new byte[count];
                int countLength = count > 50 ? 50 : count;
                System.Text.Encoding.ASCII.GetBytes(txtVisibleShowProxyPasswordbox, 0, countLength, asciiBytes, 0);
                encrypt(asciiBytes, 10);
                string EncriptedPassword = System.Text.Encoding.ASCII.GetString(asciiBytes, 0, count);

                MainWindowVM.parser.AddSetting("PROXY SERVER SETTINGS", "ProxyPassword", EncriptedPassword);
                MainWindowVM.parser.SaveSettings(MainWindowVM.TwsINIPath.ToString());
                MainWindowVM.parser.AddSetting("PROXY SERVER SETTINGS", "ISPROXY", "1");
                MainWindowVM.parser.SaveSettings(MainWindowVM.TwsINIPath.ToString());
                // The new settings only take effect at the next login.
                MessageBox.Show("Saved proxy settings will be effective from the next login.", "Message", MessageBoxButton.OK);
            }
            catch (Exception exc)
            {
                ExceptionUtility.LogError(exc);
            }
        }

        /// <summary>
        /// triger the change of connectivity mode eent
        /// </summary>
        public void onChangeOfConnectivityMode()
        {
            try
            {
                if (IsProxy)
                {
                    CtrEnable = true;
                }
                else
                {
                    CtrEnable = false;

                    if (!String.IsNullOrEmpty(txtVisibleShowProxyPasswordbox))
                    {
                        ProxySettings settings = Application.Current.Windows.OfType<ProxySettings>().FirstOrDefault();
                        settings.pwdShowProxyBoxPassword.Password = txtVisibleShowProxyPasswordbox;
                        txtVisibleShowProxyPasswordbox = string.Empty;
                    }
                }
            }
            catch (Exception exc)
            {
                ExceptionUtility.LogError(exc);
            }
        }

        /// <summary>
        /// Changes the array in place by subtracting key from every byte; decrypt adds it back, so
        /// the same key must be used on both sides. A byte below key makes Convert.ToByte throw
        /// OverflowException.
        /// </summary>
        public void encrypt(Byte[] password, Int32 key)
        {
            Int32 i;
            Int64 pslen = 0;
            pslen = password.Length;
            for (i = 0; i < pslen; i++)
            {
                Int32 temp = Convert.ToInt32(password[i]) - key;
                password[i] = Convert.ToByte(temp);
            }
        }
        /// <summary>
        /// Inverse of encrypt: adds key to every byte in place. A result above 255 makes
        /// Convert.ToByte throw OverflowException.
        /// </summary>
        public void decrypt(Byte[] password, Int32 key)
        {
            Int32 i;
            Int64 pslen = 0;
            pslen = password.Length;
            for (i = 0; i < pslen; i++)
            {
                Int32 temp = Convert.ToInt32(password[i]) + key;
                password[i] = Convert.ToByte(temp);
            }
        }

        /// <summary>
        /// Saves the window position, re-enables and refocuses its owner, removes the window from
        /// the shared window dictionary by Name, and hides it rather than closing it. Focus then
        /// returns to the main window.
        /// </summary>
        private void CloseWindowOnEsc()
        {
            ProxySettings proxySettings = Application.Current.Windows.OfType<ProxySettings>().FirstOrDefault();

            Common.CommonFunctions.SetWindowsLocation(proxySettings);

            if (proxySettings.Owner != null)
            {
                proxySettings.Owner.IsEnabled = true;
                proxySettings.Owner.Focus();
                proxySettings.Owner.Activate();
            }

            CommonFunctions.RemoveFromWindowsDict(proxySettings?.Name);
            proxySettings?.Hide();

            //To focus back to Main Window
            MainWindowVM.FocusOnMainWindow();
            
        }
        #endregion
    }
}
