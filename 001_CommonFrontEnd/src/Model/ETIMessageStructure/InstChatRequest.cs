/*
 * Carries one chat message on EInstitutionInstructionBaseRequest: an Int32 filler, an Int32
 * message type, the message text and a timestamp string. None of these values is checked or
 * formatted here.
 */
using System;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class InstChatRequest : EInstitutionInstructionBaseRequest
    {
        
        private Int32 _filler1;
        private Int32 _ChatMessageType;
        private String _ChatMessage;
        private String _ChatMessageTimeStamp;

        #region Getter Setter
        public int Filler1 { get => _filler1; set => _filler1 = value; }
        public int ChatMessageType { get => _ChatMessageType; set => _ChatMessageType = value; }
        public string ChatMessage { get => _ChatMessage; set => _ChatMessage = value; }
        public string ChatMessageTimeStamp { get => _ChatMessageTimeStamp; set => _ChatMessageTimeStamp = value; }
        #endregion
    }
}
