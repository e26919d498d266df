/*
 * Declares public TradeBowController, a memberless class deriving directly from object.
 */
using System.Xml.XPath;
using CryptoMessage;
using System.Runtime.ExceptionServices;
using System.Data.OleDb;
using CommonFrontEnd.Constants;

namespace CommonFrontEnd.Controller.Trade
{
    public class TradeBowController
    {
    }
}
