/*
 * Request holding a scrip count and a scrip code; both are single int values, so one instance
 * carries only one code.
 */
using System.Windows;
using System.Windows.Controls;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EQUERYPCASMKTINFOREQ : EBaseRequest
    {
        private int _NoOfScrips_s;
        private int _ScripCodes_la;
        public int NoOfScrips_s
        {
            get { return _NoOfScrips_s; }
            set { _NoOfScrips_s = value; }
        }

        public int ScripCodes_la
        {
            get { return _ScripCodes_la; }
            set { _ScripCodes_la = value; }
        }
    }
}
