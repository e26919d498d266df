/*
 * Holds the state behind a settings window that works in one of two modes, chosen once in the
 * constructor from MainWindowVM.DoNotShowSettingVisibility: an auto-recall checkbox, or three
 * group checkboxes (T, Z, Surv) whose choices can be kept for the session or written to the order
 * settings INI file. Each group value lives in layers: the bound Chk* properties, the Current_*
 * and Permanent_* copies, and the DNS_* flags that OnLoad_Settings refreshes from Current_*.
 * Loadwhilelogin seeds these layers from the INI file at login, and SaveBtn_Click moves checkbox
 * values down through them. One shared instance is reached through GetInstance.
 */
using CommonFrontEnd.Common;
using System;
using System.Linq;
using System.Windows;

namespace CommonFrontEnd.ViewModel.Institution
{
    public class DoNotShowSettingVM : BaseViewModel
    {
        public static View.Institution.DoNotShowSetting objDoNotShowSetting;

        public static DoNotShowSettingVM _getinstance;

        /// <summary>
        /// Creates the instance lazily on first access and returns the same one afterwards, so the
        /// mode picked by the constructor stays as it was unless _getinstance is replaced.
        /// </summary>
        public static DoNotShowSettingVM GetInstance
        {
            get
            {
                if (_getinstance == null)
                {
                    _getinstance = new DoNotShowSettingVM();
                }
                return _getinstance;
            }
        }

        bool _ChkAutoRecall = false;
        string _AutoRecallVisiblity = ConstantMessages.Collapsed;
        string _MessagePopUpVisiblity = ConstantMessages.Collapsed;
        public bool ReadPermanentFlag = false;
        public bool Flag_Permanent = false;
        public bool Flag_Current = false;

        /// <summary>
        /// Exactly one of the two visibility fields becomes Visible here; SaveBtn_Click later tests
        /// them in the same order to decide what to save.
        /// </summary>
        public DoNotShowSettingVM()
        {
            if (MainWindowVM.DoNotShowSettingVisibility == ConstantMessages.Visible)
                AutoRecallVisiblity = ConstantMessages.Visible;
            else
            {
                MessagePopUpVisiblity = ConstantMessages.Visible;
                DNS_TgroupFlag = false;
                DNS_ZgroupFlag = false;
                DNS_SurvMsrFlag = false;
            }
        }

        private RelayCommand _closeWindowOnEscCommand;

        public RelayCommand CloseWindowOnEscCommand
            => _closeWindowOnEscCommand ?? (_closeWindowOnEscCommand = new RelayCommand(e => CloseWindowOnEsc()));

        private RelayCommand _SaveBtn;

        public RelayCommand SaveBtn
            => _SaveBtn ?? (_SaveBtn = new RelayCommand(e => SaveBtn_Click()));

        private RelayCommand _CancelBtn;

        public RelayCommand CancelBtn
            => _CancelBtn ?? (_CancelBtn = new RelayCommand(e => CancelBtn_Click()));

        bool _IsPermanentChecked;
        bool _IsCurrentChecked;

        bool _ChkTgroup;
        bool _ChkZgroup;
        bool _ChkSurvgroup;
        string _ReplyMessage;

        public bool Current_ChkTgroup;
        public bool Current_ChkZgroup;
        public bool Current_ChkSurvgroup;
        public bool Permanent_ChkTgroup;
        public bool Permanent_ChkZgroup;
        public bool Permanent_ChkSurvgroup;


        public bool ChkAutoRecall
        {
            get
            {
                return _ChkAutoRecall;
            }
            set
            {
                _ChkAutoRecall = value;
                NotifyPropertyChanged("ChkAutoRecall");
            }
        }

        public bool IsPermanentChecked
        {
            get
            {
                return _IsPermanentChecked;
            }
            set
            {
                _IsPermanentChecked = value;
                NotifyPropertyChanged("IsPermanentChecked");
            }
        }

        public bool IsCurrentChecked
        {
            get
            {
                return _IsCurrentChecked;
            }
            set
            {
                _IsCurrentChecked = value;
            }
        }

        /// <summary>
        /// Tested first by SaveBtn_Click; when it is Visible, only the auto-recall choice is saved
        /// and the group settings are left untouched.
        /// </summary>
        public string AutoRecallVisiblity
        {
            get
            {
                return _AutoRecallVisiblity;
            }
            set
            {
                _AutoRecallVisiblity = value;
            }
        }

