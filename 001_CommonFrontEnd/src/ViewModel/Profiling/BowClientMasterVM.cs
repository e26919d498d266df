/*
 * Builds the BOW client master grid from the shared-memory client dictionary and handles closing
 * its window. The constructor finds the open BowClientMaster window and fills the static
 * BowClientMasterOrderCollection through funcBowClientMasterOrderCollection. It then registers the
 * window again in the common windows dictionary. The Escape command reads the window again, saves
 * its position, hands focus back to its owner and the main window, and hides it. Each dictionary
 * entry becomes one BowClientProfilingModel whose numeric status and type codes are turned into
 * enumeration names.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.Profiling;
using CommonFrontEnd.SharedMemories;
using System;
using System.Collections.ObjectModel;
using System.Data.SQLite;
using System.Linq;
using System.Security;
using System.Windows;
using System.Windows.Threading;

namespace CommonFrontEnd.ViewModel.Profiling
{
    public class BowClientMasterVM : BaseViewModel
    {
        /// <summary>
        /// Window title binding; the setter raises NotifyPropertyChanged so a new count text shows
        /// at once.
        /// </summary>
        public string titleBowClientMaster
        {
            get { return _titleBowClientMaster; }
            set
            {
                _titleBowClientMaster = value;
                NotifyPropertyChanged("titleBowClientMaster");
            }
        }

        private RelayCommand _ShortCut_Escape;
        /// <summary>
        /// Created on first read and then cached, so every binding shares one command that runs
        /// BowClientMaster_Closing.
        /// </summary>
        public RelayCommand ShortCut_Escape
        {
            get { return _ShortCut_Escape ?? (_ShortCut_Escape = new RelayCommand(o => BowClientMaster_Closing(o))); }
        }

        public static SQLiteDataReader oSQLiteDataReader = null;
        public static SQLiteDataReader obSQLiteDataReader = null;
        public static string ProfileNm = string.Empty;
        public static Action<int> updateTitle;
        public static DataAccessLayer oDataAccessLayer = null, oDataAccessLayer1 = null;
        public static string SelectedProfilename ;
        public static Action LoadColumnProfiling;

        private string _titleBowClientMaster = "BOW Client Master";

        private static ObservableCollection<BowClientProfilingModel> _BowClientMasterOrderCollection = new ObservableCollection<BowClientProfilingModel>();
        /// <summary>
        /// Static, so all instances and bindings share one list. The setter raises the static
        /// change notification so bindings follow a replaced collection, while Add calls are
        /// reported by the ObservableCollection itself.
        /// </summary>
        public static ObservableCollection<BowClientProfilingModel> BowClientMasterOrderCollection
        {
            get
            {
                return _BowClientMasterOrderCollection;
            }
            set
            {
                _BowClientMasterOrderCollection = value;
                NotifyStaticPropertyChanged("BowClientMasterOrderCollection");
            }
        }

        private static CommonFrontEnd.View.Profiling.BowClientMaster mWindow = null;

        public BowClientMasterVM()
        {
            if (ConfigurationMasterMemory.ConfigurationDict.ContainsKey("WindowsPosition"))
            {
                BoltAppSettingsWindowsPosition objWndsSettings = new BoltAppSettingsWindowsPosition();
                objWndsSettings = (BoltAppSettingsWindowsPosition)ConfigurationMasterMemory.ConfigurationDict["WindowsPosition"];

            }

            // Takes the first open BowClientMaster window, or null when none is open;
            // mWindow?.Name below then passes null instead of throwing.
            mWindow = Application.Current.Windows.OfType<CommonFrontEnd.View.Profiling.BowClientMaster>().FirstOrDefault();

            funcBowClientMasterOrderCollection();

            // Removes the entry stored under the window's Name and then adds the window again,
            // refreshing its registration in the common windows dictionary.
            CommonFunctions.RemoveFromWindowsDict(mWindow?.Name);
            CommonFunctions.AddInWindowsDict(mWindow);
        }

        private void BowClientMaster_Closing(object e)
        {
            // Reads the open window again so that the saved position and the hidden window belong
            // to the window currently shown.
            mWindow = Application.Current.Windows.OfType<CommonFrontEnd.View.Profiling.BowClientMaster>().FirstOrDefault();
            CommonFunctions.SetWindowsLocation(mWindow);

            // Gives input back to the owner window by enabling it first, then focusing and
            // activating it.
            if (mWindow.Owner != null)
            {
                mWindow.Owner.IsEnabled = true;
                mWindow.Owner.Focus();
                mWindow.Owner.Activate(); //activate owner window...
            }
            CommonFunctions.RemoveFromWindowsDict(mWindow?.Name);

            // Hide keeps the window object alive, unlike Close, so the same window can be shown
            // again later.
            mWindow.Hide();
            MainWindowVM.FocusOnMainWindow();
        }

        public void funcBowClientMasterOrderCollection()
        {
            // The count comes from the same dictionary the loop walks. For example, 250 entries
            // give "BOW Client Master - Count : 250" and 250 appended rows.
            titleBowClientMaster = "BOW Client Master - Count : " + MasterSharedMemory.objBOWClientMasterDictBase.Count.ToString();
            foreach (var obj in MasterSharedMemory.objBOWClientMasterDictBase.Values)
            {
                BowClientProfilingModel model = new BowClientProfilingModel();
                model.USID = obj.USID;
                model.FirstName = obj.FirstName;
                model.LastName = obj.LastName;
                model.LoginId = obj.FullLoginId;
                model.BackOfficeId = obj.BackOfficeId;
                // Convert.ToInt32 maps the stored code: 1 Active, 2 InActive, 3 Suspended. For
                // example, code 3 stores "Suspended", and any other code leaves model.Status at
                // its default.
                switch (Convert.ToInt32(obj.Status))
                {
                    case 1:
                        model.Status = Enumerations.Bow_ClientStatus.Active.ToString();
                        break;
                    case 2:
                        model.Status = Enumerations.Bow_ClientStatus.InActive.ToString();
                        break;
                    case 3:
                        model.Status = Enumerations.Bow_ClientStatus.Suspended.ToString();
                        break;
                }
                // Type codes 1 to 4 map to Normal, Dealer, Administrator and NRI; any other code
                // leaves model.Type unset.
                switch (Convert.ToInt32(obj.Type))
                {
                    case 1:
                        model.Type = Enumerations.Bow_ClientType.Normal.ToString();
                        break;
                    case 2:
                        model.Type = Enumerations.Bow_ClientType.Dealer.ToString();
                        break;
                    case 3:
                        model.Type = Enumerations.Bow_ClientType.Administrator.ToString();
                        break;
                    case 4:
                        model.Type = Enumerations.Bow_ClientType.NRI.ToString();
                        break;
                }
                model.CreatedAt = obj.CreatedAt;
                model.Flag = obj.Flag;
                model.AdminUsId = obj.AdminUsId;
                // Each Add raises the collection's change event, so a bound grid shows each row as
                // it is appended.
                BowClientMasterOrderCollection.Add(model);
            }
        }

    }
}
