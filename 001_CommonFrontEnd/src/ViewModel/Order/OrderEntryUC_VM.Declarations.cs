/*
 * Holds the scrip selection of the order windows in static properties that bindings follow through
 * StaticPropertyChanged. Each setter stores a value only when object.Equals says it differs,
 * raises the event with its own name, and only then runs any follow-up. Follow-ups exist for the
 * segment, the two scrip id and two scrip code pairs, the debt code and the asset, and they read
 * the field already set. The scrip lists come in four sets (Equity, Debt, EGR, NEquity), each with
 * Scrip_Code_ID details, ids and codes. String visibility properties choose which set the control
 * shows.
 */
using CommonFrontEnd.Model.Order;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using static CommonFrontEnd.Model.Order.OrderModel;

namespace CommonFrontEnd.ViewModel.Order
{
    /// <summary>
    /// The scrip selector of the order windows (UserControlBF): the segment, the scrip lists of each
    /// segment, the scrip chosen by id or code (each fills the other), the derivative contract
    /// (instrument, asset, expiry, strike) and what the control shows. The selection is shared by
    /// every instance, as the static handlers that fill it read it.
    /// </summary>
    public partial class OrderEntryUC_VM
    {
        /// <summary>
        /// Raised with the scrip code whenever the selection changes.
        /// </summary>
        public static Action<long> OnScripIDOrCodeChange;

        /// <summary>
        /// WPF binds to static properties through a public static event of exactly this name and
        /// signature, so renaming it would stop the bound controls from refreshing.
        /// </summary>
        public static event EventHandler<PropertyChangedEventArgs> StaticPropertyChanged;

