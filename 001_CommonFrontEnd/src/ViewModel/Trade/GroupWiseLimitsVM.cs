/*
 * Backs a window that shows per-group trading limits and a list of individual scrips marked
 * Allowed or Blocked for the logged-in trader. On construction it loads the group rows from
 * MasterSharedMemory.GroupWiseLimitDict and sorts them by group. When the Client Master setting is
 * "1", it then applies the scrip entitlement entry for the TRADER key and, depending on
 * member-level flags, the MEMBER key. Each entry can add scrip rows, untick category checkboxes,
 * mark group rows Blocked and refresh the allowed and blocked counts. Limit figures that arrive
 * later through MemoryManager.OnGroupwiseLimitReceive overwrite the matching group row in place.
 * The search command checks a typed code or ID, then selects that scrip in the window's grid and
 * scrolls to it.
 */
#region Using Directives
using  CommonFrontEnd.Common;
using  CommonFrontEnd.Model.Trade;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View.Trade;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.Admin;
using CommonFrontEnd.Controller;
#endregion

namespace CommonFrontEnd.ViewModel.Trade
{
    public class GroupWiseLimitsVM : BaseViewModel
    {
        #region Declarations
        /// <summary>
        /// Rows for the group grid. PopulatingScripGroupDropDowns replaces this with a new
        /// collection rather than clearing it, so the grid picks up the new rows through the
        /// setter's change notification.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<GroupWiseLimitsModel> _GroupWiseLimitsCollection;
        /// <summary>
        /// Scrip rows whose Status is "Allowed" or "Blocked". Each population run starts with a new
        /// collection, and each applied entitlement key appends to it. A scrip can therefore have
        /// more than one row.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<ScripAllowed> _AllowedScripCollection;
        private RelayCommand _SearchScrip;
        /// <summary>
        /// Row selected in the scrip grid. FilterScrips sets it to the first row whose ScripCode
        /// matches the searched code.
        /// </summary>
        private ScripAllowed _AORBScripSelected;
        List<string> _ScripGrp;
        /// <summary>
        /// Numeric scrip code produced by Validator. FilterScrips clears it before every search, so
        /// a failed search leaves it empty rather than holding the previous code.
        /// </summary>
        private string _txtScripCode;
        /// <summary>
        /// Category checkbox flags. Only the constructor and DuplicateConstructor set them to true.
        /// CheckForAllowedORBlockedScripsList sets a flag to false when the matching block flag is
        /// set on an applied entry.
        /// </summary>
        private bool _isIRP2Checked;
        private bool __isIRP1Checked;
        private bool __isIRP0Checked;
        private bool _isASM_ST1Checked;
        private bool _isASM_ST2Checked;
        private bool _isASM4Checked;
        private bool _isASM3Checked;
        private bool _isASM2Checked;
        private bool _isASM1Checked;
        private bool _isSMS1Checked;
        private bool _isGSM6Checked;
        private bool _isGSM5Checked;
        private bool _isGSM4Checked;
        private bool _isGSM3Checked;
        private bool _isGSM2Checked;
        private bool _isGSM1Checked;
        private bool _isGSM0Checked;
        /// <summary>
        /// Cleared when an applied entry's groupBlock list contains "CD" or "CM". Those two groups
        /// are not shown as rows, so these flags are their only trace on screen.
        /// </summary>
        private bool _isCdxAllow;
        private bool _isComAllow;
        /// <summary>
        /// Raw text typed in the search box. It may be a numeric code, an ID, or have surrounding
        /// spaces. Validator trims it and resolves it into txtScripCode.
        /// </summary>
        private string _textScripCodeOrId;


        #endregion
        #region Properties

