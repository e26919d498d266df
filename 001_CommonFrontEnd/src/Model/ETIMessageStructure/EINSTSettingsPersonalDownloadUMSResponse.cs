/*
 * Reply holding settings rows as a short count, a filler and an Object list that readers must
 * cast. NoOfRec is kept apart from the list's Count.
 */
using System;
using System.Collections.Generic;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EINSTSettingsPersonalDownloadUMSResponse : EInstitutionInstructionBaseReply
    {
        private short _noOfRec;
        private short _filler1;
        private List<Object> _lstEINSTSettingsPersonalDownloadUMS;

        public short NoOfRec { get { return _noOfRec; } set { _noOfRec = value; } }

        public short Filler1 { get { return _filler1; } set { _filler1 = value; } }

        public List<Object> lstEINSTSettingsPersonalDownloadUMS { get { return _lstEINSTSettingsPersonalDownloadUMS; } set { _lstEINSTSettingsPersonalDownloadUMS = value; } }
    }
}
