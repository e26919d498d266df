/*
 * Turns institution order responses into a confirmation pop-up, and lets the user move a chosen
 * institution order into the normal order entry window. The constructor subscribes
 * InstOrderReceived to OrderProcessor.OnOrderResponseReceived. When a response has InstOrder
 * status and an OrderModel payload, the handler copies the order's fields into the shared
 * PopUpWindowVM and shows the pop-up. AddInMemory copies the first entry of
 * MainWindowVM.InstitutionOrderCollection into a new OrderModel at the top of
 * InstitutionOrderCollectionMem. The SendOrder command calls OpenOrderEntry, which sets the
 * window's buy or sell mode and passes it SelectedRow, so SelectedRow must be set before the
 * command runs.
 */
using System.Collections.ObjectModel;
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.Order;
using System.Linq;
using System.Windows;
using CommonFrontEnd.Model;
using CommonFrontEnd.Processor;
using CommonFrontEnd.Processor.Order;
using System;
using CommonFrontEnd.View.Order;

namespace CommonFrontEnd.ViewModel.Order
{
    public class InstitutionalPOEVM : BaseViewModel
    {
        #region Globals
        
        /// <summary>
        /// Backing field for GetInstance, created on its first read and then shared.
        /// </summary>
        private static InstitutionalPOEVM getInstance;
        private OrderModel _SelectedRow;
        private RelayCommand _SendOrder;
        #endregion
        #region Properties
        /// <summary>
        /// The constructor is public, so instances made with new exist beside this shared one.
        /// </summary>
        public static InstitutionalPOEVM GetInstance
        {
            get
            {
                if (getInstance == null)
                { getInstance = new InstitutionalPOEVM(); }
                return getInstance;
            }
        }
        /// <summary>
        /// AddInMemory inserts at index 0, so the newest order is always first.
        /// </summary>
        public ObservableCollection<OrderModel> InstitutionOrderCollectionMem { get { return _InstitutionOrderCollectionMem; } set { _InstitutionOrderCollectionMem = value; NotifyStaticPropertyChanged("InstitutionOrderCollectionMem"); } }

        /// <summary>
        /// OpenOrderEntry reads BuySellIndicator from this row without a null check, so a row must
        /// be selected before SendOrder executes.
        /// </summary>
        public OrderModel SelectedRow { get { return _SelectedRow; } set { _SelectedRow = value; NotifyStaticPropertyChanged("SelectedRow"); } } 
        #endregion
        #region Constructor
        public InstitutionalPOEVM()
        {
            // Each new instance adds another handler to the static OrderProcessor.OnOrderResponseReceived,
            // so the handler runs once per instance created.
            OrderProcessor.OnOrderResponseReceived += InstOrderReceived;
        }
        #endregion
        #region Methods
        /// <summary>
        /// An institution order's news from the exchange fills the confirmation pop-up with the
        /// order and shows it; its OK puts the order in the institution orders.
        /// </summary>
        private void InstOrderReceived(object obj, string status)
        {
            OrderModel order = obj as OrderModel;
            // Responses with any other status, or whose payload is not an OrderModel, are ignored.
            if (status== Enumerations.OrderExecutionStatus.InstOrder.ToString() && order != null)
            {
                PopUpWindowVM popUp = PopUpWindowVM.GetInstance;
                popUp.ClientID = order.ClientId;
                popUp.ScripID = order.Symbol;
                popUp.BuySell = order.BuySellIndicator;
                popUp.qty = order.OriginalQty.ToString();
                popUp.Rate = order.PriceS;
                // Reuses the first open PopUpWindow if there is one, so repeated responses refill
                // the same pop-up instead of opening more windows.
                UiThread.Run(() => (Application.Current.Windows.OfType<PopUpWindow>().FirstOrDefault() ?? new PopUpWindow()).Show());
            }
        }
        #endregion
        ObservableCollection<OrderModel> _InstitutionOrderCollectionMem = new ObservableCollection<OrderModel>();

