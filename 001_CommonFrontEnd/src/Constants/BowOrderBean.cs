/*
 * Parses one '|'-delimited order message into 70 private fields, and separately publishes public
 * static key strings that name order attributes. setMessageForClient splits the message and
 * converts each part by a fixed index, from id at part 0 through rowState at part 69, in the same
 * order as the field declarations. Number-like parts become long, three parts become DateTime and
 * the rest stay strings. The key strings play no part in parsing, and getMessageForClient reads
 * none of the fields.
 */
namespace CommonFrontEnd.Constants
{
	/// <summary>
	/// A new instance holds 0 in every long, null in every string and DateTime.MinValue in each
	/// DateTime until setMessageForClient runs. No member of the class returns any of the parsed
	/// values.
	/// </summary>
	public class BowOrderBean
	{
		/// <summary>
		/// Each f_ member maps an attribute to a key string. Most keys carry an OE prefix, while
		/// f_AuctionId, f_BlockDeal, f_DeptSegment, f_NegotiatingClients, f_Identifier and
		/// f_BackOfficeId do not. Several keys, such as f_TableName, f_Direction and f_Source, have
		/// no matching private field in this class.
		/// </summary>
		public static string f_Id = "OEID";
		public static string f_TableName = "OETableName";
		public static string f_Direction = "OEDirection";
		public static string f_Source = "OESource";
		public static string f_Destination = "OEDestination";
		public static string f_Market = "OEMarket";
		public static string f_Segment = "OESegment";
		public static string f_NseToken = "OENSEToken";
		/// <summary>
		/// The member name and its key string differ, so any lookup by this key must use the string
		/// value, not text built from the member name.
		/// </summary>
		public static string f_ZalvitroToken = "OEBSEToken";
		public static string f_Token = "OEToken";
		public static string f_IsIn = "OEISIN";
		public static string f_InstrumentType = "OEInstrumentType";
		public static string f_Symbol = "OESymbol";
		public static string f_Name = "OENAME";
		public static string f_Series = "OESeries";
		public static string f_Group = "OEGroup";
		public static string f_ExpiryDate = "OEExpiryDate";
		public static string f_StrikePrice = "OEStrikePrice";
		public static string f_OptionType = "OEOptionType";
		public static string f_MessageType = "OEMessageType";
		public static string f_Type = "OEType";
		public static string f_TimeStamp = "OETimestamp";
		public static string f_LogTime = "OELogTime";
		public static string f_AlphaChar = "OEAlphaChar";
		public static string f_TransactionCode = "OETransactionCode";
		public static string f_ErrorCode = "OEErrorCode";
		public static string f_TimeStamp1 = "OETimestamp1";
		public static string f_TimeStamp2 = "OETimestamp2";
		public static string f_UsId = "OEUSID";
		public static string f_UsLoginId = "OEUSLOGINID";
		public static string f_SubmitStatus = "OESubmitStatus";
		public static string f_OrderNumber = "OEOrderNumber";
		public static string f_BookType = "OEBookType";
		public static string f_BuySellIndicator = "OEBuySellIndicator";
		public static string f_Volume = "OEVolume";
		public static string f_VolumeRemaining = "OEVolumeRemaining";
		public static string f_DisclosedVolume = "OEDisclosedVolume";
		public static string f_DisclosedVolumeRemaining = "OEDisclosedVolumeRemaining";
		public static string f_MinimumVolume = "OEMinimumVolume";
		public static string f_VolumeFilledToday = "OEVolumeFilledToday";
		public static string f_Price = "OEPrice";
		public static string f_TriggerPrice = "OETriggerPrice";
		public static string f_ProfitTriggerPrice = "OEProfitTriggerPrice";
		public static string f_StopLossTriggerPrice = "OEStopLossTriggerPrice";
		public static string f_Flags = "OEFlags";
		public static string f_Broker = "OEBroker";
		public static string f_TraderId = "OETraderId";
		public static string f_BranchId = "OEBranchId";
		public static string f_Remarks = "OERemarks";
		public static string f_EntryDateTime = "OEEntryDateTime";
		public static string f_LastModifiedDateTime = "OELastModifiedDateTime";
		public static string f_ParticipantType = "OEParticipantType";
		public static string f_CompetitorPeriod = "OECompetitorPeriod";
		public static string f_SolicitorPeriod = "OESolicitorPeriod";
		public static string f_ModifiedCancelledBy = "OEModifiedCancelledBy";
		public static string f_ReasonCode = "OEReasonCode";
		public static string f_AuctionNumber = "OEAuctionNumber";
		public static string f_CounterPartyBroker = "OECounterPartyBroker";
		public static string f_SuspendedSecurity = "OESuspendedSecurity";
		public static string f_GoodTillDate = "OEGoodTillDate";
		public static string f_GoodTillTime = "OEGoodTillTime";
		public static string f_Settlor = "OESettlor";
		public static string f_ProClientIndicator = "OEProClientIndicator";
		public static string f_SettlementPeriod = "OESettlementPeriod";
		public static string f_CaLevel = "OECALevel";
		public static string f_OpenClose = "OEOpenClose";
		public static string f_CoverUnCover = "OECoverUnCover";
		public static string f_GiveUpFlag = "OEGiveUpFlag";
		public static string f_Purpose = "OEPurpose";
		public static string f_AdminUsId = "OEAdminUSID";
		public static string f_Reason = "OEReason";
		public static string f_Status = "OEStatus";
		public static string f_ExpectedApproverId = "OEExpectedApproverID";
		public static string f_ActualApproverId = "OEActualApproverId";
		public static string f_ApproverRemarks = "OEApproverRemarks";
		public static string f_IntuitionalClient = "OEIntuitionalClient";
		public static string f_SellDestination = "OESellDestination";
		public static string f_BuyDestination = "OEBuyDestination";
		public static string f_BuyPrice = "OEBuyPrice";
		public static string f_SellPrice = "OESellPrice";
		public static string f_CreatedBy = "OECreatedBy";
		public static string f_CreatedAt = "OECreatedAt";
		public static string f_LastUpdatedBy = "OELastUpdatedBy";
		public static string f_LastUpdatedAt = "OELastUpdatedAt";
		public static string f_Field1 = "OEFIELD1";
		public static string f_Field2 = "OEFIELD2";
		public static string f_Field3 = "OEFIELD3";
		public static string f_Field4 = "OEFIELD4";
		public static string f_RowState = "OEROWSTATE";
		public static string f_AuctionId = "auctionid";
		public static string f_BlockDeal = "BlockDeal";
		public static string f_AON = "OEAON";
		public static string f_SettlementType = "OESettlementType";
		public static string f_EstAccruedInterest = "OEEstAccruedInterest";
		public static string f_EstConsideration = "OEEstConsideration";
		public static string f_EstYieldToMaturity = "OEEstYieldToMaturity";
		public static string f_Value = "OEValue";
		public static string f_DisclosedValue = "OEDisclosedValue";
		public static string f_DeptSegment = "DeptSegment";
		public static string f_NegotiatingClients = "NegotiatingClients";
		public static string f_Category = "OECategory";
		public static string f_BackOfficeId = "USBackOfficeId";

