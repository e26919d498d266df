/*
 * Exposes a SenderController, a BaseController subclass, created on the first read of the static
 * GetInstance property. The class has no other members.
 */
using BroadcastHelper;
using System.Xml.XPath;
using CryptoMessage;
using System.Runtime.ExceptionServices;
using System.Data.OleDb;
using CommonFrontEnd.Controller.Trade;
using CommonFrontEnd.Controller.Order;
using CommonFrontEnd.Constants;
using Newtonsoft.Json;

namespace CommonFrontEnd.Controller
{
    public class SenderController : BaseController
    {
        
        /// <summary>
        /// Stays null until GetInstance is first read; later reads return the stored object.
        /// </summary>
        private static SenderController oSenderController = null;

        public static SenderController GetInstance
        {
            get
            {
                if (oSenderController == null)
                    oSenderController = new SenderController();
                return oSenderController;
            }
        }

    }
}
