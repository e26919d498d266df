/*
 * Request on EInstitutionInstructionBaseRequest whose only field of its own is an Int32 filler,
 * which is 0 unless set.
 */
using System;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class InstAdminRightsRequest : EInstitutionInstructionBaseRequest
    {
        private Int32 _filler1;

        #region Getter Setter
        public int Filler1 { get => _filler1; set => _filler1 = value; }
        #endregion
    }
}
