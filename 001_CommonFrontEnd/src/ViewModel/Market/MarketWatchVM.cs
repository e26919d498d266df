using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using BroadcastMaster;
using CommonFrontEnd.Model;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.TWSBroadcast;
using SubscribeList;
using BcastScripDetails = BroadcastReceiver.ScripDetails;

namespace CommonFrontEnd.ViewModel
{
    /// <summary>
    /// The market watch (touchline): the scrips the user added, each row updated by the broadcast
    /// of its scrip and by the market-picture replies.
    /// </summary>
    public class MarketWatchVM : BaseViewModel
    {
        public static ObservableCollection<MarketWatchModel> TouchlineCollection = new ObservableCollection<MarketWatchModel>();
        public static bool isWatchChanged;

        /// <summary>
        /// The user's watches (one a tab), each a list of scrip codes saved as a CSV file of
        /// Profile/MarketWatch (one scrip a line: its id and its code), where the alert settings'
        /// watch-list alerts read them.
        /// </summary>
        public static Dictionary<string, List<int>> Watches = new Dictionary<string, List<int>>();
        public static string SelectedWatch = "Default";
        public static string MarketWatchPath = Path.Combine(Environment.CurrentDirectory, "Profile", "MarketWatch");

        /// <summary>
        /// "UserDefine" for a watch read from or saved to a file, "Default" for a new one.
        /// </summary>
        public static string FileType = "Default";

        private static bool _listening;

        public static void Listen()
        {
            if (_listening)
                return;
            _listening = true;
            BroadcastProcessor.OnMarketPicture += s => UiThread.Run(() => Update(s));
        }

        public ObservableCollection<MarketWatchModel> Touchline
        {
            get { return TouchlineCollection; }
        }

        /// <summary>
        /// Reads the saved watches; with none, starts the default one.
        /// </summary>
        public static void ReadWatches()
        {
            Watches.Clear();
            if (Directory.Exists(MarketWatchPath))
                foreach (string file in Directory.GetFiles(MarketWatchPath, "*.csv").OrderBy(x => x))
                    Watches[Path.GetFileNameWithoutExtension(file)] = File.ReadAllLines(file).Where(x => x.Trim().Length > 0).Select(x => Convert.ToInt32(x.Split(',')[1].Trim())).ToList();
            if (Watches.Count == 0)
                Watches["Default"] = new List<int>();
            SelectWatch(Watches.Keys.First());
        }

        /// <summary>
        /// Shows the scrips of a watch, creating it when new.
        /// </summary>
        public static void SelectWatch(string name)
        {
            if (!Watches.ContainsKey(name))
                Watches[name] = new List<int>();
            SelectedWatch = name;
            FileType = File.Exists(WatchFile(name)) ? "UserDefine" : "Default";
            TouchlineCollection.Clear();
            foreach (int scripCode in Watches[name].ToList())
                ShowScrip(scripCode);
        }

        private static string WatchFile(string name)
        {
            return Path.Combine(MarketWatchPath, name + ".csv");
        }

        /// <summary>
        /// Saves the watch shown to its file.
        /// </summary>
        public static void OnClickOfSaveProfileSelection(object obj)
        {
            Directory.CreateDirectory(MarketWatchPath);
            File.WriteAllLines(WatchFile(SelectedWatch), TouchlineCollection.Select(x => x.ScriptId1 + "," + x.Scriptcode1));
            FileType = "UserDefine";
            isWatchChanged = false;
        }

        /// <summary>
        /// Closes a watch's tab; its file stays.
        /// </summary>
        public static void DeleteTabItems_Click(TabItem tab, int index)
        {
            TabControl tabs = tab.Parent as TabControl;
            if (tabs != null)
                tabs.Items.Remove(tab);
            string name = Watches.Keys.ElementAtOrDefault(index);
            if (name != null)
                Watches.Remove(name);
            if (name == SelectedWatch)
                TouchlineCollection.Clear();
        }

        /// <summary>
        /// Adds a scrip by code, subscribes to its broadcast and shows what memory already holds.
        /// Returns false for a code the masters do not know or a scrip already in the watch.
        /// </summary>
        public static bool AddScrip(int scripCode)
        {
            if (BroadcastProcessor.SegmentOf(scripCode) == "" || TouchlineCollection.Any(x => x.Scriptcode1 == scripCode))
                return false;
            if (!Watches.ContainsKey(SelectedWatch))
                Watches[SelectedWatch] = new List<int>();
            Watches[SelectedWatch].Add(scripCode);
            isWatchChanged = true;
            ShowScrip(scripCode);
            return true;
        }

