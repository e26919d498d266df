/*
 * Carries a request built on EInstitutionInstructionBaseRequest that names a parent and a split
 * instruction ID and a short PDType, padded with an int and a short filler. The properties only
 * store values, and nothing here checks that the IDs or PDType fall in any range.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EInstitutePersonalDownloadParentInstructionRequest : EInstitutionInstructionBaseRequest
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
