/*
 * Groups string constants and enums inside one static class. Enums without explicit values number
 * from 0 in declaration order, so inserting a member shifts every later value. The four string
 * codes are separate from DerivativeProdType, whose like-named members are integers, so mapping
 * between them needs explicit code.
 */
using System;

namespace CommonFrontEnd.Model.Profiling
{
    public static class ScripProfilingModel
    {
        /// <summary>
        /// Two-letter codes; Index_Future here is "IF", while DerivativeProdType.Index_Future is
        /// the integer 1.
        /// </summary>
        public const string Index_Future = "IF";
        public const string Index_Option = "IO";
        public const string Stock_Future = "SF";
        public const string Stock_Option = "SO";

        public enum ScripSegment
        {
            /// <summary>
            /// Implicit values run from All at 0 and Equity at 1 through NDerivative at 8.
            /// </summary>
            All,
            Equity,
            Derivative,
            Currency,
            Debt,
            Commodity,
            EGR,
            NEquity,
            NDerivative
        }

        public enum ScripMasterEnum
        {
            /// <summary>
            /// Numbered explicitly from 1 to 29 with no gaps and no 0 member, so a default value
            /// matches no member.
            /// </summary>
            ScripCode = 1,
            ExchangeCode = 2,
            ScripId = 3,
            ScripName = 4,
            PartitionId = 5,
            InstrumentType = 6,
            // Group name is Series for Cash Market and Contract Month for Derivative Market
            GroupName = 7,
            ScripType = 8,
            FaceValue = 9,
            MarketLot = 10,
            TickSize = 11,
            ZalvitroExclusive = 12,
            Status = 13,
            ExDivDate = 14,
            NoDelEndDate = 15,
            NoDelStartDate = 16,
            NewTickSize = 17,
            IsinCode = 18,
            CallAuctionIndicator = 19,
            BcStartDate = 20,
            ExBonusDate = 21,
            ExRightDate = 22,
            Filler = 23,
            Filler2 = 24,
            BcEndDate = 25,
            Filler3 = 26,
            SCSequenceId = 27,
            SCID = 28,
            SCSeries = 29
        }

        /// <summary>
        /// Commodity Product Type
        /// </summary>
        public enum CommodityProdType
        {
            /// <summary>
            /// _All is 0 and therefore the default value.
            /// </summary>
            _All,
            Future,
            Option,
            OptFutCall,
            OptFutPut
        }

        /// <summary>
        /// Currency Product Type
        /// </summary>
        public enum CurrencyProdType
        {
            /// <summary>
            /// This enum uses All without an underscore, unlike CommodityProdType and
            /// DerivativeProdType, so code that matches by name must spell each one separately.
            /// </summary>
            All,
            Future,
            Option,
            Pair_Option,
            Straddle
        }

        /// <summary>
        /// Derivative Product Type
        /// </summary>
        public enum DerivativeProdType
        {
            /// <summary>
            /// Index_Future through Stock_Option are 1 to 4, and Pair_Option is 5.
            /// </summary>
            _All,
            Index_Future,
            Index_Option,
            Stock_Future,
            Stock_Option,
            Pair_Option
        }

        /// <summary>
        /// ZALVITRO_NSE is a combined choice alongside the single exchanges, not a flag combination.
        /// </summary>
        public enum Exchanges
        {
            /// <summary>
            /// ZALVITRO is 0 and MCX is 3, so the default is ZALVITRO.
            /// </summary>
            ZALVITRO,
            NSE,
            ZALVITRO_NSE,
            MCX
        }

        /// <summary>
        /// Expiry Period
        /// </summary>
        public enum ExpPrd
        {
            All,
            Weekly,
            Monthly,
            Quarterly,
            /// <summary>
            /// Half_Yearly is 4; C# allows the trailing comma after it.
            /// </summary>
            Half_Yearly,
        }

        /// <summary>
        /// Future Type
        /// </summary>
        public enum FutType
        {
            /// <summary>
            /// Normal_Fut is 1 and Cal_Spread is 2.
            /// </summary>
            _All,
            Normal_Fut,
            Cal_Spread
        }

        /// <summary>
        /// Option Type
        /// </summary>
        public enum OptType
        {
            /// <summary>
            /// All is 0, Call is 1 and Put is 2.
            /// </summary>
            All,
            Call,
            Put
        }

        public enum ScripSet
        {
            /// <summary>
            /// Values run from _Select at 0 to SCAS_Scrips at 30, so an unset choice is _Select.
            /// </summary>
            _Select,
            PreOpen_Scrips,
            All_Currency_Spreads,
            All_Derivative_Spreads,
            IPO_Scrips,
            ReList_Scrips,
            PCAS_Scrips,
            SPOS_Scrips,
            Proposed_Scrips,
            ZALVITRO_Exclusive,
            Derivative_Scrips,
            Only_4L_Series,
            Only_6L_Series,
            GSM_Scrips,
            ASM_LT_Scrips,
            ASM_ST_Scrips,
            SMS_Scrips,
            IRP_Scrips,
            Default_Scrips,
            ICA_Scrips,
            Pledge_Scrips,
            Total_Pledge_Scrips,
            SMP_Scrips,
            ESM_Scrips,
            Loss_Making_Scrips,
            Encumbered_Scrips,
            Under_Z_Group_Scrips,
            CompAnnualListFee_Scrips,
            Under_Ban_Period_Scrips,
            MoveOutofDeri_Scrips,
            SCAS_Scrips
        }
    }
}