        private static void NotifyStaticPropertyChanged(string propertyName)
        {
            // Sender is null because the properties are static; with no listener the
            // null-conditional call does nothing, so setters may run before any control binds.
            StaticPropertyChanged?.Invoke(null, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Each instance gets its own timer, but everything else it touches is static, so a second
        /// instance works on the same selection and lists as the first.
        /// </summary>
        public OrderEntryUC_VM()
        {
            // A System.Timers.Timer made with an interval starts disabled, so nothing fires until
            // Start is called or Enabled is set. Its Elapsed runs on a thread-pool thread, not the
            // window's, and repeats every second while enabled, since AutoReset defaults to true.
            TimerCombo = new System.Timers.Timer(1000);
            TimerCombo.Elapsed += TimerCombo_Elapsed;
            // The fill runs before ControlleEnabllity, and both act on the shared static state, so
            // each new instance runs them again over whatever earlier instances left there.
            FillEqutyDebtData();
            ControlleEnabllity();
        }

        #region Working state
        /// <summary>
        /// Clears the typed-ahead scrip code one second after the last key.
        /// </summary>
        private System.Timers.Timer TimerCombo;
        /// <summary>
        /// Like the rest of this region these are static, so one value is shared by all instances
        /// and the static handlers; numeric fields start at zero and booleans at false.
        /// </summary>
        private static int TimeResetCounter;
        private static long num;
        private static bool isFiveLacSelected;
        /// <summary>
        /// False skips the next debt scrip name and id lookup once.
        /// </summary>
        private static bool flag = true;
        private static bool changeScripId;
        /// <summary>
        /// A single static reference shared by every instance; it is null until something assigns
        /// it.
        /// </summary>
        private static View.BestFiveMarketPicture bfive;
        /// <summary>
        /// Reads ScripEquityDetails on each access, so it always sees the list currently assigned
        /// there, never one captured earlier.
        /// </summary>
        private static List<Scrip_Code_ID> scripEquityDetails
        {
            get { return ScripEquityDetails; }
        }
        #endregion

        #region Selection and lists
        private static string _selectedSegment_;
        public static string SelectedSegment
        {
            get { return _selectedSegment_; }
            set
            {
                // A repeat of the same segment does not run HideShowControls and
                // PopulatingDropDowns again. Strings compare by text, so an equal string in a
                // different instance also counts as no change.
                if (Equals(_selectedSegment_, value))
                    return;
                _selectedSegment_ = value;
                NotifyStaticPropertyChanged("SelectedSegment");
                // The field is set and the event raised before these run, so HideShowControls and
                // then PopulatingDropDowns see the new segment; swapping their order changes which
                // one sees the other's results.
                HideShowControls();PopulatingDropDowns();
            }
        }

        private static string _selectedScripId_;
        public static string SelectedScripId
        {
            get { return _selectedScripId_; }
            set
            {
                // Ids compare by text, so setting the id already chosen neither raises the event
                // nor runs the id handler.
                if (Equals(_selectedScripId_, value))
                    return;
                _selectedScripId_ = value;
                NotifyStaticPropertyChanged("SelectedScripId");
                // OnChange_ScripId gets no argument here, so it can only work from the static
                // state, in which the new id is already stored.
                OnChange_ScripId();
            }
        }

        private static long? _selectedScripCode_;
        public static long? SelectedScripCode
        {
            get { return _selectedScripCode_; }
            set
            {
                // Both long? values are boxed for object.Equals: null against null counts as equal
                // and returns, 500 against 500 is equal by value, and 500 against null is a
                // change, so only a real change reaches OnChange_ScripCode.
                if (Equals(_selectedScripCode_, value))
                    return;
                _selectedScripCode_ = value;
                NotifyStaticPropertyChanged("SelectedScripCode");
                // The code is stored before the handler runs, so the handler reads the new code
                // from the field.
                OnChange_ScripCode();
            }
        }

        private static string _selectedScripIdNew_;
        public static string SelectedScripIdNew
        {
            get { return _selectedScripIdNew_; }
            set
            {
                if (Equals(_selectedScripIdNew_, value))
                    return;
                _selectedScripIdNew_ = value;
                NotifyStaticPropertyChanged("SelectedScripIdNew");
                // Unlike SelectedScripId, this passes the new id straight to the OnChange_ScripId
                // overload.
                OnChange_ScripId(value);
            }
        }

        private static long? _selectedScripCodeNew_;
        public static long? SelectedScripCodeNew
        {
            get { return _selectedScripCodeNew_; }
            set
            {
                if (Equals(_selectedScripCodeNew_, value))
                    return;
                _selectedScripCodeNew_ = value;
                NotifyStaticPropertyChanged("SelectedScripCodeNew");
                // Passes the new value, which may be null, straight to the OnChange_ScripCode
                // overload.
                OnChange_ScripCode(value);
            }
        }

        private static string _selectedName_;
        public static string SelectedName
        {
            get { return _selectedName_; }
            set
            {
                if (Equals(_selectedName_, value))
                    return;
                _selectedName_ = value;
                // The name only notifies; setting it runs no lookup.
                NotifyStaticPropertyChanged("SelectedName");
            }
        }

        private static long? _selectedScripCodeDebt_;
        public static long? SelectedScripCodeDebt
        {
            get { return _selectedScripCodeDebt_; }
            set
            {
                if (Equals(_selectedScripCodeDebt_, value))
                    return;
                _selectedScripCodeDebt_ = value;
                NotifyStaticPropertyChanged("SelectedScripCodeDebt");
                // Of the debt selection only the code runs a follow-up; SelectedScripIdDebt and
                // SelectedNameDebt below only notify, so setting them does not reach
                // OnChangeOfScripCodeDebt.
                OnChangeOfScripCodeDebt();
            }
        }

        private static string _selectedScripIdDebt_;
        public static string SelectedScripIdDebt
        {
            get { return _selectedScripIdDebt_; }
            set
            {
                if (Equals(_selectedScripIdDebt_, value))
                    return;
                _selectedScripIdDebt_ = value;
                NotifyStaticPropertyChanged("SelectedScripIdDebt");
            }
        }

        private static string _selectedNameDebt_;
        public static string SelectedNameDebt
        {
            get { return _selectedNameDebt_; }
            set
            {
                if (Equals(_selectedNameDebt_, value))
                    return;
                _selectedNameDebt_ = value;
                NotifyStaticPropertyChanged("SelectedNameDebt");
            }
        }

        private static string _assetSelected_;
        public static string AssetSelected
        {
            get { return _assetSelected_; }
            set
            {
                if (Equals(_assetSelected_, value))
                    return;
                _assetSelected_ = value;
                NotifyStaticPropertyChanged("AssetSelected");
                // OnChange_Asset runs once the asset is stored and announced.
                OnChange_Asset();
            }
        }

        private static string _intrTypeSelected_;
        public static string IntrTypeSelected
        {
            get { return _intrTypeSelected_; }
            set
            {
                if (Equals(_intrTypeSelected_, value))
                    return;
                _intrTypeSelected_ = value;
                // Instrument type, expiry, strike, instrument name and ExclusiveFlag only notify;
                // changing them runs no handler from these setters.
                NotifyStaticPropertyChanged("IntrTypeSelected");
            }
        }

        private static string _expDateSelected_;
        public static string ExpDateSelected
        {
            get { return _expDateSelected_; }
            set
            {
                if (Equals(_expDateSelected_, value))
                    return;
                _expDateSelected_ = value;
                NotifyStaticPropertyChanged("ExpDateSelected");
            }
        }

        private static string _stkPriceSelected_;
        public static string StkPriceSelected
        {
            get { return _stkPriceSelected_; }
            set
            {
                if (Equals(_stkPriceSelected_, value))
                    return;
                _stkPriceSelected_ = value;
                NotifyStaticPropertyChanged("StkPriceSelected");
            }
        }

        private static string _instrNameSelected_;
        public static string InstrNameSelected
        {
            get { return _instrNameSelected_; }
            set
            {
                if (Equals(_instrNameSelected_, value))
                    return;
                _instrNameSelected_ = value;
                NotifyStaticPropertyChanged("InstrNameSelected");
            }
        }

        private static string _exclusiveFlag_;
        public static string ExclusiveFlag
        {
            get { return _exclusiveFlag_; }
            set
            {
                if (Equals(_exclusiveFlag_, value))
                    return;
                _exclusiveFlag_ = value;
                NotifyStaticPropertyChanged("ExclusiveFlag");
            }
        }

        private static List<string> _segmentLst_;
        public static List<string> SegmentLst
        {
            get { return _segmentLst_; }
            set
            {
                // List<T> does not override Equals, so the comparison is by reference: a new list
                // always notifies, even with the same items, while adding to the list already
                // assigned notifies nobody.
                if (Equals(_segmentLst_, value))
                    return;
                _segmentLst_ = value;
                NotifyStaticPropertyChanged("SegmentLst");
            }
        }

        private static ObservableCollection<string> _intrTypeLst_;
        public static ObservableCollection<string> IntrTypeLst
        {
            get { return _intrTypeLst_; }
            set
            {
                // ObservableCollection raises its own change events for items added or removed, so
                // the bound combo box follows edits in place; replacing the whole collection is
                // what raises StaticPropertyChanged.
                if (Equals(_intrTypeLst_, value))
                    return;
                _intrTypeLst_ = value;
                NotifyStaticPropertyChanged("IntrTypeLst");
            }
        }

        private static ObservableCollection<string> _assetList_;
        public static ObservableCollection<string> AssetList
        {
            get { return _assetList_; }
            set
            {
                if (Equals(_assetList_, value))
                    return;
                _assetList_ = value;
                NotifyStaticPropertyChanged("AssetList");
            }
        }

        private static ObservableCollection<string> _expDateLst_;
        public static ObservableCollection<string> ExpDateLst
        {
            get { return _expDateLst_; }
            set
            {
                // A collection returned by DisplayDateInComboBox is always new, so assigning one
                // always passes this guard, even when it holds the same dates.
                if (Equals(_expDateLst_, value))
                    return;
                _expDateLst_ = value;
                NotifyStaticPropertyChanged("ExpDateLst");
            }
        }

        private static List<Scrip_Code_ID> _scripEquityDetails_;
        public static List<Scrip_Code_ID> ScripEquityDetails
        {
            get { return _scripEquityDetails_; }
            set
            {
                // ScripEquityDetails is also what the private scripEquityDetails alias reads, so
                // replacing it here changes what that alias returns.
                if (Equals(_scripEquityDetails_, value))
                    return;
                _scripEquityDetails_ = value;
                NotifyStaticPropertyChanged("ScripEquityDetails");
            }
        }

        private static List<Scrip_Code_ID> _scripDebtDetails_;
        public static List<Scrip_Code_ID> ScripDebtDetails
        {
            get { return _scripDebtDetails_; }
            set
            {
                // The four details lists are compared by reference like the other List properties,
                // so changes show only when a new list is assigned.
                if (Equals(_scripDebtDetails_, value))
                    return;
                _scripDebtDetails_ = value;
                NotifyStaticPropertyChanged("ScripDebtDetails");
            }
        }

        private static List<Scrip_Code_ID> _scripEGRDetails_;
        public static List<Scrip_Code_ID> ScripEGRDetails
        {
            get { return _scripEGRDetails_; }
            set
            {
                if (Equals(_scripEGRDetails_, value))
                    return;
                _scripEGRDetails_ = value;
                NotifyStaticPropertyChanged("ScripEGRDetails");
            }
        }

        private static List<Scrip_Code_ID> _scripNEquityDetails_;
        public static List<Scrip_Code_ID> ScripNEquityDetails
        {
            get { return _scripNEquityDetails_; }
            set
            {
                if (Equals(_scripNEquityDetails_, value))
                    return;
                _scripNEquityDetails_ = value;
                NotifyStaticPropertyChanged("ScripNEquityDetails");
            }
        }

        private static List<Scrip_Code_ID> _scripCodeLst_;
        public static List<Scrip_Code_ID> ScripCodeLst
        {
            get { return _scripCodeLst_; }
            set
            {
                // ScripCodeLst and ScripCodeDebtLst hold Scrip_Code_ID entries like the details
                // lists and follow the same reference comparison.
                if (Equals(_scripCodeLst_, value))
                    return;
                _scripCodeLst_ = value;
                NotifyStaticPropertyChanged("ScripCodeLst");
            }
        }

        private static List<Scrip_Code_ID> _scripCodeDebtLst_;
        public static List<Scrip_Code_ID> ScripCodeDebtLst
        {
            get { return _scripCodeDebtLst_; }
            set
            {
                if (Equals(_scripCodeDebtLst_, value))
                    return;
                _scripCodeDebtLst_ = value;
                NotifyStaticPropertyChanged("ScripCodeDebtLst");
            }
        }

        private static List<string> _scripIdEqtList_;
        public static List<string> ScripIdEqtList
        {
            get { return _scripIdEqtList_; }
            set
            {
                // Each segment's ids are held as strings, and the matching code list below holds
                // codes as long.
                if (Equals(_scripIdEqtList_, value))
                    return;
                _scripIdEqtList_ = value;
                NotifyStaticPropertyChanged("ScripIdEqtList");
            }
        }

        private static List<string> _scripIdDebtList_;
        public static List<string> ScripIdDebtList
        {
            get { return _scripIdDebtList_; }
            set
            {
                if (Equals(_scripIdDebtList_, value))
                    return;
                _scripIdDebtList_ = value;
                NotifyStaticPropertyChanged("ScripIdDebtList");
            }
        }

        private static List<string> _scripIdEGRList_;
        public static List<string> ScripIdEGRList
        {
            get { return _scripIdEGRList_; }
            set
            {
                if (Equals(_scripIdEGRList_, value))
                    return;
                _scripIdEGRList_ = value;
                NotifyStaticPropertyChanged("ScripIdEGRList");
            }
        }

        private static List<string> _scripIdNEquityList_;
        public static List<string> ScripIdNEquityList
        {
            get { return _scripIdNEquityList_; }
            set
            {
                if (Equals(_scripIdNEquityList_, value))
                    return;
                _scripIdNEquityList_ = value;
                NotifyStaticPropertyChanged("ScripIdNEquityList");
            }
        }

        private static List<long> _scripCodeEqtList_;
        public static List<long> ScripCodeEqtList
        {
            get { return _scripCodeEqtList_; }
            set
            {
                // Codes are held as long, the type SelectedScripCode takes when it is not null;
                // List<long> compares by reference here, not by contents.
                if (Equals(_scripCodeEqtList_, value))
                    return;
                _scripCodeEqtList_ = value;
                NotifyStaticPropertyChanged("ScripCodeEqtList");
            }
        }

        private static List<long> _scripCodeDebtList_;
        public static List<long> ScripCodeDebtList
        {
            get { return _scripCodeDebtList_; }
            set
            {
                if (Equals(_scripCodeDebtList_, value))
                    return;
                _scripCodeDebtList_ = value;
                NotifyStaticPropertyChanged("ScripCodeDebtList");
            }
        }

        private static List<long> _scripCodeEGRList_;
        public static List<long> ScripCodeEGRList
        {
            get { return _scripCodeEGRList_; }
            set
            {
                if (Equals(_scripCodeEGRList_, value))
                    return;
                _scripCodeEGRList_ = value;
                NotifyStaticPropertyChanged("ScripCodeEGRList");
            }
        }

        private static List<long> _scripCodeNEquityList_;
        public static List<long> ScripCodeNEquityList
        {
            get { return _scripCodeNEquityList_; }
            set
            {
                if (Equals(_scripCodeNEquityList_, value))
                    return;
                _scripCodeNEquityList_ = value;
                NotifyStaticPropertyChanged("ScripCodeNEquityList");
            }
        }

        private static string _equityVis_;
        public static string EquityVis
        {
            get { return _equityVis_; }
            set
            {
                // The visibility values are strings compared by text, so setting the same text
                // again raises no change.
                if (Equals(_equityVis_, value))
                    return;
                _equityVis_ = value;
                NotifyStaticPropertyChanged("EquityVis");
            }
        }

        private static string _derivativeVis_;
        public static string DerivativeVis
        {
            get { return _derivativeVis_; }
            set
            {
                if (Equals(_derivativeVis_, value))
                    return;
                _derivativeVis_ = value;
                NotifyStaticPropertyChanged("DerivativeVis");
            }
        }

        private static string _futureVis_;
        public static string FutureVis
        {
            get { return _futureVis_; }
            set
            {
                if (Equals(_futureVis_, value))
                    return;
                _futureVis_ = value;
                NotifyStaticPropertyChanged("FutureVis");
            }
        }

        private static string _callVis_;
        public static string CallVis
        {
            get { return _callVis_; }
            set
            {
                if (Equals(_callVis_, value))
                    return;
                _callVis_ = value;
                NotifyStaticPropertyChanged("CallVis");
            }
        }

        private static string _fiveLVisibility_;
        public static string FiveLVisibility
        {
            get { return _fiveLVisibility_; }
            set
            {
                // Like the others, this only stores and notifies; no follow-up runs when it
                // changes.
                if (Equals(_fiveLVisibility_, value))
                    return;
                _fiveLVisibility_ = value;
                NotifyStaticPropertyChanged("FiveLVisibility");
            }
        }

        private static string _indexVisibility_;
        public static string IndexVisibility
        {
            get { return _indexVisibility_; }
            set
            {
                if (Equals(_indexVisibility_, value))
                    return;
                _indexVisibility_ = value;
                NotifyStaticPropertyChanged("IndexVisibility");
            }
        }

        private static string _visibiltyCropAct_;
        public static string VisibiltyCropAct
        {
            get { return _visibiltyCropAct_; }
            set
            {
                if (Equals(_visibiltyCropAct_, value))
                    return;
                _visibiltyCropAct_ = value;
                NotifyStaticPropertyChanged("VisibiltyCropAct");
            }
        }

        private static string _ddlEquityVisible_;
        public static string ddlEquityVisible
        {
            get { return _ddlEquityVisible_; }
            set
            {
                // One dropdown visibility per segment set; each is independent, so showing one
                // does not hide the others unless a caller sets them too.
                if (Equals(_ddlEquityVisible_, value))
                    return;
                _ddlEquityVisible_ = value;
                NotifyStaticPropertyChanged("ddlEquityVisible");
            }
        }

        private static string _ddlDebtVisible_;
        public static string ddlDebtVisible
        {
            get { return _ddlDebtVisible_; }
            set
            {
                if (Equals(_ddlDebtVisible_, value))
                    return;
                _ddlDebtVisible_ = value;
                NotifyStaticPropertyChanged("ddlDebtVisible");
            }
        }

        private static string _ddlEGRVisible_;
        public static string ddlEGRVisible
        {
            get { return _ddlEGRVisible_; }
            set
            {
                if (Equals(_ddlEGRVisible_, value))
                    return;
                _ddlEGRVisible_ = value;
                NotifyStaticPropertyChanged("ddlEGRVisible");
            }
        }

        private static string _ddlNEquityVisible_;
        public static string ddlNEquityVisible
        {
            get { return _ddlNEquityVisible_; }
            set
            {
                if (Equals(_ddlNEquityVisible_, value))
                    return;
                _ddlNEquityVisible_ = value;
                NotifyStaticPropertyChanged("ddlNEquityVisible");
            }
        }

        private static string _visibilityEquityScripCode_;
        public static string VisibilityEquityScripCode
        {
            get { return _visibilityEquityScripCode_; }
            set
            {
                // Each segment has a code and a name visibility pair, set separately; both only
                // notify.
                if (Equals(_visibilityEquityScripCode_, value))
                    return;
                _visibilityEquityScripCode_ = value;
                NotifyStaticPropertyChanged("VisibilityEquityScripCode");
            }
        }

        private static string _visibilityEquityScripName_;
        public static string VisibilityEquityScripName
        {
            get { return _visibilityEquityScripName_; }
            set
            {
                if (Equals(_visibilityEquityScripName_, value))
                    return;
                _visibilityEquityScripName_ = value;
                NotifyStaticPropertyChanged("VisibilityEquityScripName");
            }
        }

        private static string _visibilityDebtScripCode_;
        public static string VisibilityDebtScripCode
        {
            get { return _visibilityDebtScripCode_; }
            set
            {
                if (Equals(_visibilityDebtScripCode_, value))
                    return;
                _visibilityDebtScripCode_ = value;
                NotifyStaticPropertyChanged("VisibilityDebtScripCode");
            }
        }

        private static string _visibilityDebtScripName_;
        public static string VisibilityDebtScripName
        {
            get { return _visibilityDebtScripName_; }
            set
            {
                if (Equals(_visibilityDebtScripName_, value))
                    return;
                _visibilityDebtScripName_ = value;
                NotifyStaticPropertyChanged("VisibilityDebtScripName");
            }
        }

        private static string _visibilityEGRScripCode_;
        public static string VisibilityEGRScripCode
        {
            get { return _visibilityEGRScripCode_; }
            set
            {
                if (Equals(_visibilityEGRScripCode_, value))
                    return;
                _visibilityEGRScripCode_ = value;
                NotifyStaticPropertyChanged("VisibilityEGRScripCode");
            }
        }

        private static string _visibilityEGRScripName_;
        public static string VisibilityEGRScripName
        {
            get { return _visibilityEGRScripName_; }
            set
            {
                if (Equals(_visibilityEGRScripName_, value))
                    return;
                _visibilityEGRScripName_ = value;
                NotifyStaticPropertyChanged("VisibilityEGRScripName");
            }
        }

        private static string _visibilityNEquityScripCode_;
        public static string VisibilityNEquityScripCode
        {
            get { return _visibilityNEquityScripCode_; }
            set
            {
                if (Equals(_visibilityNEquityScripCode_, value))
                    return;
                _visibilityNEquityScripCode_ = value;
                NotifyStaticPropertyChanged("VisibilityNEquityScripCode");
            }
        }

        private static string _visibilityNEquityScripName_;
        public static string VisibilityNEquityScripName
        {
            get { return _visibilityNEquityScripName_; }
            set
            {
                if (Equals(_visibilityNEquityScripName_, value))
                    return;
                _visibilityNEquityScripName_ = value;
                NotifyStaticPropertyChanged("VisibilityNEquityScripName");
            }
        }

        private static string _corpEnability_;
        public static string corpEnability
        {
            get { return _corpEnability_; }
            set
            {
                // A string like the visibility values, compared by text and only notified.
                if (Equals(_corpEnability_, value))
                    return;
                _corpEnability_ = value;
                NotifyStaticPropertyChanged("corpEnability");
            }
        }

        private static string _appendedChar_;
        public static string AppendedChar
        {
            get { return _appendedChar_; }
            set
            {
                // Only stores and notifies; no handler runs from this setter.
                if (Equals(_appendedChar_, value))
                    return;
                _appendedChar_ = value;
                NotifyStaticPropertyChanged("AppendedChar");
            }
        }
        #endregion

        /// <summary>
        /// The expiry dates ("yyyy-MM-dd") as the combo box shows them ("dd-MMM-yyyy").
        /// </summary>
        private static ObservableCollection<string> DisplayDateInComboBox(ObservableCollection<string> dates)
        {
            // Builds a new collection, so the input is left as it is and the items keep their
            // order; an empty input gives an empty collection, and a null input throws when
            // foreach reads it.
            var shown = new ObservableCollection<string>();
            foreach (string date in dates)
            {
                DateTime parsed;
                // Parsing needs exactly "yyyy-MM-dd" in the invariant culture, so month
                // abbreviations come out in English whatever the machine's culture. A string that
                // does not match, such as one with a time part, is kept unchanged rather than
                // dropped.
                shown.Add(DateTime.TryParseExact(date, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out parsed)
                    ? parsed.ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture) : date);
            }
            return shown;
        }
    }
}
