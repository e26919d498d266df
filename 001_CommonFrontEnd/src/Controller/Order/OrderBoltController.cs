using System.Xml.XPath;
using CryptoMessage;
using BowUIUtilities.Utilities;
using System.Runtime.ExceptionServices;
using System.Data.OleDb;
using CommonFrontEnd.Constants;
using CommonFrontEnd.Entity;

namespace CommonFrontEnd.Controller.Order
{
    /// <summary>
    /// Adds no members; everything it offers comes from BaseController.
    /// </summary>
    public class OrderBoltController : BaseController
    {
    }
}
