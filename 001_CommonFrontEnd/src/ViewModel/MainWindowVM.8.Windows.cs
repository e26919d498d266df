using CommonFrontEnd.View;
using CommonFrontEnd.View.Institution;
using CommonFrontEnd.View.OtherTerminal;
using CommonFrontEnd.View.Settings;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace CommonFrontEnd.ViewModel
{
    /// <summary>
    /// The institution's windows: openers and the commands of its menus.
    /// </summary>
    public partial class MainWindowVM
    {
        #region Window openers
        /// <summary>
        /// Shows the open window of type T, or a new one, in front of the main window.
        /// </summary>
        private static T ShowInstWindow<T>() where T : Window, new()
        {
            T window = Application.Current?.Windows.OfType<T>().FirstOrDefault();
            if (window == null)
            {
                window = new T();
                if (Application.Current?.MainWindow != null && !ReferenceEquals(Application.Current.MainWindow, window))
                    window.Owner = Application.Current.MainWindow;
            }
            if (window.WindowState == WindowState.Minimized)
                window.WindowState = WindowState.Normal;
            window.Show();
            window.Activate();
            return window;
        }

        public void ChatWindow()
        {
            ShowInstWindow<ChatWindow>();
        }

        public void InstructionScreen()
        {
            ShowInstWindow<InstitutionInstructionListView>();
        }

        public void AcknowledgeScreen()
        {
            ShowInstWindow<InstitutionInstructionListAcknowledgeView>();
        }

        public void TransmittedWindow()
        {
            ShowInstWindow<ReleaseTransmittedQuantity>();
        }

        public void Allocation()
        {
            ShowInstWindow<AllocationScreen>();
        }

        public void SplitAllocation()
        {
            ShowInstWindow<Splitallocation>();
        }

        public void OpenOtherTerminalPositionScreen()
        {
            ShowInstWindow<OtherTerminalPosition>();
        }

        public void OpenNewsWindow(object obj)
        {
            ShowInstWindow<NewsWindow>();
        }

        public void AdminRegistrationclick(object obj)
        {
            ShowInstWindow<AddEditDealerTraderRegistrationView>();
        }
        #endregion

        #region Institution menu commands
        private static RelayCommand InstCommand(ref RelayCommand field, Action open)
        {
            return field ?? (field = new RelayCommand(e => open()));
        }

        private RelayCommand _InstructionAcknowledgementCommand, _InstructionCommand, _ParentInstructionCommand,
            _SplitInstructionCommand, _ParentSplitInstructionCommand, _InstructionTradeCommand, _OtherTerminalPositionCommand,
            _OpenChatWindowCommand, _CreateDealerTraderCommand, _AdminRegistrationCommand, _BrokerEmpanelmentCommand,
            _DealerTraderCommand, _AllDealerTraderCommand, _BrokerLimitSettingsCommand, _InstAccessRightsCommand,
            _INSTFileSettingsCommand, _DoNotShowSettingCommand, _GenerateCustomReportCommand, _CustomReportCommand,
            _BrokerLimitsCommand, _InstructionSummaryReportCommand, _ParentSplitReportCommand, _InstructionReportCommand,
            _AllocationReportCommand, _DealerInstructionReportCommand, _MISReportsCommand, _ViewTransactionCommand,
            _NewsWindowCommand, _InstituteSettingCommand;

        public ICommand InstructionAcknowledgementCommand => InstCommand(ref _InstructionAcknowledgementCommand, AcknowledgeScreen);
        public ICommand InstructionCommand => InstCommand(ref _InstructionCommand, InstructionScreen);
        public ICommand ParentInstructionCommand => InstCommand(ref _ParentInstructionCommand, () => ShowInstWindow<InstitutionParentInstructionView>());
        public ICommand SplitInstructionCommand => InstCommand(ref _SplitInstructionCommand, () => ShowInstWindow<InstitutionSplitInstructionView>());
        public ICommand ParentSplitInstructionCommand => InstCommand(ref _ParentSplitInstructionCommand, () => ShowInstWindow<InstitutionParentSplitInstructionView>());
        public ICommand InstructionTradeCommand => InstCommand(ref _InstructionTradeCommand, () => ShowInstWindow<InstructionTradesView>());
        public ICommand OtherTerminalPositionCommand => InstCommand(ref _OtherTerminalPositionCommand, OpenOtherTerminalPositionScreen);
        public ICommand OpenChatWindowCommand => InstCommand(ref _OpenChatWindowCommand, ChatWindow);
        public ICommand CreateDealerTraderCommand => InstCommand(ref _CreateDealerTraderCommand, () => ShowInstWindow<AddEditDealerTraderRegistrationView>());
        public ICommand AdminRegistrationCommand => InstCommand(ref _AdminRegistrationCommand, () => AdminRegistrationclick(null));
        public ICommand BrokerEmpanelmentCommand => InstCommand(ref _BrokerEmpanelmentCommand, () => ShowInstWindow<BrokerEmpanelmentView>());
        public ICommand DealerTraderCommand => InstCommand(ref _DealerTraderCommand, () => ShowInstWindow<DealerTraderView>());
        public ICommand AllDealerTraderCommand => InstCommand(ref _AllDealerTraderCommand, () => ShowInstWindow<AllDealersView>());
        public ICommand BrokerLimitSettingsCommand => InstCommand(ref _BrokerLimitSettingsCommand, () => ShowInstWindow<LimitManagementView>());
        public ICommand InstAccessRightsCommand => InstCommand(ref _InstAccessRightsCommand, () => ShowInstWindow<InstitutionAccessRights>());
        public ICommand INSTFileSettingsCommand => InstCommand(ref _INSTFileSettingsCommand, () => ShowInstWindow<InstFileSettings>());
        public ICommand DoNotShowSettingCommand => InstCommand(ref _DoNotShowSettingCommand, () => ShowInstWindow<DoNotShowSetting>());
        public ICommand GenerateCustomReportCommand => InstCommand(ref _GenerateCustomReportCommand, () => ShowInstWindow<GenerateCustomReport>());
        public ICommand CustomReportCommand => InstCommand(ref _CustomReportCommand, () => ShowInstWindow<UserCustomReports>());
        public ICommand BrokerLimitsCommand => InstCommand(ref _BrokerLimitsCommand, () => ShowInstWindow<BrokerLimits>());
        public ICommand InstructionSummaryReportCommand => InstCommand(ref _InstructionSummaryReportCommand, () => ShowInstWindow<InstSummaryInstructionReport>());
        public ICommand ParentSplitReportCommand => InstCommand(ref _ParentSplitReportCommand, () => ShowInstWindow<ParentSplitReport>());
        public ICommand InstructionReportCommand => InstCommand(ref _InstructionReportCommand, () => ShowInstWindow<InstructionReportView>());
        public ICommand AllocationReportCommand => InstCommand(ref _AllocationReportCommand, () => ShowInstWindow<AllocationReport>());
        public ICommand DealerInstructionReportCommand => InstCommand(ref _DealerInstructionReportCommand, () => ShowInstWindow<InstructionReportView>());
        public ICommand MISReportsCommand => InstCommand(ref _MISReportsCommand, () => ShowInstWindow<MISReports>());
        public ICommand ViewTransactionCommand => InstCommand(ref _ViewTransactionCommand, () => ShowInstWindow<ViewTransaction>());
        public ICommand NewsWindowCommand => InstCommand(ref _NewsWindowCommand, () => OpenNewsWindow(null));
        public ICommand InstituteSettingCommand => InstCommand(ref _InstituteSettingCommand, () => ShowInstWindow<InstituteSettingView>());
        #endregion
    }
}
