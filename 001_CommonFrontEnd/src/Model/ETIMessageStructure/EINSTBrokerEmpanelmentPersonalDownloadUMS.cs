/*
 * Holds one broker empanelment row: broker identity, exchange, SebiRegNo, value and utilized
 * limits, status and type codes, an online code, an AudFlag and a rank. Every member is a plain
 * field-backed property with no checks, so strings stay null and numbers 0 until a reader fills
 * them.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EINSTBrokerEmpanelmentPersonalDownloadUMS
    {
        private int _BrokerID;
        private string _BrokerEmpanelShortName;
        private string _Exchange;
        /// <summary>
        /// ValueLimit and UtilizedLimit are both long; nothing here compares them or stops
        /// UtilizedLimit from going past ValueLimit.
        /// </summary>
        private long _ValueLimit;
        private string _BrokerName;
        private string _SebiRegNo;
        /// <summary>
        /// EmpaneledBrokerStatus, EmpaneledBrokerType and IsOnline are raw short codes rather than
        /// enums or bools, so any short value is stored as given.
        /// </summary>
        private short _EmpaneledBrokerStatus;
        private short _EmpaneledBrokerType;
        private long _UtilizedLimit;
        private short _IsOnline;
        private string _AudFlag;
        private int _Rank;




        public int BrokerID { get => _BrokerID; set => _BrokerID = value; }
        public string BrokerEmpanelShortName { get => _BrokerEmpanelShortName; set => _BrokerEmpanelShortName = value; }
        public string Exchange { get => _Exchange; set => _Exchange = value; }
        public long ValueLimit { get => _ValueLimit; set => _ValueLimit = value; }
        public string BrokerName { get => _BrokerName; set => _BrokerName = value; }
        public string SebiRegNo { get => _SebiRegNo; set => _SebiRegNo = value; }
        public short EmpaneledBrokerStatus { get => _EmpaneledBrokerStatus; set => _EmpaneledBrokerStatus = value; }
        public short EmpaneledBrokerType { get => _EmpaneledBrokerType; set => _EmpaneledBrokerType = value; }
        public long UtilizedLimit { get => _UtilizedLimit; set => _UtilizedLimit = value; }
        public short IsOnline { get => _IsOnline; set => _IsOnline = value; }
        public string AudFlag { get => _AudFlag; set => _AudFlag = value; }
        public int Rank { get => _Rank; set => _Rank = value; }
    }
}
