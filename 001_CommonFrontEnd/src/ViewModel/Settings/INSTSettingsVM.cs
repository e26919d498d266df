/*
 * Backs a WPF settings window for up to four institution host/port pairs, which are stored in INI
 * sections chosen by connectivity mode and link type. Ticking the leased-line or internet option,
 * or creating the view model, calls onChangeOfConnectivityMode. That method picks the section
 * through FindConnectionModeFlag, clears the fields, reads the section with BindData and copies
 * the IPs into the window's IP controls. SaveChanges goes the other way: it reads the IP controls,
 * checks them, and writes hosts and ports back to the same section. Most values live in static
 * members, so every instance and every bound view sees the same hosts, mode and flags.
 */
using System;
using System.Linq;
using System.IO;
using System.Collections.ObjectModel;
using System.Windows;
using CommonFrontEnd.Common;
using System.Text.RegularExpressions;
using CommonFrontEnd.View.Settings;
using CommonFrontEnd.View;

namespace CommonFrontEnd.ViewModel.Settings
{
    /// <summary>
    /// Finds its window through Application.Current.Windows rather than a view reference, so most
    /// methods need an INSTSettings window to be open.
    /// </summary>
    public class INSTSettingsVM : BaseViewModel
    {

        #region Properties
        public static bool IsChangeClicked = false;
        /// <summary>
        /// Link-type flag saved under LAUNCHER-LEASED/INTERNET, INSTITUTION: the leased-line setter
        /// sets "0" and the internet setter sets "1". It starts as "1" until a checkbox setter
        /// runs.
        /// </summary>
        public static string InstFlag = "1";
        /// <summary>
        /// Resolved with Path.GetFullPath against the process's current directory when the type is
        /// first used, so it depends on the working directory at that moment.
        /// </summary>
        public static DirectoryInfo BoltINIPath = new DirectoryInfo(Path.GetFullPath(Path.Combine(Environment.CurrentDirectory, "BOLT.ini")));
        public static IniParser boltparser = new IniParser(BoltINIPath.ToString());
        /// <summary>
        /// Holds the raw INSTITUTION value read in the constructor; it is null when the key is
        /// missing, and then the leased-line default stays.
        /// </summary>
        public static string CheckInstConnection;

        #endregion

        #region Private Members

        /// <summary>
        /// The backing fields for ports 2 to 4 and the broadcast port are static, but they are
        /// exposed through instance properties that raise the instance PropertyChanged. A change
        /// made through one instance is therefore stored for all, but only that instance notifies
        /// its bindings.
        /// </summary>
        private static string _INSTPort2Prod;
        private static string _INSTBCastIP1Prod;

        private static string _INSTPort1BCastProd;
        private static string _INSTIP3Prod;
        private static string _INSTIP4Prod;
        private static string _INSTPort3Prod;
        private static string _INSTPort4Prod;
        private static string _INSTIP1Prod;
        private static string _INSTIP2Prod;
        /// <summary>
        /// Unlike the other port fields, this one belongs to each instance.
        /// </summary>
        private string _INSTPort1Prod;
        private static ObservableCollection<string> _ConnectivityINSTModeList;
        private static string _INSTModeSelection;
        /// <summary>
        /// Static hook that other code can invoke to switch the link type. Each constructed
        /// instance adds its own handler and never removes it.
        /// </summary>
        public static Action<bool, bool> ChangeLeaslineInternet;

        #endregion

        #region Public members

        /// <summary>
        /// WPF hears a static property's change through this event of the class that declares it.
        /// </summary>
        public static event EventHandler<System.ComponentModel.PropertyChangedEventArgs> StaticPropertyChanged = delegate { };
        /// <summary>
        /// Passes null as sender because the properties are static; the view reacts to the property
        /// name alone.
        /// </summary>
        public static void NotifyStaticPropertyChanged(string propertyName) => StaticPropertyChanged(null, new System.ComponentModel.PropertyChangedEventArgs(propertyName));

        /// <summary>
        /// The IP properties are static and notify through StaticPropertyChanged. The window's IP
        /// controls are still written directly by LoadScreen and read back in SaveChanges.
        /// </summary>
        public static string INSTIP1Prod
        {
            get { return _INSTIP1Prod; }
            set { _INSTIP1Prod = value; NotifyStaticPropertyChanged("INSTIP1Prod"); }
        }

