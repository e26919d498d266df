/*
 * Carries an institution id, a dealer id and an Int32 rights value on
 * EInstitutionInstructionBaseRequest. The rights value is stored whole, with no bit or range
 * checks.
 */
using System;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class InstAdminUserRightsRequest : EInstitutionInstructionBaseRequest
    {
        private Int32 _InstId;
        private Int32 _DealerId;
        private Int32 _Rights;

        #region Getter Setter
        public int InstId { get => _InstId; set => _InstId = value; }
        public int DealerId { get => _DealerId; set => _DealerId = value; }
        public int Rights { get => _Rights; set => _Rights = value; }
        #endregion
    }
}