        public RelayCommand SendOrder
        {
            get
            {
                // The command is created on first read and cached, and its parameter is ignored.
                return _SendOrder??(_SendOrder=new RelayCommand(e=> OpenOrderEntry()));
            }
        }

        /// <summary>
        /// Requires MainWindowVM.InstitutionOrderCollection to have at least one item, and reads
        /// only the first one. A qty of "100" becomes OriginalQty 100, and a qty that is not
        /// numeric makes Convert.ToInt32 throw.
        /// </summary>
        public void AddInMemory()
        {
            OrderModel orderModel = new OrderModel();
            orderModel.ClientId = MainWindowVM.InstitutionOrderCollection[0].ClientID;
            orderModel.ScripCodeID = MainWindowVM.InstitutionOrderCollection[0].ScripID;
            orderModel.BuySellIndicator = MainWindowVM.InstitutionOrderCollection[0].BuySell;
            orderModel.OriginalQty = Convert.ToInt32(MainWindowVM.InstitutionOrderCollection[0].qty);
            orderModel.PriceS = MainWindowVM.InstitutionOrderCollection[0].Rate;
            orderModel.Status = MainWindowVM.InstitutionOrderCollection[0].Status;
            orderModel.ScripCode = CommonFunctions.GetScripCodeFromScripID(orderModel.ScripCodeID);
            orderModel.isInstOrder = true;
            InstitutionOrderCollectionMem.Insert(0, orderModel);
        }

        public void OpenOrderEntry()
        {
            // Reuses an open NormalOrderEntry window, so there is only one entry window per order.
            NormalOrderEntry window = Application.Current.Windows.OfType<NormalOrderEntry>().FirstOrDefault();
            if (window != null)
            {
                // The indicator is trimmed here, so "S " counts as sell. The new-window branch
                // below compares it without trimming.
                if (SelectedRow.BuySellIndicator.Trim() == "S")
                {

                    if (window.WindowState == WindowState.Minimized)
                    {
                        window.WindowState = WindowState.Normal;
                    }
                    // BuySellWindow("SELL") is called only when the window's colour is not already
                    // the sell colour.
                    if (((NormalOrderEntryVM)window.DataContext).WindowColour != "#FFB3A7")
                    {
                        ((NormalOrderEntryVM)window.DataContext).BuySellWindow("SELL");
                    }

                }
                if (SelectedRow.BuySellIndicator.Trim() == "B")
                {
                    if (window.WindowState == WindowState.Minimized)
                    {
                        window.WindowState = WindowState.Normal;
                    }
                    if (((NormalOrderEntryVM)window.DataContext).WindowColour != "#89C4F4")
                    {
                        ((NormalOrderEntryVM)window.DataContext).BuySellWindow("BUY");
                    }
                }

                ((NormalOrderEntryVM)window.DataContext).PassByNormalInstitutionOrder(SelectedRow);
                // Making the main window the owner keeps the entry window tied to it.
                window.Owner = Application.Current.MainWindow;
                window.Focus();
                window.Show();
            }
            else
            {
                window = new NormalOrderEntry();
                window.Owner = Application.Current.MainWindow;
                if (SelectedRow.BuySellIndicator == "S")
                {
                    if (((NormalOrderEntryVM)window.DataContext).WindowColour != "#FFB3A7")
                    {
                        ((NormalOrderEntryVM)window.DataContext).BuySellWindow("SELL");
                    }

                }
                if (SelectedRow.BuySellIndicator == "B")
                {
                    if (((NormalOrderEntryVM)window.DataContext).WindowColour != "#89C4F4")
                    {
                        ((NormalOrderEntryVM)window.DataContext).BuySellWindow("BUY");
                    }
                }
                
                // A new window gets the order after Show, but a reused window gets it before Show.
                window.Activate();
                window.Show();
                ((NormalOrderEntryVM)window.DataContext).PassByNormalInstitutionOrder(SelectedRow);
            }
        }
    }
    
}
