/*
 * Request naming one parent and split instruction pair plus a PDType short, with int and short
 * filler values; every property stores its value without checks, and unset fields stay 0.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EOtherTerminalPositionPDRequest : EInstitutionInstructionBaseRequest
    {
        private int _filler1;
        private int _parentInstructionID;
        private int _splitInstructionID;
        private short _pDType;
        private short _filler2;

        public int Filler1 { get => _filler1; set => _filler1 = value; }
        public int ParentInstructionID { get => _parentInstructionID; set => _parentInstructionID = value; }
        public int SplitInstructionID { get => _splitInstructionID; set => _splitInstructionID = value; }
        public short PDType { get => _pDType; set => _pDType = value; }
        public short Filler2 { get => _filler2; set => _filler2 = value; }
    }
}
