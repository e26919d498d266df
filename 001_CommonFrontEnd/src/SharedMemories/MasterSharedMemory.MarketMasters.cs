using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using CommonFrontEnd.Common;

namespace CommonFrontEnd.SharedMemories
{
    /// <summary>
    /// The market masters read at start from the files of the "Master files" folder: one CSV a
    /// segment, whose header line names the record's members.
    /// </summary>
    public static partial class MasterSharedMemory
    {
        public static Dictionary<long, ScripMasterSpnIndices> objIndicesDict = new Dictionary<long, ScripMasterSpnIndices>();
        public static List<CorporateAction> objCorporateActionList = new List<CorporateAction>();

        public static string MarketMastersPath = Path.Combine(Environment.CurrentDirectory, "Master files");

        /// <summary>
        /// Reads the equity, NSE equity, derivative, currency, commodity, index and corporate-action masters.
        /// A file that is missing leaves its dictionary empty.
        /// </summary>
        public static void ReadMarketMasters()
        {
            try
            {
                foreach (ScripMaster o in ReadMasterFile<ScripMaster>("Equity.csv"))
                {
                    objMastertxtDictBaseZALVITRO[o.ScripCode] = o;
                    objScripMasterDictAll[o.ScripCode] = new ScripMasterAll { ScripCode = o.ScripCode, ScripId = o.ScripId, ScripName = o.ScripName, GroupName = o.GroupName, segmentNo = 1, Precision = o.Precision, MarketLot = o.MarketLot, TickSize = o.TickSize, QuantityMultiplier = o.QuantityMultiplier, statergyID = -1 };
                    // Scrip id -> code (fast entry, GetScripCodeFromScripID): an id that the NSE master
                    // repeats (RELIANCE) stays the exchange's equity scrip, which the windows looking ids up trade.
                    objScripMasterDictMap[o.ScripId] = o.ScripCode;
                    // The scrip groups (the alert settings' groups); their limits come from the server.
                    if (!string.IsNullOrEmpty(o.GroupName) && !GroupWiseLimitDict.ContainsKey(o.GroupName))
                        GroupWiseLimitDict[o.GroupName] = new CommonFrontEnd.Model.Trade.GroupWiseLimitsModel { Group = o.GroupName };
                }
                // The NSE cash scrips, traded through BOW (segment 7).
                foreach (NseEquityBase o in ReadMasterFile<NseEquityBase>("NSEEquity.csv"))
                {
                    objNseEquityMasterDictBaseZALVITRO[o.ScripCode] = o;
                    objScripMasterDictAll[o.ScripCode] = new ScripMasterAll { ScripCode = o.ScripCode, ScripId = o.ScripId, ScripName = o.ScripName, segmentNo = 7, Precision = 2, MarketLot = (int)o.NSCBoardLotQuantity, TickSize = o.TickSize, QuantityMultiplier = 1, statergyID = -1 };
                    objScripMasterDictMap.TryAdd(o.ScripId, o.ScripCode);
                }
                foreach (DerivativeMaster o in ReadMasterFile<DerivativeMaster>("Derivative.csv"))
                {
                    objMasterDerivativeDictBaseZALVITRO[o.ContractTokenNum] = o;
                    objScripMasterDictAll[o.ContractTokenNum] = new ScripMasterAll { ScripCode = o.ContractTokenNum, ScripId = o.ScripId, ScripName = o.InstrumentName, segmentNo = 2, Precision = o.Precision, MarketLot = o.MinimumLotSize, TickSize = o.TickSize, QuantityMultiplier = o.QuantityMultiplier, statergyID = o.StrategyID,
                        ExpiryDate = DateTime.ParseExact(o.ExpiryDate, "dd-MMM-yyyy", CultureInfo.InvariantCulture).ToString("yyyyMMdd") };
                    objScripMasterDictMap.TryAdd(o.ScripId, o.ContractTokenNum);
                }
                foreach (CurrencyMasterBase o in ReadMasterFile<CurrencyMasterBase>("Currency.csv"))
                    objMasterCurrencyDictBaseZALVITRO[o.ContractTokenNum] = o;
                foreach (ZALVITROCommodityMasterBaseCO o in ReadMasterFile<ZALVITROCommodityMasterBaseCO>("Commodity.csv"))
                    objMasterCommodityDictBaseZALVITRO[o.ScripCode] = o;
                foreach (ScripMasterSpnIndices o in ReadMasterFile<ScripMasterSpnIndices>("Indices.csv"))
                    objIndicesDict[o.IndexCode] = o;
                objCorporateActionList.Clear();
                objCorporateActionList.AddRange(ReadMasterFile<CorporateAction>("CorporateAction.csv"));
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }

        private static List<T> ReadMasterFile<T>(string fileName) where T : new()
        {
            List<T> records = new List<T>();
            string path = Path.Combine(MarketMastersPath, fileName);
            if (!File.Exists(path))
                return records;

            string[] lines = File.ReadAllLines(path);
            if (lines.Length == 0)
                return records;
            string[] header = lines[0].Split(',');
            for (int i = 1; i < lines.Length; i++)
            {
                if (string.IsNullOrWhiteSpace(lines[i]))
                    continue;
                string[] values = lines[i].Split(',');
                T record = new T();
                for (int c = 0; c < header.Length && c < values.Length; c++)
                    SetMember(record, header[c].Trim(), values[c].Trim());
                records.Add(record);
            }
            return records;
        }

        /// <summary>
        /// Sets the member of that name on each class of the record that declares one: a record
        /// class that hides a member of its base (DerivativeMaster's StrategyID) is read through
        /// either type.
        /// </summary>
        private static void SetMember(object record, string name, string value)
        {
            for (Type type = record.GetType(); type != null; type = type.BaseType)
            {
                PropertyInfo property = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (property != null && property.CanWrite)
                {
                    property.SetValue(record, ChangeType(value, property.PropertyType));
                    continue;
                }
                FieldInfo field = type.GetField(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (field != null)
                    field.SetValue(record, ChangeType(value, field.FieldType));
            }
        }

        private static object ChangeType(string value, Type type)
        {
            if (type == typeof(char))
                return value.Length > 0 ? value[0] : ' ';
            if (type == typeof(string))
                return value;
            if (value.Length == 0)
                return Activator.CreateInstance(type);
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
