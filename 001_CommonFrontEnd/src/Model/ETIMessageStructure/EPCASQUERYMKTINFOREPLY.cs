/*
 * Holds one reply to a market-information query as plain fields. These cover identifiers, the
 * day's open, high, low and close rates, traded totals, limit prices, cancellation counts, the
 * parts of the last-trade time and a list of price-point groups. Every property is a direct
 * get/set over its backing field, with no validation, conversion or change notification, so
 * whatever fills the object decides all scaling and units. The type derives from EBaseRequest, so
 * it can be passed wherever that base type is expected. Numeric fields start at zero, and string
 * and list fields start at null until assigned.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
	using System.Collections.Generic;
	using CommonFrontEnd.Model.ETIMessageStructure;

	public class EPCASQUERYMKTINFOREPLY : EBaseRequest
	{
		/// <summary>
		/// The suffix on a name does not fix its width. ReplyCode_s and NoOfRecs_s are int while
		/// MarketType_s and SessionNo_s are short, and some _l fields are int while others are
		/// long. Go by the declared type when mapping these to or from any byte layout.
		/// </summary>
		private int _replyCode_s;
		private int _noOfRecs_s;
		private int _scripCode_l;
		/// <summary>
		/// Rates here are whole-number ints and the class applies no decimal scaling, so any
		/// divisor that turns them into prices belongs to the code that reads them.
		/// </summary>
		private int _openRate_l;
		private int _closeRate_l;
		private int _highRate_l;
		private int _lowRate_l;
		private int _noOfTrades_l;
		/// <summary>
		/// Volume, value and quantity totals are long, which gives them a range beyond the int
		/// ceiling of 2,147,483,647 that the rate fields are held to.
		/// </summary>
		private long _tradedVolume_l;
		private long _tradedValue_l;
		private long _ltradeQty_l;
		private int _ltradeRate_l;
		private int _yTM_l;
		private int _yTC_l;
		private int _yTP_l;
		private int _todayClose_l;
		private int _blockDealRefRate_l;
		private int _indicativeEPrice_l;
		private long _indicativeEQty_l;
		/// <summary>
		/// DataGenerationTime_ll is kept as a raw long and nothing here converts it to a date or
		/// time, so its epoch and unit come from whoever fills it.
		/// </summary>
		private long _dataGenerationTime_ll;
		private long _totBuyQty_l;
		private long _totSellQty_l;
		/// <summary>
		/// These code fields are held as strings, so a reader cannot assume they are exactly one
		/// character long. They are null when the reply did not set them.
		/// </summary>
		private string _unit_c;
		private string _trend_c;
		private string _sunFlag_c;
		private string _alNnFlag_c;
		private int _lowerCktLimit_l;
		private int _upperCktLimit_l;
		private int _lowerLimitExecutionPrice_l;
		private int _upperLimitExecutionPrice_l;
		private long _cancelledBuyQty_l;
		private long _cancelledBuyOrders_l;
		private long _cancelledSellQty_l;
		private long _cancelledSellOrders_l;
		private int _weightedAvg_l;
		private short _marketType_s;
		private short _sessionNo_s;
		/// <summary>
		/// The last-trade time is split over four separate strings and the class never combines
		/// them. A caller that needs a time must join and parse the parts itself and handle any of
		/// them being null.
		/// </summary>
		private string _lTPHour_c;
		private string _lTPMinute_c;
		private string _lTPSecond_c;
		private string _lTPMilliSecond_ca;
		private string _reservedField4_ca;
		private short _reservedField5_s;
		private short _noOfPricePoint_s;
		/// <summary>
		/// This field has no initializer, so it stays null until the setter is called. Enumerating
		/// it without a null check throws a NullReferenceException on a reply that carried no
		/// groups.
		/// </summary>
		private IList<object> _lstPCASBESTRATESOLDGrp;

		public int ReplyCode_s
		{
			get
			{
				return _replyCode_s;
			}
			set
			{
				_replyCode_s = value;
			}
		}

		public int NoOfRecs_s
		{
			get
			{
				return _noOfRecs_s;
			}
			set
			{
				_noOfRecs_s = value;
			}
		}

		public int ScripCode_l
		{
			get
			{
				return _scripCode_l;
			}
			set
			{
				_scripCode_l = value;
			}
		}

		public int OpenRate_l
		{
			get
			{
				return _openRate_l;
			}
			set
			{
				_openRate_l = value;
			}
		}

		public int CloseRate_l
		{
			get
			{
				return _closeRate_l;
			}
			set
			{
				_closeRate_l = value;
			}
		}

		public int HighRate_l
		{
			get
			{
				return _highRate_l;
			}
			set
			{
				_highRate_l = value;
			}
		}

		public int LowRate_l
		{
			get
			{
				return _lowRate_l;
			}
			set
			{
				_lowRate_l = value;
			}
		}

		public int NoOfTrades_l
		{
			get
			{
				return _noOfTrades_l;
			}
			set
			{
				_noOfTrades_l = value;
			}
		}

		public long TradedVolume_l
		{
			get
			{
				return _tradedVolume_l;
			}
			set
			{
				_tradedVolume_l = value;
			}
		}

		public long TradedValue_l
		{
			get
			{
				return _tradedValue_l;
			}
			set
			{
				_tradedValue_l = value;
			}
		}

		public long LtradeQty_l
		{
			get
			{
				return _ltradeQty_l;
			}
			set
			{
				_ltradeQty_l = value;
			}
		}

		public int LtradeRate_l
		{
			get
			{
				return _ltradeRate_l;
			}
			set
			{
				_ltradeRate_l = value;
			}
		}

		public int YTM_l
		{
			get
			{
				return _yTM_l;
			}
			set
			{
				_yTM_l = value;
			}
		}

		public int YTC_l
		{
			get
			{
				return _yTC_l;
			}
			set
			{
				_yTC_l = value;
			}
		}

		public int YTP_l
		{
			get
			{
				return _yTP_l;
			}
			set
			{
				_yTP_l = value;
			}
		}

		public int TodayClose_l
		{
			get
			{
				return _todayClose_l;
			}
			set
			{
				_todayClose_l = value;
			}
		}

		public int BlockDealRefRate_l
		{
			get
			{
				return _blockDealRefRate_l;
			}
			set
			{
				_blockDealRefRate_l = value;
			}
		}

		public int IndicativeEPrice_l
		{
			get
			{
				return _indicativeEPrice_l;
			}
			set
			{
				_indicativeEPrice_l = value;
			}
		}

		public long IndicativeEQty_l
		{
			get
			{
				return _indicativeEQty_l;
			}
			set
			{
				_indicativeEQty_l = value;
			}
		}

		public long DataGenerationTime_ll
		{
			get
			{
				return _dataGenerationTime_ll;
			}
			set
			{
				_dataGenerationTime_ll = value;
			}
		}

		public long TotBuyQty_l
		{
			get
			{
				return _totBuyQty_l;
			}
			set
			{
				_totBuyQty_l = value;
			}
		}

		public long TotSellQty_l
		{
			get
			{
				return _totSellQty_l;
			}
			set
			{
				_totSellQty_l = value;
			}
		}

		public string Unit_c
		{
			get
			{
				return _unit_c;
			}
			set
			{
				_unit_c = value;
			}
		}

		public string Trend_c
		{
			get
			{
				return _trend_c;
			}
			set
			{
				_trend_c = value;
			}
		}

		public string SunFlag_c
		{
			get
			{
				return _sunFlag_c;
			}
			set
			{
				_sunFlag_c = value;
			}
		}

		public string AlNnFlag_c
		{
			get
			{
				return _alNnFlag_c;
			}
			set
			{
				_alNnFlag_c = value;
			}
		}

		public int LowerCktLimit_l
		{
			get
			{
				return _lowerCktLimit_l;
			}
			set
			{
				_lowerCktLimit_l = value;
			}
		}

		public int UpperCktLimit_l
		{
			get
			{
				return _upperCktLimit_l;
			}
			set
			{
				_upperCktLimit_l = value;
			}
		}

		public int LowerLimitExecutionPrice_l
		{
			get
			{
				return _lowerLimitExecutionPrice_l;
			}
			set
			{
				_lowerLimitExecutionPrice_l = value;
			}
		}

		public int UpperLimitExecutionPrice_l
		{
			get
			{
				return _upperLimitExecutionPrice_l;
			}
			set
			{
				_upperLimitExecutionPrice_l = value;
			}
		}

		public long CancelledBuyQty_l
		{
			get
			{
				return _cancelledBuyQty_l;
			}
			set
			{
				_cancelledBuyQty_l = value;
			}
		}

		public long CancelledBuyOrders_l
		{
			get
			{
				return _cancelledBuyOrders_l;
			}
			set
			{
				_cancelledBuyOrders_l = value;
			}
		}

		public long CancelledSellQty_l
		{
			get
			{
				return _cancelledSellQty_l;
			}
			set
			{
				_cancelledSellQty_l = value;
			}
		}

		public long CancelledSellOrders_l
		{
			get
			{
				return _cancelledSellOrders_l;
			}
			set
			{
				_cancelledSellOrders_l = value;
			}
		}

		public int WeightedAvg_l
		{
			get
			{
				return _weightedAvg_l;
			}
			set
			{
				_weightedAvg_l = value;
			}
		}

		public short MarketType_s
		{
			get
			{
				return _marketType_s;
			}
			set
			{
				_marketType_s = value;
			}
		}

		public short SessionNo_s
		{
			get
			{
				return _sessionNo_s;
			}
			set
			{
				_sessionNo_s = value;
			}
		}

		public string LTPHour_c
		{
			get
			{
				return _lTPHour_c;
			}
			set
			{
				_lTPHour_c = value;
			}
		}

		public string LTPMinute_c
		{
			get
			{
				return _lTPMinute_c;
			}
			set
			{
				_lTPMinute_c = value;
			}
		}

		public string LTPSecond_c
		{
			get
			{
				return _lTPSecond_c;
			}
			set
			{
				_lTPSecond_c = value;
			}
		}

		public string LTPMilliSecond_ca
		{
			get
			{
				return _lTPMilliSecond_ca;
			}
			set
			{
				_lTPMilliSecond_ca = value;
			}
		}

		public string ReservedField4_ca
		{
			get
			{
				return _reservedField4_ca;
			}
			set
			{
				_reservedField4_ca = value;
			}
		}

		public short ReservedField5_s
		{
			get
			{
				return _reservedField5_s;
			}
			set
			{
				_reservedField5_s = value;
			}
		}

		/// <summary>
		/// NoOfPricePoint_s is a plain short. Its setter neither resizes nor checks
		/// lstPCASBESTRATESOLDGrp, so a mismatch between the stated count and the list's Count is
		/// not detected here.
		/// </summary>
		public short NoOfPricePoint_s
		{
			get
			{
				return _noOfPricePoint_s;
			}
			set
			{
				_noOfPricePoint_s = value;
			}
		}

		/// <summary>
		/// Elements are typed as object, so each consumer must cast every entry to the row type it
		/// expects before reading fields from it.
		/// </summary>
		public IList<object> lstPCASBESTRATESOLDGrp
		{
			get
			{
				return _lstPCASBESTRATESOLDGrp;
			}
			set
			{
				_lstPCASBESTRATESOLDGrp = value;
			}
		}
	}
}
