/*
 * Internal enum of trade processing kinds: four admin values and four trader values in matching
 * order, followed by two that update order memory.
 */
namespace CommonFrontEnd.Processor.Trade
{
    internal enum TradeType
    {
        AdminTradePersonalDownload,
        AdminProcessOfflineTrade,
        AdminProcessOnlineTrade,
        AdminTradeEndOfDownload,

        TraderTradePersonalDownload,
        TraderProcessOfflineTrade,
        TraderProcessOnlineTrade,
        TraderTradeEndOfDownload,

        UpdateOrderMemoryOnlineTrade,
        UpdateOrderMemoryOfflineTrade
    }
}
