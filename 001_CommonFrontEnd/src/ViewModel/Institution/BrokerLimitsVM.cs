/*
 * Builds a list of per-broker limits from the broker empanelment memory held by MainWindowVM and
 * manages the BrokerLimits window that shows it. GetInstance creates a single view model on first
 * use. Its constructor finds the open BrokerLimits window, fills the static collection and
 * registers the window in the shared windows dictionary. The Escape command runs the closing
 * routine, which saves the window position, returns focus to the owner and main window, and hides
 * the window rather than closing it.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View.Institution;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;

namespace CommonFrontEnd.ViewModel.Institution
{
    public class BrokerLimitsVM : BaseViewModel
    {
        private static BrokerLimitsVM _getinstance;
        public static BrokerLimitsVM GetInstance
        {
            get
            {
                // The counter stays at 1 after the first construction, so no second instance is
                // built even if the field becomes null.
                if (_getinstance == null && counter == 0)
                {
                    counter++;
                    _getinstance = new BrokerLimitsVM();
                }
                return _getinstance;
            }
        }
        #region "instnace veriables"

        public static BrokerLimits mWindow = null;
        public static int counter = 0;
        private static ObservableCollection<BrokerEmpanelmentModel> _BrokerLimitsDataCollectionWindow = new ObservableCollection<BrokerEmpanelmentModel>();
        public static ObservableCollection<BrokerEmpanelmentModel> BrokerLimitsDataCollectionWindow
        {
            get
            {
                return _BrokerLimitsDataCollectionWindow;
            }
            set
            {
                _BrokerLimitsDataCollectionWindow = value;
                // Raises the static change event so views bound to this static property pick up a
                // replaced collection.
                NotifyStaticPropertyChanged("BrokerLimitsDataCollectionWindow");
            }
        }
        RelayCommand _ShortCut_Escape;
        public RelayCommand ShortCut_Escape
        {
            get
            {
                return _ShortCut_Escape ?? (_ShortCut_Escape = new RelayCommand(e => this.BrokerLimits_Closing(e)));
            }
        }
        #endregion

        public BrokerLimitsVM()
        {
            if (ConfigurationMasterMemory.ConfigurationDict.ContainsKey("WindowsPosition"))
            {
                CommonFrontEnd.Model.BoltAppSettingsWindowsPosition BroadcastWindowBoltAppSettingsWindowsPosition = new CommonFrontEnd.Model.BoltAppSettingsWindowsPosition();
                BroadcastWindowBoltAppSettingsWindowsPosition = (CommonFrontEnd.Model.BoltAppSettingsWindowsPosition)ConfigurationMasterMemory.ConfigurationDict["WindowsPosition"];
            }
            mWindow = Application.Current.Windows.OfType<BrokerLimits>().FirstOrDefault();
            BrokerLimitsDataCollection();

            // Removing by name before adding keeps a single dictionary entry when the window is
            // registered again; with no window open the name is null.
            CommonFunctions.RemoveFromWindowsDict(mWindow?.Name);
            CommonFunctions.AddInWindowsDict(mWindow);
        }
        #region"instance methodes"
        public void BrokerLimitsDataCollection()
        {
            try
            {
                BrokerEmpanelmentModel WindowModel = new BrokerEmpanelmentModel();
                // Cleared first so each call rebuilds the list rather than appending to it; an
                // exception mid-loop leaves only the rows added so far.
                BrokerLimitsDataCollectionWindow.Clear();
                foreach (KeyValuePair<long, BrokerEmpanelmentModel> datapair in MainWindowVM.GetInstance.BrokerEmpanelmentMemory)
                {
                    WindowModel = new BrokerEmpanelmentModel();
                    WindowModel.BrokerName = datapair.Value.BrokerName;
                    WindowModel.ValueLimit = datapair.Value.ValueLimit;
                    // Integer division truncates: an UtilizedLimit of 250,000,000 gives 25, and
                    // anything below 10,000,000 gives 0.
                    long mUtilizedLimit = datapair.Value.UtilizedLimit / (long)(Math.Pow(10, 7));
                    WindowModel.UtilizedLimitDetails = mUtilizedLimit > 0 ? Convert.ToDouble(CommonFunctions.GetValueInDecimal(mUtilizedLimit, 2)) : 0;
                    long ValueLimit = datapair.Value.ValueLimit * 100;
                    // ValueLimit is scaled by 100 before subtracting, so ValueLimit 5 and
                    // mUtilizedLimit 25 give 500 - 25 = 475.
                    WindowModel.BalancedLimitDetails = Convert.ToDouble(CommonFunctions.GetValueInDecimal((ValueLimit - mUtilizedLimit), 2));
                    BrokerLimitsDataCollectionWindow.Add(WindowModel);
                }
            }
            catch (Exception exc)
            {
                Console.WriteLine(exc.ToString());
            }
        }
        void BrokerLimits_Closing(object e)
        {
            mWindow = Application.Current.Windows.OfType<BrokerLimits>().FirstOrDefault();
            CommonFunctions.SetWindowsLocation(mWindow);
            if (mWindow.Owner != null)
            {
                mWindow.Owner.IsEnabled = true;
                mWindow.Owner.Focus();
                mWindow.Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(mWindow?.Name);
            // Hidden rather than closed, so the same window object can be shown again.
            mWindow.Hide();
            MainWindowVM.FocusOnMainWindow();
        }
        #endregion
    }
}
