/*
 * Carries the values for an add-order request as settable properties over private fields, and
 * derives from EAuctionOrderBaseRequest. Nothing here validates or converts a value. Unset ints
 * stay 0 and unset strings stay null.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EADDOrderRequest : EAuctionOrderBaseRequest
    {
        private int _msgTag_l;

        public int MsgTag_l
        {
            get { return _msgTag_l; }
            set { _msgTag_l = value; }
        }
        private int _scripCode_l;

        public int ScripCode_l
        {
            get { return _scripCode_l; }
            set { _scripCode_l = value; }
        }
        private int _qty_l;

        public int Qty_l
        {
            get { return _qty_l; }
            set { _qty_l = value; }
        }
        /// <summary>
        /// Rate_l is an int with no scaling applied in this class, so whatever units the caller
        /// uses are passed through unchanged.
        /// </summary>
        private int _rate_l;

        public int Rate_l
        {
            get { return _rate_l; }
            set { _rate_l = value; }
        }
        private int _offerId_l;

        public int OfferId_l
        {
            get { return _offerId_l; }
            set { _offerId_l = value; }
        }

        /// <summary>
        /// The string fields accept any length and also null. No trimming or padding is done on
        /// assignment.
        /// </summary>
        private string _clientId_ca;

        public string ClientId_ca
        {
            get { return _clientId_ca; }
            set { _clientId_ca = value; }
        }
        private string _noticeNo_ca;

        public string NoticeNo_ca
        {
            get { return _noticeNo_ca; }
            set { _noticeNo_ca = value; }
        }

        private string _filler_ca;

        public string Filler_ca
        {
            get { return _filler_ca; }
            set { _filler_ca = value; }
        }

        private string _delvType_ca;

        public string DelvType_ca
        {
            get { return _delvType_ca; }
            set { _delvType_ca = value; }
        }


    }
}
