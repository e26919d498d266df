/*
 * Models a chat download reply. InstChatPDUMS holds an Int16 count and an untyped list.
 * InstChatPDUMSRepeat describes one chat message with source and target member and trader ids, a
 * message type, the text and its timestamp. Readers must cast the items in the list, and the list
 * is null until assigned.
 */
using System;
using System.Collections.Generic;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class InstChatPDUMS : EInstitutionInstructionBaseReply
    {
        private Int16 _noOfRecords;
        private Int16 _filler;
        private List<Object> _InstChatPDUMSRepeat;

        #region Getter Setter
        public short NoOfRecords { get => _noOfRecords; set => _noOfRecords = value; }
        public short Filler { get => _filler; set => _filler = value; }
        public List<object> InstChatPDUMSRepeat { get => _InstChatPDUMSRepeat; set => _InstChatPDUMSRepeat = value; }
        #endregion
    }

    /// <summary>
    /// Message row with no base class, so its source and target ids are its own fields rather than
    /// inherited ones.
    /// </summary>
    public class InstChatPDUMSRepeat
    {
        private Int32 _sourceMember;
        private Int32 _sourceTrader;
        private Int32 _targetMember;
        private Int32 _targetTrader;
        private Int32 _filler1;
        /// <summary>
        /// The message type is an Int32 stored as given, and the timestamp below is an unparsed
        /// string.
        /// </summary>
        private Int32 _ChatMessageType;
        private String _ChatMessage;
        private String _ChatMessageTimeStamp;

        #region Getter Setter
        public int SourceMember { get => _sourceMember; set => _sourceMember = value; }
        public int SourceTrader { get => _sourceTrader; set => _sourceTrader = value; }
        public int TargetMember { get => _targetMember; set => _targetMember = value; }
        public int TargetTrader { get => _targetTrader; set => _targetTrader = value; }
        public int Filler1 { get => _filler1; set => _filler1 = value; }
        public int ChatMessageType { get => _ChatMessageType; set => _ChatMessageType = value; }
        public string ChatMessage { get => _ChatMessage; set => _ChatMessage = value; }
        public string ChatMessageTimeStamp { get => _ChatMessageTimeStamp; set => _ChatMessageTimeStamp = value; }
        #endregion
    }
}
