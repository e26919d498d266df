/*
 * Edits the order-slicing settings. The constructor copies the current values from the shared
 * Global.AdvanceOrderUtility instance into bindable properties. Save validates those properties,
 * writes them back to that shared instance and, under the "OrderSlicingSetting" section, to
 * Profile/OrderSettings.ini through a static IniParser. After the confirmation box it closes the
 * view and tells OrderSlicingViewModel to clear and refresh. Pressing Esc hides the view instead
 * and hands focus back to its owner and the main window.
 */
using CommonFrontEnd.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;

namespace CommonFrontEnd.ViewModel.Order
{
    /// <summary>
    /// Order Slicing
    /// </summary>
    public class OrderSlicingSettingViewModel : BaseViewModel
    {
        /// <summary>
        /// Order Slicing Setting View
        /// </summary>
        public static View.Order.OrderSlicingSettingView orderSlicingSettingView = null;

        /// <summary>
        /// Single instance of Order Slicing Setting View Model
        /// </summary>
        public static OrderSlicingSettingViewModel _getinstance;

        /// <summary>
        /// Get instance of Order Slicing Setting View Model
        /// </summary>
        public static OrderSlicingSettingViewModel GetInstance
        {
            get
            {
                // A new instance is built here only when none exists, so this path reads the
                // current settings only once; later calls return the same object with whatever
                // values it holds. There is no locking.
                if (_getinstance == null)
                {
                    _getinstance = new OrderSlicingSettingViewModel();
                }

                return _getinstance;
            }
        }

        /// <summary>
        /// MaxValue property
        /// </summary>
        private long? _maxValue;

        /// <summary>
        /// MaxValue property
        /// </summary>
        public long? MaxValue
        {
            get
            {
                return _maxValue;
            }
            set
            {
                _maxValue = value;
                // The setter only stores the value and raises change notification for the binding.
                // The range 1 to 999 is checked only in Validate when saving.
                NotifyPropertyChanged("MaxValue");
            }
        }

        /// <summary>
        /// DisclosedQuantityPercentage property
        /// </summary>
        private long? _disclosedQuantityPercentage;

        /// <summary>
        /// This is nullable so that an empty input can be held as null; Validate rejects null or
        /// values outside 10 to 100.
        /// </summary>
        public long? DisclosedQuantityPercentage
        {
            get
            {
                return _disclosedQuantityPercentage;
            }
            set
            {
                _disclosedQuantityPercentage = value;
                NotifyPropertyChanged("DisclosedQuantityPercentage");
            }
        }

        /// <summary>
        /// RetaintaionTypeList property
        /// </summary>
        private Common.EnumListItemCollection<CommonFrontEnd.Common.Enumerations.Order.RetType> _retaintaionTypeList = new Common.EnumListItemCollection<CommonFrontEnd.Common.Enumerations.Order.RetType>();

        /// <summary>
        /// The option list for the retention type is built once when the field is initialised and
        /// is exposed read-only.
        /// </summary>
        public Common.EnumListItemCollection<CommonFrontEnd.Common.Enumerations.Order.RetType> RetaintaionTypeList
        {
            get
            {
                return _retaintaionTypeList;
            }
        }

        /// <summary>
        /// RetaintaionType property
        /// </summary>
        private CommonFrontEnd.Common.Enumerations.Order.RetType _selectedRetaintionType;

        /// <summary>
        /// This holds the chosen retention type. Save writes its enum name to the ini key
        /// "RetainTill".
        /// </summary>
        public CommonFrontEnd.Common.Enumerations.Order.RetType SelectedRetaintionType
        {
            get
            {
                return _selectedRetaintionType;
            }
            set
            {
                _selectedRetaintionType = value;
                NotifyPropertyChanged("SelectedRetaintionType");
            }
        }

        /// <summary>
        /// InputParameterList property
        /// </summary>
        private Common.EnumListItemCollection<CommonFrontEnd.Common.Enumerations.InputParameter> _inputParameterList = new Common.EnumListItemCollection<CommonFrontEnd.Common.Enumerations.InputParameter>();

