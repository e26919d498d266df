/*
 * Opens the institution's windows from its menu commands. Each ICommand property builds its
 * RelayCommand once through InstCommand and keeps it in its own backing field. When executed, a
 * command calls one of the opener methods here or ShowWindow for a single view type, so a command
 * and a direct call to an opener open the window the same way. The parent/split, dealer
 * instruction and MIS report commands go through their view models' OpenWindow instead.
 */
using CommonFrontEnd.View;
using CommonFrontEnd.View.Institution;
using CommonFrontEnd.View.OtherTerminal;
using CommonFrontEnd.View.Settings;
using CommonFrontEnd.ViewModel.Institution;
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
        public void ChatWindow()
        {
            ShowWindow<ChatWindow>();
        }

        public void InstructionScreen()
        {
            // The value ShowWindow returns for the instruction list view is handed to refresh on
            // the list's shared view model, so opening and refreshing happen in one step; no other
            // opener here uses ShowWindow's result.
            InstitutionInstructionListViewModel.GetInstance.refresh(ShowWindow<InstitutionInstructionListView>());
        }

        public void AcknowledgeScreen()
        {
            ShowWindow<InstitutionInstructionListAcknowledgeView>();
        }

        public void TransmittedWindow()
        {
            ShowWindow<ReleaseTransmittedQuantity>();
        }

        public void Allocation()
        {
            ShowWindow<AllocationScreen>();
        }

        public void SplitAllocation()
        {
            ShowWindow<Splitallocation>();
        }

        public void OpenOtherTerminalPositionScreen()
        {
            ShowWindow<OtherTerminalPosition>();
        }

        public void OpenNewsWindow(object obj)
        {
            ShowWindow<NewsWindow>();
        }

        public void AdminRegistrationclick(object obj)
        {
            ShowWindow<AddEditDealerTraderRegistrationView>();
        }
        #endregion

        #region Institution menu commands
        /// <summary>
        /// The command is created in the caller's backing field, which is passed by ref so the
        /// assignment lands in that field. The first read stores a RelayCommand that runs open and
        /// ignores the command parameter. Later reads return that stored instance, and the open
        /// delegate they pass is not used. A field that is still null gets filled on the next read.
        /// </summary>
        private static RelayCommand InstCommand(ref RelayCommand field, Action open)
        {
            return field ?? (field = new RelayCommand(e => open()));
        }

        /// <summary>
        /// There is one backing field per command below, and each stays null until its property is
        /// first read.
        /// </summary>
        private RelayCommand _InstructionAcknowledgementCommand, _InstructionCommand, _ParentInstructionCommand,
            _SplitInstructionCommand, _ParentSplitInstructionCommand, _InstructionTradeCommand, _OtherTerminalPositionCommand,
            _OpenChatWindowCommand, _CreateDealerTraderCommand, _AdminRegistrationCommand, _BrokerEmpanelmentCommand,
            _DealerTraderCommand, _AllDealerTraderCommand, _BrokerLimitSettingsCommand, _InstAccessRightsCommand,
            _INSTFileSettingsCommand, _DoNotShowSettingCommand, _GenerateCustomReportCommand, _CustomReportCommand,
            _BrokerLimitsCommand, _InstructionSummaryReportCommand, _ParentSplitReportCommand, _InstructionReportCommand,
            _AllocationReportCommand, _DealerInstructionReportCommand, _MISReportsCommand, _ViewTransactionCommand,
            _NewsWindowCommand, _InstituteSettingCommand;

        /// <summary>
        /// The properties are typed ICommand, which is what WPF command bindings take, while the
        /// fields stay RelayCommand so InstCommand can fill them by ref.
        /// </summary>
        public ICommand InstructionAcknowledgementCommand => InstCommand(ref _InstructionAcknowledgementCommand, AcknowledgeScreen);
        public ICommand InstructionCommand => InstCommand(ref _InstructionCommand, InstructionScreen);
        public ICommand ParentInstructionCommand => InstCommand(ref _ParentInstructionCommand, () => ShowWindow<InstitutionParentInstructionView>());
        public ICommand SplitInstructionCommand => InstCommand(ref _SplitInstructionCommand, () => ShowWindow<InstitutionSplitInstructionView>());
        public ICommand ParentSplitInstructionCommand => InstCommand(ref _ParentSplitInstructionCommand, () => ShowWindow<InstitutionParentSplitInstructionView>());
        public ICommand InstructionTradeCommand => InstCommand(ref _InstructionTradeCommand, () => ShowWindow<InstructionTradesView>());
        public ICommand OtherTerminalPositionCommand => InstCommand(ref _OtherTerminalPositionCommand, OpenOtherTerminalPositionScreen);
        public ICommand OpenChatWindowCommand => InstCommand(ref _OpenChatWindowCommand, ChatWindow);
        public ICommand CreateDealerTraderCommand => InstCommand(ref _CreateDealerTraderCommand, () => ShowWindow<AddEditDealerTraderRegistrationView>());
        public ICommand AdminRegistrationCommand => InstCommand(ref _AdminRegistrationCommand, () => AdminRegistrationclick(null));
        public ICommand BrokerEmpanelmentCommand => InstCommand(ref _BrokerEmpanelmentCommand, () => ShowWindow<BrokerEmpanelmentView>());
        public ICommand DealerTraderCommand => InstCommand(ref _DealerTraderCommand, () => ShowWindow<DealerTraderView>());
        /// <summary>
        /// Opens both lists in order: the dealers' window first, then the traders' window.
        /// </summary>
        public ICommand AllDealerTraderCommand => InstCommand(ref _AllDealerTraderCommand, () => { ShowWindow<AllDealersView>(); ShowWindow<AllTradersView>(); });
        public ICommand BrokerLimitSettingsCommand => InstCommand(ref _BrokerLimitSettingsCommand, () => ShowWindow<LimitManagementView>());
        public ICommand InstAccessRightsCommand => InstCommand(ref _InstAccessRightsCommand, () => ShowWindow<InstitutionAccessRights>());
        public ICommand INSTFileSettingsCommand => InstCommand(ref _INSTFileSettingsCommand, () => ShowWindow<InstFileSettings>());
        public ICommand DoNotShowSettingCommand => InstCommand(ref _DoNotShowSettingCommand, () => ShowWindow<DoNotShowSetting>());
        public ICommand GenerateCustomReportCommand => InstCommand(ref _GenerateCustomReportCommand, () => ShowWindow<GenerateCustomReport>());
        public ICommand CustomReportCommand => InstCommand(ref _CustomReportCommand, () => ShowWindow<ReportColumnEditor>());
        public ICommand BrokerLimitsCommand => InstCommand(ref _BrokerLimitsCommand, () => ShowWindow<BrokerLimits>());
        public ICommand InstructionSummaryReportCommand => InstCommand(ref _InstructionSummaryReportCommand, () => ShowWindow<InstSummaryInstructionReport>());
        /// <summary>
        /// This command opens through the report view model's OpenWindow rather than ShowWindow
        /// with a view type, so that view model decides how the window is found or created.
        /// </summary>
        public ICommand ParentSplitReportCommand => InstCommand(ref _ParentSplitReportCommand, () => ParentSplitReportVM.GetInstance.OpenWindow());
        public ICommand InstructionReportCommand => InstCommand(ref _InstructionReportCommand, () => ShowWindow<InstructionReportView>());
        public ICommand AllocationReportCommand => InstCommand(ref _AllocationReportCommand, () => ShowWindow<AllocationReport>());
        public ICommand DealerInstructionReportCommand => InstCommand(ref _DealerInstructionReportCommand, () => ParentSplitReportVM.GetInstance.OpenWindow());
        public ICommand MISReportsCommand => InstCommand(ref _MISReportsCommand, () => MISReportsVM.GetInstance.OpenWindow());
        public ICommand ViewTransactionCommand => InstCommand(ref _ViewTransactionCommand, () => ShowWindow<ViewTransaction>());
        /// <summary>
        /// Goes through OpenNewsWindow, so the menu and a direct call share one opener.
        /// </summary>
        public ICommand NewsWindowCommand => InstCommand(ref _NewsWindowCommand, () => OpenNewsWindow(null));
        public ICommand InstituteSettingCommand => InstCommand(ref _InstituteSettingCommand, () => ShowWindow<InstituteSettingView>());
        #endregion
    }
}