        public static string INSTIP2Prod
        {
            get { return _INSTIP2Prod; }
            set { _INSTIP2Prod = value; NotifyStaticPropertyChanged("INSTIP2Prod"); }
        }

        public static string INSTIP3Prod
        {
            get { return _INSTIP3Prod; }
            set { _INSTIP3Prod = value; NotifyStaticPropertyChanged("INSTIP3Prod"); }
        }
        public static string INSTIP4Prod
        {
            get { return _INSTIP4Prod; }
            set { _INSTIP4Prod = value; NotifyStaticPropertyChanged("INSTIP4Prod"); }
        }

        public static string INSTBCastIP1Prod
        {
            get { return _INSTBCastIP1Prod; }
            set { _INSTBCastIP1Prod = value; NotifyStaticPropertyChanged("INSTBCastIP1Prod"); }
        }



        public string INSTPort1Prod
        {
            get { return _INSTPort1Prod; }
            set { _INSTPort1Prod = value; NotifyPropertyChanged("INSTPort1Prod"); }
        }
        public string INSTPort2Prod
        {
            get { return _INSTPort2Prod; }
            set { _INSTPort2Prod = value; NotifyPropertyChanged("INSTPort2Prod"); }
        }
        public string INSTPort3Prod
        {
            get { return _INSTPort3Prod; }
            set { _INSTPort3Prod = value; NotifyPropertyChanged("INSTPort3Prod"); }
        }
        public string INSTPort4Prod
        {
            get { return _INSTPort4Prod; }
            set { _INSTPort4Prod = value; NotifyPropertyChanged("INSTPort4Prod"); }
        }
        public string INSTPort1BCastProd
        {
            get { return _INSTPort1BCastProd; }
            set { _INSTPort1BCastProd = value; NotifyPropertyChanged("INSTPort1BCastProd"); }
        }


        public static ObservableCollection<string> ConnectivityINSTModeList
        {
            get { return _ConnectivityINSTModeList; }
            set { _ConnectivityINSTModeList = value; NotifyStaticPropertyChanged("ConnectivityINSTModeList"); }
        }

        public static string INSTModeSelection
        {
            get { return _INSTModeSelection; }
            set { _INSTModeSelection = value; NotifyStaticPropertyChanged("INSTModeSelection"); }
        }

        private bool _Inter_INSTLeasedLineCheck;

        /// <summary>
        /// Works together with Inter_INSTInternetCheck like a radio pair: setting either to true
        /// sets the other to false. Setting one to false has no side effects, so the two setters do
        /// not call each other in a loop.
        /// </summary>
        public bool Inter_INSTLeasedLineCheck
        {
            get { return _Inter_INSTLeasedLineCheck; }
            set
            {
                _Inter_INSTLeasedLineCheck = value;
                NotifyPropertyChanged("Inter_INSTLeasedLineCheck");

                // The other box is cleared before the reload, because FindConnectionModeFlag reads
                // Inter_INSTInternetCheck; with it false, the reload reads the RSC or RSC_S
                // section. There is no check for an unchanged value, so setting true again reloads
                // again.
                if (value == true)
                {
                    Inter_INSTInternetCheck = false;
                    onChangeOfConnectivityMode();
                    InstFlag = "0";
                }

            }
        }

        private bool _Inter_INSTInternetCheck;

        public bool Inter_INSTInternetCheck
        {
            get { return _Inter_INSTInternetCheck; }
            set
            {
                _Inter_INSTInternetCheck = value;
                NotifyPropertyChanged("Inter_INSTInternetCheck");

                // Same order as the leased-line setter: with this box true, the reload reads
                // INTERNET or INTERNET_S, and InstFlag becomes "1" only after that reload.
                if (value == true)
                {

                    Inter_INSTLeasedLineCheck = false;
                    onChangeOfConnectivityMode();
                    InstFlag = "1";
                }

            }
        }

        #endregion


        #region RelayCommand 
        private RelayCommand _btnSave_Click;
        private RelayCommand _TxtINSTPort2_TextChanged;
        private RelayCommand _TxtINSTPort1_TextChanged;
        private RelayCommand _TxtINSTPort3_TextChanged;
        private RelayCommand _TxtINSTPort4_TextChanged;

