/*
 * Keeps the BOW connection settings in a dictionary keyed by the names of the window's fields. It
 * reads them from the Tws.ini parser held by MainWindowVM, copies them into the window's unbound
 * fields, and reads them back before saving. BindData fills Values, and Reset runs it and then
 * LoadScreen. Save runs ReadScreen and then SaveChanges, which checks every address before any
 * port and writes nothing unless all pass. Message carries the outcome of a save to the window.
 * The static Interactive reads the saved connection type to choose which interactive key to
 * return.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.View.Settings;
using CommonFrontEnd.View.UserControls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Controls;

namespace CommonFrontEnd.ViewModel.Settings
{
    /// <summary>
    /// BOW settings: the environment, the connection type, and for the DR, Internet and Internet DR
    /// lines the main server, interactive and broadcast addresses and ports (DR also per segment),
    /// proxy and master download. Stored in Tws.ini [BOW SETTINGS], each value under the name of
    /// the field of the BowSettings window that shows it.
    /// </summary>
    public class BowSettingsVM : BaseViewModel
    {
        /// <summary>
        /// Every GetSetting and AddSetting call here, including those in Interactive, uses this
        /// section, so changing it moves every stored key.
        /// </summary>
        private const string Section = "BOW SETTINGS";

        /// <summary>
        /// The address fields (IpAddressControl or text) and the port fields of the window.
        /// </summary>
        public static readonly string[] AddressFields =
        {
            "txtMainServerIpAddressDR", "txtInteractiveIPDR", "txtBroadcastIPDR", "txtEquityIPDR", "txtDerivativeIPDR", "txtCurrencyIPDR", "txtCommodityIPDR", "txtFTPServerDR",
            "txtMainServerIPAddressInternet", "txtInteractiveIPInternet", "txtBroadcastIPInternet", "txtProxyIpInternet",
            "txtMainServerIpAddressIntDR", "txtInteractiveIpIntDR", "txtBroadcastIpIntDR", "txtProxyIpIntDR"
        };

        /// <summary>
        /// A blank port is allowed; any other value must be a whole number from 1 to 65535.
        /// </summary>
        public static readonly string[] PortFields =
        {
            "txtInteractivePortDR", "txtBroadcastPortDR", "txtEquityPortDR", "txtDerivativePortDR", "txtCurrencyPortDR", "txtCommodityPortDR",
            "txtInteractivePortInternet", "txtBroadcastPortInternet", "txtProxyPortInternet",
            "txtInteractivePortIntDR", "txtBroadcastPortIntDR", "txtProxyPortIntDR"
        };

        /// <summary>
        /// These are saved without any check. Together with the two lists above they are the only
        /// keys in Values, so a new window field must be added to one of the three arrays to be
        /// loaded, read back or saved.
        /// </summary>
        public static readonly string[] OtherFields =
        {
            "txtProxyUserInternet", "MasterDownloadInternet", "txtProxyUserIntDR", "ProxyPasswordIntDR", "MasterDowloadIntDR"
        };

        public Dictionary<string, string> Values { get; private set; }

        public List<string> EnvironmentList { get; private set; }
        public List<string> ConnectionTypeList { get; private set; }

        private string _SelectedEnvironment;
        public string SelectedEnvironment
        {
            get { return _SelectedEnvironment; }
            set { _SelectedEnvironment = value; NotifyPropertyChanged("SelectedEnvironment"); }
        }

        private string _SelectedConnectionType;
        public string SelectedConnectionType
        {
            get { return _SelectedConnectionType; }
            set { _SelectedConnectionType = value; NotifyPropertyChanged("SelectedConnectionType"); }
        }

        private string _Message;
        public string Message
        {
            get { return _Message; }
            set { _Message = value; NotifyPropertyChanged("Message"); }
        }

        private RelayCommand _SaveSettings;
        public RelayCommand SaveSettings
        {
            // ReadScreen runs first so that validation sees what is on screen. If the parameter is
            // not a BowSettings, the Values already held are validated and written as they are.
            // The bool from SaveChanges is dropped, so the outcome reaches the window only through
            // Message.
            get { return _SaveSettings ?? (_SaveSettings = new RelayCommand(e => { ReadScreen(e as BowSettings); SaveChanges(); })); }
        }

        private RelayCommand _ResetSettings;
        public RelayCommand ResetSettings
        {
            // Unsaved edits are discarded by rereading the parser before the window is refilled;
            // LoadScreen shows Values, so the order matters.
            get { return _ResetSettings ?? (_ResetSettings = new RelayCommand(e => { BindData(); LoadScreen(e as BowSettings); })); }
        }

        private RelayCommand _CloseWindow;
        public RelayCommand CloseWindow
        {
            get { return _CloseWindow ?? (_CloseWindow = new RelayCommand(e => (e as Window)?.Close())); }
        }

        public BowSettingsVM()
        {
            EnvironmentList = Enum.GetNames(typeof(Enumerations.ConnectivityModeList)).ToList();
            ConnectionTypeList = new List<string> { "DR", "Internet", "Internet DR" };
            // BindData must run after both lists are filled, because a missing or unknown stored
            // choice falls back to element 0.
            BindData();
        }

        public void BindData()
        {
            Values = new Dictionary<string, string>();
            foreach (string field in AddressFields.Concat(PortFields).Concat(OtherFields))
                Values[field] = MainWindowVM.parser.GetSetting(Section, field) ?? string.Empty;
            string environment = MainWindowVM.parser.GetSetting(Section, "Environment");
            // For example, a stored value that is not an enum name selects the first name in the
            // list.
            SelectedEnvironment = EnvironmentList.Contains(environment) ? environment : EnvironmentList[0];
            string connection = MainWindowVM.parser.GetSetting(Section, "ConnectionType");
            SelectedConnectionType = ConnectionTypeList.Contains(connection) ? connection : ConnectionTypeList[0];
        }

        /// <summary>
        /// Every address filled must be an IP address and every port a number from 1 to 65535;
        /// nothing is written otherwise.
        /// </summary>
        public bool SaveChanges()
        {
            foreach (string field in AddressFields)
            {
                IPAddress address;
                string value = Values[field].Trim();
                if (value.Trim('.').Length > 0 && !IPAddress.TryParse(value, out address))
                    return Result(false, value + " is not a valid IP address");
            }
            foreach (string field in PortFields)
            {
                int port;
                string value = Values[field].Trim();
                // "8080" passes, while "0", "65536" and "abc" each stop the save. A blank port is
                // skipped.
                if (value.Length > 0 && (!int.TryParse(value, out port) || port < 1 || port > 65535))
                    return Result(false, value + " is not a valid port");
            }
            foreach (KeyValuePair<string, string> value in Values)
                MainWindowVM.parser.AddSetting(Section, value.Key, value.Value.Trim().Trim('.').Length == 0 ? string.Empty : value.Value.Trim());
            MainWindowVM.parser.AddSetting(Section, "Environment", SelectedEnvironment);
            MainWindowVM.parser.AddSetting(Section, "ConnectionType", SelectedConnectionType);
            MainWindowVM.parser.SaveSettings(MainWindowVM.TwsINIPath.ToString());
            return Result(true, "BOW Settings Saved Successfully");
        }

        /// <summary>
        /// Shows the stored values in the window's fields, which are not bound.
        /// </summary>
        public void LoadScreen(BowSettings window)
        {
            if (window == null)
                return;
            foreach (KeyValuePair<string, string> value in Values)
            {
                // FindName looks up the element by its x:Name. A key that matches no element, or
                // matches another kind of control, is left as it is.
                object field = window.FindName(value.Key);
                if (field is IpAddressControl)
                    ((IpAddressControl)field).Text = value.Value;
                else if (field is TextBox)
                    ((TextBox)field).Text = value.Value;
            }
        }

        private void ReadScreen(BowSettings window)
        {
            if (window == null)
                return;
            // The keys are copied to a list so that the loop does not enumerate the dictionary it
            // writes into.
            foreach (string key in Values.Keys.ToList())
            {
                object field = window.FindName(key);
                if (field is IpAddressControl)
                    Values[key] = ((IpAddressControl)field).Text;
                else if (field is TextBox)
                    Values[key] = ((TextBox)field).Text;
            }
        }

        private bool Result(bool result, string message)
        {
            Message = message;
            return result;
        }

        /// <summary>
        /// The interactive IP or port (field "IP" or "Port") saved for the connection type chosen
        /// (DR when none is saved): where the BOW connection goes (BaseController.Connect).
        /// </summary>
        public static string Interactive(string field)
        {
            string type = MainWindowVM.parser.GetSetting(Section, "ConnectionType");
            // A saved type of "Internet" uses the suffix "Internet" and "Internet DR" uses
            // "IntDR". Any other value, including none, uses "DR". For example, Port under
            // "Internet DR" reads txtInteractivePortIntDR.
            return MainWindowVM.parser.GetSetting(Section, "txtInteractive" + field + (type == "Internet" ? "Internet" : type == "Internet DR" ? "IntDR" : "DR"));
        }
    }
}
