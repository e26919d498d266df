/*
 * Holds a reply code, two string fillers and reply text on top of
 * EInstitutionInstructionBaseReply. All are plain field-backed properties, so the code is 0 and
 * the strings are null until set.
 */
using System;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class InstAdminRightsResponse : EInstitutionInstructionBaseReply
    {
        private Int32 _replyCode;
        private String _filler1;
        private String _filler2;
        private String _replyText;

        #region Getter Setter
        public int ReplyCode { get => _replyCode; set => _replyCode = value; }
        public string Filler1 { get => _filler1; set => _filler1 = value; }
        public string Filler2 { get => _filler2; set => _filler2 = value; }
        public string ReplyText { get => _replyText; set => _replyText = value; }
        #endregion
    }
}