        /// <summary>
        /// Each command is created on first access and cached, so bindings always get the same
        /// instance.
        /// </summary>
        public RelayCommand btnSave_Click
        {
            get { return _btnSave_Click = _btnSave_Click ?? new RelayCommand(e => SaveChanges()); }
        }
        public RelayCommand TxtINSTPort2_TextChanged
        {
            get { return _TxtINSTPort2_TextChanged = _TxtINSTPort2_TextChanged ?? new RelayCommand(e => TxtINSTPort2_TextChangedevent(e)); }
        }
        public RelayCommand TxtINSTPort1_TextChanged
        {
            get { return _TxtINSTPort1_TextChanged = _TxtINSTPort1_TextChanged ?? new RelayCommand(e => TxtINSTPort1_TextChangedevent(e)); }
        }
        public RelayCommand TxtINSTPort3_TextChanged
        {
            get { return _TxtINSTPort3_TextChanged = _TxtINSTPort3_TextChanged ?? new RelayCommand(e => TxtINSTPort3_TextChangedevent(e)); }
        }
        public RelayCommand TxtINSTPort4_TextChanged
        {
            get { return _TxtINSTPort4_TextChanged = _TxtINSTPort4_TextChanged ?? new RelayCommand(e => TxtINSTPort4_TextChangedevent(e)); }
        }

