using System.Linq;
using System.Windows;
using System.Windows.Input;
using CommonFrontEnd.TWSBroadcast;
using CommonFrontEnd.View;
using CommonFrontEnd.View.Alerts;
using CommonFrontEnd.View.Option_Chain;
using CommonFrontEnd.ViewModel.Alerts;

namespace CommonFrontEnd.ViewModel
{
    /// <summary>
    /// The market's windows built on the alerts and the derivatives: the alert window fed by the
    /// broadcast, the derivative chain and the option calculator.
    /// </summary>
    public partial class MainWindowVM
    {
        #region Alerts and derivatives
        private RelayCommand _AlertCatcherCommand, _AlertSettingCommand, _DerivativeChainCommand, _OptionCalculatorCommand;

        public ICommand AlertCatcherCommand => MarketCommand(ref _AlertCatcherCommand, () => ShowWindow<AlertCatcher>());
        public ICommand AlertSettingCommand => MarketCommand(ref _AlertSettingCommand, () => ShowWindow<AlertCatcherSetting>());
        public ICommand DerivativeChainCommand => MarketCommand(ref _DerivativeChainCommand, () => ShowWindow<OptionChain>());
        public ICommand OptionCalculatorCommand => MarketCommand(ref _OptionCalculatorCommand, () => ShowWindow<OptionCaculator>());

        static partial void RegisterBroadcastWindows()
        {
            BroadcastProcessor.OnAlert -= ShowAlert;
            BroadcastProcessor.OnAlert += ShowAlert;
            // ShowAlert hands each alert to the catcher on the window thread.
            AlertCatcherVM.WNDMSG_ALERT = true;
            // The alert settings (Profile/Alerts.ini, DefaultAlerts.CSV) reach the alert memory when
            // the settings window's view model is made, which needs its window: made now, unshown
            // (closing it only hides it), so the alerts run before the user opens it. The alerts are
            // shown in the catcher, whose view model makes its rows and history: made now as well,
            // and shown by the first alert.
            UiThread.Run(() =>
            {
                if (Application.Current?.Windows.OfType<AlertCatcherSetting>().Any() == false)
                    new AlertCatcherSetting();
                if (Application.Current?.Windows.OfType<AlertCatcher>().Any() == false)
                    new AlertCatcher { Owner = Application.Current.MainWindow };
            });
        }

        private static void ShowAlert(BroadcastReceiver.AlertCatcherData alert)
        {
            UiThread.Run(() => AlertCatcherVM.DisplayAlerts(alert));
        }
        #endregion
    }
}
