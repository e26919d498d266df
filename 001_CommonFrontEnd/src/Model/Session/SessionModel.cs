/*
 * Holds one session message for binding: message type, time, product, market type, session number,
 * start/end flag and session type. Each setter stores its value and then raises PropertyChanged
 * with its own property name. Time is kept as text rather than as a date type, and every string
 * starts as null.
 */
using System.ComponentModel;

namespace CommonFrontEnd.Model.Session
{
    public class SessionModel : INotifyPropertyChanged
    {
        private string _MsgType;
        public string MsgType
        {
            get { return _MsgType; }
            set { _MsgType = value; NotifyPropertyChanged("MsgType"); }
        }
        private string _Time;
        public string Time
        {
            get { return _Time; }
            set { _Time = value; NotifyPropertyChanged("Time"); }
        }
        /// <summary>
        /// ProductId and SessionNo are short, so they hold only -32768 to 32767, and both default
        /// to 0 until set.
        /// </summary>
        private short _ProductId;
        public short ProductId
        {
            get { return _ProductId; }
            set { _ProductId = value; NotifyPropertyChanged("ProductId"); }
        }
        private string _MarketType;
        public string MarketType
        {
            get { return _MarketType; }
            set { _MarketType = value; NotifyPropertyChanged("MarketType"); }
        }
        private short _SessionNo;
        public short SessionNo
        {
            get
            {
                return _SessionNo;
            }
            set
            {
                _SessionNo = value;
                NotifyPropertyChanged("SessionNo");
            }
        }

        private string _StartEndFlag;
        public string StartEndFlag
        {
            get { return _StartEndFlag; }
            set { _StartEndFlag = value; NotifyPropertyChanged("StartEndFlag"); }
        }

        private string _SessionType;
        public string SessionType
        {
            get { return _SessionType; }
            set { _SessionType = value; NotifyPropertyChanged("SessionType"); }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Private, so only these setters raise changes; it skips the call when no handler is
        /// attached and passes this instance as the sender.
        /// </summary>
        private void NotifyPropertyChanged(string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
                PropertyChanged(this, e);
            }
        }
    }
}