        public System.Collections.ObjectModel.ObservableCollection<GroupWiseLimitsModel> GroupWiseLimitsCollection
        {
            get
            {
                return _GroupWiseLimitsCollection;
            }
            set
            {
                _GroupWiseLimitsCollection = value;
                NotifyPropertyChanged("GroupWiseLimitsCollection");
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<ScripAllowed> AllowedScripCollection
        {
            get
            {
                return _AllowedScripCollection;
            }
            set
            {
                _AllowedScripCollection = value;
                NotifyPropertyChanged("AllowedScripCollection");
            }
        }

        public RelayCommand SearchScrip
        {
            get
            {
                // The command is created on the first read, and later reads return the same
                // instance.
                return _SearchScrip ?? (_SearchScrip = new RelayCommand(e => FilterScrips()));
            }
        }

        public ScripAllowed AORBScripSelected
        {
            get
            {
                return _AORBScripSelected;
            }
            set
            {
                _AORBScripSelected = value;
                NotifyPropertyChanged("AORBScripSelected");
            }
        }

        public List<string> ScripGrp
        {
            get
            {
                return _ScripGrp;
            }
            set
            {
                _ScripGrp = value;
                NotifyPropertyChanged("ScripGrp");
            }
        }

        public string txtScripCode
        {
            get
            {
                return _txtScripCode;
            }
            set
            {
                _txtScripCode = value;
                NotifyPropertyChanged("txtScripCode");
            }
        }

     
        /// <summary>
        /// Shared instance returned by GetInstance. The constructor is public, so other instances
        /// can still be created alongside it.
        /// </summary>
        private static GroupWiseLimitsVM _getInstance;

        private string _BlockedCountText;
        private string _AllowedCountText;
        private string _ReplyText;

        #endregion
        #region Singleton
        /// <summary>
        /// Creates the shared instance on first access, running the full constructor and its
        /// population work. Later reads return the same object.
        /// </summary>
        public static GroupWiseLimitsVM GetInstance
        {
            get
            {
                if (_getInstance == null)
                {
                    _getInstance = new GroupWiseLimitsVM();
                }
                return _getInstance;
            }
        }
        #endregion
        /// <summary>
        /// Both count texts are rebuilt after each applied entitlement key. They count every row in
        /// AllowedScripCollection, so after the member pass they also include rows from the trader
        /// pass.
        /// </summary>
        public string BlockedCountText
        {
            get { return _BlockedCountText; }
            set
            {
                _BlockedCountText = value;
                NotifyPropertyChanged("BlockedCountText");
            }
        }
        public string AllowedCountText
        {
            get { return _AllowedCountText; }
            set
            {
                _AllowedCountText = value;
                NotifyPropertyChanged("AllowedCountText");
            }
        }
        /// <summary>
        /// Message for search failures. FilterScrips clears it at the start of each search.
        /// </summary>
        public string ReplyText
        {
            get { return _ReplyText; }
            set
            {
                _ReplyText = value;
                NotifyPropertyChanged("ReplyText");
            }
        }

        private RelayCommand _CloseWindowsOnEscape;
        public RelayCommand CloseWindowsOnEscape
        {
            get
            {
                // Closes the first open GroupWiseLimits window and removes it from the window
                // dictionary.
                return _CloseWindowsOnEscape ?? (_CloseWindowsOnEscape = new RelayCommand(e => CloseWindowsOnEscape_Click()));
            }
        }

        private RelayCommand _myLocationChanged;
        public RelayCommand myLocationChanged
        {
            get
            {
                // Passes the command parameter straight to CommonFunctions.SetWindowsLocation.
                return _myLocationChanged ?? (_myLocationChanged = new RelayCommand(e => CommonFunctions.SetWindowsLocation(e)));
            }
        }

        public bool isIRP2Checked
        {
            get { return _isIRP2Checked; }
            set
            {
                _isIRP2Checked = value;
                NotifyPropertyChanged("isIRP2Checked");
            }
        }
        public bool isIRP1Checked
        {
            get { return __isIRP1Checked; }
            set
            {
                __isIRP1Checked = value;
                NotifyPropertyChanged("isIRP1Checked");
            }
        }
        public bool isIRP0Checked
        {
            get { return __isIRP0Checked; }
            set
            {
                __isIRP0Checked = value;
                NotifyPropertyChanged("isIRP0Checked");
            }
        }
        public bool isASM_ST1Checked
        {
            get { return _isASM_ST1Checked; }
            set
            {
                _isASM_ST1Checked = value;
                NotifyPropertyChanged("isASM_ST1Checked");
            }
        }
        public bool isASM_ST2Checked
        {
            get { return _isASM_ST2Checked; }
            set
            {
                _isASM_ST2Checked = value;
                NotifyPropertyChanged("isASM_ST2Checked");
            }
        }
        public bool isASM4Checked
        {
            get { return _isASM4Checked; }
            set
            {
                _isASM4Checked = value;
                NotifyPropertyChanged("isASM4Checked");
            }
        }
        public bool isASM3Checked
        {
            get { return _isASM3Checked; }
            set
            {
                _isASM3Checked = value;
                NotifyPropertyChanged("isASM3Checked");
            }
        }
        public bool isASM2Checked
        {
            get { return _isASM2Checked; }
            set
            {
                _isASM2Checked = value;
                NotifyPropertyChanged("isASM2Checked");
            }
        }
        public bool isASM1Checked
        {
            get { return _isASM1Checked; }
            set
            {
                _isASM1Checked = value;
                NotifyPropertyChanged("isASM1Checked");
            }
        }
        public bool isSMS1Checked
        {
            get { return _isSMS1Checked; }
            set
            {
                _isSMS1Checked = value;
                NotifyPropertyChanged("isSMS1Checked");
            }
        }
        public bool isGSM6Checked
        {
            get { return _isGSM6Checked; }
            set
            {
                _isGSM6Checked = value;
                NotifyPropertyChanged("isGSM6Checked");
            }
        }
        public bool isGSM5Checked
        {
            get { return _isGSM5Checked; }
            set
            {
                _isGSM5Checked = value;
                NotifyPropertyChanged("isGSM5Checked");
            }
        }
        public bool isGSM4Checked
        {
            get { return _isGSM4Checked; }
            set
            {
                _isGSM4Checked = value;
                NotifyPropertyChanged("isGSM4Checked");
            }
        }
        public bool isGSM3Checked
        {
            get { return _isGSM3Checked; }
            set
            {
                _isGSM3Checked = value;
                NotifyPropertyChanged("isGSM3Checked");
            }
        }
        public bool isGSM2Checked
        {
            get { return _isGSM2Checked; }
            set
            {
                _isGSM2Checked = value;
                NotifyPropertyChanged("isGSM2Checked");
            }
        }
        public bool isGSM1Checked
        {
            get { return _isGSM1Checked; }
            set
            {
                _isGSM1Checked = value;
                NotifyPropertyChanged("isGSM1Checked");
            }
        }
        public bool isGSM0Checked
        {
            get { return _isGSM0Checked; }
            set
            {
                _isGSM0Checked = value;
                NotifyPropertyChanged("isGSM0Checked");
            }
        }
        public bool isCdxAllow
        {
            get { return _isCdxAllow; }
            set
            {
                _isCdxAllow = value;
                NotifyPropertyChanged("isCdxAllow");
            }
        }
        public bool isComAllow
        {
            get { return _isComAllow; }
            set
            {
                _isComAllow = value;
                NotifyPropertyChanged("isComAllow");
            }
        }
        public string textScripCodeOrId
        {
            get { return _textScripCodeOrId; }
            set
            {
                _textScripCodeOrId = value;
                NotifyPropertyChanged("textScripCodeOrId");
            }
        }

        /// <summary>
        /// Repeats the constructor's steps on an existing instance. It replaces both collections,
        /// ticks every checkbox again, subscribes to limit updates and rebuilds the rows from
        /// shared memory.
        /// </summary>
        public void DuplicateConstructor()
        {
            AllowedScripCollection = new System.Collections.ObjectModel.ObservableCollection<ScripAllowed>();
            GroupWiseLimitsCollection = new System.Collections.ObjectModel.ObservableCollection<GroupWiseLimitsModel>();
            // Every flag must start true, because the population steps only ever clear flags.
            isGSM5Checked = isGSM6Checked = isGSM4Checked = isGSM3Checked = isGSM2Checked = isGSM1Checked = isGSM0Checked = isASM4Checked = isASM3Checked = isASM2Checked = isASM1Checked = isIRP2Checked = isIRP1Checked = isIRP0Checked = isSMS1Checked = isASM_ST2Checked = isASM_ST1Checked = isComAllow = isCdxAllow = true;

            MemoryManager.OnGroupwiseLimitReceive += UpdateGroupWiseLimits; //Added for fetching Value in Grid

            ReplyText = string.Empty;
            // Order matters: the group rows must exist before PopulateBlockedOrAllowedScripsData,
            // which resets their Status and marks blocked groups on them.
            PopulatingScripGroupDropDowns();
            PopulateBlockedOrAllowedScripsData();
        }
        private string Validate_Message = string.Empty;
        public GroupWiseLimitsVM()
        {
            AllowedScripCollection = new System.Collections.ObjectModel.ObservableCollection<ScripAllowed>();
            GroupWiseLimitsCollection = new System.Collections.ObjectModel.ObservableCollection<GroupWiseLimitsModel>();
            // All flags start true, because population only clears the flags for blocked
            // categories.
            isGSM5Checked = isGSM6Checked = isGSM4Checked = isGSM3Checked = isGSM2Checked = isGSM1Checked = isGSM0Checked = isASM4Checked = isASM3Checked = isASM2Checked = isASM1Checked = isIRP2Checked = isIRP1Checked = isIRP0Checked = isSMS1Checked = isASM_ST2Checked = isASM_ST1Checked = isComAllow = isCdxAllow = true;

            // From here on, UpdateGroupWiseLimits runs for each group limit that MemoryManager
            // raises.
            MemoryManager.OnGroupwiseLimitReceive += UpdateGroupWiseLimits; //Added for fetching Value in Grid

            ReplyText = string.Empty;
            // The group rows are built first, because the entitlement pass below writes Status
            // into them.
            PopulatingScripGroupDropDowns();
            PopulateBlockedOrAllowedScripsData();
        }

        #region Function(s)
        /// <summary>
        /// Looks up the window by type rather than keeping a reference to it. If no such window is
        /// open, Close is skipped and RemoveFromWindowsDict receives null.
        /// </summary>
        private void CloseWindowsOnEscape_Click()
        {
            GroupWiseLimits _GroupWiseLimitsWindow = null;
            _GroupWiseLimitsWindow = Application.Current.Windows.OfType<GroupWiseLimits>().FirstOrDefault();
            CommonFunctions.RemoveFromWindowsDict(_GroupWiseLimitsWindow?.Name);
            _GroupWiseLimitsWindow?.Close();
        }

        /// <summary>
        /// The input may be a numeric scrip code or a scrip ID. On success, txtScripCode always
        /// holds the numeric code. For example, text "123" is accepted only if a ZALVITRO ID exists for
        /// code 123. A non-numeric ID whose lookup returns 0 is rejected.
        /// </summary>
        private bool Validator(string scripCodeOrId)
        {
            int scripCode = 0;
            // Trim needs a non-null argument. FilterScrips returns early on null or empty text
            // before calling this.
            scripCodeOrId = scripCodeOrId.Trim();
            // Text made only of spaces becomes empty after the trim and is rejected here.
            if (string.IsNullOrEmpty(scripCodeOrId))
            {
                ReplyText = "Invalid Scrip Code/ID";
                return false;
            }
            // Parsing uses the int range. A numeric string outside that range, for example
            // "3000000000", fails to parse and is treated as an ID, so it is looked up with
            // GetScripCodeFromScripID.
            bool result = int.TryParse(scripCodeOrId, out scripCode);
            if (!result)
            {
                long ScripCode = CommonFunctions.GetScripCodeFromScripID(scripCodeOrId);
                if (ScripCode == 0)
                {
                    ReplyText = "Invalid Scrip Code/ID";
                    return false;
                }
                txtScripCode = ScripCode.ToString();
            }
            else
            {
                // The text has just parsed as an int, so converting it to Int64 here cannot fail.
                string ScripId = CommonFunctions.GetScripId(Convert.ToInt64(scripCodeOrId), "ZALVITRO");
                if (string.IsNullOrEmpty(ScripId))
                {
                    ReplyText = "Invalid Scrip Code/ID";
                    return false;
                }
                txtScripCode = scripCodeOrId;
            }
            return true;
        }

        /// <summary>
        /// Resolves the search box text to a code, then looks that code up in
        /// AllowedScripCollection. On a match it selects the row and scrolls the grid to it;
        /// otherwise it sets ReplyText to "Scrip Not Found!".
        /// </summary>
        private void FilterScrips()
        {
            ReplyText = string.Empty;
            // Cleared so that a failed validation does not leave the previous search's code in
            // place.
            txtScripCode = string.Empty;
            if (string.IsNullOrEmpty(textScripCodeOrId))
            {
                ReplyText = "Scrip Code cannot be blank";
                return;
            }
            if (!Validator(textScripCodeOrId))
                return;

            if (Convert.ToInt64(txtScripCode) != 0 || !string.IsNullOrEmpty(txtScripCode))
            {
                GroupWiseLimits _GroupWiseLimitsWindow = Application.Current.Windows.OfType<GroupWiseLimits>().FirstOrDefault();
                string SegmentID = CommonFunctions.GetSegmentID(Convert.ToInt64(txtScripCode));
                // An empty or null scrip list gives the same "not found" message as a missing
                // code.
                if (AllowedScripCollection?.Count > 0)
                {
                    if (AllowedScripCollection.Any(x => x.ScripCode == Convert.ToInt64(txtScripCode)))
                    {
                        // If a scrip has several rows, for example when it is blocked through two
                        // categories, the first row is selected.
                        int index = AllowedScripCollection.IndexOf(AllowedScripCollection.Where(x => x.ScripCode == Convert.ToInt64(txtScripCode)).FirstOrDefault());
                        if (index != -1)
                        {
                            AORBScripSelected = AllowedScripCollection[index];
                            // The selection is still set when the window is not open. Only the
                            // scroll and focus need the window.
                            if (_GroupWiseLimitsWindow != null)
                            {
                                _GroupWiseLimitsWindow.AORBScripGrid.ScrollIntoView(AORBScripSelected);
                                _GroupWiseLimitsWindow.AORBScripGrid.Focus();
                            }
                        }
                    }
                    else
                    {
                        ReplyText = "Scrip Not Found!";
                    }
                }
                else
                {
                    ReplyText = "Scrip Not Found!";
                }
            }
        }

        /// <summary>
        /// Runs only when the "Client Master" / "IsClientMaster" setting reads "1". Otherwise the
        /// group statuses and the scrip list are left as they are, and the count texts keep their
        /// current values.
        /// </summary>
        private void PopulateBlockedOrAllowedScripsData()
        {
            string IsClientMaster = MainWindowVM.parser.GetSetting("Client Master", "IsClientMaster");
            if (IsClientMaster != null && IsClientMaster.ToUpper() == "1")
            {
                // All is used as a loop here: the lambda returns true, so every group row is
                // visited and reset to Allowed before blocked groups are marked again.
                GroupWiseLimitsCollection.All(c => { c.Status = Status.Allowed.ToString(); return true; });
                AllowedScripCollection = new System.Collections.ObjectModel.ObservableCollection<ScripAllowed>();

                string MemberID = UtilityLoginDetails.GETInstance.MemberId.ToString();
                string TraderID = UtilityLoginDetails.GETInstance.TraderId.ToString();

                //Applying Each Check
                KeyValuePair<string, int> key = new KeyValuePair<string, int>("TRADER", Convert.ToInt32(TraderID));
                // Pass 1 applies the TRADER entry and pass 2 the MEMBER entry. Example: if the
                // TRADER entry exists and its isMemberLevelApply is false, the loop breaks before
                // the member pass. If there is no TRADER entry, the member pass still runs.
                for (int i = 1; i <= 2; i++)
                {
                    if (i == 1)
                        key = new KeyValuePair<string, int>("TRADER", Convert.ToInt32(TraderID));
                    else
                    {
                        key = new KeyValuePair<string, int>("MEMBER", Convert.ToInt32(MemberID));
                        KeyValuePair<string, int> Traderkey = new KeyValuePair<string, int>("TRADER", Convert.ToInt32(TraderID));
                        //if "Member level Apply" is false then we dont need to loop on member
                        if (MasterSharedMemory.objScripEntitlementDictBase.ContainsKey(Traderkey) && !MasterSharedMemory.objScripEntitlementDictBase[Traderkey].isMemberLevelApply)
                        {
                            break;
                        }
                    }
                    CheckForAllowedORBlockedScripsList(key);
                  
                }
            }
        }

        /// <summary>
        /// Adds one Blocked row per master entry, copying its ScripCode and GroupName. It does not
        /// check for existing rows, and an empty list adds nothing.
        /// </summary>
        private void AddDatainScripList(List<ScripMasterBase> data)
        {
            int Count = data.Count;

            for (int i = 0; i < Count; i++)
            {
                ScripAllowed model = new ScripAllowed();
                model.ScripCode = data[i].ScripCode;

                model.Group = data[i].GroupName;
                model.Status = Status.Blocked.ToString();
                AllowedScripCollection.Add(model);

            }
        }

        /// <summary>
        /// Applies one entitlement entry to the view state: category blocks, explicit allow and
        /// block lists, counts, then group blocks. The allow list runs before the block list, so an
        /// explicit allow takes precedence within this pass.
        /// </summary>
        private void CheckForAllowedORBlockedScripsList(KeyValuePair<string, int> key)
        {
            // If the key is missing, nothing changes, including the count texts.
            if (!MasterSharedMemory.objScripEntitlementDictBase.ContainsKey(key)) return;
            if(key.Key == "MEMBER")
            {
                bool IsApply = false;
                // Scans every entry whose numeric key part equals the logged-in TraderId, whatever
                // its key text, and stops at the first one with isMemberLevelApply set.
                foreach (var res in MasterSharedMemory.objScripEntitlementDictBase)
                {
                    if (res.Key.Value == UtilityLoginDetails.GETInstance.TraderId)
                    {
                        if (res.Value.isMemberLevelApply)
                        {
                            IsApply = true;
                            break;
                        }
                    }
                }
                // When no such entry is found, the member entry is applied only if its own
                // isMemberLevelApplyAdmin flag is set.
                if (!IsApply)
                {
                    KeyValuePair<string, int> MemKey = new KeyValuePair<string, int>("MEMBER", Convert.ToInt32(UtilityLoginDetails.GETInstance.MemberId.ToString()));
                    if (!MasterSharedMemory.objScripEntitlementDictBase[MemKey].isMemberLevelApplyAdmin) return;
                }
            }


            // Each surveillance category blocked for this key adds every ZALVITRO scrip in that stage
            // as a Blocked row and unticks the matching checkbox. Rows are not de-duplicated
            // across categories or across the trader and member passes. A scrip in two blocked
            // categories therefore appears twice.
            if (MasterSharedMemory.objScripEntitlementDictBase[key].GSM0Block)
            {
                List<ScripMasterBase> ab = new List<ScripMasterBase>();
                foreach (var item in MasterSharedMemory.objMastertxtDictBaseZALVITRO.Values.Where(x => x.Filler2_GSM == 0)) ab.Add(item);

                AddDatainScripList(ab);
                isGSM0Checked = false;
            }

            if (MasterSharedMemory.objScripEntitlementDictBase[key].GSM1Block)
            {
                List<ScripMasterBase> ab = new List<ScripMasterBase>();
                foreach (var item in MasterSharedMemory.objMastertxtDictBaseZALVITRO.Values.Where(x => x.Filler2_GSM == 1)) ab.Add(item);

                AddDatainScripList(ab);
                isGSM1Checked = false;
            }

            if (MasterSharedMemory.objScripEntitlementDictBase[key].GSM2Block)
            {
                List<ScripMasterBase> ab = new List<ScripMasterBase>();
                foreach (var item in MasterSharedMemory.objMastertxtDictBaseZALVITRO.Values.Where(x => x.Filler2_GSM == 2)) ab.Add(item);

                AddDatainScripList(ab);
                isGSM2Checked = false;
            }

            if (MasterSharedMemory.objScripEntitlementDictBase[key].GSM3Block)
            {
                List<ScripMasterBase> ab = new List<ScripMasterBase>();
                foreach (var item in MasterSharedMemory.objMastertxtDictBaseZALVITRO.Values.Where(x => x.Filler2_GSM == 3)) ab.Add(item);

                AddDatainScripList(ab);
                isGSM3Checked = false;
            }

            if (MasterSharedMemory.objScripEntitlementDictBase[key].GSM4Block)
            {
                List<ScripMasterBase> ab = new List<ScripMasterBase>();
                foreach (var item in MasterSharedMemory.objMastertxtDictBaseZALVITRO.Values.Where(x => x.Filler2_GSM == 4)) ab.Add(item);

                AddDatainScripList(ab);
                isGSM4Checked = false;
            }

            if (MasterSharedMemory.objScripEntitlementDictBase[key].GSM5Block)
            {
                List<ScripMasterBase> ab = new List<ScripMasterBase>();
                foreach (var item in MasterSharedMemory.objMastertxtDictBaseZALVITRO.Values.Where(x => x.Filler2_GSM == 5)) ab.Add(item);

                AddDatainScripList(ab);
                isGSM5Checked = false;
            }

            if (MasterSharedMemory.objScripEntitlementDictBase[key].GSM6Block)
            {
                List<ScripMasterBase> ab = new List<ScripMasterBase>();
                foreach (var item in MasterSharedMemory.objMastertxtDictBaseZALVITRO.Values.Where(x => x.Filler2_GSM == 6)) ab.Add(item);

                AddDatainScripList(ab);
                isGSM6Checked = false;
            }

            // The ASM_LT1 to ASM_LT4 blocks select master entries with ASM equal to 1 to 4 and
            // clear isASM1Checked to isASM4Checked.
            if (MasterSharedMemory.objScripEntitlementDictBase[key].ASM_LT1Block)
            {
                List<ScripMasterBase> ab = new List<ScripMasterBase>();
                foreach (var item in MasterSharedMemory.objMastertxtDictBaseZALVITRO.Values.Where(x => x.ASM == 1)) ab.Add(item);

                AddDatainScripList(ab);
                isASM1Checked = false;
            }

            if (MasterSharedMemory.objScripEntitlementDictBase[key].ASM_LT2Block)
            {
                List<ScripMasterBase> ab = new List<ScripMasterBase>();
                foreach (var item in MasterSharedMemory.objMastertxtDictBaseZALVITRO.Values.Where(x => x.ASM == 2)) ab.Add(item);

                AddDatainScripList(ab);
                isASM2Checked = false;
            }

            if (MasterSharedMemory.objScripEntitlementDictBase[key].ASM_LT3Block)
            {
                List<ScripMasterBase> ab = new List<ScripMasterBase>();
                foreach (var item in MasterSharedMemory.objMastertxtDictBaseZALVITRO.Values.Where(x => x.ASM == 3)) ab.Add(item);

                AddDatainScripList(ab);
                isASM3Checked = false;
            }

            if (MasterSharedMemory.objScripEntitlementDictBase[key].ASM_LT4Block)
            {
                List<ScripMasterBase> ab = new List<ScripMasterBase>();
                foreach (var item in MasterSharedMemory.objMastertxtDictBaseZALVITRO.Values.Where(x => x.ASM == 4)) ab.Add(item);

                AddDatainScripList(ab);
                isASM4Checked = false;
            }

            // The IRP blocks match IRP values 0 to 2 on the master entries, and each one clears
            // its own checkbox.
            if (MasterSharedMemory.objScripEntitlementDictBase[key].IRP0Block)
            {
                List<ScripMasterBase> ab = new List<ScripMasterBase>();
                foreach (var item in MasterSharedMemory.objMastertxtDictBaseZALVITRO.Values.Where(x => x.IRP == 0)) ab.Add(item);

                AddDatainScripList(ab);
                isIRP0Checked = false;
            }

            if (MasterSharedMemory.objScripEntitlementDictBase[key].IRP1Block)
            {
                List<ScripMasterBase> ab = new List<ScripMasterBase>();
                foreach (var item in MasterSharedMemory.objMastertxtDictBaseZALVITRO.Values.Where(x => x.IRP == 1)) ab.Add(item);

                AddDatainScripList(ab);
                isIRP1Checked = false;
            }

            if (MasterSharedMemory.objScripEntitlementDictBase[key].IRP2Block)
            {
                List<ScripMasterBase> ab = new List<ScripMasterBase>();
                foreach (var item in MasterSharedMemory.objMastertxtDictBaseZALVITRO.Values.Where(x => x.IRP == 2)) ab.Add(item);

                AddDatainScripList(ab);
                isIRP2Checked = false;
            }

            // Only SMS value 1 has a block flag, and ASMST has values 1 and 2.
            if (MasterSharedMemory.objScripEntitlementDictBase[key].SMS1Block)
            {
                List<ScripMasterBase> ab = new List<ScripMasterBase>();
                foreach (var item in MasterSharedMemory.objMastertxtDictBaseZALVITRO.Values.Where(x => x.SMS == 1)) ab.Add(item);

                AddDatainScripList(ab);
                isSMS1Checked = false;
            }

            if (MasterSharedMemory.objScripEntitlementDictBase[key].ASM_ST1Block)
            {
                List<ScripMasterBase> ab = new List<ScripMasterBase>();
                foreach (var item in MasterSharedMemory.objMastertxtDictBaseZALVITRO.Values.Where(x => x.ASMST == 1)) ab.Add(item);

                AddDatainScripList(ab);
                isASM_ST1Checked = false;
            }

            if (MasterSharedMemory.objScripEntitlementDictBase[key].ASM_ST2Block)
            {
                List<ScripMasterBase> ab = new List<ScripMasterBase>();
                foreach (var item in MasterSharedMemory.objMastertxtDictBaseZALVITRO.Values.Where(x => x.ASMST == 2)) ab.Add(item);

                AddDatainScripList(ab);
                isASM_ST2Checked = false;
            }

            // Each entry that passes ValidateScripCode1 either adds an Allowed row or, if a row
            // for that code exists, sets the first such row to Allowed. Example: scrip 500 added
            // Blocked by GSM1 and also listed here becomes Allowed. If it had been added by two
            // categories, its second row stays Blocked.
            int Allowed_Cnt = MasterSharedMemory.objScripEntitlementDictBase[key].allowScrips.Count;
            if (Allowed_Cnt > 0)
            {
                List<string> dyn = MasterSharedMemory.objScripEntitlementDictBase[key].allowScrips;
                for (int i = 0; i < Allowed_Cnt; i++)
                {
                    ScripAllowed modelAllowed = new ScripAllowed();
                    modelAllowed.ScripCode = Convert.ToInt64(dyn[i]);
                    var SegmentId = CommonFunctions.GetSegmentID(modelAllowed.ScripCode);
                    modelAllowed.Group = CommonFunctions.GetGroupName(modelAllowed.ScripCode, "ZALVITRO", SegmentId);
                    modelAllowed.Status = Status.Allowed.ToString();

                    string valError = string.Empty;
                    // The same variable is passed for both ref parameters and its text is not used
                    // afterwards. A code that fails validation is skipped without any message.
                    if (Validations.ValidateScripCode1(Convert.ToString(modelAllowed.ScripCode), ref valError, ref valError))
                    {
                        int index = AllowedScripCollection.IndexOf(AllowedScripCollection.Where(x => x.ScripCode == Convert.ToInt64(modelAllowed.ScripCode)).FirstOrDefault());
                        if (index == -1)
                            AllowedScripCollection.Add(modelAllowed);
                        else
                            AllowedScripCollection[index].Status = modelAllowed.Status;
                    }
                }
            }

            // A blocked code is added only when no row for it exists yet. So a scrip already
            // Allowed by this entry or an earlier pass keeps its Allowed row.
            int Block_Cnt = MasterSharedMemory.objScripEntitlementDictBase[key].BlockedScripList.Count;
            if (Block_Cnt > 0)
            {
                List<string> dyn = MasterSharedMemory.objScripEntitlementDictBase[key].BlockedScripList;
                for (int i = 0; i < Block_Cnt; i++)
                {
                    ScripAllowed modelAllowed = new ScripAllowed();
                    modelAllowed.ScripCode = Convert.ToInt64(dyn[i]);
                    var SegmentId = CommonFunctions.GetSegmentID(modelAllowed.ScripCode);
                    modelAllowed.Group = CommonFunctions.GetGroupName(modelAllowed.ScripCode, "ZALVITRO", SegmentId);
                    modelAllowed.Status = Status.Blocked.ToString();

                    string valError = string.Empty;
                    if (Validations.ValidateScripCode1(Convert.ToString(modelAllowed.ScripCode), ref valError, ref valError))
                    {
                        if (AllowedScripCollection.IndexOf(AllowedScripCollection.Where(x => x.ScripCode == Convert.ToInt64(modelAllowed.ScripCode)).FirstOrDefault()) == -1)
                            AllowedScripCollection.Add(modelAllowed);
                    }
                }
            }

            // The text literals match Status.Allowed.ToString() and Status.Blocked.ToString(),
            // which are the values used when rows are created above.
            int count = AllowedScripCollection.Where(x => x.Status == "Allowed").Count();
            AllowedCountText = count.ToString();

            count = AllowedScripCollection.Where(x => x.Status == "Blocked").Count();
            BlockedCountText = count.ToString();

            // "CD" and "CM" only clear the two checkboxes, because those groups are left out of
            // GroupWiseLimitsCollection. Any other listed group name marks the first group row
            // with that name Blocked, and names with no row are ignored.
            int GrpCount = MasterSharedMemory.objScripEntitlementDictBase[key].groupBlock.Count;
            if (GrpCount > 0)
            {
                List<string> dyn = MasterSharedMemory.objScripEntitlementDictBase[key].groupBlock;

                if (dyn.Contains("CD"))
                    isCdxAllow = false;

                if (dyn.Contains("CM"))
                    isComAllow = false;

                if (GroupWiseLimitsCollection.Count > 0)
                {
                    for (int i = 0; i < GrpCount; i++)
                    {
                        if (GroupWiseLimitsCollection.Any(x => x.Group == dyn[i]))
                        {
                            int index = GroupWiseLimitsCollection.IndexOf(GroupWiseLimitsCollection.Where(x => x.Group == dyn[i]).FirstOrDefault());
                            if (index >= 0)
                            {
                                GroupWiseLimitsCollection[index].Status = Status.Blocked.ToString();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handler for MemoryManager.OnGroupwiseLimitReceive. It copies the four limit figures into
        /// the first row with the same Group and keeps the existing row object, so the row's Status
        /// is untouched. Groups with no row, including DF, CD and CM, are ignored.
        /// </summary>
        private void UpdateGroupWiseLimits(GroupWiseLimitsModel obj)
        {
            int index = GroupWiseLimitsCollection.IndexOf(GroupWiseLimitsCollection.Where(x => x.Group == obj.Group).FirstOrDefault());
            if (index != -1)
            {
                GroupWiseLimitsCollection[index].BuyValue = obj.BuyValue;
                GroupWiseLimitsCollection[index].SellValue = obj.SellValue;
                GroupWiseLimitsCollection[index].AvlBuy = obj.AvlBuy;
                GroupWiseLimitsCollection[index].AvlSell = obj.AvlSell;
            }
        }

        /// <summary>
        /// Builds the group rows from GroupWiseLimitDict, leaving out the DF, CD and CM keys. The
        /// rows are the dictionary's own value objects, so Status and limit changes made here also
        /// show in the dictionary entries.
        /// </summary>
        private void PopulatingScripGroupDropDowns()
        {
            try
            {
                GroupWiseLimitsCollection = new System.Collections.ObjectModel.ObservableCollection<GroupWiseLimitsModel>();
                GroupWiseLimitsCollection.Clear();
                foreach (KeyValuePair<string, GroupWiseLimitsModel> item in MasterSharedMemory.GroupWiseLimitDict)
                {
                    if (item.Key == "DF" || item.Key == "CD" || item.Key == "CM")
                    {

                    }
                    else
                        GroupWiseLimitsCollection.Add(item.Value);
                }
                // Sorting builds yet another collection. Assigning it through the property raises
                // the change notification for the grid.
                GroupWiseLimitsCollection = new System.Collections.ObjectModel.ObservableCollection<GroupWiseLimitsModel>(GroupWiseLimitsCollection.OrderBy(i => i.Group));
            }
            catch (Exception ex)
            {
                // If an error occurs part way through, it is logged and the collection keeps the
                // rows added so far, unsorted.
                ExceptionUtility.LogError(ex, -1);
            }
        }
        #endregion

    }
}
