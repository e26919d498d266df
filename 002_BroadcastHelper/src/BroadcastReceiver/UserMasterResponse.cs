/*
 * Holds one user master record as five mutable values, each exposed through a plain get/set
 * property that stores and returns its backing field with no checks or conversion.
 */
using System;

namespace BroadcastReceiver
{
    public class UserMasterResponse
    {
        /// <summary>
        /// Until set, the string fields stay null and the int fields stay zero, so readers must
        /// handle both.
        /// </summary>
        private String _ParticipationCode;
        private int _ExchangeID;
        private int _MarketID;
        private String _ClientID;
        private String _Flag;

        public String ParticipationCode
        {
            get { return _ParticipationCode; }
            set { _ParticipationCode = value; }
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
        public String ClientID
        {
            get { return _ClientID; }
            set { _ClientID = value; }
        }
        public String Flag
        {
            get { return _Flag; }
            set { _Flag = value; }
        }
    }
}
