/*
 * Lists the time-based slices held in MainWindowVM's shared slicing memory, one sliced order at a
 * time, and keeps per-status counts and quantity totals for it. TimeBasedOrderSlicingIDMemory maps
 * each sliced-order number to a comma-separated string of keys, and SlicesOf resolves those keys
 * against TimeBasedOrderSlicingDetailMemory to the slice models. Changing the instruction type
 * rebuilds the identifier list and calls RefreshSummary, which recounts the slices and reloads the
 * grid. Deleting and order replies also end in RefreshSummary. Deletion marks slices under
 * TimeBasedOrderSlicingDetailMutex instead of removing them from memory.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.Processor.Order;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace CommonFrontEnd.ViewModel.Order
{
    /// <summary>
    /// The time-based slice execution window: the slices waiting in
    /// MainWindowVM.TimeBasedOrderSlicingDetailMemory, by sliced order (normal order numbers below
    /// 130000, institution split instructions above) and status, with their counts; selected
    /// slices not yet sent can be deleted.
    /// </summary>
    public class OrderSliceTimeBasedExecutionVM : BaseViewModel
    {
        /// <summary>
        /// Captured on the thread that builds the view model, so OnSliceResponse can hand
        /// RefreshSummary to OrderBookRows.OnUiThread with this context before the bound
        /// collections are touched.
        /// </summary>
        private readonly System.Threading.SynchronizationContext uiContext = System.Threading.SynchronizationContext.Current;

        private const int InstitutionIdentifierStart = 130000;

        private static OrderSliceTimeBasedExecutionVM _getInstance;
        /// <summary>
        /// Created on first read. Every instance, including one built through the public
        /// constructor, subscribes its own OnSliceResponse handler.
        /// </summary>
        public static OrderSliceTimeBasedExecutionVM GetInstance
        {
            get
            {
                if (_getInstance == null)
                    _getInstance = new OrderSliceTimeBasedExecutionVM();
                return _getInstance;
            }
        }

        public OrderSliceTimeBasedExecutionVM()
        {
            // Subscribes before the first load, so replies that arrive later update the status of
            // slices already listed.
            OrderProcessor.OnOrderResponse += OnSliceResponse;
            // With the filter at its initial "ALL", fills the list with every sliced order,
            // selects the lowest number and loads its summary.
            OnSelectedInstructionTypeChanged();
        }

        public List<string> InstructionTypeList { get; } = new List<string> { "ALL", "Normal", "Institution" };
        /// <summary>
        /// Includes ALL, which LoadSelectedSliceIdentifierDetailsList treats as no status filter.
        /// </summary>
        public List<TimeBasedStatus> TimeBasedStatusList { get; } = Enum.GetValues(typeof(TimeBasedStatus)).Cast<TimeBasedStatus>().ToList();
        public ObservableCollection<string> SliceIdentifierList { get; } = new ObservableCollection<string>();
        public ObservableCollection<OrderModel> SliceDetailsList { get; } = new ObservableCollection<OrderModel>();
        /// <summary>
        /// Set by the view. DeleteSelectedSlices also accepts a null value here.
        /// </summary>
        public List<OrderModel> SelectedSlices { get; set; } = new List<OrderModel>();

        private string _selectedInstructionType = "ALL";
        public string SelectedInstructionType
        {
            get { return _selectedInstructionType; }
            set { _selectedInstructionType = value; NotifyPropertyChanged("SelectedInstructionType"); }
        }

        private string _selectedSliceIdentifier;
        public string SelectedSliceIdentifier
        {
            get { return _selectedSliceIdentifier; }
            set { _selectedSliceIdentifier = value; NotifyPropertyChanged("SelectedSliceIdentifier"); }
        }

        private TimeBasedStatus _selectedTimeBasedStatus = TimeBasedStatus.ALL;
        public TimeBasedStatus SelectedTimeBasedStatus
        {
            get { return _selectedTimeBasedStatus; }
            set { _selectedTimeBasedStatus = value; NotifyPropertyChanged("SelectedTimeBasedStatus"); }
        }

        private string _errorMessage;
        public string ErrorMessage { get { return _errorMessage; } set { _errorMessage = value; NotifyPropertyChanged("ErrorMessage"); } }

        private int _actualQuantity, _pendingQuantity, _countAll, _countPS, _countSS, _countSF, _countTE, _countDE;
        public int ActualQuantity { get { return _actualQuantity; } set { _actualQuantity = value; NotifyPropertyChanged("ActualQuantity"); } }
        public int PendingQuantity { get { return _pendingQuantity; } set { _pendingQuantity = value; NotifyPropertyChanged("PendingQuantity"); } }
        public int CountAll { get { return _countAll; } set { _countAll = value; NotifyPropertyChanged("CountAll"); } }
        public int CountPS { get { return _countPS; } set { _countPS = value; NotifyPropertyChanged("CountPS"); } }
        public int CountSS { get { return _countSS; } set { _countSS = value; NotifyPropertyChanged("CountSS"); } }
        public int CountSF { get { return _countSF; } set { _countSF = value; NotifyPropertyChanged("CountSF"); } }
        public int CountTE { get { return _countTE; } set { _countTE = value; NotifyPropertyChanged("CountTE"); } }
        public int CountDE { get { return _countDE; } set { _countDE = value; NotifyPropertyChanged("CountDE"); } }

        private RelayCommand _refreshCommand, _deleteCommand, _instructionTypeChangedCommand;
        public RelayCommand RefreshCommand => _refreshCommand ?? (_refreshCommand = new RelayCommand(e => RefreshSummary()));
        public RelayCommand DeleteCommand => _deleteCommand ?? (_deleteCommand = new RelayCommand(e => DeleteSelectedSlices()));
        public RelayCommand InstructionTypeChangedCommand => _instructionTypeChangedCommand ?? (_instructionTypeChangedCommand = new RelayCommand(e => OnSelectedInstructionTypeChanged()));

        /// <summary>
        /// The sliced orders of the chosen type.
        /// </summary>
        public void OnSelectedInstructionTypeChanged()
        {
            SliceIdentifierList.Clear();
            // Sorted ascending, so both the list and the default pick (its first item) follow the
            // order number.
            foreach (int identifier in MainWindowVM.GetInstance.TimeBasedOrderSlicingIDMemory.Keys.OrderBy(x => x))
            {
                if (SelectedInstructionType == "ALL"
                    || (SelectedInstructionType == "Normal" && identifier < InstitutionIdentifierStart)
                    || (SelectedInstructionType == "Institution" && identifier > InstitutionIdentifierStart))
                    SliceIdentifierList.Add(identifier.ToString());
            }
            // Keeps the current selection if the new filter still lists it. Otherwise it picks the
            // first entry, or null when the list is empty, which makes RefreshSummary clear the
            // grid.
            if (!SliceIdentifierList.Contains(SelectedSliceIdentifier))
                SelectedSliceIdentifier = SliceIdentifierList.FirstOrDefault();
            RefreshSummary();
        }

        /// <summary>
        /// The slices of one sliced order, filtered by the chosen status.
        /// </summary>
        public void LoadSelectedSliceIdentifierDetailsList(int sliceIdentifier)
        {
            SliceDetailsList.Clear();
            // Slices come already sorted by SliceTimer, and filtering keeps that order.
            foreach (OrderModel slice in SlicesOf(sliceIdentifier))
                if (SelectedTimeBasedStatus == TimeBasedStatus.ALL || slice.TimeBasedStatus == SelectedTimeBasedStatus)
                    SliceDetailsList.Add(slice);
        }

        /// <summary>
        /// Recounts the selected sliced order's slices by status and reloads its list.
        /// </summary>
        public void RefreshSummary()
        {
            int identifier;
            // A null or non-numeric selection clears the grid and returns before the quantity and
            // count properties are assigned.
            if (!int.TryParse(SelectedSliceIdentifier, out identifier))
            {
                SliceDetailsList.Clear();
                return;
            }
            List<OrderModel> slices = SlicesOf(identifier);
            // Example: three slices of 100, 100 and 50, where the first two are PS and the last is
            // SS, give ActualQuantity 250 and PendingQuantity 200.
            ActualQuantity = slices.Sum(x => x.OriginalQty);
            PendingQuantity = slices.Where(x => x.TimeBasedStatus == TimeBasedStatus.PS).Sum(x => x.OriginalQty);
            CountAll = slices.Count;
            CountPS = slices.Count(x => x.TimeBasedStatus == TimeBasedStatus.PS);
            CountSS = slices.Count(x => x.TimeBasedStatus == TimeBasedStatus.SS);
            CountSF = slices.Count(x => x.TimeBasedStatus == TimeBasedStatus.SF);
            CountTE = slices.Count(x => x.TimeBasedStatus == TimeBasedStatus.TE);
            CountDE = slices.Count(x => x.TimeBasedStatus == TimeBasedStatus.DE);
            LoadSelectedSliceIdentifierDetailsList(identifier);
        }

        /// <summary>
        /// Takes the selected slices that are still waiting off the schedule.
        /// </summary>
        public void DeleteSelectedSlices()
        {
            // Only selected slices in status PS whose IsTimeBasedInstructionProcessed flag is
            // still false qualify. Any other selected slices are passed over without a message.
            List<OrderModel> waiting = (SelectedSlices ?? new List<OrderModel>()).Where(x => x.TimeBasedStatus == TimeBasedStatus.PS && !x.IsTimeBasedInstructionProcessed).ToList();
            if (waiting.Count == 0)
            {
                ErrorMessage = "Select slices pending to submit";
                return;
            }
            // The mutex belongs to MainWindowVM and guards its slice detail memory. Holding it
            // while the three fields change means others who take it never see a slice
            // half-marked. WaitOne blocks with no timeout.
            MainWindowVM.TimeBasedOrderSlicingDetailMutex.WaitOne();
            try
            {
                foreach (OrderModel slice in waiting)
                {
                    // The slice stays in the memory, marked by the flag and DE status, so it still
                    // counts in CountAll and ActualQuantity.
                    slice.TimeBasedInstructionDeleted = true;
                    slice.TimeBasedStatus = TimeBasedStatus.DE;
                    slice.TimeBasedStatusDescription = TimeBasedStatus.DE.ToString();
                }
            }
            finally
            {
                MainWindowVM.TimeBasedOrderSlicingDetailMutex.ReleaseMutex();
            }
            ErrorMessage = string.Empty;
            RefreshSummary();
        }

        /// <summary>
        /// Resolves a sliced-order number to its slice models. A missing or empty key string gives
        /// an empty list, and keys with no entry in the detail memory are skipped. The result is
        /// sorted by SliceTimer.
        /// </summary>
        private static List<OrderModel> SlicesOf(int sliceIdentifier)
        {
            string keys;
            if (!MainWindowVM.GetInstance.TimeBasedOrderSlicingIDMemory.TryGetValue(sliceIdentifier, out keys) || string.IsNullOrEmpty(keys))
                return new List<OrderModel>();
            List<OrderModel> slices = new List<OrderModel>();
            // Example: a key string "k1,k2,k3" whose k2 has no detail entry yields the slices for
            // k1 and k3 only.
            foreach (string key in keys.Split(','))
            {
                OrderModel slice;
                if (MainWindowVM.GetInstance.TimeBasedOrderSlicingDetailMemory.TryGetValue(key, out slice))
                    slices.Add(slice);
            }
            return slices.OrderBy(x => x.SliceTimer).ToList();
        }

        /// <summary>
        /// The reply to a sent slice marks it submitted or failed.
        /// </summary>
        private void OnSliceResponse(object oOrder, string window)
        {
            OrderModel reply = oOrder as OrderModel;
            // Replies from other windows, and replies with no TimeBasedIdentifier, are ignored.
            // That identifier is the slice's key in the detail memory.
            if (reply == null || window != Enumerations.WindowName.TimeBasedOrderSlicing.ToString() || string.IsNullOrEmpty(reply.TimeBasedIdentifier))
                return;
            OrderModel slice;
            if (!MainWindowVM.GetInstance.TimeBasedOrderSlicingDetailMemory.TryGetValue(reply.TimeBasedIdentifier, out slice))
                return;
            // ReplyCode 0 or -784 sets SS; any other code sets SF.
            slice.TimeBasedStatus = reply.ReplyCode == 0 || reply.ReplyCode == -784 ? TimeBasedStatus.SS : TimeBasedStatus.SF;
            slice.TimeBasedStatusDescription = slice.TimeBasedStatus.ToString();
            slice.ReplyText = reply.ReplyText;
            // The status fields are written on the calling thread. Only the recount and grid
            // reload are handed to the captured context.
            OrderBookRows.OnUiThread(uiContext, RefreshSummary);
        }
    }
}
