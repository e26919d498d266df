/*
 * Turns exchange trade replies into TradeUMS display records and feeds them into shared in-memory
 * state. ProcessTrades looks up the reply's class name in ConfigurationMasterMemory.UmsDict and
 * adds the reply's record count to the logon-status and personal-download counters.
 * ProcessRawResponse picks one of four mapping paths by login role and offline/online state. Each
 * path copies every group of the reply into a fresh TradeUMS, fills it in through GetTradeDetails
 * with scrip master data, and adds settlement-number parts and date/time strings. ProcessResponse
 * runs the online path, then applies the resulting trade to its order in
 * MemoryManager.OrderDictionary or parks it through AddOrUpdateValueInTradeParkMemory. The class
 * has no fields, so every method reads and writes static singletons and dictionaries that the rest
 * of the session shares.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.PersonalDownload;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.Common;
using System.Windows;
using System.Data;

namespace CommonFrontEnd.Processor.Trade
{
    /// <summary>
    /// Stateless base for trade processors: all effects go to static memories, so two processor
    /// instances handling replies act on the same counters, order dictionary and park memory.
    /// </summary>
    public abstract class BaseProcessor
    {
        /// <summary>
        /// Counts downloaded trades only; it does not build TradeUMS records. The record count of
        /// one reply is added once to the logon status of the current segment and once to the
        /// personal-download view model, so the two counters move together.
        /// </summary>
        public void ProcessTrades(CommonFrontEnd.Model.ETIMessageStructure.EBaseTradeReply oEBaseTradeReply)
        {
            // The runtime class name, not the declared type, is what gets matched, so a derived
            // reply class needs its own entry in UmsDict to be counted.
            string modelName = oEBaseTradeReply.GetType().Name;
            // Names are compared after ToLower on both sides, so the match ignores case; if
            // several entries share the name, FirstOrDefault takes the first the dictionary
            // enumerates.
            var response = ConfigurationMasterMemory.UmsDict.Where(x => x.Value.Name.ToLower() == modelName.ToLower()).FirstOrDefault();
            // With no matching entry FirstOrDefault returns the default pair, whose numeric Key is
            // 0, so neither branch below runs and nothing is counted.
            long ResponseType = response.Key;

            // The reply type is chosen by the configured key, not by testing the object's type;
            // the key and the actual class must agree for the cast below to succeed.
            if (ResponseType == 1095L)//Trader
            {
                ETraderTradeUMS _object = new ETraderTradeUMS();
                // The as cast replaces the freshly constructed object; NoOfRecords is read from it
                // without a null check, so a reply whose name maps to 1095 must really be an
                // ETraderTradeUMS.
                _object = oEBaseTradeReply as ETraderTradeUMS;
                // NoOfRecords is narrowed with an unchecked int cast, and the counter slot is
                // chosen by the logged-in SegmentIndex, which must be a valid index into
                // objLogOnStatus.
                MainWindowVM.objLogOnStatus[UtilityLoginDetails.GETInstance.SegmentIndex].TradesDwnldCount += (int)_object.NoOfRecords;
                PersonalDownloadVM.GetInstance.TradeDownloadCount += (int)_object.NoOfRecords;
            }
            else if (ResponseType == 50004L)//Admin
            {
                EAdminTradeUMS _object = new EAdminTradeUMS();
                _object = oEBaseTradeReply as EAdminTradeUMS;
                // Same counting as the trader branch, driven by the admin reply's record count and
                // with the same precondition on the cast.
                MainWindowVM.objLogOnStatus[UtilityLoginDetails.GETInstance.SegmentIndex].TradesDwnldCount += (int)_object.NoOfRecords;
                PersonalDownloadVM.GetInstance.TradeDownloadCount += (int)_object.NoOfRecords;
            }

        }
        /// <summary>
        /// Fills in the scrip-dependent fields of a trade in place from
        /// MasterSharedMemory.objScripMasterDictAll. The exchange string is passed only to the ISIN
        /// lookup; the segment string is stored on the trade and parsed into a ScripSegment id. A
        /// scrip missing from the master only gets a two-decimal price, and its name, group, ISIN
        /// and segment fields keep whatever the caller set.
        /// </summary>
        private void GetTradeDetails(ref CommonFrontEnd.Model.Trade.TradeUMS oTradeUMS, string exchange, string segment)
        {

            // ContainsKey followed by the indexer reads the dictionary twice; the entry is
            // expected to stay present between the two reads.
            if (MasterSharedMemory.objScripMasterDictAll.ContainsKey(oTradeUMS.ScripCode))
            {
                ScripMasterAll _oScripMasterAll = new ScripMasterAll();
                          _oScripMasterAll = MasterSharedMemory.objScripMasterDictAll[oTradeUMS.ScripCode];

              oTradeUMS.Segment = segment;
              // segmentNo is converted to UInt16, so a non-numeric or out-of-range value throws
              // and is caught by the caller's handler.
              oTradeUMS.Market = Convert.ToUInt16(_oScripMasterAll.segmentNo);
              oTradeUMS.ScripName = _oScripMasterAll.ScripName;
              oTradeUMS.ScripGroup = _oScripMasterAll.GroupName;
              oTradeUMS.ScripID = _oScripMasterAll.ScripId;
              // The ISIN comes from CommonFunctions rather than the master entry, keyed by scrip
              // code, exchange and segment.
              oTradeUMS.ISIN = CommonFunctions.GetISIN(oTradeUMS.ScripCode, exchange, segment);
              oTradeUMS.DecimalLocator = _oScripMasterAll.Precision;
              // Rate is an integer scaled by 10 to the power of the scrip's precision. With Rate
              // 12345 and precision 2 this gives 123.45; with precision 4 it gives 1.2345. The
              // division runs in double before conversion to decimal.
              oTradeUMS.RateInRupees = Convert.ToDecimal((double)oTradeUMS.Rate / Math.Pow(10, (double)oTradeUMS.DecimalLocator));
              // Only precision 4 keeps four decimals in the display string; every other precision
              // is shown with two, so a precision-3 price of 12.345 is rounded to two places.
              if (oTradeUMS.DecimalLocator == 4)
              {
                  oTradeUMS.RateInRupeesString = string.Format("{0:0.0000}", oTradeUMS.RateInRupees);
              }
              else
              {
                  oTradeUMS.RateInRupeesString = string.Format("{0:0.00}", oTradeUMS.RateInRupees);
              }


              // QuantityMultiplier is copied from the master so later quantity displays can scale
              // LastQty by it.
              oTradeUMS.QuantityMultiplier = _oScripMasterAll.QuantityMultiplier;

              // Enum.Parse requires segment to be the exact name of a ScripSegment member; any
              // other value throws ArgumentException, which ends the caller's processing through
              // its catch block.
              oTradeUMS.SegmentId = (int)Enum.Parse(typeof(CommonFrontEnd.Common.Enumerations.Order.ScripSegment), segment);
            }
            else
            {
                // Fallback for scrips missing from the master: two decimals are assumed, so Rate
                // 9950 becomes 99.50 and the string "99.50".
                oTradeUMS.RateInRupees = Convert.ToDecimal(oTradeUMS.Rate / Math.Pow(10, (double)2));
                oTradeUMS.RateInRupeesString = string.Format("{0:0.00}", oTradeUMS.RateInRupees);
           }
        }

        /// <summary>
        /// Builds TradeUMS records from a trade reply and returns one of them. The branch is chosen
        /// by the login role (compared case-insensitively) and by state, which must be exactly
        /// "offline" or "online". Any other combination, a reply of the wrong class, or an empty
        /// group list returns null. oTradeUMS is reassigned on every loop pass, so the returned
        /// trade is the one built from the last group. Earlier groups survive only through the
        /// odd-lot list and the log files. Any exception is logged and swallowed, and the method
        /// returns whatever oTradeUMS held at that moment.
        /// </summary>
        public CommonFrontEnd.Model.Trade.TradeUMS ProcessRawResponse(CommonFrontEnd.Model.ETIMessageStructure.EBaseTradeReply oEBaseTradeReply, string state)
        {
            CommonFrontEnd.Model.Trade.TradeUMS oTradeUMS = null;
            // The odd-lot list holds the odd-lot trades of this reply only.
            MainWindowVM.AddOddLotUMSInMemory.Clear();
            try
            {
                // Offline trader replies come from the download path and are the only branch that
                // also updates message-tag, slice and institution-tag memories.
                if (UtilityLoginDetails.GETInstance.Role.ToLower() == "trader" && state == "offline")
                {
                    ETraderTradeUMS oETraderTradeUMS = oEBaseTradeReply as ETraderTradeUMS;

                    // The as cast yields null for a reply of another class, and that case, a null
                    // list and an empty list all skip the branch, leaving the result null.
                    if (oETraderTradeUMS != null && oETraderTradeUMS.lstETraderTradeUMSGrp != null && oETraderTradeUMS.lstETraderTradeUMSGrp.Count > 0)
                    {
                        var itemCount = oETraderTradeUMS.lstETraderTradeUMSGrp.Count;
                              for (int iTraderTradeCounter = 0; iTraderTradeCounter < itemCount; iTraderTradeCounter++)
                              {
                                      // A new TradeUMS per group keeps earlier trades, already
                                      // added to the odd-lot list, from being overwritten by later
                                      // groups.
                                      oTradeUMS = new CommonFrontEnd.Model.Trade.TradeUMS();
                                      bool isBowTagTrade = false;
                                      CommonFrontEnd.Model.ETIMessageStructure.ETraderTradeUMSGrp oETraderTradeUMSGrp = new CommonFrontEnd.Model.ETIMessageStructure.ETraderTradeUMSGrp();
                                      // The explicit cast throws InvalidCastException if the list
                                      // holds a different element type; the outer catch then stops
                                      // the whole reply.
                                      oETraderTradeUMSGrp = (CommonFrontEnd.Model.ETIMessageStructure.ETraderTradeUMSGrp)oETraderTradeUMS.lstETraderTradeUMSGrp[iTraderTradeCounter];


                                      if (oETraderTradeUMSGrp != null)
                                      {
                                          if (UtilityLoginDetails.GETInstance.IsBOWLoggedIN)
                                              isBowTagTrade = true;

                                          oTradeUMS.ScripCode = oETraderTradeUMSGrp.ScripCode;
                                          string transID = oETraderTradeUMSGrp.TransactionId.ToString();
                                          // TransactionTag picks one of three paths. Above
                                          // 1300000000 the institution message-tag memory is
                                          // synced and the trade is marked institutional. From
                                          // 100000001 to 1300000000 the order-slice memories are
                                          // updated. Up to 100000000 only MaxMessageTag may
                                          // change. For example, tag 1300000005 goes to the
                                          // institution path, tag 200000000 to the slice path, and
                                          // tag 500 with MaxMessageTag 400 to the last branch.
                                          if (oETraderTradeUMSGrp.TransactionTag > 100000000)
                                          {
                                              if (oETraderTradeUMSGrp.TransactionTag > 1300000000)
                                              {
                                                  // The tag is cast to Int32 before the sync call;
                                                  // values above Int32.MaxValue would wrap in this
                                                  // unchecked cast.
                                                  CommonFunctions.SyncInstitutionMessageTagMemory((Int32)oETraderTradeUMSGrp.TransactionTag);
                                                  oTradeUMS.IsInstTrade = true;
                                              }
                                              else
                                              {
                                                  // The slice memories are keyed by transaction id,
                                                  // tag, the literal reply code 1095 and the scrip
                                                  // code as text.
                                                  CommonFunctions.UpdateOrderSliceMemories(oETraderTradeUMSGrp.TransactionId.ToString(), Convert.ToInt32(oETraderTradeUMSGrp.TransactionTag), 1095, oETraderTradeUMSGrp.ScripCode.ToString());
                                              }
                                          }
                                          else if (oETraderTradeUMSGrp.TransactionTag > UtilityLoginDetails.GETInstance.MaxMessageTag)
                                          {
                                              // The comparison uses the group's TransactionTag,
                                              // but the value stored is the reply-level MessageTag
                                              // converted with Convert.ToInt32, which throws
                                              // OverflowException when it does not fit.
                                              UtilityLoginDetails.GETInstance.MaxMessageTag = Convert.ToInt32(oETraderTradeUMS.MessageTag);
                                          }
                                          oTradeUMS.BSFlag = oETraderTradeUMSGrp.BuyOrSell;
                                          oTradeUMS.FreeText1 = oETraderTradeUMSGrp.ClientId;
                                          oTradeUMS.CAClass = oETraderTradeUMSGrp.CAClass;
                                          oTradeUMS.OppMemberId = oETraderTradeUMSGrp.OppMemberId;
                                          oTradeUMS.OppTraderId = oETraderTradeUMSGrp.OppTraderId;
                                          oTradeUMS.CPCode = oETraderTradeUMSGrp.OrderTimeStamp;
                                          oTradeUMS.LastQty = oETraderTradeUMSGrp.Qty;
                                          oTradeUMS.Rate = oETraderTradeUMSGrp.Rate;
                                          oTradeUMS.LastPx = oETraderTradeUMSGrp.Rate;
                                          // UniqueTradeKey identifies one side of one trade: scrip
                                          // 500325, trade 77 and a BuyOrSell value of B give
                                          // "500325_77_B". It differs from the scrip_transaction
                                          // key used to find the order.
                                          oTradeUMS.UniqueTradeKey = string.Format("{0}_{1}_{2}", oETraderTradeUMSGrp.ScripCode, oETraderTradeUMSGrp.TradeId, oETraderTradeUMSGrp.BuyOrSell);
                                          oTradeUMS.TradeID = oETraderTradeUMSGrp.TradeId;
                                          oTradeUMS.TransactionId = oETraderTradeUMSGrp.TransactionId;
                                          // OrderID mirrors TransactionId so the trade can be
                                          // matched to its order using the same id the order
                                          // dictionary key is built from.
                                          oTradeUMS.OrderID = oETraderTradeUMSGrp.TransactionId;
                                          oTradeUMS.TransactionTag = oETraderTradeUMSGrp.TransactionTag;
                                          oTradeUMS.OrderType = oETraderTradeUMSGrp.TransactionType;
                                          oTradeUMS.Yield = oETraderTradeUMSGrp.Yield;
                                          // Convert.ToSByte throws OverflowException above 127;
                                          // day, month and time parts fit, while the year goes to
                                          // UInt16.
                                          oTradeUMS.Day = Convert.ToSByte(oETraderTradeUMSGrp.Day);
                                          oTradeUMS.Month = Convert.ToSByte(oETraderTradeUMSGrp.Month);
                                          oTradeUMS.Year = Convert.ToUInt16(oETraderTradeUMSGrp.Year);
                                          oTradeUMS.Hour = Convert.ToSByte(oETraderTradeUMSGrp.Hour);
                                          oTradeUMS.Minute = Convert.ToSByte(oETraderTradeUMSGrp.Minute);
                                          oTradeUMS.Second = Convert.ToSByte(oETraderTradeUMSGrp.Second);
                                          // SettlementNo holds the full string; the same lookup is
                                          // repeated below to split it into SettlNo parts.
                                          oTradeUMS.SettlementNo = CommonFunctions.GetSettlementNo(oTradeUMS.ScripCode);
                                      }

                                      // The trade was created at the top of this pass, so the
                                      // enrichment below runs on every iteration, including one
                                      // where the group was null.
                                      if (oTradeUMS != null)
                                          {
                                          string key = string.Format("{0}_{1}", oTradeUMS.ScripCode, oTradeUMS.TransactionId);

                                          // GetSegmentID yields a segment name, which is compared
                                          // with the enum member's name string.
                                          string exchange = CommonFunctions.GetSegmentID(oTradeUMS.ScripCode);

                                          // Only the NEquity segment is priced against NSE. Every
                                          // other segment, including an unrecognised one, is
                                          // treated as ZALVITRO.
                                          if (exchange == CommonFrontEnd.Common.Enumerations.Segment.NEquity.ToString())
                                          {
                                              // The segment name from GetSegmentID is passed as
                                              // the segment, so GetTradeDetails parses it into a
                                              // ScripSegment and stores it on the trade.
                                              GetTradeDetails(ref oTradeUMS, CommonFrontEnd.Common.Enumerations.Exchange.NSE.ToString(), exchange);
                                          }
                                          else
                                          {
                                              GetTradeDetails(ref oTradeUMS, CommonFrontEnd.Common.Enumerations.Exchange.ZALVITRO.ToString(), exchange);
                                          }

                                          // SettlNo always gets three slots, so readers can index
                                          // 0 to 2 without checking for missing parts.
                                          oTradeUMS.SettlNo = new string[3];

                                          // A non-empty settlement number is expected to contain
                                          // '/': "12/345" gives SettlNo { "12", "345", "12/345" }.
                                          // A value without '/' makes index 1 throw, and the outer
                                          // catch ends processing of the reply.
                                          string sNo = CommonFunctions.GetSettlementNo(oTradeUMS.ScripCode);
                                          if (!String.IsNullOrEmpty(sNo))
                                          {
                                              oTradeUMS.SettlNo[0] = sNo.Split('/')[0];
                                              oTradeUMS.SettlNo[1] = sNo.Split('/')[1];
                                              oTradeUMS.SettlNo[2] = sNo;
                                          }
                                          else
                                          {
                                              // Empty strings rather than nulls keep the three
                                              // slots safe to bind and compare when no settlement
                                              // number is known.
                                              oTradeUMS.SettlNo[0] = string.Empty;
                                              oTradeUMS.SettlNo[1] = string.Empty;
                                              oTradeUMS.SettlNo[2] = string.Empty;
                                          }

                                          // Trader ids 200 and 0 get only DateOnly; every other
                                          // trader id also gets TimeOnly. The {n:00} format pads
                                          // each part to two digits, so day 5 and month 3 print as
                                          // 05 and 03, a four-digit year keeps all its digits, and
                                          // time 9:7:3 prints as 09:07:03.
                                          if (new int[] { 200, 0 }.Any(x => x == UtilityLoginDetails.GETInstance.TraderId))
                                          {
                                              oTradeUMS.DateOnly = string.Format("{0:00}-{1:00}-{2:00}", oTradeUMS.Day, oTradeUMS.Month, oTradeUMS.Year);
                                          }
                                          else
                                          {
                                              oTradeUMS.TimeOnly = string.Format("{0:00}:{1:00}:{2:00}", oTradeUMS.Hour, oTradeUMS.Minute, oTradeUMS.Second);
                                              oTradeUMS.DateOnly = string.Format("{0:00}-{1:00}-{2:00}", oTradeUMS.Day, oTradeUMS.Month, oTradeUMS.Year);
                                          }

                                          // Int64.MinValue, Int64.MaxValue and negative values are
                                          // all treated as "no value" and shown as 0; this branch
                                          // clamps negatives, while the online branches below
                                          // check only the two extremes.
                                          if (oTradeUMS.UnderlyingDirtyPrice == Int64.MinValue || oTradeUMS.UnderlyingDirtyPrice == Int64.MaxValue || oTradeUMS.UnderlyingDirtyPrice < 0)
                                              oTradeUMS.UnderlyingDirtyPrice = 0;

                                          if (oTradeUMS.Yield == Int64.MinValue || oTradeUMS.Yield == Int64.MaxValue || oTradeUMS.Yield < 0)
                                              oTradeUMS.Yield = 0;

                                          // Client is the ClientId from the group with surrounding
                                          // spaces removed, which lets client filters compare it
                                          // without padding.
                                          oTradeUMS.Client = oTradeUMS.FreeText1.Trim();
                                          // Enum.GetName returns null when CAClass matches no
                                          // ClientTypes member, so ClientType can be null for an
                                          // unknown class.
                                          oTradeUMS.ClientType = Enum.GetName(typeof(Common.Enumerations.Order.ClientTypes), oTradeUMS.CAClass);
                                          // MemberId must fit in Int16; Convert.ToInt16 throws
                                          // otherwise and the outer catch ends the reply.
                                          oTradeUMS.MemberID = Convert.ToInt16(UtilityLoginDetails.GETInstance.MemberId);

                                          // Trades with OrderType "O" are collected in the odd-lot
                                          // list and logged here; ProcessResponse keeps such
                                          // trades out of the park memory.
                                          if (oTradeUMS.OrderType == "O")
                                          {
                                              MainWindowVM.AddOddLotUMSInMemory.Add(oTradeUMS);
                                              MainWindowVM.WriteLogFiles("Trade", oTradeUMS);
                                          }

                                      }

                              }
                          }
                }

                else if (UtilityLoginDetails.GETInstance.Role.ToLower() == "trader" && state == "online")
                {
                    // Online trader replies arrive as live updates; this branch does not touch
                    // message-tag or slice memories and does not collect odd-lot trades.
                    CommonFrontEnd.Model.ETIMessageStructure.ETraderTradeOnlineUMS oETraderTradeOnlineUMS = oEBaseTradeReply as CommonFrontEnd.Model.ETIMessageStructure.ETraderTradeOnlineUMS;
                    // As in the offline branch, a wrong reply class, a null list or an empty list
                    // leaves the result null.
                    if (oETraderTradeOnlineUMS != null && oETraderTradeOnlineUMS.lstETraderTradeOnlineUMSGrp != null && oETraderTradeOnlineUMS.lstETraderTradeOnlineUMSGrp.Count > 0)
                    {
                        var itemCount = oETraderTradeOnlineUMS.lstETraderTradeOnlineUMSGrp.Count;
                        {

                            {
                                for (int iTraderTradeCounter = 0; iTraderTradeCounter < itemCount; iTraderTradeCounter++)
                                {
                                    {
                                        {
                                            oTradeUMS = new CommonFrontEnd.Model.Trade.TradeUMS();
                                            // The reply-level MessageTag is copied onto each
                                            // trade; the offline trader branch leaves it unset.
                                            oTradeUMS.MessageTag = oETraderTradeOnlineUMS.MessageTag;
                                            CommonFrontEnd.Model.ETIMessageStructure.ETraderTradeOnlineUMSGrp oETraderTradeOnlineUMSGrp = new CommonFrontEnd.Model.ETIMessageStructure.ETraderTradeOnlineUMSGrp();
                                            oETraderTradeOnlineUMSGrp = (CommonFrontEnd.Model.ETIMessageStructure.ETraderTradeOnlineUMSGrp)oETraderTradeOnlineUMS.lstETraderTradeOnlineUMSGrp[iTraderTradeCounter];


                                            if (oETraderTradeOnlineUMSGrp != null)
                                            {

                                                // Institutional trades are recognised by the same
                                                // tag threshold as offline, but no institution-tag
                                                // memory is synced here.
                                                if (oETraderTradeOnlineUMSGrp.TransactionTag > 1300000000)
                                                    oTradeUMS.IsInstTrade = true;

                                                oTradeUMS.BSFlag = oETraderTradeOnlineUMSGrp.BuyOrSell;
                                                oTradeUMS.FreeText1 = oETraderTradeOnlineUMSGrp.ClientId;
                                                oTradeUMS.CAClass = oETraderTradeOnlineUMSGrp.CAClass;
                                                oTradeUMS.OppMemberId = oETraderTradeOnlineUMSGrp.OppMemberId;
                                                oTradeUMS.OppTraderId = oETraderTradeOnlineUMSGrp.OppTraderId;
                                                oTradeUMS.CPCode = oETraderTradeOnlineUMSGrp.OrderTimeStamp;
                                                oTradeUMS.LastQty = oETraderTradeOnlineUMSGrp.Qty;
                                                oTradeUMS.Rate = oETraderTradeOnlineUMSGrp.Rate;
                                                oTradeUMS.LastPx = oETraderTradeOnlineUMSGrp.Rate;
                                                oTradeUMS.ScripCode = oETraderTradeOnlineUMSGrp.ScripCode;
                                                oTradeUMS.TradeID = oETraderTradeOnlineUMSGrp.TradeId;
                                                oTradeUMS.TransactionId = oETraderTradeOnlineUMSGrp.TransactionId;
                                                oTradeUMS.OrderID = oETraderTradeOnlineUMSGrp.TransactionId;
                                                oTradeUMS.TransactionTag = oETraderTradeOnlineUMSGrp.TransactionTag;
                                                oTradeUMS.OrderType = oETraderTradeOnlineUMSGrp.TransactionType;
                                                oTradeUMS.Yield = oETraderTradeOnlineUMSGrp.Yield;
                                                oTradeUMS.Day = Convert.ToSByte(oETraderTradeOnlineUMSGrp.Day);
                                                oTradeUMS.Month = Convert.ToSByte(oETraderTradeOnlineUMSGrp.Month);
                                                oTradeUMS.Year = Convert.ToUInt16(oETraderTradeOnlineUMSGrp.Year);
                                                oTradeUMS.Hour = Convert.ToSByte(oETraderTradeOnlineUMSGrp.Hour);
                                                oTradeUMS.Minute = Convert.ToSByte(oETraderTradeOnlineUMSGrp.Minute);
                                                oTradeUMS.Second = Convert.ToSByte(oETraderTradeOnlineUMSGrp.Second);
                                                // Same scrip_trade_side key as the offline branch,
                                                // so offline and online copies of one trade get
                                                // equal UniqueTradeKey values.
                                                oTradeUMS.UniqueTradeKey = string.Format("{0}_{1}_{2}", oETraderTradeOnlineUMSGrp.ScripCode, oETraderTradeOnlineUMSGrp.TradeId, oETraderTradeOnlineUMSGrp.BuyOrSell);
                                                oTradeUMS.ScripCode = oETraderTradeOnlineUMSGrp.ScripCode;

                                                  // DealerName starts empty and is filled only for
                                                  // institutional trades whose split id is present in
                                                  // InstructionMemory.
                                                  oTradeUMS.DealerName = string.Empty;

                                                  if (oTradeUMS.IsInstTrade)
                                                  {
                                                      // The split id is derived from the transaction tag
                                                      // by CommonFunctions and used as the
                                                      // InstructionMemory key.
                                                      int splitID = CommonFunctions.GetSplitID(oETraderTradeOnlineUMSGrp.TransactionTag);
                                                      if (MainWindowVM.GetInstance.InstructionMemory.ContainsKey(splitID))
                                                      {
                                                          oTradeUMS.DealerName = MainWindowVM.GetInstance.InstructionMemory[splitID].InstShortName;
                                                      }
                                                  }

                                                // -1 stands for "scrip has no BOW internal token";
                                                // the order token is still built with it, e.g.
                                                // transaction 42 becomes "42_-1".
                                                long _dummyToken = -1;
                                                if (BroadcastMaster.BroadcastMasterMemory.DummyScripCodeToBOWInternalTokenDictionary.ContainsKey(oTradeUMS.ScripCode))
                                                    _dummyToken = BroadcastMaster.BroadcastMasterMemory.DummyScripCodeToBOWInternalTokenDictionary[oTradeUMS.ScripCode];

                                                // The order token joins transaction id and internal
                                                // token; it must match the key format used when
                                                // DummyBOWOrderDetailsDictionary was filled.
                                                string order_token = oTradeUMS.TransactionId.ToString() + "_" + _dummyToken.ToString();

                                                if (BroadcastMaster.BroadcastMasterMemory.DummyBOWOrderDetailsDictionary.ContainsKey(order_token))
                                                {
                                                    // Copies the entry's InternalOrderId into its
                                                    // BITSInternalOrderId, changing the shared
                                                    // order-details entry, not the trade.
                                                    BroadcastMaster.BroadcastMasterMemory.DummyBOWOrderDetailsDictionary[order_token].BITSInternalOrderId = BroadcastMaster.BroadcastMasterMemory.DummyBOWOrderDetailsDictionary[order_token].InternalOrderId;
                                                }

                                            }

                                            string key = string.Format("{0}_{1}", oTradeUMS.ScripCode, oTradeUMS.TransactionId);

                                            {
                                                // Enrichment here is not guarded by a null check;
                                                // the trade is created at the top of the pass, so it
                                                // always exists.
                                                string exchange = CommonFunctions.GetSegmentID(oTradeUMS.ScripCode);

                                                if (exchange == CommonFrontEnd.Common.Enumerations.Segment.NEquity.ToString())
                                                {
                                                    GetTradeDetails(ref oTradeUMS, CommonFrontEnd.Common.Enumerations.Exchange.NSE.ToString(), exchange);
                                                }
                                                else
                                                {
                                                    GetTradeDetails(ref oTradeUMS, CommonFrontEnd.Common.Enumerations.Exchange.ZALVITRO.ToString(), exchange);
                                                }

                                                // Settlement-number splitting follows the same rule
                                                // as the offline branch: a non-empty value needs a
                                                // '/'.
                                                oTradeUMS.SettlNo = new string[3];

                                                string sNo = CommonFunctions.GetSettlementNo(oTradeUMS.ScripCode);
                                                if (!String.IsNullOrEmpty(sNo))
                                                {
                                                    oTradeUMS.SettlNo[0] = sNo.Split('/')[0];
                                                    oTradeUMS.SettlNo[1] = sNo.Split('/')[1];
                                                    oTradeUMS.SettlNo[2] = sNo;
                                                }
                                                else
                                                {
                                                    oTradeUMS.SettlNo[0] = string.Empty;
                                                    oTradeUMS.SettlNo[1] = string.Empty;
                                                    oTradeUMS.SettlNo[2] = string.Empty;
                                                }

                                                // Date and time strings follow the same trader-id
                                                // rule as the offline branch.
                                                if (new int[] { 200, 0 }.Any(x => x == UtilityLoginDetails.GETInstance.TraderId))
                                                {
                                                    oTradeUMS.DateOnly = string.Format("{0:00}-{1:00}-{2:00}", oTradeUMS.Day, oTradeUMS.Month, oTradeUMS.Year);
                                                }
                                                else
                                                {
                                                    oTradeUMS.TimeOnly = string.Format("{0:00}:{1:00}:{2:00}", oTradeUMS.Hour, oTradeUMS.Minute, oTradeUMS.Second);
                                                    oTradeUMS.DateOnly = string.Format("{0:00}-{1:00}-{2:00}", oTradeUMS.Day, oTradeUMS.Month, oTradeUMS.Year);
                                                }

                                                // Only the two Int64 extremes are reset here;
                                                // negative values pass through unchanged.
                                                if (oTradeUMS.UnderlyingDirtyPrice == Int64.MinValue || oTradeUMS.UnderlyingDirtyPrice == Int64.MaxValue)
                                                    oTradeUMS.UnderlyingDirtyPrice = 0;

                                                if (oTradeUMS.Yield == Int64.MinValue || oTradeUMS.Yield == Int64.MaxValue)
                                                    oTradeUMS.Yield = 0;

                                                oTradeUMS.Client = oTradeUMS.FreeText1.Trim();
                                                oTradeUMS.ClientType = Enum.GetName(typeof(Common.Enumerations.Order.ClientTypes), oTradeUMS.CAClass);
                                                oTradeUMS.MemberID = Convert.ToInt16(UtilityLoginDetails.GETInstance.MemberId);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else if (UtilityLoginDetails.GETInstance.Role.ToLower() == "admin" && state == "offline")
                {
                    // Admin offline replies carry more fields than trader ones: custodian, dirty
                    // price, fillers, location, settlement number, timestamp string, trader id,
                    // sequence number and partition.
                    EAdminTradeUMS oEAdmnTradeUMS = oEBaseTradeReply as EAdminTradeUMS;
                    if (oEAdmnTradeUMS != null && oEAdmnTradeUMS.lstEAdminTradeDetailUMSGrp != null && oEAdmnTradeUMS.lstEAdminTradeDetailUMSGrp.Count > 0)
                    {
                        var itemCount = oEAdmnTradeUMS.lstEAdminTradeDetailUMSGrp.Count;
                        {
                            for (int iAdminTradeCounter = 0; iAdminTradeCounter < itemCount; iAdminTradeCounter++)
                            {
                                {
                                    oTradeUMS = new CommonFrontEnd.Model.Trade.TradeUMS();
                                    // Each trade carries the MessageTag of the reply it came from.
                                    oTradeUMS.MessageTag = oEAdmnTradeUMS.MessageTag;
                                    CommonFrontEnd.Model.ETIMessageStructure.EAdminTradeDetailUMSGrp oAdminTradeGrp = new CommonFrontEnd.Model.ETIMessageStructure.EAdminTradeDetailUMSGrp();
                                    // The explicit cast throws on a foreign element type; the
                                    // outer catch then stops the remaining groups.
                                    oAdminTradeGrp = (CommonFrontEnd.Model.ETIMessageStructure.EAdminTradeDetailUMSGrp)oEAdmnTradeUMS.lstEAdminTradeDetailUMSGrp[iAdminTradeCounter];

                                    if (oAdminTradeGrp != null)
                                    {
                                        oTradeUMS.BSFlag = oAdminTradeGrp.BuyOrSell;
                                        oTradeUMS.FreeText1 = oAdminTradeGrp.ClientId;
                                        oTradeUMS.CAClass = oAdminTradeGrp.CAClass;
                                        oTradeUMS.Custodian = oAdminTradeGrp.Custodian;
                                        // A dirty price of zero or below is stored as 0, so the
                                        // sentinel checks further down only matter for
                                        // Int64.MaxValue.
                                        if (oAdminTradeGrp.DirtyPrice <= 0)
                                            oTradeUMS.UnderlyingDirtyPrice = 0;
                                        else
                                            oTradeUMS.UnderlyingDirtyPrice = oAdminTradeGrp.DirtyPrice;
                                        oTradeUMS.Filler1 = oAdminTradeGrp.Filler1;
                                        oTradeUMS.Filler2 = oAdminTradeGrp.Filler2;
                                        oTradeUMS.Filler3 = oAdminTradeGrp.Filler3;
                                        oTradeUMS.Filler4 = oAdminTradeGrp.Filler4;
                                        oTradeUMS.SenderLocationID = oAdminTradeGrp.LocationId;
                                        oTradeUMS.OppMemberId = oAdminTradeGrp.OppMemberId;
                                        oTradeUMS.OppTraderId = oAdminTradeGrp.OppTraderId;
                                        oTradeUMS.CPCode = oAdminTradeGrp.OrderTimeStamp;
                                        oTradeUMS.LastQty = oAdminTradeGrp.Qty;
                                        oTradeUMS.Rate = oAdminTradeGrp.Rate;
                                        oTradeUMS.LastPx = oAdminTradeGrp.Rate;
                                        oTradeUMS.ScripCode = oAdminTradeGrp.ScripCode;
                                        // TradeSettlNo is the settlement number sent in the reply;
                                        // SettlNo below is derived from the scrip lookup, and the
                                        // two are kept separately.
                                        oTradeUMS.TradeSettlNo = oAdminTradeGrp.SettlementNo;
                                        // The timestamp string is stored as DateTime and split
                                        // into DateOnly and TimeOnly further down.
                                        oTradeUMS.DateTime = oAdminTradeGrp.TimeStamp;
                                        oTradeUMS.TradeID = oAdminTradeGrp.TradeId;
                                        oTradeUMS.TraderId = oAdminTradeGrp.TraderId;
                                        oTradeUMS.TransactionId = oAdminTradeGrp.TransactionId;
                                        oTradeUMS.OrderID = oAdminTradeGrp.TransactionId;
                                        oTradeUMS.TransactionTag = oAdminTradeGrp.TransactionTag;
                                        oTradeUMS.OrderType = oAdminTradeGrp.TransactionType;
                                        oTradeUMS.UniqueTradeKey = string.Format("{0}_{1}_{2}", oAdminTradeGrp.ScripCode, oAdminTradeGrp.TradeId, oAdminTradeGrp.BuyOrSell);
                                        // Yields of zero or below become 0, matching the
                                        // dirty-price rule.
                                        if (oAdminTradeGrp.Yield <= 0)
                                            oTradeUMS.Yield = 0;
                                        else
                                            oTradeUMS.Yield = oAdminTradeGrp.Yield;
                                        oTradeUMS.SequenceNo = oAdminTradeGrp.SequenceNo;
                                        oTradeUMS.PartitionID = oAdminTradeGrp.PartitionID;
                                        // Institutional status is judged after TransactionTag has
                                        // been copied, using the same threshold as the trader
                                        // branches.
                                        if (oTradeUMS.TransactionTag > 1300000000)
                                            oTradeUMS.IsInstTrade = true;
                                    }

                                    if (oTradeUMS != null)
                                    {
                                        string key = string.Format("{0}_{1}", oTradeUMS.ScripCode, oTradeUMS.TransactionId);

                                        string exchange = CommonFunctions.GetSegmentID(oTradeUMS.ScripCode);

                                        if (exchange == CommonFrontEnd.Common.Enumerations.Segment.NEquity.ToString())
                                        {
                                            GetTradeDetails(ref oTradeUMS, CommonFrontEnd.Common.Enumerations.Exchange.NSE.ToString(), exchange);
                                        }
                                        else
                                        {
                                            GetTradeDetails(ref oTradeUMS, CommonFrontEnd.Common.Enumerations.Exchange.ZALVITRO.ToString(), exchange);
                                        }

                                        oTradeUMS.SettlNo = new string[3];

                                        string sNo = CommonFunctions.GetSettlementNo(oTradeUMS.ScripCode);
                                        if (!String.IsNullOrEmpty(sNo))
                                        {
                                            oTradeUMS.SettlNo[0] = sNo.Split('/')[0];
                                            oTradeUMS.SettlNo[1] = sNo.Split('/')[1];
                                            oTradeUMS.SettlNo[2] = sNo;
                                        }
                                        else
                                        {
                                            oTradeUMS.SettlNo[0] = string.Empty;
                                            oTradeUMS.SettlNo[1] = string.Empty;
                                            oTradeUMS.SettlNo[2] = string.Empty;
                                        }

                                        // The timestamp is split on ':' and needs at least four
                                        // parts: date, hour, minute, second. "<date>:09:15:30"
                                        // gives DateOnly "<date>" and TimeOnly "09:15:30". The
                                        // parts are strings, so the {n:00} formats do not pad them
                                        // and "9" stays "9". Fewer than four parts throws, and the
                                        // outer catch ends the reply.
                                        if (new int[] { 200, 0 }.Any(x => x == UtilityLoginDetails.GETInstance.TraderId))
                                        {
                                            string[] dateTime = oTradeUMS.DateTime.Split(':');
                                            oTradeUMS.DateOnly = dateTime[0];
                                            oTradeUMS.TimeOnly = string.Format("{0:00}:{1:00}:{2:00}", dateTime[1], dateTime[2], dateTime[3]);
                                        }
                                        else
                                        {
                                            string[] dateTime = oTradeUMS.DateTime.Split(':');
                                            oTradeUMS.DateOnly = dateTime[0];
                                            oTradeUMS.TimeOnly = string.Format("{0:00}:{1:00}:{2:00}", dateTime[1], dateTime[2], dateTime[3]);
                                        }

                                        if (oTradeUMS.UnderlyingDirtyPrice == Int64.MinValue || oTradeUMS.UnderlyingDirtyPrice == Int64.MaxValue)
                                            oTradeUMS.UnderlyingDirtyPrice = 0;

                                        if (oTradeUMS.Yield == Int64.MinValue || oTradeUMS.Yield == Int64.MaxValue)
                                            oTradeUMS.Yield = 0;

                                        oTradeUMS.Client = oTradeUMS.FreeText1.Trim();
                                        oTradeUMS.ClientType = Enum.GetName(typeof(Common.Enumerations.Order.ClientTypes), oTradeUMS.CAClass);
                                        oTradeUMS.MemberID = Convert.ToInt16(UtilityLoginDetails.GETInstance.MemberId);

                                        // Odd-lot admin trades are collected and logged the same
                                        // way as offline trader ones.
                                        if (oTradeUMS.OrderType == "O")
                                        {
                                            MainWindowVM.AddOddLotUMSInMemory.Add(oTradeUMS);
                                            MainWindowVM.WriteLogFiles("Trade", oTradeUMS);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else if (UtilityLoginDetails.GETInstance.Role.ToLower() == "admin" && state == "online")
                {
                    // Admin online replies map the same fields as admin offline ones, including
                    // odd-lot collection, but come from the online group list.
                    CommonFrontEnd.Model.ETIMessageStructure.EAdminTradeOnlineUMS oEAdminTradeOnlineUMS = oEBaseTradeReply as CommonFrontEnd.Model.ETIMessageStructure.EAdminTradeOnlineUMS;

                    // A wrong reply class, a null list or an empty list skips the branch and
                    // leaves the result null.
                    if (oEAdminTradeOnlineUMS != null && oEAdminTradeOnlineUMS.lstEAdminTradeDetailOnlineUMSGrp != null && oEAdminTradeOnlineUMS.lstEAdminTradeDetailOnlineUMSGrp.Count > 0)
                    {
                        var itemCount = oEAdminTradeOnlineUMS.lstEAdminTradeDetailOnlineUMSGrp.Count;
                        {
                            for (int iAdminTradeCounter = 0; iAdminTradeCounter < itemCount; iAdminTradeCounter++)
                            {
                                {
                                    oTradeUMS = new CommonFrontEnd.Model.Trade.TradeUMS();
                                    oTradeUMS.MessageTag = oEAdminTradeOnlineUMS.MessageTag;
                                    CommonFrontEnd.Model.ETIMessageStructure.EAdminTradeDetailOnlineUMSGrp oAdminTradeGrp = new CommonFrontEnd.Model.ETIMessageStructure.EAdminTradeDetailOnlineUMSGrp();
                                    oAdminTradeGrp = (CommonFrontEnd.Model.ETIMessageStructure.EAdminTradeDetailOnlineUMSGrp)oEAdminTradeOnlineUMS.lstEAdminTradeDetailOnlineUMSGrp[iAdminTradeCounter];

                                    if (oAdminTradeGrp != null)
                                    {
                                        oTradeUMS.BSFlag = oAdminTradeGrp.BuyOrSell;
                                        oTradeUMS.FreeText1 = oAdminTradeGrp.ClientId;
                                        oTradeUMS.CAClass = oAdminTradeGrp.CAClass;
                                        oTradeUMS.Custodian = oAdminTradeGrp.Custodian;
                                        if (oAdminTradeGrp.DirtyPrice <= 0)
                                            oTradeUMS.UnderlyingDirtyPrice = 0;
                                        else
                                            oTradeUMS.UnderlyingDirtyPrice = oAdminTradeGrp.DirtyPrice;
                                        oTradeUMS.Filler1 = oAdminTradeGrp.Filler1;
                                        oTradeUMS.Filler2 = oAdminTradeGrp.Filler2;
                                        oTradeUMS.Filler3 = oAdminTradeGrp.Filler3;
                                        oTradeUMS.Filler4 = oAdminTradeGrp.Filler4;
                                        oTradeUMS.SenderLocationID = oAdminTradeGrp.LocationId;
                                        oTradeUMS.OppMemberId = oAdminTradeGrp.OppMemberId;
                                        oTradeUMS.OppTraderId = oAdminTradeGrp.OppTraderId;
                                        oTradeUMS.CPCode = oAdminTradeGrp.OrderTimeStamp;
                                        oTradeUMS.LastQty = oAdminTradeGrp.Qty;
                                        oTradeUMS.Rate = oAdminTradeGrp.Rate;
                                        oTradeUMS.LastPx = oAdminTradeGrp.Rate;
                                        oTradeUMS.ScripCode = oAdminTradeGrp.ScripCode;
                                        oTradeUMS.TradeSettlNo = oAdminTradeGrp.SettlementNo;
                                        oTradeUMS.DateTime = oAdminTradeGrp.TimeStamp;
                                        oTradeUMS.TradeID = oAdminTradeGrp.TradeId;
                                        oTradeUMS.TraderId = oAdminTradeGrp.TraderId;
                                        oTradeUMS.TransactionId = oAdminTradeGrp.TransactionId;
                                        oTradeUMS.OrderID = oAdminTradeGrp.TransactionId;
                                        oTradeUMS.TransactionTag = oAdminTradeGrp.TransactionTag;
                                        oTradeUMS.OrderType = oAdminTradeGrp.TransactionType;
                                        if (oAdminTradeGrp.Yield <= 0)
                                            oTradeUMS.Yield = 0;
                                        else
                                            oTradeUMS.Yield = oAdminTradeGrp.Yield;
                                        oTradeUMS.SequenceNo = oAdminTradeGrp.SequenceNo;
                                        oTradeUMS.PartitionID = oAdminTradeGrp.PartitionID;
                                        // UniqueTradeKey uses the same scrip_trade_side format
                                        // here, so admin and trader copies of a trade line up.
                                        oTradeUMS.UniqueTradeKey = string.Format("{0}_{1}_{2}", oAdminTradeGrp.ScripCode, oAdminTradeGrp.TradeId, oAdminTradeGrp.BuyOrSell);
                                        if (oTradeUMS.TransactionTag > 1300000000)
                                            oTradeUMS.IsInstTrade = true;
                                    }

                                    if (oTradeUMS != null)
                                    {
                                        string key = string.Format("{0}_{1}", oTradeUMS.ScripCode, oTradeUMS.TransactionId);

                                        string exchange = CommonFunctions.GetSegmentID(oTradeUMS.ScripCode);

                                        if (exchange == CommonFrontEnd.Common.Enumerations.Segment.NEquity.ToString())
                                        {
                                            GetTradeDetails(ref oTradeUMS, CommonFrontEnd.Common.Enumerations.Exchange.NSE.ToString(), exchange);
                                        }
                                        else
                                        {
                                            GetTradeDetails(ref oTradeUMS, CommonFrontEnd.Common.Enumerations.Exchange.ZALVITRO.ToString(), exchange);
                                        }


                                        oTradeUMS.SettlNo = new string[3];

                                        // Same settlement-number rule as the other branches: a
                                        // non-empty value must contain '/'.
                                        string sNo = CommonFunctions.GetSettlementNo(oTradeUMS.ScripCode);
                                        if (!String.IsNullOrEmpty(sNo))
                                        {
                                            oTradeUMS.SettlNo[0] = sNo.Split('/')[0];
                                            oTradeUMS.SettlNo[1] = sNo.Split('/')[1];
                                            oTradeUMS.SettlNo[2] = sNo;
                                        }
                                        else
                                        {
                                            oTradeUMS.SettlNo[0] = string.Empty;
                                            oTradeUMS.SettlNo[1] = string.Empty;
                                            oTradeUMS.SettlNo[2] = string.Empty;
                                        }

                                        // Same timestamp split as admin offline: four
                                        // ':'-separated parts, copied without padding.
                                        if (new int[] { 200, 0 }.Any(x => x == UtilityLoginDetails.GETInstance.TraderId))
                                        {
                                            string[] dateTime = oTradeUMS.DateTime.Split(':');
                                            oTradeUMS.DateOnly = dateTime[0];
                                            oTradeUMS.TimeOnly = string.Format("{0:00}:{1:00}:{2:00}", dateTime[1], dateTime[2], dateTime[3]);
                                        }
                                        else
                                        {
                                            string[] dateTime = oTradeUMS.DateTime.Split(':');
                                            oTradeUMS.DateOnly = dateTime[0];
                                            oTradeUMS.TimeOnly = string.Format("{0:00}:{1:00}:{2:00}", dateTime[1], dateTime[2], dateTime[3]);
                                        }

                                        if (oTradeUMS.UnderlyingDirtyPrice == Int64.MinValue || oTradeUMS.UnderlyingDirtyPrice == Int64.MaxValue)
                                            oTradeUMS.UnderlyingDirtyPrice = 0;

                                        if (oTradeUMS.Yield == Int64.MinValue || oTradeUMS.Yield == Int64.MaxValue)
                                            oTradeUMS.Yield = 0;

                                        oTradeUMS.Client = oTradeUMS.FreeText1.Trim();
                                        oTradeUMS.ClientType = Enum.GetName(typeof(Common.Enumerations.Order.ClientTypes), oTradeUMS.CAClass);
                                        oTradeUMS.MemberID = Convert.ToInt16(UtilityLoginDetails.GETInstance.MemberId);

                                        // Odd lots are collected in this branch too; of the four
                                        // branches, only online trader skips this step.
                                        if (oTradeUMS.OrderType == "O")
                                        {
                                            MainWindowVM.AddOddLotUMSInMemory.Add(oTradeUMS);
                                            MainWindowVM.WriteLogFiles("Trade", oTradeUMS);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Only the trade being returned, the last one built, gets its OppTraderId copied
                // into the OppTraderIds string.
                if (oTradeUMS != null)
                    oTradeUMS.OppTraderIds = Convert.ToString(oTradeUMS.OppTraderId);
            }
            catch (Exception ex)
            {
                // The error is logged with -1 and not rethrown, so callers cannot tell a failed
                // reply from a partial one except by the returned value.
                ExceptionUtility.LogError(ex, -1);
            }
            finally
            {
            }
            return oTradeUMS;
        }

        /// <summary>
        /// Default reply handling for online trades: builds the trade and applies its quantity and
        /// value to the order it belongs to. Processors with their own handling declare their own.
        /// </summary>
        public virtual void ProcessResponse(CommonFrontEnd.Model.ETIMessageStructure.EBaseTradeReply oEBaseTradeReply)
        {
            // Only the trade built from the reply's last group is applied; with several groups in
            // one online reply, earlier groups do not change the order dictionary here.
            CommonFrontEnd.Model.Trade.TradeUMS oTradeUMS = ProcessRawResponse(oEBaseTradeReply, "online");
            if (oTradeUMS == null)
                return;
            // Orders are keyed by scrip code and transaction id, e.g. scrip 500325 and transaction
            // 42 give "500325_42", matching the trade's OrderID.
            string key = string.Format("{0}_{1}", oTradeUMS.ScripCode, oTradeUMS.TransactionId);
            if (MemoryManager.OrderDictionary.ContainsKey(key))
            {
                // A fill of LastQty 100 at Rate 12345 adds 100 to TradedQty, adds 1234500 to
                // NetOrderValue (the raw scaled rate, not RateInRupees) and takes 100 off
                // PendingQuantity.
                MemoryManager.OrderDictionary[key].TradedQty += oTradeUMS.LastQty;
                MemoryManager.OrderDictionary[key].NetOrderValue += oTradeUMS.LastQty * oTradeUMS.Rate;
                MemoryManager.OrderDictionary[key].PendingQuantity -= oTradeUMS.LastQty;
            }
            else if (oTradeUMS.OrderType != "O")
                AddOrUpdateValueInTradeParkMemory(oTradeUMS, key);
        }


        /// <summary>
        /// Keeps a list of trades per scrip_transaction key. An existing list gains the trade if it
        /// is not already present; otherwise a one-item list is stored with AddOrUpdate.
        /// </summary>
        public static void AddOrUpdateValueInTradeParkMemory(CommonFrontEnd.Model.Trade.TradeUMS oTradeUMS, string key)
        {
            if (MemoryManager.OnlineTradesParkMemory.ContainsKey(key))
            {
                var oTradeUMSList = MemoryManager.OnlineTradesParkMemory[key];
                // Duplicates are judged by List.Contains, that is, by TradeUMS equality, so the
                // same trade object is never parked twice under one key.
                if (!oTradeUMSList.Contains(oTradeUMS))
                {
                    oTradeUMSList.Add(oTradeUMS);
                }
            }
            else
            {
                // The list is typed as object, so readers of the park memory must cast each entry
                // back to TradeUMS.
                var oTradeUMSList = new List<object>();
                oTradeUMSList.Add(oTradeUMS);
                // Both the add value and the update delegate store the new one-item list, so if
                // the key already exists at this point its list is replaced.
                MemoryManager.OnlineTradesParkMemory.AddOrUpdate(key, oTradeUMSList, (oldkkey, oldvalue) => oTradeUMSList);
            }
        }

    }
}
