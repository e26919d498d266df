using System;
using CommonFrontEnd.Common;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    /// <summary>
    /// Group part of Quote Mass Cancellation UMS
    /// </summary>
    public class QuoteMassCancelUMSRepeat
    {
        private Int32 _NotAffectedIntrID;

        public Int32 NotAffectedIntrID
        {
            get { return _NotAffectedIntrID; }
            set { _NotAffectedIntrID = value; }
        }
    }
}
