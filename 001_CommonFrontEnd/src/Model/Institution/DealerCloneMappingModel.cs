/*
 * Represents a selectable dealer entry and implements INotifyPropertyChanged itself instead of
 * inheriting it from a base class. Only DealerIsChecked raises a notification, so checkbox
 * bindings update while the identifier and name fields do not.
 */
using System;
using System.ComponentModel;

namespace CommonFrontEnd.Model.Institution
{
    public class DealerCloneMappingModel : INotifyPropertyChanged
    {
        public int Identifier { get; set; }
        public string DealerName { get; set; }

        private bool _DealerIsChecked;
        public bool DealerIsChecked
        {
            get { return _DealerIsChecked; }
            set { _DealerIsChecked = value; NotifyPropertyChanged("DealerIsChecked"); }
        }
        public int DealerTraderId { get; set; }
        public string DealerNameId { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                PropertyChanged(this, e);
            }
        }

        /// <summary>
        /// Initialised with an empty delegate so invoking it never meets null; handlers receive a
        /// null sender because the event is static and shared by all instances.
        /// </summary>
        public static event EventHandler<PropertyChangedEventArgs> StaticPropertyChanged = delegate { };
        public static void NotifyStaticPropertyChanged(string propertyName)
        {
            StaticPropertyChanged(null, new PropertyChangedEventArgs(propertyName));
        }
    }
}
