using System;
using System.Collections.Generic;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    /// <summary>
    /// Batch of member records, holding a count beside an untyped list of entries.
    /// </summary>
    public class EINSTPersonalDownloadMemberUMSResponse : EInstitutionInstructionBaseReply
    {
        private short _noOfRec;
        private short _filler1;
        private List<Object> _lstEINSTMemberPersonalDownloadUMS;

        public short NoOfRec { get { return _noOfRec; } set { _noOfRec = value; } }

        public short Filler1 { get { return _filler1; } set { _filler1 = value; } }

        /// <summary>
        /// Entries are held as Object, so each one needs a cast before use.
        /// </summary>
        public List<Object> lstEINSTMemberPersonalDownloadUMS { get { return _lstEINSTMemberPersonalDownloadUMS; } set { _lstEINSTMemberPersonalDownloadUMS = value; } }

    }
}
