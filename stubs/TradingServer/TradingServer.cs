// Stand-in for the exchange's trading server, the institution (INST) server and the BOW server,
// which can't be had here. It listens on 127.0.0.1 at the ports of TradingServer.ini, reads the
// frames 004_TcpSocket and the program's ETILib write (the connect frame, plain and encrypted E*
// frames) and answers each request with the reply the program's processors handle, computed from
// the request and what it holds: the users file (member, trader, password, role) and what each
// trader did during the day. Other areas add their handlers in pieces TradingServer.<area>.cs,
// by a static field initialised with Handle(...).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using CommonFrontEnd.ETILib;

namespace TradingServer
{
    public enum ServerKind { Exchange, INST, BOW }

    public class User
    {
        public int MemberId;
        public int TraderId;
        public string Password;
        public string Role;
        public int FailureCount;
        public DateTime LastLogon;
    }

    public partial class TradingServer
    {
        private static ConcurrentDictionary<long, Action<Session, object, uint>> _handlers;

        private static ConcurrentDictionary<long, Action<Session, object, uint>> Handlers
        {
            get { return LazyInitializer.EnsureInitialized(ref _handlers); }
        }

        /// <summary>
        /// Sets the handler of a request message type (Profile/MessageTypes.ini [Request]).
        /// </summary>
        public static bool Handle(long messageType, Action<Session, object, uint> handler)
        {
            Handlers[messageType] = handler;
            return true;
        }

        private readonly string _usersFile;
        private readonly List<TcpListener> _listeners = new List<TcpListener>();
        private readonly List<Session> _sessions = new List<Session>();
        private readonly Dictionary<long, Type> _requests = new Dictionary<long, Type>();
        private readonly Dictionary<Type, long> _replies = new Dictionary<Type, long>();

        public readonly Dictionary<string, string> Settings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public readonly List<User> Users = new List<User>();

        /// <summary>
        /// What each trader did during the day (orders, trades, ...), by member and trader, in order;
        /// the personal download sends it back.
        /// </summary>
        public readonly ConcurrentDictionary<Tuple<int, int>, List<object>> Day = new ConcurrentDictionary<Tuple<int, int>, List<object>>();

        public TradingServer(string settingsFile, string usersFile = null, string messageTypesFile = null)
        {
            string folder = Path.GetDirectoryName(Path.GetFullPath(settingsFile));
            ReadIni(settingsFile, (section, key, value) => Settings[section + "." + key] = value);
            _usersFile = usersFile ?? Path.Combine(folder, Setting("Files.Users", "users.txt"));
            LoadUsers();
            ReadMessageTypes(messageTypesFile ?? Path.Combine(folder, "Profile", "MessageTypes.ini"));
        }

        public string Setting(string key, string otherwise)
        {
            string value;
            return Settings.TryGetValue(key, out value) && value != "" ? value : otherwise;
        }

        #region Users
        public User FindUser(int memberId, int traderId)
        {
            lock (Users)
                return Users.FirstOrDefault(u => u.MemberId == memberId && u.TraderId == traderId);
        }

        private void LoadUsers()
        {
            foreach (string line in File.ReadAllLines(_usersFile))
            {
                if (line.Trim() == "" || line.StartsWith("#"))
                    continue;
                string[] fields = line.Split(',');
                Users.Add(new User { MemberId = int.Parse(fields[0]), TraderId = int.Parse(fields[1]), Password = fields[2], Role = fields[3].Trim() });
            }
        }

        /// <summary>
        /// Writes the users file again, after a password change.
        /// </summary>
        public void SaveUsers()
        {
            lock (Users)
            {
                var lines = new List<string> { "# member,trader,password,role (Admin, Trader, InstAdmin, InstDealer, FundManager)" };
                lines.AddRange(Users.Select(u => u.MemberId + "," + u.TraderId + "," + u.Password + "," + u.Role));
                File.WriteAllLines(_usersFile, lines);
            }
        }

