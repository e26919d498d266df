/*
 * Describes participant user records and PD messages. EBowParticipantUserMasterUMS holds a count
 * and an untyped list, EBowParticipantUserMasterDetailsUMS holds one record, and the two PD
 * classes hold a reply and an end-of-records count. The PD classes inherit from no base class, so
 * each declares its own MessageTag.
 */
using System;
using System.Collections.Generic;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EBowParticipantUserMasterUMS : EBaseTradeReply
    {
        private uint _noOfRecords;

        /// <summary>
        /// Entries are object, so nothing checks their type; NoOfRecords is not tied to the list's
        /// Count, and the list is null until it is set.
        /// </summary>
        private List<object> _lstEBowParticipantUserMasterDetailsUMS;

        public uint NoOfRecords
        {
            get { return _noOfRecords; }
            set { _noOfRecords = value; }
        }

        public List<object> lstEBowParticipantUserMasterDetailsUMS
        {
            get { return _lstEBowParticipantUserMasterDetailsUMS; }
            set { _lstEBowParticipantUserMasterDetailsUMS = value; }
        }
    }

    public class EBowParticipantUserMasterDetailsUMS
    {
        private string _ParticipantCode;

        private int _ExchangeID;
        private int _MarketID;
        private string _ClientID;
        private string _Flag;

        public string ParticipantCode
        {
            get { return _ParticipantCode; }
            set { _ParticipantCode = value; }
        }

        public int ExchangeID
        {
            get { return _ExchangeID; }
            set { _ExchangeID = value; }
        }

        public int MarketID
        {
            get { return _MarketID; }
            set { _MarketID = value; }
        }

        public string ClientID
        {
            get { return _ClientID; }
            set { _ClientID = value; }
        }

        public string Flag
        {
            get { return _Flag; }
            set { _Flag = value; }
        }


    }
    public class EBowPDResponse
    {
        public Int16 ReplyCode
        {
            get;
            set;
        }
        /// <summary>
        /// This is Int32, unlike the uint MessageTag of EBaseReply, so copying a tag between the
        /// two needs an explicit cast.
        /// </summary>
        public Int32 MessageTag
        {
            get;
            set;
        }
        public string ReplyMessage
        {
            get;
            set;
        }
        public string PDType
        {
            get;
            set;
        }
    }
    public class EBowPDEndOfUMS
    {
        /// <summary>
        /// Int16 caps this count at 32767, far below the uint NoOfRecords of the list messages
        /// above.
        /// </summary>
        public Int16 NoOfRecords
        {
            get;
            set;
        }
        public Int32 MessageTag
        {
            get;
            set;
        }
        public string PDType
        {
            get;
            set;
        }


    }
}
