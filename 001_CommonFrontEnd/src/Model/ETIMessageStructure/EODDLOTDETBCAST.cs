using CommonFrontEnd.Common;
using System.Collections.Generic;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    /// <summary>
    /// Odd-lot detail broadcast: a timed header followed by per-scrip rows.
    /// </summary>
    public class EODDLOTDETBCAST : EBaseRequest
    {
        private int _reservefield_l1;

        public int Reservefield_l1
        {
            get { return _reservefield_l1; }
            set { _reservefield_l1 = value; }
        }
        private int _reservefield_l2;

        public int Reservefield_l2
        {
            get { return _reservefield_l2; }
            set { _reservefield_l2 = value; }
        }
        /// <summary>
        /// The only unsigned field here; copying it to int can turn large values negative.
        /// </summary>
        private uint _reservefield_us;

        public uint Reservefield_us
        {
            get { return _reservefield_us; }
            set { _reservefield_us = value; }
        }
        /// <summary>
        /// Broadcast time is four short parts down to milliseconds, unlike the string parts used in
        /// the replies.
        /// </summary>
        private short _hour_s;

        public short Hour_s
        {
            get { return _hour_s; }
            set { _hour_s = value; }
        }
        private short _min_s;

        public short Min_s
        {
            get { return _min_s; }
            set { _min_s = value; }
        }
        private short _sec_s;

        public short Sec_s
        {
            get { return _sec_s; }
            set { _sec_s = value; }
        }
        private short _mSec_s;

        public short MSec_s
        {
            get { return _mSec_s; }
            set { _mSec_s = value; }
        }
        private short _reservefield_s1;

        public short Reservefield_s1
        {
            get { return _reservefield_s1; }
            set { _reservefield_s1 = value; }
        }
        private short _reservefield_s2;

        public short Reservefield_s2
        {
            get { return _reservefield_s2; }
            set { _reservefield_s2 = value; }
        }
        /// <summary>
        /// Short count next to a list that is never created here; the list stays null until
        /// assigned and its length is not tied to this count.
        /// </summary>
        private short _noofRecs_s;

        public short NoofRecs_s
        {
            get { return _noofRecs_s; }
            set { _noofRecs_s = value; }
        }
        List<EODDLOTDETBCASTST> _lstEODDLOTDETBCASTST;

        public List<EODDLOTDETBCASTST> lstEODDLOTDETBCASTST
        {
            get { return _lstEODDLOTDETBCASTST; }
            set { _lstEODDLOTDETBCASTST = value; }
        }

    }

    /// <summary>
    /// One scrip row of the broadcast. Rates are scaled integers, so convert them before display or
    /// arithmetic.
    /// </summary>
    public class EODDLOTDETBCASTST : EBaseRequest
    {
        private int _scripCode_l;
        //Scrip Code for which trade has happened in the Market.
        public int ScripCode_l
        {
            get { return _scripCode_l; }
            set { _scripCode_l = value; }
        }
        private int _openRate_l;
        //Open Rate at which the shares of the specific Scrip were traded on that trading day
        public int OpenRate_l
        {
            get { return _openRate_l; }
            set { _openRate_l = value; }
        }
        private int _prevCloseRate_l;
        //Previous close rate at which the shares of the specific Scrip were traded on the previous trading day
        public int PrevCloseRate_l
        {
            get { return _prevCloseRate_l; }
            set { _prevCloseRate_l = value; }
        }
        private int _highRate_l;
        //High Rate at which the shares got traded of a specific Scrip on that trading day
        public int HighRate_l
        {
            get { return _highRate_l; }
            set { _highRate_l = value; }
        }
        private int _lowRate_l;
        //Low Rate at which the shares got traded of a specific Scrip on that trading day 
        public int LowRate_l
        {
            get { return _lowRate_l; }
            set { _lowRate_l = value; }
        }
        private int _noOfTrades_l;
        //Number of Trades which happened on a specific Scrip
        public int NoOfTrades_l
        {
            get { return _noOfTrades_l; }
            set { _noOfTrades_l = value; }
        }
        /// <summary>
        /// Held as long, but TradedValue_l below is int, so a large traded value has less room than
        /// the volume.
        /// </summary>
        private long _tradedVolume_l;
        //Traded Volume in Qty Terms happened for a specific Scrip on a particular day
        public long TradedVolume_l
        {
            get { return _tradedVolume_l; }
            set { _tradedVolume_l = value; }
        }
        /// <summary>
        /// Per the note below, 75633 reads as 75.633 with three decimal places, not 7.563300.
        /// </summary>
        private int _tradedValue_l;
        //Traded Value happened in Amount terms in Scrip on that day
        //This value is in Fixed Numeric Decimal Format and there are three decimal places. For Eg. 75633 indicates 7.563300

        public int TradedValue_l
        {
            get { return _tradedValue_l; }
            set { _tradedValue_l = value; }
        }
        private long _lastTradeQty_l;
        //Last Traded Order’s Quantity(Volume)
        public long LastTradeQty_l
        {
            get { return _lastTradeQty_l; }
            set { _lastTradeQty_l = value; }
        }
        private int _lastTradeRate_l;
        //Last Traded Order’s Rate
        public int LastTradeRate_l
        {
            get { return _lastTradeRate_l; }
            set { _lastTradeRate_l = value; }
        }
        private int _tClosePrice_l;
        //Temporary Close Rate of the Scrip in Market
        public int TClosePrice_l
        {
            get { return _tClosePrice_l; }
            set { _tClosePrice_l = value; }
        }
        /// <summary>
        /// Unit scales the rate fields: with '/010' a stored 25 reads as 25 x 10 = 250.
        /// </summary>
        private string _unit_c;
        //Unit will indicates the actual unit in which the rates in the fields OpenRate, PreviousCloseRate,
        //HighRate, LowRate & Settlement Price are being mentioned there and it will be a fixed string value.
        //For Eg. ‘/010’ will indicate that the Unit is 0.10. This means that the rates mentioned in the 
        //above specified fields are actual rates divided by 0.10. Suppose the open rate = 25 indicates
        //that the actual Open rate is 250.

        public string Unit_c
        {
            get { return _unit_c; }
            set { _unit_c = value; }
        }
        private string _fillerAllignment1;
        //Reserved Field
        public string FillerAllignment1
        {
            get { return _fillerAllignment1; }
            set { _fillerAllignment1 = value; }
        }
        /// <summary>
        /// Same three-decimal format: 75633 reads as 75.633.
        /// </summary>
        private int _lowerCktLmt_l;
        //Lower Circuit Limit of Scrip.
        //This value is in Fixed Numeric Decimal Format and there are three decimal places.
        //For Eg. 75633 indicates 7.563300
        public int LowerCktLmt_l
        {
            get { return _lowerCktLmt_l; }
            set { _lowerCktLmt_l = value; }
        }
        private int _upperCktLmt_l;
        //Upper Circuit Limit of Scrip.
        //This value is in Fixed Numeric Decimal Format and there are three decimal places. For Eg. 75633 indicates 7.563300
        public int UpperCktLmt_l
        {
            get { return _upperCktLmt_l; }
            set { _upperCktLmt_l = value; }
        }
        private int _wtAvgRate_l;
        //Weighted Average Rate of Scrip.
        //This value is in Fixed Numeric Decimal Format and there are three decimal places. For Eg. 75633 indicates 7.563300

        public int WtAvgRate_l
        {
            get { return _wtAvgRate_l; }
            set { _wtAvgRate_l = value; }
        }
        private short _marketType_s;
        //It will deliver the current market type state for the specific scrip right now
        //like Pre-Open, Pre-Close, Normal etc.
        public short MarketType_s
        {
            get { return _marketType_s; }
            set { _marketType_s = value; }
        }
        private short _sessionNo_s;
        //Session Number
        public short SessionNo_s
        {
            get { return _sessionNo_s; }
            set { _sessionNo_s = value; }
        }
        /// <summary>
        /// Last-trade time comes as four separate strings, unlike the short fields in the header.
        /// </summary>
        private string _lTPHour_c;
        //Last Traded Hour of that Scrip on that day.
        public string LTPHour_c
        {
            get { return _lTPHour_c; }
            set { _lTPHour_c = value; }
        }
        private string _lTPMin_c;
        //Last Traded Minute of that Scrip on that day
        public string LTPMin_c
        {
            get { return _lTPMin_c; }
            set { _lTPMin_c = value; }
        }
        private string _lTPSec_c;
        //Last Traded Second of that Scrip on that day
        public string LTPSec_c
        {
            get { return _lTPSec_c; }
            set { _lTPSec_c = value; }
        }
        private string _lTPMillisec_c;
        //Last Traded Millisecond of that Scrip on that day
        public string LTPMillisec_c
        {
            get { return _lTPMillisec_c; }
            set { _lTPMillisec_c = value; }
        }
        private string _fillerAllignment2;
        //Reserved Field

        public string FillerAllignment2
        {
            get { return _fillerAllignment2; }
            set { _fillerAllignment2 = value; }
        }
    }
}
