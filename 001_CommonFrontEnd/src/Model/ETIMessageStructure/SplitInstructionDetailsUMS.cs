/*
 * Wraps a batch of split instruction entries on EInstitutionInstructionBaseReply, with a short
 * record count, a short filler and an untyped list that is null until assigned. Each entry needs a
 * cast, and NoOfRecords is stored apart from the list's Count, so the two can disagree.
 */
using System.Collections.Generic;
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class SplitInstructionDetailsUMS : EInstitutionInstructionBaseReply
    {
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
        private List<object> _lstSplitInstructionDetailsUMSGrp;
        public List<object> lstSplitInstructionDetailsUMSGrp
        {
            get { return _lstSplitInstructionDetailsUMSGrp; }
            set { _lstSplitInstructionDetailsUMSGrp = value; }
        }
    }
}
