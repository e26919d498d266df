/*
 * Bindable entry for one file in a CSV conversion list, holding a path, a name and two independent
 * selection flags. Each setter raises PropertyChanged with its own property name. FilePath starts
 * as an empty string while FileName starts as null, so code that reads FileName before it is set
 * must allow for null.
 */
namespace CommonFrontEnd.Model
{
    public class ConvertToCSVModel : System.ComponentModel.INotifyPropertyChanged
    {
        private bool _IsSelected;
        public bool IsSelected
        {
            // IsSelected and CheckBoxChecked are separate: setting one neither changes nor
            // notifies the other.
            get { return _IsSelected; } set { _IsSelected = value; NotifyPropertyChanged("IsSelected"); }
        }

        private string _FilePath = string.Empty;
        public string FilePath
        {
            get { return _FilePath; } set { _FilePath = value; NotifyPropertyChanged("FilePath"); }
        }

        private string _FileName;
        public string FileName
        {
            get { return _FileName; } set { _FileName = value; NotifyPropertyChanged("FileName"); }
        }

        private bool _CheckBoxChecked;
        public bool CheckBoxChecked
        {
            get { return _CheckBoxChecked; } set { _CheckBoxChecked = value; NotifyPropertyChanged("CheckBoxChecked"); }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string propertyName = "")
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
