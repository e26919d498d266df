/*
 * Rates arrive through Keep on the broadcast thread and are stored by asset code in a static
 * concurrent dictionary, so that thread never touches the bound collection. A shared one-second
 * timer marshals Refresh onto the window thread. Refresh rebuilds the collection from the
 * dictionary in asset-code order. Listen must run for the dictionary to fill, and a second call is
 * ignored.
 */
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Linq;
using System.Timers;
using BroadcastReceiver;
using CommonFrontEnd.Model;
using CommonFrontEnd.TWSBroadcast;

namespace CommonFrontEnd.ViewModel
{
    /// <summary>
    /// The RBI reference rates of the currencies: kept as they are broadcast, shown on the
    /// window's refresh timer.
    /// </summary>
    public class RBIReferanceRateVM : BaseViewModel
    {
        public static ConcurrentDictionary<int, RBIReferanceRateModel> RBIRateMemory = new ConcurrentDictionary<int, RBIReferanceRateModel>();
        public static Timer RBIRefUpdateTimer = new Timer(1000);

        private static bool _listening;

        public static void Listen()
        {
            if (_listening)
                return;
            _listening = true;
            BroadcastProcessor.OnRBIReferenceRate += Keep;
        }

        public static void Keep(RBIReferenceRateBroadcast rate)
        {
            // Indexing by asset code replaces any earlier rate of that asset, so only the latest
            // is kept. The raw price is in ten-thousandths: 123456 is shown as "12.3456".
            RBIRateMemory[rate.AssetCode] = new RBIReferanceRateModel
            {
                AssetCode = rate.AssetCode,
                AssetId = rate.AssetId,
                Price_l = rate.Price,
                Price = string.Format("{0:0.0000}", rate.Price / 10000m),
                Date = rate.Date
            };
        }

        public ObservableCollection<RBIReferanceRateModel> RBIReferanceRateCollection { get; private set; }

        public RBIReferanceRateVM()
        {
            RBIReferanceRateCollection = new ObservableCollection<RBIReferanceRateModel>();
            Refresh();
            RBIRefUpdateTimer.Elapsed -= RBIRefUpdateTimer_Elapsed;
            RBIRefUpdateTimer.Elapsed += RBIRefUpdateTimer_Elapsed;
            RBIRefUpdateTimer.Start();
        }

        private void RBIRefUpdateTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            UiThread.Run(Refresh);
        }

        public void Refresh()
        {
            // Clearing and re-adding on each tick brings in new assets and replaced rates. Values
            // returns a snapshot, so Keep running meanwhile does not disturb the loop.
            RBIReferanceRateCollection.Clear();
            foreach (RBIReferanceRateModel rate in RBIRateMemory.Values.OrderBy(x => x.AssetCode))
                RBIReferanceRateCollection.Add(rate);
        }
    }
}
