/*
 * Holds the pending auction rows that the UI binds to, through one lazily created shared instance.
 * Constructing an instance subscribes it to the static order response event of
 * AuctionOrderBaseProcessor.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.Auction;
using CommonFrontEnd.Processor.Auction;
using System.Collections.ObjectModel;

namespace CommonFrontEnd.ViewModel.Auction
{
    public class AuctionPending : BaseViewModel
    {
        private static AuctionPending _getInstance;
        public static AuctionPending GetInstance
        {
            get
            {
                // The first read creates the instance, and every later read returns that same
                // object.
                if (_getInstance == null) _getInstance = new AuctionPending();
                return _getInstance;
            }
        }

        public ObservableCollection<Auction_Pending_Model> AuctionPendingCollection
        {
            get
            {
                return _AuctionPendingCollection;
            }
            set
            {
                _AuctionPendingCollection = value;
                // Notifies bindings only when the whole collection is replaced.
                NotifyPropertyChanged("AuctionPendingCollection");
            }
        }

        private ObservableCollection<Auction_Pending_Model> _AuctionPendingCollection = new ObservableCollection<Auction_Pending_Model>();

        public AuctionPending()
        {
            // Each new instance adds its own handler to the static event.
            AuctionOrderBaseProcessor.AuctionOrderResponseReceived += UpdatePendingMemory;
        }



        private void UpdatePendingMemory(object arg1, string arg2)
        {
            try
            {
            }
            catch (System.Exception EX)
            {
                // Logged and not rethrown, so the exception does not reach the event raiser.
                ExceptionUtility.LogError(EX);
            }
            finally
            {

            }
        }
    }
}
