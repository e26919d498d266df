/*
 * Decodes each frame body by its leading 16-bit message type, builds the program's models from it
 * and raises one static event per kind. Market pictures and open interest also update the shared
 * scrip dictionary, and market pictures go on to the subscribe queue and AlertChecker. Every
 * handler runs on the thread that calls Process, which for BroadcastClient is its reader thread. A
 * failure while decoding or handling one frame is logged, and the next frame is still processed.
 */
using System;
using System.IO;
using BroadcastMaster;
using BroadcastReceiver;
using CommonFrontEnd.Common;
using IdicesDetailsMain = CommonFrontEnd.Model.IdicesDetailsMain;
using NewsModel = CommonFrontEnd.Model.NewsModel;
using CommonFrontEnd.Model.Session;
using CommonFrontEnd.SharedMemories;
using SubscribeList;

namespace CommonFrontEnd.TWSBroadcast
{
    /// <summary>
    /// Reads each frame of the broadcast feed, keeps the market picture and index values in
    /// BroadcastMasterMemory, checks the alert settings and tells the windows.
    /// </summary>
    public static class BroadcastProcessor
    {
        /// <summary>
        /// Raised once for each processed market picture, after any alerts it caused.
        /// </summary>
        public static event Action<ScripDetails> OnMarketPicture;
        public static event Action<IdicesDetailsMain> OnIndex;
        public static event Action<SessionModel> OnSession;
        public static event Action<NewsModel> OnNews;
        public static event Action<OpenInterestBroadcast> OnOpenInterest;
        public static event Action<VarPercentageMessage> OnVarPercentage;
        public static event Action<RBIReferenceRateBroadcast> OnRBIReferenceRate;
        public static event Action<AlertCatcherData> OnAlert;
        public static event Action<BulletinBroadcast> OnBulletin;

        /// <summary>
        /// Handles one frame body (message type and fields, without the length).
        /// </summary>
        public static void Process(byte[] body)
        {
            try
            {
                // BinaryReader reads little-endian, so the fields after the type are decoded in
                // that byte order.
                BinaryReader reader = new BinaryReader(new MemoryStream(body));
                short messageType = reader.ReadInt16();
                // A type not listed here is read no further and ignored.
                switch (messageType)
                {
                    case BroadcastMessage.MarketPicture:
                        ProcessMarketPicture(BroadcastMessage.ReadMarketPicture(reader));
                        break;
                    case BroadcastMessage.Index:
                        ProcessIndex(IndexBroadcast.Read(reader));
                        break;
                    case BroadcastMessage.Session:
                        ProcessSession(SessionMessage.Read(reader));
                        break;
                    case BroadcastMessage.News:
                        NewsBroadcast news = NewsBroadcast.Read(reader);
                        // News is only mapped and raised; it is not stored anywhere.
                        OnNews?.Invoke(new NewsModel { NewsCategory = news.Category, NewsId = news.NewsId, NewsHeadline = news.Headline, ObjNewsURL = news.Url });
                        break;
                    case BroadcastMessage.OpenInterest:
                        ProcessOpenInterest(OpenInterestBroadcast.Read(reader));
                        break;
                    case BroadcastMessage.VarPercentage:
                        OnVarPercentage?.Invoke(VarPercentageMessage.Read(reader));
                        break;
                    case BroadcastMessage.RBIReferenceRate:
                        OnRBIReferenceRate?.Invoke(RBIReferenceRateBroadcast.Read(reader));
                        break;
                    case BroadcastMessage.Bulletin:
                        OnBulletin?.Invoke(BulletinBroadcast.Read(reader));
                        break;
                }
            }
            catch (Exception ex)
            {
                // Catching here keeps one malformed frame or failing handler from ending
                // BroadcastClient's read loop.
                ExceptionUtility.LogError(ex);
            }
        }

