/*
 * Stores static workspace settings for seven segments: Eq, Der, Curr, Comm, Debt, Egr and Nse.
 * Each segment has a boolean check flag and a short-client workspace string. All values are shared
 * process-wide and change only through plain setters. Nothing here ties a flag to its string or
 * resets them.
 */
namespace CommonFrontEnd.Global
{
    public class WorkspaceOE
    {
        /// <summary>
        /// Every check flag starts false and reads false until a caller sets it.
        /// </summary>
        static bool _EqChkWokspace = false;
        public static bool EqChkWokspace
        {
            get { return _EqChkWokspace; }
            set { _EqChkWokspace = value; }
        }

        static bool _DerChkWokspace = false;
        public static bool DerChkWokspace
        {
            get { return _DerChkWokspace; }
            set { _DerChkWokspace = value; }
        }

        static bool _CurrChkWokspace = false;
        public static bool CurrChkWokspace
        {
            get { return _CurrChkWokspace; }
            set { _CurrChkWokspace = value; }
        }

        static bool _CommChkWokspace = false;
        public static bool CommChkWokspace
        {
            get { return _CommChkWokspace; }
            set { _CommChkWokspace = value; }
        }

        static bool _DebtChkWokspace = false;
        public static bool DebtChkWokspace
        {
            get { return _DebtChkWokspace; }
            set { _DebtChkWokspace = value; }
        }

        static bool _EgrChkWokspace = false;
        public static bool EgrChkWokspace
        {
            get { return _EgrChkWokspace; }
            set { _EgrChkWokspace = value; }
        }


        /// <summary>
        /// The short-client strings start as empty strings rather than null, so reading one before
        /// it is set returns "".
        /// </summary>
        static string _EqShortClientWrkSpace = "";
        public static string EqShortClientWrkSpace
        {
            get { return _EqShortClientWrkSpace; }
            set { _EqShortClientWrkSpace = value; }
        }

        /// <summary>
        /// The Nse flag and string sit apart from the other segments' members but follow the same
        /// pattern.
        /// </summary>
        static bool _NseChkWokspace = false;
        public static bool NseChkWokspace
        {
            get { return _NseChkWokspace; }
            set { _NseChkWokspace = value; }
        }

        static string _DerShortClientWrkSpace = "";
        public static string DerShortClientWrkSpace
        {
            get { return _DerShortClientWrkSpace; }
            set { _DerShortClientWrkSpace = value; }
        }

        static string _CurrShortClientWrkSpace = "";
        public static string CurrShortClientWrkSpace
        {
            get { return _CurrShortClientWrkSpace; }
            set { _CurrShortClientWrkSpace = value; }
        }

        static string _CommShortClientWrkSpace = "";
        public static string CommShortClientWrkSpace
        {
            get { return _CommShortClientWrkSpace; }
            set { _CommShortClientWrkSpace = value; }
        }

        static string _DebtShortClientWrkSpace = "";
        public static string DebtShortClientWrkSpace
        {
            get { return _DebtShortClientWrkSpace; }
            set { _DebtShortClientWrkSpace = value; }
        }

        static string _EgrShortClientWrkSpace = "";
        public static string EgrShortClientWrkSpace
        {
            get { return _EgrShortClientWrkSpace; }
            set { _EgrShortClientWrkSpace = value; }
        }

        /// <summary>
        /// Like the other strings, NseShortClientWrkSpace accepts any value through its setter,
        /// including null.
        /// </summary>
        static string _NseShortClientWrkSpace = "";
        public static string NseShortClientWrkSpace
        {
            get { return _NseShortClientWrkSpace; }
            set { _NseShortClientWrkSpace = value; }
        }
    }
}
