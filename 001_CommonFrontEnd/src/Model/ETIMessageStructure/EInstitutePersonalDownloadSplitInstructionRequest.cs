/*
 * Carries a request on EInstitutionInstructionBaseRequest with exactly the fields of
 * EInstitutePersonalDownloadParentInstructionRequest: an int filler, parent and split instruction
 * IDs, a short PDType and a short filler. The two types are distinct, so code that takes one does
 * not accept the other, and the properties only store values.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EInstitutePersonalDownloadSplitInstructionRequest : EInstitutionInstructionBaseRequest
    {
        private int _filler1;

        public int Filler1
        {
            get { return _filler1; }
            set { _filler1 = value; }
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
        private short _pDType;

        public short PDType
        {
            get { return _pDType; }
            set { _pDType = value; }
        }
        private short _filler2;

        public short Filler2
        {
            get { return _filler2; }
            set { _filler2 = value; }
        }
    }
}
