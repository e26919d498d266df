/*
 * Holds the fields of one reply message as plain properties on top of
 * EInstitutionInstructionBaseReply. Each property reads and writes its own private field with no
 * checks, so unset numbers stay 0 and unset strings stay null.
 */
using System;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class CommunicatorTradeUMS : EInstitutionInstructionBaseReply
    {
        private Int32 _filler;
        /// <summary>
        /// Both trade times are kept as strings, so no parsing or time zone conversion happens
        /// here; whatever text is assigned is returned unchanged.
        /// </summary>
        private String _TradeTimeZALVITRO;
        private String _TradeTimeNSE;
        private Int64 _filler1;
        private String _filler2;
        private Int16 _filler3;
        private Int32 _filler4;

        #region Getter Setter
        public int Filler { get => _filler; set => _filler = value; }
        public string TradeTimeZALVITRO { get => _TradeTimeZALVITRO; set => _TradeTimeZALVITRO = value; }
        public string TradeTimeNSE { get => _TradeTimeNSE; set => _TradeTimeNSE = value; }
        public long Filler1 { get => _filler1; set => _filler1 = value; }
        public string Filler2 { get => _filler2; set => _filler2 = value; }
        public short Filler3 { get => _filler3; set => _filler3 = value; }
        public int Filler4 { get => _filler4; set => _filler4 = value; }
        #endregion
    }
}
