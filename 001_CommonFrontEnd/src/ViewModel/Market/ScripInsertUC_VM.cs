/*
 * Turns the typed text into a scrip code and passes it to MarketWatchVM.AddScrip, returning that
 * call's result.
 */
using System;

namespace CommonFrontEnd.ViewModel.Order
{
    /// <summary>
    /// The market watch's scrip insert bar: a scrip code or ID typed in is added to the watch.
    /// </summary>
    public class ScripInsertUC_VM : BaseViewModel
    {
        private string _scripText = string.Empty;
        public string ScripText
        {
            get { return _scripText; }
            set { _scripText = value; NotifyPropertyChanged("ScripText"); }
        }

        public RelayCommand AddCommand { get; private set; }

        public ScripInsertUC_VM()
        {
            AddCommand = new RelayCommand(x => Add());
        }

        public bool Add()
        {
            string text = (ScripText ?? "").Trim();
            int code;
            // Text that parses as a number is taken as the scrip code itself. Anything else is
            // compared case-insensitively with every equity scrip ID, and a later match overwrites
            // an earlier one.
            if (!int.TryParse(text, out code))
            {
                code = 0;
                foreach (var scrip in SharedMemories.MasterSharedMemory.objMastertxtDictBaseZALVITRO.Values)
                    if (string.Equals(scrip.ScripId, text, StringComparison.OrdinalIgnoreCase))
                        code = (int)scrip.ScripCode;
            }
            // A code of 0, whether typed as "0" or left by an ID with no match, returns false
            // before the watch is touched.
            return code != 0 && MarketWatchVM.AddScrip(code);
        }
    }
}
