/*
 * Plain data holders for broadcast news messages: a request that adds nothing to its base, a reply
 * with a code and text, and a UMS reply that carries a record count with a list of entries, each
 * holding the news text, its date string and a source member number. No member validates or links
 * its values.
 */
using System;
using System.Collections.Generic;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class BCastINSTNewsPDRequest : EInstitutionInstructionBaseRequest
    {
        
    }

    public class BCastINSTNewsPDReply : EInstitutionInstructionBaseReply
    {
        private int _replyCode; String _replyText;
        public int ReplyCode { get => _replyCode; set => _replyCode = value; }
        public string ReplyText { get => _replyText; set => _replyText = value; }
       
    }

    public class BCastINSTNewsPDUMS : EInstitutionInstructionBaseReply
    {
        /// <summary>
        /// NoOfRecords is a short stored apart from the list, and nothing checks that it equals the
        /// list's Count; the list stays null until assigned.
        /// </summary>
        private short _NoOfRecords;private short _filler; private List<object> _BCastINSTNewsPDUMSRepeat;

        public short NoOfRecords { get => _NoOfRecords; set => _NoOfRecords = value; }
        public short Filler { get => _filler; set => _filler = value; }
        public List<object> BCastINSTNewsPDUMSRepeat { get => _BCastINSTNewsPDUMSRepeat; set => _BCastINSTNewsPDUMSRepeat = value; }
    }
    public class BCastINSTNewsPDUMSRepeat
    {
        private String _BCastNews; private String _BCastNewsDate;private int _sourceMember;

        public string BCastNews { get => _BCastNews; set => _BCastNews = value; }
        public string BCastNewsDate { get => _BCastNewsDate; set => _BCastNewsDate = value; }
        public int SourceMember { get => _sourceMember; set => _sourceMember = value; }
    }
}
