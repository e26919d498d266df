using System;

namespace CommonFrontEnd.SharedMemories
{
    /// <summary>
    /// The trader's gross buy and sell limits of each segment (0 equity, 1 derivatives, 2
    /// currency, 3 commodity), and the actions that move the utilised amounts.
    /// </summary>
    public static class Limit
    {
        #region Actions passed to CommonFunctions.ValidateLimit
        /// <summary>An order is added, modified or deleted: checked against the limit.</summary>
        public const int ORDAUD = 1;
        /// <summary>An order the exchange rejected: its value is released.</summary>
        public const int REJECTED = 2;
        /// <summary>An order returned (cancelled) by the exchange: its pending value is released.</summary>
        public const int ORDRETURN = 3;
        /// <summary>A trade received online.</summary>
        public const int TRDONLINE = 4;
        /// <summary>A trade of the personal download.</summary>
        public const int TRDDNLD = 5;
        /// <summary>A pending order of the personal download: its value is charged.</summary>
        public const int ORDDNLD = 6;
        /// <summary>The unfilled part of an immediate-or-cancel order was killed.</summary>
        public const int IOCACTION = 7;
        /// <summary>A market order converted to a limit order.</summary>
        public const int CNVTLIMIT = 8;
        /// <summary>The value of an order accepted for sending is charged.</summary>
        public const int LIMITVIOLATE = 9;
        #endregion

        /// <summary>Limits by segment index; null until the logon reply is processed.</summary>
        public static LimitDetails[] g_Limit;
    }

    /// <summary>
    /// Gross limits of one segment, in rupees.
    /// </summary>
    public class LimitDetails
    {
        public double GrossBuyLimit { get; set; }
        public double GrossSellLimit { get; set; }
        public double UtilisedGrossBuy { get; set; }
        public double UtilisedGrossSell { get; set; }

        /// <summary>A limit of zero means no limit is set.</summary>
        public double AvailGrossBuyLimit
        {
            get { return GrossBuyLimit - UtilisedGrossBuy; }
        }

        public double AvailGrossSellLimit
        {
            get { return GrossSellLimit - UtilisedGrossSell; }
        }
    }
}
