/*
 * Holds quote data in two forms: display text such as BuyRate and SellRate, and request fields
 * with long prices and quantities. None of its properties raises a change notification. Scode,
 * Hour, Minute and Second are static, so one value is shared by every instance, and assigning one
 * through any path changes it for all. DeepCopy produces a separate instance, so current values
 * and the Prev* values can be held in different objects.
 */
using CommonFrontEnd.ViewModel;
using Newtonsoft.Json;
using System;

namespace CommonFrontEnd.Model.Order
{
    public class QuoteEntryModel : BaseViewModel
    {
        #region Var Declaration

        public string ClientID { get; set; }
        public string CPcodeTxt { get; set; }
        public string ClientType { get; set; }
        public string SellPercentage { get; set; }
        public string BuyQty { get; set; }
        public string SellQty { get; set; }
        public string BuyRate { get; set; }
        /// <summary>
        /// BuyRate_long and BuyPrice_l are separate from the text BuyRate, and SellRate_long and
        /// SellPrice_l from SellRate; nothing here converts between them.
        /// </summary>
        public long BuyRate_long { get; set; }
        public string SellRate { get; set; }
        public long SellRate_long { get; set; }
        public string ScripCode { get; set; }
        public string ScripID { get; set; }

        public int QuoteId { get; set; }

        public string ExectueBuyQty { get; set; }

        public string ExectueSellQty { get; set; }

        public string TimeStamp { get; set; }
        /// <summary>
        /// Static: shared across all instances and threads, and not part of any single quote.
        /// </summary>
        public static String Scode { get; set; }

        #endregion

        #region for Quote Entry request 

        public static String Hour { get; set; }
        public static String Minute { get; set; }
        public static String Second { get; set; }   
        
        public long MsgType_l { get; set; }
        public int OrderReferencetag_ll { get; set; }
        public long ProductID_l { get; set; }
        public long LocationId_ll { get; set; }
        public short CAClass_s { get; set; }
        public string ClientId_ca { get; set; }
        public int Filler { get; set; }
        public short MMOrderSize_s { get; set; }
        public short NoofEntries_s { get; set; }
        public long ScripCode_l { get; set; }
        public int MsgTag_l { get; set; }
        public long Filler_l { get; set; }
        public long BuyPrice_l { get; set; }
        public long SellPrice_l { get; set; }
        public long BuyQty_l { get; set; }
        public long SellQty_l { get; set; }

        // Auto RMS Exceute
        public string QuoteType { get; set; }
        public string RejectedReason { get; set; }
        public string AUDflag { get; set; }
        public long TransactionTag { get; set; }

        public string AvgBuyRate { get; set; }
        public string AvgSellRate { get; set; }

        public string Segment { get; set; }
        #endregion

        #region Copy for holding old reference

        public long PrevBuyPrice_l { get; set; }
        public long PrevSellPrice_l { get; set; }
        public long PrevBuyQty_l { get; set; }
        public long PrevSellQty_l { get; set; }

        /// <summary>
        /// Copies through a Json.NET round trip: public instance properties with setters carry
        /// over, static ones such as Scode and Hour are not serialized and stay shared, and the
        /// result is a new object unconnected to this one.
        /// </summary>
        public QuoteEntryModel DeepCopy()
        {
            var json = JsonConvert.SerializeObject(this);
            return JsonConvert.DeserializeObject<QuoteEntryModel>(json);
        }
        #endregion
    }
}