        /// <summary>
        /// Input Parameter List
        /// </summary>
        public Common.EnumListItemCollection<CommonFrontEnd.Common.Enumerations.InputParameter> InputParameterList
        {
            get
            {
                return _inputParameterList;
            }
        }

        /// <summary>
        /// SelectedInputParameter property
        /// </summary>
        private CommonFrontEnd.Common.Enumerations.InputParameter _selectedInputParameter;

        /// <summary>
        /// Selected Input Parameter
        /// </summary>
        public CommonFrontEnd.Common.Enumerations.InputParameter SelectedInputParameter
        {
            get
            {
                return _selectedInputParameter;
            }
            set
            {
                _selectedInputParameter = value;
                NotifyPropertyChanged("SelectedInputParameter");
            }
        }

        /// <summary>
        /// Show Ini path
        /// </summary>
        public static DirectoryInfo directoryInfoPath = new DirectoryInfo(System.IO.Path.GetFullPath(System.IO.Path.Combine(Environment.CurrentDirectory, "Profile/OrderSettings.ini")));

        /// <summary>
        /// Ini prser path
        /// </summary>
        public static IniParser iniParser = new IniParser(directoryInfoPath.ToString());

        private RelayCommand _saveCommand;
        /// <summary>
        /// Save Command
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                // The command is created on first access and cached, so the view always binds to
                // the same instance.
                return _saveCommand ?? (_saveCommand = new RelayCommand(e => Save(e)));
            }
        }

        private RelayCommand _closeWindowOnEscCommand;
        /// <summary>
        /// CloseWindowOnEscCommand
        /// </summary>
        public RelayCommand CloseWindowOnEscCommand
        {
            get
            {
                // Bound to the Esc key. It runs the hide path, not Save, so unsaved edits stay in
                // this instance's properties.
                return _closeWindowOnEscCommand ?? (_closeWindowOnEscCommand = new RelayCommand((e) => CloseWindowOnEsc()));
            }
        }

        /// <summary>
        /// OrderSlicingSettingViewModel
        /// </summary>
        public OrderSlicingSettingViewModel()
        {
            Initialize();
        }

        /// <summary>
        /// Initialize
        /// </summary>
        private void Initialize()
        {
            // Initialisation only loads values; the option lists are already filled by their field
            // initialisers.
            ReadOrderSlicingSettingFile();
        }

        /// <summary>
        /// ReadOrderSlicingSettingFile
        /// </summary>
        private void ReadOrderSlicingSettingFile()
        {
            // Values are copied without validation, so whatever the shared utility currently holds
            // is shown as is.
            MaxValue = Global.AdvanceOrderUtility.GetInstance.MaxValue;
            DisclosedQuantityPercentage = Global.AdvanceOrderUtility.GetInstance.DisclosedQuantityPercentage;
            SelectedRetaintionType = Global.AdvanceOrderUtility.GetInstance.SelectedRetaintionType;
            SelectedInputParameter = Global.AdvanceOrderUtility.GetInstance.SelectedInputParameter;
        }

        /// <summary>
        /// Save method
        /// </summary>
        /// <param name="e"></param>
        private void Save(object e)
        {
            // When validation fails, nothing is written and the window stays open; Validate has
            // already shown the error.
            if (Validate())
            {
                // Validate has already rejected null for both nullable values, so .Value has a
                // value here.
                Global.AdvanceOrderUtility.GetInstance.MaxValue = MaxValue.Value;
                Global.AdvanceOrderUtility.GetInstance.DisclosedQuantityPercentage = DisclosedQuantityPercentage.Value;
                Global.AdvanceOrderUtility.GetInstance.SelectedRetaintionType = SelectedRetaintionType;
                Global.AdvanceOrderUtility.GetInstance.SelectedInputParameter = SelectedInputParameter;

                // Each value is stored as text: the two numbers as digits, and the enums as their
                // names through ToString. SaveSettings is called once, after all four keys are
                // set.
                iniParser.AddSetting("OrderSlicingSetting", "MaxSingleOrderValueInLacs", Global.AdvanceOrderUtility.GetInstance.MaxValue.ToString());
                iniParser.AddSetting("OrderSlicingSetting", "DisclosedQuantityPercentage", Global.AdvanceOrderUtility.GetInstance.DisclosedQuantityPercentage.ToString());
                iniParser.AddSetting("OrderSlicingSetting", "RetainTill", Global.AdvanceOrderUtility.GetInstance.SelectedRetaintionType.ToString());
                iniParser.AddSetting("OrderSlicingSetting", "EnableInputParameter", Global.AdvanceOrderUtility.GetInstance.SelectedInputParameter.ToString());
                iniParser.SaveSettings();

                MessageBoxResult result = MessageBox.Show("Order Slicing - Settings saved successfully.", "Order Slicing Settings - Success", MessageBoxButton.OK);
                if (result == MessageBoxResult.OK)
                {
                    // The open window is found by type rather than through the static field. It is
                    // closed here, whereas the Esc path only hides it.
                    var OrderSettingWindow = System.Windows.Application.Current.Windows.OfType<View.Order.OrderSlicingSettingView>().FirstOrDefault();
                    if(OrderSettingWindow != null)
                    {
                        OrderSettingWindow.Close();
                    }
                    // The flag is set before ClearField and the refresh delegate run, so the
                    // order-slicing screen sees that the settings changed when it reloads.
                    OrderSlicingViewModel.GetInstance.IsSettingChanged = true;
                    OrderSlicingViewModel.GetInstance.ClearField();
                    OrderSlicingViewModel.GetInstance.refreshDelegate();

                }
            }
        }

        /// <summary>
        /// Validate
        /// </summary>
        /// <returns></returns>
        private bool Validate()
        {
            // The checks form one else-if chain, so at most one message is reported. For example,
            // MaxValue 500 with a percentage of 5 passes the first three checks and fails the 10
            // to 100 range. MaxValue 0 stops at the first check, and the percentage is not
            // examined at all.
            bool validationChecker = true;
            string errorMessage = string.Empty;

            if (MaxValue == null || MaxValue <= 0)
            {
                validationChecker = false;
                errorMessage += "Max Single Order Value cannot be blank or zero.";
            }
            else if (MaxValue > 999)
            {
                validationChecker = false;
                errorMessage = "Max Single Order Value cannot be more than 999.";
            }
            else if (DisclosedQuantityPercentage == null || DisclosedQuantityPercentage <= 0)
            {
                validationChecker = false;
                errorMessage = "Disclosed Quantity percentage cannot be blank or zero.";
            }
            else if (!(DisclosedQuantityPercentage >= 10 && DisclosedQuantityPercentage <= 100))
            {
                validationChecker = false;
                errorMessage = "Disclosed Quantity percentage should be greater than or equal to 10 and less than or equal to 100";
            }


            // A message box appears only when some check failed and set a message.
            if (!string.IsNullOrWhiteSpace(errorMessage))
            {
                MessageBox.Show(errorMessage, "Order Slicing Setting - Error");
            }

            return validationChecker;
        }

        void CloseWindowOnEsc()
        {
            // The static field is refreshed from the open windows each time. The window position
            // is recorded through SetWindowsLocation before the window is hidden.
            orderSlicingSettingView = System.Windows.Application.Current.Windows.OfType<View.Order.OrderSlicingSettingView>().FirstOrDefault();
            CommonFunctions.SetWindowsLocation(orderSlicingSettingView);
            // The owner is re-enabled, focused and activated so that input returns to it once this
            // window is hidden.
            if (orderSlicingSettingView.Owner != null)
            {
                orderSlicingSettingView.Owner.IsEnabled = true;
                orderSlicingSettingView.Owner.Focus();
                orderSlicingSettingView.Owner.Activate();
            }
            // The window is removed from the shared windows dictionary by its Name. It is then
            // hidden rather than closed, so the window object remains available.
            CommonFunctions.RemoveFromWindowsDict(orderSlicingSettingView?.Name);
            orderSlicingSettingView?.Hide();
            MainWindowVM.FocusOnMainWindow();
        }
    }
}
