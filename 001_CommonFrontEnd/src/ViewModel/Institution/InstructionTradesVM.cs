/*
 * Builds the trade grid for one split instruction. It also keeps per-exchange traded quantities
 * and a row count in the window title. AddSplitTradesinGrid clears the shared static collection
 * and rebuilds rows from trade-memory slots, summing quantity by segment. It then appends
 * other-terminal position rows through AddOTTradesInGrid1 before the title count is set. The view
 * model is a lazily created singleton, and pressing Escape hides the window instead of closing it.
 */
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.View.Institution;
using System.Collections.ObjectModel;
using System;
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.Trade;
using CommonFrontEnd.SharedMemories;
using System.Windows;
using System.Linq;

namespace CommonFrontEnd.ViewModel.Institution
{
    public class InstructionTradesVM : BaseViewModel
    {
        #region "Initialization"
        public static InstructionTradesVM _getInstance;

        private RelayCommand _closeWindowOnEscCommand;
        private String _title;
        private long _TradedZalvitroQty = 0;
        private long _TradedNseQty = 0;
        /// <summary>
        /// Set once in the constructor to the first open InstructionTradesView, or null if none is
        /// open at that moment.
        /// </summary>
        public static InstructionTradesView mWindow = null;
        /// <summary>
        /// Looked up again on every Escape, unlike mWindow.
        /// </summary>
        public static InstructionTradesView instructionTradesView = null;


        /// <summary>
        /// Created on first read, so the constructor's window lookup runs only once for the shared
        /// instance.
        /// </summary>
        public static InstructionTradesVM GetInstance
        {
            get
            {
                if (_getInstance == null)
                {
                    _getInstance = new InstructionTradesVM();
                }
                return _getInstance;
            }
        }
              
		    
		#endregion

        /// <summary>
        /// Static, so every instance and binding sees the same rows. The code fills it with Clear
        /// and Add rather than replacing it, so the setter's notification is not raised during a
        /// refresh.
        /// </summary>
        private static ObservableCollection<InstructionTradesModel> _SplitTradeCollection = new ObservableCollection<InstructionTradesModel>();



        public static ObservableCollection<InstructionTradesModel> SplitTradeCollection
        {
            get { return _SplitTradeCollection; }
            set
            {
                _SplitTradeCollection = value;
                NotifyStaticPropertyChanged("SplitTradeCollection");
            }
        }

        /// <summary>
        /// Holds the row count only for the title, taken after both trade sources have been added.
        /// </summary>
        int count = 0;

        #region "Constructor"
        public InstructionTradesVM()
        {
            #region "Assignment of Master Message"
            mWindow = Application.Current.Windows.OfType<InstructionTradesView>().FirstOrDefault();
            #endregion
            // The starting title uses a different wording from the one AddSplitTradesinGrid writes
            // later.
            Title = "Instruction Trades Count : " + count.ToString();
        } 
        #endregion

        #region "Closing Window on Pressing Esc"
        public RelayCommand CloseWindowOnEscCommand
        {
            get
            {
                // Built on first access and cached. The command parameter is ignored.
                return _closeWindowOnEscCommand ?? (_closeWindowOnEscCommand = new RelayCommand(
                    (e) => CloseWindowOnEsc()));
            }
        }

        public String Title
        {
            get { return _title; }
            set { _title = value; NotifyPropertyChanged("Title"); }
        }

        #region For Header TotalVol Total Value
        public long TradedZalvitroQty
        {
            get { return _TradedZalvitroQty; }
            set { _TradedZalvitroQty = value; NotifyPropertyChanged("TradedZalvitroQty"); }
        }

        public long TradedNseQty
        {
            get { return _TradedNseQty; }
            set { _TradedNseQty = value; NotifyPropertyChanged("TradedNseQty"); }
        }


