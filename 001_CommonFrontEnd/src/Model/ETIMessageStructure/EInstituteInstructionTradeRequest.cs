
/*
 * Holds trade-related values for an institute instruction on top of whatever
 * EInstitutionInstructionBaseRequest adds: a split instruction ID, two trade time strings and two
 * dealer integers, each behind a plain get/set property with no checks.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EInstituteInstructionTradeRequest : EInstitutionInstructionBaseRequest
    {
        private int _splitInstructionID;

        /// <summary>
        /// Both trade times are raw strings, so no date parsing or format check happens here, and
        /// each stays null until assigned.
        /// </summary>
        private string _TradeTimeZALVITRO;


        private string _TradeTimeNSE;

        private int _instDealer;
        private int _instDealerId;


        public int SplitInstructionID
        {
            get { return _splitInstructionID; }
            set { _splitInstructionID = value; }
        }


        public string TradeTimeZALVITRO
        {
            get { return _TradeTimeZALVITRO; }
            set { _TradeTimeZALVITRO = value; }
        }


        public string TradeTimeNSE
        {
            get { return _TradeTimeNSE; }
            set { _TradeTimeNSE = value; }
        }

        public int InstDealer
        {
            get { return _instDealer; }
            set { _instDealer = value; }
        }

        public int InstDealerId
        {
            get { return _instDealerId; }
            set { _instDealerId = value; }
        }

    }
}
