/*
 * Describes one grid column's saved layout for a member, trader and screen, and raises
 * PropertyChanged on every set, after the value is stored. Width appears twice: as an int named
 * width and as a string named Width, each with its own field, so setting one leaves the other
 * unchanged. NotifyPropertyChanged is public, so outside code can also raise a change for any
 * name.
 */
using System.ComponentModel;

namespace CommonFrontEnd.Model.Profiling
{
    public class ColumnProfilingModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Lower-case int width, a separate member from the string Width below, because C# names
        /// are case sensitive.
        /// </summary>
        private int _width;
        public int width
        {
            get { return _width; }
            set { _width = value; NotifyPropertyChanged("width"); }
        }
        
        private string _MemberID;
        public string MemberID
        {
            get { return _MemberID; }
            set { _MemberID = value; NotifyPropertyChanged("MemberID"); }
        }

        private string _TraderID;
        public string TraderID
        {
            get { return _TraderID; }
            set { _TraderID = value; NotifyPropertyChanged("TraderID"); }
        }

        private string _FileName;
        public string FileName
        {
            get
            {
                return _FileName;
            }
            set
            {
                _FileName = value;
                NotifyPropertyChanged("FileName");
            }
        }

        private string _ColProfile;
        public string ColProfile
        {
            get
            {
                return _ColProfile;
            }
            set
            {
                _ColProfile = value;
                NotifyPropertyChanged("ColProfile");
            }
        }


        private string _ScreenName;
        
        public string ScreenName
        {
            get
            {
                return _ScreenName;
            }
            set
            {
                _ScreenName = value;
                NotifyPropertyChanged("ScreenName");
            }
        }


        private string _ColumnName;

        public string ColumnName
        {
            get
            {
                return _ColumnName;
            }
            set
            {
                _ColumnName = value;
                NotifyPropertyChanged("ColumnName");
            }
        }
        
        /// <summary>
        /// The string Width notifies with "Width" and the int notifies with "width", so a binding
        /// picks up only the one whose exact name it uses.
        /// </summary>
        private string _Width;
        public string Width
        {
            get
            {
                return _Width;
            }
            set
            {
                _Width = value;
                NotifyPropertyChanged("Width");
            }
        }


        /// <summary>
        /// Held as text, so if positions are compared as strings, "10" sorts before "2" unless they
        /// are converted to numbers first.
        /// </summary>
        private string _ColumnPosition;
        public string ColumnPosition
        {
            get
            {
                return _ColumnPosition;
            }
            set
            {
                _ColumnPosition = value;
                NotifyPropertyChanged("ColumnPosition");
            }
        }

        /// <summary>
        /// Short, so values are limited to the range -32768 to 32767; defaults to 0.
        /// </summary>
        private short _ColPriorityValue;
        public short ColPriorityValue
        {
            get
            {
                return _ColPriorityValue;
            }
            set
            {
                _ColPriorityValue = value;
                NotifyPropertyChanged("ColPriorityValue");
            }
        }

        /// <summary>
        /// Both bool flags here default to false until set.
        /// </summary>
        private bool _DefaultProfile;
        public bool DefaultProfile
        {
            get
            {
                return _DefaultProfile;
            }
            set
            {
                _DefaultProfile = value;
                NotifyPropertyChanged("DefaultProfile");
            }
        }

        private bool _LstColumnIsChecked;
        public bool LstColumnIsChecked
        {
            get
            {
                return _LstColumnIsChecked;
            }
            set
            {
                _LstColumnIsChecked = value;
                NotifyPropertyChanged("LstColumnIsChecked");
            }
        }


        private string _ColFullName;
        public string ColFullName
        {
            get
            {
                return _ColFullName;
            }
            set
            {
                _ColFullName = value;
                NotifyPropertyChanged("ColFullName");
            }
        }

        /// <summary>
        /// Defaults to 0, which is a valid first position, so an unset index cannot be told apart
        /// from a real 0.
        /// </summary>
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

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Public, unlike in the other models here; it skips the call when no handler is attached
        /// and passes this instance as the sender.
        /// </summary>
        public void NotifyPropertyChanged(string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
                PropertyChanged(this, e);
            }
        }
    }
}
