/*
 * Holds the order limits of five segments, the above-limit rule, group flags and order entry
 * defaults as keys of the Order Profiling section, with one shared instance from GetInstance. The
 * constructor sets defaults and then loads the section, so stored keys override them. Saving
 * checks each segment's minimum, maximum and value limits in a fixed order, stops at the first
 * failure, and writes the whole section only when all pass; the result shows through Message and
 * MessageVisibility.
 */
using CommonFrontEnd.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CommonFrontEnd.ViewModel.Profiling
{
    /// <summary>
    /// Order profiling (ProfileSettings tab 4): the order limits per segment, the groups whose
    /// scrips are warned about at order entry, and the order entry defaults. Stored in Tws.ini
    /// [Order Profiling].
    /// </summary>
    public class OrderProfilingVM : ProfilingIniVM
    {
        /// <summary>
        /// Created on first read of GetInstance; the constructor is public, so other instances can
        /// exist, each loading the section itself.
        /// </summary>
        private static OrderProfilingVM _getInstance;
        public static OrderProfilingVM GetInstance
        {
            get
            {
                if (_getInstance == null)
                    _getInstance = new OrderProfilingVM();
                return _getInstance;
            }
        }

        protected override string Section { get { return "Order Profiling"; } }

        public OrderProfilingVM()
        {
            // OrderEntryTypes is an auto-property, not a Get/Set key, so the choice list is never
            // written to the INI; only the chosen OrderEntryType is.
            OrderEntryTypes = Enum.GetNames(typeof(Enumerations.OrderEntryWindow)).ToList();
            OrderEntryType = Enumerations.OrderEntryWindow.Normal.ToString();
            // These defaults come before the load, so a key missing from the file keeps them:
            // Normal, ENTER and Warning.
            KeystroketoSubmitOrder = KeystrokestoSubmitOrder[0];
            AboveLimit = "Warning";
            OrderProfilingLoaded_Load();
        }

        #region Limits
        /// <summary>
        /// Limits are kept as raw text and are checked as numbers only when saving.
        /// </summary>
        public string EqMaxOrderQty { get { return Get(); } set { Set(value); } }
        public string EqMaxOrderValue { get { return Get(); } set { Set(value); } }
        public string EqMinOrderQty { get { return Get(); } set { Set(value); } }
        public string DerMaxOrderQty { get { return Get(); } set { Set(value); } }
        public string DerMaxOrderValue { get { return Get(); } set { Set(value); } }
        public string DerMinOrderQty { get { return Get(); } set { Set(value); } }
        public string CurrencyMaxOrderQty { get { return Get(); } set { Set(value); } }
        public string CurrencyMaxOrderValue { get { return Get(); } set { Set(value); } }
        public string CurrencyMinOrderQty { get { return Get(); } set { Set(value); } }
        public string CommodityMaxOrderQty { get { return Get(); } set { Set(value); } }
        public string CommodityMaxOrderValue { get { return Get(); } set { Set(value); } }
        public string CommodityMinOrderQty { get { return Get(); } set { Set(value); } }
        public string OtherMaxOrderQty { get { return Get(); } set { Set(value); } }
        public string OtherMaxOrderValue { get { return Get(); } set { Set(value); } }
        public string OtherMinOrderQty { get { return Get(); } set { Set(value); } }

        /// <summary>
        /// What order entry does with an order above the limits: Warning, NotAllowed or Allowed.
        /// </summary>
        public string AboveLimit { get { return Get(); } set { Set(value); NotifyPropertyChanged("AboveLimitWarning"); NotifyPropertyChanged("AboveLimitNotAllowed"); NotifyPropertyChanged("AboveLimitAllowed"); } }
        /// <summary>
        /// Radio-button views of AboveLimit: setting one true rewrites AboveLimit, whose setter
        /// raises change for all three; setting one false does nothing. Example:
        /// AboveLimitNotAllowed = true stores "NotAllowed", after which AboveLimitWarning reads
        /// false.
        /// </summary>
        public bool AboveLimitWarning { get { return AboveLimit == "Warning"; } set { if (value) AboveLimit = "Warning"; } }
        public bool AboveLimitNotAllowed { get { return AboveLimit == "NotAllowed"; } set { if (value) AboveLimit = "NotAllowed"; } }
        public bool AboveLimitAllowed { get { return AboveLimit == "Allowed"; } set { if (value) AboveLimit = "Allowed"; } }
        #endregion

        #region Groups and defaults
        /// <summary>
        /// Flags are stored as "1" or "0"; any other text, or a missing key, reads as false.
        /// </summary>
        public bool GrpFandGChecked { get { return GetFlag(); } set { SetFlag(value); } }
        public bool GrpPChecked { get { return GetFlag(); } set { SetFlag(value); } }
        public bool GrpT2TChecked { get { return GetFlag(); } set { SetFlag(value); } }
        /// <summary>
        /// The trade ticker names scrips by code when set, by ID otherwise.
        /// </summary>
        public bool ScripCodeChecked { get { return GetFlag(); } set { SetFlag(value); } }
        public bool Default5L { get { return GetFlag(); } set { SetFlag(value); } }
        public bool Default5LFOE { get { return GetFlag(); } set { SetFlag(value); } }
        public string MarketProtection { get { return Get(); } set { Set(value); } }
        public string RevealQty { get { return Get(); } set { Set(value); } }
        public string CPCode { get { return Get(); } set { Set(value); } }
        public string ZALVITROClientId { get { return Get(); } set { Set(value); } }
        public string NSEClientId { get { return Get(); } set { Set(value); } }
        public string DefaultQtyNSE { get { return Get(); } set { Set(value); } }
        public string OrderEntryType { get { return Get(); } set { Set(value); } }
        public List<string> OrderEntryTypes { get; private set; }
        /// <summary>
        /// The keystroke that sends a fast order entry order: ENTER, or ENTER then CTRL.
        /// </summary>
        public string KeystroketoSubmitOrder { get { return Get(); } set { Set(value); } }
        /// <summary>
        /// Getter-only, so it is never stored; its first entry is the default the constructor
        /// picks.
        /// </summary>
        public List<string> KeystrokestoSubmitOrder { get; } = new List<string> { "ENTER", "ENTER+CTRL" };
        #endregion

        private string _Message;
        public string Message
        {
            get { return _Message; }
            set { _Message = value; NotifyPropertyChanged("Message"); }
        }

        /// <summary>
        /// Starts hidden; Saved shows it and Visibility hides it again.
        /// </summary>
        private string _MessageVisibility = "Hidden";
        public string MessageVisibility
        {
            get { return _MessageVisibility; }
            set { _MessageVisibility = value; NotifyPropertyChanged("MessageVisibility"); }
        }

        private RelayCommand _SaveOrderProfile;
        public RelayCommand SaveOrderProfile
        {
            get { return _SaveOrderProfile ?? (_SaveOrderProfile = new RelayCommand(e => SaveOrderProfile_Click())); }
        }

        /// <summary>
        /// Reads the stored profile again, dropping edits not saved.
        /// </summary>
        public void OrderProfilingLoaded_Load()
        {
            Load();
        }

        /// <summary>
        /// Hides the result of the last save when the window closes.
        /// </summary>
        public void Visibility()
        {
            MessageVisibility = "Hidden";
        }

        /// <summary>
        /// Every limit must be empty or a whole number not below zero, and a minimum quantity not
        /// above the maximum of its segment.
        /// </summary>
        public bool SaveOrderProfile_Click()
        {
            // Each row is the segment name, then its minimum quantity, maximum quantity and
            // maximum value, in the index order the loop reads.
            string[][] segments =
            {
                new[] { "Equity", EqMinOrderQty, EqMaxOrderQty, EqMaxOrderValue },
                new[] { "Derivative", DerMinOrderQty, DerMaxOrderQty, DerMaxOrderValue },
                new[] { "Currency", CurrencyMinOrderQty, CurrencyMaxOrderQty, CurrencyMaxOrderValue },
                new[] { "Commodity", CommodityMinOrderQty, CommodityMaxOrderQty, CommodityMaxOrderValue },
                new[] { "Other", OtherMinOrderQty, OtherMaxOrderQty, OtherMaxOrderValue }
            };
            foreach (string[] segment in segments)
            {
                long min = 0, max = 0, value = 0;
                // A limit that is neither blank nor a whole number of zero or more fails: "-5",
                // "1.5" or "abc" in a Derivative field gives "Derivative: limits must be whole
                // numbers".
                if (!ReadLimit(segment[1], out min) || !ReadLimit(segment[2], out max) || !ReadLimit(segment[3], out value))
                    return Saved(false, segment[0] + ": limits must be whole numbers");
                // Compared only when both are filled, since a blank reads as 0; min "100" with max
                // "50" fails, min "100" with max blank passes. The maximum value is compared with
                // nothing.
                if (!string.IsNullOrEmpty(segment[1]) && !string.IsNullOrEmpty(segment[2]) && min > max)
                    return Saved(false, segment[0] + ": minimum quantity is above the maximum");
            }
            // Reached only when all five segments pass, so a failed check leaves the INI as it
            // was.
            Save();
            return Saved(true, "Order Profile Saved Successfully");
        }

        private static bool ReadLimit(string text, out long limit)
        {
            // Assigned first because a blank text returns before TryParse runs, and an out
            // parameter must be set on every path.
            limit = 0;
            // Blank or null counts as valid with limit 0; otherwise the text must parse as a long
            // that is not negative.
            return string.IsNullOrEmpty(text) || (long.TryParse(text, out limit) && limit >= 0);
        }

        private bool Saved(bool result, string message)
        {
            Message = message;
            MessageVisibility = "Visible";
            return result;
        }
    }
}
