/*
 * Holds one access-right entry as a rights label plus a checked flag, and raises PropertyChanged
 * when either of them is set. A shared instance is created on the first read of GETInstance and
 * returned on every later read, while separate instances can still be built with new. A static
 * event lets callers announce changes that belong to the class rather than to any one instance.
 */
using System;

namespace CommonFrontEnd.Model.Institution
{
    public class InstitutionAccessRightsModel: System.ComponentModel.INotifyPropertyChanged
    {
        private static InstitutionAccessRightsModel mobjInstance = null;
       
        public static InstitutionAccessRightsModel GETInstance
        {
            get
            {
                if (mobjInstance == null)
                {

                    mobjInstance = new InstitutionAccessRightsModel();
                }
                return mobjInstance;
            }
        }

        private bool _LstInstRightIsChecked;
        private string _rights;

        
        public bool LstInstRightIsChecked
        {
            get { return _LstInstRightIsChecked; }
            set
            {
                _LstInstRightIsChecked = value;
                NotifyPropertyChanged("LstInstRightIsChecked");
            }
        }
        public string Rights
        {
            get { return _rights; }
            set
            {
                _rights = value;
                NotifyPropertyChanged("Rights");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(String propertyName = "")
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                var e = new System.ComponentModel.PropertyChangedEventArgs(propertyName);
                PropertyChanged(this, e);
            }
        }
        /// <summary>
        /// The event starts with an empty handler, so it is not null at first and
        /// NotifyStaticPropertyChanged can raise it without a check. The sender is passed as null
        /// because no instance is involved.
        /// </summary>
        public static event System.EventHandler<System.ComponentModel.PropertyChangedEventArgs> StaticPropertyChanged = (s, e) => { };
        public static void NotifyStaticPropertyChanged(String propertyName)
        {
            StaticPropertyChanged(null, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}
