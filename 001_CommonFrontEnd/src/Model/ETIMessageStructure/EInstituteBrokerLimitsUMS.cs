/*
 * Models a reply holding a record count and an untyped list, together with
 * EInstituteBrokerLimitsUMSGrp, a two-value row type for that list. Because the list is
 * List<object>, items of any type can be added and readers must cast them. The list stays null
 * until assigned.
 */
using System;
using System.Collections.Generic;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EInstituteBrokerLimitsUMS : EInstitutionInstructionBaseReply
    {
        /// <summary>
        /// Int16 count capped at 32767, stored on its own and not derived from the list's size.
        /// </summary>
        private Int16 _NoOfRecords;
        private Int16 _filler;
        private List<Object> _lstEInstituteBrokerLimitsUMSGrp;

        #region Getter Setter
        public short NoOfRecords { get => _NoOfRecords; set => _NoOfRecords = value; }
        public short Filler { get => _filler; set => _filler = value; }
        public List<object> lstEInstituteBrokerLimitsUMSGrp { get => _lstEInstituteBrokerLimitsUMSGrp; set => _lstEInstituteBrokerLimitsUMSGrp = value; }
        #endregion
    }
    public class EInstituteBrokerLimitsUMSGrp
    {
        private Int32 _DailyInstBroker;
        private Int32 _DailyNonInstBroker;

        #region Getter Setter
        public int DailyInstBroker { get => _DailyInstBroker; set => _DailyInstBroker = value; }
        public int DailyNonInstBroker { get => _DailyNonInstBroker; set => _DailyNonInstBroker = value; }
        #endregion
    }

}
