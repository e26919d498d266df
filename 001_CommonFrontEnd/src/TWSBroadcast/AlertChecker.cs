/*
 * Turns a market picture into alert records by comparing it with the settings in
 * SubscribeAlertMemory and, for the high/low check, with the picture stored before it. Check drops
 * pictures that carry no new trade and looks up the scrip's group once. It then runs the
 * value/quantity, high/low and own-limit checks in that order, each appending to one shared list.
 * NewAlert fills the fields all alerts share, and each check adds its own. An entry set to true in
 * objAlertCatcherSet switches the value/quantity or high/low check off; the own-limit check has no
 * switch.
 */
using System;
using System.Collections.Generic;
using BroadcastReceiver;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.UDPCin.Request.Signon;

namespace CommonFrontEnd.TWSBroadcast
{
    /// <summary>
    /// Checks each new market picture against the alert settings of SubscribeAlertMemory: the
    /// value and quantity of the last trade, the day's high and low and the circuit limits, and the
    /// scrip's own price or percentage limits.
    /// </summary>
    public static class AlertChecker
    {
        public static List<AlertCatcherData> Check(ScripDetails previous, ScripDetails s)
        {
            // The first picture of a scrip (previous null) counts as a new trade if it has a
            // traded quantity; later pictures also need a changed trade count, so a repeat of the
            // same trade raises nothing.
            List<AlertCatcherData> alerts = new List<AlertCatcherData>();
            // Only a new trade raises alerts.
            if (s.LastTradeQty_l <= 0 || (previous != null && previous.NoOfTrades_l == s.NoOfTrades_l))
                return alerts;

            // Found once and passed to every check and to each alert; a scrip in neither master
            // gets an empty group.
            string group = GroupOf(s.ScripCode_l);
            CheckValueQuantity(s, group, alerts);
            CheckHighLow(previous, s, group, alerts);
            CheckCustomScrip(s, group, alerts);
            return alerts;
        }

        /// <summary>
        /// A name missing from the set counts as enabled; only an explicit true disables the check.
        /// </summary>
        private static bool IsDisabled(string name)
        {
            bool disabled;
            return SubscribeAlertMemory.objAlertCatcherSet.TryGetValue(name, out disabled) && disabled;
        }

        private static void CheckValueQuantity(ScripDetails s, string group, List<AlertCatcherData> alerts)
        {
            if (IsDisabled("VOL-QTY"))
                return;
            ValueQtyDataClass setting;
            // A market-watch setting for the scrip is used before its group's; with neither there
            // is nothing to check.
            if (!SubscribeAlertMemory.objValueQtyMktWatch.TryGetValue(s.ScripCode_l, out setting)
                && !SubscribeAlertMemory.objValueQtyGroup.TryGetValue(group, out setting))
                return;

            // Rates are in paise: the trade's value in rupees.
            long value = (long)s.LastTradeRate_l * s.LastTradeQty_l / 100;
            // A limit of zero or less switches that part off. E.g. rate 25050 paise and quantity
            // 400 give a value of 100200 rupees; with Value 100000 and Quantity 500 only the value
            // is crossed.
            bool valueCrossed = setting.Value > 0 && value >= setting.Value;
            bool quantityCrossed = setting.Quantity > 0 && s.LastTradeQty_l >= setting.Quantity;
            string type = null;
            // With BothCheck both limits must be crossed; otherwise either one is enough, and
            // crossing both still reports ValueQuantity.
            if (setting.BothCheck)
            {
                if (valueCrossed && quantityCrossed) type = "ValueQuantity";
            }
            else if (valueCrossed)
                type = quantityCrossed ? "ValueQuantity" : "Value";
            else if (quantityCrossed)
                type = "Quantity";
            if (type == null)
                return;

            AlertCatcherData alert = NewAlert(type, s, group);
            alert.Value = (ulong)value;
            // Clamped at zero because in a one-sided alert the other limit may not have been
            // reached.
            alert.DiffValue = (ulong)Math.Max(0, value - setting.Value);
            alert.Quantity = s.LastTradeQty_l;
            alert.DiffQuantity = Math.Max(0, s.LastTradeQty_l - setting.Quantity);
            // Marked B when the trade printed at or above the first depth level's sell rate, else
            // S; an empty depth or a zero sell rate gives S.
            alert.BuySellInd = s.Det.Length > 0 && s.LastTradeRate_l >= s.Det[0].SellRate_l && s.Det[0].SellRate_l > 0 ? "B" : "S";
            alerts.Add(alert);
        }

