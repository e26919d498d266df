/*
 * Runs the auction market watch order batch window. Rows picked in the auction touchline grid are
 * copied into AucTouchLineIntermediateData, where the user fills in quantity, rate and client. On
 * submit, each row is validated and the valid ones are sent as auction orders one at a time.
 * StartSubmitOrders sends only the first queued order; each later one is sent from
 * TakeActionOnTouchLineBatchResponse when the reply to the previous one arrives, with the static
 * TouchLineBatchQueue and order_Id acting as the shared cursor. After the last reply, accepted
 * rows leave the grid and submit is enabled again. The window is found among the open application
 * windows and is hidden, not closed, on escape.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.Auction;
using CommonFrontEnd.Processor.Auction;
using CommonFrontEnd.View.Auction;
using CommonFrontEnd.ViewModel.Profiling;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CommonFrontEnd.ViewModel.Auction
{
    public class IntermediateforMarketWatchVM : BaseViewModel
    {
        /// <summary>
        /// Shared instance handed out by GetInstance; it is created on first access and reused
        /// after that, so its rows and settings last across openings of the window.
        /// </summary>
        private static IntermediateforMarketWatchVM _getinstance;
        public static IntermediateforMarketWatchVM GetInstance
        {
            get
            {
                if (_getinstance == null)
                {
                    _getinstance = new IntermediateforMarketWatchVM();                  
                }
                return _getinstance;
            }
        }
        /// <summary>
        /// Maps each row's BatchKey to that row's grid index. It is rebuilt on every submit, and if
        /// two rows share a key only the first row's index is stored.
        /// </summary>
        public Dictionary<string, int> TouchLine_BatchDisplayDict;
        /// <summary>
        /// Rows that passed validation, in grid order, waiting to be sent. It is static and cleared
        /// at the start of each submit.
        /// </summary>
        public static List<object> TouchLineBatchQueue = new List<object>();
        private ObservableCollection<AuctionOrderModel> _AucTouchLineIntermediateData;
        private ObservableCollection<AuctionOrderModel> _RebindTouchLineBatchOrderCollection;        
        public int QueueCount = 0;
        public int submitcount = 0;
        private bool _IsSubmitEnabled = true;
        /// <summary>
        /// Position in TouchLineBatchQueue of the order whose reply is awaited. It is reset to 0 on
        /// submit and advanced once per batch reply.
        /// </summary>
        public static int order_Id = 0;
        public int index;
        /// <summary>
        /// Grid index of the selected row, copied from the window's DataGrid when the selection
        /// changes.
        /// </summary>
        public int selectid = 0;
        /// <summary>
        /// Exchange scrip code of the last selected row. It stays set after the selection is
        /// cleared and is used by the double-click handler.
        /// </summary>
        public static int selectedrow_scripcode = 0;
        public int dgIndex = 0;
        private bool _ClientRetainCheck = false;
        private string _RetainClientIdtext;
        private string _Title;
        private string _Replytext;
        /// <summary>
        /// The open IntermediateforMarketWatch window, looked up when the view model is
        /// constructed. Selection, focus and unselect calls all go through it.
        /// </summary>
        public static IntermediateforMarketWatch mwindow = null;
        private AuctionOrderModel _TouchLineBatchSelectedItem;
        private List<AuctionOrderModel> _SelectedValue_list = new List<AuctionOrderModel>();

        /// <summary>
        /// The grid is filled and the batch reply handler is attached only when the auction master
        /// list has entries. Otherwise AucTouchLineIntermediateData stays null. Each construction
        /// adds one more handler to the static response event.
        /// </summary>
        public IntermediateforMarketWatchVM()
        {
            if (ViewModel.MainWindowVM.AuctionMaster.Count > 0)
            {
                AucTouchLineIntermediateData = new ObservableCollection<AuctionOrderModel>();
                LoadIntermediateDatagrid();

                Processor.Auction.AuctionOrderBaseProcessor.AuctionTouchLine_BatchResponseReceived += TakeActionOnTouchLineBatchResponse;

                // If no IntermediateforMarketWatch window is open yet, mwindow stays null and the
                // DataGrid key handling is not subscribed.
                mwindow = Application.Current.Windows.OfType<IntermediateforMarketWatch>().FirstOrDefault();
                if (mwindow != null)
                    CommonFunctions.SubscribeDatagridKeyEvents(mwindow.TouchLineBatch, mwindow.RetainClient, mwindow.submitbtn, null, null, null);
            }
        }

        public ObservableCollection<AuctionOrderModel> AucTouchLineIntermediateData
        {
            get { return _AucTouchLineIntermediateData; }
            set
            {
                _AucTouchLineIntermediateData = value;
                NotifyPropertyChanged("AucTouchLineIntermediateData");
            }
        }

        public ObservableCollection<AuctionOrderModel> RebindTouchLineBatchOrderCollection
        {
            get { return _RebindTouchLineBatchOrderCollection; }
            set
            {
                _RebindTouchLineBatchOrderCollection = value;
                NotifyPropertyChanged("RebindTouchLineBatchOrderCollection");
            }
        }
        
        public bool IsSubmitEnabled
        {
            get { return _IsSubmitEnabled; }
            set
            {
                _IsSubmitEnabled = value;
                NotifyPropertyChanged("IsSubmitEnabled");
            }
        }

        public string RetainClientIdtext
        {
            get { return _RetainClientIdtext; }
            set
            {
                _RetainClientIdtext = value;
                NotifyPropertyChanged("RetainClientIdtext");

            }
        }

        /// <summary>
        /// Setting this value reapplies the retained client id to every row through UpdateClientId.
        /// Editing RetainClientIdtext alone does not touch rows already in the grid.
        /// </summary>
        public bool ClientRetainCheck
        {
            get { return _ClientRetainCheck; }
            set
            {
                _ClientRetainCheck = value;
                NotifyPropertyChanged("ClientRetainCheck");
                UpdateClientId();
            }
        }
        
        public string Title
        {
            get { return _Title; }
            set
            {
                _Title = value;
                NotifyPropertyChanged("Title");
            }
        }

        public string Replytext
        {
            get { return _Replytext; }
            set
            {
                _Replytext = value;
                NotifyPropertyChanged("Replytext");
            }
        }
        
        /// <summary>
        /// On a non-null selection, this records the row's exchange scrip code both statically and
        /// in the global auction details, then stores the grid index and refocuses that row. A null
        /// selection only clears the stored item.
        /// </summary>
        public AuctionOrderModel TouchLineBatchSelectedItem
        {
            get { return _TouchLineBatchSelectedItem; }
            set
            {
                _TouchLineBatchSelectedItem = value;
                if (TouchLineBatchSelectedItem != null)
                {
                    selectedrow_scripcode = CommonFunctions.GetAuctionScripCodeFromScripID(value.ScripCodeID);
                    Global.UtilityAuctionDetails.AuctionScripCode = selectedrow_scripcode.ToString();
                    selectid = mwindow.TouchLineBatch.SelectedIndex;
                    dgIndex = mwindow.TouchLineBatch.SelectedIndex;
                    if (selectid > -1)
                        ItemSetFocus(mwindow.TouchLineBatch, selectid);
                }

                // The change notification is raised under the name BatchGridSelectedItem, not the
                // property's own name.
                NotifyPropertyChanged("BatchGridSelectedItem");
            }
        }

        /// <summary>
        /// Rows currently selected in the grid. Remove_Records_Click and the unselect steps after
        /// submit read it.
        /// </summary>
        public List<AuctionOrderModel> SelectedValue_list
        {
            get { return _SelectedValue_list; }
            set
            {
                _SelectedValue_list = value;
                NotifyPropertyChanged("SelectedValue_list");
            }
        }
       
        private RelayCommand _btnSubmit;
        public RelayCommand btnSubmit
        {
            get { return _btnSubmit ?? (_btnSubmit = new RelayCommand(e => StartSubmitOrders(e))); }
        }        
         
        private RelayCommand _DataGridDoubleClick;
        public RelayCommand DataGridDoubleClick
        {
            get { return _DataGridDoubleClick ?? (_DataGridDoubleClick = new RelayCommand(e => DataGrid_DoubleClick())); }
        }

        private RelayCommand _Remove_btnclick;
        public RelayCommand Remove_btnclick
        {
            get { return _Remove_btnclick ?? (_Remove_btnclick = new RelayCommand(e => Remove_Records_Click())); }
        }

        private RelayCommand _Escape_ShortCut;
        public RelayCommand Escape_ShortCut
        {
            get { return _Escape_ShortCut ?? (_Escape_ShortCut = new RelayCommand(e => EscapeUsingUserControl(e))); }
        }

        /// <summary>
        /// Removes every selected row from the grid. If the grid becomes empty, the window is
        /// closed through EscapeUsingUserControl; otherwise the title count is refreshed and focus
        /// moves to the first row.
        /// </summary>
        private void Remove_Records_Click()
        {
            if (SelectedValue_list.Count > 0)
            {
               
                // The removal loop runs over a copy, so changes to SelectedValue_list while rows
                // are removed do not disturb the enumeration.
                List<AuctionOrderModel> remItem = new List<AuctionOrderModel>();
                remItem = SelectedValue_list.ToList();
                foreach (AuctionOrderModel iii in remItem)
                {
                    AucTouchLineIntermediateData.Remove(iii);
                    if (AucTouchLineIntermediateData.Count == 0)
                    {
                       // Closing clears the whole collection, so any selected rows left in the
                       // loop find nothing to remove.
                       EscapeUsingUserControl(null);
                    }
                    else
                    {                       
                        Title = "Market Watch-Order Batch (Count: " + AucTouchLineIntermediateData.Count.ToString() + " )";
                        ItemSetFocus(mwindow.TouchLineBatch, 0);
                    }
                }
            }
            else
            {
                MessageBox.Show("Please select atleast one record to delete", "Message", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        /// <summary>
        /// Selects and scrolls to the row at SelIndex and moves keyboard focus into it. Nothing
        /// happens when the grid is empty or the index is past the end; with 3 items, index 3 is
        /// ignored.
        /// </summary>
        public static void ItemSetFocus(DataGrid Dg, int SelIndex)
        {

            if (Dg.Items.Count >= 1 && SelIndex < Dg.Items.Count)
            {
                Dg.ScrollIntoView(Dg.Items.GetItemAt(SelIndex));
                Dg.SelectionMode = DataGridSelectionMode.Extended;
                Dg.SelectionUnit = DataGridSelectionUnit.FullRow;
                Dg.SelectedIndex = SelIndex;

                // ContainerFromIndex returns null for a row whose container has not been
                // generated, so focus is moved only when the row exists.
                DataGridRow dataGridRow = (DataGridRow)Dg.ItemContainerGenerator.ContainerFromIndex(SelIndex);
                dataGridRow?.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
        }
        
        /// <summary>
        /// Copies each item selected in the auction touchline into the grid unless a row with the
        /// same ScripCodeID is already there. Repeated calls therefore add only new scrips.
        /// </summary>
        public void LoadIntermediateDatagrid()
        {
            if (AuctionTouchLineVM.GetInstance.SelectedValue != null)
            {
                Replytext = string.Empty;
                foreach (var item in AuctionTouchLineVM.GetInstance.SelectedValue)
                {
                    if (!AucTouchLineIntermediateData.Any(x=> x.ScripCodeID == item.ScripID) || AucTouchLineIntermediateData.Count == 0)
                    {
                        AuctionOrderModel entryobj = new AuctionOrderModel();
                        entryobj.ScripCodeID = item.ScripID;
                        entryobj.ScripCode_l = Convert.ToInt32(CommonFunctions.GetAuctionScripCodeFromScripID(item.ScripID));
                        entryobj.MessageTag = AuctionBatchVM.getinstance.GetOrderMessageTag();
                        // BatchKey joins the scrip code and message tag, for example scrip 500100
                        // with tag 7 gives "500100_7". Replies are later matched to rows by this
                        // key.
                        entryobj.BatchKey = string.Format("{0}_{1}", entryobj.ScripCode_l, entryobj.MessageTag);
                        // With client retention on, new rows start with the retained client id;
                        // otherwise the client id is left unset.
                        if (ClientRetainCheck)
                        {
                            entryobj.ClientId_s = RetainClientIdtext;
                        }
                        //Subscribing broadcast for each scrip added to grid

                        AuctionOfferEntryVM.GetInstance.SubscribetoBcastMemory(entryobj.ScripCode_l);
                        // The last traded price is copied only when broadcast gives something
                        // other than "0" or "0.00", so rows without a trade keep an empty price.
                        if (CommonFunctions.GetLTPBCast(entryobj.ScripCode_l) != "0" && CommonFunctions.GetLTPBCast(entryobj.ScripCode_l) != "0.00")
                            entryobj.EQ_LTP = CommonFunctions.GetLTPBCast(entryobj.ScripCode_l);

                        AucTouchLineIntermediateData.Add(entryobj);
                        BaseViewModel.NotifyStaticPropertyChanged("AucTouchLineIntermediateData");
                    }
                }

                // The title shows the row count, for example "Market Watch-Order Batch (Count: 3
                // )" for three rows.
                if (AucTouchLineIntermediateData.Count > 0)
                    Title = "Market Watch-Order Batch (Count: " + AucTouchLineIntermediateData.Count.ToString() + " )";
                else
                    Title = "Market Watch-Order Batch";
            }
        }

        /// <summary>
        /// Syncs every row's client id with the retain setting. When it is checked, all rows get
        /// RetainClientIdtext, or an empty string if that text is empty. When it is unchecked,
        /// every row's client id is cleared.
        /// </summary>
        public void UpdateClientId()
        {
            if (ClientRetainCheck)
            {
                if (AucTouchLineIntermediateData != null)
                    if (AucTouchLineIntermediateData.Count > 0)
                    {
                        string clientid = RetainClientIdtext;
                        if (!string.IsNullOrEmpty(clientid))
                        {
                            foreach (var item1 in AucTouchLineIntermediateData)
                            {
                                item1.ClientId_s = clientid;
                            }
                        }
                        else
                        {
                            foreach (var item1 in AucTouchLineIntermediateData)
                                item1.ClientId_s = string.Empty;
                        }
                    }
            }
            else
            {
                if (AucTouchLineIntermediateData != null)
                foreach (var item in AucTouchLineIntermediateData)
                {
                    item.ClientId_s = string.Empty;
                }
            }
        }
        /// <summary>
        /// Validates the grid and starts sending the batch. Rows failing a check get a message in
        /// ReplyText_Intermediate and are skipped, while valid rows go into TouchLineBatchQueue in
        /// grid order. Only the first queued order is sent here.
        /// </summary>
        private void StartSubmitOrders(object e)
        {
            string strErroMsg = string.Empty;
            string strErrorType = string.Empty;

            if (AucTouchLineIntermediateData.Count == 0)
            {
                Replytext = "No Offer(s) Selected";
            }
            else if (AucTouchLineIntermediateData.Count > 0)
            {
                strErroMsg = string.Empty;
                strErrorType = string.Empty;
                // A failed auction limit check stops the whole submit before any row is examined
                // or any button is disabled.
                Common.Validations.ValidateAuctionLimits(ref strErroMsg, ref strErrorType);
                if (strErroMsg != string.Empty)
                {
                    MessageBox.Show(strErroMsg, strErrorType, MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
                int i;
                Int32 icount1 = (AucTouchLineIntermediateData.Count);

                TouchLine_BatchDisplayDict = new Dictionary<string, int>();
                // Submit stays disabled until TakeActionOnTouchLineBatchResponse handles the last
                // reply, or until nothing could be queued or the first send throws.
                IsSubmitEnabled = false;
                AuctionBatchVM.getinstance.EnableDisableBatchOrderButtons(false);
                TouchLineBatchQueue?.Clear();
                for (i = 0; i < icount1; i++)
                {
                    if (!TouchLine_BatchDisplayDict.ContainsKey(AucTouchLineIntermediateData[i].BatchKey))
                        TouchLine_BatchDisplayDict.Add(AucTouchLineIntermediateData[i].BatchKey, i);
                }

                // A row is considered only when quantity is non-zero and both rate and client id
                // are filled. Otherwise the else branch reports the first missing field, checked
                // in the order quantity, rate, client.
                for (i = 0; i < icount1; i++)
                {
                    if (AucTouchLineIntermediateData[i].OfferQty_l != 0 && !string.IsNullOrEmpty(AucTouchLineIntermediateData[i].OfferRate_s)
                        && !string.IsNullOrEmpty(AucTouchLineIntermediateData[i].ClientId_s))
                    {
                        double offerrate;
                        if (!Double.TryParse(AucTouchLineIntermediateData[i].OfferRate_s, out offerrate))
                        {
                            AucTouchLineIntermediateData[i].ReplyText_Intermediate = "Please provide valid Offer rate";
                            continue;
                        }

                        // The client id is trimmed and upper-cased. If it matches a profiled
                        // client by short or complete id, it is replaced by the complete id, so "
                        // ab12 " becomes "AB12" and then that client's complete id when one
                        // matches.
                        AucTouchLineIntermediateData[i].ClientId_ca = AucTouchLineIntermediateData[i].ClientId_s.TrimStart().TrimEnd().ToUpper();

                        if (!string.IsNullOrEmpty(AucTouchLineIntermediateData[i].ClientId_ca))
                        {
                            if (ClientProfilingVM.GetInstance.ObjClientCollection.Any(y => y.ShortClientId == AucTouchLineIntermediateData[i].ClientId_ca) ||
                                        ClientProfilingVM.GetInstance.ObjClientCollection.Any(y => y.CompleteClientId == AucTouchLineIntermediateData[i].ClientId_ca))
                                AucTouchLineIntermediateData[i].ClientId_ca = ClientProfilingVM.GetInstance.ObjClientCollection.Where(x => x.ShortClientId == AucTouchLineIntermediateData[i].ClientId_ca || x.CompleteClientId == AucTouchLineIntermediateData[i].ClientId_ca)
                                                               .FirstOrDefault().CompleteClientId;
                            else
                                AucTouchLineIntermediateData[i].ClientId_ca = AucTouchLineIntermediateData[i].ClientId_ca.TrimStart().TrimEnd().ToUpper();
                        }

                        // The trimmed rate is written back to the row, so the queued object later
                        // sent from the reply handler carries the clean text.
                        AucTouchLineIntermediateData[i].OfferRate_s = AucTouchLineIntermediateData[i].OfferRate_s.TrimStart().TrimEnd();
                        var modelObj = new AuctionOrderModel();
                        // Builds a separate order model from the row's values. It is used only for
                        // the validations below; the row itself is what gets queued.
                        CommonFunctions.AuctionModelCreation(Convert.ToString(AucTouchLineIntermediateData[i].ScripCode_l), AucTouchLineIntermediateData[i].ScripId_ca,
                            Enumerations.Segment.Equity.ToString(), Convert.ToString(AucTouchLineIntermediateData[i].OfferQty_l), AucTouchLineIntermediateData[i].OfferRate_s,
                            AucTouchLineIntermediateData[i].ClientId_ca, ref modelObj);

                        strErroMsg = string.Empty;
                        strErrorType = string.Empty;
                        bool resShClStat = Validations.OrderSettingValidationForShortClient_Auction(modelObj, ref strErroMsg, ref strErrorType);
                        if (!resShClStat)
                        {
                            // An "ORDER WARNING" lets the user choose: Yes keeps the row and No
                            // skips it with a message. Any other error type skips the row with the
                            // validator's message.
                            if (strErrorType == "ORDER WARNING")
                            {
                                strErroMsg += "\nDo you wish to continue?";
                                MessageBoxResult MessageRes = MessageBox.Show(strErroMsg, "WARNING", MessageBoxButton.YesNo, MessageBoxImage.Question);
                                if (MessageBoxResult.No == MessageRes)
                                {
                                    AucTouchLineIntermediateData[i].ReplyText_Intermediate = "Client: " + modelObj.ClientId_ca +" is not present in Client List. Please Add.";
                                    continue;
                                }
                            }
                            else
                            {
                                AucTouchLineIntermediateData[i].ReplyText_Intermediate = strErroMsg;
                                continue;
                            }
                        }

                        strErroMsg = string.Empty;
                        strErrorType = string.Empty;
                        bool resTraderStatus = Validations.TraderEntitlementValidations(modelObj, ref strErroMsg, ConstantMessages.AuctionTouchlineIntermediate);
                        if (!resTraderStatus)
                        {
                            // Only the first ten characters are compared, so any entitlement
                            // message starting with "Warning : " is treated as a warning the user
                            // may override.
                            if (strErroMsg.Remove(10) == "Warning : ")
                            {
                                strErroMsg += "\nDo you wish to continue?";
                                MessageBoxResult MessageRes = MessageBox.Show(strErroMsg, "WARNING", MessageBoxButton.YesNo, MessageBoxImage.Question);

                                // When a warning about an inactive client is declined, the row is
                                // reported as inactive. Any other declined warning is reported as
                                // the client missing from the client list.
                                if (strErroMsg.Contains("Inactive") && MessageBoxResult.No == MessageRes)
                                {
                                    AucTouchLineIntermediateData[i].ReplyText_Intermediate = "Client: " + modelObj.ClientId_ca + " is  Inactive.";                                   
                                    continue;
                                }
                                if (MessageBoxResult.No == MessageRes)
                                {
                                    AucTouchLineIntermediateData[i].ReplyText_Intermediate = "Client: " + modelObj.ClientId_ca + " is not present in Client List. Please Add.";
                                    continue;
                                }
                            }
                            else
                            {
                                AucTouchLineIntermediateData[i].ReplyText_Intermediate = strErroMsg;
                                continue;
                            }
                        }

                        strErroMsg = string.Empty;
                        strErrorType = string.Empty;
                        // Price check for the rate, run last, so rows reaching it have already
                        // passed the client and entitlement checks.
                        Common.Validations.ValidateAuctionPrice1(Convert.ToString(AucTouchLineIntermediateData[i].ScripCode_l), AucTouchLineIntermediateData[i].OfferRate_s,
                            ref strErroMsg, ref strErrorType, 'R');
                        if (strErroMsg != string.Empty)
                        {
                            AucTouchLineIntermediateData[i].ReplyText_Intermediate = strErroMsg;
                            continue;
                        }

                        // Stores the row's grid index on the row itself and marks it not yet
                        // accepted before queuing it. Replies set the accepted mark back to true.
                        AucTouchLineIntermediateData[i].AuctionTouchLine_BatchQueueIndex = i;
                        AucTouchLineIntermediateData[i].TouchLineBatchDelStatus = false;
                        TouchLineBatchQueue.Add(AucTouchLineIntermediateData[i]);
                    }
                    else
                    {
                        if (AucTouchLineIntermediateData[i].OfferQty_l == 0)
                            AucTouchLineIntermediateData[i].ReplyText_Intermediate = "Please provide Offer Qty";
                        else if (string.IsNullOrEmpty(AucTouchLineIntermediateData[i].OfferRate_s))
                            AucTouchLineIntermediateData[i].ReplyText_Intermediate = "Please provide Offer Rate";
                        else if (string.IsNullOrEmpty(AucTouchLineIntermediateData[i].ClientId_s))
                            AucTouchLineIntermediateData[i].ReplyText_Intermediate = "Please provide Client Id";
                    }
                }
                // Sending starts from the head of the queue; order_Id 0 is the request built
                // below.
                QueueCount = TouchLineBatchQueue.Count;
                order_Id = 0;
                if (AucTouchLineIntermediateData.Count > 0)
                {
                    if (TouchLineBatchQueue.Count > 0)
                    {
                        try
                        {
                            int i32_fastestSpeedValue = 0;

                            var TouchLineBatch_ReqObj = new AuctionOrderModel();
                            var firstItem = (AuctionOrderModel)TouchLineBatchQueue[0];

                            TouchLineBatch_ReqObj.AuctionTouchLine_BatchQueueIndex = firstItem.AuctionTouchLine_BatchQueueIndex;
                            TouchLineBatch_ReqObj.ScripCode_l = firstItem.ScripCode_l;
                            TouchLineBatch_ReqObj.OfferQty_l = firstItem.OfferQty_l;
                            // The rate in rupees becomes an integer in hundredths, so "12.34"
                            // becomes 1234. Convert.ToInt32 rounds the product to the nearest
                            // whole number.
                            double dou = Convert.ToDouble(firstItem.OfferRate_s);
                            TouchLineBatch_ReqObj.OfferRate_l = Convert.ToInt32(dou * 100);
                            TouchLineBatch_ReqObj.ClientId_ca = firstItem.ClientId_ca;
                            TouchLineBatch_ReqObj.DelvType_ca = " ";
                            // Screen id 13 tags the order as coming from the touchline batch.
                            // Replies are handled only when they carry this id.
                            TouchLineBatch_ReqObj.ScreenId = 13; // Touchline
                            TouchLineBatch_ReqObj.BatchKey = firstItem.BatchKey;
                            TouchLineBatch_ReqObj.TouchLineBatchDelStatus = firstItem.TouchLineBatchDelStatus;
                            TouchLineBatch_ReqObj.IsAuctionTouchLine_BatchOrder = true;

                            submitcount = 0;
                            var addOrderProcessor = new AuctionOrderRequestProcessor(new AddAuctionOrder());
                            addOrderProcessor.ProcessRequest(TouchLineBatch_ReqObj);
                            // The batch order buttons are re-enabled once the first request is
                            // handed off, while this window's submit stays disabled until every
                            // reply is in.
                            AuctionBatchVM.getinstance.EnableDisableBatchOrderButtons(true);
                        }
                        catch (Exception Ex)
                        {
                            ExceptionUtility.LogError(Ex, -1);
                            IsSubmitEnabled = true;
                            AuctionBatchVM.getinstance.EnableDisableBatchOrderButtons(true);
                        }
                    }
                    else
                    {
                        // Nothing passed validation, so submit and the batch buttons are enabled
                        // again straight away and no request is sent.
                        IsSubmitEnabled = true;
                        AuctionBatchVM.getinstance.EnableDisableBatchOrderButtons(true);
                    }
                    if (SelectedValue_list.Count > 0)
                    {
                        mwindow.TouchLineBatch.UnselectAll();
                    }
                }
            }
        }
        /// <summary>
        /// Handles each batch order reply and drives the rest of the batch. A reply with reply code
        /// 0 and screen id 13 marks the matching row accepted and counts it; any other screen-13
        /// reply only shows its text. It then sends the next queued order, or, after the last one,
        /// removes the accepted rows and re-enables submit.
        /// </summary>
        private void TakeActionOnTouchLineBatchResponse(object Order, string status)
        {

            if (status == Enumerations.OrderExecutionStatus.AuctionTouchLineBatch.ToString())
            {
                var order = new AuctionOrderModel();
                order = (AuctionOrderModel)Order;
                // If the key is not in the map, index keeps whatever value it held before. Rows
                // are found by BatchKey, so a key shared by two rows always resolves to the first
                // of them.
                if (TouchLine_BatchDisplayDict.ContainsKey(order.BatchKey))
                {
                    TouchLine_BatchDisplayDict.TryGetValue(order.BatchKey, out index);
                }
                var replyRow = AucTouchLineIntermediateData.FirstOrDefault(x => x.BatchKey == order.BatchKey);
                if (index != -1 && order.ReplyCode_s == 0 && order.ScreenId == 13)
                {
                    if (replyRow != null)
                    {
                        replyRow.TouchLineBatchDelStatus = true;
                        replyRow.ReplyText_Intermediate = order.ReplyText_ca;
                    }
                    submitcount++;
                }
                else
                {
                    if (order.ScreenId == 13 && replyRow != null)
                        replyRow.ReplyText_Intermediate = order.ReplyText_ca;
                }
                // Each handled reply advances the cursor by one, whether or not the order was
                // accepted, so a rejected order does not stop the rest of the batch.
                order_Id++;
                if (order_Id < TouchLineBatchQueue.Count)
                {
                    ((AuctionOrderModel)TouchLineBatchQueue[order_Id]).IsAuctionTouchLine_BatchOrder = true;
                    // Queued orders get their integer rate here. Adding .005 before truncating
                    // keeps products like 12.34 * 100, which may come out just under 1234, from
                    // dropping to 1233.
                    double dou1 = Convert.ToDouble(((AuctionOrderModel)TouchLineBatchQueue[order_Id]).OfferRate_s) * 100;
                    ((AuctionOrderModel)TouchLineBatchQueue[order_Id]).OfferRate_l = (int)(dou1 + .005);
                    ((AuctionOrderModel)TouchLineBatchQueue[order_Id]).DelvType_ca = " ";
                    ((AuctionOrderModel)TouchLineBatchQueue[order_Id]).ScreenId = 13;                                // Touchline
                    var addOrderProcessor = new AuctionOrderRequestProcessor(new AddAuctionOrder());
                    addOrderProcessor.ProcessRequest((AuctionOrderModel)TouchLineBatchQueue[order_Id]);

                    Replytext = "Submitted Count: " + submitcount.ToString();
                }
                else
                {
                    Replytext = "Submitted Count: " + submitcount.ToString();
                    // After the last reply, only rows whose orders were not accepted stay in the
                    // grid, with their reply text kept for the user to correct and resubmit.
                    RemoveFromDataGrid();
                    IsSubmitEnabled = true;
                    if (SelectedValue_list.Count > 0)
                    {
                        mwindow.TouchLineBatch.UnselectAll();
                    }
                }
                if (AucTouchLineIntermediateData.Count > 0)
                    Title = "Market Watch-Order Batch (Count: " + AucTouchLineIntermediateData.Count.ToString() + " )";
                else
                    Title = "Market Watch-Order Batch ";
            }
        }
        /// <summary>
        /// Keeps only rows with TouchLineBatchDelStatus false. If every row was accepted, the grid
        /// is simply emptied.
        /// </summary>
        public void RemoveFromDataGrid()
        {
            if (AucTouchLineIntermediateData.Any(x => x.TouchLineBatchDelStatus == false))
            {
                // Unaccepted rows are copied into a new collection before the old one is cleared,
                // because clearing would also lose the rows still needed.
                RebindTouchLineBatchOrderCollection = new ObservableCollection<AuctionOrderModel>();
                foreach (var item in AucTouchLineIntermediateData)
                {
                    if (!item.TouchLineBatchDelStatus)
                        RebindTouchLineBatchOrderCollection.Add(item);
                }
                CollectionsToClear();
                AucTouchLineIntermediateData = RebindTouchLineBatchOrderCollection;
                NotifyPropertyChanged("AucTouchLineIntermediateData");
            }
            else
            {
                CollectionsToClear();
            }
        }
        private void CollectionsToClear()
        {
            AucTouchLineIntermediateData.Clear();
        }
        /// <summary>
        /// Opens the best-five view for the selected scrip. It needs both a selected row and a
        /// non-zero scrip code.
        /// </summary>
        private void DataGrid_DoubleClick()
        {
            if (TouchLineBatchSelectedItem != null && selectedrow_scripcode != 0)
                CommonFunctions.CallAuctionBestFiveUsingScripCode(selectedrow_scripcode);

        }
        /// <summary>
        /// Empties the shared grid, re-enables the add-to-intermediate button on the touchline, and
        /// gives control back to the owner window. The window is then hidden rather than closed, so
        /// it can be shown again, and focus returns to the main window.
        /// </summary>
        private void EscapeUsingUserControl(object e)
        {

            if (GetInstance.AucTouchLineIntermediateData != null)
                GetInstance.AucTouchLineIntermediateData.Clear();

            AuctionTouchLineVM.GetInstance.AddinItermediateButtonEnabled = true;

            IntermediateforMarketWatch Intermediateforwindow;
            Intermediateforwindow = Application.Current.Windows.OfType<IntermediateforMarketWatch>().FirstOrDefault();
            // The window position is saved through SetWindowsLocation before it is hidden.
            CommonFunctions.SetWindowsLocation(Intermediateforwindow);
            if (Intermediateforwindow.Owner != null)
            {
                Intermediateforwindow.Owner.IsEnabled = true;
                Intermediateforwindow.Owner.Focus();
                Intermediateforwindow.Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(Intermediateforwindow?.Name);
            Intermediateforwindow.Hide();

            MainWindowVM.FocusOnMainWindow.Invoke();
        }

    }

}
