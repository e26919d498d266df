/*
 * Holds the order-entry mode choice for an institutional login as two bound flags, kept in one
 * lazily created instance. The constructor picks the starting flag from
 * MainWindowVM.RetailOrderEntryFlag. Each flag setter raises a change notice and then calls its
 * own apply method. Those methods act only while both flags are true and an institutional login is
 * active: the inst path hides visible order entry windows and stores 0, the retail path stores 1,
 * and each saves the settings and posts a message.
 */
using CommonFrontEnd.Global;
using CommonFrontEnd.View;
using CommonFrontEnd.View.Order;
using System.Linq;
using System.Windows;

namespace CommonFrontEnd.ViewModel.Profiling
{
    class BITSOrderSettingsVM : BaseViewModel
    {
        public static View.Profiling.BITSOrderSettings oBITSOrderSettings;
        /// <summary>
        /// Created on the first read of GetInstance and returned on every later read; because it is
        /// public, it can also be replaced directly.
        /// </summary>
        public static BITSOrderSettingsVM _getInstance;
        /// <summary>
        /// Defaults to true while the inst flag defaults to false, and nothing in this class sets
        /// either back to false.
        /// </summary>
        private bool _AllowedZalvitroOrderEntry = true;
        private string _BitsSettingsText;
        private bool _AllowedInstOrderEntry = false;

        public static BITSOrderSettingsVM GetInstance
        {
            get
            {
                if (_getInstance == null)
                {
                    _getInstance = new BITSOrderSettingsVM();
                }
                return _getInstance;
            }
        }

        public bool AllowedZalvitroOrderEntry
        {
            get { return _AllowedZalvitroOrderEntry; }
            set
            {
                _AllowedZalvitroOrderEntry = value;
                NotifyPropertyChanged("AllowedZalvitroOrderEntry");
                // The notification is raised before the retail setting is applied, so bindings see
                // the new value first.
                SetRetailOrderEntryFlag();
            }
        }
        
        public string BitsSettingsText
        {
            get { return _BitsSettingsText; }
            set { _BitsSettingsText = value; NotifyPropertyChanged("BitsSettingsText"); }
        }
        public bool AllowedInstOrderEntry
        {
            get { return _AllowedInstOrderEntry; }
            set
            {
                _AllowedInstOrderEntry = value;
                NotifyPropertyChanged("AllowedInstOrderEntry");
                SetINSTOrderEntryFlag();
            }
        }

        public BITSOrderSettingsVM()
        {
            // Assigned through the property rather than the field so the view is notified of the
            // explanatory text.
            BitsSettingsText = "\n\nNote: This feature is provided as many brokers open order entry using the shortcuts (F1/F2/+/-). If order entry is opened using shortcuts, placed orders are not linked to the Institution's Instruction. \n\n1. If 'Inst Order Entry' is selected, invoking of Order entry screen is blocked from shortcuts to prevent brokers from entering institutional orders without linking with the Institution's instruction. \n In this case, order entry can be opened only from the 'ZALVITRO Order Entry' or 'NSE Order Entry' buttons on Instruction screen. \n\n2. If 'Retail + Inst Order Entry' is selected, invoking of Order entry screen is allowed from shortcuts as well as from Instruction screen. \n In this case, it is the broker's responsibility to always open the order entry from Instruction screen to ensure linking with the institution's instruction. \n\nOnce 'Retail + Inst Order Entry' is selected, this setting will apply on all subsequent logins.";

            // Going through the setters runs the apply methods; in the retail branch
            // SetRetailOrderEntryFlag does nothing, because the inst flag is still false.
            if (MainWindowVM.RetailOrderEntryFlag)
                AllowedZalvitroOrderEntry = true;
            else
                AllowedInstOrderEntry = true;
        }

        public void SetINSTOrderEntryFlag()
        {
            // This runs only when both flags are true and an institutional login is active.
            // Because AllowedZalvitroOrderEntry starts true, setting the inst flag from the constructor
            // meets this condition, so the code below also runs at construction.
            if (AllowedZalvitroOrderEntry && AllowedInstOrderEntry && UtilityLoginDetails.GETInstance.IsINSTLoggedIN == true)
            {
                // Only the first window of each type is checked, and it is hidden rather than
                // closed, so it stays in Application.Current.Windows.
                NormalOrderEntry _NormalOrderEntry = Application.Current.Windows.OfType<NormalOrderEntry>().FirstOrDefault();
                if (_NormalOrderEntry != null && _NormalOrderEntry.IsVisible)
                    _NormalOrderEntry.Hide();

                FastOrderEntryWindow _FastOrderEntryWindow = Application.Current.Windows.OfType<FastOrderEntryWindow>().FirstOrDefault();
                if (_FastOrderEntryWindow != null && _FastOrderEntryWindow.IsVisible)
                    _FastOrderEntryWindow.Hide();
                // The global flag and the stored value change together, and the settings are saved
                // at once rather than left for a later save.
                MainWindowVM.RetailOrderEntryFlag = false;
                MainWindowVM.parser.AddSetting("Login Settings", "RETAILORDERENTRYCHECK", "0");
                MainWindowVM.parser.SaveSettings();
                CommonMessagingWindowVM.ProcessMiscellaneousMessages("Inst Order Entry Selected", "BITS_ORDER_SETTINGS", "RED");
            }                
        }
        /// <summary>
        /// Uses the same three-part condition as SetINSTOrderEntryFlag, but leaves order entry
        /// windows open and stores 1 with a blue message instead of a red one.
        /// </summary>
        public void SetRetailOrderEntryFlag()
        {
            if (AllowedInstOrderEntry && AllowedZalvitroOrderEntry && UtilityLoginDetails.GETInstance.IsINSTLoggedIN == true)
            {
                MainWindowVM.RetailOrderEntryFlag = true;
                MainWindowVM.parser.AddSetting("Login Settings", "RETAILORDERENTRYCHECK", "1");
                MainWindowVM.parser.SaveSettings();
                CommonMessagingWindowVM.ProcessMiscellaneousMessages("Retail + Inst Order Entry Selected", "BITS_ORDER_SETTINGS", "BLUE");
            }               
        }
    }        
}
