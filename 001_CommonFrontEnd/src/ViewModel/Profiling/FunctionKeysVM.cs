using CommonFrontEnd.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace CommonFrontEnd.ViewModel.Profiling
{
    /// <summary>
    /// One function key: the modifier pressed with it and the window it opens.
    /// </summary>
    public class FunctionKeyModel : BaseViewModel
    {
        public string Key { get; set; }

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
    /// Function keys (ProfileSettings tab 6): F1 to F12, each with a modifier and the window it
    /// opens. Stored in Tws.ini [Function Keys] as F1=Modifier,Window.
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
            Actions = new List<string> { string.Empty };
            Actions.AddRange(Enum.GetNames(typeof(Enumerations.WindowName)));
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
            var used = FunctionKeyCollection.Where(x => !string.IsNullOrEmpty(x.Action)).GroupBy(x => x.Action).FirstOrDefault(x => x.Count() > 1);
            if (used != null)
            {
                Message = used.Key + " is assigned twice";
                return false;
            }
            foreach (FunctionKeyModel key in FunctionKeyCollection)
                MainWindowVM.parser.AddSetting(Section, key.Key, key.Modifier + "," + key.Action);
            MainWindowVM.parser.SaveSettings(MainWindowVM.TwsINIPath.ToString());
            Message = "Function Keys Saved Successfully";
            return true;
        }
    }
}
