/*
 * Shows the non-empty error messages from BrokerEmpanelmentVM.ErrorCollection and a static count
 * beside them. The constructor looks up any open BrokerEmpanelmentView, keeps it in a static field
 * and then fills the list. The close command closes the errors window and brings the empanelment
 * view back in front.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using CommonFrontEnd.Common;

namespace CommonFrontEnd.ViewModel.Institution
{
    class BrokerEmpanelmentErrorsVM : BaseViewModel
    {
        #region Declaration Region
        public static BrokerEmpanelmentErrorsVM _getinstance;
        public static CommonFrontEnd.View.Institution.BrokerEmpanelmentView batch;
        private static int _ListTotalCount;
        private static int _TotalCount;
        private ObservableCollection<string> _ErrorneousCollection;
        private RelayCommand _BtnCloseWindow;
        #endregion

        #region Property Region

        /// <summary>
        /// The instance is built on first access only, so the constructor's DisplayData runs once;
        /// later callers must call DisplayData themselves to pick up new errors.
        /// </summary>
        public static BrokerEmpanelmentErrorsVM GetInstance
        {
            get
            {
                if (_getinstance == null)
                {
                    _getinstance = new BrokerEmpanelmentErrorsVM();
                }
                return _getinstance;

            }
        }


        public static int ListTotalCount
        {
            get { return _ListTotalCount; }
            // Static properties raise static change notifications so that bindings to them still
            // refresh.
            set { _ListTotalCount = value; NotifyStaticPropertyChanged("ListTotalCount"); }
        }

        public static int TotalCount
        {
            get { return _TotalCount; }
            set { _TotalCount = value; NotifyStaticPropertyChanged("TotalCount"); }
        }

        public ObservableCollection<string> ErrorneousCollection
        {
            get { return _ErrorneousCollection; }
            set { _ErrorneousCollection = value; NotifyPropertyChanged("ErrorneousCollection"); }
        }

        #endregion

        public BrokerEmpanelmentErrorsVM()
        {
            // This is captured only at construction; it later picks which source DisplayData uses
            // for the count.
            batch = Application.Current.Windows.OfType<CommonFrontEnd.View.Institution.BrokerEmpanelmentView>().FirstOrDefault();
            DisplayData();
        }

        #region Methods
        public void DisplayData()
        {
            // A fresh collection is assigned so the setter's notification rebinds the view. Null
            // and empty strings are skipped, so for {"a", "", null, "b"} the list holds 2 items.
            ErrorneousCollection = new ObservableCollection<string>();
            foreach (var data in BrokerEmpanelmentVM.ErrorCollection)
            {
                if (!string.IsNullOrEmpty(data))
                {
                    ErrorneousCollection.Add(data);
                }
            }

            ListTotalCount = TotalCount;
            // With the empanelment view open, the count comes from BrokerEmpanelmentVM.ErrorCount
            // and may differ from the listed items; otherwise it is the filtered count, 2 in the
            // example above.
            if (batch != null)
                ListTotalCount = BrokerEmpanelmentVM.ErrorCount;
            else
                ListTotalCount = ErrorneousCollection.Count();
        }

        #endregion

        #region Button Event Region

        public RelayCommand BtnCloseWindow
        {
            get
            {
                return _BtnCloseWindow ?? (_BtnCloseWindow = new RelayCommand(e1 => OnClickOfCloseButton(e1)));
            }
        }

        private void OnClickOfCloseButton(object e)
        {
            // Only a BrokerEmpanelmentErrors window passed as the command parameter is closed.
            var win = e as CommonFrontEnd.View.Institution.BrokerEmpanelmentErrors;
            var win1 = Application.Current.Windows.OfType<CommonFrontEnd.View.Institution.BrokerEmpanelmentView>().FirstOrDefault();
            if (win != null)
            {
                win.Close();
            }

            if (win1 != null)
            {
                // The owner is set to the main window before positioning and showing.
                win1.Owner = Application.Current.MainWindow;

                CommonFrontEnd.Common.CommonFunctions.GetWindowsLocation(win1);
                win1.Show();
                win1.Focus();
            }

        }

        #endregion Button Event Region
    }
}
