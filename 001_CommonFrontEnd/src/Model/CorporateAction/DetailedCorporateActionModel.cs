/*
 * Pairs a short Purpose value with its PurposeFullName text; each setter simply stores its value.
 */
using System;
using System.ComponentModel;

namespace CommonFrontEnd.Model.CorporateAction
{
    public class DetailedCorporateActionModel : INotifyPropertyChanged
    {
        private string _Purpose;
        public string Purpose
        {
            get { return _Purpose; }
            set
            {
                _Purpose = value;
            }
        }
        private string _PurposeFullName;
        public string PurposeFullName
        {
            get { return _PurposeFullName; }
            set
            {
                _PurposeFullName = value;
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for the given name only when at least one handler is attached.
        /// </summary>
        private void OnPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
