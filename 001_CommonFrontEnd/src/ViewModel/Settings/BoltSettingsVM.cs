/*
 * Edits the trading server's connection addresses one BOLT.ini section at a time, the section
 * chosen by the mode and the leased or internet line. BindData fills the host, port and extranet
 * fields from that section and pushes its SFTP, branch and broadcast values into static fields of
 * CommonFunctions, this class and InternetBoltSettingsVM, so changing mode or line reloads them
 * all. The broadcast window edits those statics through SaveBroadcastSettings, and SaveChanges
 * checks every address and port before writing BOLT.ini and then the mode and line to Tws.ini.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.View.Settings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Windows;

namespace CommonFrontEnd.ViewModel.Settings
{
    /// <summary>
    /// Connection (IP) settings of the trading server (ProfileSettings tab 8). Tws.ini holds the
    /// mode ([SETTINGS-LEASED/INTERNET] CONNECTMODE: Production or Simulation) and the line
    /// ([LAUNCHER-LEASED/INTERNET] MASTER: 0 leased, 1 internet); BOLT.ini holds the hosts, ports,
    /// extranet addresses and SFTP port and login (SFTPPORT, SFTPUSER, SFTPPASSWORD) and broadcast addresses in the
    /// section of the mode and line (RSC, RSC_S, INTERNET, INTERNET_S).
    /// </summary>
    public class BoltSettingsVM : BaseViewModel
    {
        #region Static settings

        /// <summary>
        /// Static, so the mode is shared across instances and raised through
        /// NotifyStaticPropertyChanged; the constructor overwrites it from Tws.ini.
        /// </summary>
        private static string _ModeSelection = Enumerations.ConnectivityModeList.Production.ToString();
        public static string ModeSelection
        {
            get { return _ModeSelection; }
            set { _ModeSelection = value; NotifyStaticPropertyChanged("ModeSelection"); }
        }

        /// <summary>
        /// The internet broadcast: "1" multicast, "0" UDP.
        /// </summary>
        public static string BranchOption = "1";
        /// <summary>
        /// Static stores behind PrimaryExtranet and SecondaryExtranet, filled by BindData.
        /// </summary>
        public static string PrimaryExtranetIP = string.Empty;
        public static string SecondaryExtranetIP = string.Empty;

        private static RelayCommand _SaveBroadcastSettings;
        /// <summary>
        /// OK of the InternetBoltSettings window: takes its addresses for the mode chosen there.
        /// </summary>
        public static RelayCommand SaveBroadcastSettings
        {
            // Expects the InternetBoltSettings window as command parameter; any other parameter
            // changes nothing.
            get { return _SaveBroadcastSettings ?? (_SaveBroadcastSettings = new RelayCommand(e => TakeBroadcastSettings(e as InternetBoltSettings))); }
        }

        #endregion

        #region Properties

        /// <summary>
        /// The names of ConnectivityModeList, used for the choice list and to accept only a known
        /// mode from Tws.ini.
        /// </summary>
        public List<string> ModeList { get; private set; }

        public string SelectedMode
        {
            get { return ModeSelection; }
            // Rebinds so the fields show the new mode's section; edits not saved under the old one
            // are dropped.
            set { ModeSelection = value; NotifyPropertyChanged("SelectedMode"); BindData(); }
        }

        private bool _InternetCheck;
        public bool InternetCheck
        {
            get { return _InternetCheck; }
            // LeasedLineCheck derives from this flag, so its change is raised too; BindData then
            // loads the other line's section, and any handler of
            // INSTSettingsVM.ChangeLeaslineInternet gets (leased, internet), e.g. (false, true)
            // when internet is chosen.
            set { _InternetCheck = value; NotifyPropertyChanged("InternetCheck"); NotifyPropertyChanged("LeasedLineCheck"); BindData(); INSTSettingsVM.ChangeLeaslineInternet?.Invoke(!value, value); }
        }

        public bool LeasedLineCheck
        {
            get { return !InternetCheck; }
            // Setting leased true sets internet false, which runs the whole InternetCheck setter.
            set { InternetCheck = !value; }
        }

        /// <summary>
        /// Back Host1-4 and Port1-4 so checks and writes loop over four pairs; BindData reaches
        /// those properties by name through reflection, so renaming them breaks loading at run
        /// time.
        /// </summary>
        private string[] _Hosts = new string[4];
        private string[] _Ports = new string[4];
        public string Host1 { get { return _Hosts[0]; } set { _Hosts[0] = value; NotifyPropertyChanged("Host1"); } }
        public string Host2 { get { return _Hosts[1]; } set { _Hosts[1] = value; NotifyPropertyChanged("Host2"); } }
        public string Host3 { get { return _Hosts[2]; } set { _Hosts[2] = value; NotifyPropertyChanged("Host3"); } }
        public string Host4 { get { return _Hosts[3]; } set { _Hosts[3] = value; NotifyPropertyChanged("Host4"); } }
        public string Port1 { get { return _Ports[0]; } set { _Ports[0] = value; NotifyPropertyChanged("Port1"); } }
        public string Port2 { get { return _Ports[1]; } set { _Ports[1] = value; NotifyPropertyChanged("Port2"); } }
        public string Port3 { get { return _Ports[2]; } set { _Ports[2] = value; NotifyPropertyChanged("Port3"); } }
        public string Port4 { get { return _Ports[3]; } set { _Ports[3] = value; NotifyPropertyChanged("Port4"); } }

        public string PrimaryExtranet
        {
            get { return PrimaryExtranetIP; }
            set { PrimaryExtranetIP = value; NotifyPropertyChanged("PrimaryExtranet"); }
        }

        public string SecondaryExtranet
        {
            get { return SecondaryExtranetIP; }
            set { SecondaryExtranetIP = value; NotifyPropertyChanged("SecondaryExtranet"); }
        }

        private string _Message;
        public string Message
        {
            get { return _Message; }
            set { _Message = value; NotifyPropertyChanged("Message"); }
        }

        #endregion

        #region Commands

        private RelayCommand _SaveSettings;
        public RelayCommand SaveSettings
        {
            get { return _SaveSettings ?? (_SaveSettings = new RelayCommand(e => SaveChanges())); }
        }

        private RelayCommand _OpenINSTSettings;
        /// <summary>
        /// The institution server's connection settings (INSTSettings), in the mode chosen here.
        /// </summary>
        public RelayCommand OpenINSTSettings
        {
            get { return _OpenINSTSettings ?? (_OpenINSTSettings = new RelayCommand(e => OpenINSTSettings_Click())); }
        }

        private RelayCommand _OpenBroadcastSettings;
        public RelayCommand OpenBroadcastSettings
        {
            get { return _OpenBroadcastSettings ?? (_OpenBroadcastSettings = new RelayCommand(e => OpenBroadcastSettings_Click())); }
        }

        #endregion

        public BoltSettingsVM()
        {
            ModeList = Enum.GetNames(typeof(Enumerations.ConnectivityModeList)).ToList();
            string mode = MainWindowVM.parser.GetSetting("SETTINGS-LEASED/INTERNET", "CONNECTMODE");
            // A missing or unknown mode keeps the Production default.
            if (ModeList.Contains(mode))
                _ModeSelection = mode;
            // Only "1" means internet; anything else, a missing key included, is leased. The field
            // is set directly so the setter's rebinding and event do not fire here; BindData runs
            // once below.
            _InternetCheck = MainWindowVM.parser.GetSetting("LAUNCHER-LEASED/INTERNET", "MASTER") == "1";
            BindData();
        }

        /// <summary>
        /// The BOLT.ini section of a mode and line.
        /// </summary>
        public static string FindConnectionModeFlag(string mode, bool internet)
        {
            // Every mode other than Simulation maps to the production sections. Example:
            // Simulation with internet gives INTERNET_S, Production on a leased line gives RSC.
            if (mode == Enumerations.ConnectivityModeList.Simulation.ToString())
                return internet ? Enumerations.ConnectivityModes.INTERNET_S.ToString() : Enumerations.ConnectivityModes.RSC_S.ToString();
            return internet ? Enumerations.ConnectivityModes.INTERNET.ToString() : Enumerations.ConnectivityModes.RSC.ToString();
        }

        /// <summary>
        /// Reads the section of the selected mode and line; missing keys show blank.
        /// </summary>
        public void BindData()
        {
            string section = FindConnectionModeFlag(ModeSelection, InternetCheck);
            IniParser bolt = MainWindowVM.ParserBoltIni;
            for (int i = 1; i <= 4; i++)
            {
                // Setting through the properties raises each field's change notification; a
                // missing key shows blank.
                GetType().GetProperty("Host" + i).SetValue(this, bolt.GetSetting(section, "EQTHOST" + i) ?? string.Empty);
                GetType().GetProperty("Port" + i).SetValue(this, bolt.GetSetting(section, "EQTPORT" + i) ?? string.Empty);
            }
            PrimaryExtranet = bolt.GetSetting(section, "PrimaryEXTRANET") ?? string.Empty;
            SecondaryExtranet = bolt.GetSetting(section, "SecondaryEXTRANET") ?? string.Empty;
            // The extranet's SFTP port and login, for the entitlement upload over the leased line.
            CommonFunctions.SFTPPort = bolt.GetSetting(section, "SFTPPORT") ?? "2222";
            CommonFunctions.SFTPUser = bolt.GetSetting(section, "SFTPUSER") ?? string.Empty;
            CommonFunctions.SFTPPassword = bolt.GetSetting(section, "SFTPPASSWORD") ?? string.Empty;
            // Multicast is assumed when the section has no BRANCHOPTION.
            BranchOption = bolt.GetSetting(section, "BRANCHOPTION") ?? "1";
            // These broadcast statics are shared with the InternetBoltSettings window and written
            // back by SaveChanges.
            InternetBoltSettingsVM.MulticastAddress = bolt.GetSetting(section, "MCASTADDRESS") ?? string.Empty;
            InternetBoltSettingsVM.MulticastPort = bolt.GetSetting(section, "MCASTPORT") ?? string.Empty;
            InternetBoltSettingsVM.UDPAddress = bolt.GetSetting(section, "UDPADDRESS") ?? string.Empty;
            InternetBoltSettingsVM.IntUDPPort = bolt.GetSetting(section, "UDPPORT") ?? string.Empty;
            InternetBoltSettingsVM.InternetInterfaceIP = bolt.GetSetting(section, "INTERFACEIP") ?? string.Empty;
        }

        /// <summary>
        /// Every address filled must be an IP address and every port a number from 1 to 65535;
        /// nothing is written otherwise. Host 1 and port 1 are needed.
        /// </summary>
        public bool SaveChanges()
        {
            // Checked before any format check.
            if (string.IsNullOrWhiteSpace(Host1) || string.IsNullOrWhiteSpace(Port1))
                return Result(false, "Enter Host 1 and Port 1");
            // Hosts, both extranets and the three broadcast addresses must each be blank or parse
            // as an IPv4 or IPv6 address; a host name such as "server01" is refused, with its own
            // text in the message.
            foreach (string ip in _Hosts.Concat(new[] { PrimaryExtranet, SecondaryExtranet, InternetBoltSettingsVM.MulticastAddress, InternetBoltSettingsVM.UDPAddress, InternetBoltSettingsVM.InternetInterfaceIP }))
            {
                IPAddress address;
                if (!string.IsNullOrWhiteSpace(ip) && !IPAddress.TryParse(ip.Trim(), out address))
                    return Result(false, ip + " is not a valid IP address");
            }
            // Blank ports pass; a filled one must be 1 to 65535, so "0", "70000" or "80a" each
            // stop the save.
            foreach (string port in _Ports.Concat(new[] { InternetBoltSettingsVM.MulticastPort, InternetBoltSettingsVM.IntUDPPort }))
            {
                int number;
                if (!string.IsNullOrWhiteSpace(port) && (!int.TryParse(port.Trim(), out number) || number < 1 || number > 65535))
                    return Result(false, port + " is not a valid port");
            }

            // Worked out again from the current mode and line, so values go back to the section
            // BindData read.
            string section = FindConnectionModeFlag(ModeSelection, InternetCheck);
            IniParser bolt = MainWindowVM.ParserBoltIni;
            for (int i = 0; i < 4; i++)
            {
                // Hosts, ports and extranets are written trimmed; the broadcast values below are
                // written as they stand.
                bolt.AddSetting(section, "EQTHOST" + (i + 1), (_Hosts[i] ?? string.Empty).Trim());
                bolt.AddSetting(section, "EQTPORT" + (i + 1), (_Ports[i] ?? string.Empty).Trim());
            }
            bolt.AddSetting(section, "PrimaryEXTRANET", (PrimaryExtranet ?? string.Empty).Trim());
            bolt.AddSetting(section, "SecondaryEXTRANET", (SecondaryExtranet ?? string.Empty).Trim());
            // No SFTP key is written, so BOLT.ini keeps what it held for them.
            bolt.AddSetting(section, "BRANCHOPTION", BranchOption);
            bolt.AddSetting(section, "MCASTADDRESS", InternetBoltSettingsVM.MulticastAddress ?? string.Empty);
            bolt.AddSetting(section, "MCASTPORT", InternetBoltSettingsVM.MulticastPort ?? string.Empty);
            bolt.AddSetting(section, "UDPADDRESS", InternetBoltSettingsVM.UDPAddress ?? string.Empty);
            bolt.AddSetting(section, "UDPPORT", InternetBoltSettingsVM.IntUDPPort ?? string.Empty);
            bolt.AddSetting(section, "INTERFACEIP", InternetBoltSettingsVM.InternetInterfaceIP ?? string.Empty);
            // BOLT.ini is saved first; Tws.ini then records the mode and line these addresses
            // belong to.
            bolt.SaveSettings(MainWindowVM.BoltINIPath.ToString());

            MainWindowVM.parser.AddSetting("SETTINGS-LEASED/INTERNET", "CONNECTMODE", ModeSelection);
            MainWindowVM.parser.AddSetting("LAUNCHER-LEASED/INTERNET", "MASTER", InternetCheck ? "1" : "0");
            MainWindowVM.parser.SaveSettings(MainWindowVM.TwsINIPath.ToString());
            return Result(true, "Configuration Settings has been Changed. To bring the changes in to effect, Please Restart the BITS again.");
        }

        private void OpenBroadcastSettings_Click()
        {
            // Reuses an existing window, including one hidden by TakeBroadcastSettings, so one
            // instance is kept.
            InternetBoltSettings window = Application.Current.Windows.OfType<InternetBoltSettings>().FirstOrDefault() ?? new InternetBoltSettings();
            window.Owner = Application.Current.MainWindow;
            window.Show();
            // Ticks the multicast or UDP option of InternetBoltSettingsVM to match BranchOption,
            // so the window opens on the kind stored for this section.
            if (BranchOption == "1")
                InternetBoltSettingsVM.Multicast_InternetModeSettingsCheck = true;
            else
                InternetBoltSettingsVM.UDP_InternetModeSettingsCheck = true;
            window.Activate();
        }

        private void OpenINSTSettings_Click()
        {
            // Reuses an open INSTSettings window if there is one; unlike the broadcast window it
            // gets no owner.
            INSTSettings window = Application.Current.Windows.OfType<INSTSettings>().FirstOrDefault() ?? new INSTSettings();
            window.Show();
            window.Activate();
        }

        private static void TakeBroadcastSettings(InternetBoltSettings window)
        {
            if (window == null)
                return;
            // The same two text boxes hold either kind, so BranchOption decides whether they fill
            // the multicast or the UDP pair; the other pair keeps its value.
            if (BranchOption == "1")
            {
                InternetBoltSettingsVM.MulticastAddress = window.InternetMultiCastIP.Text;
                InternetBoltSettingsVM.MulticastPort = window.InternetPort.Text;
            }
            else
            {
                InternetBoltSettingsVM.UDPAddress = window.InternetMultiCastIP.Text;
                InternetBoltSettingsVM.IntUDPPort = window.InternetPort.Text;
            }
            // Values stay in memory until SaveChanges writes them; hiding keeps the window for
            // reuse.
            InternetBoltSettingsVM.InternetInterfaceIP = window.InternetInterfaceIP.Text;
            window.Hide();
        }

        private bool Result(bool result, string message)
        {
            Message = message;
            return result;
        }
    }
}
