/*
 * Declares a public type whose only member is an empty parameterless constructor, so creating one
 * holds no state and has no effect.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.ViewModel;
using System.Linq.Expressions;
using System.Net.Sockets;

namespace CommonFrontEnd.Processor.Trade
{
  public  class TradeBowProcessor
    {
        public TradeBowProcessor()
        {
        }
    }

    }
