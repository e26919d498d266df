/*
 * Reply holding report rows as a short count, a filler and an Object list that readers must cast.
 * Nothing keeps NoOfRec equal to the list's Count.
 */
using System;
using System.Collections.Generic;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EINSTReportsPersonalDownloadUMSResponse : EInstitutionInstructionBaseReply
    {
        private short _noOfRec;
        private short _filler1;
        private List<Object> _lstEINSTReportsPersonalDownloadUMS;

        public short NoOfRec { get { return _noOfRec; } set { _noOfRec = value; } }

        public short Filler1 { get { return _filler1; } set { _filler1 = value; } }

        public List<Object> lstEINSTReportsPersonalDownloadUMS { get { return _lstEINSTReportsPersonalDownloadUMS; } set { _lstEINSTReportsPersonalDownloadUMS = value; } }
    }
}
