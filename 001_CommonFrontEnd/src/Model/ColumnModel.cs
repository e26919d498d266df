/*
 * Describes one grid column by its header text, position and width, and raises PropertyChanged
 * under the matching property name on every assignment, even when the new value equals the old
 * one, so a WPF binding can follow edits.
 */
using System;
using System.ComponentModel;

namespace CommonFrontEnd.Model
{
    /// <summary>
    /// For column
    /// </summary>
    public class ColumnModel : INotifyPropertyChanged
    {
        #region AutoProperty Changed
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Called with no argument, it sends an empty property name, which WPF bindings treat as
        /// every property having changed. The null check skips raising the event when nothing has
        /// subscribed.
        /// </summary>
        public void NotifyPropertyChanged(String propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChangedEventArgs eventArgs = new PropertyChangedEventArgs(propertyName);
                PropertyChanged(this, eventArgs);
            }
        }
        #endregion AutoProperty Changed

        private string _Header;
        public string Header
        {
            get
            {
                return _Header;
            }

            set
            {
                _Header = value;
                NotifyPropertyChanged("Header");
            }
        }

        private int _index;
        public int index
        {
            get
            {
                return _index;
            }

            set
            {
                _index = value;
                NotifyPropertyChanged("index");
            }
        }

        private int _width;
        public int width
        {
            get
            {
                return _width;
            }

            set
            {
                _width = value;
                NotifyPropertyChanged("width");
            }
        }
    }
}
