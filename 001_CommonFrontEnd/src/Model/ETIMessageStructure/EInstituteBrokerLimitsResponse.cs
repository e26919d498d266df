/*
 * Repeats the four broker values of EInstituteBrokerLimitsRequest and adds a reply code and text,
 * on top of EInstitutionInstructionBaseReply.
 */
using System;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EInstituteBrokerLimitsResponse : EInstitutionInstructionBaseReply
    {
        private Int32 _DefaultInstBroker;
        private Int32 _DailyInstBroker;
        private Int32 _DefaultNonInstBroker;
        private Int32 _DailyNonInstBroker;
        /// <summary>
        /// ReplyCode and ReplyText are independent of the four values above. The class sets none of
        /// them itself, so every field stays at 0 or null until its setter is called.
        /// </summary>
        private Int32 _ReplyCode;
        private String _ReplyText;

        #region Getter Setters
        public int DefaultInstBroker { get => _DefaultInstBroker; set => _DefaultInstBroker = value; }
        public int DailyInstBroker { get => _DailyInstBroker; set => _DailyInstBroker = value; }
        public int DefaultNonInstBroker { get => _DefaultNonInstBroker; set => _DefaultNonInstBroker = value; }
        public int DailyNonInstBroker { get => _DailyNonInstBroker; set => _DailyNonInstBroker = value; }
        public int ReplyCode { get => _ReplyCode; set => _ReplyCode = value; }
        public string ReplyText { get => _ReplyText; set => _ReplyText = value; }
        #endregion
    }
}
