using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using CommonFrontEnd.Controller;
using CommonFrontEnd.Model;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.Tests.Servers
{
    /// <summary>
    /// The stand-in server on free loopback ports with its own copy of the users file, and the
    /// program's connections to it.
    /// </summary>
    public sealed class ServerSession : IDisposable
    {
        public readonly TradingServer.TradingServer Server;
        public readonly string UsersFile;
        public readonly int ExchangePort;
        public readonly int INSTPort;
        private readonly BlockingCollection<Tuple<long, object>> _received = new BlockingCollection<Tuple<long, object>>();
        private readonly List<IDisposable> _kept = new List<IDisposable>();

        private static readonly string Profile = Path.Combine(Environment.CurrentDirectory, "Profile");

        static ServerSession()
        {
            ConfigurationMasterMemory.ReadConfigurations(Profile);
        }

        public ServerSession(params string[] moreUsers)
        {
            string profile = Profile;
            string folder = Path.Combine(Path.GetTempPath(), "TradingServer-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            UsersFile = Path.Combine(folder, "users.txt");
            File.WriteAllLines(UsersFile, new[] { "1001,1,Pass@123,Trader", "1001,0,Admin@123,Admin", "20000,201,Deal@123,InstDealer" }.Concat(moreUsers));
            string settings = Path.Combine(folder, "TradingServer.ini");
            File.WriteAllLines(settings, new[] { "[Version]", "TWSCurVersion=1", "TWSCurRelease=0" });
            Server = new TradingServer.TradingServer(settings, UsersFile, Path.Combine(profile, "MessageTypes.ini"));
            ExchangePort = Server.Start(TradingServer.ServerKind.Exchange, 0);
            INSTPort = Server.Start(TradingServer.ServerKind.INST, 0);
            ReceiverController.MessageReceived += OnReceived;
            // The handler first: making the login screen may first make the main window's view
            // model, whose logon handler (the broadcast's start) a removal from the list read
            // before would drop.
            Action<LogonReply> loginScreen = LoginScreenHandler();
            MemoryManager.OnLogonReplyReceived -= loginScreen;
        }

        /// <summary>
        /// The login screen, taking the exchange's logon reply as the program's does (its logged-on
        /// state and the personal download it starts). Other tests' logons leave it out: each
        /// ServerSession detaches it, so no download of theirs runs on behind them.
        /// </summary>
        public static LoginScreenVM LoginScreen()
        {
            Action<LogonReply> handler = LoginScreenHandler();
            MemoryManager.OnLogonReplyReceived -= handler;
            MemoryManager.OnLogonReplyReceived += handler;
            return LoginScreenVM.GETInstanceLogin;
        }

        private static Action<LogonReply> LoginScreenHandler()
        {
            MethodInfo onLogonReply = typeof(LoginScreenVM).GetMethod("OnLogonReply", BindingFlags.Instance | BindingFlags.NonPublic);
            return (Action<LogonReply>)Delegate.CreateDelegate(typeof(Action<LogonReply>), LoginScreenVM.GETInstanceLogin, onLogonReply);
        }

        private void OnReceived(long messageType, object message)
        {
            _received.Add(Tuple.Create(messageType, message));
        }

        /// <summary>
        /// Opens the program's connection to the stand-in and announces the user, as logon does.
        /// </summary>
        public void Connect(ServerKind kind, int memberId, int traderId)
        {
            if (!BaseController.Connect(kind, "127.0.0.1", (kind == ServerKind.INST ? INSTPort : ExchangePort).ToString()))
                throw new InvalidOperationException("no connection to the stand-in");
            BaseController.SendConnection(kind, memberId, traderId, 0);
        }

        /// <summary>
        /// The next message of the type received within five seconds.
        /// </summary>
        public T Next<T>(long messageType) where T : class
        {
            return Next<T>(_received, messageType);
        }

        /// <summary>
        /// The next message of the type taken from a connection's received messages within five seconds.
        /// </summary>
        public static T Next<T>(BlockingCollection<Tuple<long, object>> received, long messageType) where T : class
        {
            Tuple<long, object> item;
            DateTime until = DateTime.Now.AddSeconds(5);
            while (received.TryTake(out item, until - DateTime.Now > TimeSpan.Zero ? until - DateTime.Now : TimeSpan.Zero))
            {
                if (item.Item1 == messageType && item.Item2 is T)
                    return (T)item.Item2;
            }
            throw new TimeoutException("no message " + messageType);
        }

        /// <summary>
        /// Runs what a window does on its thread. In the program the replies are handled on that
        /// thread too (UiThread), after it; here the receive loop takes no frame until it is done.
        /// </summary>
        public static void OnWindowThread(Action action)
        {
            lock (TcpSocket.SubscribeClientAppMemory.SocketMsgQueueLock)
                action();
        }

        /// <summary>
        /// Puts the state back once the session ends (after its connections are closed).
        /// </summary>
        public void Keep(IDisposable state)
        {
            _kept.Add(state);
        }

        public static bool Eventually(Func<bool> condition)
        {
            for (int i = 0; i < 250 && !condition(); i++)
                Thread.Sleep(20);
            return condition();
        }

        /// <summary>
        /// Waits until the receive loop has handled the frames it holds (a reply it is still
        /// handling, such as the broker's institution logon, writes Tws.ini): it takes a frame
        /// put behind them only once the one before it is handled.
        /// </summary>
        internal static void Drain()
        {
            byte[] last = new byte[0];
            lock (TcpSocket.SubscribeClientAppMemory.SocketMsgQueueLock)
            {
                if (TcpSocket.SubscribeClientAppMemory.SocketMsgQueue == null)
                    return;
                TcpSocket.SubscribeClientAppMemory.SocketMsgQueue.Enqueue(last);
            }
            Eventually(() =>
            {
                lock (TcpSocket.SubscribeClientAppMemory.SocketMsgQueueLock)
                    return !TcpSocket.SubscribeClientAppMemory.SocketMsgQueue.Contains(last);
            });
        }

        public void Dispose()
        {
            ReceiverController.MessageReceived -= OnReceived;
            BaseController.Disconnect(ServerKind.Exchange);
            BaseController.Disconnect(ServerKind.INST);
            Server.Stop();
            Drain();
            for (int i = _kept.Count - 1; i >= 0; i--)
                _kept[i].Dispose();
        }
    }
}
