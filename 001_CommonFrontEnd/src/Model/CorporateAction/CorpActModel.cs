/*
 * Groups two enums under one static class; both begin with All at implicit value 0, so a
 * default-initialized value equals All.
 */
using CommonFrontEnd.Model.Profiling;

namespace CommonFrontEnd.Model.CorporateAction
{
    public static class CorpActModel
    {
        public enum Purpose
        {
            All,
            Fut_Dividend,
            Fut_Bonus,
            Fut_Interest_Payment,
            Fut_Stock_Split,
            Today_Cum_Date,
            Today_Ex_Date
        }

        public enum Segment
        {
            All,
            Equity,
            Fixed_Income
        }
    }
}
