/*
 * Holds the internet-mode feed settings as static state, so any code can read them without an
 * instance. Every static property setter raises StaticPropertyChanged, which lets WPF bindings to
 * the static properties refresh. Setting the multicast or UDP check to true relabels the address
 * and port fields, toggles the interface IP field and the note, sets BoltSettingsVM.BranchOption
 * to "1" or "0", and copies the stored address, port and interface IP into an open
 * InternetBoltSettings window. The constructor reads BranchOption to pick which stored address to
 * show, and the Escape command hides the window.
 */
#region NameSpace

using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using CommonFrontEnd.Common;
using CommonFrontEnd.View.Settings;

#endregion NameSpace

namespace CommonFrontEnd.ViewModel.Settings
{
    #region Internet BOLT SETTINGS CLASS

    /// <summary>
    /// Static members work without any instance; the single instance from GetInstance is only
    /// needed for the Escape command and for the constructor's one-time window fill.
    /// </summary>
    internal class InternetBoltSettingsVM
    {
        #region PROPERTIES

        /// <summary>
        /// Stored values for each mode, read when a mode is checked or the instance is built;
        /// assigning these fields raises no change notification, so the window is not updated until
        /// a mode setter or the constructor runs.
        /// </summary>
        public static string UDPAddress;
        public static string IntUDPPort;
        public static string MulticastAddress;
        public static string MulticastPort;
        public static string InternetInterfaceIP;
        private static  string _InternetMode_PortTextContent;
        /// <summary>
        /// Text shown in the port box; the mode setters copy MulticastPort or IntUDPPort into it.
        /// </summary>
        public static String InternetMode_PortTextContent
        {
            get
            {
                return _InternetMode_PortTextContent;
            }
            set
            {
                _InternetMode_PortTextContent = value;
                NotifyStaticPropertyChanged("InternetMode_PortTextContent");

            }
        }
        private static InternetBoltSettingsVM _getInstance = null;
        /// <summary>
        /// Builds the instance on first read, and that first construction writes into the open
        /// InternetBoltSettings window.
        /// </summary>
        public static InternetBoltSettingsVM GetInstance
        {
            get
            {
                if (_getInstance == null)
                {
                    _getInstance = new InternetBoltSettingsVM();
                }
                return _getInstance;
            }
        }
        private static String _InternetMultiCastIP;
        public static String InternetMultiCastIP
        {
            get { return _InternetMultiCastIP; }
            set { _InternetMultiCastIP = value; NotifyStaticPropertyChanged("InternetMultiCastIP"); }
        }
        // InternetMode_InterfaceIPEnable
        private static bool _InternetMode_InterfaceIPEnable;
        public static bool InternetMode_InterfaceIPEnable
        {
            get { return _InternetMode_InterfaceIPEnable; }
            set { _InternetMode_InterfaceIPEnable = value; NotifyStaticPropertyChanged("InternetMode_InterfaceIPEnable"); }
        }
        private static string _InternetModeTitleText;
        public static string InternetModeTitleText
        {
            get { return _InternetModeTitleText; }
            set { _InternetModeTitleText = value; NotifyStaticPropertyChanged("InternetModeTitleText"); }
        }

        private static string _InternetMode_PortLabelText;
        public static string InternetMode_PortLabelText
        {
            get { return _InternetMode_PortLabelText; }
            set { _InternetMode_PortLabelText = value; NotifyStaticPropertyChanged("InternetMode_PortLabelText"); }
        }
        private static string _InternetMode_NoteVisibility;
        public static string InternetMode_NoteVisibility
        {
            get { return _InternetMode_NoteVisibility; }
            set { _InternetMode_NoteVisibility = value; NotifyStaticPropertyChanged("InternetMode_NoteVisibility"); }
        }
        private static bool _Multicast_InternetModeSettingsCheck;
        public static bool Multicast_InternetModeSettingsCheck
        {
            get { return _Multicast_InternetModeSettingsCheck; }
            set
            {
                _Multicast_InternetModeSettingsCheck = value;
                NotifyStaticPropertyChanged("Multicast_InternetModeSettingsCheck");
                // Only a true value reconfigures the dialog; setting false just notifies, leaving
                // the labels to the other mode's setter.
                if (value == true)
                {
                    InternetMode_AddressText = "MCast Address";
                    InternetMode_PortLabelText = "MCast Port";
                    InternetMode_NoteVisibility = "Visible";
                    InternetMode_InterfaceIPEnable = true;
                    InternetMode_PortTextContent = MulticastPort;
                    // BranchOption is shared with BoltSettingsVM, where "1" marks multicast; the
                    // constructor reads it back to choose the address to display.
                    BoltSettingsVM.BranchOption = "1";
                    // Finds the first open settings window; if none is open, only the bound
                    // properties change and the text boxes are left alone.
                    var IntSettingsWin = System.Windows.Application.Current.Windows.OfType<InternetBoltSettings>().FirstOrDefault();
                    if (IntSettingsWin != null)
                    {
                        IntSettingsWin.InternetMultiCastIP.Text = MulticastAddress;
                        // Port text is set both here and through InternetMode_PortTextContent, so
                        // the box holds MulticastPort either way.
                        IntSettingsWin.InternetPort.Text = MulticastPort;
                        IntSettingsWin.InternetInterfaceIP.Text = InternetInterfaceIP;
                    }
                            
                }
            }
        }

