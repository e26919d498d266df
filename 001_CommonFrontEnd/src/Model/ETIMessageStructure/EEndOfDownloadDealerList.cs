/*
 * Reply that adds a single int record count, 0 until set, to the base reply.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EEndOfDownloadDealerList : EInstitutionInstructionBaseReply
    {
        private int _noOfRec;

        public int NoOfRecords { get { return _noOfRec; } set { _noOfRec = value; } }
    }
}
