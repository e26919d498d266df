/*
 * Declares integer-backed enums for users, instructions, brokers, uploads and timing. Most members
 * carry explicit values, so casting to int gives fixed numbers that do not depend on declaration
 * order. InstructionStatus and TimeBasedStatus attach Description attributes from
 * System.ComponentModel, giving display text that differs from the short member names.
 */
using System.ComponentModel;

namespace CommonFrontEnd.Model.Institution
{
    /// <summary>
    /// Values 3 and 4 are unused; casting them gives an enum value that matches no member, and the
    /// default 0 matches none either.
    /// </summary>
    public enum UserStatus
    {
        Active = 1,
        Suspended = 2,
        Delete = 5
    }

    public enum UserRole
    {
        /// <summary>
        /// Dealer is 0, so an unset UserRole reads as Dealer.
        /// </summary>
        Dealer = 0,
        ChiefDealer = 1,
        FundManager = 2
    }

    public enum UserType
    {
        BoltAdmin = 1,
        BoltTrader = 2,
        InstAdmin = 3,
        InstDealer = 4
    }

    /// <summary>
    /// Numeric values are fixed and likely exchanged or stored, so members must not be renumbered.
    /// Deleted appears twice in the descriptions, as DA (7) and Deleted (18), so text alone cannot
    /// tell them apart.
    /// </summary>
    /// <summary>
    /// The market a position of an instruction comes from; it is the suffix of the position key
    /// ("splitID_1").
    /// </summary>
    public enum MarketIndex
    {
        /// <summary>
        /// Primary is the only member and is 1, so the default 0 is not Primary.
        /// </summary>
        Primary = 1
    }

    /// <summary>
    /// Text alone also cannot separate N (22) from New (23), because both are described as New.
    /// </summary>
    public enum InstructionStatus
    {
        [Description("Awaiting Response")]
        AR = 0,
        [Description("Accepted")]
        Accepted = 1,
        [Description("Rejected")]
        Rejected = 2,
        [Description("Awaiting Update Response")]
        AUR = 3,
        [Description("Update Accepted")]
        UA = 4,
        [Description("Update Rejected")]
        UR = 5,
        [Description("Awaiting Delete Response")]
        ADR = 6,
        [Description("Deleted")]
        DA = 7,
        [Description("Delete Rejected")]
        DR = 8,
        [Description("Trader Logged Off")]
        TLO = 9,
        [Description("Pending")]
        Pending = 10,
        [Description("Not Split")]
        NS = 11,
        [Description("Partially Split")]
        PS = 12,
        [Description("Fully Split")]
        FS = 13,
        [Description("Not Executed")]
        NE = 14,
        [Description("Partially Executed")]
        PE = 15,
        [Description("Fully Executed")]
        FE = 16,
        [Description("Marked for Deletion")]
        MD = 17,
        [Description("Deleted")]
        Deleted = 18,
        [Description("Awaiting Recall Response")]
        ARR = 19,
        [Description("Recalled")]
        R = 20,
        [Description("Auto Recalled")]
        ARS = 21,
        [Description("New")]
        N = 22,
        [Description("New")]
        New = 23,
        [Description("Open")]
        Open = 24
    }

    /// <summary>
    /// Listed out of numeric order; Enum.GetValues returns Inst first because it sorts by value.
    /// </summary>
    public enum BrokerType
    {
        NonInst = 2,
        Inst = 1
    }

    /// <summary>
    /// Yes is 1 and No is 2, which leaves 0, an unset field, as neither.
    /// </summary>
    public enum BrokerMasterUpload
    {
        Yes = 1,
        No = 2
    }

    public enum ParentFileUploadMethod
    {
        BrowseManually = 1,
        AutoUpload = 2
    }

    public enum SFTPPasswordless
    {
        Yes = 1,
        No = 2
    }

    public enum SFTPChecked
    {
        Yes = 1,
        No = 2
    }

    public enum TimeBasedStatus
    {
        /// <summary>
        /// ALL is 0, so an unset status reads as All.
        /// </summary>
        [Description("All")]
        ALL = 0,
        [Description("Pending to Submit")]
        PS = 1,
        [Description("Submit Successful")]
        SS = 2,
        [Description("Submit Failed")]
        SF = 3,
        [Description("Time Elapsed")]
        TE = 4,
        [Description("Deleted")]
        DE=5
    }

    public enum PriceConditionType
    {
        CAP = 0,
        AVG = 1
    }

    public enum AutoReportGenIntervalTime
    {
        Thirty_Min = 1,
        One_Hour = 2
    }
    public enum ReconnectTime
    {
        /// <summary>
        /// Evaluates to 180000 at compile time; callers must cast it to int to use it as a number.
        /// </summary>
        Time = 3 * 60 * 1000
    }

    public enum DealerReferenceId
    {
        DealerInternalId = 1,

        BITSDealerId = 2
    }


}
