/*
 * Holds the reply code and text for a custom report request plus an AUDFlag string, on
 * EInstitutionInstructionBaseReply. The properties start at 0 and null.
 */
using System;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EInstitutionCustomReportResponse : EInstitutionInstructionBaseReply
    {
        private Int32 _ReplyCode;
        private String _ReplyText;
        private String _AUDFlag;

        #region Getter Setter
        public int ReplyCode { get => _ReplyCode; set => _ReplyCode = value; }
        public string ReplyText { get => _ReplyText; set => _ReplyText = value; }
        public string AUDFlag { get => _AUDFlag; set => _AUDFlag = value; }
        #endregion
    }
}
