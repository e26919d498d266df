using System;
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.TWSBroadcast;

namespace CommonFrontEnd.ViewModel
{
    /// <summary>
    /// The market's part of the main window: the broadcast feed started after logon, and the index
    /// broadcast that the status bar, the index graph and the derivative chain follow.
    /// </summary>
    public partial class MainWindowVM
    {
        #region Broadcast
        public static event Action<IdicesDetailsMain> indicesBroadCast;

        public static BroadcastClient objBroadcastClient;

        /// <summary>
        /// The index the status bar's ticker shows (Tws.ini [Broadcast] TickerIndexCode).
        /// </summary>
        public static int TickerIndexCode = 1;

        private string _indexTicker = string.Empty;
        public string IndexTicker
        {
            get { return _indexTicker; }
            set { _indexTicker = value; NotifyPropertyChanged("IndexTicker"); }
        }

        /// <summary>
        /// The exchange terminal starts the broadcast once its logon is accepted; the institution
        /// terminal starts it from its own logon (INSTAuthenticationProcessor).
        /// </summary>
        private static readonly bool BroadcastAfterLogon = StartBroadCastAfterLogon();

        private static bool StartBroadCastAfterLogon()
        {
            MemoryManager.OnLogonReplyReceived += reply =>
            {
                if (reply.ReplyCode == 0 && !UtilityLoginDetails.GETInstance.IsInstTerminal)
                    GetInstance.StartBroadCast();
            };
            return true;
        }

        /// <summary>
        /// Connects to the broadcast feed at the address and port the IP settings' Broadcast
        /// Settings save in BOLT.ini, in the section of the exchange's mode and line: MCASTADDRESS
        /// and MCASTPORT, or UDPADDRESS and UDPPORT where BRANCHOPTION is 0 (UDP). The feed comes
        /// over TCP. Does nothing when it is connected already.
        /// </summary>
        public void StartBroadCast()
        {
            try
            {
                if (objBroadcastClient != null && objBroadcastClient.IsConnected)
                    return;
                string section = Controller.BaseController.Section(Controller.ServerKind.Exchange);
                bool udp = ParserBoltIni.GetSetting(section, "BRANCHOPTION") == "0";
                string host = ParserBoltIni.GetSetting(section, udp ? "UDPADDRESS" : "MCASTADDRESS");
                string port = ParserBoltIni.GetSetting(section, udp ? "UDPPORT" : "MCASTPORT");
                string tickerIndex = parser.GetSetting("Broadcast", "TickerIndexCode");
                if (!string.IsNullOrEmpty(tickerIndex))
                    TickerIndexCode = Convert.ToInt32(tickerIndex);

                BroadcastProcessor.OnIndex -= OnIndicesBroadcast;
                BroadcastProcessor.OnIndex += OnIndicesBroadcast;
                MarketWatchVM.Listen();
                NewsVM.Listen();
                Session.SessionVM.Listen();
                VarPercentageBroadcastVM.Listen();
                RBIReferanceRateVM.Listen();
                ZALVITROBulletin.ZALVITROBulletinsBoardVM.Listen();
                RegisterBroadcastWindows();

                if (objBroadcastClient != null)
                    objBroadcastClient.Stop();
                objBroadcastClient = new BroadcastClient();
                objBroadcastClient.Start(string.IsNullOrEmpty(host) ? "127.0.0.1" : host, Convert.ToInt32(port));
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }

        /// <summary>
        /// Hands an index value on to the listeners, the status bar's ticker and the index graph.
        /// </summary>
        public static void OnIndicesBroadcast(IdicesDetailsMain indicesDetails)
        {
            indicesBroadCast?.Invoke(indicesDetails);
            if (indicesDetails.IndexCode == TickerIndexCode)
                GetInstance.IndexTicker = string.Format("{0} {1:0.00} ({2:+0.00;-0.00;0.00}%)", indicesDetails.IndexId, indicesDetails.IndexValue / 100.0, indicesDetails.IndexChangeValue);
            DrawIndexGraph(indicesDetails);
        }

        partial void OpenIndexGraph(object indexCode);

        static partial void DrawIndexGraph(IdicesDetailsMain indicesDetails);

        static partial void RegisterBroadcastWindows();
        #endregion
    }
}
