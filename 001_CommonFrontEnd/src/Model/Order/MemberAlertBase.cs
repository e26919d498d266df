namespace CommonFrontEnd.Model.Order
{
    /// <summary>
    /// The exchange's segment codes in member alerts.
    /// </summary>
    public static class SegmentBase
    {
        public enum SegmentType
        {
            ZALVITRO_CAPITAL = 1,
            ZALVITRO_DERIVATIVE = 2,
            ZALVITRO_CURRENCY_DERIVATIVE = 3,
            ZALVITRO_CURRENCY_DERIVATIVE_CDX = 4,
            ZALVITRO_CURRENCY_DERIVATIVE_IRD = 5,
            ZALVITRO_COMMODITY_DERIVATIVE = 6,
            ZALVITRO_EGR = 7
        }
    }

    /// <summary>
    /// The codes of the member alerts: alert type, risk-reduction-mode state, and the contract
    /// month of a position-limit alert.
    /// </summary>
    public static class MemberAlertBase
    {
        public enum AlertTypes { Position_Limit = 1, NEAR_MONTH_POS_LIMIT = 2, RRM = 3, RRM_Regulatory = 4, SUSPENSION = 5 }
        public enum RRM { RRM_ENTERED = 1, RRM_CLOSED = 2, SUSPENDED = 3, REACTIVATED = 4 }
        public enum SegmentTypeMembership { NEARMONTH = 1, MIDMONTH = 2, FARMONTH = 3 }
    }
}
