namespace CommonFrontEnd.SharedMemories
{
    /// <summary>
    /// The trader's limits by segment (0 equity, 1 derivatives, 2 currency, 3 commodity), and the
    /// events that move them, as CommonFunctions.ValidateLimit takes them.
    /// </summary>
    public static class Limit
    {
        public const int ORDAUD = 1;
        public const int ORDDNLD = 2;
        public const int ORDRETURN = 3;
        public const int REJECTED = 4;
        public const int TRDONLINE = 5;
        public const int TRDDNLD = 6;
        public const int IOCACTION = 7;
        public const int CNVTLIMIT = 8;
        public const int LIMITVIOLATE = 9;

        public static TraderLimit[] g_Limit = new TraderLimit[0];
    }

    /// <summary>
    /// A trader's limit in one segment.
    /// </summary>
    public class TraderLimit
    {
        public double AvailGrossBuyLimit { get; set; }
        public double AvailGrossSellLimit { get; set; }
    }
}
