/*
 * Holds a chat download reply on EInstitutionInstructionBaseReply: a reply code, two Int32
 * fillers, a timestamp and reply text. Values are stored exactly as set, so the timestamp string
 * is not checked against any format.
 */
using System;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class InstChatPersonDownloadResponse : EInstitutionInstructionBaseReply
    {
        private Int32 _replyCode;
        private Int32 _filler1;
        private Int32 _filler2;
        private String _ChatMessageTimeStamp;
        private String _replyText;

        #region Getter Setter
        public int ReplyCode { get => _replyCode; set => _replyCode = value; }
        public int Filler1 { get => _filler1; set => _filler1 = value; }
        public int Filler2 { get => _filler2; set => _filler2 = value; }
        public string ChatMessageTimeStamp { get => _ChatMessageTimeStamp; set => _ChatMessageTimeStamp = value; }
        public string ReplyText { get => _replyText; set => _replyText = value; }
        #endregion
    }
}
