/*
 * Holds a reply code and reply text on top of EInstitutionInstructionBaseReply; a new instance has
 * code 0 and null text until a setter runs.
 */
using System;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EINSTMISResponse : EInstitutionInstructionBaseReply
    {
        private Int32 _replyCode;
        private String _replyText;

        #region Getter Setter
        public int ReplyCode { get => _replyCode; set => _replyCode = value; }
        public string ReplyText { get => _replyText; set => _replyText = value; }
        #endregion
    }
}
