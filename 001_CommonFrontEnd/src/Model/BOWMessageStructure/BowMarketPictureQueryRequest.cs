/*
 * Identifies one instrument for a market-picture query by key, internal token, exchange and
 * market.
 */
using System;

namespace CommonFrontEnd.Model.BOWMessageStructure
{
    public class BowMarketPictureQueryRequest
    {
        public string KeyIdentifier { get; set; }

        public Int64 Internaltoken { get; set; }

        public int ExchangeID { get; set; }

        public int MarketID { get; set; }
    }
}
