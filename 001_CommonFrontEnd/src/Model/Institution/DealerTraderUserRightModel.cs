/*
 * Describes one user right entry for a category and field. The four descriptive strings are set
 * silently, so bindings pick them up only when first bound. The checked and enabled flags raise
 * notifications through the inherited NotifyPropertyChanged.
 */
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.Model.Institution
{
    public class DealerTraderUserRightModel : BaseViewModel
    {
        private string _UserCategory;
        public string UserCategory
        {
            get { return _UserCategory; }
            set { _UserCategory = value;  }
        }

        private string _FieldName;
        public string FieldName
        {
            get { return _FieldName; }
            set { _FieldName = value; }
        }

        private string _UserRightType;
        public string UserRightType
        {
            get { return _UserRightType; }
            set { _UserRightType = value; }
        }

        private string _UserRightName;
        public string UserRightName
        {
            get { return _UserRightName; }
            set { _UserRightName = value; }
        }

        /// <summary>
        /// LstRightIsChecked and IsLstRightEnabled are independent: setting one never changes the
        /// other, so a disabled right can still be checked.
        /// </summary>
        private bool _LstRightIsChecked;
        public bool LstRightIsChecked
        {
            get { return _LstRightIsChecked; }
            set { _LstRightIsChecked = value; NotifyPropertyChanged("LstRightIsChecked"); }
        }
        private bool _IsLstRightEnabled;
        public bool IsLstRightEnabled
        {
            get { return _IsLstRightEnabled; }
            set { _IsLstRightEnabled = value; NotifyPropertyChanged("IsLstRightEnabled"); }
        }
    }
}
