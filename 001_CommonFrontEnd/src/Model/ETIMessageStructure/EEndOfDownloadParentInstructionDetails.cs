/*
 * Declares one reply type, derived from EInstitutionInstructionBaseReply, that adds only an int
 * record count held in a plain backing field.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    #region EIPDE(End Of download for Instruction Parent Instruciton Details) from Host
    public class EEndOfDownloadParentInstructionDetails : EInstitutionInstructionBaseReply
    {
        private int _noOfRecords;
        public int NoOfRecords { get { return _noOfRecords; } set { _noOfRecords = value; } }

    }
    #endregion
}
