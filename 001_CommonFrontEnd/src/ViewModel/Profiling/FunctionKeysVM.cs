/*
 * Loads, edits and applies the twelve function-key settings. Each key is one Tws.ini setting of
 * the form "Modifier,Action", read into a row per key by LoadFunctionKeys. Saving writes every row
 * back to the file and then calls RegisterFunctionKeys. That method reads the file again through a
 * fresh FunctionKeysVM, so the hot keys it registers match what was just saved.
 */
using CommonFrontEnd.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace CommonFrontEnd.ViewModel.Profiling
{
    /// <summary>
    /// One function key: the modifier pressed with it and the main window command it runs.
    /// </summary>
    public class FunctionKeyModel : BaseViewModel
    {
        public string Key { get; set; }

        /// <summary>
        /// Stays None when the stored setting is missing or empty.
        /// </summary>
        private string _Modifier = KeyModifier.None.ToString();
        public string Modifier
        {
            get { return _Modifier; }
            set { _Modifier = value; NotifyPropertyChanged("Modifier"); }
        }

        private string _Action = string.Empty;
        public string Action
        {
            get { return _Action; }
            set { _Action = value; NotifyPropertyChanged("Action"); }
        }
    }

    /// <summary>
    /// Function keys (ProfileSettings tab 6): F1 to F12, each with a modifier and the main window
    /// command it runs (its name without "Command", e.g. OrderEntrySell). Stored in Tws.ini
    /// [Function Keys] as F1=Modifier,Command; registered as the program's hot keys at start and
    /// when saved.
    /// </summary>
    public class FunctionKeysVM : BaseViewModel
    {
        private const string Section = "Function Keys";

        public List<string> Modifiers { get; private set; }
        public List<string> Actions { get; private set; }

        private ObservableCollection<FunctionKeyModel> _FunctionKeyCollection;
        public ObservableCollection<FunctionKeyModel> FunctionKeyCollection
        {
            get { return _FunctionKeyCollection; }
            set { _FunctionKeyCollection = value; NotifyPropertyChanged("FunctionKeyCollection"); }
        }

        private string _Message;
        public string Message
        {
            get { return _Message; }
            set { _Message = value; NotifyPropertyChanged("Message"); }
        }

        private RelayCommand _SaveFunctionKeys;
        public RelayCommand SaveFunctionKeys
        {
            get { return _SaveFunctionKeys ?? (_SaveFunctionKeys = new RelayCommand(e => SaveFunctionKeys_Click())); }
        }

        public FunctionKeysVM()
        {
            Modifiers = new[] { KeyModifier.None, KeyModifier.Alt, KeyModifier.Ctrl, KeyModifier.Shift }.Select(x => x.ToString()).ToList();
            // The empty first entry lets a key be left without a command.
            Actions = new List<string> { string.Empty };
            // Reflection over MainWindowVM's public properties keeps only RelayCommand properties
            // whose names end in "Command", then strips that suffix.
            Actions.AddRange(typeof(MainWindowVM).GetProperties().Where(x => x.PropertyType == typeof(RelayCommand) && x.Name.EndsWith("Command")).Select(x => x.Name.Substring(0, x.Name.Length - "Command".Length)));
            LoadFunctionKeys();
        }

        public void LoadFunctionKeys()
        {
            ObservableCollection<FunctionKeyModel> keys = new ObservableCollection<FunctionKeyModel>();
            for (int i = 1; i <= 12; i++)
            {
                FunctionKeyModel key = new FunctionKeyModel { Key = "F" + i };
                string stored = MainWindowVM.parser.GetSetting(Section, key.Key);
                if (!string.IsNullOrEmpty(stored))
                {
                    // "Alt,OrderEntrySell" gives Modifier Alt and Action OrderEntrySell; "Ctrl"
                    // alone gives Ctrl and an empty Action; parts after the second are ignored.
                    string[] parts = stored.Split(',');
                    key.Modifier = parts[0];
                    key.Action = parts.Length > 1 ? parts[1] : string.Empty;
                }
                keys.Add(key);
            }
            FunctionKeyCollection = keys;
        }

        /// <summary>
        /// One key per window: a window given to two keys is refused.
        /// </summary>
        public bool SaveFunctionKeys_Click()
        {
            // Unassigned keys are left out so that several empty keys do not clash; only the first
            // command found on two or more keys is reported, and nothing is written.
            var used = FunctionKeyCollection.Where(x => !string.IsNullOrEmpty(x.Action)).GroupBy(x => x.Action).FirstOrDefault(x => x.Count() > 1);
            if (used != null)
            {
                Message = used.Key + " is assigned twice";
                return false;
            }
            // All twelve keys are written, an unassigned one as its modifier followed by a bare
            // comma.
            foreach (FunctionKeyModel key in FunctionKeyCollection)
                MainWindowVM.parser.AddSetting(Section, key.Key, key.Modifier + "," + key.Action);
            MainWindowVM.parser.SaveSettings(MainWindowVM.TwsINIPath.ToString());
            // This runs after SaveSettings because registration reads the keys back from the file.
            RegisterFunctionKeys();
            Message = "Function Keys Saved Successfully";
            return true;
        }

        /// <summary>
        /// Static, so each registration pass can unregister the hot keys of the previous one before
        /// adding new ones.
        /// </summary>
        private static readonly List<HotKey> Registered = new List<HotKey>();

        /// <summary>
        /// The stored keys in place of the ones registered before: each runs its main window
        /// command.
        /// </summary>
        public static void RegisterFunctionKeys()
        {
            Registered.ForEach(x => x.Unregister());
            Registered.Clear();
            foreach (FunctionKeyModel key in new FunctionKeysVM().FunctionKeyCollection)
            {
                // The command is read from the MainWindowVM instance; a key is skipped when no
                // RelayCommand property matches its action or its modifier does not parse as a
                // KeyModifier.
                RelayCommand command = typeof(MainWindowVM).GetProperty(key.Action + "Command")?.GetValue(MainWindowVM.GetInstance) as RelayCommand;
                KeyModifier modifier;
                if (command == null || !Enum.TryParse(key.Modifier, out modifier))
                    continue;
                // "F1" to "F12" parse as Key names; command is declared inside the loop, so each
                // hot key's lambda runs its own command.
                HotKey hotKey = new HotKey((Key)Enum.Parse(typeof(Key), key.Key), modifier, x => command.Execute(x));
                hotKey.Register();
                Registered.Add(hotKey);
            }
        }
    }
}
