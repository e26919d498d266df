/*
 * Lists the corporate actions held in MasterSharedMemory, filtered by an optional scrip and
 * purpose that the view binds to. Show rebuilds the collection from scratch on each call. The show
 * command runs it with the current filters, the clear command empties both filters and lists
 * everything, and the constructor runs it once so the list starts filled. A second view model
 * lists each distinct purpose text with its first word as a short form.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CommonFrontEnd.Model.CorporateAction;
using CommonFrontEnd.SharedMemories;

namespace CommonFrontEnd.ViewModel
{
    /// <summary>
    /// The corporate actions of the masters: all, or those of one scrip (code or ID) and purpose.
    /// </summary>
    public class CorporateActionVM : BaseViewModel
    {
        private static CorporateActionVM _getInstance;
        public static CorporateActionVM GetInstance
        {
            get
            {
                if (_getInstance == null)
                    _getInstance = new CorporateActionVM();
                return _getInstance;
            }
        }

        private string _scrip = string.Empty;
        public string Scrip
        {
            get { return _scrip; }
            set { _scrip = value; NotifyPropertyChanged("Scrip"); }
        }

        private string _purpose = string.Empty;
        public string Purpose
        {
            get { return _purpose; }
            set { _purpose = value; NotifyPropertyChanged("Purpose"); }
        }

        public ObservableCollection<CorporateActionModel> CorporateActionCollection { get; private set; }

        public RelayCommand ShowCommand { get; private set; }
        public RelayCommand ClearCommand { get; private set; }

        public CorporateActionVM()
        {
            CorporateActionCollection = new ObservableCollection<CorporateActionModel>();
            ShowCommand = new RelayCommand(x => Show());
            ClearCommand = new RelayCommand(x => { Scrip = string.Empty; Purpose = string.Empty; Show(); });
            Show();
        }

        public void Show()
        {
            CorporateActionCollection.Clear();
            // An empty or blank filter means no filtering on that field; trimming means stray
            // spaces do not exclude rows.
            string scrip = (Scrip ?? "").Trim();
            string purpose = (Purpose ?? "").Trim();
            foreach (CorporateAction action in MasterSharedMemory.objCorporateActionList)
            {
                // The scrip filter matches either the code as text (exact, e.g. "500010") or the
                // ScripID ignoring case.
                if (scrip.Length > 0 && action.scripCode.ToString() != scrip && !string.Equals(action.ScripID, scrip, StringComparison.OrdinalIgnoreCase))
                    continue;
                // The purpose filter is a case-insensitive substring match, e.g. "div" matches
                // "Dividend". A null purpose passes only when no purpose filter is set.
                if (purpose.Length > 0 && (action.purposeOrEvent ?? "").IndexOf(purpose, StringComparison.OrdinalIgnoreCase) < 0)
                    continue;
                CorporateActionModel row = new CorporateActionModel
                {
                    scripCode = action.scripCode, ScripID = action.ScripID, scripName = action.scripName,
                    purposeOrEvent = action.purposeOrEvent, exDate = action.exDate, bookClosureFrom = action.bookClosureFrom,
                    bookClosureTo = action.bookClosureTo, recordDate = action.RecordDate
                };
                // Group is filled only for scrips found in the equity master dictionary; other
                // rows keep the model's default.
                if (MasterSharedMemory.objMastertxtDictBaseZALVITRO.ContainsKey(action.scripCode))
                    row.Group = MasterSharedMemory.objMastertxtDictBaseZALVITRO[action.scripCode].GroupName;
                CorporateActionCollection.Add(row);
            }
        }
    }

    /// <summary>
    /// The purposes of corporate actions with their full names.
    /// </summary>
    public class DetailedCorporateActionVM : BaseViewModel
    {
        public ObservableCollection<DetailedCorporateActionModel> DetailedCorporateActionCollection { get; private set; }

        public DetailedCorporateActionVM()
        {
            DetailedCorporateActionCollection = new ObservableCollection<DetailedCorporateActionModel>();
            // Distinct compares the exact text, so purposes differing only in case appear twice.
            // The short form is the text before the first space, e.g. "Bonus issue 1:1" gives
            // "Bonus".
            foreach (string purpose in MasterSharedMemory.objCorporateActionList.Select(x => x.purposeOrEvent).Distinct())
                DetailedCorporateActionCollection.Add(new DetailedCorporateActionModel { Purpose = purpose.Split(' ')[0], PurposeFullName = purpose });
        }
    }
}