		/// <summary>
		/// setMessageForClient does not consult this value; it reads parts 0 through 69 by fixed
		/// index.
		/// </summary>
		public static int NUMBER_OF_ORDER_PARAMETERS = 78;

		/// <summary>
		/// These keys follow the same scheme as those above the count. f_USBackOfficeId is the text
		/// of f_BackOfficeId with the OE prefix added.
		/// </summary>
		public static string f_Exchange = "OEExchange";
		public static string f_Identifier = "Identifier";
		public static string f_USBackOfficeId = "OEUSBackOfficeId";
		public static string f_AdminUSBackOfficeId = "OEAdminUSBackOfficeId";
		public static string f_ExpectedApproverLoginID = "OEExpectedApproverLoginID";
		public static string f_ActualApproverLoginId = "OEActualApproverLoginId";
		public static string f_OldVolume = "OEOldVolume";
		public static string f_OldPrice = "OEOldPrice";
		public static string f_ErrorMessage = "OEErrorMessage";
		public static string f_CreatedByLoginId = "OECreatedByLoginId";
		public static string f_LastUpdatedByLoginId = "OELastUpdatedByLoginId";

		/// <summary>
		/// Declared in the order of the message parts that fill them, from id at index 0 through
		/// rowState at 69. The mapping lives only in the explicit indexes in setMessageForClient,
		/// so reordering these declarations changes nothing, but inserting a part into the message
		/// shifts every later index.
		/// </summary>
		private long id;
		private long exchange;
		private long market;
		private long segment;
		private long nseToken;
		private long zalvitroToken;
		private long token;
		private string isIn;
		private string instrumentType;
		private string symbol;
		private string series;
		/// <summary>
		/// Date and time values here, except createdAt, lastUpdatedAt and field2, are held as long,
		/// so their parts must be integer text and not formatted dates.
		/// </summary>
		private long expiryDate;
		private long strikePrice;
		private string optionType;
		private long logTime;
		private long transactionCode;
		private long errorCode;
		private long usId;
		private string usLoginId;
		private long submitStatus;
		private long orderNumber;
		private long bookType;
		private long buySellIndicator;
		private long volume;
		private long volumeRemaining;
		private long disclosedVolume;
		private long disclosedVolumeRemaining;
		private long minimumVolume;
		private long volumeFilledToday;
		/// <summary>
		/// Prices are long, so a part such as 101.50 throws FormatException instead of being
		/// rounded.
		/// </summary>
		private long price;
        private long triggerPrice;
		private long flags;
		private string broker;
		private long traderId;
		private long branchId;
		private string remarks;
		private long entryDateTime;
		private long lastModifiedDateTime;
		private string participantType;
		private long competitorPeriod;
		private long solicitorPeriod;
		private string modifiedCancelledBy;
		private long reasonCode;
		private long auctionNumber;
		private string counterPartyBroker;
		private string suspendedSecurity;
		private long goodTillDate;
		private string settlor;
		private long proClientIndicator;
		private long settlementPeriod;
		private long caLevel;
		private string openClose;
		private string coverUnCover;
		private string giveUpFlag;
		private long purpose;
		private long adminUsId;
		private string reason;
		private long status;
		private long expectedApproverId;
		private long actualApproverId;
		private string approverRemarks;
		private long createdBy;
		private System.DateTime createdAt;
		private long lastUpdatedBy;
		private System.DateTime lastUpdatedAt;
		private long field1;
		private System.DateTime field2;
		private string field3;
		private string field4;
		private long rowState;

