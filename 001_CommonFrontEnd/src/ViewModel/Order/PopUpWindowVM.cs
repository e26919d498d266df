/*
 * Holds a pop-up order's side, scrip ID, quantity, rate and client ID as bindable strings, and on
 * OK turns them into an institutional order. The OK command copies the fields into an
 * InstitutionalPOEModel marked as acknowledged and inserts it at the top of the shared institution
 * order collection. It then asks the institutional order window's view model to add the order in
 * memory, opening that window if none exists. A lazily created static instance is exposed through
 * GetInstance.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.View.Order;
using System.Linq;
using System.Windows;

namespace CommonFrontEnd.ViewModel.Order
{
    public class PopUpWindowVM : BaseViewModel
    {
        /// <summary>
        /// Created on the first read of GetInstance and reused after that. The public constructor
        /// can still make separate instances.
        /// </summary>
        private static PopUpWindowVM getInstance;
        public static PopUpWindowVM GetInstance
        {
            get
            {
                if(getInstance==null)
                {
                    getInstance = new PopUpWindowVM();
                }
                return getInstance;
            }
        }
        private string _BuySell;
        public string BuySell
        {
            get
            {
                return _BuySell;
            }
            set
            {
                _BuySell = value;
                NotifyPropertyChanged("BuySell");
            }
        }
        private string _ScripID;
        public string ScripID
        {
            get
            {
                return _ScripID;
            }
            set
            {
                _ScripID = value;
                NotifyPropertyChanged("ScripID");
            }
        }
        private string _qty;
        public string qty
        {
            get
            {
                return _qty;
            }
            set
            {
                _qty = value;
                NotifyPropertyChanged("qty");
            }
        }

        private string _Rate;
        public string Rate
        {
            get
            {
                return _Rate;
            }
            set
            {
                _Rate = value;
                NotifyPropertyChanged("Rate");
            }
        }

        private string _ClientID;
        public string ClientID
        {
            get
            {
                return _ClientID;
            }
            set
            {
                _ClientID = value;
                NotifyPropertyChanged("ClientID");
            }
        }

        public PopUpWindowVM()
        {
        }

        #region Button Click Events
        RelayCommand _OkClick;
        public RelayCommand OkClick
        {
            get
            {
                // Created once on first access and then reused. The command parameter is ignored.
                return _OkClick ?? (_OkClick = new RelayCommand(e => OnClickOfOKButton()));
            }
        }
        private void OnClickOfOKButton()
        {
            InstitutionalPOEModel obj = new InstitutionalPOEModel();
            obj.ClientID = ClientID;
            obj.ScripID = ScripID;
            obj.BuySell = BuySell;
            obj.qty = qty;
            obj.Rate = Rate;
            // New orders always start with Ack status and go to index 0, so the newest appears
            // first.
            obj.Status = Enumerations.Order.Status.Ack.ToString();
            MainWindowVM.InstitutionOrderCollection.Insert(0, obj);
            // AddInMemory runs after the insert, whether the window was already open or has just
            // been created.
            InstitutionalPOE wView = Application.Current.Windows.OfType<InstitutionalPOE>().FirstOrDefault();
            if (wView != null)
            {
                ((InstitutionalPOEVM)wView.DataContext).AddInMemory();
                wView.Owner = Application.Current.MainWindow;
                wView.Show();
                wView.Focus();
            }
            else
            {
                // A new window is owned by the main window and activated before it is shown.
                wView = new InstitutionalPOE();
                wView.Owner = Application.Current.MainWindow;
                wView.Activate();
                ((InstitutionalPOEVM)wView.DataContext).AddInMemory();
                wView.Show();
            }
        }

        #endregion
    }
}
