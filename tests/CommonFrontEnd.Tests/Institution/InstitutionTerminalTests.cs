using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.Tests.Common;
using CommonFrontEnd.Tests.Servers;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Institution;
using Xunit;

namespace CommonFrontEnd.Tests.Institution
{
    /// <summary>
    /// What an institution terminal has after a logon from the login screen and its personal
    /// download against the stand-in: its brokers, the rights of its user, its instructions and
    /// their allocations, and the buttons that ask the server for an instruction's versions.
    /// </summary>
    [Collection("Servers")]
    public class InstitutionTerminalTests
    {
        private const int Institution = InstitutionTerminal.Institution, Dealer = InstitutionTerminal.Dealer, Broker = InstitutionTerminal.Broker;

        private static T WithoutWindow<T>()
        {
            return InstitutionTerminal.WithoutWindow<T>();
        }

        /// <summary>Rights of the stand-in's dealer, as its admin stored them (4028): all of Enumerations.AccessRights.</summary>
        private static void GrantEveryRight(InstitutionTerminal terminal)
        {
            terminal.Session.Server.Rights[Tuple.Create(Institution, Dealer)] = (1 << Enum.GetValues(typeof(Enumerations.AccessRights)).Length) - 1;
        }

        [Fact]
        public void TheBrokersComeWithTheLogonToTheSplitFormTheBrokersListAndTheBrokerFile()
        {
            using (var terminal = new InstitutionTerminal())
            {
                terminal.LogOn();

                InstitutionSplitInstructionViewModel form = InstitutionSplitInstructionViewModel.GetInstance;
                form.LoadMemberTraderList();
                Assert.Equal(new[] { Broker }, form.MemberNameList.Select(b => b.BrokerId).ToArray());
                Assert.Equal("Member 1001", form.MemberNameList.Single().BrokerName);
                var brokers = WithoutWindow<AllTradersViewModel>();
                brokers.LoadTraderList();
                Assert.Equal(new[] { Broker }, brokers.AvailableTraderList.Select(t => t.UserMemberId).ToArray());
                // The institution's own users are its dealers.
                Assert.Equal(new[] { Institution * 10000, Institution * 10000 + Dealer }, MainWindowVM.GetInstance.DealerMemory.Keys.OrderBy(k => k).ToArray());

                // A broker file names brokers by SEBI registration: the broker's goes out with its
                // ID, one no broker has is an error.
                string file = Path.Combine(Path.GetTempPath(), "Brokers-" + Guid.NewGuid().ToString("N") + ".csv");
                File.WriteAllLines(file, new[] { "SAP Broker,SEBI RegNo,Broker Name,Ord,Exch", "ALPHA,INZ000001001,Alpha Broking,1,ZALVITRO", "OMEGA,INZ000009999,Omega Broking,2,ZALVITRO" });
                try
                {
                    BrokerEmpanelmentModel row = BrokerEmpanelmentVM.ReadCSVFile(file).Single();
                    Assert.Equal(Broker, row.BrokerId);
                    Assert.Equal("ALPHA", row.BrokerEmpanelShortName);
                    Assert.Contains(BrokerEmpanelmentVM.ErrorCollection, e => e.Contains("INZ000009999"));
                }
                finally
                {
                    File.Delete(file);
                }
            }
        }

