/*
 * Carries the values for an odd buy order request as settable properties over private fields, and
 * derives from EorderBaseRequest. Assigning a property stores the value unchanged. Unset numeric
 * fields read 0 and unset strings read null.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EAddOddBuyOrderRequest : EorderBaseRequest
    {
        private int _scripCode_l;

        public int ScripCode_l
        {
            get { return _scripCode_l; }
            set { _scripCode_l = value; }
        }
        private int _msgTag_l;

        public int MsgTag_l
        {
            get { return _msgTag_l; }
            set { _msgTag_l = value; }
        }
        /// <summary>
        /// Qty_l, AvailableQty_l and MinQty_l are separate ints with no constraint between them.
        /// For example, Qty_l 100 with MinQty_l 500 is accepted as it is.
        /// </summary>
        private int _qty_l;

        public int Qty_l
        {
            get { return _qty_l; }
            set { _qty_l = value; }
        }
        private int _availableQty_l;

        public int AvailableQty_l
        {
            get { return _availableQty_l; }
            set { _availableQty_l = value; }
        }
        private int _rate_l;

        public int Rate_l
        {
            get { return _rate_l; }
            set { _rate_l = value; }
        }
        private long _orderId_l;

        public long OrderId_l
        {
            get { return _orderId_l; }
            set { _orderId_l = value; }
        }
        private string _clientId_ca;

        public string ClientId_ca
        {
            get { return _clientId_ca; }
            set { _clientId_ca = value; }
        }
        /// <summary>
        /// Retention_s and CAClass_s are shorts, limited to -32768 to 32767. A wider value must be
        /// narrowed by the caller before assignment.
        /// </summary>
        private short _retention_s;

        public short Retention_s
        {
            get { return _retention_s; }
            set { _retention_s = value; }
        }
        private int _minQty_l;

        public int MinQty_l
        {
            get { return _minQty_l; }
            set { _minQty_l = value; }
        }
        private int _custCode_l;

        public int CustCode_l
        {
            get { return _custCode_l; }
            set { _custCode_l = value; }
        }
        private short _cAClass_s;

        public short CAClass_s
        {
            get { return _cAClass_s; }
            set { _cAClass_s = value; }
        }
        /// <summary>
        /// LocationId_ll and OrderId_l are 64-bit. The other numeric fields here are 32-bit ints or
        /// 16-bit shorts.
        /// </summary>
        private long _locationId_ll;

        public long LocationId_ll
        {
            get { return _locationId_ll; }
            set { _locationId_ll = value; }
        }
        private string _cPCode_ca;

        public string CPCode_ca
        {
            get { return _cPCode_ca; }
            set { _cPCode_ca = value; }
        }

    }
}
