/*
 * Adds a NoOfRecords count to what BaseRequest carries; its setter only stores the value and
 * raises no change notification.
 */
using System.Net.NetworkInformation;
using CommonFrontEnd.Common;
using CryptoMessage;

namespace CommonFrontEnd.Model
{
    public class TraderEndOfDownload : BaseRequest
    {

        private int _noOfRecords;

        public int NoOfRecords
        {
            get { return this._noOfRecords; }
            set
            {
                this._noOfRecords = value;
            }
        }
    }
}