        /// <summary>
        /// The rights the admin stored for the dealer reach the workspace's buttons at its logon:
        /// none, none shown; each right its own (the allocation right only the allocation button),
        /// heard by the buttons' bindings of the workspace's statics.
        /// </summary>
        [Fact]
        public void TheDealersRightsAtLogonShowTheWorkspacesButtons()
        {
            using (var terminal = new InstitutionTerminal())
            {
                terminal.LogOn();
                Assert.False(MemoryManager.ParentInstructionManualAddUpdateDeleteFlag || MemoryManager.SplitInstructionManualAddUpdateDeleteFlag || MemoryManager.ParentInstructionFileUploadFlag
                    || MemoryManager.InstructionRecallFlag || InstitutionParentSplitInstructionViewModel.ButtonDeleteVisibility || InstitutionParentSplitInstructionViewModel.ButtonAllocationVisibility);
                // The split form's New Parent is refused.
                InstitutionSplitInstructionViewModel form = InstitutionSplitInstructionViewModel.GetInstance;
                form.SelectedParentInstructionId = form.newParentInstructionConstant;
                form.SubmitCommand.Execute(null);
                Assert.Equal("Add New Parent is not allowed by your Admin.", form.ReplyMessage);

                terminal.Session.Server.Rights[Tuple.Create(Institution, Dealer)] = 1 << (int)Enumerations.AccessRights.Allocation;
                using (var buttons = new StaticBinding(typeof(InstitutionParentSplitInstructionViewModel)))
                {
                    terminal.LogOn();
                    Assert.Equal(true, buttons.Last(nameof(InstitutionParentSplitInstructionViewModel.ButtonAllocationVisibility)));
                    Assert.Equal(false, buttons.Last(nameof(InstitutionParentSplitInstructionViewModel.ButtonDeleteVisibility)));
                }
                Assert.False(MemoryManager.ParentInstructionManualAddUpdateDeleteFlag || MemoryManager.SplitInstructionManualAddUpdateDeleteFlag || InstitutionParentSplitInstructionViewModel.ButtonDeleteVisibility);

                GrantEveryRight(terminal);
                terminal.LogOn();
                // New Parent passes the right and stops at the next check, the broker master's
                // upload, whose message box can't show here.
                form.ReplyMessage = string.Empty;
                Assert.NotNull(Record.Exception(() => form.SubmitCommand.Execute(null)));
                Assert.Equal(string.Empty, form.ReplyMessage);
                form.SelectedParentInstructionId = null;
                Assert.True(MemoryManager.ParentInstructionManualAddUpdateDeleteFlag && MemoryManager.SplitInstructionManualAddUpdateDeleteFlag && MemoryManager.ParentInstructionFileUploadFlag
                    && MemoryManager.InstructionRecallFlag && InstitutionParentSplitInstructionViewModel.ButtonDeleteVisibility);
                // The rights window lists them ticked.
                new InstitutionAccessRightsViewModel();
                Assert.All(InstitutionAccessRightsViewModel.lstDisplayInstRights, r => Assert.True(r.LstInstRightIsChecked));
            }
        }

        /// <summary>
        /// Parent Info (its window can't open here: the workspace's command stops at the lookup of
        /// it, after its request) lists the parent's versions in the list its window binds (the
        /// window's constructor binds the list, then makes its view model, which makes a new one),
        /// and the button is on again.
        /// </summary>
        [Fact]
        public void ParentInfoListsTheParentsVersionsAndComesOnAgain()
        {
            using (var terminal = new InstitutionTerminal())
            {
                GrantEveryRight(terminal);
                terminal.LogOn();
                int parentID = InstructionJobTests.NewParent(terminal.Session, "1000");
                InstitutionParentInstructionViewModel form = InstitutionParentInstructionViewModel.GetInstance;
                form.IsUpdateParentInstruction = true;
                form.SelectedParentInstructionId = parentID;
                form.Quantity = "1200";
                Assert.True(form.Submit(), form.ReplyMessage);
                Assert.Equal(0, terminal.Session.Next<EInstituteParentInstructionResponse>(4031).ReplyCode);
                form.Clear();

                var workspace = WithoutWindow<InstitutionParentSplitInstructionViewModel>();
                InstitutionParentSplitInstructionViewModel._getinstance = workspace;
                workspace.SelectedParentInstruction = MainWindowVM.GetInstance.ParentInstructionMemory[parentID];
                workspace.SelectedParentInstructionList = new System.Collections.Generic.List<ParentInstructionModel> { workspace.SelectedParentInstruction };
                StaticBinding grid = null;
                ServerSession.OnWindowThread(() =>
                {
                    Assert.Throws<NullReferenceException>(() => workspace.ParentInfoCommand.Execute(null));
                    Assert.False(workspace.IsParentInfoEnabled);
                    grid = new StaticBinding(typeof(ParentInfoDetailsVM));
                    new ParentInfoDetailsVM();
                });

                using (grid)
                {
                    Assert.True(ServerSession.Eventually(() => workspace.IsParentInfoEnabled));
                    var rows = (ObservableCollection<ParentInstructionModel>)grid.Last(nameof(ParentInfoDetailsVM.ParentInfoList));
                    Assert.Equal(new[] { "Add", "Update" }, rows.Select(p => p.InstructionStatus).ToArray());
                    Assert.Equal(new[] { "1000", "1200" }, rows.Select(p => p.Quantity).ToArray());
                }
                Assert.Equal("1200", MainWindowVM.GetInstance.ParentInstructionMemory[parentID].Quantity);
            }
        }

