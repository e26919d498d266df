using System.Collections.ObjectModel;
using CommonFrontEnd.Model;
using CommonFrontEnd.TWSBroadcast;

namespace CommonFrontEnd.ViewModel
{
    /// <summary>
    /// The exchange's news headlines of the day, newest first; a headline's link opens in the
    /// browser (News.xaml.cs).
    /// </summary>
    public class NewsVM : BaseViewModel
    {
        public static ObservableCollection<NewsModel> NewsCollection = new ObservableCollection<NewsModel>();

        private static bool _listening;

        /// <summary>
        /// Starts keeping the news of the broadcast; called when the broadcast starts.
        /// </summary>
        public static void Listen()
        {
            if (_listening)
                return;
            _listening = true;
            BroadcastProcessor.OnNews += news => UiThread.Run(() => NewsCollection.Insert(0, news));
        }

        public ObservableCollection<NewsModel> NewsList
        {
            get { return NewsCollection; }
        }
    }
}
