/*
 * Holds a user rights reply as a stand-alone class. Unlike the other replies, it derives from no
 * base class, so its member, trader, key, sequence and timestamp fields are declared here
 * alongside the reply code, text and rights value.
 */
using System;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class InstAdminUserRightsResponse
    {
        private Int32 _messageTag;
        private Int32 _sourceMember;
        private Int32 _sourceTrader;
        private Int32 _targetMember;
        private Int32 _targetTrader;
        private Int32 _randomKey;
        private Int32 _sequenceNo;
        /// <summary>
        /// LocalTimeStamp is a string, so no time parsing happens here. All Int32 fields start at 0
        /// and both strings start at null until set.
        /// </summary>
        private String _localTimeStamp;
        private Int32 _replyCode;
        private String _replyText;
        private Int32 _rights;

        #region Setter Getter
        public int MessageTag { get => _messageTag; set => _messageTag = value; }
        public int SourceMember { get => _sourceMember; set => _sourceMember = value; }
        public int SourceTrader { get => _sourceTrader; set => _sourceTrader = value; }
        public int TargetMember { get => _targetMember; set => _targetMember = value; }
        public int TargetTrader { get => _targetTrader; set => _targetTrader = value; }
        public int RandomKey { get => _randomKey; set => _randomKey = value; }
        public int SequenceNo { get => _sequenceNo; set => _sequenceNo = value; }
        public string LocalTimeStamp { get => _localTimeStamp; set => _localTimeStamp = value; }
        public int ReplyCode { get => _replyCode; set => _replyCode = value; }
        public string ReplyText { get => _replyText; set => _replyText = value; }
        public int Rights { get => _rights; set => _rights = value; }
        #endregion
    }
}
