/*
 * Works out the weighted average rate of an earlier holding plus a new quantity, reading the
 * string inputs from the passed object rather than the instance called. That instance only holds
 * intermediate sums; the result is a new object with total quantity and two-decimal rate, or null
 * after logging an error.
 */
#region NameSpaces
    using CommonFrontEnd.Common;
    using System;
#endregion

namespace CommonFrontEnd.ViewModel.Order
{
    public class CalculateAverage
    {
        #region Variables
            public string prevQty = string.Empty;
            public string prevRate = string.Empty;
            public string newQty = string.Empty;
            public string newRate = string.Empty;
            public string avgQty = string.Empty;
            public string avgRate = string.Empty;
        #endregion

        #region Local Variables
            private decimal pRate = 0.00M;
            private decimal nRate = 0.00M;
            private int totalqty = 0;
        #endregion

        #region Methods
            public CalculateAverage FindAverage(CalculateAverage obj)
            {
                try
                {
                    // Empty quantities are written back into obj as "0", so the caller's object is
                    // changed.
                    if (string.IsNullOrEmpty(obj.prevQty)) obj.prevQty = "0"; // value has null
                    // pRate holds the value of the earlier holding, rate times quantity. An empty
                    // rate gives zero.
                    pRate = 0.00M;
                    nRate = 0.00M;
                    if (!string.IsNullOrEmpty(obj.prevRate)) pRate = Convert.ToDecimal(obj.prevRate) * Convert.ToInt32(obj.prevQty);
                    if (string.IsNullOrEmpty(obj.newQty)) obj.newQty = "0"; // value has null
                    if (!string.IsNullOrEmpty(obj.newRate)) nRate = Convert.ToDecimal(obj.newRate) * Convert.ToInt32(obj.newQty);

                    totalqty = Convert.ToInt32(obj.prevQty) + Convert.ToInt32(obj.newQty);
                    // Example: 10 at 100 and 30 at 120 give (1000 + 3600) / 40 = 115.00. A zero
                    // total quantity throws here, so the caller gets null.
                    decimal avg = (pRate + nRate) / totalqty;

                    CalculateAverage calculateAverageObj = new CalculateAverage()
                    {
                        avgQty = totalqty.ToString(),
                        avgRate = String.Format("{0:0.00}", avg)
                    };
                    return calculateAverageObj;
                }
                catch (Exception ex)
                {
                    ExceptionUtility.LogError(ex);
                }
                return null;
            }
        #endregion
    }
}