        public string MessagePopUpVisiblity
        {
            get
            {
                return _MessagePopUpVisiblity;
            }
            set
            {
                _MessagePopUpVisiblity = value;
            }
        }
        
        public bool ChkTgroup
        {
            get
            {
                return _ChkTgroup;
            }
            set
            {
                _ChkTgroup = value;
                NotifyPropertyChanged("ChkTgroup");
            }
        }

        public bool ChkZgroup
        {
            get
            {
                return _ChkZgroup;
            }
            set
            {
                _ChkZgroup = value;
                NotifyPropertyChanged("ChkZgroup");
            }
        }

        public bool ChkSurvgroup
        {
            get
            {
                return _ChkSurvgroup;
            }
            set
            {
                _ChkSurvgroup = value;
                NotifyPropertyChanged("ChkSurvgroup");
            }
        }

        public string ReplyMessage
        {
            get
            {
                return _ReplyMessage;
            }
            set
            {
                _ReplyMessage = value;
                NotifyPropertyChanged("ReplyMessage");
            }
        }

        /// <summary>
        /// In popup mode, choosing neither option only sets a prompt message, but OnLoad_Settings
        /// still runs. If both options are checked, the permanent block runs last, so
        /// Flag_Permanent ends true, Flag_Current ends false, and the permanent message is the one
        /// shown.
        /// </summary>
        public void SaveBtn_Click()
        {
            //Since it's written in the same window 
            //1 Auto Recall
            //2 Msg Popup for TGroup,ZGroup,MSR splitting
            if (AutoRecallVisiblity == ConstantMessages.Visible)
            {
                // In this mode only the shared CommonFunctions value changes; nothing is written
                // to the INI file.
                CommonFunctions.SplitAutoRecallDialog = ChkAutoRecall;
                ReplyMessage = "Settings Saved Successfully";
            }
            else if (MessagePopUpVisiblity == ConstantMessages.Visible)
            {

                if (!IsCurrentChecked && !IsPermanentChecked)
                {
                    ReplyMessage = "Please select any settings";
                }

                if (IsCurrentChecked)
                {
                    Current_ChkTgroup = ChkTgroup;
                    Current_ChkZgroup = ChkZgroup;
                    Current_ChkSurvgroup = ChkSurvgroup;

                    Flag_Current = true;
                    Flag_Permanent = false;
                    ReplyMessage = "Current Settings Saved Successfully";
                }
                if (IsPermanentChecked)
                {

                    Flag_Permanent = true;
                    Flag_Current = false;

                    // Each value is stored as bool.ToString(), giving "True" or "False", under the
                    // DoNotShowSetting section, which is what Loadwhilelogin reads back with
                    // Convert.ToBoolean.
                    MainWindowVM.parserOS.AddSetting("DoNotShowSetting", "Permanent", IsPermanentChecked.ToString());

                    Permanent_ChkZgroup = ChkZgroup;
                    Permanent_ChkTgroup = ChkTgroup;
                    Permanent_ChkSurvgroup = ChkSurvgroup;

                    MainWindowVM.parserOS.AddSetting("DoNotShowSetting", "T_Group", Permanent_ChkTgroup.ToString());
                    MainWindowVM.parserOS.AddSetting("DoNotShowSetting", "Z_Group", Permanent_ChkZgroup.ToString());
                    MainWindowVM.parserOS.AddSetting("DoNotShowSetting", "Surv_Group", Permanent_ChkSurvgroup.ToString());

                    // Writes the settings to the file at MainWindowVM.OrderSettingsINIPath after
                    // the four AddSetting calls above.
                    MainWindowVM.parserOS.SaveSettings(MainWindowVM.OrderSettingsINIPath.ToString());

                    // A permanent save also becomes the session's current choice, so
                    // OnLoad_Settings below picks it up.
                    Current_ChkZgroup = Permanent_ChkZgroup;
                    Current_ChkTgroup = Permanent_ChkTgroup;
                    Current_ChkSurvgroup = Permanent_ChkSurvgroup;

                    // LoadCurrentSettings clears ReplyMessage, so the success text has to be set
                    // after this call, not before it.
                    LoadCurrentSettings();

                    ReplyMessage = "Permanent Settings Saved Successfully";
                }
                // Runs on every popup-mode save, pushing Current_* into the DNS_* flags; when only
                // Permanent is checked, those Current_* values were just refreshed above.
                OnLoad_Settings();
            }
         }

        public void CancelBtn_Click()
        {
            CloseWindow();
        }

