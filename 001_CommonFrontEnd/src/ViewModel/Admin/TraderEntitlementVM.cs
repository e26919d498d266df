/*
 * Manages the trader rows held in MasterSharedMemory.objTraderEntitlementDictBase, which is keyed
 * by the integer trader ID. The entry fields bind to EditTrader, a separate copy of the selected
 * row. Add and Modify validate that copy, copy it again and normalise it, then write it into the
 * dictionary. After any change, ShowTraders rebuilds the grid, the branch filter and the record
 * count from the dictionary. A CSV upload sends each row through the same Validate and Normalise
 * path, and records bad rows in ScripBlockUnblockVM's static error fields for the ErrorWindow.
 * Every outcome is reported through Replytxt.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.Admin;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View.Admin;
using CommonFrontEnd.View.Order;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;

namespace CommonFrontEnd.ViewModel.Admin
{
    /// <summary>
    /// The wizard's trader rights step: the traders of the member with their branch, group, client
    /// view, order rights and the 4L/6L/auction/block deal/odd lot/institutional trading permissions.
    /// Kept in MasterSharedMemory.objTraderEntitlementDictBase (by trader ID); added and modified
    /// here, uploaded from and exported to CSV.
    /// </summary>
    public class TraderEntitlementVM : BaseViewModel
    {
        /// <summary>
        /// These are the only values Validate accepts for the three choices; NewTrader takes its
        /// defaults from them by index.
        /// </summary>
        public static readonly List<string> ClientViewList = new List<string> { "Only Admin Clients", "Admin + Trader Profiled", "Only Trader Profiled" };
        public static readonly List<string> OrderRightsList = new List<string> { "Warning", "Not Allowed", "No Restriction" };
        public static readonly List<string> ClientViewATList = new List<string> { "Only Mapped Clients", "All Clients" };

        /// <summary>
        /// Fourteen columns in the order UploadFile reads them by index 0 to 13; upload skips this
        /// first line whatever it holds.
        /// </summary>
        private const string CsvHeader = "Branch,Trader Group,Trader ID,Client View on trader terminal,Order placement outside client master,View clients on level – Trader(T) /All (A),4L,6L,Filler,Auction,BlockDeal,Odd lot,Institutional Trading,Not Applicable";

        #region Properties

        private ObservableCollection<TraderEntitlementModel> _TraderCollection = new ObservableCollection<TraderEntitlementModel>();
        public ObservableCollection<TraderEntitlementModel> TraderCollection
        {
            get { return _TraderCollection; }
            set { _TraderCollection = value; NotifyPropertyChanged("TraderCollection"); }
        }

        private TraderEntitlementModel _SelectedTrader;
        public TraderEntitlementModel SelectedTrader
        {
            get { return _SelectedTrader; }
            set
            {
                _SelectedTrader = value;
                NotifyPropertyChanged("SelectedTrader");
                // The entry fields get a copy, so typing changes neither the grid row nor the
                // dictionary until Modify; a null selection leaves the fields as they are.
                if (value != null)
                    EditTrader = Copy(value);
            }
        }

        private TraderEntitlementModel _EditTrader;
        /// <summary>
        /// The trader shown in the entry fields, added or written over the selected one.
        /// </summary>
        public TraderEntitlementModel EditTrader
        {
            get { return _EditTrader; }
            set { _EditTrader = value; NotifyPropertyChanged("EditTrader"); }
        }

        public List<string> ClientViews { get { return ClientViewList; } }
        public List<string> OrderRightsValues { get { return OrderRightsList; } }
        public List<string> ClientViewATValues { get { return ClientViewATList; } }

        private ObservableCollection<string> _BranchFilterList = new ObservableCollection<string>();
        public ObservableCollection<string> BranchFilterList
        {
            get { return _BranchFilterList; }
            set { _BranchFilterList = value; NotifyPropertyChanged("BranchFilterList"); }
        }

        private string _BranchFilter = "All";
        public string BranchFilter
        {
            get { return _BranchFilter; }
            // A change of branch refreshes the grid at once, while SearchTraderId is applied only
            // when the Search command runs.
            set { _BranchFilter = value; NotifyPropertyChanged("BranchFilter"); ShowTraders(); }
        }

        private string _SearchTraderId;
        public string SearchTraderId
        {
            get { return _SearchTraderId; }
            set { _SearchTraderId = value; NotifyPropertyChanged("SearchTraderId"); }
        }

        private string _CopyFromTraderId;
        public string CopyFromTraderId
        {
            get { return _CopyFromTraderId; }
            set { _CopyFromTraderId = value; NotifyPropertyChanged("CopyFromTraderId"); }
        }

        private string _CopyToTraderIds;
        public string CopyToTraderIds
        {
            get { return _CopyToTraderIds; }
            set { _CopyToTraderIds = value; NotifyPropertyChanged("CopyToTraderIds"); }
        }

        private bool _IsReplaceUpload;
        public bool IsReplaceUpload
        {
            get { return _IsReplaceUpload; }
            // IsIncrementalUpload is derived from this flag, so a change is raised for both.
            set { _IsReplaceUpload = value; NotifyPropertyChanged("IsReplaceUpload"); NotifyPropertyChanged("IsIncrementalUpload"); }
        }

        public bool IsIncrementalUpload
        {
            get { return !IsReplaceUpload; }
            set { IsReplaceUpload = !value; }
        }

        private string _RecordCount;
        public string RecordCount
        {
            get { return _RecordCount; }
            set { _RecordCount = value; NotifyPropertyChanged("RecordCount"); }
        }

        private string _Replytxt;
        public string Replytxt
        {
            get { return _Replytxt; }
            set { _Replytxt = value; NotifyPropertyChanged("Replytxt"); }
        }

        #endregion

        #region Commands

        private RelayCommand _AddTrader;
        public RelayCommand AddTrader { get { return _AddTrader ?? (_AddTrader = new RelayCommand(e => AddTrader_Click())); } }

        private RelayCommand _ModifyTrader;
        public RelayCommand ModifyTrader { get { return _ModifyTrader ?? (_ModifyTrader = new RelayCommand(e => ModifyTrader_Click())); } }

        private RelayCommand _Search;
        public RelayCommand Search { get { return _Search ?? (_Search = new RelayCommand(e => ShowTraders())); } }

        private RelayCommand _CopyRights;
        public RelayCommand CopyRights { get { return _CopyRights ?? (_CopyRights = new RelayCommand(e => CopyRights_Click())); } }

        private RelayCommand _Upload;
        public RelayCommand Upload { get { return _Upload ?? (_Upload = new RelayCommand(e => Upload_Click())); } }

        private RelayCommand _Export;
        public RelayCommand Export { get { return _Export ?? (_Export = new RelayCommand(e => Export_Click())); } }

        private RelayCommand _SampleUpload;
        public RelayCommand SampleUpload { get { return _SampleUpload ?? (_SampleUpload = new RelayCommand(e => SampleUpload_Click())); } }

        private RelayCommand _Back;
        /// <summary>
        /// Hides rather than closes, so ShowStep can reuse this window later; the menu is shown
        /// only if its window is still open.
        /// </summary>
        public RelayCommand Back { get { return _Back ?? (_Back = new RelayCommand(e => { (e as Window)?.Hide(); Application.Current.Windows.OfType<TraderEntitlementMenu>().FirstOrDefault()?.Show(); })); } }

        private RelayCommand _Next;
        /// <summary>
        /// Goes through the menu's opener, which hides this window and shows the client master
        /// step.
        /// </summary>
        public RelayCommand Next { get { return _Next ?? (_Next = new RelayCommand(e => TraderEntitlementMenuVM.ClientMaster_Click(e))); } }

        #endregion

        public TraderEntitlementVM()
        {
            EditTrader = NewTrader();
            ShowTraders();
        }

        private static TraderEntitlementModel NewTrader()
        {
            // The defaults are the first client view and order rights choices, "All Clients",
            // every flag allowed and the filler text "True".
            return new TraderEntitlementModel { ClientView = ClientViewList[0], OrderRights = OrderRightsList[0], ClientViewAT = ClientViewATList[1], FourLAllow = true, SixLAllow = true, filler = "True", AuctionAllow = true, BlockDealAllow = true, ODDlotAllow = true, InstTradingAllow = true, NotApplicable = true };
        }

        public void ShowTraders()
        {
            // Ordered by the integer key, so trader 10 follows 9 instead of falling between 1 and
            // 2.
            IEnumerable<TraderEntitlementModel> traders = MasterSharedMemory.objTraderEntitlementDictBase.Values.OrderBy(x => x.TraderIdSort);
            if (!string.IsNullOrEmpty(BranchFilter) && BranchFilter != "All")
                traders = traders.Where(x => x.Branch == BranchFilter);
            if (!string.IsNullOrWhiteSpace(SearchTraderId))
                traders = traders.Where(x => x.TraderId == SearchTraderId.Trim());
            TraderCollection = new ObservableCollection<TraderEntitlementModel>(traders);
            List<string> branches = new List<string> { "All" };
            // Built from every trader, not only the filtered ones, so each branch stays selectable
            // while a filter is on.
            branches.AddRange(MasterSharedMemory.objTraderEntitlementDictBase.Values.Select(x => x.Branch).Distinct().OrderBy(x => x));
            // The collection is replaced and a change raised only when the set of branches
            // differs.
            if (!branches.SequenceEqual(BranchFilterList))
                BranchFilterList = new ObservableCollection<string>(branches);
            RecordCount = TraderCollection.Count + " Record(s) found";
        }

        /// <summary>
        /// Trader ID 1 to 999; branch and group letters, digits and spaces, up to 30; the three
        /// choices from their lists. Returns the error, or null.
        /// </summary>
        public static string Validate(TraderEntitlementModel trader)
        {
            int id;
            // A null ID counts as empty and fails; " 42 " passes after trimming, while "0" and
            // "1000" fail the range check.
            if (trader == null || !int.TryParse((trader.TraderId ?? string.Empty).Trim(), out id) || id < 1 || id > 999)
                return "Trader ID invalid";
            // The pattern alone would accept an empty string, but IsNullOrWhiteSpace rejects that
            // case first; spaces inside the name are allowed.
            if (string.IsNullOrWhiteSpace(trader.Branch) || trader.Branch.Length > 30 || !Regex.IsMatch(trader.Branch, "^[a-zA-Z0-9\\s]*$"))
                return "Branch invalid";
            if (string.IsNullOrWhiteSpace(trader.TraderGroup) || trader.TraderGroup.Length > 30 || !Regex.IsMatch(trader.TraderGroup, "^[a-zA-Z0-9\\s]*$"))
                return "Trader Group invalid";
            if (!ClientViewList.Contains(trader.ClientView))
                return "Client View invalid";
            if (!OrderRightsList.Contains(trader.OrderRights))
                return "Order Rights invalid";
            // A null or empty value passes, meaning no choice was made; any other value must be
            // one of the two in the list.
            if (!ClientViewATList.Contains(trader.ClientViewAT ?? string.Empty) && !string.IsNullOrEmpty(trader.ClientViewAT))
                return "View Clients invalid";
            return null;
        }

        public bool AddTrader_Click()
        {
            string error = Validate(EditTrader);
            if (error != null)
                return Result(false, error);
            // The model is copied before it is normalised, so EditTrader keeps what was typed if
            // the add is refused as a duplicate.
            TraderEntitlementModel trader = Normalise(Copy(EditTrader));
            // Duplicates are detected by the numeric key, so "007" and "7" count as the same
            // trader.
            if (MasterSharedMemory.objTraderEntitlementDictBase.ContainsKey(trader.TraderIdSort))
                return Result(false, "Trader " + trader.TraderId + " already exists");
            MasterSharedMemory.objTraderEntitlementDictBase[trader.TraderIdSort] = trader;
            ShowTraders();
            // The entry fields are reset only after a successful add.
            EditTrader = NewTrader();
            return Result(true, "Trader " + trader.TraderId + " added");
        }

        public bool ModifyTrader_Click()
        {
            if (SelectedTrader == null)
                return Result(false, "Select a trader");
            string error = Validate(EditTrader);
            if (error != null)
                return Result(false, error);
            TraderEntitlementModel trader = Normalise(Copy(EditTrader));
            // The numeric keys are compared, so rewriting "5" as "05" is accepted, but changing 5
            // to 6 is refused.
            if (trader.TraderIdSort != SelectedTrader.TraderIdSort)
                return Result(false, "Trader ID cannot be modified");
            MasterSharedMemory.objTraderEntitlementDictBase[trader.TraderIdSort] = trader;
            ShowTraders();
            // Cleared through the field, so no change is raised; the grid was already rebuilt, and
            // a further Modify needs a new selection.
            _SelectedTrader = null;
            EditTrader = NewTrader();
            return Result(true, "Trader " + trader.TraderId + " modified");
        }

        /// <summary>
        /// Gives the rights of one trader to the traders listed (comma separated); branch and group
        /// stay each trader's own.
        /// </summary>
        public bool CopyRights_Click()
        {
            int fromId;
            TraderEntitlementModel from;
            // int.TryParse allows surrounding spaces; the source trader must already exist.
            if (!int.TryParse(CopyFromTraderId, out fromId) || !MasterSharedMemory.objTraderEntitlementDictBase.TryGetValue(fromId, out from))
                return Result(false, "Invalid From Trader ID");
            List<int> toIds = new List<int>();
            // Every target is checked before anything is written, so one unknown ID stops the copy
            // with no trader changed. For example, "3, 4,,5" gives 3, 4 and 5, and the empty entry
            // is dropped.
            foreach (string text in (CopyToTraderIds ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int id;
                if (!int.TryParse(text.Trim(), out id) || !MasterSharedMemory.objTraderEntitlementDictBase.ContainsKey(id))
                    return Result(false, "Invalid To Trader ID " + text.Trim());
                toIds.Add(id);
            }
            if (toIds.Count == 0)
                return Result(false, "Enter To Trader IDs");
            foreach (int id in toIds)
            {
                // Each target gets its own object, so the dictionary entries never share one
                // model.
                TraderEntitlementModel to = Copy(from);
                to.TraderId = id.ToString();
                to.TraderIdSort = id;
                // The target's branch and group are read from its current entry before that entry
                // is replaced two lines below.
                to.Branch = MasterSharedMemory.objTraderEntitlementDictBase[id].Branch;
                to.TraderGroup = MasterSharedMemory.objTraderEntitlementDictBase[id].TraderGroup;
                MasterSharedMemory.objTraderEntitlementDictBase[id] = to;
            }
            ShowTraders();
            return Result(true, "Rights copied to " + toIds.Count + " trader(s)");
        }

        #region CSV

        /// <summary>
        /// Rows as Export writes them (flags 1 allowed, 0 blocked; view T or A). A bad row is
        /// refused and listed in ScripBlockUnblockVM.ErrorCollection for the ErrorWindow; the others
        /// are taken. Replace clears the traders first.
        /// </summary>
        public int UploadFile(string path)
        {
            // The static error list and counters are reset before each upload, because the
            // ErrorWindow reads them afterwards.
            ScripBlockUnblockVM.ErrorCollection = new List<string>();
            ScripBlockUnblockVM.TotalErrorCount = 0;
            ScripBlockUnblockVM.TotalWarningCount = 0;
            string[] lines = File.ReadAllLines(path);
            // The file is read before this clear, so a file that cannot be read throws while the
            // existing traders are still intact.
            if (IsReplaceUpload)
                MasterSharedMemory.objTraderEntitlementDictBase.Clear();
            int taken = 0;
            for (int i = 1; i < lines.Length; i++)
            {
                if (string.IsNullOrWhiteSpace(lines[i]))
                    continue;
                // The split ignores quoting, so a value containing a comma shifts the columns
                // after it; fields past the fourteenth are ignored.
                string[] fields = lines[i].Split(',');
                string error = fields.Length < 14 ? "14 fields expected" : null;
                TraderEntitlementModel trader = null;
                if (error == null)
                {
                    trader = new TraderEntitlementModel
                    {
                        Branch = fields[0].Trim(), TraderGroup = fields[1].Trim(), TraderId = fields[2].Trim(), ClientView = fields[3].Trim(), OrderRights = fields[4].Trim(),
                        ClientViewAT = fields[5].Trim().ToUpper() == "A" ? "All Clients" : fields[5].Trim().ToUpper() == "T" ? "Only Mapped Clients" : fields[5].Trim(),
                        FourLAllow = fields[6].Trim() == "1", SixLAllow = fields[7].Trim() == "1", filler = fields[8].Trim(), AuctionAllow = fields[9].Trim() == "1",
                        BlockDealAllow = fields[10].Trim() == "1", ODDlotAllow = fields[11].Trim() == "1", InstTradingAllow = fields[12].Trim() == "1", NotApplicable = fields[13].Trim() == "1"
                    };
                    error = Validate(trader);
                }
                if (error != null)
                {
                    ScripBlockUnblockVM.ErrorCollection.Add("Line " + (i + 1) + ": " + error);
                    ScripBlockUnblockVM.TotalErrorCount++;
                    continue;
                }
                Normalise(trader);
                // A later row with the same ID overwrites an earlier one, and in incremental mode
                // it also overwrites an existing trader.
                MasterSharedMemory.objTraderEntitlementDictBase[trader.TraderIdSort] = trader;
                taken++;
            }
            ShowTraders();
            Replytxt = taken + " record(s) uploaded, " + ScripBlockUnblockVM.TotalErrorCount + " error(s)";
            return taken;
        }

        public void ExportFile(string path)
        {
            List<string> lines = new List<string> { CsvHeader };
            foreach (TraderEntitlementModel t in MasterSharedMemory.objTraderEntitlementDictBase.Values.OrderBy(x => x.TraderIdSort))
                lines.Add(string.Join(",", t.Branch, t.TraderGroup, t.TraderId, t.ClientView, t.OrderRights, t.ClientViewAT == "All Clients" ? "A" : t.ClientViewAT == "Only Mapped Clients" ? "T" : "",
                    Flag(t.FourLAllow), Flag(t.SixLAllow), t.filler, Flag(t.AuctionAllow), Flag(t.BlockDealAllow), Flag(t.ODDlotAllow), Flag(t.InstTradingAllow), Flag(t.NotApplicable)));
            File.WriteAllLines(path, lines);
        }

        private static string Flag(bool value)
        {
            return value ? "1" : "0";
        }

        private void Upload_Click()
        {
            OpenFileDialog dialog = new OpenFileDialog { DefaultExt = ".csv", Filter = "CSV Files (.csv)|*.csv" };
            if (dialog.ShowDialog() != true)
                return;
            try
            {
                UploadFile(dialog.FileName);
                // The error list is shown modally, owned by the trader window if one is open.
                if (ScripBlockUnblockVM.TotalErrorCount > 0)
                {
                    ErrorWindow errorWindow = new ErrorWindow();
                    errorWindow.Owner = Application.Current.Windows.OfType<TraderEntitlement>().FirstOrDefault();
                    errorWindow.ShowDialog();
                }
            }
            catch (IOException)
            {
                Replytxt = "The file may be open in another application, please close the file and try again.";
            }
        }

        private void Export_Click()
        {
            SaveFileDialog dialog = new SaveFileDialog { DefaultExt = ".csv", Filter = "CSV Files (.csv)|*.csv", FileName = "TraderEntitlement" };
            if (dialog.ShowDialog() != true)
                return;
            try
            {
                ExportFile(dialog.FileName);
                Replytxt = "File exported at path : " + dialog.FileName;
            }
            catch (IOException)
            {
                Replytxt = "The file may be open in another application, please close the file and try again.";
            }
        }

        private void SampleUpload_Click()
        {
            SaveFileDialog dialog = new SaveFileDialog { DefaultExt = ".csv", Filter = "CSV Files (.csv)|*.csv", FileName = "Sample_Trader_Upload_File" };
            if (dialog.ShowDialog() != true)
                return;
            // The sample row uses the same format UploadFile expects and would upload as a valid
            // trader 1.
            File.WriteAllLines(dialog.FileName, new[] { CsvHeader, "MUMBAI,DEALERS,1,Only Admin Clients,Warning,A,1,1,True,1,1,1,1,1" });
            Replytxt = "Sample file saved at path : " + dialog.FileName;
        }

        #endregion

        private static TraderEntitlementModel Normalise(TraderEntitlementModel trader)
        {
            trader.TraderId = trader.TraderId.Trim();
            // Called only after Validate has passed, which ensures TraderId parses to a number
            // from 1 to 999.
            trader.TraderIdSort = Convert.ToInt32(trader.TraderId);
            trader.Branch = trader.Branch.Trim().ToUpper();
            trader.TraderGroup = trader.TraderGroup.Trim().ToUpper();
            if (trader.ClientViewAT == null)
                trader.ClientViewAT = string.Empty;
            // An empty filler takes the same "True" that NewTrader uses.
            if (string.IsNullOrEmpty(trader.filler))
                trader.filler = "True";
            return trader;
        }

        private static TraderEntitlementModel Copy(TraderEntitlementModel source)
        {
            // Copies field by field; a field added to the model but not listed here is dropped on
            // Add, Modify, selection and copying rights.
            return new TraderEntitlementModel
            {
                TraderId = source.TraderId, TraderIdSort = source.TraderIdSort, Branch = source.Branch, TraderGroup = source.TraderGroup, ClientView = source.ClientView,
                OrderRights = source.OrderRights, ClientViewAT = source.ClientViewAT, FourLAllow = source.FourLAllow, SixLAllow = source.SixLAllow, filler = source.filler,
                AuctionAllow = source.AuctionAllow, BlockDealAllow = source.BlockDealAllow, ODDlotAllow = source.ODDlotAllow, InstTradingAllow = source.InstTradingAllow, NotApplicable = source.NotApplicable
            };
        }

        private bool Result(bool result, string message)
        {
            // Sets the status message and returns the flag, so each command can report and exit in
            // one statement.
            Replytxt = message;
            return result;
        }
    }
}
