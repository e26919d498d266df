/*
 * Carries a chat download request on EInstitutionInstructionBaseRequest: an Int32 and an Int16
 * filler, an Int16 PDType, and a timestamp string that is stored without parsing.
 */
using System;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class InstChatPersonDownloadRequest : EInstitutionInstructionBaseRequest
    {
        private Int32 _filler1;
        private Int16 _pDType;
        private Int16 _filler2;
        private String _ChatMessageTimeStamp;

        #region Getter Setter
        public int Filler1 { get => _filler1; set => _filler1 = value; }
        public short PDType { get => _pDType; set => _pDType = value; }
        public short Filler2 { get => _filler2; set => _filler2 = value; }
        public string ChatMessageTimeStamp { get => _ChatMessageTimeStamp; set => _ChatMessageTimeStamp = value; }
        #endregion
    }
}
