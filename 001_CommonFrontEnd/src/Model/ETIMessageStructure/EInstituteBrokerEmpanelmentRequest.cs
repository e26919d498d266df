/*
 * Carries one broker entry on a request derived from EInstitutionInstructionBaseRequest: broker
 * and dealer ids, a short name, exchange and flag strings, a value limit, status, type and rank.
 * Every property only stores and returns its field, so no range, rank order or flag value is
 * checked here.
 */
using System;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EInstituteBrokerEmpanelmentRequest : EInstitutionInstructionBaseRequest
    {
        private Int32 _BrokerID;
        private String _BrokerEmpanelShortName;
        private String _Exchange;
        private String _AUDFlag;
        /// <summary>
        /// ValueLimit is Int64, while the ids and Rank are Int32 and status and type are Int16.
        /// These widths fix the range each value can hold.
        /// </summary>
        private Int64 _ValueLimit;
        private Int16 _EmpaneledBrokerStatus;
        private Int16 _EmpaneledBrokerType;
        private Int32 _DealerID;
        private Int32 _Rank;

        public int BrokerID { get => _BrokerID; set => _BrokerID = value; }
        public string BrokerEmpanelShortName { get => _BrokerEmpanelShortName; set => _BrokerEmpanelShortName = value; }
        public string Exchange { get => _Exchange; set => _Exchange = value; }
        public string AUDFlag { get => _AUDFlag; set => _AUDFlag = value; }
        public long ValueLimit { get => _ValueLimit; set => _ValueLimit = value; }
        public short EmpaneledBrokerStatus { get => _EmpaneledBrokerStatus; set => _EmpaneledBrokerStatus = value; }
        public short EmpaneledBrokerType { get => _EmpaneledBrokerType; set => _EmpaneledBrokerType = value; }
        public int DealerID { get => _DealerID; set => _DealerID = value; }
        public int Rank { get => _Rank; set => _Rank = value; }
    }
}
