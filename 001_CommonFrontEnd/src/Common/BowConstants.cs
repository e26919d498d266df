/*
 * Maps numeric exchange message codes to the short texts shown for order events, one readonly
 * string field per code, named ErrorCd plus the code. The fields belong to instances of the nested
 * TWSConstantsMessages class, so a caller builds an instance and reads a field by name; no lookup
 * by number is provided.
 */
namespace CommonFrontEnd.Common
{
    /// <summary>
    /// Serves only as an outer container for the nested message class and declares no members of
    /// its own.
    /// </summary>
    public class BowConstants
    {
        #region CommonTWS Constants
        /// <summary>
        /// Every field is an instance readonly field rather than a const, so it can't be used as a
        /// switch case label and is read through an object, e.g. new
        /// TWSConstantsMessages().ErrorCd101 gives "Order Added".
        /// </summary>
        public class TWSConstantsMessages
        {
            /// <summary>
            /// Field order does not follow code order (212 comes before 199), so nothing should
            /// rely on declaration order.
            /// </summary>
            public readonly string ErrorCd001 = "Order Book Restatement";
            public readonly string ErrorCd101 = "Order Added";
            public readonly string ErrorCd102 = "Order Replaced";
            public readonly string ErrorCd105 = "IOC Order Cancelled";
            public readonly string ErrorCd108 = "Book Order Executed";
            public readonly string ErrorCd135 = "Market Order Triggered";
            public readonly string ErrorCd164 = "OCO Order Triggered";
            public readonly string ErrorCd172 = "Stop Order Triggered";
            public readonly string ErrorCd212 = "BOC Order Cancelled";
            public readonly string ErrorCd199 = "Pending Cancellation Executed";
            //Loop Back Messages

            //CD215
            public readonly string ErrorCd215 = "RRM Order Added";
            /// <summary>
            /// Codes 215 to 220 form one consecutive block with matching wording, as does the 221
            /// to 226 block.
            /// </summary>
            public readonly string ErrorCd216 = "RRM Order Accepted";
            public readonly string ErrorCd217 = "RRM Order Updation Rejected";
            public readonly string ErrorCd218 = "RRM Order Updated Successfully";
            public readonly string ErrorCd219 = "RRM Order Deleted";
            public readonly string ErrorCd220 = "RRM Market Order Triggered";

            //CD221
            public readonly string ErrorCd221 = "Provisional Order Added";
            /// <summary>
            /// Each text here matches its counterpart in the 215 block, differing only in its
            /// leading word.
            /// </summary>
            public readonly string ErrorCd222 = "Provisional Order Accepted";
            public readonly string ErrorCd223 = "Provisional Order Updation Rejected";
            public readonly string ErrorCd224 = "Provisional Order Updated Successfully";
            public readonly string ErrorCd225 = "Provisional Order Deleted";
            public readonly string ErrorCd226 = "Provisional Market Order Triggered";
            public readonly string ErrorCd231 = "CALLAUC Order Deleted";
            public readonly string ErrorCd232 = "Order Cancelled: Session Expiry";
            public readonly string ErrorCd233 = "Order Cancelled: Day Expiry";
            public readonly string ErrorCd234 = "Order Cancelled: Halt";
            public readonly string ErrorCd235 = "Block Deal Order Timed Out";
            public readonly string ErrorCd236 = "Out Of Price Band Order";
            public readonly string ErrorCd237 = "Order Worse Than Close Price";
            /// <summary>
            /// From here on the codes skip numbers, so a code missing from this list has no text
            /// here.
            /// </summary>
            public readonly string ErrorCd238= "Auction Market Order Triggered";
            public readonly string ErrorCd243= "Order Cancelled : SPOS Price undetermined";
            public readonly string ErrorCd246= "Self Trade Order Deleted";
            public readonly string ErrorCd247 = "Reverse Trade Order Deleted";



        }
        #endregion
    }
}
