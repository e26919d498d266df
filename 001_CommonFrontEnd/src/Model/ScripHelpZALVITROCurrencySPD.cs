/*
 * Holds an eight-value record of a contract token, two leg tokens, a scrip code, a strategy ID, a
 * leg count, an eligibility char and type text. Each value is a notifying property whose setter
 * stores the value and then raises PropertyChanged with the property name.
 */
using System;
using System.ComponentModel;

namespace CommonFrontEnd.Model
{
    /// <summary>
    /// Internal by default with only the implicit constructor, so an unassigned record has tokens
    /// of 0, an Eligibility of '\0' and a null ComplexInstrumentType.
    /// </summary>
    class ScripHelpZALVITROCurrencySPD: INotifyPropertyChanged
    {
        private Int32 _ContractTokenNum;
        private Int32 _ContractTokenNum_Leg1;
        private Int32 _ContractTokenNum_Leg2;
        /// <summary>
        /// ScripCode is Int64 while the three tokens are Int32. Nothing checks that the leg tokens
        /// differ from each other or from ContractTokenNum.
        /// </summary>
        private Int64 _ScripCode;
        private Int32 _StrategyID;
        private Int32 _NoofLegsinStrategy;
        private char _Eligibility;
        private String _ComplexInstrumentType;

        public Int32 ContractTokenNum
        {
            get { return _ContractTokenNum; }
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

        /// <summary>
        /// Stored as given, so a leg count that disagrees with the two leg token fields is not
        /// detected here.
        /// </summary>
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
            // With no subscribers the event field is null, and raising is skipped.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
