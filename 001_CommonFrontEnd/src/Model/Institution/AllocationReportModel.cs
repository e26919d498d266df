/*
 * Holds one row of an allocation report for data binding. Each row pairs parent and split
 * instruction figures with member, trader, dealer, scheme and scrip details. Most quantities
 * arrive as strings. Each string setter stores the text, parses it with Convert.ToDecimal into a
 * matching decimal Sort property, and then raises its own change notification, so a view can show
 * the text while sorting by number. Notifications go through the inherited NotifyPropertyChanged,
 * and every setter raises one even when the value has not changed.
 */
using System;
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.Model.Institution
{
    /// <summary>
    /// Setting a Sort property directly never rewrites its string twin, so the two stay in step
    /// only when values come in through the string setters.
    /// </summary>
    public class AllocationReportModel : BaseViewModel
    {
        /// <summary>
        /// ParentInstructionID and SplitInstructionID are plain ints and read 0 on a new row until
        /// assigned.
        /// </summary>
        private int _parentInstructionID;
        public int ParentInstructionID
        { get { return _parentInstructionID; } set { _parentInstructionID = value; NotifyPropertyChanged("ParentInstructionID"); } }

        private string _parentquantity;
        public string ParentQuantity
        {
            get { return _parentquantity; }
            // Null or empty text skips parsing and leaves ParentQuantitySort at its previous value
            // (0 on a new object); text such as "250" gives 250m. Parsing uses the current
            // culture. Non-numeric text throws a FormatException after the field is already
            // assigned, so that call raises no notification.
            set
            {
                _parentquantity = value;
                // The check reads back through the getter, which returns the field just assigned,
                // so it tests the incoming value.
                if (!string.IsNullOrEmpty(ParentQuantity))
                    ParentQuantitySort = Convert.ToDecimal(ParentQuantity);

                // Raised after the Sort update, so listeners get the numeric change notification
                // before the text one.
                NotifyPropertyChanged("ParentQuantity");
            }
        }

        private decimal _ParentQuantitySort;
        public decimal ParentQuantitySort
        {
            get
            {
                return _ParentQuantitySort;
            }
            set
            {
                _ParentQuantitySort = value;
                NotifyPropertyChanged("ParentQuantitySort");
            }
        }

        /// <summary>
        /// Unlike the other quantities, this is a plain long with no text form and no Sort
        /// companion.
        /// </summary>
        private long _parenttradedQuantity;
        public long ParentTradedQuantity
        { get { return _parenttradedQuantity; } set { _parenttradedQuantity = value; NotifyPropertyChanged("ParentTradedQuantity"); } }

        private string _SchemeName;
        public string SchemeName
        { get { return _SchemeName; } set { _SchemeName = value; NotifyPropertyChanged("SchemeName"); } }

        private string _allocationQuantity;
        public string AllocationQuantity
        {
            get { return _allocationQuantity; }
            // Same pattern as ParentQuantity: "1200" sets AllocationQuantitySort to 1200m, while
            // an empty string keeps the old sort value, so a cleared cell still sorts by its last
            // number.
            set
            {
                _allocationQuantity = value;
                if (!string.IsNullOrEmpty(AllocationQuantity))
                    AllocationQuantitySort = Convert.ToDecimal(AllocationQuantity);

                NotifyPropertyChanged("AllocationQuantity");
            }
        }

        private decimal _AllocationQuantitySort;
        public decimal AllocationQuantitySort
        {
            get
            {
                return _AllocationQuantitySort;
            }
            set
            {
                _AllocationQuantitySort = value;
                NotifyPropertyChanged("AllocationQuantitySort");
            }
        }

        private int _splitInstructionID;
        public int SplitInstructionID
        { get { return _splitInstructionID; } set { _splitInstructionID = value; NotifyPropertyChanged("SplitInstructionID"); } }

        private decimal _SplitQuantitysort;
        /// <summary>
        /// Note the lowercase "sort" in this name; the notification string matches it, and any
        /// binding path must use the same spelling.
        /// </summary>
        public decimal SplitQuantitysort
        {
            get
            {
                return _SplitQuantitysort;
            }
            set
            {
                _SplitQuantitysort = value;
                NotifyPropertyChanged("SplitQuantitysort");
            }
        }

        private string _splitquantity;
        public string SplitQuantity
        {
            get { return _splitquantity; }
            // Parses into SplitQuantitysort, so "75.5" gives 75.5m; null or empty leaves the
            // previous value.
            set
            {
                _splitquantity = value;
                if (!string.IsNullOrEmpty(SplitQuantity))
                    SplitQuantitysort = Convert.ToDecimal(SplitQuantity);

                NotifyPropertyChanged("SplitQuantity");
            }
        }

        private decimal _SplitTradedQuantitySort;
        public decimal SplitTradedQuantitySort
        {
            get
            {
                return _SplitTradedQuantitySort;
            }
            set
            {
                _SplitTradedQuantitySort = value;
                NotifyPropertyChanged("SplitTradedQuantitySort");
            }
        }

        private string _splittradedQuantity;
        public string SplitTradedQuantity
        {
            get { return _splittradedQuantity; }
            // Same parse-then-notify order as the other quantity setters; SplitTradedQuantitySort
            // is a decimal even though ParentTradedQuantity is a long.
            set
            {
                _splittradedQuantity = value;
                if (!string.IsNullOrEmpty(SplitTradedQuantity))
                    SplitTradedQuantitySort = Convert.ToDecimal(SplitTradedQuantity);

                NotifyPropertyChanged("SplitTradedQuantity");
            }
        }

        private decimal _AssignedQuantitySort;
        public decimal AssignedQuantitySort
        {
            get
            {
                return _AssignedQuantitySort;
            }
            set
            {
                _AssignedQuantitySort = value;
                NotifyPropertyChanged("AssignedQuantitySort");
            }
        }

        private string _assignedQuantity;
        public string AssignedQuantity
        {
            get { return _assignedQuantity; }
            // Braced form of the same rule: only non-empty text updates AssignedQuantitySort, and
            // invalid text throws before AssignedQuantity is announced.
            set
            {
                _assignedQuantity = value;
                if (!string.IsNullOrEmpty(AssignedQuantity))
                {
                    AssignedQuantitySort = Convert.ToDecimal(AssignedQuantity);
                }
                NotifyPropertyChanged("AssignedQuantity");
            }
        }

        private decimal _ParentTotalAssignedQuantitySort;
        public decimal ParentTotalAssignedQuantitySort
        {
            get
            {
                return _ParentTotalAssignedQuantitySort;
            }
            set
            {
                _ParentTotalAssignedQuantitySort = value;
                NotifyPropertyChanged("ParentTotalAssignedQuantitySort");
            }
        }

        private string _parentTotalAssignedQuantity;
        public string ParentTotalAssignedQuantity
        {
            get { return _parentTotalAssignedQuantity; }
            // Stores the parent's total assigned figure; "3000" makes
            // ParentTotalAssignedQuantitySort 3000m before ParentTotalAssignedQuantity is
            // announced.
            set
            {
                _parentTotalAssignedQuantity = value;
                if (!string.IsNullOrEmpty(ParentTotalAssignedQuantity))
                {
                    ParentTotalAssignedQuantitySort = Convert.ToDecimal(ParentTotalAssignedQuantity);
                }
                NotifyPropertyChanged("ParentTotalAssignedQuantity");
            }
        }

        private decimal _SplitTotalAssignedQuantitySort;
        public decimal SplitTotalAssignedQuantitySort
        {
            get
            {
                return _SplitTotalAssignedQuantitySort;
            }
            set
            {
                _SplitTotalAssignedQuantitySort = value;
                NotifyPropertyChanged("SplitTotalAssignedQuantitySort");
            }
        }

        private string _splitTotalAssignedQuantity;
        public string SplitTotalAssignedQuantity
        {
            get { return _splitTotalAssignedQuantity; }
            // Mirrors the parent total for the split instruction; a null assignment keeps
            // SplitTotalAssignedQuantitySort unchanged.
            set
            {
                _splitTotalAssignedQuantity = value;
                if (!string.IsNullOrEmpty(SplitTotalAssignedQuantity))
                {
                    SplitTotalAssignedQuantitySort = Convert.ToDecimal(SplitTotalAssignedQuantity);
                }
                NotifyPropertyChanged("SplitTotalAssignedQuantity");
            }
        }

        /// <summary>
        /// The remaining properties are plain text with no sort companion, and each raises a
        /// notification on every set.
        /// </summary>
        private string _memberName;
        public string MemberName
        {
            get { return _memberName; }
            set
            {
                _memberName = value;
                NotifyPropertyChanged("MemberName");
            }
        }

        private string _traderName;
        public string TraderName
        {
            get { return _traderName; }
            set
            {
                _traderName = value;
                NotifyPropertyChanged("TraderName");
            }
        }

        private string _instuserName;
        public string InstUserName
        {
            get { return _instuserName; }
            set
            {
                _instuserName = value;
                NotifyPropertyChanged("InstUserName");
            }
        }

        private string _BuySell;
        public string BuySell
        {
            get { return _BuySell; }
            set
            {
                _BuySell = value;
                NotifyPropertyChanged("BuySell");
            }
        }

        private string _ScripId;
        public string ScripId
        {
            get { return _ScripId; }
            set
            {
                _ScripId = value;
                NotifyPropertyChanged("ScripId");
            }
        }

        private string _dealerName;
        public string DealerName
        {
            get { return _dealerName; }
            set
            {
                _dealerName = value;
                NotifyPropertyChanged("DealerName");
            }
        }
    }
}
