using CommonFrontEnd.Global;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.ViewModel.Institution;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace CommonFrontEnd.ViewModel
{
    /// <summary>
    /// The institution's memories (instructions, dealers and traders, brokers, chat), its
    /// events, the visibility of its menus and the transaction log conversion.
    /// </summary>
    public partial class MainWindowVM
    {
        #region Institution memories
        /// <summary>Split instructions received or accepted on the broker side, by split ID.</summary>
        public Dictionary<int, MainInstructionModel> InstructionMemory = new Dictionary<int, MainInstructionModel>();
        /// <summary>Split instructions made on the institution side, by split ID.</summary>
        public Dictionary<int, MainInstructionModel> SplitInstructionMemory = new Dictionary<int, MainInstructionModel>();
        /// <summary>Parent instructions, by parent ID.</summary>
        public Dictionary<int, ParentInstructionModel> ParentInstructionMemory = new Dictionary<int, ParentInstructionModel>();
        /// <summary>Split instructions still waiting for the broker's accept or reject, by split ID.</summary>
        public Dictionary<int, MainInstructionModel> AcknowledgeInstructionMemory = new Dictionary<int, MainInstructionModel>();
        /// <summary>Instructions handed over to another terminal, by split ID.</summary>
        public Dictionary<int, MainInstructionModel> OtherTerminalInstructionMemory = new Dictionary<int, MainInstructionModel>();
        /// <summary>Other-terminal positions, keyed "splitID_n".</summary>
        public Dictionary<string, OTPositionModel> OtherTerminalPositionDictionary = new Dictionary<string, OTPositionModel>();
        /// <summary>The split IDs of each parent ID.</summary>
        public Dictionary<int, List<int>> ParentIDSplitIDpairMemory = new Dictionary<int, List<int>>();
        /// <summary>Split IDs answered while the parent screen was busy, worked off in order.</summary>
        public Queue<int> TempSplitInstructionMemory = new Queue<int>();
        /// <summary>Instructions whose transmitted quantity changed, saved to the day's binary file.</summary>
        public Dictionary<int, MainInstructionModel> TempTransmittedQtyInstructionMemory = new Dictionary<int, MainInstructionModel>();
        /// <summary>Split IDs with an order slicing running.</summary>
        public List<int> OrderSlicingInstructionIdentifiers = new List<int>();

        /// <summary>Dealers of the institution, by identifier (institution * 10000 + dealer).</summary>
        public Dictionary<int, DealerTraderModel> DealerMemory = new Dictionary<int, DealerTraderModel>();
        /// <summary>Traders (brokers) of the institution, by identifier.</summary>
        public Dictionary<int, DealerTraderModel> TraderMemory = new Dictionary<int, DealerTraderModel>();
        /// <summary>Session IDs of the dealers or traders mapped to the user logged in.</summary>
        public List<int> MappedDealersTraders = new List<int>();
        /// <summary>Empanelled brokers, by member and trader key.</summary>
        public Dictionary<long, BrokerEmpanelmentModel> BrokerEmpanelmentMemory = new Dictionary<long, BrokerEmpanelmentModel>();

        /// <summary>Chat messages by conversation ("source_target").</summary>
        public Dictionary<string, List<ChatWindowModel>> ChatDictionary = new Dictionary<string, List<ChatWindowModel>>();
        /// <summary>Every chat message of the session.</summary>
        public List<ChatWindowModel> ChatList = new List<ChatWindowModel>();

        public string BOWuserid { get; set; }
        public int AutoInstRequestCount { get; set; }
        public static int dummySplitInstructionIdCount;
        public static bool IsCallFromAllocationReport;
        public static bool AllocationReportEnabled;
        public static bool IscallfromParentSplitinfo;
        public static bool GenerateInstCloseReqflag;
        public static bool IsSplitInstructionEnabled = true;
        public static bool IsActiveDealer;
        public static bool DealerAddUpdateRight;
        /// <summary>Lets the split auto-recall loop wait until a recall reply came in.</summary>
        public static AutoResetEvent AutoRecallThread = new AutoResetEvent(false);
        /// <summary>Guards TempSplitInstructionMemory, shared by the reply and the auto-recall loop.</summary>
        public static readonly object RecallMemoryQueueLock = new object();
        #endregion

        #region Instruction events
        /// <summary>A split instruction came in for this broker to accept or reject.</summary>
        public static event Action<MainInstructionModel> OnSplitInstructionModelReceive;
        /// <summary>The server confirmed an accept or reject of the split instruction with this ID.</summary>
        public static event Action<int> OnSplitInstructionModelResponse;
        /// <summary>A split instruction was accepted and belongs in the instruction list.</summary>
        public static event Action<MainInstructionModel> OnSplitInstructionModelAcceptReceive;

        public static void RaiseSplitInstructionModelReceive(MainInstructionModel model)
        {
            OnSplitInstructionModelReceive?.Invoke(model);
        }

        public static void RaiseSplitInstructionModelResponse(int splitInstructionID)
        {
            OnSplitInstructionModelResponse?.Invoke(splitInstructionID);
        }

        public static void RaiseSplitInstructionModelAcceptReceive(MainInstructionModel model)
        {
            OnSplitInstructionModelAcceptReceive?.Invoke(model);
        }
        #endregion

        #region Institution menu visibility
        private static string _InstructionMenuVisibility = "Collapsed";
        private static string _InstitutionMenuVisibility = "Collapsed";
        public static string MenuItemAdminRegistrationvisiblity = "Collapsed";
        public static string MenuItemAddDealerTraderVisibility = "Collapsed";
        public static string MenuItemDealerTraderVisibility = "Collapsed";
        public static string OpenChatWindowvisiblity = "Collapsed";
        public static string DoNotShowSettingVisibility = "Collapsed";

        /// <summary>Broker-side items: acknowledge, instruction list, instruction trades, other terminal.</summary>
        public string InstructionMenuVisibility
        {
            get { return _InstructionMenuVisibility; }
            set { _InstructionMenuVisibility = value; NotifyPropertyChanged("InstructionMenuVisibility"); }
        }

        /// <summary>Institution-side items: parent and split instructions, reports, user management.</summary>
        public string InstitutionMenuVisibility
        {
            get { return _InstitutionMenuVisibility; }
            set { _InstitutionMenuVisibility = value; NotifyPropertyChanged("InstitutionMenuVisibility"); }
        }

        public string MenuItemAdminRegistrationVisibilityBinding => MenuItemAdminRegistrationvisiblity;
        public string MenuItemAddDealerTraderVisibilityBinding => MenuItemAddDealerTraderVisibility;
        public string MenuItemDealerTraderVisibilityBinding => MenuItemDealerTraderVisibility;
        public string OpenChatWindowVisibilityBinding => OpenChatWindowvisiblity;
        public string DoNotShowSettingVisibilityBinding => DoNotShowSettingVisibility;

        /// <summary>
        /// Shows the institution menus by the kind of terminal logged in: the institution's
        /// terminal gets the parent/split, report and user management items, its administrator the
        /// dealer registration and management in them; a broker logged in to the trading server
        /// gets the instruction list and acknowledge.
        /// </summary>
        public void UpdateInstMenuItem()
        {
            UtilityLoginDetails login = UtilityLoginDetails.GETInstance;
            bool instTerminal = login.IsInstTerminal;
            bool instAdmin = instTerminal && string.Equals(login.Role, Common.Enumerations.Role.InstAdmin.ToString(), StringComparison.OrdinalIgnoreCase);

            InstitutionMenuVisibility = instTerminal ? "Visible" : "Collapsed";
            InstructionMenuVisibility = instTerminal ? "Collapsed" : "Visible";
            OpenChatWindowvisiblity = instAdmin ? "Collapsed" : "Visible";
            DoNotShowSettingVisibility = instAdmin ? "Visible" : "Collapsed";
            if (instAdmin)
            {
                MenuItemAdminRegistrationvisiblity = "Visible";
                MenuItemAddDealerTraderVisibility = "Visible";
                MenuItemDealerTraderVisibility = "Visible";
            }
            NotifyPropertyChanged(string.Empty);
        }

        /// <summary>
        /// Applies DealerAddUpdateRight (the file settings' download sets it): dealer management
        /// goes with the admin's registration item while the right is given.
        /// </summary>
        public void IntializeRightsForInstMenuItem()
        {
            string dealerManagement = DealerAddUpdateRight ? MenuItemAdminRegistrationvisiblity : "Collapsed";
            MenuItemAddDealerTraderVisibility = dealerManagement;
            MenuItemDealerTraderVisibility = dealerManagement;
            NotifyPropertyChanged(string.Empty);
        }
        #endregion

        #region Transaction log
        /// <summary>
        /// Converts a day's log (one JSON record a line, MainWindowVM.WriteLogFiles) into a table
        /// beside it: a header of the fields met and a line a record, separated by the separator
        /// given ("," gives .csv, "|" gives .txt). Returns the file written, or null.
        /// </summary>
        public static string Readlogfiles(string fileName, string separator)
        {
            if (string.IsNullOrEmpty(fileName) || !System.IO.File.Exists(fileName))
                return null;
            List<Newtonsoft.Json.Linq.JObject> records = new List<Newtonsoft.Json.Linq.JObject>();
            List<string> columns = new List<string>();
            foreach (string line in System.IO.File.ReadLines(fileName))
            {
                if (string.IsNullOrWhiteSpace(line))
                    continue;
                Newtonsoft.Json.Linq.JObject record;
                try
                {
                    record = Newtonsoft.Json.Linq.JObject.Parse(line);
                }
                catch (Newtonsoft.Json.JsonReaderException)
                {
                    continue;
                }
                records.Add(record);
                foreach (Newtonsoft.Json.Linq.JProperty property in record.Properties())
                {
                    if (!columns.Contains(property.Name))
                        columns.Add(property.Name);
                }
            }
            string output = System.IO.Path.ChangeExtension(fileName, separator == "," ? ".csv" : ".txt");
            using (System.IO.StreamWriter writer = new System.IO.StreamWriter(output, false))
            {
                writer.WriteLine(string.Join(separator, columns));
                foreach (Newtonsoft.Json.Linq.JObject record in records)
                {
                    writer.WriteLine(string.Join(separator, columns.Select(c =>
                    {
                        Newtonsoft.Json.Linq.JToken value = record[c];
                        string text = value == null || value.Type == Newtonsoft.Json.Linq.JTokenType.Null ? string.Empty : value.ToString(Newtonsoft.Json.Formatting.None).Trim('"');
                        return text.Replace(separator, " ").Replace("\r", " ").Replace("\n", " ");
                    })));
                }
            }
            return output;
        }
        #endregion

        private string _INSTConnectionStatus;
        /// <summary>Whether the institution session is up, as the news window last saw it.</summary>
        public string INSTConnectionStatus
        {
            get { return _INSTConnectionStatus; }
            set { _INSTConnectionStatus = value; NotifyPropertyChanged("INSTConnectionStatus"); }
        }

        /// <summary>Shows the institution session's state and the menus that go with it.</summary>
        public void SetStatus(bool instLoggedIn)
        {
            INSTConnectionStatus = instLoggedIn ? "INST Connected" : "INST Disconnected";
            UpdateInstMenuItem();
        }
    }
}
