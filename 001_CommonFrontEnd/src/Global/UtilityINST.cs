/*
 * Holds process-wide static state: EOD completion flags for parent, split and OTP, skip counters
 * for parent and split, an allocation-complete flag and the SplitAUD string. Every member is
 * static, so all callers share one copy. The only behaviour beyond plain get and set is the
 * constructor's reset.
 */
namespace CommonFrontEnd.Global
{
    class UtilityINST
    {
        /// <summary>
        /// Creating any instance resets the shared parent, split and OTP EOD flags and both skip
        /// counts, which wipes values other code may have set. SplitAUD and IsAllocationPdComplete
        /// are left untouched.
        /// </summary>
        public UtilityINST()
        {
            IsParentEODCompleted = false;
            IsSplitEODCompleted = false;
            IsOTPEODCompleted = false;
            ParentSkipCount_i = 0;
            SplitSkipCount_i = 0;

        }

        static string _SplitAUD;
        public static string SplitAUD
        {
            get { return _SplitAUD; }
            set { _SplitAUD = value; }
        }

        static bool _IsSplitEODCompleted;
        public static bool IsSplitEODCompleted
        {
            get { return _IsSplitEODCompleted; }
            set { _IsSplitEODCompleted = value; }
        }

        /// <summary>
        /// Unlike the other flags this one starts true, and the constructor does not reset it.
        /// </summary>
        static bool _IsAllocationPdComplete = true;
        public static bool IsAllocationPdComplete
        {
            get { return _IsAllocationPdComplete; }
            set { _IsAllocationPdComplete = value; }
        }



        static bool _IsParentEODCompleted;
        public static bool IsParentEODCompleted
        {
            get { return _IsParentEODCompleted; }
            set { _IsParentEODCompleted = value; }
        }

        static bool _IsOTPEODCompleted;
        public static bool IsOTPEODCompleted
        {
            get { return _IsOTPEODCompleted; }
            set { _IsOTPEODCompleted = value; }
        }


        static int _parentSkipCount_i;
        public static int ParentSkipCount_i
        {
            get { return _parentSkipCount_i; }
            set { _parentSkipCount_i = value; }
        }


        static int _splitSkipCount_i;
        public static int SplitSkipCount_i
        {
            get { return _splitSkipCount_i; }
            set { _splitSkipCount_i = value; }
        }
    }
}
