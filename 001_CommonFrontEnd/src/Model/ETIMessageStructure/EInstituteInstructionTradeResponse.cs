/*
 * Defines two replies on EInstitutionInstructionBaseReply. EInstituteInstructionTradeResponse is
 * an acknowledgement keyed by parent and split instruction IDs, with a reply code and text.
 * EInstituteInstructionTradeUMS is a batch wrapper holding a record count and a list of trade
 * entries. Both are plain stores with no logic.
 */
using System.Collections.Generic;
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EInstituteInstructionTradeResponse : EInstitutionInstructionBaseReply
    {
        private int _replyCode;
        public int ReplyCode
        {
            get { return _replyCode; }
            set { _replyCode = value; }
        }
        private int _parentInstructionID;

        public int ParentInstructionID
        {
            get { return _parentInstructionID; }
            set { _parentInstructionID = value; }
        }
        private int _splitInstructionID;

        public int SplitInstructionID
        {
            get { return _splitInstructionID; }
            set { _splitInstructionID = value; }
        }
        private string _filler1;

        public string Filler1
        {
            get { return _filler1; }
            set { _filler1 = value; }
        }
        private string _filler2;

        public string Filler2
        {
            get { return _filler2; }
            set { _filler2 = value; }
        }
        private string _instructionTimeStamp;

        public string InstructionTimeStamp
        {
            get { return _instructionTimeStamp; }
            set { _instructionTimeStamp = value; }
        }
        private string _replyText;

        public string ReplyText
        {
            get { return _replyText; }
            set { _replyText = value; }
        }
    }

    public class EInstituteInstructionTradeUMS : EInstitutionInstructionBaseReply
    {
        /// <summary>
        /// NoOfRecords is a separate short and is not derived from InstructionTradeList, so a list
        /// of 3 items with NoOfRecords set to 5 is accepted. Code that trusts the count over the
        /// list's Count must keep the two in step itself.
        /// </summary>
        private short _noOfRecords;
        public short NoOfRecords
        {
            get { return _noOfRecords; }
            set { _noOfRecords = value; }
        }
        private short _filler;
        public short Filler
        {
            get { return _filler; }
            set { _filler = value; }
        }
        /// <summary>
        /// The list is typed as object and stays null until assigned, so readers need a null check
        /// and must cast each entry to its concrete type.
        /// </summary>
        private List<object> _instructionTradeList;
        public List<object> InstructionTradeList
        {
            get { return _instructionTradeList; }
            set { _instructionTradeList = value; }
        }
    }
}
