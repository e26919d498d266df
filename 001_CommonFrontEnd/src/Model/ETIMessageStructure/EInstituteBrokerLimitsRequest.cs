/*
 * Carries four Int32 broker values on a request derived from EInstitutionInstructionBaseRequest: a
 * default and a daily value for each of the two broker kinds. The properties store whatever they
 * are given, including zero or negative numbers, with no checks.
 */
using System;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EInstituteBrokerLimitsRequest : EInstitutionInstructionBaseRequest
    {
        private Int32 _DefaultInstBroker;
        private Int32 _DailyInstBroker;
        private Int32 _DefaultNonInstBroker;
        private Int32 _DailyNonInstBroker;

        #region Getter Setters
        public int DefaultInstBroker { get => _DefaultInstBroker; set => _DefaultInstBroker = value; }
        public int DailyInstBroker { get => _DailyInstBroker; set => _DailyInstBroker = value; }
        public int DefaultNonInstBroker { get => _DefaultNonInstBroker; set => _DefaultNonInstBroker = value; }
        public int DailyNonInstBroker { get => _DailyNonInstBroker; set => _DailyNonInstBroker = value; }
        #endregion
    }
}
