/*
 * Holds an eight-value record of a contract token, two leg tokens, a scrip code, a strategy ID, a
 * leg count, eligibility and type text. Each value is a notifying property whose setter stores the
 * value and then raises PropertyChanged with its name.
 */
using System;
using System.ComponentModel;


namespace CommonFrontEnd.Model
{
    /// <summary>
    /// Internal by default with only the implicit constructor, so tokens, strategy ID and leg count
    /// start at 0 and ComplexInstrumentType at null.
    /// </summary>
    class ScripHelpZALVITRODerivativeSPD : INotifyPropertyChanged
    {
        /// <summary>
        /// Same members and types as the currency spread record, so values copy field by field with
        /// no conversion. None of the three Int32 tokens is checked for range or uniqueness.
        /// </summary>
        private Int32 _ContractTokenNum;
        private Int32 _ContractTokenNum_Leg1;
        private Int32 _ContractTokenNum_Leg2;
        private Int64 _ScripCode;
        private Int32 _StrategyID;
        private Int32 _NoofLegsinStrategy;
        /// <summary>
        /// A char, so an unset record reads '\0'. The ZALVITRO currency record holds Eligibility as a
        /// string.
        /// </summary>
        private char _Eligibility;
        private String _ComplexInstrumentType;

        public Int32 ContractTokenNum
        {
            get { return _ContractTokenNum; }
            // Each setter raises the event even when the new value equals the old one, so a
            // repeated assignment still makes bound views refresh.
            set { _ContractTokenNum = value; NotifyPropertyChanged("ContractTokenNum"); }
        }

        public Int32 ContractTokenNum_Leg1
        {
            get { return _ContractTokenNum_Leg1; }
            set { _ContractTokenNum_Leg1 = value; NotifyPropertyChanged("ContractTokenNum_Leg1"); }
        }

        public Int32 ContractTokenNum_Leg2
        {
            get { return _ContractTokenNum_Leg2; }
            set { _ContractTokenNum_Leg2 = value; NotifyPropertyChanged("ContractTokenNum_Leg2"); }
        }

        public Int64 ScripCode
        {
            get { return _ScripCode; }
            set { _ScripCode = value; NotifyPropertyChanged("ScripCode"); }
        }

        public Int32 StrategyID
        {
            get { return _StrategyID; }
            set { _StrategyID = value; NotifyPropertyChanged("StrategyID"); }
        }

        public Int32 NoofLegsinStrategy
        {
            get { return _NoofLegsinStrategy; }
            set { _NoofLegsinStrategy = value; NotifyPropertyChanged("NoofLegsinStrategy"); }
        }

        public char Eligibility
        {
            get { return _Eligibility; }
            set { _Eligibility = value; NotifyPropertyChanged("Eligibility"); }
        }

        public String ComplexInstrumentType
        {
            get { return _ComplexInstrumentType; }
            set { _ComplexInstrumentType = value; NotifyPropertyChanged("ComplexInstrumentType"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(string propertyName = "")
        {
            // The null check skips raising when no handler is attached.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
