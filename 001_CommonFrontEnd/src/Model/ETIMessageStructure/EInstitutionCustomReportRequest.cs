/*
 * Carries a custom report request on top of EInstitutionInstructionBaseRequest: institution and
 * dealer ids, two flags, a last updated time, a report name and its fields. All text values,
 * including the time and the field list, are plain strings, so their format is left to the code
 * that fills and reads them.
 */
using System;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EInstitutionCustomReportRequest : EInstitutionInstructionBaseRequest
    {
        private Int32 _InstId;
        private Int32 _DealerId;
        private String _AUDFlag;
        private String _ShareFlag;
        private String _LastUpdatedTime;
        private String _ReportName;
        private String _Fields;

        #region Getter Setter
        public int InstId { get => _InstId; set => _InstId = value; }
        public int DealerId { get => _DealerId; set => _DealerId = value; }
        public string AUDFlag { get => _AUDFlag; set => _AUDFlag = value; }
        public string ShareFlag { get => _ShareFlag; set => _ShareFlag = value; }
        public string LastUpdatedTime { get => _LastUpdatedTime; set => _LastUpdatedTime = value; }
        public string ReportName { get => _ReportName; set => _ReportName = value; }
        public string Fields { get => _Fields; set => _Fields = value; }
        #endregion
    }
}
