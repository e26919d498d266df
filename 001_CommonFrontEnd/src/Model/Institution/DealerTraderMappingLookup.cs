/*
 * Four plain data holders with no change notification: two string-keyed dealer and trader mapping
 * pairs, an integer mapping row carrying a deletion flag, and a dealer identifier and name pair.
 */
namespace CommonFrontEnd.Model.Institution
{
    public class DealerTraderMappingLookup
    {
        public string DealerId { get; set; }
        public string MappedTraderId { get; set; } 
    }
    public class TraderDealerMappingLookup
    {
        public string TraderId { get; set; }
        public string MappedDealerId { get; set; }  
    }

    public class DummyMappedTradesClass
    {
        public int DealerIdentifier { get; set; }
        public int MappedTraderIdentifier { get; set; }
        public bool IsDeleted { get; set; }
    }

    public class FundManagerLookup
    {
        public int DealerIdentifier { get; set; }
        public string DealerName { get; set; }
    }
}
