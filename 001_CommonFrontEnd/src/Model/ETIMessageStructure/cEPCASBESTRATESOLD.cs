/*
 * Carries one price point with the buy side and sell side together: a rate, three yield figures, a
 * quantity and a bid count for each side. The accessors pass values straight through with no
 * validation, so a zero may be either a real zero or a value that was never set.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    using CommonFrontEnd.Model.ETIMessageStructure;

    public class cEPCASBESTRATESOLD
	{
		/// <summary>
		/// The buy fields mirror the sell fields below member for member. Rates are int while
		/// yields, quantities and counts are long, so both sides must be mapped with the same
		/// widths.
		/// </summary>
		private int _buyRate_l;
		private long _buyYTM_l;
		private long _buyYTC_l;
		private long _buyYTP_l;
		private long _buyQty_l;
		private long _noOfBidBuy_l;
		private int _sellRate_l;
		private long _sellYTM_l;
		private long _sellYTC_l;
		private long _sellYTP_l;
		private long _sellQty_l;
		private long _noOfBidSell_l;

		public int BuyRate_l
		{
			get
			{
				return _buyRate_l;
			}
			set
			{
				_buyRate_l = value;
			}
		}

		public long BuyYTM_l
		{
			get
			{
				return _buyYTM_l;
			}
			set
			{
				_buyYTM_l = value;
			}
		}

		public long BuyYTC_l
		{
			get
			{
				return _buyYTC_l;
			}
			set
			{
				_buyYTC_l = value;
			}
		}

		public long BuyYTP_l
		{
			get
			{
				return _buyYTP_l;
			}
			set
			{
				_buyYTP_l = value;
			}
		}

		public long BuyQty_l
		{
			get
			{
				return _buyQty_l;
			}
			set
			{
				_buyQty_l = value;
			}
		}

		public long NoOfBidBuy_l
		{
			get
			{
				return _noOfBidBuy_l;
			}
			set
			{
				_noOfBidBuy_l = value;
			}
		}

		public int SellRate_l
		{
			get
			{
				return _sellRate_l;
			}
			set
			{
				_sellRate_l = value;
			}
		}

		public long SellYTM_l
		{
			get
			{
				return _sellYTM_l;
			}
			set
			{
				_sellYTM_l = value;
			}
		}

		public long SellYTC_l
		{
			get
			{
				return _sellYTC_l;
			}
			set
			{
				_sellYTC_l = value;
			}
		}

		public long SellYTP_l
		{
			get
			{
				return _sellYTP_l;
			}
			set
			{
				_sellYTP_l = value;
			}
		}

		public long SellQty_l
		{
			get
			{
				return _sellQty_l;
			}
			set
			{
				_sellQty_l = value;
			}
		}

		public long NoOfBidSell_l
		{
			get
			{
				return _noOfBidSell_l;
			}
			set
			{
				_noOfBidSell_l = value;
			}
		}
	}
}