        #endregion
        /// <summary>
        /// Hides the window rather than closing it, takes it out of the windows dictionary, enables
        /// and activates its owner, then returns focus to the main window.
        /// </summary>
        private void CloseWindowOnEsc()
        {
            instructionTradesView = Application.Current.Windows.OfType<InstructionTradesView>().FirstOrDefault();
            CommonFunctions.SetWindowsLocation(instructionTradesView);
            if (instructionTradesView.Owner != null)
            {
                instructionTradesView.Owner.IsEnabled = true;
                instructionTradesView.Owner.Focus();
                instructionTradesView.Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(instructionTradesView?.Name);
            instructionTradesView?.Hide();
            MainWindowVM.FocusOnMainWindow();
        }
        #endregion

        /// <summary>
        /// Rebuilds the grid for one split. The trade-memory rows come first, then other-terminal
        /// rows, then the count is put into the title.
        /// </summary>
        public void AddSplitTradesinGrid(int iSplitId)
        {
            try
            {
                long ZALVITROTradedQty = 0;
                // Totals are reset up front, so a split with no trade-memory entry shows zero for
                // both exchanges.
                TradedZalvitroQty = 0;

                long NSETradedQty = 0;
                TradedNseQty = 0;
                #region "New"
                if (CommonFunctions.InstTradeMemory.ContainsKey(iSplitId))
                {
                    // The split's trades are their slots in TradeMemoryConDict, kept in arrival
                    // order by CommonFunctions.SyncInstTradeMemory.
                    string[] iValue = string.Join(",", CommonFunctions.InstTradeMemory[iSplitId]).Split(',');
                    SplitTradeCollection.Clear();
                    // The join-and-split flattens every entry into single pieces. For example,
                    // entries "4" and "7,9" become pieces 4, 7 and 9. Empty pieces, such as one
                    // from a trailing comma, are skipped below.
                    foreach (string temp in iValue)
                    {
                        if (!string.IsNullOrEmpty(temp))
                        {
                            // A non-numeric piece throws here. The catch then leaves whatever rows
                            // were already added, keeps both totals at zero, and skips the
                            // other-terminal rows and the title update.
                            uint tradeID = Convert.ToUInt32(temp);
                            // A slot missing from trade memory is dropped without notice, so
                            // the grid can show fewer trades than the list holds.
                            if (MemoryManager.TradeMemoryConDict.ContainsKey((int)tradeID))
                            {
                                // The stored object must be a TradeUMS, or the cast throws and the
                                // same catch path applies.
                                var tradeMessage = (TradeUMS)MemoryManager.TradeMemoryConDict[(int)tradeID];
                                InstructionTradesModel tempModel = new InstructionTradesModel();
                                tempModel.BuyOrSell = tradeMessage.BSFlag;
                                tempModel.ScripID = tradeMessage.ScripID;
                                tempModel.Price = tradeMessage.RateInRupeesString;
                                tempModel.TradeID = tradeMessage.TradeID;
                                tempModel.Time = tradeMessage.TimeOnly;
                                tempModel.ClientType = tradeMessage.ClientType;
                                tempModel.ClientID = tradeMessage.FreeText1;
                                tempModel.CPCode = tradeMessage.CPCode;
                                tempModel.OrderID = tradeMessage.OrderID;
                                // Only the "NEquity" segment counts as NSE. Every other segment is
                                // totalled as ZALVITRO.
                                if (tradeMessage.Segment == "NEquity")
                                {
                                    tempModel.Quantity = tradeMessage.LastQty;
                                    tempModel.Exchange = Enumerations.Exchange.NSE.ToString();
                                    NSETradedQty += tempModel.Quantity;
                                }
                                else
                                {
                                    tempModel.Quantity = tradeMessage.LastQty;
                                    tempModel.Exchange = Enumerations.Exchange.ZALVITRO.ToString();
                                    ZALVITROTradedQty += tempModel.Quantity;
                                }
                                SplitTradeCollection.Add(tempModel);
                            }
                        }
                    }
                    // Totals are published once after the loop, so bindings see only the final
                    // sums, not running values.
                    TradedNseQty = NSETradedQty;
                    TradedZalvitroQty = ZALVITROTradedQty;
                }
                else
                {
                    // An unknown split still gets an empty grid before any other-terminal rows are
                    // appended.
                    SplitTradeCollection.Clear();
                }

                // Other-terminal rows go after the trade-memory rows. They count toward the title,
                // but their quantities are not added to either exchange total.
                GetInstance.AddOTTradesInGrid1(iSplitId);
                count = SplitTradeCollection.Count;
                Title = "Instruction Trades ("+count.ToString()+")";

                #endregion
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
        }

        /// <summary>
        /// Appends matching other-terminal positions without clearing, so it depends on the caller
        /// having cleared the collection first. Calling it twice duplicates the rows.
        /// </summary>
        public void AddOTTradesInGrid1(int SplitInstructionID)
        {
            try
            {
                if (MainWindowVM.GetInstance.OtherTerminalPositionDictionary != null)
                {
                    foreach (var item in MainWindowVM.GetInstance.OtherTerminalPositionDictionary)
                    {
                        // Only positions whose SplitInstructionID equals the requested split
                        // produce a row.
                        if (item.Value.SplitInstructionID == SplitInstructionID)
                        {
                            if (item.Value != null)
                            {
                                InstructionTradesModel tempModel = new InstructionTradesModel();
                                tempModel.BuyOrSell = item.Value.BuyOrSell;
                                tempModel.ScripID = item.Value.ScripID;
                                // The position's traded quantity is converted to Int32, and the
                                // TradeID column is filled from the position's TraderID.
                                tempModel.Quantity = Convert.ToInt32(item.Value.OtherTerminalTradedQuantity);
                                tempModel.Price = item.Value.IncrAvgValuestr;
                                tempModel.TradeID = Convert.ToUInt32(item.Value.TraderID);
                                tempModel.Time = item.Value.LastUpdateInDateTimeFormat;
                                // The "OT-" prefix sets these rows apart from the NSE and ZALVITRO
                                // rows. For example, a GeneratedFrom of "X" shows as "OT-X".
                                tempModel.Exchange ="OT-"+ item.Value.GeneratedFrom;
                                tempModel.ClientType = "";
                                tempModel.ClientID = "";
                                tempModel.CPCode = "";
                                SplitTradeCollection.Add(tempModel);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Rows added before a failure stay in the collection.
                ExceptionUtility.LogError(ex, -1);
            }
        }
    }
}
