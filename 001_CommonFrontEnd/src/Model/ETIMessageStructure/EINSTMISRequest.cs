/*
 * Carries a request built on EInstitutionInstructionBaseRequest with a short flag and a start and
 * end date. The dates are unparsed strings, so nothing here checks their format or that the start
 * comes before the end.
 */
using System;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EINSTMISRequest : EInstitutionInstructionBaseRequest
    {
        private Int16 _reportFlag;
        private String _StartDate;
        private String _EndDate;

        #region Getter Setters
        public short ReportFlag { get => _reportFlag; set => _reportFlag = value; }
        public string StartDate { get => _StartDate; set => _StartDate = value; }
        public string EndDate { get => _EndDate; set => _EndDate = value; }
        #endregion
    }
}
