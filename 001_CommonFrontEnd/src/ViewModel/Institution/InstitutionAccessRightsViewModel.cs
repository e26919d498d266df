/*
 * Shows a fixed set of institution access rights as checkboxes and submits the checked ones as a
 * bit mask in an InstAdminUserRightsRequest. LoadRightsList fills the static master list
 * InstitutionAccessRightsMemory, and PopulateDataInListForInstRights copies it into two static
 * display lists that share the same copied items. RightsInitialize writes the edited checks back
 * into the master list by right name and turns them into UserRightStatus, which
 * OnClickOfSubmitButton sends through INSTAuthenticationProcessor. Lists and messages are static
 * and announce changes through StaticPropertyChanged, so every instance shares them.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.Processor.INST;
using CommonFrontEnd.View.Institution;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace CommonFrontEnd.ViewModel.Institution
{
    public class InstitutionAccessRightsViewModel
    {
        public static InstitutionAccessRightsViewModel _getinstance;
        public static string UserMappedRights;
        private static string _errorMessage;
        private static int _userRights;

        /// <summary>
        /// Clears ErrorMessage on every access, not only on creation, so reaching the instance
        /// through this property wipes any message being shown.
        /// </summary>
        public static InstitutionAccessRightsViewModel GetInstance
        {
            get
            {
                if (_getinstance == null)
                {
                    _getinstance = new InstitutionAccessRightsViewModel();
                }
                InstitutionAccessRightsViewModel.ErrorMessage = string.Empty;

                return _getinstance;
            }
        }

        /// <summary>
        /// Mask built by RightsInitialize and sent as Rights; it is reset to 0 at the start of each
        /// build.
        /// </summary>
        public int UserRightStatus = 0;

        /// <summary>
        /// Master list: its order defines bit positions, and its checked states are updated from
        /// the display items by RightsInitialize.
        /// </summary>
        private static ObservableCollection<InstitutionAccessRightsModel> _InstitutionAccessRightsMemory = new ObservableCollection<InstitutionAccessRightsModel>();

        public static ObservableCollection<InstitutionAccessRightsModel> InstitutionAccessRightsMemory
        {
            get
            {
                return _InstitutionAccessRightsMemory;
            }
            set
            {
                _InstitutionAccessRightsMemory = value;
                NotifyStaticPropertyChanged("InstitutionAccessRightsMemory");
            }
        }

        /// <summary>
        /// Holds the same item objects as lstDisplayInstRights, so a checkbox change made through
        /// the display list is seen here when RightsInitialize reads it.
        /// </summary>
        private static ObservableCollection<InstitutionAccessRightsModel> _lstCopyTempDisplayInstRights = new ObservableCollection<InstitutionAccessRightsModel>();

        public static ObservableCollection<InstitutionAccessRightsModel> lstCopyTempDisplayInstRights
        {
            get
            {
                return _lstCopyTempDisplayInstRights;
            }
            set
            {
                _lstCopyTempDisplayInstRights = value;
                NotifyStaticPropertyChanged("lstCopyTempDisplayInstRights");
            }
        }

        private static ObservableCollection<InstitutionAccessRightsModel> _lstDisplayInstRights = new ObservableCollection<InstitutionAccessRightsModel>();

        public static ObservableCollection<InstitutionAccessRightsModel> lstDisplayInstRights
        {
            get
            {
                return _lstDisplayInstRights;
            }
            set
            {
                _lstDisplayInstRights = value;
                NotifyStaticPropertyChanged("lstDisplayInstRights");
            }
        }

        public static string ErrorMessage
        {
            get
            {
                return _errorMessage;
            }
            set
            {
                _errorMessage = value;
                NotifyStaticPropertyChanged("ErrorMessage");
            }
        }

        public static int UserRights
        {
            get
            {
                return _userRights;
            }
            set
            {
                _userRights = value;
                NotifyStaticPropertyChanged("UserRights");
            }
        }

        #region | INPC | 
        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                PropertyChanged.Invoke(this, e);
            }
        }

        public static event EventHandler<PropertyChangedEventArgs> StaticPropertyChanged = (a, b) => { };
        public static void NotifyStaticPropertyChanged(string propertyName)
        => StaticPropertyChanged(null, new PropertyChangedEventArgs(propertyName));
        #endregion | INPC |



        private RelayCommand _closeWindowOnEscCommand;
        public RelayCommand CloseWindowOnEscCommand => _closeWindowOnEscCommand ?? (_closeWindowOnEscCommand = new RelayCommand(e => CloseWindowOnEsc()));


        private RelayCommand _SubmitButton;
        public RelayCommand SubmitButton => _SubmitButton ?? (_SubmitButton = new RelayCommand(e1 => OnClickOfSubmitButton()));

        private RelayCommand _ClearScreen;

        public RelayCommand ClearScreen
            => _ClearScreen ?? (_ClearScreen = new RelayCommand(e1 => OnClickOfClearScreen()));

        /// <summary>
        /// Builds the display lists from whatever the master list holds now; if LoadRightsList has
        /// not run yet, they start empty until the clear command rebuilds them.
        /// </summary>
        public InstitutionAccessRightsViewModel()
        {
            PopulateDataInListForInstRights();
        }

        private static string _ReasonMessage;

        public static string ReasonMessage
        {
            get
            {
                return _ReasonMessage;
            }
            set
            {
                _ReasonMessage = value;
                NotifyStaticPropertyChanged("ReasonMessage");
            }
        }

        /// <summary>
        /// Checks are folded into the master list and the mask before the request is built, so the
        /// master list already holds the submitted choices when the request is sent. Source member
        /// and dealer come from the login details, and both targets are -1.
        /// </summary>
        public void OnClickOfSubmitButton()
        {
            ErrorMessage = string.Empty;
            RightsInitialize();
            InstAdminUserRightsRequest instAdminUserRightsRequestObj = new InstAdminUserRightsRequest()
            {
                MessageType = 4071,
                MessageTag = 0,
                RandomKey = 0,
                SourceMember = UtilityLoginDetails.GETInstance.InstId,
                SourceTrader = UtilityLoginDetails.GETInstance.DealerId,
                TargetMember = -1,
                TargetTrader = -1,
                LocalTimeStamp = string.Empty,
                InstId = UtilityLoginDetails.GETInstance.InstId,
                DealerId = UtilityLoginDetails.GETInstance.DealerId,
                Rights = UserRightStatus
            };
            INSTAuthenticationProcessor instauth = new INSTAuthenticationProcessor();
            instauth.ProcessInstAdminUserRightsRequest(instAdminUserRightsRequestObj);
        }

        /// <summary>
        /// Does nothing unless the access rights window is open; otherwise rebuilds the display
        /// lists from the master list, dropping checks not yet submitted, since those live only on
        /// the display copies.
        /// </summary>
        public void OnClickOfClearScreen()
        {
            var mWindow = Application.Current.Windows.OfType<InstitutionAccessRights>().FirstOrDefault();
            if (mWindow != null)
            {
                InstitutionAccessRightsViewModel.ErrorMessage = string.Empty;
                PopulateDataInListForInstRights();
            }
        }

        /// <summary>
        /// Appends to the master list without clearing it, so a second call adds the six rights
        /// again after the first six.
        /// </summary>
        public static void LoadRightsList()
        {
            // In Enumerations.AccessRights' order: each right's place is its bit.
            string[] instRights = { "Modification of Fully Executed Instruction", "Parent Instruction Add/Modify/Delete", "Split Instruction Add/Modify/Delete", "Parent Instruction File Upload", "Instruction Recall", "Allocation" };
            for (int i = 0; i < instRights.Length; i++)
            {
                InstitutionAccessRightsModel InstitutionAccessRightsModelObj = new InstitutionAccessRightsModel()
                {
                    Rights = instRights[i],
                };
                InstitutionAccessRightsMemory.Add(InstitutionAccessRightsModelObj);
            }
        }

        /// <summary>
        /// Creates a fresh copy of each master item with its name and checked state and adds that
        /// same copy to both lists, so edits made in the window leave the master list unchanged
        /// until submit.
        /// </summary>
        public void PopulateDataInListForInstRights()
        {
            lstDisplayInstRights.Clear();

            ErrorMessage = string.Empty;
            ReasonMessage = string.Empty;

            lstCopyTempDisplayInstRights.Clear();
            //Assigned rights are set to isChecked here
            foreach (InstitutionAccessRightsModel item in InstitutionAccessRightsMemory.ToList())
            {
                InstitutionAccessRightsModel temp = new InstitutionAccessRightsModel();
                temp.Rights = item.Rights;
                temp.LstInstRightIsChecked = item.LstInstRightIsChecked;
                lstCopyTempDisplayInstRights.Add(temp);
                lstDisplayInstRights.Add(temp);
            }

        }

        /// <summary>
        /// Matches by the Rights text; a display item with no matching name changes nothing, and
        /// items sharing a name all take the value of the last matching display item.
        /// </summary>
        public void RightsInitialize()
        {
            List<InstitutionAccessRightsModel> lstInstRights = InstitutionAccessRightsMemory.ToList();

            foreach (InstitutionAccessRightsModel item in lstCopyTempDisplayInstRights)
            {
                foreach (InstitutionAccessRightsModel Inst in lstInstRights)
                {
                    if (Inst.Rights == item.Rights)
                    {
                        Inst.LstInstRightIsChecked = item.LstInstRightIsChecked;
                    }
                }
            }

            // Bit i is set when the master item at position i is checked: with items 0 and 2
            // checked, Value is 1 + 4 = 5. Convert.ToByte throws OverflowException from i = 8
            // (256), so the master list must hold at most eight entries; the six rights give at
            // most 63.
            UserRightStatus = 0;
            int Value = 0;
            for (int i = 0; i < lstInstRights.Count; i++)
            {
                if (lstInstRights[i].LstInstRightIsChecked == true)
                {
                    Value = Value + Convert.ToByte(Math.Pow(2, i));
                }
            }
            UserRightStatus = Convert.ToInt32(Value);
        }

        public static InstitutionAccessRights objInstitutionAccessRights = null;

        /// <summary>
        /// Clears the error before hiding, so the message is gone when the window is shown again;
        /// the window instance is kept in the static objInstitutionAccessRights field.
        /// </summary>
        private void CloseWindowOnEsc()
        {
            InstitutionAccessRightsViewModel.ErrorMessage = string.Empty;
            objInstitutionAccessRights = Application.Current.Windows.OfType<InstitutionAccessRights>().FirstOrDefault();
            CommonFunctions.SetWindowsLocation(objInstitutionAccessRights);
            if (objInstitutionAccessRights.Owner != null)
            {
                objInstitutionAccessRights.Owner.IsEnabled = true;
                objInstitutionAccessRights.Owner.Focus();
                objInstitutionAccessRights.Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(objInstitutionAccessRights?.Name);
            objInstitutionAccessRights?.Hide();
            MainWindowVM.FocusOnMainWindow();
        }
    }
}
