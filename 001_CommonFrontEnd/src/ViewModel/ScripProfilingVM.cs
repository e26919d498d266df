/*
 * Builds named scrip lists from the master scrip table and keeps each as a CSV file under
 * ProfileFolder, with one shared instance from GetInstance. Typing in SearchText refilters the
 * master grid to at most 500 scrips; rows picked there are added through SelectedItem, checked
 * rows are removed from the list, and save and delete write or remove the file and reload the
 * names. Choosing a name reads its file back, replacing the list shown.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.Profiling;
using CommonFrontEnd.SharedMemories;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;

namespace CommonFrontEnd.ViewModel
{
    /// <summary>
    /// Scrip profiling (ProfileSettings tab 1, toolbar ScripProfiling): named lists of scrips, each
    /// kept as Profile/ScripProfiles/&lt;name&gt;.csv (ScripCode,ScripId,ScripName,GroupName). The
    /// scrips picked in the master grid reach SelectedItem through ListBoxSelectedItemsBehavior.
    /// </summary>
    public class ScripProfilingVM : BaseViewModel
    {
        /// <summary>
        /// Gates of ScripProfModel.IsSelected and IsSelected1: while false, rows ignore the check
        /// box.
        /// </summary>
        public static bool isSelectedTrue = true;
        public static bool isSelectedTrue1 = true;

        /// <summary>
        /// The rows selected in the master grid (the grid's SelectedItems).
        /// </summary>
        public static object SelectedItem;

        /// <summary>
        /// Under the application's base directory; SaveProfile_Click creates it when missing.
        /// </summary>
        public static string ProfileFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Profile", "ScripProfiles");

        /// <summary>
        /// Created on first read of GetInstance; the constructor is public, so other instances each
        /// filter and load on their own.
        /// </summary>
        private static ScripProfilingVM _getInstance;
        public static ScripProfilingVM GetInstance
        {
            get
            {
                if (_getInstance == null)
                    _getInstance = new ScripProfilingVM();
                return _getInstance;
            }
        }

        #region Properties

        private string _SearchText;
        public string SearchText
        {
            get { return _SearchText; }
            // Each change reruns the filter and replaces ScripMasterCollection.
            set { _SearchText = value; NotifyPropertyChanged("SearchText"); FilterScrips(); }
        }

        private ObservableCollection<ScripMaster> _ScripMasterCollection = new ObservableCollection<ScripMaster>();
        public ObservableCollection<ScripMaster> ScripMasterCollection
        {
            get { return _ScripMasterCollection; }
            set { _ScripMasterCollection = value; NotifyPropertyChanged("ScripMasterCollection"); }
        }

        private ObservableCollection<string> _ProfileNames = new ObservableCollection<string>();
        public ObservableCollection<string> ProfileNames
        {
            get { return _ProfileNames; }
            set { _ProfileNames = value; NotifyPropertyChanged("ProfileNames"); }
        }

        private string _SelectedProfile;
        public string SelectedProfile
        {
            get { return _SelectedProfile; }
            // Switching profile rereads its file, so unsaved additions or removals are discarded;
            // null or a missing file gives an empty list.
            set { _SelectedProfile = value; NotifyPropertyChanged("SelectedProfile"); ProfileScrips = ReadProfile(value); }
        }

        private string _NewProfileName;
        public string NewProfileName
        {
            get { return _NewProfileName; }
            set { _NewProfileName = value; NotifyPropertyChanged("NewProfileName"); }
        }

        private ObservableCollection<ScripProfModel> _ProfileScrips = new ObservableCollection<ScripProfModel>();
        public ObservableCollection<ScripProfModel> ProfileScrips
        {
            get { return _ProfileScrips; }
            set { _ProfileScrips = value; NotifyPropertyChanged("ProfileScrips"); }
        }

        private string _Message;
        public string Message
        {
            get { return _Message; }
            set { _Message = value; NotifyPropertyChanged("Message"); }
        }

        #endregion

        #region Commands

        private RelayCommand _AddScrips;
        public RelayCommand AddScrips
        {
            get { return _AddScrips ?? (_AddScrips = new RelayCommand(e => AddSelectedScrips())); }
        }

        private RelayCommand _RemoveScrips;
        public RelayCommand RemoveScrips
        {
            get { return _RemoveScrips ?? (_RemoveScrips = new RelayCommand(e => RemoveCheckedScrips())); }
        }

        private RelayCommand _SaveProfile;
        public RelayCommand SaveProfile
        {
            get { return _SaveProfile ?? (_SaveProfile = new RelayCommand(e => SaveProfile_Click())); }
        }

        private RelayCommand _DeleteProfile;
        public RelayCommand DeleteProfile
        {
            get { return _DeleteProfile ?? (_DeleteProfile = new RelayCommand(e => DeleteProfile_Click())); }
        }

        #endregion

        public ScripProfilingVM()
        {
            FilterScrips();
            LoadProfileNames();
        }

        private void FilterScrips()
        {
            IEnumerable<ScripMaster> scrips = MasterSharedMemory.objMastertxtDictBaseZALVITRO.Values;
            // Keeps scrips whose ScripId starts with the trimmed text, ignoring case, or whose
            // code does: " 50 " matches code 500112 as well as any ID starting "50". A null
            // ScripId counts as empty, so that scrip matches only by code.
            if (!string.IsNullOrWhiteSpace(SearchText))
                scrips = scrips.Where(x => (x.ScripId ?? string.Empty).StartsWith(SearchText.Trim(), StringComparison.OrdinalIgnoreCase) || x.ScripCode.ToString().StartsWith(SearchText.Trim()));
            // Sorted by ScripId and cut to 500 after filtering, so a blank search shows the 500
            // lowest IDs.
            ScripMasterCollection = new ObservableCollection<ScripMaster>(scrips.OrderBy(x => x.ScripId).Take(500));
        }

        public void LoadProfileNames()
        {
            // Names are the CSV file names without extension, sorted; a missing folder gives an
            // empty list.
            ProfileNames = new ObservableCollection<string>(Directory.Exists(ProfileFolder)
                ? Directory.GetFiles(ProfileFolder, "*.csv").Select(Path.GetFileNameWithoutExtension).OrderBy(x => x)
                : Enumerable.Empty<string>());
        }

        /// <summary>
        /// Adds the scrips selected in the master grid that the list does not hold yet.
        /// </summary>
        public void AddSelectedScrips()
        {
            // SelectedItem holds whatever the behavior stored; anything not enumerable, including
            // null, adds nothing, and items that are not ScripMaster are skipped.
            IEnumerable selected = SelectedItem as IEnumerable;
            if (selected == null)
                return;
            foreach (ScripMaster scrip in selected.OfType<ScripMaster>())
            {
                // Duplicates are judged by ScripCode alone; since each scrip is added as the loop
                // goes, one picked twice in a selection is added once.
                if (ProfileScrips.Any(x => x.ScripCode == scrip.ScripCode))
                    continue;
                ProfileScrips.Add(new ScripProfModel { ScripCode = scrip.ScripCode, ScripId = scrip.ScripId, ScripName = scrip.ScripName, GroupName = scrip.GroupName });
            }
        }

        public void RemoveCheckedScrips()
        {
            // ToList snapshots the checked rows first; removing from the collection while
            // enumerating it directly would throw.
            foreach (ScripProfModel scrip in ProfileScrips.Where(x => x.IsSelected).ToList())
                ProfileScrips.Remove(scrip);
        }

        /// <summary>
        /// Writes the list under the new name, or under the selected one when no new name is given.
        /// </summary>
        public bool SaveProfile_Click()
        {
            // A typed new name wins; otherwise the list is saved over the selected profile's file.
            string name = string.IsNullOrWhiteSpace(NewProfileName) ? SelectedProfile : NewProfileName.Trim();
            // Letters and digits only, so spaces, dots and path separators are refused and the
            // name stays a plain file name: "My List" fails, "MyList2" passes.
            if (string.IsNullOrEmpty(name) || !name.All(char.IsLetterOrDigit))
            {
                Message = "Enter an alphanumeric profile name";
                return false;
            }
            if (ProfileScrips.Count == 0)
            {
                Message = "Add at least one scrip";
                return false;
            }
            // An existing file of the same name is overwritten.
            Directory.CreateDirectory(ProfileFolder);
            List<string> lines = new List<string> { "ScripCode,ScripId,ScripName,GroupName" };
            // Text fields pass through Clean because ReadProfile splits on every comma with no
            // quoting.
            lines.AddRange(ProfileScrips.Select(x => string.Join(",", x.ScripCode, Clean(x.ScripId), Clean(x.ScripName), Clean(x.GroupName))));
            File.WriteAllLines(Path.Combine(ProfileFolder, name + ".csv"), lines);
            NewProfileName = string.Empty;
            LoadProfileNames();
            // Sets the field, not the property, so the file just written is not read back and the
            // list shown keeps its collection and check marks.
            _SelectedProfile = name;
            NotifyPropertyChanged("SelectedProfile");
            Message = "Scrip Profile Saved Successfully";
            return true;
        }

        public void DeleteProfile_Click()
        {
            if (string.IsNullOrEmpty(SelectedProfile))
                return;
            string path = Path.Combine(ProfileFolder, SelectedProfile + ".csv");
            if (File.Exists(path))
                File.Delete(path);
            LoadProfileNames();
            // Through the property, so ReadProfile(null) empties the list shown.
            SelectedProfile = null;
            Message = "Scrip Profile Deleted";
        }

        /// <summary>
        /// The scrips of a stored list; a line that does not start with a scrip code is skipped.
        /// </summary>
        public static ObservableCollection<ScripProfModel> ReadProfile(string name)
        {
            ObservableCollection<ScripProfModel> scrips = new ObservableCollection<ScripProfModel>();
            string path = string.IsNullOrEmpty(name) ? null : Path.Combine(ProfileFolder, name + ".csv");
            if (path == null || !File.Exists(path))
                return scrips;
            // Skip(1) drops the header line SaveProfile_Click writes.
            foreach (string line in File.ReadAllLines(path).Skip(1))
            {
                string[] fields = line.Split(',');
                long scripCode;
                // Lines with fewer than four fields or a non-numeric code are skipped; fields past
                // the fourth are ignored.
                if (fields.Length < 4 || !long.TryParse(fields[0], out scripCode))
                    continue;
                scrips.Add(new ScripProfModel { ScripCode = scripCode, ScripId = fields[1], ScripName = fields[2], GroupName = fields[3] });
            }
            return scrips;
        }

        private static string Clean(string value)
        {
            // Example: "Alpha,Beta Ltd " becomes "Alpha Beta Ltd"; null becomes empty.
            return (value ?? string.Empty).Replace(",", " ").Trim();
        }
    }
}
