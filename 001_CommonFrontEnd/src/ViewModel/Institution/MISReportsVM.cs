/*
 * Downloads an institution MIS report into a comma- or pipe-delimited file chosen through a save
 * dialog. Submit checks the date range and the selected report type, asks for a file name, resets
 * the row counters, starts a writer thread and then sends the report request. The writer creates
 * the file with a header row, polls a processor queue, writes one delimited row per dequeued
 * record and counts it. When the count matches MemoryManager.TotaltrdCount, the writer closes the
 * file, posts a summary to ReplyTextMsg and re-enables Submit. Report flags 1 to 3 use NWriteData
 * on MISDataQueue, and flag 4 uses WriteData on MISTradeDataQueue; both read the static delimiter
 * Sp, which OpenDialog sets first.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using CommonFrontEnd.Common;
using CommonFrontEnd.Controller;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Processor.INST;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View.Institution;
using CommonFrontEnd.ViewModel.DigitalClock;
using Microsoft.Win32;
using MessageBox = System.Windows.MessageBox;

namespace CommonFrontEnd.ViewModel.Institution
{
    /// <summary>
    /// View model behind the MISReports window. It holds the date range, the output format, four
    /// mutually exclusive report choices, the status text and the writer threads that fill the
    /// output file.
    /// </summary>
    class MISReportsVM : BaseViewModel
    {
        public static MISReportsVM _getinstance;
     
        /// <summary>
        /// Creates the shared instance on the first read and returns that same object on every
        /// later read.
        /// </summary>
        public static MISReportsVM GetInstance
        {
            get {
                if (_getinstance == null)
                {

                    _getinstance = new MISReportsVM();
                }
                return _getinstance;
            }
        }
        #region Declare 
        /// <summary>
        /// Static window reference. Initialize, OpenWindow and the Escape handler re-read it from
        /// Application.Current.Windows, and FirstClickWindow replaces it with a new window.
        /// </summary>
        public static MISReports mWindow = null;
        Collection<EINSTMISUMS> _MISReportsCollection = new Collection<EINSTMISUMS>();

        public Thread MISNDataThread;
        private ObservableCollection<string> _reportType;
        private string _selectedReportType;
        private Collection<object> _MISReportsCollectionTrade = new Collection<object>();
        /// <summary>
        /// Column delimiter shared by both writer threads. It is empty until OpenDialog sets it to
        /// "," or "|" for the selected format, which happens before any writer thread starts.
        /// </summary>
        public static string Sp = string.Empty;
        private DateTime _fromDate = DateTime.Now;
        private DateTime _toDate = DateTime.Now;

       

        private bool _parentChecked;
        private bool _splitChecked;
        private bool _cumulativeTradesChecked;
        private bool _detailsTradesChecked;
        private string _replyTextMsg;
        public static Microsoft.Win32.SaveFileDialog dlg = null;
        /// <summary>
        /// Starts true. SendToCommunicator sets it false once a request is under way, and the
        /// writer threads or any catch block set it back to true.
        /// </summary>
        private bool _IsEnabledSubmit = true;

        #endregion

        #region Constructor
        public MISReportsVM()
        {
            Initialize();
        }

        /// <summary>
        /// Defaults are Csv output, the parent report, and today for both dates. Because both dates
        /// start equal, GetFileName rejects a submit until ToDate is moved at least one full day
        /// past FromDate. Setting ParentChecked to true also clears the other three choices through
        /// its setter.
        /// </summary>
        public void Initialize()
        {
            ReportType = new ObservableCollection<string>();
            ReportType.Add("Csv");
            ReportType.Add("Pipe");
            SelectedReportType = ReportType[0];
            ParentChecked = true;
            FromDate = DateTime.Now;
            ToDate = DateTime.Now;
            trdCount=0;
            mWindow = Application.Current.Windows.OfType<MISReports>().FirstOrDefault();
        }

        #endregion

        #region Properties
        public ObservableCollection<string> ReportType
        {
            get { return _reportType; }
            set
            {
                _reportType = value;
            }
        }

        public Collection<EINSTMISUMS> MISReportsCollection
        {
            get { return _MISReportsCollection; }
            set
            {
                _MISReportsCollection = value; 
            }
        }

        public Collection<object> MISReportsCollectionTrade
        {
            get { return _MISReportsCollectionTrade; }
            set
            {
                _MISReportsCollectionTrade = value;
            }
        }
        /// <summary>
        /// Each change clears the status text so that a message from an earlier submit does not
        /// stay on screen.
        /// </summary>
        public DateTime FromDate
        {
            get { return _fromDate; }
            set { _fromDate = value;
                ReplyTextMsg = "";
                NotifyPropertyChanged("FromDate");
            }
        }

        public DateTime ToDate
        {
            get { return _toDate; }
            set { _toDate = value;
                ReplyTextMsg = "";
                NotifyPropertyChanged("ToDate");
            }
        }
        public string SelectedReportType
        {
            get { return _selectedReportType; }
            set { _selectedReportType = value;
                NotifyPropertyChanged("SelectedReportType");
            }
        }       
        /// <summary>
        /// The four report flags behave like a radio group: setting one to true sets the other
        /// three to false. Those nested setters get false, so they do not cascade any further.
        /// Setting a flag to false selects nothing else, so all four can end up false, and
        /// GetFileName reports that case.
        /// </summary>
        public bool ParentChecked
        {
            get { return _parentChecked; }
            set
            {
                _parentChecked = value;
                ReplyTextMsg = "";
                NotifyPropertyChanged("ParentChecked");
                if (ParentChecked)
                {
                    SplitChecked = false;
                    CumulativeTradesChecked = false;
                    DetailsTradesChecked = false;
                }
            }
        }

        public bool SplitChecked
        {
            get { return _splitChecked; }
            set
            {
                _splitChecked=value;
                ReplyTextMsg = "";
                NotifyPropertyChanged("SplitChecked");
                if (SplitChecked)
                {
                    ParentChecked = false;
                    CumulativeTradesChecked = false;
                    DetailsTradesChecked = false;
                }
            }
        }
        /// <summary>
        /// Set from the writer threads as well as the UI thread, so the change notification can be
        /// raised off the UI thread.
        /// </summary>
        public bool IsEnabledSubmit
        {
            get { return _IsEnabledSubmit; }
            set
            {
                _IsEnabledSubmit = value;
                NotifyPropertyChanged("IsEnabledSubmit");
            }
        }
        public bool CumulativeTradesChecked
        {
            get { return _cumulativeTradesChecked; }
            set
            {
                _cumulativeTradesChecked=value;
                ReplyTextMsg = "";
                NotifyPropertyChanged("CumulativeTradesChecked");
                if (CumulativeTradesChecked)
                {
                    ParentChecked = false;
                    SplitChecked = false;
                    DetailsTradesChecked = false;
                }
            }
        }
        public bool DetailsTradesChecked
        {
            get { return _detailsTradesChecked; }
            set
            {
                _detailsTradesChecked=value;
                ReplyTextMsg = "";
                NotifyPropertyChanged("DetailsTradesChecked");
                if (DetailsTradesChecked)
                {
                    ParentChecked = false;
                    SplitChecked = false;
                    CumulativeTradesChecked = false;
                }
            }
        }
        public string ReplyTextMsg
        {
            get { return _replyTextMsg; }
            set { _replyTextMsg = value;
            NotifyPropertyChanged("ReplyTextMsg");
            }
        }
        /// <summary>
        /// Rows counted by the running writer thread. It has no change notification.
        /// SendToCommunicator and the completion step reset it to zero, and the writers increment
        /// it.
        /// </summary>
        public int trdCount
        {
            get { return _trdCount; }
            set { _trdCount = value; }
        }

        public int ReplyCode
        {
            get { return _ReplyCode; }
            set { _ReplyCode = value; }
        }
        public string NextTrading
        {
            get { return _NextTrading; }
            set { _NextTrading = value; }
        }
        public string BODStartTime
        {
            get { return _BODStartTime; }
            set { _BODStartTime = value; }
        }

        public string EODStartTime
        {
            get { return _EODStartTime; }
            set { _EODStartTime = value; }
        }

        /// <summary>
        /// Parsed with Convert.ToDateTime by OpenWindow and FirstClickWindow, and only its time of
        /// day is compared. A null value parses to DateTime.MinValue, whose time of day is zero, so
        /// the start-time check never blocks in that case.
        /// </summary>
        public string SessionStartTime
        {
            get { return _SessionStartTime; }
            set { _SessionStartTime = value; }
        }

        public string SessionEndTime
        {
            get { return _SessionEndTime; }
            set { _SessionEndTime = value; }
        }
       


        #endregion

        #region Commands

        private RelayCommand _CloseWindowsOnEscape;
        public RelayCommand CloseWindowsOnEscape
        {
            // The command is created on first read and cached, so bindings always receive the same
            // instance.
            get { return _CloseWindowsOnEscape ?? (_CloseWindowsOnEscape = new RelayCommand(e => CloseWindowsOnEscape_Click(e))); }
        }
       
        
        private RelayCommand _MISREPORTCOMMAND;
        public RelayCommand MISREPORTCOMMAND
        {
            // Ignores the command parameter and runs the submit path.
            get { return _MISREPORTCOMMAND ?? (_MISREPORTCOMMAND = new RelayCommand(e => OnSubmit())); }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Each lock object guards the dequeue-and-write step of one writer. Every thread start
        /// assigns a new object, so a thread started later locks a different object from one that
        /// is still running.
        /// </summary>
        public static object MISDataQueueLock = new object();
        public static object MISNDataQueueLock = new object();
        /// <summary>
        /// Starts the detailed-trade writer (report flag 4) and passes the file name as the thread
        /// argument. IsBackground keeps its default of false, so the thread keeps the process alive
        /// until its loop ends.
        /// </summary>
        public void StartMISReportThread(string FileName)
        {
            MISDataQueueLock = new object();
            MISDataThread = new Thread(WriteData);
            MISDataThread.Priority = ThreadPriority.Normal;
            MISDataThread.Name = "MISDataThread";
            MISDataThread.Start(FileName);
           
          
        }
        /// <summary>
        /// Starts the writer used for report flags 1 to 3 and keeps its handle in MISNDataThread,
        /// which CloseProcess aborts.
        /// </summary>
        public void NStartMISReportThread(string FileName)
        {
            MISNDataQueueLock = new object();
            MISNDataThread = new Thread(NWriteData);
            MISNDataThread.Priority = ThreadPriority.Normal;
            MISNDataThread.Name = "MISNDataThread";
            MISNDataThread.Start(FileName);
        }
        /// <summary>
        /// Writes the detailed-trade report. The file is opened in overwrite mode with UTF-8 and
        /// gets an eight-column header. If opening fails, the loop never runs and Submit is
        /// re-enabled, but no status text is shown.
        /// </summary>
        public void WriteData(object objFileName)
        {
            string FileName = objFileName as string;
            bool ThreadMessage = true;
            System.IO.StreamWriter file = null;
            try
            {
                file = new System.IO.StreamWriter(FileName, false, System.Text.Encoding.UTF8);
                if (file != null)
                {
                file.WriteLine("BuyOrSell" + Sp + "ScripName" + Sp + "TradedQuantity" + Sp + "TradedPrice" + Sp + "BrokerName" + Sp + "DealerName" + Sp + "TradeTime" + Sp + "SplitID");
                }
            }
            catch(Exception ex)
            {
                ThreadMessage = false;
                IsEnabledSubmit = true;           
                ExceptionUtility.LogError(ex);
            }

            // When the queue is empty, each pass goes straight to the completion check and loops
            // again without waiting.
            while (ThreadMessage)
            {
                EInstituteInstructionTradeDetailsMIS Data = null;
                try
                {
                    if (file != null)
                    {
                        // Count is read before taking the lock, so TryDequeue can still come back
                        // empty. The continue then skips the completion check for that pass only.
                        if (INSTAuthenticationProcessor.MISTradeDataQueue.Count > 0)
                        {
                            lock (MISDataQueueLock)
                            {
                                INSTAuthenticationProcessor.MISTradeDataQueue.TryDequeue(out Data);
                                if (Data == null)
                                {
                                    continue;
                                }
                                string TsName = "";
                                string DealName = "";
                               
                                // The trader key is LongFiller1 * 100000 + LongFiller2; for
                                // example, 12 and 345 give 1200345. A key outside int range makes
                                // Convert.ToInt32 throw, which lands in the catch below. A key not
                                // found in TraderMemory leaves the broker column blank.
                                if (MainWindowVM.GetInstance.TraderMemory.ContainsKey(Convert.ToInt32(Data.LongFiller1 * 100000L + Data.LongFiller2))) TsName = MainWindowVM.GetInstance.TraderMemory[Convert.ToInt32(Data.LongFiller1 * 100000L + Data.LongFiller2)].InstituteName;
                                // The dealer key is InstDealer * 10000 + InstDealerId; for
                                // example, 7 and 25 give 70025. A key missing from DealerMemory
                                // leaves the dealer column blank.
                                if (MainWindowVM.GetInstance.DealerMemory.ContainsKey(Data.InstDealer * 10000 + Data.InstDealerId)) DealName = MainWindowVM.GetInstance.DealerMemory[Data.InstDealer * 10000 + Data.InstDealerId].DealerName;
                                string Scripname = CommonFunctions.GetScripId(Data.ScripCode, Common.Enumerations.Exchange.ZALVITRO, Common.Enumerations.Segment.Equity);
                                // Scrips with no ZALVITRO equity id are written as their numeric code,
                                // so the column is never blank.
                                Scripname = Scripname == "" ? Data.ScripCode.ToString() : Scripname;

                                
                                // The trade time is assembled from its parts without zero padding,
                                // so hour 9, minute 5, second 3 comes out as "9:5:3". The rate
                                // goes through CommonFunctions.GetValueInDecimal with 2 before it
                                // is written.
                                file.WriteLine(Data.BuyOrSell + Sp + Scripname +Sp + Data.Qty.ToString() + Sp + CommonFunctions.GetValueInDecimal(Data.Rate, 2)+Sp +
                                               TsName + Sp + DealName + Sp + Data.Year + "/" + Data.Month + "/" + Data.Day + " " + Data.Hour + ":" + Data.Minute + ":" + Data.Second + Sp + 
                                               Data.SplitInstructionID.ToString());
                                trdCount++;
                            }
                        }
                     
                    }
                }
                catch (Exception ex)
                {
                    // A record that was dequeued but failed to write is still counted, so the
                    // announced total can be reached and the loop can finish. This writer keeps
                    // running after an error.
                    if (Data != null)
                    {
                        trdCount++;
                    }
                    ExceptionUtility.LogError(ex);
                }
                if (MemoryManager.TotaltrdCount >= 0)
                {                  
                    // The file is closed only when the number of rows written equals the
                    // MemoryManager.TotaltrdCount the end of the download announced (zero for an
                    // empty report). Until it is announced, or while fewer records have arrived
                    // than it announces, this loop keeps polling and the file stays open.
                    if (MemoryManager.TotaltrdCount == trdCount)
                    {                       
                        if (file != null)
                        {
                            file.Flush();
                            file.Close();
                        }
                        ThreadMessage = false;
                        Thread.Sleep(100);                        
                        // The summary reports the announced total and the rows counted. For
                        // WriteData, the count includes records whose write threw.
                        ReplyTextMsg = " Records Fetched " + MemoryManager.TotaltrdCount.ToString() + " Records written : " + trdCount.ToString();
                        IsEnabledSubmit = true;
                        // Both counters go back to zero after the summary has been built, so the
                        // next submit starts clean.
                        MemoryManager.TotaltrdCount = 0;
                        trdCount = 0;
                       
                    }
                }
            }
        }

        /// <summary>
        /// Writes the parent, split and cumulative reports (flags 1 to 3) with an 18-column header.
        /// Unlike WriteData, dealer and broker names come directly from each record, and any error
        /// while writing ends the loop.
        /// </summary>
        public void NWriteData(object objFileName)
        {
            bool ThreadMessage = true;
            string FileName = objFileName as string;
            System.IO.StreamWriter file = null;
            try
            { 
                file = new System.IO.StreamWriter(FileName, false, System.Text.Encoding.UTF8);
                if (file != null)
                {
                    file.WriteLine("SplitInstructionID" + Sp + "ParentInstructionID" + Sp + "ScripCode" + Sp + "TotalSplitQuantity" + Sp + "TotalParentQuantity" + Sp + "ConditionPriceParent" + Sp + "ConditionPriceSplit" + Sp + "TradedQuantity" + Sp + "TradedPrice" +Sp + "TradeTime" +Sp + "InstDealerName" +Sp + "BrokerName" +Sp + "ISNSE" +Sp + "BuyOrSell" +Sp + "SpiltStatus" +Sp + "ISIN" + Sp + "InstructionTimeStamp" + Sp + "TradedValue");
                }
            }
            catch (Exception ex)
            {
                ThreadMessage = false;
                IsEnabledSubmit = true;
                ExceptionUtility.LogError(ex);
            }

            while (ThreadMessage)
            {
                EINSTMISUMS Data = null;
                try
                {
                    if (file == null)
                    {
                        continue;
                    }
                    Data = null;
                    // As in WriteData, there is no wait while the queue is empty; the loop keeps
                    // checking the queue and the completion rule.
                    if (INSTAuthenticationProcessor.MISDataQueue.Count > 0)
                    {
                        lock (MISNDataQueueLock)
                        {
                            INSTAuthenticationProcessor.MISDataQueue.TryDequeue(out Data);
                            if (Data == null)
                            {
                                continue;
                            }
                            // Prices go through CommonFunctions.GetValueInDecimal with 2.
                            // IntFiller1 is written in the column headed ISNSE, and the other
                            // fields are written as they arrive, in header order.
                            file.WriteLine(Data.SplitInstructionID.ToString() + Sp + Data.ParentInstructionID.ToString() + Sp + Data.ScripCode.ToString() + Sp + Data.TotalSplitQuantity.ToString() + Sp + Data.TotalParentQuantity.ToString() + Sp +
                                           CommonFunctions.GetValueInDecimal(Data.ConditionPriceParent,2) + Sp + CommonFunctions.GetValueInDecimal(Data.ConditionPriceSplit, 2) + Sp +
                                           Data.TradedQuantity.ToString() + Sp + CommonFunctions.GetValueInDecimal(Data.TradedPrice, 2) + Sp + Data.TradeTime +
                                           Sp + Data.InstDealerName + Sp + Data.BrokerName + Sp + Data.IntFiller1.ToString() + Sp +
                                           Data.BuyOrSell + Sp + Data.SpiltStatus + Sp + Data.ISIN + Sp + Data.InstructionTimeStamp + Sp + Data.TradedValue.ToString()
                                           );
                            trdCount++;
                        }
                    }                     
                }
                catch (Exception ex)
                {
                    // An error stops this writer and re-enables Submit. The completion check below
                    // still runs once on this final pass.
                    ThreadMessage = false;
                    IsEnabledSubmit = true;
                    ExceptionUtility.LogError(ex);
                }
                if (MemoryManager.TotaltrdCount >= 0)
                {
                    // Completion uses the same rule as the detailed-trade writer: the rows written
                    // must equal the announced MemoryManager.TotaltrdCount, otherwise the loop keeps
                    // polling with the file open.
                    if (MemoryManager.TotaltrdCount == trdCount)
                    {                      
                        if (file != null)
                        {
                            file.Flush();
                            file.Close();
                        }
                        ThreadMessage = false;
                        Thread.Sleep(100);                        
                        ReplyTextMsg = " Records Fetched " + MemoryManager.TotaltrdCount.ToString() + " Records written : " + trdCount;
                        IsEnabledSubmit = true;
                        MemoryManager.TotaltrdCount = 0;
                        trdCount = 0;                        
                    }
                }
            }

        }
        /// <summary>
        /// Acts only when both counts are positive and equal. It then posts the same summary text
        /// the writers use and aborts MISNDataThread, the flag 1 to 3 writer; the detailed-trade
        /// thread is not touched.
        /// </summary>
        public void CloseProcess(int TotaltrdCount)
        {
            if (TotaltrdCount > 0 && trdCount > 0 && TotaltrdCount == trdCount)
            {
                ReplyTextMsg = " Records Fetched " + TotaltrdCount.ToString() + " Records written : " + trdCount.ToString();
                MISNDataThread.Abort();
            }
        }
        /// <summary>
        /// Reuses an already created MISReports window, showing it only when the clock is past the
        /// session start. When no such window exists, it sends an EAPPLICATION_EODBOD_REQUEST for
        /// the logged-in institution and dealer instead, and this call shows no window on that
        /// path.
        /// </summary>
        public void OpenWindow()
        {
          
            
            try
            {
                ReplyTextMsg = string.Empty;
                mWindow = Application.Current.Windows.OfType<MISReports>().FirstOrDefault();
                if (mWindow != null)
                {
                   
                    // inhibit opening before start time of the day
                    DateTime CurrTime = CustomDigitalWindowVM.GetInstance.CustomTodaysTime;

                    DateTime StartTime = Convert.ToDateTime(SessionStartTime);

                    // Only time-of-day ticks are compared, so the date parts are ignored. For
                    // example, a session start of 09:15 and a clock of 09:00 show the message and
                    // return.
                    if (CurrTime.TimeOfDay.Ticks < StartTime.TimeOfDay.Ticks)
                    {
                        MessageBox.Show("MIS Reports cannot be opened before start time." + StartTime.TimeOfDay.ToString());
                        return;
                    }

                    mWindow.Owner = Application.Current.MainWindow;
                    mWindow.Show();
                    mWindow.Focus();
                }
                else
                {
                    INSTAuthenticationProcessor _INSTAuthenticationProcessor = new INSTAuthenticationProcessor();
                    EApplicationEODBODRequest stEApplicationEODBODRequest = new EApplicationEODBODRequest();

                    stEApplicationEODBODRequest.MessageTag = (uint)EInstituteMessageTag.EAPPLICATION_EODBOD_REQUEST;
                    stEApplicationEODBODRequest.RandomKey = 0;
                    stEApplicationEODBODRequest.SourceMember = UtilityLoginDetails.GETInstance.InstId;
                    stEApplicationEODBODRequest.SourceTrader = Convert.ToInt32(UtilityLoginDetails.GETInstance.DealerId);
                    stEApplicationEODBODRequest.TargetMember = UtilityLoginDetails.GETInstance.InstId;
                    stEApplicationEODBODRequest.TargetTrader = Convert.ToInt32(UtilityLoginDetails.GETInstance.DealerId);
                    stEApplicationEODBODRequest.LocalTimeStamp = string.Empty;

                    _INSTAuthenticationProcessor.ApplicationEODBODRequest(stEApplicationEODBODRequest); 
                }

            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }

        /// <summary>
        /// Creates a new MISReports window before the start-time check. If the check blocks,
        /// mWindow still refers to that new window even though it is never shown.
        /// </summary>
        public void FirstClickWindow()
        {
            mWindow = new MISReports();
            // inhibit opening before start time of the day
            DateTime todayTime = CustomDigitalWindowVM.GetInstance.CustomTodaysTime;
            DateTime SessionStartTime = Convert.ToDateTime(this.SessionStartTime);
            if (todayTime.TimeOfDay.Ticks < SessionStartTime.TimeOfDay.Ticks)
            {
                MessageBox.Show("MIS Reports cannot be opened before start time." + SessionStartTime.TimeOfDay.ToString());
                return;
            }

            // The stored window location is applied before the owner is set and the window is
            // shown.
            CommonFunctions.GetWindowsLocation(mWindow);
            mWindow.Owner = System.Windows.Application.Current.MainWindow;
            mWindow.Activate();
            mWindow.Show();  
        }

        #region Private methods
        /// <summary>
        /// Hides the window instead of closing it. A hidden window stays in
        /// Application.Current.Windows, so OpenWindow can find it and show it again. Before the
        /// window is hidden, its location is saved and the owner is re-enabled and focused.
        /// </summary>
        private void CloseWindowsOnEscape_Click(object e)
        {
            mWindow = Application.Current.Windows.OfType<MISReports>().FirstOrDefault();
            CommonFunctions.SetWindowsLocation(mWindow);            
            if (mWindow.Owner != null)
            {
                mWindow.Owner.IsEnabled = true;
                mWindow.Owner.Focus();
                mWindow.Owner.Activate();
            }            
            CommonFunctions.RemoveFromWindowsDict(mWindow?.Name);
            mWindow?.Hide();
            MainWindowVM.FocusOnMainWindow.Invoke();
        }
        /// <summary>
        /// Clears any earlier status, then runs validation, which opens the save dialog on success.
        /// </summary>
        private void OnSubmit()
        {
            ReplyTextMsg = "";
            GetFileName();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Validates the request and then opens the save dialog. The formatted date strings are
        /// never null, so the range check always runs. Days counts whole days only: ToDate one hour
        /// earlier in the day than FromDate on the next day gives 0 and is rejected. For detailed
        /// trades, 5 days is accepted and 6 is rejected.
        /// </summary>
        private void GetFileName()
        { 
            string CreatedDate = FromDate.ToString("yyyy/MM/dd");
            string EndDateValue = ToDate.ToString("yyyy/MM/dd");
            if(CreatedDate != null && EndDateValue != null)
            {
                TimeSpan difference = ToDate.Subtract(FromDate);
                int DateDifference= difference.Days;
                if (!(DateDifference > 0))
                {
                    ReplyTextMsg = "Selected Duration is not valid ";
                    return ;
                }
                if (DetailsTradesChecked)
                {             
                    if (DateDifference > 5)
                    {
                        ReplyTextMsg = "Selected duration is should be 1 week only. ";
                        return ;
                    }                   
                }
            }
            // Reached only after the date checks pass. It requires one of the four report choices
            // before a file is asked for.
            if (!ParentChecked && !SplitChecked && !CumulativeTradesChecked && !DetailsTradesChecked)
            {
                ReplyTextMsg = "Please select a report type";
            }
            else
                OpenDialog();
        }
        /// <summary>
        /// Sends the MIS request and starts the matching writer thread. GetFileName guarantees that
        /// one report flag is set. The thread starts before the request goes out, so the queue
        /// already has a consumer when records start arriving.
        /// </summary>
        public void SendToCommunicator(string FileName)
        {
            try
            {
                // Both counters are reset before the writer thread starts and the request goes
                // out, because the writers compare them to decide when the file is complete. The
                // total is -1 until the end of the download announces it, as an empty report
                // announces 0.
                trdCount = 0;
                MemoryManager.TotaltrdCount = -1;
                ReplyTextMsg = "";
                EINSTMISRequest stIdxMISRequest = new EINSTMISRequest();
                if (ParentChecked)
                {
                    stIdxMISRequest.ReportFlag = 1;
                    NStartMISReportThread(FileName);
                }
                else if (SplitChecked)
                {
                    stIdxMISRequest.ReportFlag = 2;
                    NStartMISReportThread(FileName);
                }
                else if (CumulativeTradesChecked)
                {
                    stIdxMISRequest.ReportFlag = 3;
                    NStartMISReportThread(FileName);
                }
                else if (DetailsTradesChecked)
                {
                    stIdxMISRequest.ReportFlag = 4;
                    StartMISReportThread(FileName);
                }
                // Submit stays disabled until a writer reaches the announced total or an error
                // re-enables it.
                IsEnabledSubmit = false;
               

                // In a .NET custom format, "/" is the current culture's date separator, so these
                // strings follow the culture rather than always using a slash.
                stIdxMISRequest.StartDate = FromDate.ToString("yyyy/MM/dd");
                stIdxMISRequest.EndDate = ToDate.ToString("yyyy/MM/dd");
                stIdxMISRequest.MessageTag = (uint)EInstituteMessageTag.EINSTMIS_REQUEST;
                stIdxMISRequest.RandomKey = 0;
                stIdxMISRequest.SourceMember = UtilityLoginDetails.GETInstance.InstId;
                stIdxMISRequest.SourceTrader = Convert.ToInt32(UtilityLoginDetails.GETInstance.DealerId);
                stIdxMISRequest.TargetMember = UtilityLoginDetails.GETInstance.InstId;
                stIdxMISRequest.TargetTrader = Convert.ToInt32(UtilityLoginDetails.GETInstance.DealerId);
                stIdxMISRequest.LocalTimeStamp = string.Empty;
                // The request is handed to SenderController.CheckAvailableMemory. Any exception
                // from building or sending it re-enables Submit in the catch below.
                SenderController.GetInstance.CheckAvailableMemory(stIdxMISRequest);
                ReplyTextMsg = "Waiting for records...";

            }

            catch (Exception ex)
            {
                IsEnabledSubmit = true;
                ExceptionUtility.LogError(ex);
            }
        }

        /// <summary>
        /// Sets the delimiter and the file filter from the selected format, then asks for a target
        /// file. Sp must be set here, before SendToCommunicator starts a writer, because the header
        /// row uses it immediately.
        /// </summary>
        public void OpenDialog()
        {
            dlg = new SaveFileDialog();
          
            if (SelectedReportType == "Csv")
            {               
                Sp = ",";
            }
            else if (SelectedReportType == "Pipe")
            {               
                Sp = "|";
            }
            // Combining the current directory with "User/" gives a path that ends in a separator,
            // and GetDirectoryName strips it. For example, C:\App becomes C:\App\User. That folder
            // is created if it is missing.
            dlg.InitialDirectory = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(Path.Combine(Environment.CurrentDirectory, @"User/"))));
            if (!Directory.Exists(dlg.InitialDirectory)) Directory.CreateDirectory(dlg.InitialDirectory);

            if (SelectedReportType == "Csv")
            { 
                dlg.DefaultExt = ".csv";
                dlg.Filter = "CSV Files (.csv)|*.csv";
            }
            else if (SelectedReportType == "Pipe")
            { 
                dlg.DefaultExt = ".txt";
                dlg.Filter = "TXT Files (.TXT)|*.TXT";
            }

            // ShowDialog returns a nullable bool. Cancel gives false, which only clears the status
            // text and starts nothing.
            if (dlg.ShowDialog().Value)
            {
                SaveDownloadedReport(dlg.FileName, false);
            }
            else
            {
               ReplyTextMsg = "";
            }
        }

        /// <summary>
        /// Runs the request and shows any escaping exception in an error box. Log is not read here.
        /// </summary>
        public void SaveDownloadedReport(string FileName, bool Log)
        {
            try
            {                
                SendToCommunicator(FileName);
        }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
                MessageBox.Show(ex.Message, " Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        #endregion

        /// <summary>
        /// Handle of the detailed-trade writer. It is static, unlike MISNDataThread, so all
        /// instances share it.
        /// </summary>
        public static System.Threading.Thread MISDataThread;

        private string _NextTrading;

        private string _BODStartTime;

        private string _EODStartTime;

        private string _SessionStartTime;

        private string _SessionEndTime;

         /// <summary>
         /// Backs trdCount. The UI thread resets it and the writer thread increments it.
         /// </summary>
         int _trdCount;
        int _ReplyCode;

        #endregion
    }
}
