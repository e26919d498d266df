using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.Processor.INST;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.Tests.Servers;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Institution;
using CommonFrontEnd.ViewModel.PersonalDownload;
using Xunit;

namespace CommonFrontEnd.Tests.Institution
{
    /// <summary>
    /// An institution terminal against the stand-in: the institution's admin and dealer of its
    /// shipped users file (beside ServerSession's broker 1001), the dealer registered, a user
    /// logged on from the login screen (INSTLogonScreenTests.LogOnFromTheScreen) and the logon's
    /// personal download landed. Here the logon stops where it makes the download's window
    /// (INSTAuthenticationProcessor.InstitutionPersonalDownload, a Window needs user32), before
    /// the thread of the download starts, so LogOn runs what that thread runs
    /// (PersonalDownloadVM.QueryINSTPersonalDownload). The institution's memories start empty
    /// and everything the logon and its download change is put back on Dispose.
    /// </summary>
    internal sealed class InstitutionTerminal : IDisposable
    {
        // Parent Info is for instructions of institutions, whose member ids start at 50000; the
        // stand-in's users file ships its admin and dealer.
        public const int Institution = 50000, Admin = 0, Dealer = 301, Broker = 1001, BrokerTrader = 1;
        public readonly ServerSession Session;
        public readonly INSTLogonScreenTests.Restore Restore;

        public InstitutionTerminal(params string[] moreUsers)
        {
            Restore = INSTLogonScreenTests.KeepState();
            MainWindowVM main = MainWindowVM.GetInstance;
            Keep(main.DealerMemory);
            Keep(main.TraderMemory);
            Keep(main.BrokerEmpanelmentMemory);
            Keep(main.ParentInstructionMemory);
            Keep(main.SplitInstructionMemory);
            Keep(main.ParentIDSplitIDpairMemory);
            Keep(main.ChatDictionary);
            Keep(main.ChatList);
            Keep(MasterSharedMemory.MemberTraderListForTradeRequestBackup);
            foreach (IList<UserChatModel> contacts in new IList<UserChatModel>[] { ChatWindowVM.UsersList, ChatWindowVM.UsersTempList, ChatWindowVM.OriginalUsersList, ChatWindowVM.InstrAcceptedUsersList, ChatWindowVM.AcceptedInstrUsers })
                Keep(contacts);
            Keep(main.InstructionMemory);
            Keep(main.AcknowledgeInstructionMemory);
            Keep(main.OtherTerminalInstructionMemory);
            Keep(main.OtherTerminalPositionDictionary);
            Keep(main.MappedDealersTraders);
            Keep(MasterSharedMemory.CustomReportList);
            Keep(NewsWindowVM.InstNewsCollection);
            Keep(InstitutionAccessRightsViewModel.lstDisplayInstRights);
            Keep(InstitutionAccessRightsViewModel.lstCopyTempDisplayInstRights);
            foreach (string flag in new[] { "ParentInstructionManualAddUpdateDeleteFlag", "SplitInstructionManualAddUpdateDeleteFlag", "ParentInstructionFileUploadFlag", "InstructionRecallFlag" })
                Restore.Static(typeof(MemoryManager), flag);
            foreach (string field in new[] { "_ButtonAllocationVisibility", "_ButtonDeleteVisibility", "_getinstance" })
                Restore.Static(typeof(InstitutionParentSplitInstructionViewModel), field);
            foreach (string field in new[] { "IscallfromParentSplitinfo", "IsCallFromAllocationReport", "DealerAddUpdateRight", "IsActiveDealer" })
                Restore.Static(typeof(MainWindowVM), field);
            Restore.Static(typeof(AllocationVM), "objAllocationDict");
            Restore.Static(typeof(SplitAllocationVM), "objFullListDict");
            Restore.Static(typeof(ParentInfoDetailsVM), "_ParentInfoList");
            Restore.Static(typeof(BrokerEmpanelmentVM), "_getinstance");
            Restore.Static(typeof(NewsWindowVM), "_getinstance");
            Restore.Static(typeof(ChatWindowVM), "_getinstance");
            // The windows the download refreshes, as they stand when open (their constructors look
            // for their windows).
            BrokerEmpanelmentVM._getinstance = WithoutWindow<BrokerEmpanelmentVM>();
            ChatWindowVM._getinstance = WithoutWindow<ChatWindowVM>();
            AllocationVM.objAllocationDict = null;
            Session = new ServerSession(File.ReadLines("users.txt").Where(u => u.StartsWith(Institution + ",")).Concat(moreUsers).ToArray());
            Registered(Dealer, "Dealer " + Dealer);
        }

        /// <summary>A user of the institution as its admin registered it (4014) before.</summary>
        public void Registered(int dealerID, string name)
        {
            Session.Server.Registrations[Tuple.Create(Institution, dealerID)] = new EInstDealerRegistrationRequest
            {
                MemberID = Institution, DealerID = dealerID, DealerName = name, ShortName = name.Substring(0, 2), InstName = "Institution " + Institution, UserStatus = 1, UserType = 4, Role = 0,
                Branch = "", EmailID = "", PriMobileNo = "", SecondaryMobNo = "", ConnIP1 = "", ConnIP2 = "", InternalID = "", UserRights = "", SebiRegNo = "",
            };
        }

        /// <summary>A view model as its window makes it: its constructor looks for the window.</summary>
        public static T WithoutWindow<T>()
        {
            return (T)RuntimeHelpers.GetUninitializedObject(typeof(T));
        }

        private void Keep<K, V>(Dictionary<K, V> memory)
        {
            List<KeyValuePair<K, V>> kept = memory.ToList();
            memory.Clear();
            Restore.Do(() => { memory.Clear(); kept.ForEach(e => memory[e.Key] = e.Value); });
        }

        private void Keep<T>(IList<T> memory)
        {
            List<T> kept = memory.ToList();
            memory.Clear();
            Restore.Do(() => { memory.Clear(); kept.ForEach(memory.Add); });
        }

        /// <summary>
        /// The user (0 the admin, else a dealer) logs on from the screen, and the logon's download
        /// lands: its last reply is the allocations' (4061), whose processor makes the allocation
        /// window's memory.
        /// </summary>
        public EAuthenticationINSTResponse LogOn(int trader = Dealer)
        {
            EAuthenticationINSTResponse reply = INSTLogonScreenTests.LogOnFromTheScreen(Session, Institution, trader, trader == Admin ? "Admin@123" : "Deal@123");
            Assert.Equal(0, reply.ReplyCode);
            Assert.True(INSTAuthenticationProcessor.InstPersonalDLoad);
            AllocationVM.objAllocationDict = null;
            PersonalDownloadVM.QueryINSTPersonalDownload();
            Assert.True(ServerSession.Eventually(() => AllocationVM.objAllocationDict != null));
            return reply;
        }

        public void Dispose()
        {
            Session.Dispose();
            Restore.Dispose();
        }
    }
}
