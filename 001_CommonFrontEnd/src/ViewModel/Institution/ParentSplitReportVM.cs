/*
 * Builds a report of parent instructions and their split instructions from the in-memory
 * dictionaries held by MainWindowVM, for display in the ParentSplitReport window. OpenWindow
 * checks that parent instructions exist, shows or creates the window, and then calls
 * CreateDynamicExpander. That method rebuilds a flat list of parent rows and exposes it through
 * ParentInfoCollection, grouped by ParentID and sorted by dealer name. SplitInfo builds the split
 * rows for one parent, leaving out dead or rejected splits, and it reads the refresh flag left by
 * the last rebuild to decide whether to set ReplyMessage. The view model is a lazily created
 * singleton, and the shared static window reference is looked up again from the application's open
 * windows before each use.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CommonFrontEnd.Common;
using CommonFrontEnd.View.Institution;
using System.Windows.Data;
using CommonFrontEnd.Model.Institution;

namespace CommonFrontEnd.ViewModel.Institution
{
    /// <summary>
    /// Singleton view model whose only instance comes from GetInstance, because the constructor is
    /// private.
    /// </summary>
    class ParentSplitReportVM : BaseViewModel
    {
        #region Declarations
        /// <summary>
        /// Backing field for GetInstance; it stays null until the first read of that property.
        /// </summary>
        public static ParentSplitReportVM _getinstance;
        /// <summary>
        /// Shared window reference that most methods reassign from Application.Current.Windows; it
        /// is null whenever no ParentSplitReport is open.
        /// </summary>
        public static ParentSplitReport mWindow;

        /// <summary>
        /// Source list for the grouped view; each rebuild clears and refills this same instance
        /// before a new view is wrapped around it.
        /// </summary>
        private ObservableCollection<ParentInfoClass> ParentList = new ObservableCollection<ParentInfoClass>();
        private ObservableCollection<SplitINfoClass> _SplitInfoCollection = new ObservableCollection<SplitINfoClass>();
        private ListCollectionView _ParentInfoCollection = null;
        private ListCollectionView _collection = null;
        private RelayCommand _BtnRefresh;
        private RelayCommand _CloseWindowOnEscCommand;
        private RelayCommand _ExpanderBtn;
        private bool _Is_Expanded;
        /// <summary>
        /// Written at the end of CreateDynamicExpander and read by SplitInfo, so it reflects
        /// whichever command triggered the most recent rebuild.
        /// </summary>
        bool Is_refresh = false;
        public static int ExpanderCount = 0;
        private string _ReplyMessage;
        #endregion

        #region  SingleTon
        /// <summary>
        /// Creates the view model on the first read, and every later read returns that same object.
        /// </summary>
        public static ParentSplitReportVM GetInstance
        {
            get
            {
                if (_getinstance == null)
                {
                    _getinstance = new ParentSplitReportVM();
                }
                return _getinstance;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The window may not exist yet, so mWindow can be null here; OpenWindow looks it up again
        /// anyway.
        /// </summary>
        private ParentSplitReportVM()
        {
            this.Is_Expanded = false;
            mWindow = Application.Current.Windows.OfType<ParentSplitReport>().FirstOrDefault();
        }
        #endregion

        #region Properties

        public ObservableCollection<SplitINfoClass> SplitInfoCollection
        {
            get { return _SplitInfoCollection; }
            set
            {
                _SplitInfoCollection = value;
                NotifyPropertyChanged("SplitInfoCollection");
            }
        }


        public ListCollectionView ParentInfoCollection
        {
            get
            {
                return _ParentInfoCollection;
            }
            set
            {
                _ParentInfoCollection = value;
                NotifyPropertyChanged("ParentInfoCollection");
            }

        }
        public ListCollectionView collection
        {
            get
            {
                return _collection;
            }
            set
            {
                _collection = value;
                NotifyPropertyChanged("collection");
            }
        }

        public RelayCommand BtnRefresh
        {
            get
            {
                // Passes refresh as true, so later SplitInfo calls report "Instructions Refreshed"
                // until another rebuild without the flag resets it.
                return _BtnRefresh ?? (_BtnRefresh = new RelayCommand((e) => CreateDynamicExpander(refresh: true)));
            }
        }
        public RelayCommand CloseWindowOnEscCommand
        {
            get { return _CloseWindowOnEscCommand ?? (_CloseWindowOnEscCommand = new RelayCommand((e) => CloseWindowOnEsc())); }
        }
        public RelayCommand ExpanderBtn
        {
            get
            {
                // Rebuilds with the default refresh value of false, which clears any refresh
                // message state left by BtnRefresh.
                return _ExpanderBtn ?? (_ExpanderBtn = new RelayCommand((e) => CreateDynamicExpander()));
            }
        }
        public bool Is_Expanded
        {
            get
            {
                return _Is_Expanded;
            }
            set
            {
                _Is_Expanded = value;

                NotifyPropertyChanged("Is_Expanded");
            }
        }


        public string ReplyMessage
        {
            get { return _ReplyMessage; }
            set { _ReplyMessage = value; NotifyPropertyChanged("ReplyMessage"); }
        }




        #endregion

        #region Methods
        public void OpenWindow()
        {
            try
            {
                // Stops before any window work when there is nothing to report, so an empty window
                // is never shown.
                if (MainWindowVM.GetInstance.ParentInstructionMemory == null || MainWindowVM.GetInstance.ParentInstructionMemory.Count == 0)
                {
                    MessageBox.Show("No parent instruction available for Dealer Instruction Report", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
                // A window hidden by CloseWindowOnEsc is still in Application.Current.Windows, so
                // it is reused and shown again instead of a second one being created.
                mWindow = Application.Current.Windows.OfType<ParentSplitReport>().FirstOrDefault();
                if (mWindow != null)
                {
                    mWindow.Owner = Application.Current.MainWindow;
                    mWindow.Show();
                    mWindow.Focus();
                }
                else
                {
                    mWindow = new ParentSplitReport();
                    mWindow.Owner = Application.Current.MainWindow;
                    CommonFunctions.GetWindowsLocation(mWindow);
                    mWindow.Activate();
                    mWindow.Show();
                }

                // Runs on every open, including reopening a hidden window, so the rows always
                // reflect the current parent memory.
                CreateDynamicExpander();

            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }

        
        /// <summary>
        /// Hides the window instead of closing it so OpenWindow can show it again; its location is
        /// saved first and the owner is re-enabled and refocused.
        /// </summary>
        private void CloseWindowOnEsc()
        {
            mWindow = System.Windows.Application.Current.Windows.OfType<ParentSplitReport>().FirstOrDefault();
            CommonFunctions.SetWindowsLocation(mWindow);
            if (mWindow.Owner != null)
            {
                mWindow.Owner.IsEnabled = true;
                mWindow.Owner.Focus();
                mWindow.Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(mWindow?.Name);
            mWindow?.Hide();
            MainWindowVM.FocusOnMainWindow();

        }

        private void Expand_Collapse()
        {
            mWindow = System.Windows.Application.Current.Windows.OfType<ParentSplitReport>().FirstOrDefault();
            if (mWindow != null)
            {
                mWindow.Activate();
            }
        }

        private void CreateDynamicExpander(bool refresh = false)
        {
            try
            {
                mWindow = System.Windows.Application.Current.Windows.OfType<ParentSplitReport>().FirstOrDefault();
                // Clears the list in place before refilling it; a failure partway through leaves
                // only the rows added so far.
                ParentList.Clear();
                // Clears any earlier "Instructions Refreshed" text so a stale message does not
                // stay on screen.
                ReplyMessage = String.Empty;
                foreach (var parent in MainWindowVM.GetInstance.ParentInstructionMemory.Values)
                {
                    ParentInfoClass ParentInstructionModel = new ParentInfoClass();
                    ParentInstructionModel.DealerName = parent.OnBehalfDealer;
                    ParentInstructionModel.ParentQty = parent.Quantity;
                    ParentInstructionModel.ParentID = parent.ParentInstructionID;
                    ParentInstructionModel.BuySell = parent.BuyOrSell;
                    ParentInstructionModel.ScripID = parent.ScripID;
                    ParentInstructionModel.Scheme = parent.Account;
                    // Allocated is the total minus what is still pending; for example, a Quantity
                    // of 100 with a PendingQuantity of 30 gives an AllocatedQty of 70 and a
                    // NotAllocatedQty of 30.
                    ParentInstructionModel.AllocatedQty = Convert.ToInt64(parent.Quantity) - Convert.ToInt64(parent.PendingQuantity);
                    ParentInstructionModel.NotAllocatedQty =Convert.ToInt64(parent.PendingQuantity);
                    ParentInstructionModel.TradedQty = Convert.ToInt64(parent.TradedQuantity);
                    // Not-traded counts only the allocated part; continuing the example, a
                    // TradedQuantity of 50 out of 70 allocated gives a NotTradedQty of 20.
                    ParentInstructionModel.NotTradedQty = Convert.ToInt64(ParentInstructionModel.AllocatedQty) - Convert.ToInt64(parent.TradedQuantity);
                    ParentInstructionModel.AvgParentTradedPrice =parent.TradeAvgPrice;
                    ParentInstructionModel.Cond_Price = parent.ConditionPrice;

                    ParentList.Add(ParentInstructionModel);
                }
                //Grouping Parents with same ID
                collection = new ListCollectionView(ParentList);
                // Each rebuild creates a fresh view and assigns it to ParentInfoCollection, which
                // raises a property change so bindings pick up the new grouping.
                collection.GroupDescriptions.Clear();
                collection.GroupDescriptions.Add(new PropertyGroupDescription("ParentID"));
                collection.SortDescriptions.Add(new SortDescription("DealerName", ListSortDirection.Ascending));
                ParentInfoCollection = collection;
                // This is set only if the loop finished, so a failed rebuild keeps the previous
                // flag.
                Is_refresh = refresh;
              
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }

        /// <summary>
        /// Replaces SplitInfoCollection with a new instance on each call and returns it; a parent
        /// ID with no entry in the pair map yields an empty collection.
        /// </summary>
        public ObservableCollection<SplitINfoClass> SplitInfo(int ParentID)
        {

            try
            {
                SplitInfoCollection = new ObservableCollection<SplitINfoClass>();
                if (MainWindowVM.GetInstance.ParentIDSplitIDpairMemory.ContainsKey(ParentID))
                {
                    foreach (var ArrSplit in MainWindowVM.GetInstance.ParentIDSplitIDpairMemory[ParentID])
                    {
                        SplitINfoClass split = new SplitINfoClass();
                        MainInstructionModel mainSplit;

                        // Split IDs listed for the parent but missing from SplitInstructionMemory
                        // are skipped without error.
                        if (MainWindowVM.GetInstance.SplitInstructionMemory.TryGetValue(ArrSplit, out mainSplit))
                        {
                            // Splits in a deleted or rejected state, or in the R or ARS states,
                            // are left out of the report.
                            if (mainSplit.InstructionStatus == InstructionStatus.Deleted ||
                                mainSplit.InstructionStatus == InstructionStatus.R ||
                                mainSplit.InstructionStatus == InstructionStatus.ARS ||
                                mainSplit.InstructionStatus == InstructionStatus.Rejected)
                            {
                                continue;
                            }
                            // Also drops splits flagged "D" that have no trades and whose status
                            // name contains "Accepted"; a flagged split with traded quantity stays
                            // visible.
                            if (mainSplit.AUDFlag == "D" && mainSplit.SplitTradedQuantity <= 0 && mainSplit.InstructionStatus.ToString().Contains("Accepted"))
                            {

                                continue;
                            }
                            split.SplitID = mainSplit.SplitInstructionID;
                            split.BrokerName = mainSplit.MemberName;
                            split.AllocatedQty = mainSplit.SplitQuantity;
                            split.TradedQty = mainSplit.SplitTradedQuantity;
                            // For example, a split of 40 with 25 traded gives a NotTradedQty of
                            // 15.
                            split.NotTradedQty = Convert.ToInt64(split.AllocatedQty) - Convert.ToInt64(split.TradedQty);
                            split.AvgTradedPrice = mainSplit.AvgPriceInString;
                            split.SplitPrice = mainSplit.ConditionPrice;
                            split.BuySell = mainSplit.BuyOrSell;

                            SplitInfoCollection.Add(split);
                        }
                    }
                    // The message is set only when the parent has an entry in the pair map, even
                    // if every split under it was filtered out.
                    if(Is_refresh)
                      ReplyMessage = "Instructions Refreshed";
                }
               
                return SplitInfoCollection;
            }
            catch (Exception ex)
            {
                // After a logged exception, the method returns whatever rows were added before the
                // failure.
                ExceptionUtility.LogError(ex);
            }

            return SplitInfoCollection;
        }
        #endregion

       
    }
}