        public List<object> DayOf(int memberId, int traderId)
        {
            return Day.GetOrAdd(Tuple.Create(memberId, traderId), key => new List<object>());
        }
        #endregion

        #region Message types
        private void ReadMessageTypes(string file)
        {
            Type[] types;
            try
            {
                types = typeof(ETIMessage).Assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                types = ex.Types.Where(t => t != null).ToArray();
            }
            var models = types.GroupBy(t => t.Name).ToDictionary(g => g.Key, g => g.First());
            ReadIni(file, (section, key, value) =>
            {
                Type model;
                if (!models.TryGetValue(value, out model))
                    return;
                if (section == "Request")
                    _requests[long.Parse(key)] = model;
                else if (section == "UMS" && !_replies.ContainsKey(model))
                    _replies[model] = long.Parse(key);
            });
        }

        public long MessageTypeOf(Type replyModel)
        {
            long messageType;
            if (!_replies.TryGetValue(replyModel, out messageType))
                throw new InvalidOperationException(replyModel.Name + " is not in MessageTypes.ini [UMS]");
            return messageType;
        }

        private static void ReadIni(string file, Action<string, string, string> entry)
        {
            string section = "";
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw.Trim();
                if (line == "" || line.StartsWith(";") || line.StartsWith("#"))
                    continue;
                if (line.StartsWith("[") && line.EndsWith("]"))
                    section = line.Substring(1, line.Length - 2);
                else if (line.Contains("="))
                    entry(section, line.Substring(0, line.IndexOf('=')).Trim(), line.Substring(line.IndexOf('=') + 1).Trim());
            }
        }
        #endregion