        /// <summary>
        /// Split Info, first used in the session: the workspace's command asks for the split's
        /// versions and stops at the lookup of its window; the window's grid, bound to the null
        /// list, hears the list its view model's constructor makes (made here as the window
        /// makes it), and the reply's versions go into that list.
        /// </summary>
        [Fact]
        public void SplitInfosGridHearsTheListItsViewModelMakesWhichTheReplyFills()
        {
            using (var terminal = new InstitutionTerminal())
            using (var grid = new StaticBinding(typeof(SplitInfoDetailsVM)))
            {
                terminal.Restore.Static(typeof(SplitInfoDetailsVM), "_SplitInfoList");
                GrantEveryRight(terminal);
                terminal.LogOn();
                int splitID = InstructionJobTests.SendSplit(terminal.Session, InstructionJobTests.NewParent(terminal.Session, "1000"), "400").SplitInstructionID;
                var workspace = WithoutWindow<InstitutionParentSplitInstructionViewModel>();
                InstitutionParentSplitInstructionViewModel._getinstance = workspace;
                workspace.SelectedSplitInstruction = MainWindowVM.GetInstance.SplitInstructionMemory[splitID];
                ServerSession.OnWindowThread(() =>
                {
                    Assert.Throws<NullReferenceException>(() => workspace.SplitInfoCommand.Execute(null));
                    new SplitInfoDetailsVM();
                });

                var list = (ObservableCollection<MainInstructionModel>)grid.Last("SplitInfoList");
                Assert.True(ServerSession.Eventually(() => workspace.IsSplitInfoEnabled));
                Assert.Equal(new[] { splitID }, list.Select(s => s.SplitInstructionID).ToArray());
                Assert.Equal("Add", list.Single().RequestType);
            }
        }

        /// <summary>
        /// A parent, its split and their scheme allocations made in one session come back with
        /// the next logon's download, and the allocation report lists the parent's.
        /// </summary>
        [Fact]
        public void TheInstructionsAndTheirAllocationsComeBackWithTheNextLogon()
        {
            using (var terminal = new InstitutionTerminal())
            {
                GrantEveryRight(terminal);
                terminal.LogOn();
                int parentID = InstructionJobTests.NewParent(terminal.Session, "1000");
                MainInstructionModel split = InstructionJobTests.SendSplit(terminal.Session, parentID, "400");
                Processor.INST.INSTAuthenticationProcessor.ProcessInstitueParentAllocationRequest(new ParentInstructionModel { ParentInstructionID = parentID, SchemeName = "SCHEME1", AbsoluteQuantity = "600", AUDFlag = "A" }, null, null, "P");
                Assert.Equal(0, terminal.Session.Next<EOTParentAllocationResponse>(4051).ReplyCode);

                MainWindowVM.GetInstance.ParentInstructionMemory.Clear();
                MainWindowVM.GetInstance.SplitInstructionMemory.Clear();
                MainWindowVM.GetInstance.ParentIDSplitIDpairMemory.Clear();
                terminal.LogOn();

                ParentInstructionModel parent = MainWindowVM.GetInstance.ParentInstructionMemory[parentID];
                Assert.Equal("1000", parent.Quantity);
                Assert.Equal("600", parent.PendingQuantity);
                Assert.Equal("2500.00", parent.ConditionPrice);
                MainInstructionModel kept = MainWindowVM.GetInstance.SplitInstructionMemory[split.SplitInstructionID];
                Assert.Equal("400", kept.SplitQuantity);
                Assert.Equal(Broker, kept.MemberID);
                Assert.Equal(new[] { split.SplitInstructionID }, MainWindowVM.GetInstance.ParentIDSplitIDpairMemory[parentID].ToArray());

                var report = WithoutWindow<AllocationReportVM>();
                report.AllocationReportList = new ObservableCollection<AllocationReportModel>();
                report.ParentID = true;
                AllocationReportModel row = report.AllocationReportList.Single();
                Assert.Equal("SCHEME1", row.SchemeName);
                Assert.Equal("600", row.AllocationQuantity);
                Assert.Equal("1000", row.ParentQuantity);
            }
        }

        /// <summary>
        /// The chat window's view model takes the users' view source from its window
        /// (ChatWindowVM.Initialize: FindResource("MyItemsViewSource")), which can't be made here:
        /// the shipped window holds that resource.
        /// </summary>
        [Fact]
        public void TheChatWindowHoldsTheViewSourceItsViewModelReads()
        {
            string repository = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(repository, "CommonFrontEnd.slnx")))
                repository = Path.GetDirectoryName(repository);
            XElement chat = XElement.Load(Path.Combine(repository, "001_CommonFrontEnd/src/View/ChatWindow.xaml"));
            XNamespace x = "http://schemas.microsoft.com/winfx/2006/xaml";
            Assert.Contains(chat.Elements(chat.Name.Namespace + "Window.Resources").Elements(chat.Name.Namespace + "CollectionViewSource"), r => (string)r.Attribute(x + "Key") == "MyItemsViewSource");
        }
    }
}
