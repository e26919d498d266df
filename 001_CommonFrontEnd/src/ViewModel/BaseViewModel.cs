/*
 * Raises change notifications for bound views: per-instance ones through INotifyPropertyChanged
 * and class-wide ones through a static event.
 */
using System;
using System.ComponentModel;

namespace CommonFrontEnd.ViewModel
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The default empty name signals that all properties changed.
        /// </summary>
        public void NotifyPropertyChanged(string propertyName="")
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                PropertyChangedEventArgs args = new PropertyChangedEventArgs(propertyName);
                PropertyChanged(this, args);
            }
        }
        /// <summary>
        /// The empty delegate lets the call below run with no subscribers.
        /// </summary>
        public static event EventHandler<PropertyChangedEventArgs> StaticPropertyChanged = delegate { };
        public static void NotifyStaticPropertyChanged(string propertyName)
        {
            StaticPropertyChanged(null, new PropertyChangedEventArgs(propertyName));
        }
    }
}