        #region Listening
        /// <summary>
        /// Listens for one kind of server on a loopback port (0: a free one); returns the port.
        /// </summary>
        public int Start(ServerKind kind, int port)
        {
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            lock (_listeners)
                _listeners.Add(listener);
            var thread = new Thread(() => Accept(listener, kind)) { IsBackground = true, Name = "TradingServer " + kind };
            thread.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        public void Start()
        {
            foreach (ServerKind kind in Enum.GetValues(typeof(ServerKind)))
                Console.WriteLine(kind + " server on 127.0.0.1:" + Start(kind, int.Parse(Setting("Ports." + kind, "0"))));
        }

        public void Stop()
        {
            lock (_listeners)
            {
                foreach (TcpListener listener in _listeners)
                    listener.Stop();
                _listeners.Clear();
            }
            lock (_sessions)
            {
                foreach (Session session in _sessions.ToList())
                    session.End();
            }
        }

        private void Accept(TcpListener listener, ServerKind kind)
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    var session = new Session(this, kind, client);
                    lock (_sessions)
                        _sessions.Add(session);
                    new Thread(() => Serve(session)) { IsBackground = true, Name = "TradingServer session" }.Start();
                }
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            catch (InvalidOperationException)
            {
            }
        }

        public IEnumerable<Session> Sessions(ServerKind kind)
        {
            lock (_sessions)
                return _sessions.Where(s => s.Kind == kind && s.IsOpen).ToList();
        }

        private void Serve(Session session)
        {
            try
            {
                while (session.IsOpen)
                {
                    byte[] header = session.Read(8);
                    if (header == null)
                        break;
                    int first = BitConverter.ToInt32(header, 0);
                    int second = BitConverter.ToInt32(header, 4);
                    // 004's connect frame: length 16, type 1001, member, trader, user type.
                    if (first == 16 && second == 1001)
                    {
                        byte[] rest = session.Read(12);
                        if (rest == null)
                            break;
                        session.MemberId = BitConverter.ToInt32(rest, 0);
                        session.TraderId = BitConverter.ToInt32(rest, 4);
                        session.Mode = BitConverter.ToInt32(rest, 8) - 1;
                        continue;
                    }
                    // 004's text frame: length 128, type 2001; nothing here answers it.
                    if (first == 128 && second == 2001)
                    {
                        if (session.Read(124) == null)
                            break;
                        continue;
                    }
                    byte[] detail = session.Read(second);
                    if (detail == null)
                        break;
                    byte[] frame;
                    bool encrypted = BitConverter.ToInt16(header, 0) == ETIMessage.EncryptedFrame;
                    if (encrypted)
                        frame = ETIMessage.DecryptDetail(detail);
                    else
                    {
                        frame = new byte[8 + detail.Length];
                        Array.Copy(header, frame, 8);
                        Array.Copy(detail, 0, frame, 8, detail.Length);
                    }
                    Dispatch(session, frame, encrypted);
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            finally
            {
                session.End();
                lock (_sessions)
                    _sessions.Remove(session);
            }
        }

        private void Dispatch(Session session, byte[] frame, bool encrypted)
        {
            int messageType;
            uint messageTag;
            if (!ETIMessage.ReadHeader(frame, out messageType, out messageTag))
                return;
            Type model;
            Action<Session, object, uint> handler;
            if (!_requests.TryGetValue(messageType, out model) || !Handlers.TryGetValue(messageType, out handler))
            {
                lock (session.Received)
                    session.Received.Add(messageType);
                Console.WriteLine("No handler for message type " + messageType);
                return;
            }
            session.LastRequestEncrypted = encrypted;
            lock (session.Received)
                session.Received.Add(messageType);
            handler(session, ETIMessage.Decode(frame, model), messageTag);
        }
        #endregion

        public static void Main(string[] args)
        {
            string settings = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "TradingServer.ini");
            var server = new TradingServer(settings);
            server.Start();
            server.StartBroadcast();
            Console.WriteLine("Type a line to post it on the bulletin board; an empty line stops.");
            string line;
            while (!string.IsNullOrEmpty(line = Console.ReadLine()))
                server.PostBulletin(line);
            server.StopBroadcast();
            server.Stop();
        }
    }

    /// <summary>
    /// One client connection: who announced itself on it and whether it logged on.
    /// </summary>
    public class Session
    {
        private readonly TcpClient _client;
        private readonly NetworkStream _stream;
        private readonly object _writeLock = new object();

        public readonly TradingServer Server;
        public readonly ServerKind Kind;
        public int MemberId = -1;
        public int TraderId = -1;
        public int Mode;
        public bool LoggedOn;
        public bool LastRequestEncrypted;

        /// <summary>
        /// The message types of the requests read on this connection, in order.
        /// </summary>
        public readonly List<long> Received = new List<long>();
        public volatile bool IsOpen = true;

        public Session(TradingServer server, ServerKind kind, TcpClient client)
        {
            Server = server;
            Kind = kind;
            _client = client;
            _stream = client.GetStream();
        }

        public User User
        {
            get { return Server.FindUser(MemberId, TraderId); }
        }

        public byte[] Read(int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = _stream.Read(buffer, read, count - read);
                if (n <= 0)
                    return null;
                read += n;
            }
            return buffer;
        }

        /// <summary>
        /// Sends a reply or unsolicited message; encrypted when asked, or when the request was.
        /// A connection its client has closed ends here, not in the handler of whoever sent to it.
        /// The message type is its model's in MessageTypes.ini [UMS] unless one is given.
        /// </summary>
        public void Send(object message, uint messageTag, bool? encrypt = null, long messageType = 0)
        {
            List<byte[]> frames = TradingServer.Frames(messageType != 0 ? messageType : Server.MessageTypeOf(message.GetType()), messageTag, message, encrypt ?? LastRequestEncrypted);
            lock (_writeLock)
            {
                try
                {
                    foreach (byte[] frame in frames.Where(f => IsOpen))
                        _stream.Write(frame, 0, frame.Length);
                }
                catch (IOException)
                {
                    End();
                }
                catch (ObjectDisposedException)
                {
                    End();
                }
            }
        }

        public void End()
        {
            IsOpen = false;
            LoggedOn = false;
            _client.Close();
        }
    }
}
