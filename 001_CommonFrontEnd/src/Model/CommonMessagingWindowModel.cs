/*
 * Bindable message entry for a messaging window. Most string, bool and number properties raise
 * PropertyChanged with their own name when set. Data, MessageType, MessageSeq and MessageTime are
 * plain storage and raise nothing, so a view bound to them does not refresh when they change. The
 * colour fields ColorChange, CatColor and CatBackGroundColor are plain text set by callers;
 * nothing here derives them from Category or mType.
 */
using CommonFrontEnd.Common;
using System;
using System.ComponentModel;

namespace CommonFrontEnd.Model
{
    public class CommonMessagingWindowModel : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Untyped payload; callers must cast it back to whatever type they stored.
        /// </summary>
        public System.Object Data { get; set; }
        public long MessageType { get; set; }
        private long _MessageSeq;
        /// <summary>
        /// There is no notification here, so a change to MessageSeq after binding is not shown.
        /// </summary>
        public long MessageSeq
        {
            get { return _MessageSeq; }
            set { _MessageSeq = value; }
        }
        private System.DateTime _MessageTime;
        /// <summary>
        /// Like MessageSeq, setting this raises nothing. Time is a separate string and is not
        /// derived from it.
        /// </summary>
        public System.DateTime MessageTime
        {
            get { return _MessageTime; }
            set { _MessageTime = value; }
        }
        private string _Time;
        public string Time
        {
            get { return _Time; }
            set { _Time = value; NotifyPropertyChanged("Time"); }
        }
        private string _message;
        public string Message
        {
            get { return _message; }
            set { _message = value; NotifyPropertyChanged("Message"); }
        }

        private string _activityname;
        public string ActivityName
        {
            get { return _activityname; }
            set { _activityname = value; NotifyPropertyChanged("ActivityName"); }
        }
        private string _scriCpID;
        public string ScripID
        {
            // The backing field is _scriCpID, but the change is raised as "ScripID", the name
            // bindings must use.
            get { return _scriCpID; }
            set { _scriCpID = value; NotifyPropertyChanged("ScripID"); }
        }
        private string _parentid;
        public string ParentID
        {
            get { return _parentid; }
            set { _parentid = value; NotifyPropertyChanged("ParentID"); }
        }
        private string _splitid;
        public string SplitId
        {
            get { return _splitid; }
            set { _splitid = value; NotifyPropertyChanged("SplitId"); }
        }
        private string _membername;
        public string MemberName
        {
            get { return _membername; }
            set { _membername = value; NotifyPropertyChanged("MemberName"); }
        }
        private string _category;
        public string Category
        {
            get { return _category; }
            set { _category = value; NotifyPropertyChanged("Category"); }
        }
        private string _colorChange;
        public string ColorChange
        {
            get { return _colorChange; }
            set { _colorChange = value; NotifyPropertyChanged("ColorChange"); }
        }
        private string _CatColor;
        public string CatColor
        {
            get { return _CatColor; }
            set { _CatColor = value; NotifyPropertyChanged("CatColor"); }
        }
        private string _CollatedCat;
        public string CollatedCat
        {
            get { return _CollatedCat; }
            set {_CollatedCat = value; NotifyPropertyChanged("CollatedCat"); }
        }
        private long _mType;
        public long mType
        {
            get { return _mType; }
            set { _mType = value; NotifyPropertyChanged("mType"); }
        }
        private bool _IsChecked;
        public bool IsChecked
        {
            get { return _IsChecked; } set { _IsChecked = value; NotifyPropertyChanged("IsChecked"); }
        }
        private int _Type;
        public int TypeResponse
        {
            // The backing field is _Type, but the change is raised as "TypeResponse", the property
            // name bindings see.
            get { return _Type;} set { _Type = value; NotifyPropertyChanged("TypeResponse"); }
        }
        private string _CatBackGroundColor;
        public string CatBackGroundColor
        {
            get { return _CatBackGroundColor; }
            set { _CatBackGroundColor = value; NotifyPropertyChanged("CatBackGroundColor"); }
        }
        /// <summary>
        /// This class is common for all classes (MIM,LTS,QRM)
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// This is public, so code outside the class can raise a change for any property name,
        /// including names the class does not have. The handler is copied locally first, so a
        /// concurrent unsubscribe cannot null it between the check and the call.
        /// </summary>
        public void NotifyPropertyChanged(string propertyName = "")
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