        private static void ProcessMarketPicture(ScripDetails s)
        {
            ScripDetails previous;
            // Null for a scrip's first picture; it may also be a placeholder created by
            // ProcessOpenInterest.
            BroadcastMasterMemory.objScripDetailsConDict.TryGetValue(s.ScripCode_l, out previous);
            if (previous != null)
            {
                // Limits and open interest come in messages of their own: keep them.
                s.HasLppCome = previous.HasLppCome;
                s.LowerLimitExecutionPrice = previous.LowerLimitExecutionPrice;
                s.UpperLimitExecutionPrice = previous.UpperLimitExecutionPrice;
                s.OI = previous.OI;
                s.OIValue = previous.OIValue;
                s.ChangeInOI = previous.ChangeInOI;
            }
            // Recomputed from the masters on every picture.
            s.Segment = SegmentOf(s.ScripCode_l);
            // Stored before the alerts run, so the dictionary already holds the new picture while
            // AlertChecker still gets the old one as previous.
            BroadcastMasterMemory.objScripDetailsConDict[s.ScripCode_l] = s;
            // Queued for any code present in the subscription dictionary, whatever its
            // UpdateFlag_s.
            if (SubscribeScripMemory.objMasterSubscribeScrip.ContainsKey(s.ScripCode_l))
                SubscribeScripMemory.SubscribeScripQueue.Enqueue(s);

            // One OnAlert per alert, all raised before OnMarketPicture.
            foreach (AlertCatcherData alert in AlertChecker.Check(previous, s))
                OnAlert?.Invoke(alert);
            OnMarketPicture?.Invoke(s);
        }

        private static void ProcessIndex(IndexBroadcast index)
        {
            IdicesDetailsMain details = new IdicesDetailsMain
            {
                IndexCode = index.IndexCode,
                IndexValue = index.IndexValue,
                IndexHigh = index.IndexHigh,
                IndexLow = index.IndexLow,
                IndexOpen = index.IndexOpen,
                PreviousIndexClose = index.PreviousIndexClose,
                Session = index.Session,
                Hour = index.Hour,
                Minute = index.Minute,
                Second = index.Second
            };
            // An index missing from the index master leaves IndexId unset.
            if (MasterSharedMemory.objIndicesDict.ContainsKey(index.IndexCode))
                details.IndexId = MasterSharedMemory.objIndicesDict[index.IndexCode].ExistingShortName_ca;
            // Percentage change from the previous close, rounded to two places, e.g. 20000 to
            // 20150 gives 0.75; a zero close leaves it unset.
            if (details.PreviousIndexClose != 0)
                details.IndexChangeValue = Math.Round((details.IndexValue - details.PreviousIndexClose) * 100.0 / details.PreviousIndexClose, 2);
            BroadcastMasterMemory.objIndexDetailsConDict[index.IndexCode] = details;
            OnIndex?.Invoke(details);
        }

        private static void ProcessSession(SessionMessage session)
        {
            // MarketType 0 shows as Normal and any other value as its number; StartEnd 'S' becomes
            // Start and any other value End.
            SessionModel model = new SessionModel
            {
                MsgType = "Session",
                Time = string.Format("{0:00}:{1:00}:{2:00}", session.Hour, session.Minute, session.Second),
                ProductId = session.ProductId,
                MarketType = session.MarketType == 0 ? "Normal" : session.MarketType.ToString(),
                SessionNo = session.SessionNo,
                StartEndFlag = session.StartEnd == 'S' ? "Start" : "End",
                SessionType = SessionName(session.SessionNo)
            };
            OnSession?.Invoke(model);
        }

        private static void ProcessOpenInterest(OpenInterestBroadcast oi)
        {
            // Open interest can arrive before any market picture; a placeholder holding only code
            // and segment keeps the values until ProcessMarketPicture copies them onto the first
            // real picture.
            ScripDetails s = BroadcastMasterMemory.objScripDetailsConDict.GetOrAdd(oi.ScripCode, code => new ScripDetails { ScripCode_l = code, Segment = SegmentOf(code) });
            // Written onto the stored object in place, so no market picture event is raised for
            // this change.
            s.OI = oi.OI;
            s.OIValue = oi.OIValue;
            s.ChangeInOI = oi.ChangeInOI;
            OnOpenInterest?.Invoke(oi);
        }

        /// <summary>
        /// Numbers outside 0 to 3 are shown as the number itself.
        /// </summary>
        public static string SessionName(short sessionNo)
        {
            switch (sessionNo)
            {
                case 0: return "Pre-open";
                case 1: return "Continuous";
                case 2: return "Closing";
                case 3: return "Post-close";
                default: return sessionNo.ToString();
            }
        }

        /// <summary>
        /// The masters are checked in a fixed order and the first match wins; a code in none of
        /// them gives an empty segment.
        /// </summary>
        public static string SegmentOf(int scripCode)
        {
            if (MasterSharedMemory.objMastertxtDictBaseZALVITRO.ContainsKey(scripCode)) return "Equity";
            if (MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO.ContainsKey(scripCode)) return "Derivative";
            if (MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO.ContainsKey(scripCode)) return "Currency";
            if (MasterSharedMemory.objMasterCommodityDictBaseZALVITRO.ContainsKey(scripCode)) return "Commodity";
            return "";
        }
    }
}
