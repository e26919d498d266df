/*
 * Describes one news item for binding: a short category, a long id, the headline and a link
 * string. Each property raises PropertyChanged with its own name after its backing field is
 * written.
 */
using System;
using System.ComponentModel;

namespace CommonFrontEnd.Model
{
    public class NewsModel : INotifyPropertyChanged
    {
        /// <summary>
        /// The short and long fields default to 0 and the strings to null until set, so an unset
        /// item reads as category 0 and id 0.
        /// </summary>
        private short _NewsCategory;
        private long _NewsId;
        private string _NewsHeadline;
        private string _ObjNewsURL;

        public short NewsCategory
        {
            get
            {
                return _NewsCategory;
            }
            set
            {
                _NewsCategory = value;
                NotifyPropertyChanged("NewsCategory");
            }
        }

        public long NewsId
        {
            get
            {
                return _NewsId;
            }
            set
            {
                _NewsId = value;
                NotifyPropertyChanged("NewsId");
            }
        }

        public string NewsHeadline
        {
            get
            {
                return _NewsHeadline;
            }
            set
            {
                _NewsHeadline = value;
                NotifyPropertyChanged("NewsHeadline");
            }
        }

        public string ObjNewsURL
        {
            get
            {
                return _ObjNewsURL;
            }
            set
            {
                _ObjNewsURL = value;
                NotifyPropertyChanged("ObjNewsURL");
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Private, so only these setters raise notifications, and the call is skipped when no
        /// handler is attached.
        /// </summary>
        private void NotifyPropertyChanged(String propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
