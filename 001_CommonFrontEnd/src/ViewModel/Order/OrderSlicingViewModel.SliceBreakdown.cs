/*
 * Turns a total order quantity into a slice breakdown that is shown as two messages. The breakdown
 * comes either from a per-slice quantity, where OnSliceQuantityChanged divides and reports one
 * smaller remainder slice, or from a slice count, where OnSliceCountChanged divides, rounds down
 * to the market lot and adds leftover lots to some slices. Both handlers clear old results and
 * check limits (per-slice maximum, minimum and maximum slice counts, 9999). They then pass the
 * figures to a Display helper, which fills FullSlicedMessage, PartialSlicedMessage and four count
 * fields. Each helper lowers the other handler's guard flag, so that handler's next call skips the
 * recalculation and only sets its flag back to true. The file also checks a scrip code or ID,
 * opens the best-five market picture, marks BOWNSE orders, fills the client lists and switches
 * segment-specific visibility strings.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View.Order;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.IO;
using CommonFrontEnd.ViewModel.Profiling;
using CommonFrontEnd.View;

namespace CommonFrontEnd.ViewModel.Order
{
    public partial class OrderSlicingViewModel : BaseViewModel
    {
        #region Local Variables
        /// <summary>
        /// Resolved once, when the type is first used, against the process's current directory at
        /// that moment. The DirectoryInfo wraps the INI file path itself, and its ToString returns
        /// that path for the parser below.
        /// </summary>
        public static DirectoryInfo directoryInfoPath = new DirectoryInfo(Path.GetFullPath(Path.Combine(Environment.CurrentDirectory, "Profile/OrderSettings.ini")));
        /// <summary>
        /// Static, so one parser is shared by every instance of the view model.
        /// </summary>
        public static IniParser iniParser = new IniParser(directoryInfoPath.ToString());
        public static bool isNSEExclScrip=false;
        /// <summary>
        /// Static window reference shared by all instances. BestFive refreshes it from the open
        /// windows, and the handlers call it with ?. because it may be null.
        /// </summary>
        public static OrderSlicingView orderSlicingView = null;
        public static OrderSlicingSettingView orderSlicingSettingView = null;
        public static List<object> orderSliceQueue = new List<object>();

        #endregion

        #region TextChanged Events

        /// <summary>
        /// Recomputes the breakdown from the quantity per slice. It does nothing during initial
        /// load. When a slice-count helper has lowered sliceCountUpgrade, it skips the whole
        /// calculation and only sets the flag back to true at the end.
        /// </summary>
        private void OnSliceQuantityChanged()
        {
            if (IsInitialLoad)
                return;

            if (sliceCountUpgrade)
            {
                if (SliceQuantity != null)
                {
                    // Old results are wiped first, so any rejection below leaves no stale
                    // breakdown on screen.
                    ErrorMessage = string.Empty;
                    DisplayIntervalMessage = string.Empty;
                    FullSlicedMessage = string.Empty;
                    PartialSlicedMessage = string.Empty;
                    ClearOrderSliceList();

                    _validateMessage = string.Empty;
                    _messageCategory = string.Empty;

                    // ValidateQuantity1 reports through the ref message rather than a return
                    // value. An empty message means the slice quantity passed.
                    Validations.ValidateQuantity1(Convert.ToString(_scripCodeForMarketLot), SliceQuantity.ToString(), ref _validateMessage, ref _messageCategory);
                    if (string.IsNullOrWhiteSpace(_validateMessage))
                    {
                        // Both quantities must be present and positive, and the positive slice
                        // quantity also keeps the division below from dividing by zero.
                        if (!string.IsNullOrWhiteSpace(_scripCodeForMarketLot) && !string.IsNullOrWhiteSpace(SliceQuantity) && Convert.ToInt32(SliceQuantity) > 0 && !string.IsNullOrWhiteSpace(Quantity) && Convert.ToInt32(Quantity) > 0)
                        {
                            Validations.ValidateQuantity1(Convert.ToString(_scripCodeForMarketLot), SliceQuantity.ToString(), ref _validateMessage, ref _messageCategory);
                            if (string.IsNullOrWhiteSpace(_validateMessage))
                            {
                                // Compared as a long against the per-slice maximum. An empty
                                // maximum skips this limit.
                                if (!string.IsNullOrWhiteSpace(SliceQuantity) && !string.IsNullOrWhiteSpace(MaximumQuantityPerSlice) && Convert.ToInt32(SliceQuantity) > Convert.ToInt64(MaximumQuantityPerSlice))
                                {
                                    ErrorMessage = "Slice quantity should be less than or equal to " + Convert.ToInt64(MaximumQuantityPerSlice);
                                    NotifyPropertyChanged("ErrorMessage");
                                    return;
                                }

                                // Whole slices come from integer division. For example, a quantity
                                // of 1050 at 100 per slice gives 10 here and a remainder of 50
                                // below.
                                _sliceCountAsPerSliceQuantity = 0;
                                int sliceQty = Convert.ToInt32(SliceQuantity);
                                int odrQty = Convert.ToInt32(Quantity);
                                _sliceCountAsPerSliceQuantity = odrQty / sliceQty;

                                // The 9999 limit is tested on whole slices only, before any
                                // remainder slice is counted. On failure the four count fields are
                                // zeroed along with the messages.
                                if (_sliceCountAsPerSliceQuantity > 9999)
                                {
                                    ErrorMessage = "Increase the quantity per slice.";
                                    _fullySlicedCount = 0;
                                    _fullySlicedQuantityCount = 0;
                                    _partialSlicedCount = 0;
                                    _partialSlicedQuantityCount = 0;
                                    FullSlicedMessage = string.Empty;
                                    PartialSlicedMessage = string.Empty;
                                    DisplayIntervalMessage = string.Empty;
                                    return;
                                }

                                int slicereMainder = odrQty % sliceQty;
                                int orderslice = _sliceCountAsPerSliceQuantity;

                                // A remainder adds one smaller slice. So 1050 by 100 becomes 11
                                // slices, passed on as 10 slices of 100 plus the remainder 50.
                                if (slicereMainder != 0)
                                    _sliceCountAsPerSliceQuantity++;
                                DisplaySlices(orderslice, _sliceCountAsPerSliceQuantity, slicereMainder, sliceQty);

                            }
                            else
                            {
                                ErrorMessage = _validateMessage;
                                NotifyPropertyChanged("ErrorMessage");
                                return;
                            }
                        }
                        else
                        {
                            // Reached when an input is missing or a quantity is not positive. Only
                            // a non-positive slice quantity gets a message and focus; other cases
                            // end silently with the breakdown cleared.
                            if (!string.IsNullOrWhiteSpace(SliceQuantity))
                            {
                                if (!(Convert.ToInt32(SliceQuantity) > 0))
                                {
                                    ErrorMessage = "Quantity per slice should be greater than zero.";
                                    orderSlicingView?.TextBoxSliceQuantity.Focus();
                                    return;
                                }
                            }
                        }
                    }
                    else
                    {
                        ErrorMessage = _validateMessage;
                        return;
                    }
                }
            }
            // Sets the guard back to true after a skipped call. The early returns above happen
            // only while it is already true, so it stays true there as well.
            sliceCountUpgrade = true;
        }

        /// <summary>
        /// Recomputes the breakdown from a slice count. Every slice gets the same lot-rounded base
        /// size, and leftover lots are added one per slice. It is skipped once after DisplaySlices
        /// lowers slicequantityUpgrade.
        /// </summary>
        private void OnSliceCountChanged()
        {
            if (IsInitialLoad)
                return;

            if (slicequantityUpgrade)
            {
              ErrorMessage = string.Empty;
              FullSlicedMessage= string.Empty;
              PartialSlicedMessage= string.Empty;
              DisplayIntervalMessage = string.Empty;
              ClearOrderSliceList();

              // Quantity, scrip, a positive slice count and a positive minimum slice count are all
              // required. Without them, only a slice count of zero is reported.
              if (!string.IsNullOrWhiteSpace(Quantity) && !string.IsNullOrWhiteSpace(_scripCodeForMarketLot) && !string.IsNullOrWhiteSpace(SliceCount) && Convert.ToInt32(SliceCount) > 0 && !string.IsNullOrWhiteSpace(MinimumNumberOfSlices) && Convert.ToInt32(MinimumNumberOfSlices) > 0)
              {
                  // Limits are checked in this order: 9999, total quantity, minimum count, maximum
                  // count. The first failure sets the message and stops.
                  if (Convert.ToInt32(SliceCount) > 9999)
                  {
                      ErrorMessage = "Slice count cannot be greater than 9999";
                      return;
                  }

                  if (Convert.ToInt32(SliceCount) > Convert.ToInt32(Quantity))
                  {
                      ErrorMessage = "Number of slices must less than or equal to total quantity.";
                      return;
                  }
                  if (Convert.ToInt32(SliceCount) < Convert.ToInt32(MinimumNumberOfSlices))
                  {
                      ErrorMessage = "Slice count should be greater than or equal to minimun number of slices.";
                      return;
                  }

                  if (Convert.ToInt32(SliceCount) > Convert.ToInt32(MaximumNumberOfSlices))
                  {
                      ErrorMessage = "Slice count should be less than or equal to maximum number of slices.";
                      return;
                  }

                  // The base size is the integer quotient, then capped at MaximumQuantityPerSlice,
                  // then rounded down to the lot. For example, 1000 in 3 slices with a lot of 25
                  // gives 333, which becomes 325.
                  long sliceordqty = (Convert.ToInt32(Quantity) / Convert.ToInt32(SliceCount));

                  if (sliceordqty > Convert.ToInt64(MaximumQuantityPerSlice))
                      sliceordqty = Convert.ToInt64(MaximumQuantityPerSlice);

                  // MarketLot.Value is used as a divisor here and below, so it must be non-zero.
                  if ((sliceordqty % MarketLot.Value) != 0)
                      sliceordqty = sliceordqty - (sliceordqty % MarketLot.Value);

                  // The leftover after the base slices. For example, 1000 - 325 * 3 = 25, which is
                  // a whole lot, so the check below passes.
                  long remainingsliceordqty = Convert.ToInt32(Quantity) - (sliceordqty * Convert.ToInt32(SliceCount));
                  if ((remainingsliceordqty % MarketLot.Value) != 0)
                  {
                      ErrorMessage = "Change no of slices as calculated slice qty not multiple of MarketLot";
                      return;
                  }
                  // When count, minimum and maximum are all 9999, any leftover is not distributed
                  // and every slice is shown at the base size.
                  if (Convert.ToInt32(SliceCount) == 9999 && Convert.ToInt32(MinimumNumberOfSlices) == 9999 && Convert.ToInt32(MaximumNumberOfSlices) == 9999)
                  {
                      DisplaySliceWithoutRem(sliceordqty);
                  }
                  else
                  {
                      if (remainingsliceordqty != 0)
                      {
                          // Converts the leftover from quantity to a number of lots, each added to
                          // one slice. So 25 becomes 1 lot, giving 2 slices of 325 and 1 slice of
                          // 350.
                          remainingsliceordqty = remainingsliceordqty / MarketLot.Value;
                          DisplaySliceRem(remainingsliceordqty, sliceordqty, MarketLot.Value);
                      }
                      else
                      {
                          DisplaySliceWithoutRem(sliceordqty);
                      }
                  }
              }
              else
              {
                  if (!string.IsNullOrWhiteSpace(SliceCount) && Convert.ToInt32(SliceCount) == 0)
                  {
                      ErrorMessage = "Slice count cannot be zero.";
                      orderSlicingView?.TextBoxSlice.Focus();
                      return;
                  }
              }
            }
            slicequantityUpgrade = true;
        }

        #region Slicing Logic for Ordinary Slicing

        /// <summary>
        /// Shows every slice at one size, taking the count from the SliceCount text. Lowering
        /// sliceCountUpgrade makes the next OnSliceQuantityChanged call only set it back to true.
        /// </summary>
        private void DisplaySliceWithoutRem(long sliceordqty)
        {
            _fullySlicedCount = 0;
            _fullySlicedQuantityCount = 0;
            _partialSlicedCount = 0;
            _partialSlicedQuantityCount = 0;
            FullSlicedMessage = SliceCount + " slice(s) @" + sliceordqty.ToString() + " qty";
            PartialSlicedMessage = string.Empty;
            _fullySlicedCount = Convert.ToInt32(SliceCount);
            _fullySlicedQuantityCount = Convert.ToInt32(sliceordqty);
            sliceCountUpgrade = false;
        }
        #endregion

        #region Slicing Logic for Time Based Auto Slicing
        /// <summary>
        /// Same as DisplaySliceWithoutRem, but the slice count is passed in instead of read from
        /// SliceCount.
        /// </summary>
        private void DisplaySliceWithoutRemForAutoTimeBasedSlicing(int sliceCount, long sliceordqty)
        {
            _fullySlicedCount = 0;
            _fullySlicedQuantityCount = 0;
            _partialSlicedCount = 0;
            _partialSlicedQuantityCount = 0;
            FullSlicedMessage = sliceCount.ToString() + " slice(s) @" + sliceordqty.ToString() + " qty";
            PartialSlicedMessage = string.Empty;
            _fullySlicedCount = Convert.ToInt32(sliceCount);
            _fullySlicedQuantityCount = Convert.ToInt32(sliceordqty);
            sliceCountUpgrade = false;
        }
        #endregion

        #region Slicing Logic for Time Based Auto Slicing
        /// <summary>
        /// Same split as DisplaySliceRem, with the slice count passed in. remainingsliceordqty is a
        /// number of lots, not a quantity.
        /// </summary>
        private void DisplaySliceRemForTimeBasedAutoSlicing(long remainingsliceordqty, long sliceordqty, int mlot, int getNumberOfSlices)
        {
            _fullySlicedCount = 0;
            _fullySlicedQuantityCount = 0;
            _partialSlicedCount = 0;
            _partialSlicedQuantityCount = 0;

            // Slices that stay at the base size are the total count minus the number of leftover
            // lots.
            int fullyslicedtemp = Convert.ToInt32(getNumberOfSlices) - Convert.ToInt32(remainingsliceordqty);


            FullSlicedMessage = fullyslicedtemp.ToString() + " slice(s) @" + sliceordqty.ToString() + " qty";
            long sl = sliceordqty + mlot;
            PartialSlicedMessage = (Convert.ToInt32(getNumberOfSlices) - fullyslicedtemp).ToString() + " slice(s) @" + sl.ToString() + " qty";

            // As in DisplaySliceRem, the partial fields get the base-size slices and the fully
            // fields get the one-lot-larger slices.
            _partialSlicedCount = fullyslicedtemp;
            _partialSlicedQuantityCount = Convert.ToInt32(sliceordqty);

            _fullySlicedCount = Convert.ToInt32(remainingsliceordqty);
            _fullySlicedQuantityCount = Convert.ToInt32(sl);
            sliceCountUpgrade = false;
        }
        #endregion

        /// <summary>
        /// Splits SliceCount slices into base-size slices and slices one lot larger, with
        /// remainingsliceordqty counted in lots. It also lowers sliceCountUpgrade.
        /// </summary>
        private void DisplaySliceRem(long remainingsliceordqty, long sliceordqty, int mlot)
        {
            _fullySlicedCount = 0;
            _fullySlicedQuantityCount = 0;
            _partialSlicedCount = 0;
            _partialSlicedQuantityCount = 0;

            // With 3 slices and 1 leftover lot, 2 slices stay at sliceordqty.
            int fullyslicedtemp = Convert.ToInt32(SliceCount) - Convert.ToInt32(remainingsliceordqty);


            FullSlicedMessage = fullyslicedtemp.ToString() + " slice(s) @" + sliceordqty.ToString() + " qty";
            // The remaining slices each carry one extra lot. For example, 325 + 25 = 350.
            long sl = sliceordqty + mlot;
            PartialSlicedMessage = (Convert.ToInt32(SliceCount) - fullyslicedtemp).ToString() + " slice(s) @" + sl.ToString() + " qty";

            // The count fields are crossed relative to the messages. The partial fields hold the
            // base-size slices from FullSlicedMessage (2 x 325), and the fully fields hold the
            // larger slices from PartialSlicedMessage (1 x 350).
            _partialSlicedCount = fullyslicedtemp;
            _partialSlicedQuantityCount = Convert.ToInt32(sliceordqty);

            _fullySlicedCount = Convert.ToInt32(remainingsliceordqty);
            _fullySlicedQuantityCount = Convert.ToInt32(sl);
            sliceCountUpgrade = false;
        }

        /// <summary>
        /// Receives the whole-slice count, the total count including any remainder slice, the
        /// remainder and the per-slice quantity. Lowering slicequantityUpgrade makes the next
        /// OnSliceCountChanged call skip its work.
        /// </summary>
        private void DisplaySlices(int orderslice, int noOfSlice, int rem, int qty)
        {
            _fullySlicedCount = 0;
            _fullySlicedQuantityCount = 0;
            _partialSlicedCount = 0;
            _partialSlicedQuantityCount = 0;

            FullSlicedMessage = string.Empty;
            PartialSlicedMessage = string.Empty;
            DisplayIntervalMessage = string.Empty;

            // With no remainder, noOfSlice equals orderslice and one uniform group is shown.
            if (rem == 0)
            {
                FullSlicedMessage = noOfSlice.ToString() + " slice(s) @" + qty.ToString() + " qty";
                _fullySlicedCount = noOfSlice;
                _fullySlicedQuantityCount = qty;
                slicequantityUpgrade = false;
            }
            else
            {
                // When called from OnSliceQuantityChanged, this difference is always 1, because
                // the count is raised by one only for a non-zero remainder.
                int partialsliceCount = noOfSlice - orderslice;
                FullSlicedMessage = orderslice.ToString() + " slice(s) @" + qty.ToString() + " qty";
                PartialSlicedMessage = partialsliceCount.ToString() + " slice(s) @" + rem.ToString() + " qty";

                _fullySlicedCount = orderslice;
                _fullySlicedQuantityCount = qty;
                _partialSlicedCount = partialsliceCount;
                _partialSlicedQuantityCount = rem;
                slicequantityUpgrade = false;
            }
        }

        /// <summary>
        /// Accepts either a numeric scrip code or a scrip ID. A non-numeric value is looked up as
        /// an ID, and its code is stored in _scripCode, where zero means not found. A numeric value
        /// is only checked for a known ID, and _scripCode is left as it was.
        /// </summary>
        private bool ValidateScripCodeId(string scripCodeId)
        {
            int scripcode=0;
            string mktLot=string.Empty;

            if (string.IsNullOrEmpty(scripCodeId))
            {
                ErrorMessage = "Invalid Scrip Code/ID";
                return false;
            }
            else
            {
                bool Isscripcode = int.TryParse(scripCodeId, out scripcode);
                if (!Isscripcode)
                {
                    _scripCode = CommonFunctions.GetScripCodeFromScripID(scripCodeId).ToString();

                    if (Convert.ToInt32(_scripCode) == 0)
                    {
                        ErrorMessage = "Invalid Scrip Code/ID";
                        return false;
                    }
                }
                else
                {
                    // The code is checked by looking up its ZALVITRO scrip ID. An empty ID means it is
                    // not known.
                    string scripId = CommonFunctions.GetScripId(Convert.ToInt64(scripCodeId), "ZALVITRO");
                    if (string.IsNullOrEmpty(scripId))
                    {
                        ErrorMessage = "Invalid Scrip Code/ID";
                        return false;
                    }
                }
                return true;
            }
        }
        #endregion
        #region Button Click Events

        /// <summary>
        /// Opens the best-five market picture for the scrip held in _scripCode, which
        /// ValidateScripCodeId sets only when an ID was entered.
        /// </summary>
        private void BestFive(object e)
        {
            if (ValidateScripCodeId(ScripCodeId))
            {
                if (!string.IsNullOrWhiteSpace(_scripCode))
                {
                    long Scripcode;
                    if (Convert.ToInt32(_scripCode) > 0)
                    {
                        Scripcode = Convert.ToInt32(_scripCode);
                        // A scrip blocked for the user ends the command with no message.
                        bool status = CommonFunctions.GetStatusForScripBlockByUser(Scripcode, 1);
                        if (status)
                        {
                            return;
                        }
                    }
                    if (Convert.ToInt32(_scripCode) > 0)
                    {
                        string mktLot = string.Empty;
                        string validationStatus = string.Empty;
                        // Segment and login checks report through validationStatus. An empty
                        // status lets the windows open.
                        Validations.ValidateSegLoginForOrders1(_scripCode, ref validationStatus, ref mktLot, false);
                        if (string.IsNullOrWhiteSpace(validationStatus))
                        {
                            // Any open slicing window is stored in the static field and
                            // re-registered in the window dictionary by removing and then adding
                            // it.
                            orderSlicingView = Application.Current.Windows.OfType<OrderSlicingView>().FirstOrDefault();
                            if (orderSlicingView != null)
                            {
                                CommonFunctions.RemoveFromWindowsDict(orderSlicingView?.Name);
                                CommonFunctions.AddInWindowsDict(orderSlicingView);
                            }

                            // Requests the scrip's best-five data before the picture window is
                            // shown or brought forward.
                            CommonFunctions.CallBestFiveUsingScripCode(Convert.ToInt32(_scripCode));
                            BestFiveVM.MemberQueryBF();

                            BestFiveMarketPicture mktPictureView = Application.Current.Windows.OfType<BestFiveMarketPicture>().FirstOrDefault();
                            // Reuses an open picture window or creates one. Both paths set the
                            // main window as owner before showing it.
                            if (mktPictureView is null)
                            {
                                mktPictureView = new BestFiveMarketPicture();
                                mktPictureView.Activate();
                                mktPictureView.Owner = Application.Current.MainWindow;
                                mktPictureView.Activate();
                                mktPictureView.Show();

                            }
                            else
                            {
                                mktPictureView.Owner = Application.Current.MainWindow;
                                mktPictureView.Activate();
                                mktPictureView.Show();
                            }
                        }
                        else
                        {
                            ErrorMessage = validationStatus;
                            NotifyPropertyChanged("ErrorMessage");
                        }
                    }
                    else
                    {
                        ErrorMessage = "Invalid Scrip Code - Masters does not contain Scrip Code.";
                    }
                }
                else
                {
                    ErrorMessage = "Scrip Code/ID can not blank.";
                }
            }
        }

        /// <summary>
        /// Marks the order as BOW, with segment flag 7, only for the BOWNSE segment; the comparison
        /// ignores case and surrounding spaces. Any other segment clears the BOW mark and leaves
        /// SegmentFlag unchanged. SelectedSegment must not be null, since ToUpper is called on it.
        /// </summary>
        private void RouteOrder(Model.Order.OrderModel selectedOrderModel)
        {
            #region Logic
            if (SelectedSegment.ToUpper().Trim() == Enumerations.SegmentId.BOWNSE.ToString().ToUpper().Trim())
            {
                selectedOrderModel.IsBOWOrder = true;
                selectedOrderModel.SegmentFlag = 7;
            }
            else
            {
                selectedOrderModel.IsBOWOrder = false;
            }
            #endregion
        }

        #region [ClientID & ClientType]
        /// <summary>
        /// Fills the two client ID lists independently, so a terminal that is both ZALVITRO and BOW
        /// gets both. Each list is recreated first, so an empty source leaves an empty list.
        /// </summary>
        public void PopulateClientIdInputInstant()
        {
            if (UtilityLoginDetails.GETInstance.IsZalvitroTerminal)
            {
                ClientIDinputlst = new List<string>();
                // When the IsClientMaster setting is "1", sorted short IDs come from the client
                // profiling collection; otherwise they come from the shared client master
                // dictionary.
                string IsClientMasterApplicable = MainWindowVM.parser.GetSetting("Client Master", "IsClientMaster");
                if (IsClientMasterApplicable != null && IsClientMasterApplicable=="1")
                {
                    if(ClientProfilingVM.GetInstance.ObjClientCollection != null && ClientProfilingVM.GetInstance.ObjClientCollection.Count> 0)
                        ClientIDinputlst = ClientProfilingVM.GetInstance.ObjClientCollection.OrderBy(x => x.ShortClientId).Select(x => x.ShortClientId).ToList();
                }
                else
                {
                    if (MasterSharedMemory.objClientMasterDict != null && MasterSharedMemory.objClientMasterDict.Count > 0)
                        ClientIDinputlst = MasterSharedMemory.objClientMasterDict.OrderBy(x => x.Value.ShortClientId).Select(x => x.Value.ShortClientId).ToList();
                }
            }
            if (UtilityLoginDetails.GETInstance.IsBowTerminal && UtilityLoginDetails.GETInstance.IsBowAllowed)
            {
                BOWClientIDinputlst = new List<string>();
                // Keeps only BOW clients whose Status is "1", in dictionary order, unsorted.
                if (MasterSharedMemory.objBOWClientMasterDictBase != null && MasterSharedMemory.objBOWClientMasterDictBase.Count > 0)
                    BOWClientIDinputlst = MasterSharedMemory.objBOWClientMasterDictBase.Where(x => x.Value.Status.Equals("1")).Select(x => x.Value.LoginId).ToList();
            }
        }

        /// <summary>
        /// Appends CLIENT then OWN and selects CLIENT. The list is created only when null and is
        /// never cleared, so each further call adds both entries again.
        /// </summary>
        private void PopulateCLientType()
        {
            if (Clienttypelst == null)
                Clienttypelst = new BindingList<string>();
            Clienttypelst.Add(Enumerations.Order.ClientTypes1.CLIENT.ToString());
            Clienttypelst.Add(Enumerations.Order.ClientTypes1.OWN.ToString());
            SelectedClientType = Enumerations.Order.ClientTypes1.CLIENT.ToString();
        }
        #endregion

        /// <summary>
        /// Segments other than ZALVITRO and BOWNSE leave every visibility value unchanged.
        /// </summary>
        private void ControlEnableDisable(string Segment)
        {
            // Any exception while setting the values is logged and not rethrown.
            try
            {
                if (Segment == Enumerations.SegmentId.ZALVITRO.ToString())
                {
                    ShortClient_ddVisible = "Visible";
                    BOWShortClient_ddVisible = "Hidden";
                    IsEQvisible = "Visible";
                    IsNsevisible = "Hidden";
                }
                else if (Segment == Enumerations.SegmentId.BOWNSE.ToString())
                {
                    ShortClient_ddVisible = "Hidden";
                    BOWShortClient_ddVisible = "Visible";
                    IsEQvisible = "Hidden";
                    IsNsevisible = "Visible";
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
        }
        #endregion
    }
}
