/*
 * Keeps the order-slicing settings in one shared instance that is created on first use. The first
 * read of GetInstance builds the object and fills it from the INI parser held in
 * MainWindowVM.parserOS, so that parser must be ready before anything asks for the instance. After
 * that, the four properties only read and write the in-memory fields.
 */
using static CommonFrontEnd.Common.Enumerations;
using static CommonFrontEnd.Common.Enumerations.Order;

namespace CommonFrontEnd.Global
{
    class AdvanceOrderUtility
    {
        /// <summary>
        /// Public, so code that reads this field directly gets null until GetInstance has run once,
        /// and it also skips LoadSettings.
        /// </summary>
        public static AdvanceOrderUtility _getinstance;
        long _maxValue;
        long _disclosedQuantityPercentage;
        RetType _selectedRetaintionType;
        InputParameter _selectedInputParameter;

        public static AdvanceOrderUtility GetInstance
        {
            get
            {
                if (_getinstance == null)
                {
                    _getinstance = new AdvanceOrderUtility();
                    // Loading runs only in the branch that creates the instance, so it happens
                    // once. Later changes to the INI file are not re-read.
                    _getinstance.LoadSettings();
                }
                return _getinstance;
            }
        }

        /// <summary>
        /// Takes the saved order slicing settings ([OrderSlicingSetting] of Profile/OrderSettings.ini);
        /// a missing or unreadable value keeps its default.
        /// </summary>
        private void LoadSettings()
        {
            ViewModel.IniParser parser = ViewModel.MainWindowVM.parserOS;
            long number;
            // A value that is missing or not numeric leaves the field at 0. For example, "25"
            // gives 25 and "abc" keeps 0.
            if (long.TryParse(parser.GetSetting("OrderSlicingSetting", "MaxSingleOrderValueInLacs"), out number))
                _maxValue = number;
            if (long.TryParse(parser.GetSetting("OrderSlicingSetting", "DisclosedQuantityPercentage"), out number))
                _disclosedQuantityPercentage = number;
            // When the parse fails, Enum.TryParse sets the out field to the enum's zero value. A
            // numeric string is accepted even if no named member has that value.
            System.Enum.TryParse(parser.GetSetting("OrderSlicingSetting", "RetainTill"), out _selectedRetaintionType);
            System.Enum.TryParse(parser.GetSetting("OrderSlicingSetting", "EnableInputParameter"), out _selectedInputParameter);
        }

        public long MaxValue
        {
            get { return _maxValue; }
            set { _maxValue = value; }
        }

        public long DisclosedQuantityPercentage
        {
            get { return _disclosedQuantityPercentage; }
            set { _disclosedQuantityPercentage = value; }
        }

        public RetType SelectedRetaintionType
        {
            get { return _selectedRetaintionType; }
            set { _selectedRetaintionType = value; }
        }

        public InputParameter SelectedInputParameter
        {
            get { return _selectedInputParameter; }
            set { _selectedInputParameter = value; }
        }
    }
}
