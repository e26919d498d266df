/*
 * Keeps a grid of selected pending auction offers and applies one bulk rate change to all of them.
 * populateGrid copies the pending view's selection into IntermediateCollection, and ModifyRates
 * computes and checks a NewRate for each row. ModifyAllOrders validates each row, builds modify
 * requests into the static IntermediateAuctionOrderQueue and sends only the first.
 * UpdatePendingMemory, subscribed to AuctionOrderResponseReceived in the constructor, writes each
 * reply back into its row and sends the next queued request, so requests go out one at a time.
 * Replies and cut-off broadcasts update rows found by OrderKey or scrip code.
 */
using BroadcastReceiver;
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.Auction;
using CommonFrontEnd.Model.Profiling;
using CommonFrontEnd.Processor.Auction;
using CommonFrontEnd.View.Auction;
using CommonFrontEnd.ViewModel.Profiling;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace CommonFrontEnd.ViewModel.Auction
{
    public class AuctionIntermediateVM : BaseViewModel
    {
        #region "Variables"
        /// <summary>
        /// The open AuctionIntermediate window, looked up again from Application.Current.Windows by
        /// the constructor and the Escape handler, and used to clear the grid selection after a
        /// removal.
        /// </summary>
        static AuctionIntermediate mWindow = null;
        /// <summary>
        /// Holds the AuctionOrderModel requests built by ModifyAllOrders, in send order; indexNo
        /// points at the entry most recently sent. It is cleared when a new bulk modify starts and
        /// by CloseWindow.
        /// </summary>
        public static List<object> IntermediateAuctionOrderQueue = new List<object>();
        private string _titleAuctionIntermediate = "Auction Bulk Change";

        /// <summary>
        /// Raw text of the amount (increase or decrease) or the fixed rate; ModifyRates parses it
        /// with Convert.ToDecimal only after ValidateAuctionPrice1 accepts it.
        /// </summary>
        private string _txtAddSubRate;
        private AuctionIntermediateModel _SelectedIntermediate;
        private ObservableCollection<AuctionIntermediateModel> _IntermediateCollection;
        private string _SelectedBulkModify;
        /// <summary>
        /// Rows selected in the grid, which the grid keeps writing back; RemoveOrders works on a
        /// copy of it.
        /// </summary>
        List<AuctionIntermediateModel> _SelectedIntermediateList = new List<AuctionIntermediateModel>();
        private List<string> _cmbBulkModify;
        /// <summary>
        /// Position in IntermediateAuctionOrderQueue of the request last sent. ModifyAllOrders
        /// resets it to 0, and each matching reply increments it before the next send.
        /// </summary>
        public static int indexNo = 0;
        #endregion

        #region Properties
        public string txtAddSubRate
        {
            get
            {
                return _txtAddSubRate;
            }
            set
            {
                _txtAddSubRate = value;
                NotifyPropertyChanged("txtAddSubRate");
            }
        }

        public string titleAuctionIntermediate
        {
            get { return _titleAuctionIntermediate; }
            // The setter raises no change notification, so a new title reaches the view only when
            // it reads the property again.
            set { _titleAuctionIntermediate = value; }
        }

        public AuctionIntermediateModel SelectedIntermediate
        {
            get
            {
                return _SelectedIntermediate;
            }
            set
            {
                _SelectedIntermediate = value;
                NotifyPropertyChanged("SelectedIntermediate");
            }
        }

        public ObservableCollection<AuctionIntermediateModel> IntermediateCollection
        {
            get { return _IntermediateCollection; }
            set
            {
                _IntermediateCollection = value;
                NotifyPropertyChanged("IntermediateCollection");
            }
        }

        public List<AuctionIntermediateModel> SelectedIntermediateList
        {
            get { return _SelectedIntermediateList; }
            set
            {
                _SelectedIntermediateList = value;
                NotifyPropertyChanged("SelectedIntermediateList");
            }
        }

        public string SelectedBulkModify
        {
            get { return _SelectedBulkModify; }
            set
            {
                _SelectedBulkModify = value;
                NotifyPropertyChanged("SelectedBulkModify");
            }
        }

       
        public List<string> cmbBulkModify
        {
            get
            {
                return _cmbBulkModify;
            }
            set
            {
                _cmbBulkModify = value;
                NotifyPropertyChanged("cmbBulkModify");
            }
        }

        /// <summary>
        /// Creates the shared instance on first read and returns that same instance on every later
        /// read.
        /// </summary>
        public static AuctionIntermediateVM GetInstance
        {
            get
            {
                if (_getInstance == null)
                    _getInstance = new AuctionIntermediateVM();
                return _getInstance;
            }
        }
        #endregion

        #region "Buttons"
        private RelayCommand _btnAddSubRate;
        /// <summary>
        /// Each command is created on first read and cached, so the view binds to one instance for
        /// the whole lifetime of the view model.
        /// </summary>
        public RelayCommand btnAddSubRate
        {
            get
            {
                return _btnAddSubRate ?? (_btnAddSubRate = new RelayCommand(e => ModifyRates()));
            }
        }
        private RelayCommand _btnRemove;

        public RelayCommand btnRemove
        {
            get
            {
                return _btnRemove ?? (_btnRemove = new RelayCommand(e => RemoveOrders()));
            }
        }
        private RelayCommand _btnModify;

        public RelayCommand btnModify
        {
            get
            {
                return _btnModify ?? (_btnModify = new RelayCommand(e => ModifyAllOrders()));
            }
        }
        private RelayCommand _CloseWindowsOnEscape;
        public RelayCommand CloseWindowsOnEscape
        {

            get
            {
                return _CloseWindowsOnEscape ?? (_CloseWindowsOnEscape = new RelayCommand(e => CloseWindowsOnEscape_Click(e)));
            }

        }
        #endregion End

        #region Construtor
        public AuctionIntermediateVM()
        {
            // The null-conditional guards against Application.Current being absent; if no
            // AuctionIntermediate window is open yet, mWindow stays null.
            mWindow = Application.Current?.Windows.OfType<AuctionIntermediate>().FirstOrDefault(); ;
            // Because the event is static, every instance built here receives every auction order
            // reply, not just the replies to its own requests.
            AuctionOrderBaseProcessor.AuctionOrderResponseReceived += UpdatePendingMemory;
            PopulateBulkModificationCombo();
        }

        /// <summary>
        /// Handles replies for auction orders. The argument must have the exact runtime type name
        /// AuctionOrderModel, so a derived type is ignored. AuctionExists replies refresh or
        /// annotate the matching row and advance the bulk queue; AuctionDeleted replies with
        /// ReplyCode_s 0 remove the row.
        /// </summary>
        private void UpdatePendingMemory(Object objIntermediateOrder, String status)
        {
            if (objIntermediateOrder.GetType().Name == "AuctionOrderModel")
            {
                AuctionOrderModel oAuctionOrderModel = new AuctionOrderModel();
                oAuctionOrderModel = objIntermediateOrder as AuctionOrderModel;
                if (status == Enumerations.OrderExecutionStatus.AuctionExists.ToString())
                {
                    if (IntermediateCollection != null)
                    {
                        // FirstOrDefault returns null when no row has this OrderKey, and
                        // IndexOf(null) then gives -1, which the checks below treat as "no row".
                        int findIndexInIntermediate = IntermediateCollection.IndexOf(IntermediateCollection.Where(x => (x.OrderKey == oAuctionOrderModel.OrderKey_l)).FirstOrDefault());
                        // Only replies carrying ScreenId 15, the value ModifyAllOrders sets on its
                        // requests, put their reply text into the row; replies from other screens
                        // leave Reply alone.
                        if (findIndexInIntermediate != -1 && oAuctionOrderModel.ScreenId == 15)
                            IntermediateCollection[findIndexInIntermediate].Reply = oAuctionOrderModel.ReplyText_ca;
                        // A zero reply code refreshes the row with the confirmed values. The
                        // integer rate is scaled down by 10^2, so 12345 becomes "123.45". NewRate
                        // is cleared so the same change is not reapplied.
                        if (findIndexInIntermediate != -1 && oAuctionOrderModel.ReplyCode_s == 0)
                        {
                            IntermediateCollection[findIndexInIntermediate].OfferQty = oAuctionOrderModel.OfferQty_l;
                            IntermediateCollection[findIndexInIntermediate].OldRate = string.Format("{0:0.00}",(Convert.ToDecimal(oAuctionOrderModel.OfferRate_l / Math.Pow(10, 2)))).ToString();
                            IntermediateCollection[findIndexInIntermediate].NewRate = "";
                            IntermediateCollection[findIndexInIntermediate].OfferId = oAuctionOrderModel.OfferId_l;
                            IntermediateCollection[findIndexInIntermediate].OrderKey = oAuctionOrderModel.OrderKey_l;
                        }
                    }
                    // The next offer of a bulk change goes once this one is answered.
                    if (oAuctionOrderModel.ScreenId == 15 && IntermediateAuctionOrderQueue.Contains(oAuctionOrderModel) && ++indexNo < IntermediateAuctionOrderQueue.Count)
                        new AuctionOrderRequestProcessor(new ModifyAuctionOrder()).ProcessRequest((AuctionOrderModel)IntermediateAuctionOrderQueue[indexNo]);
                }
                else if (status == Enumerations.OrderExecutionStatus.AuctionDeleted.ToString())
                {
                    if (IntermediateCollection != null && IntermediateCollection.Count > 0)
                    {
                        // Any() is checked first, so the index lookup runs only when the deleted
                        // order is actually shown in the grid.
                        if (IntermediateCollection.Any(x => (x.OrderKey == oAuctionOrderModel.OrderKey_l)))
                        {
                            int findIndexInIntermediate = IntermediateCollection.IndexOf(IntermediateCollection.Where(x => (x.OrderKey == oAuctionOrderModel.OrderKey_l)).FirstOrDefault());
                            if (findIndexInIntermediate != -1 && oAuctionOrderModel.ReplyCode_s == 0)
                            {
                                IntermediateCollection.RemoveAt(findIndexInIntermediate);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Escape closes the window. It saves the window position, re-enables and reactivates the
        /// owner window that was disabled while this one was open, drops the window from the shared
        /// window dictionary and then closes it. Unlike CloseWindow, it leaves
        /// IntermediateAuctionOrderQueue untouched.
        /// </summary>
        private void CloseWindowsOnEscape_Click(object e)
        {
            mWindow = Application.Current.Windows.OfType<AuctionIntermediate>().FirstOrDefault();
            CommonFunctions.SetWindowsLocation(mWindow);
            if (mWindow.Owner != null)
            {
                mWindow.Owner.IsEnabled = true;
                mWindow.Owner.Focus();
                mWindow.Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(mWindow?.Name);
            mWindow?.Close();
        }
        #endregion

        #region Public methods

        /// <summary>
        /// The three strings must match the case labels in ModifyRates exactly; a label that
        /// differs would match no case, and pressing the button would then change no row. The first
        /// option is preselected.
        /// </summary>
        private void PopulateBulkModificationCombo()
        {
            cmbBulkModify = new List<string>();
            cmbBulkModify.Add("Absolute Rate Increase by");
            cmbBulkModify.Add("Absolute Rate Decrease by");
            cmbBulkModify.Add("Fixed Rate by");
            SelectedBulkModify = cmbBulkModify[0];
        }

        private void RemoveOrders()
        {
            try
            {
                if (SelectedIntermediateList != null && SelectedIntermediateList.Count != 0)
                {
                    // The grid's selection (SelectedIntermediateList) is copied first, because
                    // removing from IntermediateCollection changes the selection, which the grid
                    // copies into the list again, underneath the loop.
                    List<AuctionIntermediateModel> tempSelectedModel = SelectedIntermediateList.ToList();

                    foreach (AuctionIntermediateModel item in tempSelectedModel)
                    {
                        // When the last row is removed, CloseWindow clears the pending queue and
                        // closes the window.
                        IntermediateCollection.Remove(item);
                        if (IntermediateCollection.Count == 0)
                        {
                            CloseWindow(null);
                        }
                    }
                    // Clears the grid selection so that rows which were removed do not remain
                    // selected.
                    mWindow?.dgIntermediate.UnselectAll();
                }
                else
                {
                    MessageBox.Show("No records selected to remove.", "Alert", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }

        }

        /// <summary>
        /// Clears any queued bulk requests before closing, so replies that arrive later find
        /// nothing further to send.
        /// </summary>
        public void CloseWindow(object e)
        {
            if (IntermediateAuctionOrderQueue != null && IntermediateAuctionOrderQueue.Count > 0)
            {
                IntermediateAuctionOrderQueue?.Clear();
            }
            AuctionIntermediate window = Application.Current.Windows.OfType<AuctionIntermediate>().FirstOrDefault();
            if (window != null) window?.Close();
        }

        /// <summary>
        /// Replaces the collection instead of clearing it, so the change notification rebinds the
        /// grid; every item selected in AuctionPendingVM becomes one row.
        /// </summary>
        public void populateGrid()
        {
            IntermediateCollection = new ObservableCollection<AuctionIntermediateModel>();
            foreach (var item in AuctionPendingVM.GetInstance.SelectedValue)
            {
                InsertData(item);
            }
        }


        /// <summary>
        /// Applies a cut-off broadcast to every row whose SCode equals the instrument code written
        /// as a string. Only the first entry of DetBestCutOffRates_sa is used. The display value is
        /// scaled by 10^2 and the raw value is kept, so 25050 becomes "250.50" beside 25050.
        /// </summary>
        public void UpdateSelectivePendingMemory(AUCTIONMPBDETNFCAST obj)
        {
            if (obj != null)
            {
                IntermediateCollection.Where(w => (Convert.ToString(obj.InstrumentCode_l) == w.SCode)).ToList().ForEach(f =>
                {
                    f.CutoffRate = string.Format("{0:0.00}", (Convert.ToDouble(obj.DetBestCutOffRates_sa[0].CutOffRate_l / Math.Pow(10, 2)))).ToString();
                    f.CutOffRateInDouble = obj.DetBestCutOffRates_sa[0].CutOffRate_l;
                });
            }
        }

        #endregion End
        #region Private methods
        /// <summary>
        /// Copies one pending offer into a grid row. The floor price comes from
        /// MainWindowVM.AuctionMaster, keyed by the integer scrip code, and is scaled down by 10^2,
        /// so a FloorPrice_l of 9600 shows as "96.00". OrderKey and OfferId are kept so that
        /// replies and modify requests can be matched to the row.
        /// </summary>
        private void InsertData(Auction_Pending_Model item)
        {
            AuctionIntermediateModel intermediateModel = new AuctionIntermediateModel();
            intermediateModel.ScripId = item.ScripId;
            intermediateModel.SCode = item.ScripCode_l;
            intermediateModel.OfferQty = item.OfferQuantity;
            intermediateModel.OldRate = item.Rate;
            intermediateModel.OldRateInInt = item.Rate_l;
            intermediateModel.ClientId = item.Client;
            intermediateModel.CutoffRate = item.CutOff;
            intermediateModel.CutOffRateInDouble = item.CutOffRate;
            intermediateModel.FloorPrice = string.Format("{0:0.00}",(Convert.ToDecimal(MainWindowVM.AuctionMaster[Convert.ToInt32(intermediateModel.SCode)].FloorPrice_l / Math.Pow(10, 2)))).ToString();
            intermediateModel.OrderKey = item.OrderKey;
            intermediateModel.OfferId = item.Id;
            // The null-conditional skips the add if populateGrid has not created the collection.
            IntermediateCollection?.Add(intermediateModel);
        }

        #region addSubRates
        /// <summary>
        /// Checks the entered value once as a price (scrip "0") and then recomputes NewRate for
        /// every row according to SelectedBulkModify. A rejected row gets its message in Reply.
        /// Nothing is sent from here; ModifyAllOrders validates each NewRate again before building
        /// a request.
        /// </summary>
        private void ModifyRates()
        {
            if (!string.IsNullOrEmpty(txtAddSubRate))
            {
                string strRates = string.Empty;
                string strTickDecimals = string.Empty;
                bool isSuccess = Validations.ValidateAuctionPrice1("0", txtAddSubRate, ref strRates, ref strTickDecimals, 'R');
                if (!isSuccess)
                {
                    MessageBox.Show(strRates, "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                else
                {
                    switch (SelectedBulkModify)
                    {
                        case "Absolute Rate Increase by":
                            foreach (AuctionIntermediateModel item in IntermediateCollection)
                            {
                                item.Reply = "";
                                item.NewRate = "";
                                // The arithmetic is done in decimal, so the scale is kept: an
                                // OldRate of "100.50" plus "1.25" gives "101.75", and the Decrease
                                // case gives "99.25" from the same values.
                                string newRate = Convert.ToString(Convert.ToDecimal(item.OldRate) + Convert.ToDecimal(txtAddSubRate));
                                string strRates1 = string.Empty;
                                string strTickDecimals1 = string.Empty;
                                bool isSuccess1 = Validations.ValidateAuctionPrice1(item.SCode, newRate, ref strRates1, ref strTickDecimals1, 'R');
                                if (!isSuccess1)
                                {
                                    // When the tick or price check fails, the rejected rate is
                                    // still shown in NewRate, beside the message, so the user can
                                    // see which value failed.
                                    item.Reply = strRates1;
                                    item.NewRate = newRate;
                                }
                                else
                                {
                                    // The floor check runs only after the price check passes; its
                                    // failure sets Reply but still keeps NewRate, so
                                    // ModifyAllOrders will reject that row later.
                                    bool validation = ValidationAbsoluteRate(newRate, item.CutoffRate, item.FloorPrice, ref strRates1);
                                    if (!validation)
                                    {
                                        item.Reply = strRates1;
                                    }
                                    item.NewRate = newRate;
                                }
                            }
                            break;

                        case "Absolute Rate Decrease by":

                            foreach (AuctionIntermediateModel item in IntermediateCollection)
                            {
                                item.Reply = "";
                                item.NewRate = "";
                                string newRate = Convert.ToString(Convert.ToDecimal(item.OldRate) - Convert.ToDecimal(txtAddSubRate));
                                string strRates2 = string.Empty;
                                string strTickDecimals2 = string.Empty;
                                bool isSuccess2 = Validations.ValidateAuctionPrice1(item.SCode, newRate, ref strRates2, ref strTickDecimals2, 'R');
                                if (!isSuccess2)
                                {
                                    item.Reply = strRates2;
                                    item.NewRate = newRate;
                                }
                                else
                                {
                                    bool validation = ValidationAbsoluteRate(newRate, item.CutoffRate, item.FloorPrice, ref strRates2);
                                    if (!validation)
                                    {
                                        item.Reply = strRates2;
                                    }
                                    item.NewRate = newRate;
                                }
                            }
                            break;
                        case "Fixed Rate by":

                            foreach (AuctionIntermediateModel item in IntermediateCollection)
                            {
                                item.Reply = "";
                                item.NewRate = "";
                                // Every row gets the same entered value, normalised through
                                // decimal, so "101.5" stays "101.5".
                                string newRate = Convert.ToString(Convert.ToDecimal(txtAddSubRate));
                                string strRates3 = string.Empty;
                                string strTickDecimals3 = string.Empty;
                                bool isSuccess3 = Validations.ValidateAuctionPrice1(item.SCode, newRate, ref strRates3, ref strTickDecimals3, 'R');
                                if (!isSuccess3)
                                {
                                    item.Reply = strRates3;
                                    // Unlike the two relative modes, a fixed rate rejected by the
                                    // price check is cleared from NewRate instead of being shown.
                                    item.NewRate = "";
                                }
                                else
                                {
                                    bool validation = ValidationAbsoluteRate(newRate, item.CutoffRate, item.FloorPrice, ref strRates3);
                                    if (!validation)
                                    {
                                        item.Reply = strRates3;
                                    }
                                    item.NewRate = newRate;
                                }
                            }
                            break;
                    }
                }
            }
            else
            {
                MessageBox.Show("Rate field is empty.");
            }
        }

        /// <summary>
        /// Checks run in order and stop at the first failure: new rate empty, cut-off empty, floor
        /// price empty, then new rate below the floor. The cut-off must be present but is not
        /// compared. A new rate equal to the floor passes; for example, 95.00 against a floor of
        /// 96.00 fails with "Offer rate not within limit."
        /// </summary>
        private bool ValidationAbsoluteRate(string newRate, string cutoffRate, string floorPrice, ref string validateMessage)
        {
            if (string.IsNullOrEmpty(newRate))
            {
                validateMessage = string.Format("New rate is empty.");
                return false;
            }
            else if (string.IsNullOrEmpty(cutoffRate))
            {
                validateMessage = string.Format("CutOff rate is empty.");
                return false;
            }
            else if (string.IsNullOrEmpty(floorPrice))
            {
                validateMessage = string.Format("Floor price is empty.");
                return false;
            }
            else
            {
                if (Convert.ToDouble(newRate) < Convert.ToDouble(floorPrice))
                {
                    validateMessage = string.Format("Offer rate not within limit.");
                    return false;
                }
            }
            return true;
        }
        #endregion
        #region ModifyAllOrders
        private void ModifyAllOrders()
        {
            string strEx = string.Empty;
            string strExAddr = string.Empty;
            // A new bulk modify starts from queue position 0 and drops any requests left over from
            // an earlier run.
            indexNo = 0;
            IntermediateAuctionOrderQueue?.Clear();
            AuctionOrderRequestProcessor _AuctionOrderProcessor = new AuctionOrderRequestProcessor(new ModifyAuctionOrder());
            foreach (AuctionIntermediateModel item in IntermediateCollection)
            {
                // An empty or null ClientId stays as it is. A non-empty one is mapped below to the
                // profiled client's CompleteClientId when either its short or complete form
                // matches; otherwise it is trimmed and upper-cased.
                string ClientID = string.IsNullOrEmpty(item.ClientId) ? item.ClientId?.TrimStart().TrimEnd().ToUpper() : item.ClientId;
                if (!string.IsNullOrEmpty(ClientID))
                {
                    if ((ClientProfilingVM.GetInstance.ObjClientCollection.Any(y => y.ShortClientId == ClientID)) || (ClientProfilingVM.GetInstance.ObjClientCollection.Any(y => y.CompleteClientId == ClientID)))
                        ClientID = ClientProfilingVM.GetInstance.ObjClientCollection.Where(x => x.ShortClientId == ClientID || x.CompleteClientId == ClientID).FirstOrDefault().CompleteClientId;
                    else
                        ClientID = item.ClientId.TrimStart().TrimEnd().ToUpper();
                }
                string strRates = string.Empty;
                string strTickDecimals = string.Empty;
                // A row whose NewRate fails the price check is marked, cleared and skipped at
                // once. Otherwise the client id is validated, and its message lands in strRates if
                // it fails.
                bool isSuccess = Validations.ValidateAuctionPrice1(item.SCode, item.NewRate, ref strRates, ref strTickDecimals, 'R');
                if (isSuccess)
                {
                    isSuccess = Validations.ValidateClientID1(ClientID, ref strRates, ref strTickDecimals);
                }
                else
                {
                    if (!isSuccess)
                    {
                        item.Reply = strRates;
                        item.NewRate = "";
                        continue;
                    }
                }

                // If the client check failed but this check passes, strRates still holds the
                // client message; if this check also fails, its own message replaces the client
                // one in Reply.
                bool isSuccess1 = ValidationAbsoluteRate(item.NewRate, item.CutoffRate, item.FloorPrice, ref strRates);
                if (!isSuccess || !isSuccess1)
                {
                    item.Reply = strRates;
                    item.NewRate = "";
                }
                else
                {
                    AuctionOrderModel objAuctionOrderModel = new AuctionOrderModel();
                    objAuctionOrderModel.ScripCode_l = Convert.ToInt32(item.SCode);
                    string _selectedOrder = item.OrderKey;
                    // MessageTag, OfferId, delivery type and scrip name come from the stored order
                    // in MainWindowVM.AuctionOrderMemory with this OrderKey, not from the grid
                    // row.
                    objAuctionOrderModel.MessageTag = MainWindowVM.AuctionOrderMemory[_selectedOrder].MessageTag;
                    objAuctionOrderModel.OrderKey_l = _selectedOrder;
                    objAuctionOrderModel.OfferQty_l = item.OfferQty;

                    // The rate is scaled up by 100 and rounded by Convert.ToInt32, so "101.75" is
                    // sent as 10175 even if the double product is slightly below that value.
                    double offerrate = Convert.ToDouble(item.NewRate) * 100;
                    objAuctionOrderModel.OfferRate_l = Convert.ToInt32(offerrate);
                    objAuctionOrderModel.OfferId_l = MainWindowVM.AuctionOrderMemory[item.OrderKey].OfferId_l;
                    // UpdatePendingMemory checks for this ScreenId to recognise replies to these
                    // requests, show their text and send the next queued one.
                    objAuctionOrderModel.ScreenId = 15;
                    objAuctionOrderModel.NoticeNo_ca = UtilityAuctionDetails.GetInstance.AuctionNoticeNo;

                    // A null or empty delivery type in the stored order is sent as an empty
                    // string.
                    if (String.IsNullOrEmpty(MainWindowVM.AuctionOrderMemory[_selectedOrder].DelvType_ca))
                        objAuctionOrderModel.DelvType_ca = "";
                    else
                        objAuctionOrderModel.DelvType_ca = MainWindowVM.AuctionOrderMemory[_selectedOrder].DelvType_ca;

                    // The request carries the ClientID resolved above.
                    objAuctionOrderModel.ClientId_ca = ClientID;
                    objAuctionOrderModel.ScripName_ca = MainWindowVM.AuctionOrderMemory[_selectedOrder].ScripName_ca;

                    strEx = string.Empty;
                    strExAddr = string.Empty;
                    bool isSuccessForPopulated = Validations.OrderSettingValidationForShortClient_Auction(objAuctionOrderModel, ref strEx, ref strExAddr);
                    if (!isSuccessForPopulated)
                    {

                        // An "ORDER WARNING" result lets the user choose. Yes goes on to the
                        // entitlement checks, and No marks the row and skips it. Any other failure
                        // skips the row with its message.
                        if (strExAddr == "ORDER WARNING")
                        {
                            strEx += "\nDo you wish to continue?";
                            MessageBoxResult messageBoxResult = MessageBox.Show(strEx, "WARNING", MessageBoxButton.YesNo, MessageBoxImage.Question);
                            if (MessageBoxResult.No == messageBoxResult)
                            {
                                item.Reply = "Client: " + objAuctionOrderModel.ClientId_ca + " is not present in Client List. Please Add.";
                                item.NewRate = "";
                                continue;
                            }
                        }
                        else
                        {
                            item.Reply = strEx;
                            item.NewRate = "";
                            continue;
                        }
                    }

                    strEx = string.Empty;
                    bool orderFlag;
                    orderFlag = Validations.TraderEntitlementValidations(objAuctionOrderModel, ref strEx, Common.ConstantMessages.AuctionPendingIntermediate);
                    if (!orderFlag)
                    {
                        // Remove(10) keeps the first ten characters and compares them with the
                        // ten-character prefix "Warning : ". A warning asks the user. No on an
                        // "Inactive" warning gives the inactive reply; No on any other warning
                        // gives the not-present reply; Yes queues the order.
                        if (strEx.Remove(10) == "Warning : ")
                        {
                            strEx += "\nDo you wish to continue?";
                            MessageBoxResult messageBoxResult = MessageBox.Show(strEx, "WARNING", MessageBoxButton.YesNo, MessageBoxImage.Question);
                            if (strEx.Contains("Inactive") && (MessageBoxResult.No == messageBoxResult))
                            {
                                item.Reply = "Client: " + objAuctionOrderModel.ClientId_ca + " is  Inactive.";
                                item.NewRate = "";
                                continue;
                            }
                            if (MessageBoxResult.No == messageBoxResult)
                            {
                                item.Reply = "Client: " + objAuctionOrderModel.ClientId_ca + " is not present in Client List. Please Add.";
                                item.NewRate = "";
                                continue;
                            }
                        }
                        else
                        {
                            item.Reply = strEx;
                            item.NewRate = "";
                            continue;
                        }
                    }
                    // Only orders that passed every check, or whose warnings the user accepted,
                    // are queued; rows skipped above carry their reason in Reply.
                    IntermediateAuctionOrderQueue.Add(objAuctionOrderModel);
                }
            }
            if (IntermediateAuctionOrderQueue.Count > 0)
            {
                // Only the first queued order is sent here; each reply sends the next
                // (UpdatePendingMemory).
                _AuctionOrderProcessor.ProcessRequest((AuctionOrderModel)IntermediateAuctionOrderQueue[0]);
            }
        }
        #endregion
        #endregion End
        #region Singleton
        /// <summary>
        /// Backing field for GetInstance; it stays null until the property is first read.
        /// </summary>
        private static AuctionIntermediateVM _getInstance = null;
        #endregion End
    }
}
