/*
 * Holds one mapped trader row: a session id, BrokerEmpanelShortName, exchange, value limit, and
 * empaneled broker status and type codes.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EInstituteSelectedDealerMappedTrader
    {
        private int _sessionID;
        private string _BrokerEmpanelShortName;
        private string _exchange;
        /// <summary>
        /// ValueLimit is a long, and the status and type are shorts, matching the broker
        /// empanelment row, so values copy across without conversion.
        /// </summary>
        private long _ValueLimit;
        private short _EmpaneledBrokerStatus;
        private short _EmpaneledBrokerType;




        public int SessionID { get => _sessionID; set => _sessionID = value; }
        public string BrokerEmpanelShortName { get => _BrokerEmpanelShortName; set => _BrokerEmpanelShortName = value; }
        public string Exchange { get => _exchange; set => _exchange = value; }
        public long ValueLimit { get => _ValueLimit; set => _ValueLimit = value; }
        public short EmpaneledBrokerStatus { get => _EmpaneledBrokerStatus; set => _EmpaneledBrokerStatus = value; }
        public short EmpaneledBrokerType { get => _EmpaneledBrokerType; set => _EmpaneledBrokerType = value; }
    }
}
