/*
 * Reply holding a record count and a list of records typed as Object. NoOfRecs is set
 * independently of the list, which starts null until assigned, and is never checked against its
 * length.
 */
using System;
using System.Collections.Generic;

namespace CommonFrontEnd.Model.Order {
    public class OrderNomralUMS : orderBaseReply {
        private uint _noOfRecs;

        public uint NoOfRecs {
            get { return _noOfRecs; }
            set { _noOfRecs = value; }
        }
        private List<Object> _lstEOrderNomralUMSGrp;

        public List<Object> lstEOrderNomralUMSGrp {
            get { return _lstEOrderNomralUMSGrp; }
            set { _lstEOrderNomralUMSGrp = value; }
        }

    }
}