        /// <summary>
        /// Keeps only digits and clears a value made up only of zeros. For example, "80a80" becomes
        /// "8080", "00" trims to "" and is cleared, and "0080" is kept as typed. The other three
        /// port handlers below follow the same steps.
        /// </summary>
        private void TxtINSTPort1_TextChangedevent(object e)
        {
            INSTPort1Prod = Regex.Replace(INSTPort1Prod, @"[^0-9]+", "");
            if (String.IsNullOrEmpty(INSTPort1Prod))
            {
                INSTPort1Prod = "";
            }
            else
            {
                // TrimStart is used only for the test; the stored value keeps its leading zeros.
                if (INSTPort1Prod.TrimStart('0').Length == 0)
                {
                    INSTPort1Prod = "";
                }
            }
        }
        private void TxtINSTPort2_TextChangedevent(object e)
        {
            INSTPort2Prod = Regex.Replace(INSTPort2Prod, @"[^0-9]+", "");
            if (String.IsNullOrEmpty(INSTPort2Prod))
            {
                INSTPort2Prod = "";
            }
            else
            {
                if (INSTPort2Prod.TrimStart('0').Length == 0)
                {
                    INSTPort2Prod = "";
                }
            }
        }
        private void TxtINSTPort3_TextChangedevent(object e)
        {
            INSTPort3Prod = Regex.Replace(INSTPort3Prod, @"[^0-9]+", "");
            if (String.IsNullOrEmpty(INSTPort3Prod))
            {
                INSTPort3Prod = "";
            }
            else
            {
                if (INSTPort3Prod.TrimStart('0').Length == 0)
                {
                    INSTPort3Prod = "";
                }
            }
        }
        private void TxtINSTPort4_TextChangedevent(object e)
        {
            INSTPort4Prod = Regex.Replace(INSTPort4Prod, @"[^0-9]+", "");
            if (String.IsNullOrEmpty(INSTPort4Prod))
            {
                INSTPort4Prod = "";
            }
            else
            {
                if (INSTPort4Prod.TrimStart('0').Length == 0)
                {
                    INSTPort4Prod = "";
                }
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// This field initializer runs before the constructor body. It is null when no INSTSettings
        /// window is open yet or Application.Current is null, so only the focus step checks it.
        /// </summary>
        private INSTSettings mWindow = Application.Current?.Windows.OfType<INSTSettings>().FirstOrDefault();

        /// <summary>
        /// Fills the mode list, then loads fields for the leased-line link type, then switches to
        /// the link type saved in the launcher settings. After focusing the first IP box, it loads
        /// the fields once more.
        /// </summary>
        public INSTSettingsVM()
        {

            

            ConnectivityINSTModeList = new ObservableCollection<string>();
            ConnectivityINSTModeList.Add(Enumerations.ConnectivityModeList.Production.ToString());
            ConnectivityINSTModeList.Add(Enumerations.ConnectivityModeList.Simulation.ToString());
            // Mode is taken from BoltSettingsVM and never chosen here; each reload and each save
            // reads it again.
            INSTModeSelection = BoltSettingsVM.ModeSelection;
            // Goes through the setter, so this already triggers a full reload for the leased-line
            // section before the saved flag is read.
            Inter_INSTLeasedLineCheck = true;
            CheckInstConnection = MainWindowVM.parser.GetSetting("LAUNCHER-LEASED/INTERNET", "INSTITUTION");
            ChangeLeaslineInternet += ONChangeLeaslineInternetCHanged;

            // "0" means leased line; any other value that is not null means internet. For example,
            // "1" or "2" both select internet.
            if (CheckInstConnection != null)
            {
                if (CheckInstConnection == "0")
                {
                    Inter_INSTLeasedLineCheck = true;
                }
                else
                {
                    Inter_INSTInternetCheck = true;
                }
            }

            // For Set cursor focus to first field

            if (mWindow != null && mWindow.INSTIP1Prod != null)
            mWindow.INSTIP1Prod.Focus();

            // A final reload that runs even when the flag check above has already reloaded. Any
            // failure in it is logged rather than thrown.
            onChangeOfConnectivityMode();

        }
        #endregion


        #region Methods

        /// <summary>
        /// Leased line wins when both arguments are true. When both are false, nothing changes and
        /// no reload happens.
        /// </summary>
        public void ONChangeLeaslineInternetCHanged(bool isLeaseline, bool isInternet)
        {
            if (isLeaseline)
            {
                Inter_INSTLeasedLineCheck = true;
            }
            else if (isInternet)
            {
                Inter_INSTInternetCheck = true;
            }
        }


        /// <summary>
        /// Maps a mode name plus the internet checkbox to an INI section name. For example,
        /// "Simulation" with internet unticked gives "RSC_S", and "" or "Production" with internet
        /// ticked gives "INTERNET".
        /// </summary>
        public string FindConnectionModeFlag(string Mode)
        {

            if (Mode == string.Empty || Mode == Enumerations.ConnectivityModeList.Production.ToString())
            {
                Mode = Inter_INSTInternetCheck == true ? Enumerations.ConnectivityModes.INTERNET.ToString() : Enumerations.ConnectivityModes.RSC.ToString();
            }
            else if (Mode == Enumerations.ConnectivityModeList.Simulation.ToString())
            {
                Mode = Inter_INSTInternetCheck == true ? Enumerations.ConnectivityModes.INTERNET_S.ToString() : Enumerations.ConnectivityModes.RSC_S.ToString();

            }
            // A mode other than empty, Production or Simulation is returned unchanged and used as
            // the section name. Null is returned as null.
            return Mode;
        }
        /// <summary>
        /// Checks all four IPs before writing anything. After that, the mode is written to the
        /// launcher INI and each host/port pair is written to the section for the current mode. The
        /// link-type flag is written last.
        /// </summary>
        public void SaveChanges()
        {
            try
            {

                // The IP is read from the window's control, not from the bound property, so the
                // window must be open.
                INSTIP1Prod = Application.Current.Windows.OfType<INSTSettings>().FirstOrDefault().INSTIP1Prod.Text;
                if (!Validations.ValidateIp(INSTIP1Prod))
                {
                    // The first IP that fails stops the save, and nothing has been written at that
                    // point.
                    DisplayErrorMessage(INSTIP1Prod);
                    return;
                }

                INSTIP2Prod = Application.Current.Windows.OfType<INSTSettings>().FirstOrDefault().INSTIP2Prod.Text;
                if (!Validations.ValidateIp(INSTIP2Prod))
                {
                    DisplayErrorMessage(INSTIP2Prod);
                    return;
                }
                INSTIP3Prod = Application.Current.Windows.OfType<INSTSettings>().FirstOrDefault().INSTIP3Prod.Text;
                if (!Validations.ValidateIp(INSTIP3Prod))
                {
                    DisplayErrorMessage(INSTIP3Prod);
                    return;
                }
                INSTIP4Prod = Application.Current.Windows.OfType<INSTSettings>().FirstOrDefault().INSTIP4Prod.Text;
                if (!Validations.ValidateIp(INSTIP4Prod))
                {
                    DisplayErrorMessage(INSTIP4Prod);
                    return;
                }
                // The mode is read again at save time, so the section written to matches the mode
                // current in BoltSettingsVM, not the mode the fields were loaded for.
                INSTModeSelection = BoltSettingsVM.ModeSelection;
                MainWindowVM.parser.AddSetting("SETTINGS-LEASED/INTERNET", "INSTMODE", INSTModeSelection);
                MainWindowVM.parser.SaveSettings(MainWindowVM.TwsINIPath.ToString());

                string ConnectionModeFlag = FindConnectionModeFlag(INSTModeSelection);

                
                // The host is saved before its port is checked. A bad port returns after that host
                // and all earlier pairs are already on disk, and INSTITUTION is left unchanged.
                MainWindowVM.ParserBoltIni.AddSetting(ConnectionModeFlag, "INSTHOST1", INSTIP1Prod);
                MainWindowVM.ParserBoltIni.SaveSettings(MainWindowVM.BoltINIPath.ToString());
                // Ports come from the instance properties, which the TextChanged commands have
                // already reduced to digits or "".
                if (Validations.ValidatePort(INSTPort1Prod))
                {
                    MainWindowVM.ParserBoltIni.AddSetting(ConnectionModeFlag, "INSTPORT1", INSTPort1Prod);
                    MainWindowVM.ParserBoltIni.SaveSettings(MainWindowVM.BoltINIPath.ToString());
                }
                else
                {
                    DisplayErrorMessageport(INSTPort1Prod);
                    return;
                }

                MainWindowVM.ParserBoltIni.AddSetting(ConnectionModeFlag, "INSTHOST2", INSTIP2Prod);
                MainWindowVM.ParserBoltIni.SaveSettings(MainWindowVM.BoltINIPath.ToString());
                if (Validations.ValidatePort(INSTPort2Prod))
                {
                    MainWindowVM.ParserBoltIni.AddSetting(ConnectionModeFlag, "INSTPORT2", INSTPort2Prod);
                    MainWindowVM.ParserBoltIni.SaveSettings(MainWindowVM.BoltINIPath.ToString());
                }
                else
                {
                    DisplayErrorMessageport(INSTPort2Prod);
                    return;
                }

                MainWindowVM.ParserBoltIni.AddSetting(ConnectionModeFlag, "INSTHOST3", INSTIP3Prod);
                MainWindowVM.ParserBoltIni.SaveSettings(MainWindowVM.BoltINIPath.ToString());
                if (Validations.ValidatePort(INSTPort3Prod))
                {
                    MainWindowVM.ParserBoltIni.AddSetting(ConnectionModeFlag, "INSTPORT3", INSTPort3Prod);
                    MainWindowVM.ParserBoltIni.SaveSettings(MainWindowVM.BoltINIPath.ToString());
                }
                else
                {
                    DisplayErrorMessageport(INSTPort2Prod);
                    return;
                }



                MainWindowVM.ParserBoltIni.AddSetting(ConnectionModeFlag, "INSTHOST4", INSTIP4Prod);
                MainWindowVM.ParserBoltIni.SaveSettings(MainWindowVM.BoltINIPath.ToString());
                if (Validations.ValidatePort(INSTPort4Prod))
                {
                    MainWindowVM.ParserBoltIni.AddSetting(ConnectionModeFlag, "INSTPORT4", INSTPort4Prod);
                    MainWindowVM.ParserBoltIni.SaveSettings(MainWindowVM.BoltINIPath.ToString());
                }
                else
                {
                    DisplayErrorMessageport(INSTPort2Prod);
                    return;
                }



                // Reached only when all four ports pass, so the link type is saved only after all
                // pairs are written.
                MainWindowVM.parser.AddSetting("LAUNCHER-LEASED/INTERNET", "INSTITUTION", InstFlag);
                MainWindowVM.parser.SaveSettings(MainWindowVM.TwsINIPath.ToString());

                MessageBox.Show("Configuration Settings has been Changed. To bring the changes in to effect, Please Restart the BITS again.", "Message", MessageBoxButton.OK);

            }
            catch (Exception ex)
            {
                // Any failure, such as the window not being found, is logged without a message to
                // the user, and writes already done stay saved.
                ExceptionUtility.LogError(ex);
            }
        }
        /// <summary>
        /// On Change of connectivity for Leased Line and Internet Radio Buttons
        /// </summary>
        public void onChangeOfConnectivityMode()
        {
            try
            {
                // The order matters: ClearPort ends by setting INSTIP1Prod to empty, so BindData
                // must run after it to refill the value, and LoadScreen must come last to push the
                // loaded IPs into the controls.
                INSTModeSelection = BoltSettingsVM.ModeSelection;
                string ConnectionModeFlag = FindConnectionModeFlag(INSTModeSelection);
                ClearPort();
                BindData(ConnectionModeFlag);
                LoadScreen();
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
        /// <summary>
        /// The IP controls are not bound, so their text is set by hand from the static properties.
        /// If the window is missing, the failure is logged.
        /// </summary>
        public void LoadScreen()
        {
            try
            {
                Application.Current.Windows.OfType<INSTSettings>().FirstOrDefault().INSTIP1Prod.Text = INSTIP1Prod;
                Application.Current.Windows.OfType<INSTSettings>().FirstOrDefault().INSTIP2Prod.Text = INSTIP2Prod;
                Application.Current.Windows.OfType<INSTSettings>().FirstOrDefault().INSTIP3Prod.Text = INSTIP3Prod;
                Application.Current.Windows.OfType<INSTSettings>().FirstOrDefault().INSTIP4Prod.Text = INSTIP4Prod;
                Application.Current.Windows.OfType<INSTSettings>().FirstOrDefault().INSTBCastIP1Prod.Text = INSTBCastIP1Prod;
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
        /// <summary>
        /// Clears the port properties and the four part boxes of each IP control, but of the IP
        /// properties only INSTIP1Prod. It has no try of its own and needs the window to be open;
        /// onChangeOfConnectivityMode catches its failures.
        /// </summary>
        public void ClearPort()
        {
            INSTPort1Prod = string.Empty;
            INSTPort2Prod = string.Empty;
            INSTPort3Prod = string.Empty;
            INSTPort4Prod = string.Empty;
            INSTPort1BCastProd = string.Empty;


            // txtboxFirstPart to txtboxFourthPart are the separate input boxes inside each IP
            // control.
            Application.Current.Windows.OfType<INSTSettings>().FirstOrDefault().INSTIP1Prod.txtboxFirstPart.Text = string.Empty;
            Application.Current.Windows.OfType<INSTSettings>().FirstOrDefault().INSTIP1Prod.txtboxSecondPart.Text = string.Empty;
            Application.Current.Windows.OfType<INSTSettings>().FirstOrDefault().INSTIP1Prod.txtboxThridPart.Text = string.Empty;
            Application.Current.Windows.OfType<INSTSettings>().FirstOrDefault().INSTIP1Prod.txtboxFourthPart.Text = string.Empty;


            Application.Current.Windows.OfType<INSTSettings>().FirstOrDefault().INSTIP2Prod.txtboxFirstPart.Text = string.Empty;
            Application.Current.Windows.OfType<INSTSettings>().FirstOrDefault().INSTIP2Prod.txtboxSecondPart.Text = string.Empty;
            Application.Current.Windows.OfType<INSTSettings>().FirstOrDefault().INSTIP2Prod.txtboxThridPart.Text = string.Empty;
            Application.Current.Windows.OfType<INSTSettings>().FirstOrDefault().INSTIP2Prod.txtboxFourthPart.Text = string.Empty;


            Application.Current.Windows.OfType<INSTSettings>().FirstOrDefault().INSTIP3Prod.txtboxFirstPart.Text = string.Empty;
            Application.Current.Windows.OfType<INSTSettings>().FirstOrDefault().INSTIP3Prod.txtboxSecondPart.Text = string.Empty;
            Application.Current.Windows.OfType<INSTSettings>().FirstOrDefault().INSTIP3Prod.txtboxThridPart.Text = string.Empty;
            Application.Current.Windows.OfType<INSTSettings>().FirstOrDefault().INSTIP3Prod.txtboxFourthPart.Text = string.Empty;


            Application.Current.Windows.OfType<INSTSettings>().FirstOrDefault().INSTIP4Prod.txtboxFirstPart.Text = string.Empty;
            Application.Current.Windows.OfType<INSTSettings>().FirstOrDefault().INSTIP4Prod.txtboxSecondPart.Text = string.Empty;
            Application.Current.Windows.OfType<INSTSettings>().FirstOrDefault().INSTIP4Prod.txtboxThridPart.Text = string.Empty;
            Application.Current.Windows.OfType<INSTSettings>().FirstOrDefault().INSTIP4Prod.txtboxFourthPart.Text = string.Empty;

            INSTIP1Prod = string.Empty;

        }

        /// <summary>
        /// Method to Bind the data to TextFields
        /// </summary>
        /// <param name="ConnectionModeFlag"></param>
        private void BindData(string ConnectionModeFlag)
        {
            // Uses a new IniParser built from the path instead of the shared
            // MainWindowVM.ParserBoltIni.
            IniParser parser = new IniParser(MainWindowVM.BoltINIPath.ToString());

            // All ten values come from the one section given by ConnectionModeFlag; for example,
            // with "RSC" the host keys are read from section RSC.
            INSTIP1Prod = parser.GetSetting(ConnectionModeFlag, "INSTHOST1");
            INSTPort1Prod = parser.GetSetting(ConnectionModeFlag, "INSTPORT1");
            INSTIP2Prod = parser.GetSetting(ConnectionModeFlag, "INSTHOST2");
            INSTPort2Prod = parser.GetSetting(ConnectionModeFlag, "INSTPORT2");
            INSTIP3Prod = parser.GetSetting(ConnectionModeFlag, "INSTHOST3");
            INSTPort3Prod = parser.GetSetting(ConnectionModeFlag, "INSTPORT3");
            INSTIP4Prod = parser.GetSetting(ConnectionModeFlag, "INSTHOST4");
            INSTPort4Prod = parser.GetSetting(ConnectionModeFlag, "INSTPORT4");
            // The broadcast address and port use the EQT keys and are shown only; SaveChanges does
            // not write them back.
            INSTBCastIP1Prod = parser.GetSetting(ConnectionModeFlag, "EQTMultiCastAdd");
            INSTPort1BCastProd = parser.GetSetting(ConnectionModeFlag, "EQTUDPPort");

        }
        /// <summary>
        /// To Display Error Msg
        /// </summary>
        /// <param name="equityIP1Prod"></param>
        private static void DisplayErrorMessage(string equityIP1Prod)
        {
            // Shows the same fixed text whatever value is passed in, including for an IP that is
            // filled in but fails validation.
            MessageBox.Show("IP field should not be blank.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
        }
        /// <summary>
        /// Fixed-text counterpart for ports, used by SaveChanges when ValidatePort fails.
        /// </summary>
        private static void DisplayErrorMessageport(string equityIP1Prod)
        {
            MessageBox.Show("IP port should not be blank.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
        }
        #endregion
        private RelayCommand _closeWindowOnEscCommand;
        /// <summary>
        /// Created on first access and cached, like the other commands.
        /// </summary>
        public RelayCommand CloseWindowOnEscCommand
        {
            get { return _closeWindowOnEscCommand = _closeWindowOnEscCommand ?? new RelayCommand(e => CloseWindowOnEsc()); }
        }
        /// <summary>  
        /// Method to close settings window on press of Escape key
        /// </summary>   
        private void CloseWindowOnEsc()
        {
            // Takes the first open INSTSettings window, the same lookup the other methods use.
            INSTSettings Obj = Application.Current.Windows.OfType<INSTSettings>().FirstOrDefault();
            // Passes the window to SetWindowsLocation before it is hidden.
            CommonFunctions.SetWindowsLocation(Obj);
            // The owner is re-enabled before it is focused and activated, because a disabled
            // window cannot take focus.
            if (Obj.Owner != null)
            {
                Obj.Owner.IsEnabled = true;
                Obj.Owner.Focus();
                Obj.Owner.Activate();
            }
            // Removes the entry by the window's Name, then hides the window rather than closing
            // it, so the same window object stays in Application.Current.Windows.
            CommonFunctions.RemoveFromWindowsDict(Obj?.Name);
            Obj?.Hide();
            // Code to set focus to main window post closure of child window with Esc 
            MainWindowVM.FocusOnMainWindow.Invoke();
        }

    }
}
