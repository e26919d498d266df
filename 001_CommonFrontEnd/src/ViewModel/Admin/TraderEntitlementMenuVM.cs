/*
 * Keeps the wizard's menu figures up to date and moves between the wizard's step windows.
 * Constructing the view model loads the entitlement masters into MasterSharedMemory only if all
 * three dictionaries are empty, then fills Version, FileExpiryDate and Counts from them. Each step
 * command passes its window through to ShowStep, which reuses an open window of the requested type
 * or creates one. Other steps call the same static openers; TraderEntitlementVM.Next calls
 * ClientMaster_Click, for example.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View.Admin;
using System.Linq;
using System.Windows;

namespace CommonFrontEnd.ViewModel.Admin
{
    /// <summary>
    /// The trader entitlement wizard's menu: the entitlement file's version and expiry, and the
    /// steps trader rights, client master, scrip block/unblock and upload/generate. Each step's
    /// Back and Next go through the static openers here, which hide the window they come from.
    /// </summary>
    public class TraderEntitlementMenuVM : BaseViewModel
    {
        private string _Version;
        public string Version
        {
            get { return _Version; }
            set { _Version = value; NotifyPropertyChanged("Version"); }
        }

        private string _FileExpiryDate;
        public string FileExpiryDate
        {
            get { return _FileExpiryDate; }
            set { _FileExpiryDate = value; NotifyPropertyChanged("FileExpiryDate"); }
        }

        private string _Counts;
        public string Counts
        {
            get { return _Counts; }
            set { _Counts = value; NotifyPropertyChanged("Counts"); }
        }

        private RelayCommand _TraderRights;
        public RelayCommand TraderRights
        {
            // Created on first read and then reused; the command parameter e is passed through as
            // the window being left.
            get { return _TraderRights ?? (_TraderRights = new RelayCommand(e => TraderRightsWindow_Click(e))); }
        }

        private RelayCommand _ClientMaster;
        public RelayCommand ClientMaster
        {
            get { return _ClientMaster ?? (_ClientMaster = new RelayCommand(e => ClientMaster_Click(e))); }
        }

        private RelayCommand _ScripBlockUnblock;
        public RelayCommand ScripBlockUnblock
        {
            get { return _ScripBlockUnblock ?? (_ScripBlockUnblock = new RelayCommand(e => ScripBlockUnblock_Click(e))); }
        }

        private RelayCommand _UploadGenerate;
        public RelayCommand UploadGenerate
        {
            get { return _UploadGenerate ?? (_UploadGenerate = new RelayCommand(e => UploadGenerate_Click(e))); }
        }

        private RelayCommand _ReloadFile;
        public RelayCommand ReloadFile
        {
            // Reloads the masters whatever they hold, then refreshes the figures so Counts matches
            // the reloaded dictionaries.
            get { return _ReloadFile ?? (_ReloadFile = new RelayCommand(e => { MasterSharedMemory.LoadEntitlementMasters(); ShowFileDetails(); })); }
        }

        public TraderEntitlementMenuVM()
        {
            // Loading happens only when all three dictionaries are empty, so entries already added
            // or edited in the steps survive a new menu view model.
            if (MasterSharedMemory.objTraderEntitlementDictBase.Count == 0 && MasterSharedMemory.objClientEntitlementDictBase.Count == 0 && MasterSharedMemory.objScripEntitlementDictBase.Count == 0)
                MasterSharedMemory.LoadEntitlementMasters();
            ShowFileDetails();
        }

        public void ShowFileDetails()
        {
            // Falls back to the "Version" setting of the "Client Master" section through
            // MainWindowVM.parser when the shared Version is null or empty.
            Version = string.IsNullOrEmpty(MasterSharedMemory.Version) ? MainWindowVM.parser.GetSetting("Client Master", "Version") : MasterSharedMemory.Version;
            FileExpiryDate = MasterSharedMemory.FileExpiryDate;
            // For example, 3 traders, 10 clients and 2 scrip levels give "Traders : 3   Clients :
            // 10   Scrip levels : 2".
            Counts = "Traders : " + MasterSharedMemory.objTraderEntitlementDictBase.Count + "   Clients : " + MasterSharedMemory.objClientEntitlementDictBase.Count + "   Scrip levels : " + MasterSharedMemory.objScripEntitlementDictBase.Count;
        }

        #region Wizard steps

        public static void TraderRightsWindow_Click(object e)
        {
            ShowStep<TraderEntitlement>(e);
        }

        public static void ClientMaster_Click(object e)
        {
            ShowStep<ClientMaster>(e);
        }

        public static void ScripBlockUnblock_Click(object e)
        {
            ShowStep<Scrip_Block_Unblock>(e);
        }

        public static void UploadGenerate_Click(object e)
        {
            ShowStep<Upload_Generate>(e);
        }

        /// <summary>
        /// Hides the window the step is left from (the command parameter) and shows the step's
        /// window, created the first time.
        /// </summary>
        private static void ShowStep<T>(object from) where T : Window, new()
        {
            Window previous = from as Window;
            // Hidden windows stay in Application.Current.Windows until closed, so the step's
            // existing window and its state are found and reused; a new one is created only when
            // none of type T is open.
            T window = Application.Current.Windows.OfType<T>().FirstOrDefault() ?? new T();
            // A parameter that is not a Window hides nothing, and the window is not hidden when a
            // step opens itself.
            if (previous != null && previous != window)
                previous.Hide();
            window.Show();
            // Activate brings the step to the front when it was already showing behind another
            // window.
            window.Activate();
        }

        #endregion
    }
}