        /// <summary>
        /// Hides rather than closes the window, after saving its position and dropping it from the
        /// window registry, so the same window instance can be shown again.
        /// </summary>
        private void CloseWindow()
        {
            View.Institution.DoNotShowSetting mWindow = Application.Current.Windows.OfType<View.Institution.DoNotShowSetting>().FirstOrDefault();
            CommonFunctions.SetWindowsLocation(mWindow);
            CommonFunctions.RemoveFromWindowsDict(mWindow?.Name);
            mWindow?.Hide();
            MainWindowVM.FocusOnMainWindow();
        }

        /// <summary>
        /// Same steps as CloseWindow, plus re-enabling, focusing and activating the owner window
        /// before this one is hidden.
        /// </summary>
        private void CloseWindowOnEsc()
        {
            View.Institution.DoNotShowSetting mWindow = Application.Current.Windows.OfType<View.Institution.DoNotShowSetting>().FirstOrDefault();
            CommonFunctions.SetWindowsLocation(mWindow);
            if (mWindow.Owner != null)
            {
                mWindow.Owner.IsEnabled = true;
                mWindow.Owner.Focus();
                mWindow.Owner.Activate();
            }

            CommonFunctions.RemoveFromWindowsDict(mWindow?.Name);
            mWindow?.Hide();
            MainWindowVM.FocusOnMainWindow();
        }

        /// <summary>
        /// Puts the stored permanent choices back on the checkboxes and clears any earlier save
        /// message; the DNS_* flags are not changed.
        /// </summary>
        public void LoadPermanentSettings()
        {
            ReplyMessage = string.Empty;
            ChkTgroup = Permanent_ChkTgroup;
            ChkZgroup = Permanent_ChkZgroup ;
            ChkSurvgroup = Permanent_ChkSurvgroup;
        }

        public void LoadCurrentSettings()
        {
            ReplyMessage = string.Empty;
            ChkTgroup = Current_ChkTgroup;
            ChkZgroup = Current_ChkZgroup;
            ChkSurvgroup= Current_ChkSurvgroup;
        }

        public bool DNS_TgroupFlag = false;
        public bool DNS_ZgroupFlag = false;
        public bool DNS_SurvMsrFlag = false;
        /// <summary>
        /// Makes the session values in Current_* the effective DNS_* flags; until this runs after a
        /// save or at login, those flags keep their previous values, false from initialization.
        /// </summary>
        public void OnLoad_Settings()
        {
            DNS_TgroupFlag = Current_ChkTgroup;
            DNS_ZgroupFlag = Current_ChkZgroup;
            DNS_SurvMsrFlag = Current_ChkSurvgroup;
        }

        /// <summary>
        /// Convert.ToBoolean gives false for a null value and throws FormatException for text other
        /// than True or False in any case. The mode flags are set to Permanent whatever was read.
        /// When the stored flag is false, Current_* keep their existing values, false on a fresh
        /// instance, so OnLoad_Settings leaves all three DNS_* flags false at first login.
        /// </summary>
        public void Loadwhilelogin()
        {
            ReadPermanentFlag = Convert.ToBoolean(MainWindowVM.parserOS.GetSetting("DoNotShowSetting", "Permanent"));
            Flag_Permanent = true;
            Flag_Current = false;
            if (ReadPermanentFlag)
            {
                IsPermanentChecked = ReadPermanentFlag;
                Flag_Permanent = true;
                Flag_Current = false;
                // The permanent, current and checkbox layers all receive the stored values, so the
                // window opens showing the saved choices.
                Permanent_ChkTgroup = Convert.ToBoolean(MainWindowVM.parserOS.GetSetting("DoNotShowSetting", "T_Group"));
                Permanent_ChkZgroup = Convert.ToBoolean(MainWindowVM.parserOS.GetSetting("DoNotShowSetting", "Z_Group"));
                Permanent_ChkSurvgroup = Convert.ToBoolean(MainWindowVM.parserOS.GetSetting("DoNotShowSetting", "Surv_Group"));

                Current_ChkTgroup = Permanent_ChkTgroup;
                Current_ChkZgroup = Permanent_ChkZgroup;
                Current_ChkSurvgroup = Permanent_ChkSurvgroup;

                ChkTgroup = Permanent_ChkTgroup;
                ChkZgroup = Permanent_ChkZgroup;
                ChkSurvgroup = Permanent_ChkSurvgroup; 
            }

            OnLoad_Settings();
        }
    }
}
