/*
 * Reply holding dealer rows as a short count, a filler and an Object list. Elements must be cast
 * by readers, and NoOfRec is not tied to the list's Count.
 */
using System;
using System.Collections.Generic;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EINSTPersonalDownloadUMSResponse : EInstitutionInstructionBaseReply
    {
        private short _noOfRec;
        private short _filler1;
        private List<Object> _lstEINSTDealerPErsonalDownloadUMS;

        public short NoOfRec { get { return _noOfRec; } set { _noOfRec = value; } }

        public short Filler1 { get { return _filler1; } set { _filler1 = value; } }

        public List<Object> lstEINSTDealerPErsonalDownloadUMS { get { return _lstEINSTDealerPErsonalDownloadUMS; } set { _lstEINSTDealerPErsonalDownloadUMS = value; } }

    }
}
