// Stand-in server (TradingServer.cs): the exchange's broadcast feed, which can't be had here. It
// keeps the book of each scrip as the order handlers (TradingServer.Orders.cs) put it there (the orders
// resting on it, the trades they matched) and sends on
// its own loopback port (Market.ini [Ports] Broadcast) the frames the program's broadcast receiver
// reads (002 BroadcastReceiver.BroadcastMessage): the market picture with the best five after
// each change of a book, the values of its own small indices computed from their members' last
// rates, the open interest of the derivative contracts traded, the session of the clock, the
// day's margin percentages, RBI reference rates and news of Market.ini, and the notices its
// operator posts on the bulletin board (typed at its console).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using BroadcastReceiver;

namespace TradingServer
{
    public partial class TradingServer
    {
        private MarketBook _market;
        private TcpListener _broadcastListener;
        private readonly List<TcpClient> _broadcastClients = new List<TcpClient>();
        private Timer _sessionClock;

        /// <summary>
        /// The books of the scrips; the order handlers put the orders they accept on it.
        /// </summary>
        public MarketBook Market
        {
            get { return LazyInitializer.EnsureInitialized(ref _market, () => new MarketBook(this, MarketFile())); }
        }

        private string MarketFile()
        {
            string name = Setting("Files.Market", "Market.ini");
            string beside = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(_usersFile)), name);
            return File.Exists(beside) ? beside : Path.Combine(AppContext.BaseDirectory, name);
        }

        /// <summary>
        /// Listens for the program's broadcast connection on a loopback port (0: a free one; -1:
        /// Market.ini's); returns the port. A client that connects first gets the session and the
        /// picture of every scrip and index the books hold.
        /// </summary>
        public int StartBroadcast(int port = -1)
        {
            if (port < 0)
                port = int.Parse(Market.Setting("Ports.Broadcast", "0"));
            _broadcastListener = new TcpListener(IPAddress.Loopback, port);
            _broadcastListener.Start();
            new Thread(AcceptBroadcast) { IsBackground = true, Name = "TradingServer broadcast" }.Start();
            // Each second: when the trading hours have moved the session on, every connection gets it.
            short session = Market.SessionNow();
            _sessionClock = new Timer(x =>
            {
                short now = Market.SessionNow();
                if (now != session)
                {
                    session = now;
                    Broadcast(Market.SessionFrame());
                }
            }, null, 1000, 1000);
            return ((IPEndPoint)_broadcastListener.LocalEndpoint).Port;
        }

        public void StopBroadcast()
        {
            if (_broadcastListener != null)
                _broadcastListener.Stop();
            if (_sessionClock != null)
                _sessionClock.Dispose();
            lock (_broadcastClients)
            {
                foreach (TcpClient client in _broadcastClients)
                    client.Close();
                _broadcastClients.Clear();
            }
        }

        private void AcceptBroadcast()
        {
            try
            {
                while (true)
                {
                    TcpClient client = _broadcastListener.AcceptTcpClient();
                    lock (_broadcastClients)
                    {
                        // Under the lock, so that a notice posted meanwhile comes once.
                        var frames = new List<byte[]> { Market.SessionFrame() };
                        frames.AddRange(Market.AllFrames());
                        foreach (byte[] frame in frames)
                            client.GetStream().Write(frame, 0, frame.Length);
                        _broadcastClients.Add(client);
                    }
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

        /// <summary>
        /// Posts a notice on the bulletin board: every broadcast connection gets it now, and one
        /// that connects later gets the day's notices first.
        /// </summary>
        public void PostBulletin(string text)
        {
            DateTime time = DateTime.Now;
            byte[] frame = new BulletinBroadcast { Hour = (short)time.Hour, Minute = (short)time.Minute, Second = (short)time.Second, Text = text }.Write();
            lock (_broadcastClients)
            {
                Market.Bulletins.Add(frame);
                Broadcast(frame);
            }
        }

        /// <summary>
        /// Sends a frame to every broadcast connection; one that is gone is dropped.
        /// </summary>
        public void Broadcast(byte[] frame)
        {
            lock (_broadcastClients)
            {
                foreach (TcpClient client in _broadcastClients.ToList())
                {
                    try
                    {
                        client.GetStream().Write(frame, 0, frame.Length);
                    }
                    catch (Exception)
                    {
                        client.Close();
                        _broadcastClients.Remove(client);
                    }
                }
            }
        }
    }

    /// <summary>
    /// One order resting on a book.
    /// </summary>
    public class BookOrder
    {
        public long OrderId;
        public int MemberId;
        public int TraderId;
        public bool Buy;
        public int Rate;
        public long Qty;
    }

    /// <summary>
    /// The book and the day's figures of one scrip.
    /// </summary>
    public class ScripBook
    {
        public int ScripCode;
        public int PrevClose;
        public int Open, High, Low, LastRate, WeightedAverage;
        public long LastQty, Volume, Value, Trades, OpenInterest, ChangeInOpenInterest;
        public DateTime LastTradeTime;
        public readonly List<BookOrder> Buys = new List<BookOrder>();
        public readonly List<BookOrder> Sells = new List<BookOrder>();
    }

    /// <summary>
    /// The stand-in's market: the books of the scrips and the indices made of them.
    /// </summary>
    public class MarketBook
    {
        private class Index
        {
            public int Code;
            public string Id;
            public int PrevClose;
            public int Open, High, Low;
            public List<Tuple<int, int>> Members = new List<Tuple<int, int>>();
        }

        private readonly TradingServer _server;
        private readonly Dictionary<string, string> _settings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<int, ScripBook> _books = new Dictionary<int, ScripBook>();
        private readonly List<Index> _indices = new List<Index>();

        /// <summary>
        /// The frames of the notices posted on the bulletin board today, oldest first.
        /// </summary>
        public readonly List<byte[]> Bulletins = new List<byte[]>();

        /// <summary>
        /// The day's margin percentages, RBI reference rates and news (Market.ini), sent to each
        /// broadcast connection first.
        /// </summary>
        private readonly List<byte[]> _daysFrames = new List<byte[]>();

        public MarketBook(TradingServer server, string marketFile)
        {
            _server = server;
            if (File.Exists(marketFile))
                ReadMarketFile(marketFile);
        }

        private void ReadMarketFile(string file)
        {
            string section = "";
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw.Trim();
                if (line == "" || line.StartsWith(";"))
                    continue;
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    section = line.Substring(1, line.Length - 2);
                    continue;
                }
                int equals = line.IndexOf('=');
                if (equals < 0)
                    continue;
                string key = line.Substring(0, equals).Trim();
                string value = line.Substring(equals + 1).Trim();
                _settings[section + "." + key] = value;
                string[] parts = value.Split(new[] { ',' }, 3);
                if (section == "PrevClose")
                    BookOf(int.Parse(key)).PrevClose = int.Parse(value);
                else if (section == "VarPercentage")
                    _daysFrames.Add(new VarPercentageMessage { ScripCode = int.Parse(key), VarIMPercentage = int.Parse(parts[0]), ELMPercentage = int.Parse(parts[1]), Identifier = 'V' }.Write());
                else if (section == "RBIReferenceRate")
                    _daysFrames.Add(new RBIReferenceRateBroadcast { AssetCode = int.Parse(key), AssetId = parts[0], Price = long.Parse(parts[1]), Date = DateTime.Today.ToString("dd-MMM-yyyy") }.Write());
                else if (section == "News")
                    _daysFrames.Add(new NewsBroadcast { NewsId = long.Parse(key), Category = short.Parse(parts[0]), Url = parts[1], Headline = parts[2] }.Write());
                else if (section.StartsWith("Index."))
                {
                    int code = int.Parse(section.Substring(6));
                    Index index = _indices.FirstOrDefault(x => x.Code == code);
                    if (index == null)
                        _indices.Add(index = new Index { Code = code });
                    if (key == "Id") index.Id = value;
                    else if (key == "PrevClose") index.PrevClose = int.Parse(value);
                    else if (key == "Members")
                        index.Members = value.Split(',').Select(x => x.Split(':')).Select(x => Tuple.Create(int.Parse(x[0]), int.Parse(x[1]))).ToList();
                }
            }
        }

        public string Setting(string key, string otherwise)
        {
            string value;
            return _settings.TryGetValue(key, out value) && value != "" ? value : otherwise;
        }

        public ScripBook BookOf(int scripCode)
        {
            lock (_books)
            {
                ScripBook book;
                if (!_books.TryGetValue(scripCode, out book))
                    _books[scripCode] = book = new ScripBook { ScripCode = scripCode };
                return book;
            }
        }

        /// <summary>
        /// The orders resting on a scrip's book as the order handlers (TradingServer.Orders.cs) hold
        /// them, best rate first, then the oldest; broadcasts the scrip's new picture.
        /// </summary>
        public void SetOrders(int scripCode, IEnumerable<BookOrder> buys, IEnumerable<BookOrder> sells)
        {
            ScripBook book = BookOf(scripCode);
            lock (book)
            {
                book.Buys.Clear();
                book.Buys.AddRange(buys);
                book.Sells.Clear();
                book.Sells.AddRange(sells);
            }
            _server.Broadcast(BroadcastMessage.WriteMarketPicture(Picture(scripCode)));
        }

        /// <summary>
        /// A trade the order handlers made: the scrip's day figures, and the indices and open
        /// interest it changes, broadcast.
        /// </summary>
        public void AddTrade(int scripCode, int rate, long qty)
        {
            ScripBook book = BookOf(scripCode);
            lock (book)
                RecordTrade(book, rate, qty);
            foreach (Index index in _indices.Where(x => x.Members.Any(m => m.Item1 == scripCode)))
                _server.Broadcast(IndexPicture(index).Write());
            if (book.OpenInterest > 0)
                _server.Broadcast(OpenInterestFrame(book));
        }

        private static byte[] OpenInterestFrame(ScripBook book)
        {
            return new OpenInterestBroadcast { ScripCode = book.ScripCode, OI = book.OpenInterest, OIValue = book.OpenInterest * book.LastRate, ChangeInOI = book.ChangeInOpenInterest }.Write();
        }

        private static void RecordTrade(ScripBook book, int rate, long qty)
        {
            if (book.Trades == 0)
                book.Open = book.High = book.Low = rate;
            book.High = Math.Max(book.High, rate);
            book.Low = Math.Min(book.Low, rate);
            book.LastRate = rate;
            book.LastQty = qty;
            book.LastTradeTime = DateTime.Now;
            book.Trades++;
            book.Volume += qty;
            book.Value += rate * qty;
            book.WeightedAverage = (int)(book.Value / book.Volume);
            // Derivative contracts (codes of 800000 and above): each trade opens positions.
            if (book.ScripCode >= 800000)
            {
                book.OpenInterest += qty;
                book.ChangeInOpenInterest = qty;
            }
        }

        /// <summary>
        /// The market picture of a scrip: its day's figures and the best five rates of each side,
        /// the quantity and number of the orders at each rate.
        /// </summary>
        public ScripDetails Picture(int scripCode)
        {
            ScripBook book = BookOf(scripCode);
            lock (book)
            {
                var picture = new ScripDetails
                {
                    ScripCode_l = scripCode, PrevClosePrice_l = book.PrevClose, OpenRate_l = book.Open, HighRate_l = book.High,
                    LowRate_l = book.Low, LastTradeRate_l = book.LastRate, LastTradeQty_l = book.LastQty, WtAvgRate_l = book.WeightedAverage,
                    NoOfTrades_l = book.Trades, TradedVolume_l = book.Volume, TradedValue_l = book.Value,
                    TotBuyQty_l = book.Buys.Sum(x => x.Qty), TotSellQty_l = book.Sells.Sum(x => x.Qty),
                    LowerCktLmt_l = book.PrevClose * 80 / 100, UpperCktLmt_l = book.PrevClose * 120 / 100,
                    LTP_HH_s = (short)book.LastTradeTime.Hour, LTP_MM_s = (short)book.LastTradeTime.Minute, LTP_SS_s = (short)book.LastTradeTime.Second,
                    SessionNo_s = SessionNow()
                };
                var buys = book.Buys.GroupBy(x => x.Rate).Take(5).ToList();
                var sells = book.Sells.GroupBy(x => x.Rate).Take(5).ToList();
                picture.Det = new BestFive[Math.Max(buys.Count, sells.Count)];
                for (int i = 0; i < picture.Det.Length; i++)
                {
                    picture.Det[i] = new BestFive();
                    if (i < buys.Count)
                    {
                        picture.Det[i].BuyRate_l = buys[i].Key;
                        picture.Det[i].BuyQty_l = buys[i].Sum(x => x.Qty);
                        picture.Det[i].NoOfBidBuy_l = buys[i].Count();
                    }
                    if (i < sells.Count)
                    {
                        picture.Det[i].SellRate_l = sells[i].Key;
                        picture.Det[i].SellQty_l = sells[i].Sum(x => x.Qty);
                        picture.Det[i].NoOfBidSell_l = sells[i].Count();
                    }
                }
                return picture;
            }
        }

        /// <summary>
        /// An index's value moves from its previous close as its members' weighted rates move
        /// from theirs; a member with no trade counts at its previous close.
        /// </summary>
        private IndexBroadcast IndexPicture(Index index)
        {
            double now = 0, before = 0;
            foreach (Tuple<int, int> member in index.Members)
            {
                ScripBook book = BookOf(member.Item1);
                before += (double)member.Item2 * book.PrevClose;
                now += (double)member.Item2 * (book.Trades > 0 ? book.LastRate : book.PrevClose);
            }
            int value = before == 0 ? index.PrevClose : (int)Math.Round(index.PrevClose * now / before);
            if (index.Open == 0)
                index.Open = index.High = index.Low = value;
            index.High = Math.Max(index.High, value);
            index.Low = Math.Min(index.Low, value);
            DateTime time = DateTime.Now;
            return new IndexBroadcast
            {
                IndexCode = index.Code, IndexValue = value, PreviousIndexClose = index.PrevClose, IndexOpen = index.Open,
                IndexHigh = index.High, IndexLow = index.Low, Session = SessionNow(),
                Hour = (short)time.Hour, Minute = (short)time.Minute, Second = (short)time.Second
            };
        }

        /// <summary>
        /// The session of the clock by Market.ini [Session]: 0 pre-open, 1 continuous, 2 closing,
        /// 3 post-close.
        /// </summary>
        public short SessionNow()
        {
            TimeSpan now = DateTime.Now.TimeOfDay;
            if (now < TimeSpan.Parse(Setting("Session.Open", "09:15")))
                return 0;
            if (now < TimeSpan.Parse(Setting("Session.Close", "15:30")))
                return 1;
            if (now < TimeSpan.Parse(Setting("Session.PostClose", "16:00")))
                return 2;
            return 3;
        }

        public byte[] SessionFrame()
        {
            DateTime time = DateTime.Now;
            return new SessionMessage { SessionNo = SessionNow(), StartEnd = 'S', Hour = (short)time.Hour, Minute = (short)time.Minute, Second = (short)time.Second }.Write();
        }

        /// <summary>
        /// The day's margins, rates and news, the pictures of every scrip with orders or trades and
        /// the open interest of the contracts traded, of every index, and the notices of the
        /// bulletin board.
        /// </summary>
        public List<byte[]> AllFrames()
        {
            List<ScripBook> books;
            lock (_books)
                books = _books.Values.Where(x => x.Trades > 0 || x.Buys.Count > 0 || x.Sells.Count > 0).ToList();
            var frames = new List<byte[]>(_daysFrames);
            frames.AddRange(books.Select(book => BroadcastMessage.WriteMarketPicture(Picture(book.ScripCode))));
            frames.AddRange(books.Where(book => book.OpenInterest > 0).Select(OpenInterestFrame));
            frames.AddRange(_indices.Select(index => IndexPicture(index).Write()));
            frames.AddRange(Bulletins);
            return frames;
        }
    }
}

