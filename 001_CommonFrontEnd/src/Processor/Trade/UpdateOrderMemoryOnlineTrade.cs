using CommonFrontEnd.Common;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Trade;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View.Institution;
using CommonFrontEnd.View.TradeTicker;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Institution;
using CommonFrontEnd.ViewModel.TradeTicker;
using System.Windows;
using static CommonFrontEnd.Common.Enumerations;

namespace CommonFrontEnd.Processor.Trade
{
    /// <summary>
    /// Declares the processor contracts with no members of its own, so everything comes from
    /// BaseProcessor.
    /// </summary>
    public class UpdateOrderMemoryOnlineTrade : BaseProcessor, IResponseProcessor
    {
    }
}
