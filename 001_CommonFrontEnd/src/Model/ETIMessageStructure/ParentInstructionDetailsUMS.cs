/*
 * Wraps a batch of parent instruction entries on EInstitutionInstructionBaseReply, with a short
 * record count, a short online flag and an untyped list that stays null until assigned.
 * NoOfRecords is not derived from the list's Count, so the two can disagree, and each entry needs
 * a cast.
 */
using System.Collections.Generic;
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class ParentInstructionDetailsUMS : EInstitutionInstructionBaseReply
    {
        private short _noOfRecords;
        public short NoOfRecords
        {
            get { return _noOfRecords; }
            set { _noOfRecords = value; }
        }
        private short _isOnlineUMS;
        public short IsOnlineUMS
        {
            get { return _isOnlineUMS; }
            set { _isOnlineUMS = value; }
        }
        private List<object> _parentInstructionList;
        public List<object> ParentInstructionList
        {
            get { return _parentInstructionList; }
            set { _parentInstructionList = value; }
        }
    }
}
