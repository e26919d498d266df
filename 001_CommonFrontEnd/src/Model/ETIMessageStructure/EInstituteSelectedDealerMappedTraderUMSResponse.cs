/*
 * Reply holding a dealer's mapped trader rows as a short count, a filler and an Object list whose
 * elements need casting. NoOfRec is not tied to the list's Count.
 */
using System;
using System.Collections.Generic;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EInstituteSelectedDealerMappedTraderUMSResponse : EInstitutionInstructionBaseReply
    {

        private short _noOfRec;
        private short _filler1;
        private List<Object> _mappedTraderList;

        public short NoOfRec { get { return _noOfRec; } set { _noOfRec = value; } }

        public short Filler1 { get { return _filler1; } set { _filler1 = value; } }

        public List<Object> MappedTraderList { get { return _mappedTraderList; } set { _mappedTraderList = value; } }
    }
}
