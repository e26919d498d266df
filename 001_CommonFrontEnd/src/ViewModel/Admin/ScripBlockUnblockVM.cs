/*
 * Binds the scrip block/unblock step of the entitlement wizard to the shared entitlement models.
 * Changing the level refills the ID list, which selects its first ID, which loads Current through
 * GetEntitlement. The block, allow and upload commands therefore edit the very model held in
 * objScripEntitlementDictBase. Each command reports through Result, which sets Replytxt. Upload
 * and export use the same six-column layout, and Back and NextSkip hand navigation to
 * TraderEntitlementMenuVM.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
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
using System.Windows;

namespace CommonFrontEnd.ViewModel.Admin
{
    /// <summary>
    /// The wizard's scrip block/unblock step: for the member or one trader, the blocked groups,
    /// surveillance stages (GSM, SMS, ASM, IRP), blocked scrips and the scrips allowed within
    /// blocked groups. Kept in MasterSharedMemory.objScripEntitlementDictBase, keyed by level
    /// ("MEMBER"/"TRADER") and ID, and written to the entitlement file at the last step.
    /// </summary>
    public class ScripBlockUnblockVM : BaseViewModel
    {
        public const string MEMBER = "MEMBER";
        public const string TRADER = "TRADER";

        /// <summary>
        /// The rows refused by the last CSV upload, shown by the ErrorWindow.
        /// </summary>
        public static List<string> ErrorCollection = new List<string>();
        /// <summary>
        /// Number of rows refused by the last UploadFile; Upload_Click opens the ErrorWindow only
        /// when it is above zero.
        /// </summary>
        public static int TotalErrorCount;
        public static int TotalWarningCount;

        #region Properties

        /// <summary>
        /// Starts at member level; each change notifies both level properties and refills IdList,
        /// which in turn reselects an ID and reloads Current.
        /// </summary>
        private bool _IsMemberLevel = true;
        public bool IsMemberLevel
        {
            get { return _IsMemberLevel; }
            set
            {
                _IsMemberLevel = value;
                NotifyPropertyChanged("IsMemberLevel");
                NotifyPropertyChanged("IsTraderLevel");
                FillIdList();
            }
        }

        /// <summary>
        /// Inverse of IsMemberLevel for the second radio button; setting it goes through
        /// IsMemberLevel, so the same refresh happens.
        /// </summary>
        public bool IsTraderLevel
        {
            get { return !IsMemberLevel; }
            set { IsMemberLevel = !value; }
        }

        private ObservableCollection<string> _IdList = new ObservableCollection<string>();
        public ObservableCollection<string> IdList
        {
            get { return _IdList; }
            set { _IdList = value; NotifyPropertyChanged("IdList"); }
        }

        private string _SelectedId;
        /// <summary>
        /// Setting it reloads Current, which keeps the shown entitlement in step with the chosen
        /// ID; a null or non-numeric ID leaves Current null.
        /// </summary>
        public string SelectedId
        {
            get { return _SelectedId; }
            set { _SelectedId = value; NotifyPropertyChanged("SelectedId"); ShowEntitlement(); }
        }

        /// <summary>
        /// Distinct, trimmed and sorted group names of objMastertxtDictBaseZALVITRO, filled once in
        /// the constructor.
        /// </summary>
        public List<string> GroupList { get; private set; }

        private string _SelectedGroup;
        public string SelectedGroup
        {
            get { return _SelectedGroup; }
            set { _SelectedGroup = value; NotifyPropertyChanged("SelectedGroup"); }
        }

        private string _ScripText;
        public string ScripText
        {
            get { return _ScripText; }
            set { _ScripText = value; NotifyPropertyChanged("ScripText"); }
        }

        private string _AllowedScripText;
        public string AllowedScripText
        {
            get { return _AllowedScripText; }
            set { _AllowedScripText = value; NotifyPropertyChanged("AllowedScripText"); }
        }

        /// <summary>
        /// False by default, so an upload merges into the existing entitlements; when true,
        /// UploadFile clears all of them first.
        /// </summary>
        private bool _IsReplaceUpload;
        public bool IsReplaceUpload
        {
            get { return _IsReplaceUpload; }
            set { _IsReplaceUpload = value; NotifyPropertyChanged("IsReplaceUpload"); NotifyPropertyChanged("IsIncrementalUpload"); }
        }

        public bool IsIncrementalUpload
        {
            get { return !IsReplaceUpload; }
            set { IsReplaceUpload = !value; }
        }

        private string _Replytxt;
        public string Replytxt
        {
            get { return _Replytxt; }
            set { _Replytxt = value; NotifyPropertyChanged("Replytxt"); }
        }

        private ScripEntitlementModel _Current;
        /// <summary>
        /// The entitlement of the selected member or trader; the surveillance check boxes bind to it.
        /// </summary>
        public ScripEntitlementModel Current
        {
            get { return _Current; }
            // Raising every derived name here keeps the joined lists and the flag in step whenever
            // a different entitlement is loaded.
            set { _Current = value; NotifyPropertyChanged("Current"); NotifyPropertyChanged("BlockedGroups"); NotifyPropertyChanged("BlockedScrips"); NotifyPropertyChanged("AllowedScrips"); NotifyPropertyChanged("ApplyMemberLevel"); }
        }

        /// <summary>
        /// Comma-joined views of Current's lists, recomputed on each read; any edit to a list must
        /// raise the matching name, as the commands do.
        /// </summary>
        public string BlockedGroups { get { return Current?.groupBlock == null ? string.Empty : string.Join(",", Current.groupBlock); } }
        public string BlockedScrips { get { return Current?.BlockedScripList == null ? string.Empty : string.Join(",", Current.BlockedScripList); } }
        public string AllowedScrips { get { return Current?.allowScrips == null ? string.Empty : string.Join(",", Current.allowScrips); } }

        /// <summary>
        /// For a trader: the member's blocks apply to him as well. For the member: the admin applies
        /// them to every trader.
        /// </summary>
        public bool ApplyMemberLevel
        {
            get { return Current != null && (IsMemberLevel ? Current.isMemberLevelApplyAdmin : Current.isMemberLevelApply); }
            set
            {
                if (Current == null)
                    return;
                // The member's flag is kept in isMemberLevelApplyAdmin and a trader's in
                // isMemberLevelApply, so the same check box edits different fields by level.
                if (IsMemberLevel)
                    Current.isMemberLevelApplyAdmin = value;
                else
                    Current.isMemberLevelApply = value;
                NotifyPropertyChanged("ApplyMemberLevel");
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Each command is created on first read and then reused; paired commands share one handler
        /// with a flag, e.g. UnblockGroup runs BlockGroup_Click(false).
        /// </summary>
        private RelayCommand _BlockGroup;
        public RelayCommand BlockGroup { get { return _BlockGroup ?? (_BlockGroup = new RelayCommand(e => BlockGroup_Click(true))); } }

        private RelayCommand _UnblockGroup;
        public RelayCommand UnblockGroup { get { return _UnblockGroup ?? (_UnblockGroup = new RelayCommand(e => BlockGroup_Click(false))); } }

        private RelayCommand _BlockScrip;
        public RelayCommand BlockScrip { get { return _BlockScrip ?? (_BlockScrip = new RelayCommand(e => BlockScrip_Click(true))); } }

        private RelayCommand _UnblockScrip;
        public RelayCommand UnblockScrip { get { return _UnblockScrip ?? (_UnblockScrip = new RelayCommand(e => BlockScrip_Click(false))); } }

        private RelayCommand _AllowScrip;
        public RelayCommand AllowScrip { get { return _AllowScrip ?? (_AllowScrip = new RelayCommand(e => AllowScrip_Click(true))); } }

        private RelayCommand _DisallowScrip;
        public RelayCommand DisallowScrip { get { return _DisallowScrip ?? (_DisallowScrip = new RelayCommand(e => AllowScrip_Click(false))); } }

        private RelayCommand _Upload;
        public RelayCommand Upload { get { return _Upload ?? (_Upload = new RelayCommand(e => Upload_Click())); } }

        private RelayCommand _Export;
        public RelayCommand Export { get { return _Export ?? (_Export = new RelayCommand(e => Export_Click())); } }

        private RelayCommand _SampleUpload;
        public RelayCommand SampleUpload { get { return _SampleUpload ?? (_SampleUpload = new RelayCommand(e => SampleUpload_Click())); } }

        private RelayCommand _Back;
        /// <summary>
        /// Navigation is left to TraderEntitlementMenuVM, which receives the command parameter
        /// unchanged.
        /// </summary>
        public RelayCommand Back { get { return _Back ?? (_Back = new RelayCommand(e => TraderEntitlementMenuVM.ClientMaster_Click(e))); } }

        private RelayCommand _NextSkip;
        public RelayCommand NextSkip { get { return _NextSkip ?? (_NextSkip = new RelayCommand(e => TraderEntitlementMenuVM.UploadGenerate_Click(e))); } }

        #endregion

        public ScripBlockUnblockVM()
        {
            // Blank group names are dropped, so GroupList can be empty and SelectedGroup null when
            // the master holds no groups.
            GroupList = MasterSharedMemory.objMastertxtDictBaseZALVITRO.Values.Select(x => x.GroupName?.Trim()).Where(x => !string.IsNullOrEmpty(x)).Distinct().OrderBy(x => x).ToList();
            SelectedGroup = GroupList.FirstOrDefault();
            // Runs after GroupList is set; selecting the member ID loads its entitlement.
            FillIdList();
        }

        private void FillIdList()
        {
            // Member level lists only the logged-in member's ID; trader level lists every trader
            // of the trader master in ascending TraderIdSort, e.g. traders 12, 3 and 7 show as 3,
            // 7, 12.
            IdList = IsMemberLevel
                ? new ObservableCollection<string> { UtilityLoginDetails.GETInstance.MemberId.ToString() }
                : new ObservableCollection<string>(MasterSharedMemory.objTraderEntitlementDictBase.Values.OrderBy(x => x.TraderIdSort).Select(x => x.TraderIdSort.ToString()));
            // Selecting the first ID loads its entitlement; an empty trader master leaves
            // SelectedId and Current null.
            SelectedId = IdList.FirstOrDefault();
        }

        /// <summary>
        /// The entitlement of a level and ID, created empty the first time.
        /// </summary>
        public static ScripEntitlementModel GetEntitlement(string level, int id)
        {
            // The key pairs the level with the numeric ID, so member 5 and trader 5 are separate
            // entries.
            KeyValuePair<string, int> key = new KeyValuePair<string, int>(level, id);
            ScripEntitlementModel model;
            if (!MasterSharedMemory.objScripEntitlementDictBase.TryGetValue(key, out model))
            {
                // A new model is stored at once, so just viewing an ID adds an empty entry, which
                // ExportFile will also write.
                model = new ScripEntitlementModel { level = level, name = id.ToString(), BlockedScripList = new List<string>(), groupBlock = new List<string>(), allowScrips = new List<string>() };
                MasterSharedMemory.objScripEntitlementDictBase[key] = model;
            }
            // A stored model may carry null lists; they are replaced so callers can add and remove
            // without null checks.
            if (model.BlockedScripList == null) model.BlockedScripList = new List<string>();
            if (model.groupBlock == null) model.groupBlock = new List<string>();
            if (model.allowScrips == null) model.allowScrips = new List<string>();
            return model;
        }

        private void ShowEntitlement()
        {
            int id;
            // The level supplies the first part of the key, so the same ID text shows a different
            // entitlement after the level is switched.
            Current = int.TryParse(SelectedId, out id) ? GetEntitlement(IsMemberLevel ? MEMBER : TRADER, id) : null;
        }

        public bool BlockGroup_Click(bool block)
        {
            // The bool result matches the message put in Replytxt, true for success.
            if (Current == null || string.IsNullOrEmpty(SelectedGroup))
                return Result(false, "Select a member or trader and a group");
            // Blocking a group that is already blocked adds no duplicate, and unblocking a group
            // that is not blocked still reports success.
            if (block && !Current.groupBlock.Contains(SelectedGroup))
                Current.groupBlock.Add(SelectedGroup);
            else if (!block)
                Current.groupBlock.Remove(SelectedGroup);
            NotifyPropertyChanged("BlockedGroups");
            return Result(true, "Group " + SelectedGroup + (block ? " blocked" : " unblocked"));
        }

        /// <summary>
        /// Takes a scrip code or scrip ID of the scrip master and returns its code, or null.
        /// </summary>
        public static string FindScrip(string text)
        {
            string value = (text ?? string.Empty).Trim();
            long code;
            // Numeric text is taken only as a code, never as an ID: e.g. " 500325" trims to 500325
            // and is returned only if that code is in the master.
            if (long.TryParse(value, out code))
                return MasterSharedMemory.objMastertxtDictBaseZALVITRO.ContainsKey(code) ? code.ToString() : null;
            // Otherwise the first scrip whose trimmed ID matches, ignoring case, is used; the
            // result is always the code as text, so the lists hold codes even when IDs are typed.
            ScripMaster scrip = MasterSharedMemory.objMastertxtDictBaseZALVITRO.Values.FirstOrDefault(x => string.Equals(x.ScripId?.Trim(), value, StringComparison.OrdinalIgnoreCase));
            return scrip == null ? null : scrip.ScripCode.ToString();
        }

        public bool BlockScrip_Click(bool block)
        {
            if (Current == null)
                return Result(false, "Select a member or trader");
            string code = FindScrip(ScripText);
            if (code == null)
                return Result(false, "Invalid Scrip Code / ID");
            // Blocking twice adds no duplicate; unblocking fails when the code is not listed, and
            // the text box then keeps its text for correction.
            if (block && !Current.BlockedScripList.Contains(code))
                Current.BlockedScripList.Add(code);
            else if (!block && !Current.BlockedScripList.Remove(code))
                return Result(false, "Scrip " + code + " is not blocked");
            // Cleared only on success, ready for the next entry.
            ScripText = string.Empty;
            NotifyPropertyChanged("BlockedScrips");
            return Result(true, "Scrip " + code + (block ? " blocked" : " unblocked"));
        }

        /// <summary>
        /// A scrip is allowed only when its group is blocked for the same member or trader.
        /// </summary>
        public bool AllowScrip_Click(bool allow)
        {
            if (Current == null)
                return Result(false, "Select a member or trader");
            string code = FindScrip(AllowedScripText);
            if (code == null)
                return Result(false, "Invalid Scrip Code / ID");
            if (allow)
            {
                // The code came from FindScrip, so the indexer finds it; the group is trimmed the
                // same way as GroupList, so it compares with the names that were blocked from that
                // list.
                string group = MasterSharedMemory.objMastertxtDictBaseZALVITRO[Convert.ToInt64(code)].GroupName?.Trim();
                // E.g. allowing a scrip of group T needs T blocked first; unblocking T later still
                // leaves the scrip in the allowed list.
                if (!Current.groupBlock.Contains(group))
                    return Result(false, "Group " + group + " of scrip " + code + " is not blocked");
                if (!Current.allowScrips.Contains(code))
                    Current.allowScrips.Add(code);
            }
            else if (!Current.allowScrips.Remove(code))
                return Result(false, "Scrip " + code + " is not allowed");
            AllowedScripText = string.Empty;
            NotifyPropertyChanged("AllowedScrips");
            return Result(true, "Scrip " + code + (allow ? " allowed" : " disallowed"));
        }

        #region CSV

        private const string CsvHeader = "Level(Member/Trader),Level ID(Trader ID/Member ID),Member Level Apply,Block Scrips,Block Groups,Allowed scrips within block groups";

        /// <summary>
        /// Rows as Export writes them; lists are '/'-joined. A row with an unknown level, an ID
        /// that is not a trader (or not the member), or an unknown scrip is refused and listed in
        /// ErrorCollection; the other rows are taken. Replace clears the masters first.
        /// </summary>
        public int UploadFile(string path)
        {
            // Error state is reset for each upload, so the ErrorWindow shows only this file's
            // rows.
            ErrorCollection = new List<string>();
            TotalErrorCount = 0;
            TotalWarningCount = 0;
            // The file is read before anything is cleared, so a file that cannot be read leaves
            // the entitlements untouched; a replace upload still clears them even if every row is
            // then refused.
            string[] lines = File.ReadAllLines(path);
            if (IsReplaceUpload)
                MasterSharedMemory.objScripEntitlementDictBase.Clear();
            int taken = 0;
            // Starts at 1 to skip the header; blank lines are neither taken nor counted as errors.
            for (int i = 1; i < lines.Length; i++)
            {
                if (string.IsNullOrWhiteSpace(lines[i]))
                    continue;
                // Split on plain commas with no quoting, so a field cannot hold a comma; the lists
                // inside a field use '/'.
                string error = UploadRow(lines[i].Split(','));
                if (error == null)
                    taken++;
                else
                {
                    ErrorCollection.Add("Line " + (i + 1) + ": " + error);
                    TotalErrorCount++;
                }
            }
            // The upload may have removed the shown model or swapped its lists for new ones, so
            // Current is reloaded and all its views are notified again.
            ShowEntitlement();
            Replytxt = taken + " record(s) uploaded, " + TotalErrorCount + " error(s)";
            return taken;
        }

        private string UploadRow(string[] fields)
        {
            // Fields after the sixth are ignored.
            if (fields.Length < 6)
                return "6 fields expected";
            // Level is matched case-insensitively: Member, member and MEMBER all pass.
            string level = fields[0].Trim().ToUpper();
            int id;
            if (level != MEMBER && level != TRADER)
                return "Level must be Member or Trader";
            if (!int.TryParse(fields[1].Trim(), out id))
                return "Invalid Level ID";
            if (level == TRADER && !MasterSharedMemory.objTraderEntitlementDictBase.ContainsKey(id))
                return "Trader " + id + " is not in the trader master";
            // Every scrip of the row is checked before anything is stored, so one unknown scrip
            // refuses the whole row and leaves its entitlement unchanged.
            List<string> blocked = new List<string>();
            foreach (string scrip in Split(fields[3]))
            {
                string code = FindScrip(scrip);
                if (code == null)
                    return "Invalid Scrip " + scrip;
                blocked.Add(code);
            }
            List<string> allowed = new List<string>();
            foreach (string scrip in Split(fields[5]))
            {
                string code = FindScrip(scrip);
                if (code == null)
                    return "Invalid Scrip " + scrip;
                allowed.Add(code);
            }
            ScripEntitlementModel model = GetEntitlement(level, id);
            // The flag is overwritten, not merged: True in any case or 1 sets it, and any other
            // text clears it.
            model.isMemberLevelApply = fields[2].Trim().Equals("True", StringComparison.OrdinalIgnoreCase) || fields[2].Trim() == "1";
            // Lists are merged by set union, so an incremental upload only adds: e.g. existing
            // 500325 and a file field of 500325/532540 give 500325 and 532540.
            model.BlockedScripList = model.BlockedScripList.Union(blocked).ToList();
            model.groupBlock = model.groupBlock.Union(Split(fields[4])).ToList();
            model.allowScrips = model.allowScrips.Union(allowed).ToList();
            return null;
        }

        private static List<string> Split(string joined)
        {
            // Empty and blank parts are dropped, e.g. "T//Z/ " gives T and Z, and an empty field
            // gives an empty list.
            return joined.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).Where(x => x.Length > 0).ToList();
        }

        public void ExportFile(string path)
        {
            List<string> lines = new List<string> { CsvHeader };
            // One row per stored entitlement in the dictionary's enumeration order; level and name
            // are written as stored, and the flag as True or False, which UploadRow reads back.
            foreach (ScripEntitlementModel model in MasterSharedMemory.objScripEntitlementDictBase.Values)
                lines.Add(string.Join(",", model.level, model.name, model.isMemberLevelApply, string.Join("/", model.BlockedScripList ?? new List<string>()), string.Join("/", model.groupBlock ?? new List<string>()), string.Join("/", model.allowScrips ?? new List<string>())));
            File.WriteAllLines(path, lines);
        }

        private void Upload_Click()
        {
            // Cancelling the dialog leaves everything unchanged.
            OpenFileDialog dialog = new OpenFileDialog { DefaultExt = ".csv", Filter = "CSV Files (.csv)|*.csv" };
            if (dialog.ShowDialog() != true)
                return;
            try
            {
                UploadFile(dialog.FileName);
                if (TotalErrorCount > 0)
                {
                    ErrorWindow errorWindow = new ErrorWindow();
                    // Owned by the open Scrip_Block_Unblock window if there is one; otherwise it
                    // has no owner.
                    errorWindow.Owner = Application.Current.Windows.OfType<Scrip_Block_Unblock>().FirstOrDefault();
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
            // The name is only a suggestion; WriteAllLines overwrites any existing file at the
            // chosen path.
            SaveFileDialog dialog = new SaveFileDialog { DefaultExt = ".csv", Filter = "CSV Files (.csv)|*.csv", FileName = "ScripBlockUnblock" };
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
            SaveFileDialog dialog = new SaveFileDialog { DefaultExt = ".csv", Filter = "CSV Files (.csv)|*.csv", FileName = "Sample_Scrip_Block_Unblock_Upload_File" };
            if (dialog.ShowDialog() != true)
                return;
            // The sample uses the logged-in member's ID and a trader row with empty group and
            // allowed fields; its extra trailing comma makes a seventh field, which the upload
            // ignores.
            File.WriteAllLines(dialog.FileName, new[] { CsvHeader, "Member," + UtilityLoginDetails.GETInstance.MemberId + ",True,500325/532540,T/Z,500410", "Trader,1,False,500325,,," });
            Replytxt = "Sample file saved at path : " + dialog.FileName;
        }

        #endregion

        /// <summary>
        /// Sets the reply text and passes the result through, so a command can report and return in
        /// one statement.
        /// </summary>
        private bool Result(bool result, string message)
        {
            Replytxt = message;
            return result;
        }
    }
}
