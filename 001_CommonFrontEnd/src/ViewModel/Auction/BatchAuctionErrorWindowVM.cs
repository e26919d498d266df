/*
 * Backs a window that lists batch auction errors. On construction it finds the open AuctionBatch
 * window and copies the shared error list and counts from CommonFunctions. The error count comes
 * from CommonFunctions.TotalErrorCount when that window exists, and otherwise from the number of
 * copied entries. The static counts raise StaticPropertyChanged, while the instance counts raise
 * PropertyChanged. The close command closes the window it is given and re-enables actions on
 * AuctionBatchVM.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.View.Auction;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace CommonFrontEnd.ViewModel.Auction
{
    class BatchAuctionErrorWindowVM : INotifyPropertyChanged
    {
        /// <summary>
        /// Variables
        /// </summary>
        
        public static AuctionBatch batch = null;
        public static bool EnableButtons = false;
        private static int _ListTotalCount = 0;
        private static int _TotalCount = 0;

        /// <summary>
        /// Static, so every instance shares the value. WPF bindings to static properties follow the
        /// StaticPropertyChanged event.
        /// </summary>
        public static int ListTotalCount
        {
            get { return _ListTotalCount; }
            set
            {
                // This is a special `NotifyStaticPropertyChanged` method to facilitate static property changed.
                _ListTotalCount = value;
                NotifyStaticPropertyChanged("ListTotalCount");
            }
        }

        public static int TotalCount
        {
            get { return _TotalCount; }
            set
            {
                // This is a special `NotifyStaticPropertyChanged` method to facilitate static property changed.
                _TotalCount = value;
                NotifyStaticPropertyChanged("TotalCount");
            }
        }

        private int _WarningCount = 0;
        public int WarningCount
        {
            get
            {
                return _WarningCount;
            }
            set
            {
                _WarningCount = value;
                NotifyPropertyChanged("WarningCount");
            }
        }
        private int _ErrorCount = 0;
        public int ErrorCount
        {
            get
            {
                return _ErrorCount;
            }
            set
            {
                _ErrorCount = value;
                NotifyPropertyChanged("ErrorCount");
            }
        }

        private ObservableCollection<string> _ErrorneousCollection = new ObservableCollection<string>();
        /// <summary>
        /// The setter raises no notification, so a replacement is seen only if it happens before
        /// bindings read the property, as DisplayData does from the constructor.
        /// </summary>
        public ObservableCollection<string> ErrorneousCollection
        {
            get
            { return _ErrorneousCollection; }
            set
            {
                _ErrorneousCollection = value;
            }
        }

        private RelayCommand _BtnCloseWindow;
        public RelayCommand BtnCloseWindow
        {
            get
            {
                // Created on first read and then reused, so the binding always gets the same
                // command.
                return _BtnCloseWindow ?? (_BtnCloseWindow = new RelayCommand(e1 => OnClickOfCloseButton(e1)));
            }
        }

        #region Constructor

        public BatchAuctionErrorWindowVM()
        {
            // Overwrites the static field for every instance. It becomes null when no AuctionBatch
            // window is open, which switches how ErrorCount is derived.
            batch = Application.Current.Windows.OfType<AuctionBatch>().FirstOrDefault();
            DisplayData();
        }

        #endregion

        /// <summary>
        /// Function to Display Error data
        /// </summary>
        private void DisplayData()
        {
            // Each entry is added to a new collection, so later changes to
            // CommonFunctions.ErrorCollection are not shown here.
            ErrorneousCollection = new ObservableCollection<string>();
            foreach (var s in CommonFunctions.ErrorCollection)
            {
                ErrorneousCollection.Add(s);
            }
            ListTotalCount = TotalCount;
            WarningCount = CommonFunctions.TotalWarningCount;
            // For example, with three listed entries and TotalErrorCount 5, the count is 5 with a
            // batch window and 3 without one.
            if (batch != null)
                ErrorCount = CommonFunctions.TotalErrorCount;
            else
                ErrorCount = ErrorneousCollection.Count();
        }

        private void OnClickOfCloseButton(object e)
        {
            // Any parameter other than the error window skips the close but still re-enables
            // actions.
            BatchAuctionErrorWindow w = e as BatchAuctionErrorWindow;
            if (w != null)
                w.Close();
            if (AuctionBatchVM.getinstance != null)
            {
                AuctionBatchVM.EnableDisableAction(true);
            }
        }

        /// <summary>
        /// The empty delegate means Invoke never runs on a null event.
        /// </summary>
        public static event System.EventHandler<PropertyChangedEventArgs> StaticPropertyChanged = delegate { };
        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                PropertyChanged(this, e);
            }
        }

        private static void NotifyStaticPropertyChanged(string propertyName)
        {
            StaticPropertyChanged.Invoke(null, new PropertyChangedEventArgs(propertyName));
        }
    }
}
