using System.Text;
using BroadcastReceiver;
using CommonFrontEnd.TWSBroadcast;

namespace CommonFrontEnd.ViewModel.ZALVITROBulletin
{
    /// <summary>
    /// The exchange's bulletin board: the notices of the day as the broadcast brings them, one a
    /// line with the time it was posted, oldest first. They are kept from the start of the
    /// broadcast, whether the window is open or not.
    /// </summary>
    public class ZALVITROBulletinsBoardVM : BaseViewModel
    {
        private static readonly StringBuilder Board = new StringBuilder();
        private static bool _listening;
        private static event System.Action BoardChanged;

        /// <summary>
        /// Starts keeping the bulletins of the broadcast; called when the broadcast starts.
        /// </summary>
        public static void Listen()
        {
            if (_listening)
                return;
            _listening = true;
            BroadcastProcessor.OnBulletin += Post;
        }

        private static void Post(BulletinBroadcast bulletin)
        {
            lock (Board)
                Board.AppendFormat("{0:00}:{1:00}:{2:00}  {3}", bulletin.Hour, bulletin.Minute, bulletin.Second, bulletin.Text).AppendLine();
            UiThread.Run(() => BoardChanged?.Invoke());
        }

        public ZALVITROBulletinsBoardVM()
        {
            BoardChanged += () => NotifyPropertyChanged("BulletinText");
        }

        /// <summary>
        /// The board's text (TextArea).
        /// </summary>
        public string BulletinText
        {
            get
            {
                lock (Board)
                    return Board.ToString();
            }
        }
    }
}
