/*
 * Declares a public OrderBoltController that derives from BaseController and adds no members.
 */
using System.Xml.XPath;
using CryptoMessage;
using System.Runtime.ExceptionServices;
using System.Data.OleDb;
using CommonFrontEnd.Constants;

namespace CommonFrontEnd.Controller.Order
{
    public class OrderBoltController : BaseController
    {
    }
}
