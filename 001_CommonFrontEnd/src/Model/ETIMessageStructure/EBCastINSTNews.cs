/*
 * Data holders for sending a broadcast news item and reading back its reply or its UMS copy. The
 * request and the UMS type carry the same three values, while the response adds a reply code and
 * text. Each property stores and returns its value unchanged, and dates are kept as strings with
 * no format enforced.
 */
using System;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EBCastINSTNewsRequest : EInstitutionInstructionBaseRequest
    {
        private int _filler1;
        private String _BcastNews;
        private String _BCastNewsDate;

        public int Filler1 { get => _filler1; set => _filler1 = value; }
        public string BCastNews { get => _BcastNews; set => _BcastNews = value; }
        public string BCastNewsDate { get => _BCastNewsDate; set => _BCastNewsDate = value; }
    }

    public class EBCastINSTNewsResponse : EInstitutionInstructionBaseReply
    {
        private int _replyCode;String _replyText;String _BCastNews;String _BCastNewsDate;

        public int ReplyCode { get => _replyCode; set => _replyCode = value; }
        public string ReplyText { get => _replyText; set => _replyText = value; }
        public string BCastNews { get => _BCastNews; set => _BCastNews = value; }
        public string BCastNewsDate { get => _BCastNewsDate; set => _BCastNewsDate = value; }
    }

    /// <summary>
    /// Although its fields are shaped like the request's, this type derives from the reply base, so
    /// code that handles base replies receives it.
    /// </summary>
    public class EBCastINSTNewsRequestUMS : EInstitutionInstructionBaseReply
    {
        private int _filler1;
        private string _BcastNews;
        private string _BCastNewsDate;

        public int Filler1 { get => _filler1; set => _filler1 = value; }
        public string BCastNews { get => _BcastNews; set => _BcastNews = value; }
        public string BCastNewsDate { get => _BCastNewsDate; set => _BCastNewsDate = value; }
    }
}
