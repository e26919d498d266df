/*
 * Names the fixed sets of values the front end works with as enums: exchanges, segments, roles,
 * order states, window and screen kinds, and, nested in Order, the fields of an order. Most enums
 * number their members from zero in the order written, so a member's position is its value, and a
 * field never set holds the first member. A few set explicit numbers instead. Where code turns a
 * member into text with ToString, as Validations does with Exchange.ZALVITRO and
 * Order.ClientTypes.OWN, the member's name itself becomes the string that is compared or looked
 * up.
 */
namespace CommonFrontEnd.Common
{
    /// <summary>
    /// The program's enumerations, used both through "Enumerations.X" and through "using static".
    /// </summary>
    public static class Enumerations
    {
        /// <summary>
        /// Exchange.ZALVITRO.ToString() gives the exchange text that Validations passes to the
        /// scrip id and group lookups, so renaming this member changes those lookups.
        /// </summary>
        public enum Exchange { NSE, ZALVITRO, BOTH }
        public enum Segment { Equity, Derivative, Currency, Commodity, NEquity, NDerivative, EGR }
        public enum SegmentId { ZALVITRO, BOWNSE }
        public enum AccountType { CLIENT, OWN, INST, SPLCLI }
        public enum Role { Admin, Trader, InstAdmin, InstDealer, FundManager }
        /// <summary>
        /// No explicit values here: inserting a member before another shifts the numbers of every
        /// member after it, which matters wherever a status is kept or compared as a number.
        /// </summary>
        public enum OrderExecutionStatus { Exits, Executed, Deleted, Return, StopExist, RstopExist, RemoveStopLoss, OrderCancelled_Return, InstOrder, ReadySlice, Batch, BasketOrder, AuctionExists, AuctionDeleted, AuctionTrade, AuctionBatch, AuctionTouchLineBatch }
        public enum OrderEntryWindow { Normal, Fast }
        public enum WindowName { Normal_OE, Fast_OE, Stoploss_OE, Pending_OE, QUICK_OE, BOE_ADD, QUICK_BOE, OddLot, OrderSlicing, TimeBasedOrderSlicing, Auction_Batch }
        public enum OrderTypes { A, B, D, O, S, U }
        public enum QuoteOrder { ADD, MODIFY, DELETE }
        public enum IsRandomization { False, True }
        public enum TransactionErrorCode { SUCCESS, REQUEST_ALREADY_EXISTS, ORDER_CONFIRM }
        public enum SendTo { Same_Broker }
        public enum SliceType { Normal, TimeBased }
        public enum InputParameter { No, Yes }
        public enum ReturnedOrderReason { RRM, MASSCANCEL, OTHER }
        /// <summary>
        /// The explicit numbers here and in the two screen id enums below fix these members' values
        /// whatever their position; ScreenId.BowOrderRequest still takes 0, ahead of
        /// AUCTION_PENDING at 14.
        /// </summary>
        public enum InteractiveScreens { OddLotEntry = 12, OrderSlicingEntry = 17, BasketOrder = 18 }
        public enum Screenid { FOESCREENID = 7 }
        public enum ScreenId { BowOrderRequest, AUCTION_PENDING = 14 }
        public enum ConnectivityModes { RSC, RSC_S, INTERNET, INTERNET_S }
        public enum ConnectivityModeList { Production, Simulation }
        public enum OrderTypeList { L, G }
        public enum OrderTypeDownload { QuoteCancelUMS }
        public enum AccessRights { FullyExecuted, ParentInstruction, SplitInstruction, FileUpload, InstructionRecall, Allocation }
        public enum Bow_Exchange { NSE, ZALVITRO }
        public enum Bow_Market { Equity, Derivative, Currency, Commodity }
        public enum Bow_ClientType { Normal, NRI, Dealer, Administrator }
        public enum Bow_ClientStatus { Active, InActive, Suspended }

        public static class Order
        {
            public enum BuySellFlag { B, S }
            public enum BuySellTxt { Buy, Sell }
            /// <summary>
            /// ClientTypes.OWN.ToString() is compared, upper-cased, with an order's client type, so
            /// an OWN order skips the client profile check in Validations.
            /// </summary>
            public enum ClientTypes { CLIENT, OWN, INST, SPLCLI }
            public enum ClientTypes1 { CLIENT, OWN }
            public enum Exchanges { ZALVITRO }
            public enum Modes { A, U, D }
            public enum ScripSegment { Equity, Derivative, Currency, Commodity, Debt, EGR, NEquity, NDerivative }
            public enum shortScripSegment { EQX, EDX, CDX, COM, EGR, NEQUITY }
            public enum RetType { EOD, EOS, IOC }
            public enum OrderPriceType { Limit, Market }
            public enum PriceType { L, G }
            public enum StopLossType { L, G, P, M, C }
            public enum Complex { K, L }
            public enum InstrumentType { Future, Call, Put, OptFutCall, OptFutPut, Straddle, PairOption }
            public enum DervInstrumentType { FutIndex, FutStock }
            public enum OrderTypesBatch { LIMIT_L, MKT_G, SL_P, SLMKT_P, OCO_L }
            public enum OrderEvents { Updated, Deleted }
            /// <summary>
            /// Numbering starts at 1, so a value of 0, such as a field never set, matches neither
            /// member.
            /// </summary>
            public enum EmpanelmentStatus { Active = 1, Suspended = 2 }
            public enum EnumInstructionPriority { One, Two }
            public enum Status { Ack }
            public enum RequestFor { BasketProf, BasketOE }
        }
    }

    /// <summary>
    /// The tabs of the Preferences window (ProfileSettings.MainTabControl), in their order.
    /// </summary>
    public enum Tabcontrolname { ClientProfiling, ScripProfiling, EmailProfiling, ColourProfiling, OrderProfiling, ColumnProfiling, FunctionKeys, BITSOrderSettings, IPSettings }
}
