using System.Threading;

namespace CommonFrontEnd.ViewModel.PersonalDownload
{
    /// <summary>
    /// The personal download that follows logon: the day's orders (and, after the OTP, trades)
    /// from the exchange and the institution's members, dealers, chat and news from the
    /// institution server, with the counts its window shows.
    /// </summary>
    public partial class PersonalDownloadVM : BaseViewModel
    {
        private static PersonalDownloadVM _getInstance;

        public static PersonalDownloadVM GetInstance
        {
            get
            {
                if (_getInstance == null)
                    _getInstance = new PersonalDownloadVM();
                return _getInstance;
            }
        }

        /// <summary>
        /// Set when a password window closes; a download waiting for a forced password change
        /// goes on then.
        /// </summary>
        public static AutoResetEvent autoReset = new AutoResetEvent(false);

        #region Counts and texts
        private long _NormalOrdersCount;
        private long _ReturnOrdersCount;
        private long _StopLossOrdersCount;
        private long _ReturnStopLossOrdersCount;
        private long _TradeDownloadCount;
        private long _MemberListCount;
        private string _WelcomeMsg = "Welcome to BoltPro Terminal.";
        private string _IsInstTerminal = "Hidden";
        private string _IsTWSTerminal = "Visible";

        public long NormalOrdersCount
        {
            get { return _NormalOrdersCount; }
            set { _NormalOrdersCount = value; NotifyPropertyChanged("NormalOrdersCount"); }
        }

        public long ReturnOrdersCount
        {
            get { return _ReturnOrdersCount; }
            set { _ReturnOrdersCount = value; NotifyPropertyChanged("ReturnOrdersCount"); }
        }

        public long StopLossOrdersCount
        {
            get { return _StopLossOrdersCount; }
            set { _StopLossOrdersCount = value; NotifyPropertyChanged("StopLossOrdersCount"); }
        }

        public long ReturnStopLossOrdersCount
        {
            get { return _ReturnStopLossOrdersCount; }
            set { _ReturnStopLossOrdersCount = value; NotifyPropertyChanged("ReturnStopLossOrdersCount"); }
        }

        public long TradeDownloadCount
        {
            get { return _TradeDownloadCount; }
            set { _TradeDownloadCount = value; NotifyPropertyChanged("TradeDownloadCount"); }
        }

        public long MemberListCount
        {
            get { return _MemberListCount; }
            set { _MemberListCount = value; NotifyPropertyChanged("MemberListCount"); }
        }

        public string WelcomeMsg
        {
            get { return _WelcomeMsg; }
            set { _WelcomeMsg = value; NotifyPropertyChanged("WelcomeMsg"); }
        }

        /// <summary>
        /// Visibility of the institution counts ("Visible" or "Hidden").
        /// </summary>
        public string IsInstTerminal
        {
            get { return _IsInstTerminal; }
            set { _IsInstTerminal = value; NotifyPropertyChanged("IsInstTerminal"); }
        }

        /// <summary>
        /// Visibility of the exchange counts ("Visible" or "Hidden").
        /// </summary>
        public string IsTWSTerminal
        {
            get { return _IsTWSTerminal; }
            set { _IsTWSTerminal = value; NotifyPropertyChanged("IsTWSTerminal"); }
        }
        #endregion

        /// <summary>
        /// After the exchange's logon: downloads on a thread of its own.
        /// </summary>
        public static void StartPersonalDownload()
        {
            GetInstance.NormalOrdersCount = 0;
            GetInstance.ReturnOrdersCount = 0;
            GetInstance.StopLossOrdersCount = 0;
            GetInstance.ReturnStopLossOrdersCount = 0;
            GetInstance.TradeDownloadCount = 0;
            Thread thread = new Thread(() => QueryPersonalDownload());
            thread.Name = "PersonalDownloadThread";
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// The exchange's orders and trades of the day (PersonalDownloadVM.Download.cs).
        /// </summary>
        static partial void QueryPersonalDownload();
    }
}
