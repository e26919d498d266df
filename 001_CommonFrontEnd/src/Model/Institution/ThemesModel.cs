/*
 * Holds one theme row that links a theme to a screen for a dealer, with a checked flag and a
 * creation time. It implements INotifyPropertyChanged directly instead of using BaseViewModel.
 * Every setter except ScreenName stores the value and then raises PropertyChanged under its own
 * name. A separate static event lets code announce changes to static properties by name through
 * NotifyStaticPropertyChanged.
 */
using System;
using CommonFrontEnd.Common;
using System.ComponentModel;

namespace CommonFrontEnd.Model.Institution
{
    public class ThemesModel : INotifyPropertyChanged
    {

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// This event starts with an empty delegate, so raising it never finds null. Because it is
        /// static, it keeps every subscriber referenced until that subscriber removes its handler.
        /// </summary>
        public static event EventHandler<PropertyChangedEventArgs> StaticPropertyChanged =
       delegate { };

        /// <summary>
        /// The instance event may have no subscribers, so it is checked for null before it is
        /// raised.
        /// </summary>
        private void NotifyPropertyChanged(String propertyName = "")
        {
            if (PropertyChanged != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                PropertyChanged(this, e);
            }
        }

        public static void NotifyStaticPropertyChanged(string propertyName)
        {

            // The sender is null because a static property belongs to no instance.
            StaticPropertyChanged(null, new PropertyChangedEventArgs(propertyName));

        }
                
        private string _ThemeId;
        private string _DealerMemberId;
        private string _DealerTraderId;
        private string _ThemeName;
        private string _ScreenId;
        private bool _ScreenIsChecked;
        /// <summary>
        /// This is captured once, when the object is created, as local time formatted by the
        /// current culture. The text therefore differs between machines with different regional
        /// settings.
        /// </summary>
        private string _CreatedDateTime = DateTime.Now.ToString();

        /// <summary>
        /// ScreenName is an auto-property, so unlike the other properties it raises no notification
        /// when set.
        /// </summary>
        public string ScreenName { get; set; }

        public string ThemeId 
        {
            get
            {
                return _ThemeId;
            }
            set
            {
                _ThemeId = value;
                NotifyPropertyChanged("ThemeId");
            }
        }

        public string CreatedDateTime
        {
            get
            {
                return _CreatedDateTime;
            }
            set
            {
                _CreatedDateTime = value;
                NotifyPropertyChanged("CreatedDateTime");
            }
        }

        public string DealerMemberId
        {
            get
            {
                return _DealerMemberId;
            }
            set
            {
                _DealerMemberId = value;
                NotifyPropertyChanged("DealerMemberId");
            }
        }

        public string DealerTraderId
        {
            get
            {
                return _DealerTraderId;
            }
            set
            {
                _DealerTraderId = value;
                NotifyPropertyChanged("DealerTraderId");
            }
        }

        public string ThemeName
        {
            get
            {
                return _ThemeName;
            }
            set
            {
                _ThemeName = value;
                NotifyPropertyChanged("ThemeName");
            }
        }

        public string ScreenId
        {
            get
            {
                return _ScreenId;
            }
            set
            {
                _ScreenId = value;
                NotifyPropertyChanged("ScreenId");
            }
        }

        public bool ScreenIsChecked
        {
            get
            {
                return _ScreenIsChecked;
            }
            set
            {
                _ScreenIsChecked = value;
                NotifyPropertyChanged("ScreenIsChecked");
            }
        }
    }
}
