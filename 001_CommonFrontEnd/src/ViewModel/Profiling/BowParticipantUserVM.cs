/*
 * Shows the BOW participant user list read from shared memory and handles hiding its window. The
 * view model can be built directly or through the lazily created GetInstance. Construction looks
 * up the open BowParticipantUser window and fills ParticipantUserOC via
 * funcDisplayParticipantUser, which turns each stored participant's numeric exchange and market
 * codes into enumeration names. The Escape command reads the window again, saves its position,
 * returns focus to the owner and main window, removes the window from the common windows
 * dictionary and hides it.
 */
using CommonFrontEnd.Common;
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
    public class BowParticipantUserVM : BaseViewModel
    {
        #region "properties"
        public static SQLiteDataReader oSQLiteDataReader = null;
        public static SQLiteDataReader obSQLiteDataReader = null;
        public static string ProfileNm = string.Empty;
        public static Action<int> updateTitle;
        public static DataAccessLayer oDataAccessLayer = null, oDataAccessLayer1 = null;
        public static string SelectedProfilename;
        public static Action LoadColumnProfiling;
        
        /// <summary>
        /// A list of rows per instance. The setter raises no change notification, so bindings only
        /// see changes made to items in the existing collection.
        /// </summary>
        private ObservableCollection<BowParticipantUserModel> _ParticipantUserOC = new ObservableCollection<BowParticipantUserModel>();
        public ObservableCollection<BowParticipantUserModel> ParticipantUserOC
        {
            get { return _ParticipantUserOC; }
            set
            { _ParticipantUserOC = value; }
        }
        /// <summary>
        /// The setter notifies so the bound title picks up the new count text.
        /// </summary>
        public string titleBowParticipantUser
        {
            get { return _titleBowParticipantUser; }
            set
            {
                _titleBowParticipantUser = value;
                NotifyPropertyChanged("titleBowParticipantUser");
            }
        }
        private RelayCommand _ShortCut_Escape;
        /// <summary>
        /// Created on first read and then cached, so every binding shares one command that runs
        /// BowParticipantUser_Closing.
        /// </summary>
        public RelayCommand ShortCut_Escape
        {
            get { return _ShortCut_Escape ?? (_ShortCut_Escape = new RelayCommand(o => BowParticipantUser_Closing(o))); }
        }
        private string _titleBowParticipantUser = "Bow Participant User";
        private static CommonFrontEnd.View.Profiling.BowParticipantUser mWindow = null;
        #endregion "properties"

        #region "Constructor"
        public static BowParticipantUserVM _getinstance;
        /// <summary>
        /// Creates the instance on first read and returns that same object afterwards. The
        /// constructor is public too, so instances made with new are separate from this one.
        /// </summary>
        public static BowParticipantUserVM GetInstance
        {
            get
            {
                if (_getinstance == null)
                {
                    _getinstance = new BowParticipantUserVM();
                }

                return _getinstance;
            }
        }
        public BowParticipantUserVM()
        {
            // Null when the window is not open; the constructor still fills the list either way.
            mWindow = Application.Current.Windows.OfType<CommonFrontEnd.View.Profiling.BowParticipantUser>().FirstOrDefault();

            funcDisplayParticipantUser();
        }
        #endregion "Constructor"

        #region "Methods"
        private void BowParticipantUser_Closing(object e)
        {
            // Reads the open window again so the saved position and the hidden window are the one
            // currently shown.
            mWindow = Application.Current.Windows.OfType<CommonFrontEnd.View.Profiling.BowParticipantUser>().FirstOrDefault();
            CommonFunctions.SetWindowsLocation(mWindow);

            // Gives input back to the owner by enabling it before focusing and activating it.
            if (mWindow.Owner != null)
            {
                mWindow.Owner.IsEnabled = true;
                mWindow.Owner.Focus();
                mWindow.Owner.Activate(); //activate owner window...
            }
            CommonFunctions.RemoveFromWindowsDict(mWindow?.Name);

            // Hide keeps the window object alive, unlike Close, so it can be shown again.
            mWindow.Hide();
            MainWindowVM.FocusOnMainWindow();
        }
        public void funcDisplayParticipantUser()
        {
            // For example, 40 stored participants give "Bow Participant User - Count : 40". The
            // title is set even when the count is zero.
            titleBowParticipantUser = "Bow Participant User - Count : " + MasterSharedMemory.objBowParticipantUserMaster.Count.ToString();
            // With zero entries no rows are built, and the list keeps whatever it already held.
            if (MasterSharedMemory.objBowParticipantUserMaster.Count > 0)
                foreach (var obj in MasterSharedMemory.objBowParticipantUserMaster)
                {
                    BowParticipantUserModel temp_BowParticipantModel = new BowParticipantUserModel();
                    temp_BowParticipantModel.ClientID = obj.ClientID;
                    temp_BowParticipantModel.ParticipantCode = obj.ParticipantCode;
                    // ExchangeID 1 is ZALVITRO and 2 is NSE; other values leave ExchangeID_str unset.
                    switch (Convert.ToInt32(obj.ExchangeID))
                    {
                        case 1:
                            temp_BowParticipantModel.ExchangeID_str = Enumerations.Bow_Exchange.ZALVITRO.ToString();
                            break;
                        case 2:
                            temp_BowParticipantModel.ExchangeID_str = Enumerations.Bow_Exchange.NSE.ToString();
                            break;
                    }
                    // Market codes are 1 Equity, 2 Derivative, 3 Commodity and 4 Currency. The
                    // order of the cases does not matter, and any other code leaves MarketID_str
                    // unset.
                    switch (Convert.ToInt32(obj.MarketID))
                    {
                        case 1:
                            temp_BowParticipantModel.MarketID_str = Enumerations.Bow_Market.Equity.ToString();
                            break;
                        case 2:
                            temp_BowParticipantModel.MarketID_str = Enumerations.Bow_Market.Derivative.ToString();
                            break;
                        case 4:
                            temp_BowParticipantModel.MarketID_str = Enumerations.Bow_Market.Currency.ToString();
                            break;
                        case 3:
                            temp_BowParticipantModel.MarketID_str = Enumerations.Bow_Market.Commodity.ToString();
                            break;
                    }

                    temp_BowParticipantModel.Flag = obj.Flag;

                    // Each Add raises the collection's change event, so the bound grid gains the
                    // row at once.
                    ParticipantUserOC.Add(temp_BowParticipantModel);
                }
        }

        #endregion "Methods"
    }
}
