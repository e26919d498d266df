/*
 * Same fields as the market-picture query, plus a 64-bit market-watch id for touch-line queries.
 */
using System;

namespace CommonFrontEnd.Model.BOWMessageStructure
{
   public class BowTouchLineQueryRequest
    {
       public string KeyIdentifier { get; set; }

       public Int64 Internaltoken { get; set; }

       public int ExchangeID { get; set; }

       public int MarketID { get; set; }

       public Int64 MarketWatchID { get; set; }
     
    }
}
