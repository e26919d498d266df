/*
 * Exercises the shared lookup and validation helpers against a hand-made scrip master. The
 * constructor adds an equity record and a derivative record to the static master dictionaries, and
 * each test reads them through CommonFunctions and Validations. Dispose removes the records and
 * clears the limits, so later tests in the collection see the masters as before. The tests cover
 * lookups by code, id, name and ISIN, market-lot and tick-size checks, gross buy limit accounting,
 * and the split and slice ids carried inside message tags.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.SharedMemories;
using Xunit;

namespace CommonFrontEnd.Tests.Common
{
    /// <summary>
    /// Rules of the shared classes the order, market and institution jobs rest on: scrip lookups
    /// in the masters, the field checks of order windows, the gross limits and the message tags
    /// that carry a split or slicing run.
    /// </summary>
    /// <remarks>
    /// In the collection of the preference tests, which count the scrips of the equity master.
    /// </remarks>
    [Collection("Preferences")]
    public class CommonRulesTests : System.IDisposable
    {
        /// <summary>
        /// Codes of the test's own equity, derivative and NSE records; Dispose removes each of them
        /// again.
        /// </summary>
        private const long EquityCode = 990101;
        private const long DerivativeCode = 990102;
        private const long NseCode = 990103;

        public CommonRulesTests()
        {
            // xUnit builds a new instance for each test, so the records are put back before every
            // test and removed after it.
            LoadMasters();
        }

        public void Dispose()
        {
            MasterSharedMemory.objMastertxtDictBaseZALVITRO.Remove(EquityCode);
            MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO.Remove(DerivativeCode);
            MasterSharedMemory.objNseEquityMasterDictBaseZALVITRO.Remove(NseCode);
            // Clearing the limit table keeps gross limits set in one test from reaching another.
            Limit.g_Limit = null;
        }

        private static void LoadMasters()
        {
            // Market lot 50, tick size 5 and precision 2 drive the quantity and rate checks below;
            // tick 5 at precision 2 means steps of 0.05.
            MasterSharedMemory.objMastertxtDictBaseZALVITRO[EquityCode] = new ScripMaster
            {
                ScripCode = EquityCode,
                ScripId = "TESTEQ",
                ScripName = "TEST EQUITY LTD",
                GroupName = "A",
                MarketLot = 50,
                TickSize = 5,
                Precision = 2,
                IsinCode = "INE000T01019",
            };
            // The derivative's minimum lot size is what GetMarketLot returns for it, as the string
            // "75".
            MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO[DerivativeCode] = new DerivativeMaster
            {
                ContractTokenNum = DerivativeCode,
                ScripId = "TESTEQ FUT",
                InstrumentName = "TESTEQ 30DEC2026 FUT",
                MinimumLotSize = 75,
                TickSize = 5,
                Precision = 2,
            };
        }

        [Fact]
        public void ScripsAreFoundByCodeAndByIdInTheirSegment()
        {
            Assert.Equal("TESTEQ", CommonFunctions.GetScripId(EquityCode, "ZALVITRO", "Equity"));
            // The id lookup ignores case: "testeq" finds TESTEQ.
            Assert.Equal(EquityCode, CommonFunctions.GetScripCode("testeq", Enumerations.Exchange.ZALVITRO, Enumerations.Segment.Equity));
            Assert.Equal(EquityCode, CommonFunctions.GetScripCodeFromScripID("TESTEQ"));
            Assert.Equal("Equity", CommonFunctions.GetSegmentID(EquityCode));
            Assert.Equal("Derivative", CommonFunctions.GetSegmentID(DerivativeCode));
            Assert.Equal("TESTEQ 30DEC2026 FUT", CommonFunctions.GetScripName(DerivativeCode, "ZALVITRO", "Derivative"));
            Assert.Equal("75", CommonFunctions.GetMarketLot(DerivativeCode));
            Assert.Equal("INE000T01019", CommonFunctions.GetISIN(EquityCode, "ZALVITRO", "Equity"));

            // The same ISIN on NSE makes the scrip listed on both exchanges.
            Assert.Equal("ZALVITRO", CommonFunctions.GetExchangeFromScripcode(EquityCode));
            // The NSE record is added only after the first exchange check, so the same lookup
            // first names one exchange and then "BOTH".
            MasterSharedMemory.objNseEquityMasterDictBaseZALVITRO[NseCode] = new NseEquityBase { ScripCode = NseCode, ScripId = "TESTEQ", ISIN = "INE000T01019" };
            Assert.Equal(NseCode, CommonFunctions.GetNSEScripCodeForZALVITROScripCode(EquityCode).Item1);
            Assert.Equal("BOTH", CommonFunctions.GetExchangeFromScripcode(EquityCode));

            // Unknown scrips give nothing rather than another scrip.
            Assert.Equal(string.Empty, CommonFunctions.GetScripId(990199, "ZALVITRO", "Equity"));
            Assert.Equal(0, CommonFunctions.GetScripCode("NOSUCH", Enumerations.Exchange.ZALVITRO, Enumerations.Segment.Equity));
            Assert.False(CommonFunctions.ValidScripOrNot(990199));
        }

        [Fact]
        public void QuantityMustBeWholeMarketLots()
        {
            string message = string.Empty, category = string.Empty;

            // The cases run in order: zero, a non-number, 120 (not a multiple of the lot 50), a
            // value too large, and finally 150, three lots, which passes and clears the message.
            Assert.False(Validations.ValidateQuantity1(EquityCode.ToString(), "0", ref message, ref category));
            Assert.Equal("Invalid Quantity - Too Small", message);
            Assert.False(Validations.ValidateQuantity1(EquityCode.ToString(), "12a", ref message, ref category));
            Assert.False(Validations.ValidateQuantity1(EquityCode.ToString(), "120", ref message, ref category));
            Assert.StartsWith("Invalid Quantity - Not a multiple of Market Lot", message);
            Assert.False(Validations.ValidateQuantity1(EquityCode.ToString(), "9999999990", ref message, ref category));
            Assert.Equal("Invalid Quantity - Too Large", message);

            Assert.True(Validations.ValidateQuantity1(EquityCode.ToString(), "150", ref message, ref category));
            Assert.Equal(string.Empty, message);

            // A revealed quantity may not exceed the total.
            Assert.False(Validations.VaildateRevealQuantity1(EquityCode.ToString(), "200", "150", ref message, ref category));
        }

        [Fact]
        public void RateMustBeInTickSizeAndPrecision()
        {
            string message = string.Empty, category = string.Empty;

            // 100.03 is off the 0.05 step and 100.005 has more decimals than precision 2 allows;
            // zero and a negative rate both fail.
            Assert.False(Validations.ValidatePrice1(EquityCode.ToString(), "100.03", ref message, ref category, 'R'));
            Assert.StartsWith("Invalid Rate - Not a multiple of Tick Size", message);
            Assert.False(Validations.ValidatePrice1(EquityCode.ToString(), "100.005", ref message, ref category, 'R'));
            Assert.False(Validations.ValidatePrice1(EquityCode.ToString(), "0", ref message, ref category, 'R'));
            Assert.Equal("Invalid Rate - Too Small", message);
            Assert.False(Validations.ValidatePrice1(EquityCode.ToString(), "-5", ref message, ref category, 'R'));

            Assert.True(Validations.ValidatePrice1(EquityCode.ToString(), "100.05", ref message, ref category, 'R'));
            // "Up" moves the rate one tick, so 100.05 plus 0.05 gives 100.10. GetValueInDecimal
            // scales by the precision: 123450 at 2 gives 1234.50, while zero gives "0" with no
            // decimals.
            Assert.Equal("100.10", CommonFunctions.RateKeyFunction("100.05", EquityCode, "Up"));
            Assert.Equal("1234.50", CommonFunctions.GetValueInDecimal(123450L, 2));
            Assert.Equal("0", CommonFunctions.GetValueInDecimal(0L, 2));
        }

        [Fact]
        public void OrdersAboveTheAvailableGrossLimitAreRefusedAndReleasedOnRejection()
        {
            // The table has four entries, and only the first, index 0 as passed to ValidateLimit,
            // carries a gross buy limit of 100,000.
            Limit.g_Limit = new[] { new LimitDetails { GrossBuyLimit = 100000 }, new LimitDetails(), new LimitDetails(), new LimitDetails() };
            OrderModel first = new OrderModel { ScripCode = EquityCode, Segment = "Equity", BuySellIndicator = "B", OriginalQty = 500, PendingQuantity = 500, Price = 12000, decimalPoint = 2 };
            OrderModel second = new OrderModel { ScripCode = EquityCode, Segment = "Equity", BuySellIndicator = "B", OriginalQty = 500, PendingQuantity = 500, Price = 12000, decimalPoint = 2 };

            // 500 × 120.00 = 60,000 fits the 100,000 limit and is then charged.
            Assert.True(CommonFunctions.ValidateLimit("ZALVITRO", 0, Limit.ORDAUD, "Equity", first));
            // After the ORDAUD check and this LIMITVIOLATE call, the available buy limit stands at
            // 40,000: the 100,000 less the first order's 60,000.
            CommonFunctions.ValidateLimit("ZALVITRO", 0, Limit.LIMITVIOLATE, "Equity", first);
            Assert.Equal(40000, Limit.g_Limit[0].AvailGrossBuyLimit);

            // A second 60,000 does not fit the 40,000 left.
            Assert.False(CommonFunctions.ValidateLimit("ZALVITRO", 0, Limit.ORDAUD, "Equity", second));
            // A refusal writes its reason into the order's ReplyText.
            Assert.Contains("Gross buy limit exceeded", second.ReplyText);

            // The exchange rejects the first order: its value is available again.
            CommonFunctions.ValidateLimit("ZALVITRO", 0, Limit.REJECTED, "Equity", first);
            // REJECTED gives back the first order's 60,000, so the second order, refused before,
            // now passes the same check.
            Assert.Equal(100000, Limit.g_Limit[0].AvailGrossBuyLimit);
            Assert.True(CommonFunctions.ValidateLimit("ZALVITRO", 0, Limit.ORDAUD, "Equity", second));
        }

        [Fact]
        public void MessageTagsCarryTheirSplitAndSlicingRun()
        {
            // The split id 1205 is kept inside the tag, and each call gives a new tag. A tag that
            // holds no split, such as 12345, yields 0.
            int tag = CommonFunctions.CreateSplitOrderMessageTagMemory(1205);
            Assert.Equal(1205, CommonFunctions.GetSplitID(tag));
            Assert.NotEqual(tag, CommonFunctions.CreateSplitOrderMessageTagMemory(1205));
            Assert.Equal(0, CommonFunctions.GetSplitID(12345));

            // A downloaded tag of the split moves the sequence past it, so tags are not reused.
            CommonFunctions.SyncInstitutionMessageTagMemory(CommonFunctions.InstitutionTagBase + 1206 * 1000 + 500);
            // Tags have the form InstitutionTagBase + split × 1000 + sequence, so after base +
            // 1,206,500 the next tag for split 1206 is base + 1,206,501.
            Assert.Equal(CommonFunctions.InstitutionTagBase + 1206 * 1000 + 501, CommonFunctions.CreateSplitOrderMessageTagMemory(1206));

            // A slice tag carries both the run from GetSliceSquence and the number 10 that run was
            // made from, and no split id.
            int run = CommonFunctions.GetSliceSquence(10);
            int sliceTag = CommonFunctions.CreateOrUpdateSliceOrderMemory(run);
            Assert.Equal(run, CommonFunctions.GenerateSliceSequence(sliceTag));
            Assert.Equal(10, CommonFunctions.GenerateSliceID(sliceTag));
            Assert.Equal(0, CommonFunctions.GetSplitID(sliceTag));
        }
    }
}
