/*
 * Gathers session broadcasts, newest first, in one static list shared by every window instance,
 * once Listen has subscribed to BroadcastProcessor.OnSession.
 */
using System.Collections.ObjectModel;
using CommonFrontEnd.Model.Session;
using CommonFrontEnd.TWSBroadcast;

namespace CommonFrontEnd.ViewModel.Session
{
    /// <summary>
    /// The session broadcast window: the market sessions of each segment, newest first.
    /// </summary>
    public class SessionVM : BaseViewModel
    {
        public static ObservableCollection<SessionModel> SessionCollection = new ObservableCollection<SessionModel>();

        private static bool _listening;

        public static void Listen()
        {
            // Later calls return at once, so each session is inserted once, not once per call.
            if (_listening)
                return;
            _listening = true;
            // Goes through UiThread.Run before touching the collection the view binds to.
            BroadcastProcessor.OnSession += session => UiThread.Run(() => SessionCollection.Insert(0, session));
        }

        public ObservableCollection<SessionModel> SessionList
        {
            get { return SessionCollection; }
        }
    }
}
