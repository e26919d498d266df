using System;
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.Trade;
using CommonFrontEnd.Processor.Trade;

namespace CommonFrontEnd.ViewModel
{
    public partial class MainWindowVM
    {
        /// <summary>
        /// Asks the trading server for the day's trades: the trader's own (1095), or all traders' for
        /// an admin (50004).
        /// </summary>
        public static void SendTradeRequest()
        {
            try
            {
                TradeRequest request = new TradeRequest();
                request.Hour = "0";
                request.Minute = "0";
                request.Second = "0";
                request.Filler = "";
                if (UtilityLoginDetails.GETInstance.Role?.ToLower() == "admin")
                    new TradeRequestProcessor(new AdminTradePersonalDownload()).ProcessRequest(request, 50004);
                else
                    new TradeRequestProcessor(new TraderTradePersonalDownload()).ProcessRequest(request, 1095);
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
    }
}
