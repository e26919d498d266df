/*
 * Holds a reply code, reply text and a login status count on top of
 * EInstitutionInstructionBaseReply, as plain field-backed properties that start at 0 and null.
 */
using System;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EInstituteBrokerEmpanelmentResponse : EInstitutionInstructionBaseReply
    {
        private Int32 _ReplyCode;
        private String _ReplyText;
        private Int32 _LoginStatusCount;

        public int ReplyCode { get => _ReplyCode; set => _ReplyCode = value; }
        public string ReplyText { get => _ReplyText; set => _ReplyText = value; }
        public int LoginStatusCount { get => _LoginStatusCount; set => _LoginStatusCount = value; }
    }
}