        private static void CheckHighLow(ScripDetails previous, ScripDetails s, string group, List<AlertCatcherData> alerts)
        {
            // The new rate is compared with the high and low of the picture held before this
            // trade, so there is nothing to compare on a scrip's first picture.
            if (IsDisabled("HIGH-LOW") || previous == null)
                return;
            HighLowDataClass setting;
            if (!SubscribeAlertMemory.objHighLowGroup.TryGetValue(group, out setting))
                return;
            // E.g. a previous high of 1000 and a trade at 1005 raise High; a zero previous high or
            // low skips that check, and one trade can raise both High and UpperCkt.
            if (setting.HighLow && previous.HighRate_l > 0 && s.LastTradeRate_l > previous.HighRate_l)
                alerts.Add(NewAlert("High", s, group));
            if (setting.HighLow && previous.LowRate_l > 0 && s.LastTradeRate_l < previous.LowRate_l)
                alerts.Add(NewAlert("Low", s, group));
            // Circuit checks use this picture's own limits and fire at the limit itself, not only
            // beyond it.
            if (setting.UpperLower && s.UpperCktLmt_l > 0 && s.LastTradeRate_l >= s.UpperCktLmt_l)
                alerts.Add(NewAlert("UpperCkt", s, group));
            if (setting.UpperLower && s.LowerCktLmt_l > 0 && s.LastTradeRate_l <= s.LowerCktLmt_l)
                alerts.Add(NewAlert("LowerCkt", s, group));
        }

        private static void CheckCustomScrip(ScripDetails s, string group, List<AlertCatcherData> alerts)
        {
            CustomScripDataClass setting;
            if (!SubscribeAlertMemory.objCustomScrip.TryGetValue(s.ScripCode_l, out setting))
                return;
            // Price mode raises at most one alert, with the upper limit checked first; percentage
            // mode runs only with a previous close.
            if (setting.PriceSelected)
            {
                if (setting.UpperPrice > 0 && s.LastTradeRate_l >= setting.UpperPrice)
                    alerts.Add(NewAlert("MyHigh", s, group));
                else if (setting.LowerPrice > 0 && s.LastTradeRate_l <= setting.LowerPrice)
                    alerts.Add(NewAlert("MyLow", s, group));
            }
            else if (s.PrevClosePrice_l > 0)
            {
                // E.g. close 2000 and trade 2100 give 5.0, which fires an UpperPercentage of 5;
                // the lower limit is compared as a signed value, so -3 fires on a fall of 3% or
                // more.
                double change = (s.LastTradeRate_l - s.PrevClosePrice_l) * 100.0 / s.PrevClosePrice_l;
                if (setting.UpperPercentage != 0 && change >= setting.UpperPercentage)
                    alerts.Add(NewAlert("MyHigh", s, group));
                else if (setting.LowerPercentage != 0 && change <= setting.LowerPercentage)
                    alerts.Add(NewAlert("MyLow", s, group));
            }
        }

        private static AlertCatcherData NewAlert(string type, ScripDetails s, string group)
        {
            AlertCatcherData alert = new AlertCatcherData();
            alert.AlertType = type;
            alert.ScripCode = s.ScripCode_l;
            alert.Group = group;
            alert.LTP = s.LastTradeRate_l;
            alert.LTQ = s.LastTradeQty_l;
            alert.High = s.HighRate_l;
            alert.Low = s.LowRate_l;
            // Left at its default without a previous close, which avoids a division by zero;
            // rounded to two places, e.g. 2000 to 2033 gives 1.65.
            if (s.PrevClosePrice_l != 0)
                alert.TimeBandPerChg = Math.Round((s.LastTradeRate_l - s.PrevClosePrice_l) * 100.0 / s.PrevClosePrice_l, 2);
            return alert;
        }

        private static string GroupOf(int scripCode)
        {
            // The derivative master is consulted only when the code is not in the first one.
            if (MasterSharedMemory.objMastertxtDictBaseZALVITRO.ContainsKey(scripCode))
                return MasterSharedMemory.objMastertxtDictBaseZALVITRO[scripCode].GroupName;
            if (MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO.ContainsKey(scripCode))
                return MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO[scripCode].GroupName;
            return "";
        }
    }
}
