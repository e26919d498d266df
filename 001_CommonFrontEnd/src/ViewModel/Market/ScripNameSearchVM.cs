/*
 * Submit scans the whole equity master on each call and compares the typed text with the one field
 * that SearchBy names. When asked, it drops group F scrips. Matches fill ScripCollection, and
 * ErrorMessage tells the view whether the search ran and found anything. SelectedScrip holds the
 * row the view marks as chosen.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CommonFrontEnd.Model;
using CommonFrontEnd.SharedMemories;

namespace CommonFrontEnd.ViewModel
{
    /// <summary>
    /// The scrip name search: the equity scrips whose name, ID or ISIN holds the text typed,
    /// optionally leaving out group F; the scrip chosen goes on to an order entry or instruction.
    /// </summary>
    internal class ScripNameSearchVM : BaseViewModel
    {
        public List<string> SearchByList { get; private set; }

        private string _searchBy = "Scrip Name";
        public string SearchBy
        {
            get { return _searchBy; }
            set { _searchBy = value; NotifyPropertyChanged("SearchBy"); }
        }

        private string _scripName = string.Empty;
        public string ScripName
        {
            get { return _scripName; }
            set { _scripName = value; NotifyPropertyChanged("ScripName"); }
        }

        private bool _excludeFGroup;
        public bool ExcludeFGroup
        {
            get { return _excludeFGroup; }
            set { _excludeFGroup = value; NotifyPropertyChanged("ExcludeFGroup"); }
        }

        private string _errorMessage = string.Empty;
        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { _errorMessage = value; NotifyPropertyChanged("ErrorMessage"); }
        }

        public ScripHelpModel SelectedScrip { get; set; }

        public ObservableCollection<ScripHelpModel> ScripCollection { get; private set; }

        public RelayCommand SubmitCommand { get; private set; }

        public ScripNameSearchVM()
        {
            SearchByList = new List<string> { "Scrip Name", "Scrip Id", "ISIN" };
            ScripCollection = new ObservableCollection<ScripHelpModel>();
            SubmitCommand = new RelayCommand(x => Submit());
        }

        public void Submit()
        {
            // The list is cleared first, so even a rejected search empties the earlier results.
            ScripCollection.Clear();
            string text = (ScripName ?? string.Empty).Trim();
            // Text made only of spaces counts as empty.
            if (text.Length == 0)
            {
                ErrorMessage = "Enter the text to search for.";
                return;
            }
            foreach (ScripMaster s in MasterSharedMemory.objMastertxtDictBaseZALVITRO.Values)
            {
                // Any SearchBy value other than "Scrip Id" or "ISIN" searches by name, which is
                // also the default.
                string field = SearchBy == "Scrip Id" ? s.ScripId : SearchBy == "ISIN" ? s.IsinCode : s.ScripName;
                // Matching is a case-insensitive substring test; a scrip with no value in that
                // field never matches.
                if ((field ?? "").IndexOf(text, StringComparison.OrdinalIgnoreCase) < 0)
                    continue;
                // The group test is exact and case-sensitive: only "F" is left out.
                if (ExcludeFGroup && s.GroupName == "F")
                    continue;
                ScripCollection.Add(new ScripHelpModel { SCID = s.ScripCode, ScripId = s.ScripId, ScripName = s.ScripName, GroupName = s.GroupName, IsinCode = s.IsinCode });
            }
            // An earlier error message is cleared when the search finds at least one scrip.
            ErrorMessage = ScripCollection.Count == 0 ? "No scrip found." : string.Empty;
        }
    }
}
