using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace CommonFrontEnd.ViewModel.Profiling
{
    /// <summary>
    /// A profiling page whose values are kept as the keys of one section of Tws.ini: each property
    /// is a key of the same name. Load reads the section, Save writes it back.
    /// </summary>
    public abstract class ProfilingIniVM : BaseViewModel
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();

        protected abstract string Section { get; }

        protected string Get([CallerMemberName] string key = null)
        {
            string value;
            return values.TryGetValue(key, out value) ? value : null;
        }

        protected void Set(string value, [CallerMemberName] string key = null)
        {
            values[key] = value;
            NotifyPropertyChanged(key);
        }

        protected bool GetFlag([CallerMemberName] string key = null)
        {
            return Get(key) == "1";
        }

        protected void SetFlag(bool value, [CallerMemberName] string key = null)
        {
            Set(value ? "1" : "0", key);
        }

        /// <summary>
        /// Reads every key of the section; keys missing from the file keep their defaults.
        /// </summary>
        public void Load()
        {
            foreach (KeyValuePair<string, string> setting in MainWindowVM.parser.GetSettings(Section))
                Set(setting.Value, setting.Key);
        }

        public void Save()
        {
            foreach (KeyValuePair<string, string> value in values)
                MainWindowVM.parser.AddSetting(Section, value.Key, value.Value ?? string.Empty);
            MainWindowVM.parser.SaveSettings(MainWindowVM.TwsINIPath.ToString());
        }
    }
}