		/// <summary>
		/// Returns an empty string whatever the fields hold; no parsed state is written out.
		/// </summary>
		public string getMessageForClient()
		{
			return "";
		}

		/// <summary>
		/// Overwrites the fields from pMessage in index order, and a null pMessage throws
		/// NullReferenceException at Split before any field changes. Each assignment takes effect
		/// at once. A conversion failure or a missing part at index k therefore throws after fields
		/// 0 to k-1 already hold the new values, and fields from k onward keep their old ones.
		/// Parts past index 69 are ignored.
		/// </summary>
		public void setMessageForClient(string pMessage)
		{
			// Split does no quoting or escaping. A '|' inside remarks (position 35) yields an
			// extra part, so entryDateTime at 36 reads the tail of remarks and every later field
			// shifts by one. An empty string still splits into one part, whose empty id fails to
			// convert at position 0.
			var a = pMessage.Split('|');
			// Convert.ToInt64 parses a string part with NumberStyles.Integer in the current
			// culture. Surrounding whitespace and a leading sign are accepted, so " -7 " gives -7,
			// while "7.0" throws FormatException and a value above long.MaxValue throws
			// OverflowException.
			this.id = System.Convert.ToInt64(a.GetValue(0));

			this.exchange = System.Convert.ToInt64(a.GetValue(1));

			this.market = System.Convert.ToInt64(a.GetValue(2));

			this.segment = System.Convert.ToInt64(a.GetValue(3));

			this.nseToken = System.Convert.ToInt64(a.GetValue(4));

			this.zalvitroToken = System.Convert.ToInt64(a.GetValue(5));

			this.token = System.Convert.ToInt64(a.GetValue(6));

			// String parts are kept as they are, with no trimming. An empty part yields an empty
			// string and never null, since Split returns only non-null parts.
			this.isIn = a.GetValue(7).ToString();

			this.instrumentType = a.GetValue(8).ToString();

			this.symbol = a.GetValue(9).ToString();

			this.series = a.GetValue(10).ToString();

			this.expiryDate = System.Convert.ToInt64(a.GetValue(11));

			this.strikePrice = System.Convert.ToInt64(a.GetValue(12));

			this.optionType = a.GetValue(13).ToString();

			this.logTime = System.Convert.ToInt64(a.GetValue(14));

			this.transactionCode = System.Convert.ToInt64(a.GetValue(15));

			this.errorCode = System.Convert.ToInt64(a.GetValue(16));

			this.usId = System.Convert.ToInt64(a.GetValue(17));

			this.usLoginId = a.GetValue(18).ToString();

			this.submitStatus = System.Convert.ToInt64(a.GetValue(19));

			this.orderNumber = System.Convert.ToInt64(a.GetValue(20));

			this.bookType = System.Convert.ToInt64(a.GetValue(21));

			this.buySellIndicator = System.Convert.ToInt64(a.GetValue(22));

			this.volume = System.Convert.ToInt64(a.GetValue(23));

			this.volumeRemaining = System.Convert.ToInt64(a.GetValue(24));

			this.disclosedVolume = System.Convert.ToInt64(a.GetValue(25));

			this.disclosedVolumeRemaining = System.Convert.ToInt64(a.GetValue(26));

			this.minimumVolume = System.Convert.ToInt64(a.GetValue(27));

			this.volumeFilledToday = System.Convert.ToInt64(a.GetValue(28));

			this.price = System.Convert.ToInt64(a.GetValue(29));

			this.triggerPrice = System.Convert.ToInt64(a.GetValue(30));

			this.flags = System.Convert.ToInt64(a.GetValue(31));

			this.broker = a.GetValue(32).ToString();

			this.traderId = System.Convert.ToInt64(a.GetValue(33));

			this.branchId = System.Convert.ToInt64(a.GetValue(34));

			this.remarks = a.GetValue(35).ToString();

			this.entryDateTime = System.Convert.ToInt64(a.GetValue(36));

			this.lastModifiedDateTime = System.Convert.ToInt64(a.GetValue(37));

			this.participantType = a.GetValue(38).ToString();

			this.competitorPeriod = System.Convert.ToInt64(a.GetValue(39));

			this.solicitorPeriod = System.Convert.ToInt64(a.GetValue(40));

			this.modifiedCancelledBy = a.GetValue(41).ToString();

			this.reasonCode = System.Convert.ToInt64(a.GetValue(42));

			this.auctionNumber = System.Convert.ToInt64(a.GetValue(43));

			this.counterPartyBroker = a.GetValue(44).ToString();

			this.suspendedSecurity = a.GetValue(45).ToString();

			this.goodTillDate = System.Convert.ToInt64(a.GetValue(46));

			this.settlor = a.GetValue(47).ToString();

			this.proClientIndicator = System.Convert.ToInt64(a.GetValue(48));

			this.settlementPeriod = System.Convert.ToInt64(a.GetValue(49));

			this.caLevel = System.Convert.ToInt64(a.GetValue(50));

			this.openClose = a.GetValue(51).ToString();

			this.coverUnCover = a.GetValue(52).ToString();

			this.giveUpFlag = a.GetValue(53).ToString();

			this.purpose = System.Convert.ToInt64(a.GetValue(54));

			this.adminUsId = System.Convert.ToInt64(a.GetValue(55));

			this.reason = a.GetValue(56).ToString();

			this.status = System.Convert.ToInt64(a.GetValue(57));

			this.expectedApproverId = System.Convert.ToInt64(a.GetValue(58));

			this.actualApproverId = System.Convert.ToInt64(a.GetValue(59));

			this.approverRemarks = a.GetValue(60).ToString();

			this.createdBy = System.Convert.ToInt64(a.GetValue(61));

			// Convert.ToDateTime parses the part with DateTime.Parse in the current culture. The
			// same text can give different dates, or throw FormatException, under different
			// regional settings, and an empty part throws.
			this.createdAt = System.Convert.ToDateTime(a.GetValue(62));

			this.lastUpdatedBy = System.Convert.ToInt64(a.GetValue(63));

			this.lastUpdatedAt = System.Convert.ToDateTime(a.GetValue(64));

			this.field1 = System.Convert.ToInt64(a.GetValue(65));

			// field2 is parsed the same way, so part 66 must also be date text that the current
			// culture accepts.
			this.field2 = System.Convert.ToDateTime(a.GetValue(66));

			this.field3 = a.GetValue(67).ToString();

			this.field4 = a.GetValue(68).ToString();

			// This is the highest index read, so a message needs at least 70 parts, which is 69
			// separators. With 69 parts, GetValue(69) throws IndexOutOfRangeException after every
			// other field has already been set.
			this.rowState = System.Convert.ToInt64(a.GetValue(69));
		}
	}
}
