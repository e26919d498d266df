using CommonFrontEnd.Global;
using CommonFrontEnd.Model.Auction;
using CommonFrontEnd.ViewModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;

namespace CommonFrontEnd.Common
{
    /// <summary>
    /// Auction offers: window titles, rates, offers built from window fields and the offer files
    /// of the auction batch window.
    /// </summary>
    public static partial class CommonFunctions
    {
        /// <summary>Offers read from the last auction file without errors (created on first use).</summary>
        public static ObservableCollection<AuctionOrderModel> SuccessAuctionCollection
        {
            get { return _successAuctionCollection ?? (_successAuctionCollection = new ObservableCollection<AuctionOrderModel>()); }
            set { _successAuctionCollection = value; }
        }
        private static ObservableCollection<AuctionOrderModel> _successAuctionCollection;
        /// <summary>Rows read from the last batch file without errors.</summary>
        public static List<object> SuccessCollection = new List<object>();

        /// <summary>Title of an auction window with the logged-on member and trader.</summary>
        public static string Prepare_Auction_Window_Headers(string title)
        {
            return string.Format("{0} - Member : {1} Trader : {2}", (title ?? string.Empty).Trim(),
                UtilityLoginDetails.GETInstance.MemberId, UtilityLoginDetails.GETInstance.TraderId);
        }

        /// <summary>
        /// The rate one auction tick up or down (the auction's tick, else the scrip's), not below
        /// one tick; a rate that is not a number is returned as it is.
        /// </summary>
        public static string AuctionRateKeyFunction(string rate, long scripCode, string direction)
        {
            if (!decimal.TryParse(rate?.Trim(), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out decimal value))
                return rate;
            long tickPaise = MainWindowVM.AuctionMaster.TryGetValue((int)scripCode, out AuctionScripMasterModel auction) && auction.Tick_s > 0
                ? auction.Tick_s : GetTickSizeRate(scripCode, 5);
            decimal tick = tickPaise / 100m;
            if (string.Equals(direction, "Up", StringComparison.OrdinalIgnoreCase))
                value += tick;
            else if (string.Equals(direction, "Down", StringComparison.OrdinalIgnoreCase))
                value = Math.Max(tick, value - tick);
            return FormatDecimal(value, 2);
        }

        /// <summary>
        /// Fills an auction (sell) offer from the window fields: scrip, quantity, the rate in
        /// rupees (kept as text with two decimals and in paise) and the client.
        /// </summary>
        public static void AuctionModelCreation(string scripCode, string scripId, string segment, string quantity, string rate, string clientId, ref AuctionOrderModel order)
        {
            if (order == null)
                order = new AuctionOrderModel();
            int.TryParse(scripCode?.Trim(), out int code);
            order.ScripCode_l = code;
            order.ScripCodeID = string.IsNullOrEmpty(scripId) && MainWindowVM.AuctionMaster.TryGetValue(code, out AuctionScripMasterModel auction) ? auction.ScripId_ca : scripId;
            order.ScripId_ca = order.ScripCodeID;
            order.Segment = segment;
            order.SegmentFlag = SegmentFlag(Enumerations.Segment.Equity.ToString());
            order.Exchange = Enumerations.Exchange.ZALVITRO.ToString();
            int.TryParse(quantity?.Trim(), out int qty);
            order.OfferQty_l = qty;
            if (decimal.TryParse(rate?.Trim(), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out decimal price))
            {
                order.OfferRate_s = FormatDecimal(price, 2);
                order.OfferRate_l = (int)Math.Round(price * 100);
            }
            order.ClientId_ca = clientId?.Trim().ToUpper();
            order.BuySellIndicator = Enumerations.Order.BuySellFlag.S.ToString();
            order.decimalPoint = 2;
        }

        /// <summary>
        /// Reads an auction offer file (lines "scrip code|quantity|rate|client|", the rate in
        /// paise or with a decimal point). Good lines come back as offers (also kept in
        /// SuccessAuctionCollection); bad ones go to ErrorCollection with their line number.
        /// </summary>
        public static IEnumerable<AuctionOrderModel> ReadAuctionFile(string windowName, StreamReader reader)
        {
            SuccessAuctionCollection = new ObservableCollection<AuctionOrderModel>();
            ErrorCollection.Clear();
            TotalErrorCount = 0;
            TotalWarningCount = 0;
            if (reader == null)
                return SuccessAuctionCollection;
            using (reader)
            {
                string line;
                int lineNo = 0;
                while ((line = reader.ReadLine()) != null)
                {
                    lineNo++;
                    if (string.IsNullOrWhiteSpace(line))
                        continue;
                    string[] fields = line.Split('|');
                    string error = null;
                    int scripCode = 0, quantity = 0;
                    decimal rupees = 0;
                    if (fields.Length < 4)
                        error = "Invalid number of fields";
                    else if (!int.TryParse(fields[0].Trim(), out scripCode) || scripCode <= 0)
                        error = "Invalid Scrip Code";
                    else if (!int.TryParse(fields[1].Trim(), out quantity) || quantity <= 0)
                        error = "Invalid Quantity";
                    else if (!decimal.TryParse(fields[2].Trim(), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out rupees) || rupees <= 0)
                        error = "Invalid Rate";
                    else if (string.IsNullOrWhiteSpace(fields[3]))
                        error = "Invalid Client ID";
                    if (error != null)
                    {
                        ErrorCollection.Add(lineNo + " : " + error + " : " + line);
                        TotalErrorCount++;
                        continue;
                    }
                    if (!fields[2].Contains("."))
                        rupees = rupees / 100m;
                    AuctionOrderModel order = new AuctionOrderModel();
                    AuctionModelCreation(scripCode.ToString(), null, Enumerations.Segment.Equity.ToString(), quantity.ToString(), rupees.ToString(CultureInfo.InvariantCulture), fields[3], ref order);
                    order.BatchKey = string.Format("{0}_{1}", scripCode, lineNo);
                    order.BatchLTPS = DisplayBatchLTPClosePrice(scripCode, 2);
                    SuccessAuctionCollection.Add(order);
                }
            }
            return SuccessAuctionCollection;
        }
    }
}