        private static bool _UDP_InternetModeSettingsCheck;
        public static bool UDP_InternetModeSettingsCheck
        {
            get { return _UDP_InternetModeSettingsCheck; }
            set
            {
                _UDP_InternetModeSettingsCheck = value;
                NotifyStaticPropertyChanged("UDP_InternetModeSettingsCheck");
                // Mirrors the multicast branch: labels become "UDP Address" and "UDP Port", the
                // note is hidden, the interface IP field is disabled and BranchOption becomes "0".
                if (value == true)
                {
                    InternetMode_AddressText = "UDP Address";
                    InternetMode_PortLabelText = "UDP Port";
                    InternetMode_NoteVisibility = "Hidden";
                    InternetMode_InterfaceIPEnable = false;
                    InternetMode_PortTextContent = IntUDPPort;
                    BoltSettingsVM.BranchOption = "0";
                    var IntSettingsWin = System.Windows.Application.Current.Windows.OfType<InternetBoltSettings>().FirstOrDefault();
                    if (IntSettingsWin != null)
                    {
                        // The same InternetMultiCastIP box holds the UDP address in this mode,
                        // since only its label changes between modes.
                        IntSettingsWin.InternetMultiCastIP.Text = UDPAddress;
                        IntSettingsWin.InternetPort.Text = IntUDPPort;
                        IntSettingsWin.InternetInterfaceIP.Text = InternetInterfaceIP;
                    }
                }
            }
        }
        private static string _InternetMode_AddressText;
        public static string InternetMode_AddressText
        {
            get { return _InternetMode_AddressText; }
            set { _InternetMode_AddressText = value; NotifyStaticPropertyChanged("InternetMode_AddressText"); }
        }
        private static string _InternetModeGroupText;
        public static string InternetModeGroupText
        {
            get { return _InternetModeGroupText; }
            set { _InternetModeGroupText = value; NotifyStaticPropertyChanged("InternetModeGroupText"); }
        }

        #endregion PROPERTIES

        #region CONSTRUCTOR
        public InternetBoltSettingsVM()
        {
            // Only the exact string "1" shows the multicast address; any other value, including
            // null, shows UDPAddress.
            if (BoltSettingsVM.BranchOption == "1")
                System.Windows.Application.Current.Windows.OfType<InternetBoltSettings>().FirstOrDefault().InternetMultiCastIP.Text = MulticastAddress; 
            else 
                System.Windows.Application.Current.Windows.OfType<InternetBoltSettings>().FirstOrDefault().InternetMultiCastIP.Text = UDPAddress;

                // Runs after the if/else in both cases, whatever the indentation suggests, so the
                // interface IP box is always filled.
                System.Windows.Application.Current.Windows.OfType<InternetBoltSettings>().FirstOrDefault().InternetInterfaceIP.Text = InternetInterfaceIP;
        }
        #endregion CONSTRUCTOR

        #region SHORTCUT METHODS
        private RelayCommand _ShortCut_Escape;
        public RelayCommand ShortCut_Escape
        {
            // Created once per instance on first read and reused; the lambda passes the command
            // parameter on unchanged.
            get { return _ShortCut_Escape ?? (_ShortCut_Escape = new RelayCommand(e => EscapeUsingUserControl(e))); }
        }
        private void EscapeUsingUserControl(object e)
        {
            // A parameter that is not the settings window gives null here, and the
            // null-conditional call then does nothing.
            var ExitUsingEscape = e as InternetBoltSettings;
            // Hide keeps the window object alive, so later lookups through
            // Application.Current.Windows still find it.
            ExitUsingEscape?.Hide();
        }
        #endregion SHORTCUT METHODS

        #region EVENT METHODS

        /// <summary>
        /// Starts with an empty delegate so the event is never null; WPF binds static properties
        /// through an event with this name and signature.
        /// </summary>
        public static event EventHandler<PropertyChangedEventArgs> StaticPropertyChanged = delegate { };


        private static void NotifyStaticPropertyChanged(string propertyName)
        {
            // Sender is null because the changing properties are static.
            StaticPropertyChanged?.Invoke(null, new PropertyChangedEventArgs(propertyName));
        }

        #endregion EVENT METHODS

    }

    #endregion Internet BOLT SETTINGS CLASS
}
