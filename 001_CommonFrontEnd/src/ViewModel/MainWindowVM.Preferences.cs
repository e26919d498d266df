using CommonFrontEnd.Common;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View;
using CommonFrontEnd.View.Admin;
using CommonFrontEnd.View.Profiling;
using CommonFrontEnd.View.Settings;
using CommonFrontEnd.ViewModel.Profiling;
using System;
using System.Linq;
using System.Windows;

namespace CommonFrontEnd.ViewModel
{
    /// <summary>
    /// The preferences' part of the main window: the Preferences menu (the ProfileSettings tabs and
    /// the settings windows), the trader entitlement wizard, the BOW masters, and the toolbar's
    /// scrip profiling, save workspace and entitlement.
    /// </summary>
    public partial class MainWindowVM
    {
        #region Preferences commands
        private RelayCommand _orderProfilingCommand, _clientMastersCommand, _scripProfilingCommand, _columnProfilingCommand, _emailProfilingCommand,
            _colourProfilingCommand, _functionKeysCommand, _bitsOrderSettingsCommand, _workSpaceCommand, _ipSettingsCommand,
            _bowSettingsCommand, _proxySettingsCommand, _backGroundCommand, _traderEntitlementCommand, _bowClientMasterCommand, _bowParticipantUserCommand,
            _saveWorkspaceCommand;

        public RelayCommand OrderProfilingCommand => _orderProfilingCommand ?? (_orderProfilingCommand = new RelayCommand(e => OpenProfileSettings(Tabcontrolname.OrderProfiling)));
        public RelayCommand ClientMastersCommand => _clientMastersCommand ?? (_clientMastersCommand = new RelayCommand(e => OpenProfileSettings(Tabcontrolname.ClientProfiling)));
        public RelayCommand ScripProfilingCommand => _scripProfilingCommand ?? (_scripProfilingCommand = new RelayCommand(e => OpenProfileSettings(Tabcontrolname.ScripProfiling)));
        public RelayCommand ColumnProfilingCommand => _columnProfilingCommand ?? (_columnProfilingCommand = new RelayCommand(e => OpenProfileSettings(Tabcontrolname.ColumnProfiling)));
        public RelayCommand EmailProfilingCommand => _emailProfilingCommand ?? (_emailProfilingCommand = new RelayCommand(e => OpenProfileSettings(Tabcontrolname.EmailProfiling)));
        public RelayCommand ColourProfilingCommand => _colourProfilingCommand ?? (_colourProfilingCommand = new RelayCommand(e => OpenProfileSettings(Tabcontrolname.ColourProfiling)));
        public RelayCommand FunctionKeysCommand => _functionKeysCommand ?? (_functionKeysCommand = new RelayCommand(e => OpenProfileSettings(Tabcontrolname.FunctionKeys)));
        public RelayCommand BITSOrderSettingsCommand => _bitsOrderSettingsCommand ?? (_bitsOrderSettingsCommand = new RelayCommand(e => OpenProfileSettings(Tabcontrolname.BITSOrderSettings)));
        public RelayCommand IPSettingsCommand => _ipSettingsCommand ?? (_ipSettingsCommand = new RelayCommand(e => OpenProfileSettings(Tabcontrolname.IPSettings)));
        public RelayCommand WorkSpaceCommand => _workSpaceCommand ?? (_workSpaceCommand = new RelayCommand(e => ShowPreferencesWindow(() => new Workspace())));
        public RelayCommand SaveWorkspaceCommand => _saveWorkspaceCommand ?? (_saveWorkspaceCommand = new RelayCommand(e => WorkspaceVM.GetInstance.SaveWorkspace.Execute(null)));
        public RelayCommand BOWSettingsCommand => _bowSettingsCommand ?? (_bowSettingsCommand = new RelayCommand(e => ShowPreferencesWindow(() => new BowSettings())));
        public RelayCommand ProxySettingsCommand => _proxySettingsCommand ?? (_proxySettingsCommand = new RelayCommand(e => ShowPreferencesWindow(() => new ProxySettings())));
        public RelayCommand BackGroundCommand => _backGroundCommand ?? (_backGroundCommand = new RelayCommand(e => ShowPreferencesWindow(() => new ThemeColor())));
        public RelayCommand TraderEntitlementCommand => _traderEntitlementCommand ?? (_traderEntitlementCommand = new RelayCommand(e => ShowPreferencesWindow(() => new TraderEntitlementMenu())));
        public RelayCommand BowClientMasterCommand => _bowClientMasterCommand ?? (_bowClientMasterCommand = new RelayCommand(e => ShowPreferencesWindow(() => new BowClientMaster())));
        public RelayCommand BowParticipantUserCommand => _bowParticipantUserCommand ?? (_bowParticipantUserCommand = new RelayCommand(e => ShowPreferencesWindow(() => new BowParticipantUser())));
        #endregion

        #region Preferences windows
        /// <summary>
        /// Shows the Preferences window (created the first time) on the tab asked for.
        /// </summary>
        private static void OpenProfileSettings(Tabcontrolname tab)
        {
            ProfileSettings window = ShowPreferencesWindow(() => new ProfileSettings());
            window.MainTabControl.SelectedIndex = (int)tab;
        }

        /// <summary>
        /// Shows the one open window of type T, creating it if none is open.
        /// </summary>
        private static T ShowPreferencesWindow<T>(Func<T> create) where T : Window
        {
            T window = Application.Current.Windows.OfType<T>().FirstOrDefault() ?? create();
            if (window.Owner == null && window != Application.Current.MainWindow)
                window.Owner = Application.Current.MainWindow;
            window.Show();
            window.Activate();
            return window;
        }

        /// <summary>
        /// The stored preferences applied at start: the grids' columns, the background theme, the
        /// colours, the connection settings of the mode and line in use (the extranet addresses
        /// the entitlement upload reads), the function keys and the client profile.
        /// </summary>
        public static void LoadPreferences()
        {
            try
            {
                MemoryManager.ReadColumnHeaders();
                ThemeColorVM.GetInstance.populateTheme();
                ColourProfilingVM.LoadColourProfile();
                new Settings.BoltSettingsVM(); // its constructor reads them (BindData)
                FunctionKeysVM.RegisterFunctionKeys();
                ClientProfilingVM.GetInstance.FillClientMaster(); // its constructor reads the client profile
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
        #endregion
    }
}