namespace TradingServer
{
    using System.Collections.Generic;
    using CommonFrontEnd.Model.ETIMessageStructure;

    public partial class TradingServer
    {
        /// <summary>
        /// The market-picture query (Profile/MessageTypes.ini 1301) is answered from the book.
        /// </summary>
        private static readonly bool MarketHandlers =
            Handle(1301, (session, request, tag) => session.Server.MarketInfo(session, (EQUERYPCASMKTINFOREQ)request, tag));

        private void MarketInfo(Session session, EQUERYPCASMKTINFOREQ request, uint tag)
        {
            BroadcastReceiver.ScripDetails picture = Market.Picture(request.ScripCodes_la);
            var reply = new EPCASQUERYMKTINFOREPLY
            {
                ReplyCode_s = Accepted, NoOfRecs_s = 1, ScripCode_l = picture.ScripCode_l, OpenRate_l = picture.OpenRate_l,
                CloseRate_l = picture.PrevClosePrice_l, HighRate_l = picture.HighRate_l, LowRate_l = picture.LowRate_l,
                NoOfTrades_l = (int)picture.NoOfTrades_l, TradedVolume_l = picture.TradedVolume_l, TradedValue_l = picture.TradedValue_l,
                LtradeQty_l = picture.LastTradeQty_l, LtradeRate_l = picture.LastTradeRate_l, TotBuyQty_l = picture.TotBuyQty_l,
                TotSellQty_l = picture.TotSellQty_l, LowerCktLimit_l = picture.LowerCktLmt_l, UpperCktLimit_l = picture.UpperCktLmt_l,
                WeightedAvg_l = picture.WtAvgRate_l, SessionNo_s = picture.SessionNo_s,
                LTPHour_c = picture.LTP_HH_s.ToString(), LTPMinute_c = picture.LTP_MM_s.ToString(), LTPSecond_c = picture.LTP_SS_s.ToString(),
                // No unit of trading given (a number: 0) and no block deal.
                Unit_c = "0", AlNnFlag_c = "N",
                NoOfPricePoint_s = (short)picture.Det.Length, lstPCASBESTRATESOLDGrp = new List<object>()
            };
            foreach (BroadcastReceiver.BestFive level in picture.Det)
                reply.lstPCASBESTRATESOLDGrp.Add(new cEPCASBESTRATESOLD
                {
                    BuyRate_l = level.BuyRate_l, BuyQty_l = level.BuyQty_l, NoOfBidBuy_l = level.NoOfBidBuy_l,
                    SellRate_l = level.SellRate_l, SellQty_l = level.SellQty_l, NoOfBidSell_l = level.NoOfBidSell_l
                });
            session.Send(reply, tag);
        }
    }
}
