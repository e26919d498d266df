using System;

namespace CommonFrontEnd.Common
{
    /// <summary>
    /// Static flags shared by every window; a field left true after its window closes stays true
    /// for the whole process.
    /// </summary>
    public static class Globals
    {
        /// <summary>
        /// Value to be set to true when the OI window is open.
        /// </summary>
        public static Boolean IsOiWindowOPen;

        public static Boolean VarWindowOpen;

        public static Boolean SessionWindowOpen;

        public static Boolean NewsWindowOpen;

        public static Boolean ClosePriceWindowOpen;
    }
}
