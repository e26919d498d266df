/*
 * Backs a window listing alert rows for one scrip. Rows are copied from a selected alert into one
 * static collection, and the title shows the scrip id and the row count. A lazily created shared
 * instance holds the title, so UpdateADTitle should run after rows are added for the count to be
 * current. The escape command closes the first open AlertDetails window, if one exists.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.Alerts;
using CommonFrontEnd.View.Alerts;

namespace CommonFrontEnd.ViewModel.Alerts
{
    public class AlertDetailsVM : BaseViewModel
    {
        #region Variables


        private static AlertDetailsVM _getinstance;
        private string _TitleAlertDetails;
        public static AlertDetailsVM GetInstance
        {
            get
            {
                // Created on first access; every later call returns the same object.
                if (_getinstance == null)
                    _getinstance = new AlertDetailsVM();
                return _getinstance;
            }
        }
        #endregion

        #region Collections


        /// <summary>
        /// Static, so every instance and caller shares this one list.
        /// </summary>
        private static ObservableCollection<AlertCatcherModel> _AlertDetailsCollection = new ObservableCollection<AlertCatcherModel>();
        public static ObservableCollection<AlertCatcherModel> AlertDetailsCollection
        {
            get { return _AlertDetailsCollection; }
            set
            {
                _AlertDetailsCollection = value;
                // Static change notification lets bindings pick up a replaced list object.
                NotifyStaticPropertyChanged("AlertDetailsCollection");
            }
        }


        public string TitleAlertDetails
        {
            get { return _TitleAlertDetails; }
            set
            {
                _TitleAlertDetails = value;
                NotifyPropertyChanged("TitleAlertDetails");
            }
        }
        #endregion
       
        #region Command

        public void EscapeUsingUserControl(object e)
        {
            // FirstOrDefault yields null when no AlertDetails window is open, and the
            // null-conditional Close then does nothing.
            var alertDetailsWindow = Application.Current.Windows.OfType<AlertDetails>().FirstOrDefault();

            alertDetailsWindow?.Close();
        }
        #endregion


        #region Functions
        public void FillDataToGridFromAlertValQTY(AlertCatcherModel SelectedItemValQty)
        {
            

                    // Only these seven properties are copied into a fresh model; any others keep
                    // their defaults.
                    var addIt = new AlertCatcherModel()
                    {
                        Time = SelectedItemValQty.Time,
                        Ltp = SelectedItemValQty.Ltp,
                        PerChg = SelectedItemValQty.PerChg,
                        DiffValueStr = SelectedItemValQty.DiffValueStr,
                        DiffQuantityStr = SelectedItemValQty.DiffQuantityStr,
                        Group = SelectedItemValQty.Group,
                        BuySell = SelectedItemValQty.BuySell

                    };
                    AlertDetailsCollection.Add(addIt);
                

        }
        public static void UpdateADTitle(string ScripId)
        {
            // Count is read at call time, e.g. ScripId "ABC" with 3 rows gives "Alert Details -
            // ABC   Count - 3".
            GetInstance.TitleAlertDetails = "Alert Details - " + ScripId + "   Count - " +
             AlertDetailsCollection.Count().ToString();
        }
        #endregion

        private RelayCommand _CloseWindowsOnEscape;

        public RelayCommand CloseWindowsOnEscape
        {
            get
            {
                // Built on first get and cached, so bindings reuse one command.
                return  _CloseWindowsOnEscape ?? (_CloseWindowsOnEscape = new RelayCommand(e => EscapeUsingUserControl(e)));

            }
        }

    }


}
