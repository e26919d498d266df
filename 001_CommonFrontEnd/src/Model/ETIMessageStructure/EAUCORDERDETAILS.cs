/*
 * Holds one order's details as a standalone record with no base class. Unlike the request and
 * reply types beside it, it cannot be passed where those base types are expected. Every property
 * is a plain get/set over a private field with no validation. Integer fields default to 0 and
 * string fields to null until they are assigned.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EAUCORDERDETAILS
    {
        private int _scripCode_l;

        public int ScripCode_l
        {
            get { return _scripCode_l; }
            set { _scripCode_l = value; }
        }
        private int _offerId_l;

        public int OfferId_l
        {
            get { return _offerId_l; }
            set { _offerId_l = value; }
        }
        private int _rate_l;

        public int Rate_l
        {
            get { return _rate_l; }
            set { _rate_l = value; }
        }
        private int _qty_l;

        public int Qty_l
        {
            get { return _qty_l; }
            set { _qty_l = value; }
        }
        /// <summary>
        /// Tag_l is a bare int, and nothing in this class relates it to any other value.
        /// </summary>
        private int _tag_l;

        public int Tag_l
        {
            get { return _tag_l; }
            set { _tag_l = value; }
        }
        /// <summary>
        /// Date and time arrive as six independent strings. A record can therefore hold any
        /// combination, including nulls or out-of-range text, until a consumer checks it.
        /// </summary>
        private string _day_c;

        public string Day_c
        {
            get { return _day_c; }
            set { _day_c = value; }
        }
        private string _month_c;

        public string Month_c
        {
            get { return _month_c; }
            set { _month_c = value; }
        }
        private string _year_c;

        public string Year_c
        {
            get { return _year_c; }
            set { _year_c = value; }
        }
        private string _hour_c;

        public string Hour_c
        {
            get { return _hour_c; }
            set { _hour_c = value; }
        }
        private string _minute_c;

        public string Minute_c
        {
            get { return _minute_c; }
            set { _minute_c = value; }
        }
        private string _second_c;

        public string Second_c
        {
            get { return _second_c; }
            set { _second_c = value; }
        }
        private string _delvtype_ca;

        public string Delvtype_ca
        {
            get { return _delvtype_ca; }
            set { _delvtype_ca = value; }
        }
        private string _clientId_ca;

        public string ClientId_ca
        {
            get { return _clientId_ca; }
            set { _clientId_ca = value; }
        }


    }
}
