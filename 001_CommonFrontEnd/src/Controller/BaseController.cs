using System;
using System.Collections.Generic;
using System.Linq;
using CommonFrontEnd.Common;
using CommonFrontEnd.ETILib;
using CommonFrontEnd.Processor;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.ViewModel;
using TcpSocket;

namespace CommonFrontEnd.Controller
{
    /// <summary>
    /// The servers a message goes to: message types 4000-4999 go to the institution (INST) server,
    /// 6000-6999 to the BOW server, all others to the exchange's trading server.
    /// </summary>
    public enum ServerKind { Exchange, INST, BOW }

    /// <summary>
    /// Base of the controllers that hand requests on to the servers: it tags a request model,
    /// encodes it (ETILib) and writes it on the connection of its server (004's
    /// TcpSocketConnClientClass). The connections' addresses are in BOLT.ini (Connect).
    /// </summary>
    public class BaseController
    {
        /// <summary>
        /// What CheckAvailableMemory returns when the request was written on its connection.
        /// </summary>
        public const int RequestSent = 1001;

        private static readonly Dictionary<ServerKind, TcpSocketConnClientClass> Connections = new Dictionary<ServerKind, TcpSocketConnClientClass>();
        private static readonly object ConnectionsLock = new object();

        /// <summary>
        /// Tags the request, records its tag against its message type and sends it; returns
        /// RequestSent, or 0 when the message type is unknown or no connection took it.
        /// </summary>
        public int CheckAvailableMemory<T>(T oModel) where T : class
        {
            try
            {
                if (oModel == null)
                    return 0;
                long messageType = MessageTypeOf(oModel.GetType());
                if (messageType == 0)
                {
                    Infrastructure.Logger.WriteLog("No message type in Profile/MessageTypes.ini [Request] for " + oModel.GetType().Name);
                    return 0;
                }
                object model = oModel;
                LoginProcessor.MapMessageTag(ref model);
                var tag = model.GetType().GetProperty("MessageTag");
                uint messageTag = tag == null ? 0 : Convert.ToUInt32(tag.GetValue(model));
                byte[] frame = ETIMessage.Encode(messageType, messageTag, model, CarriesPassword(model.GetType()));
                TcpSocketConnClientClass connection = GetConnection(KindOf(messageType));
                if (connection == null || !connection.SendMessage(frame))
                    return 0;
                return RequestSent;
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
                return 0;
            }
        }

        public static long MessageTypeOf(Type modelType)
        {
            return ConfigurationMasterMemory.RequestDict.Where(x => x.Value.Name.ToLower() == modelType.Name.ToLower()).FirstOrDefault().Key;
        }

        public static ServerKind KindOf(long messageType)
        {
            if (messageType >= 4000 && messageType <= 4999)
                return ServerKind.INST;
            if (messageType >= 6000 && messageType <= 6999)
                return ServerKind.BOW;
            return ServerKind.Exchange;
        }

        /// <summary>
        /// Messages that carry a password go in encrypted frames (type -1).
        /// </summary>
        public static bool CarriesPassword(Type modelType)
        {
            return modelType.GetProperties().Any(p => p.PropertyType == typeof(string) && p.Name.IndexOf("Password", StringComparison.OrdinalIgnoreCase) >= 0);
        }

        #region Connections
        /// <summary>
        /// The open connection to the server, or null; a link the server dropped (its reader
        /// thread has ended) is not used again.
        /// </summary>
        public static TcpSocketConnClientClass GetConnection(ServerKind kind)
        {
            lock (ConnectionsLock)
            {
                TcpSocketConnClientClass connection;
                return Connections.TryGetValue(kind, out connection) && connection.m_ListeningThread.IsAlive ? connection : null;
            }
        }

        /// <summary>
        /// Opens the connection to a server and starts its reader thread and the receive loop.
        /// </summary>
        public static bool Connect(ServerKind kind, string serverIp, string serverPort)
        {
            try
            {
                var connection = new TcpSocketConnClientClass();
                connection.SetConnectionParameter(serverIp, serverPort);
                if (!connection.StartConnection())
                    return false;
                lock (ConnectionsLock)
                {
                    TcpSocketConnClientClass old;
                    if (Connections.TryGetValue(kind, out old))
                        old.TcpSockDisconnect();
                    Connections[kind] = connection;
                }
                ReceiverController.Start();
                return true;
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
                return false;
            }
        }

        /// <summary>
        /// Opens the connection at the address of the settings: BOLT.ini EQTHOST1/EQTPORT1 or
        /// INSTHOST1/INSTPORT1, in the section of the line (Tws.ini [LAUNCHER-LEASED/INTERNET]
        /// MASTER, INSTITUTION for the institution server: 1 internet, else leased line) and the
        /// mode ([SETTINGS-LEASED/INTERNET] CONNECTMODE, INSTMODE for the institution server:
        /// Simulation adds _S); the BOW server at the interactive address of the BOW settings
        /// (Tws.ini [BOW SETTINGS]).
        /// </summary>
        public static bool Connect(ServerKind kind)
        {
            string prefix = kind == ServerKind.Exchange ? "EQT" : kind.ToString();
            string section = Section(kind);
            string host = kind == ServerKind.BOW ? ViewModel.Settings.BowSettingsVM.Interactive("IP") : MainWindowVM.ParserBoltIni.GetSetting(section, prefix + "HOST1");
            string port = kind == ServerKind.BOW ? ViewModel.Settings.BowSettingsVM.Interactive("Port") : MainWindowVM.ParserBoltIni.GetSetting(section, prefix + "PORT1");
            if (string.IsNullOrEmpty(host) || string.IsNullOrEmpty(port))
                return false;
            return Connect(kind, host, port);
        }

        /// <summary>
        /// The BOLT.ini section of the server's line and mode (the institution's INSTITUTION and
        /// INSTMODE, the others' MASTER and CONNECTMODE).
        /// </summary>
        public static string Section(ServerKind kind)
        {
            return ViewModel.Settings.BoltSettingsVM.FindConnectionModeFlag(
                MainWindowVM.parser.GetSetting("SETTINGS-LEASED/INTERNET", kind == ServerKind.INST ? "INSTMODE" : "CONNECTMODE"),
                MainWindowVM.parser.GetSetting("LAUNCHER-LEASED/INTERNET", kind == ServerKind.INST ? "INSTITUTION" : "MASTER") == "1");
        }

        /// <summary>
        /// Announces the user on a connection (004's connect frame, type 1001).
        /// </summary>
        public static bool SendConnection(ServerKind kind, int memberId, int traderId, int mode)
        {
            TcpSocketConnClientClass connection = GetConnection(kind);
            return connection != null && connection.SendConnection(memberId, traderId, mode);
        }

        public static void Disconnect(ServerKind kind)
        {
            lock (ConnectionsLock)
            {
                TcpSocketConnClientClass connection;
                if (Connections.TryGetValue(kind, out connection))
                {
                    connection.TcpSockDisconnect();
                    Connections.Remove(kind);
                }
            }
        }
        #endregion
    }
}