        private static void ShowScrip(int scripCode)
        {
            string segment = BroadcastProcessor.SegmentOf(scripCode);
            MarketWatchModel row = new MarketWatchModel { Scriptcode1 = scripCode, Segment_Market = segment };
            if (MasterSharedMemory.objMastertxtDictBaseZALVITRO.ContainsKey(scripCode))
            {
                row.ScriptId1 = MasterSharedMemory.objMastertxtDictBaseZALVITRO[scripCode].ScripId;
                row.ScripName = MasterSharedMemory.objMastertxtDictBaseZALVITRO[scripCode].ScripName;
            }
            else if (MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO.ContainsKey(scripCode))
                row.ScriptId1 = MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO[scripCode].ScripId;
            else if (MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO.ContainsKey(scripCode))
                row.ScriptId1 = MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO[scripCode].ScripId;
            TouchlineCollection.Add(row);
            SubscribeScripMemory.objMasterSubscribeScrip.TryAdd(scripCode, new SubscribeScrip { ScripCode_l = scripCode, UpdateFlag_s = 1 });

            BcastScripDetails known;
            if (BroadcastMasterMemory.objScripDetailsConDict.TryGetValue(scripCode, out known))
                Update(known);
        }

        /// <summary>
        /// Updates the row of a scrip from its broadcast market picture.
        /// </summary>
        public static void Update(BcastScripDetails s)
        {
            MarketWatchModel row = TouchlineCollection.FirstOrDefault(x => x.Scriptcode1 == s.ScripCode_l);
            if (row == null)
                return;
            double divisor = s.Segment == "Currency" ? 10000.0 : 100.0;
            string format = s.Segment == "Currency" ? "{0:0.0000}" : "{0:0.00}";
            // A side the book no longer holds (an empty best five, or no rate on that side) shows
            // empty, as in the best five.
            BroadcastReceiver.BestFive top = s.Det.Length > 0 ? s.Det[0] : new BroadcastReceiver.BestFive();
            row.BuyQualtity1 = top.BuyQty_l;
            row.BuyRate1 = top.BuyRate_l == 0 ? "" : string.Format(format, top.BuyRate_l / divisor);
            row.NoofBidBuy1 = top.NoOfBidBuy_l;
            row.SellQuantity1 = top.SellQty_l;
            row.SellRate1 = top.SellRate_l == 0 ? "" : string.Format(format, top.SellRate_l / divisor);
            row.NoOfBidSell1 = top.NoOfBidSell_l;
            row.LTP1 = string.Format(format, s.LastTradeRate_l / divisor);
            row.LTQ1 = s.LastTradeQty_l;
            row.LastTradeTime = string.Format("{0:00}:{1:00}:{2:00}", s.LTP_HH_s, s.LTP_MM_s, s.LTP_SS_s);
            row.OpenRate = string.Format(format, s.OpenRate_l / divisor);
            row.HighRate = string.Format(format, s.HighRate_l / divisor);
            row.LowRate = string.Format(format, s.LowRate_l / divisor);
            row.CloseRate = string.Format(format, s.PrevClosePrice_l / divisor);
            row.WtAvgRateL = string.Format(format, s.WtAvgRate_l / divisor);
            row.NoOfTrds = s.NoOfTrades_l;
            row.CtVolume = s.TradedVolume_l;
            row.TotBuyQtyL = s.TotBuyQty_l;
            row.TotSellQtyL = s.TotSellQty_l;
            row.LowerCtLmt = string.Format(format, s.LowerCktLmt_l / divisor);
            row.UpperCtLmt = string.Format(format, s.UpperCktLmt_l / divisor);
            row.OI = s.OI;
            row.OIChange = s.ChangeInOI;
            if (s.PrevClosePrice_l != 0 && s.LastTradeRate_l != 0)
            {
                row.ChangeL = string.Format(format, (s.LastTradeRate_l - s.PrevClosePrice_l) / divisor);
                row.ChangePercentage = string.Format("{0:0.00}", (s.LastTradeRate_l - s.PrevClosePrice_l) * 100.0 / s.PrevClosePrice_l);
            }
        }

        /// <summary>
        /// Takes a market-picture reply (MemberQuery) into the watch: MemberQuery has already put
        /// it into BroadcastMasterMemory.
        /// </summary>
        public static void objBroadCastProcessor_OnBroadCastRecievedNew(ScripDetails objScripDetails)
        {
            BcastScripDetails s;
            if (BroadcastMasterMemory.objScripDetailsConDict.TryGetValue(objScripDetails.ScriptCode_ZalvitroToken_NseToken, out s))
                UiThread.Run(() => Update(s));
        }
    }
}
