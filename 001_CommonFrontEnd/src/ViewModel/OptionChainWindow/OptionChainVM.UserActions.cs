/*
 * Handles the option chain window's user actions. It sums call and put open interest for the grid
 * totals and refreshes the underlying asset price for the selected segment. It also hides the
 * window and opens market-depth (best five) or order entry windows for the selected future or
 * option row. Option rows carry no contract token, so the FindScripcode methods search the shared
 * master dictionaries and leave the match in PutScripCodeForNOE, which the double-click, market
 * picture and order entry paths then read. Which path runs depends on isFutureChecked,
 * isCallChecked and isPutChecked; FillDataForOptionChainGrid sets the call and put flags from a
 * column index.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.OptionChainWindow;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.ViewModel.Order;
using CommonFrontEnd.View.Option_Chain;
using CommonFrontEnd.View.Order;
using System;
using System.Linq;
using System.Windows;

namespace CommonFrontEnd.ViewModel.OptionChainWindow
{
    public partial class OptionChainVM : BaseViewModel
    {
        /// <summary>
        /// Adds up CCallOI over every grid row and publishes the total as text for the call total
        /// label. Rows whose value is exactly the empty string are skipped. For example, rows
        /// "100", "" and "250" give "350". Text that Convert.ToInt64 cannot parse throws; the
        /// exception is caught and logged, and the label keeps whatever it showed before.
        /// </summary>
        public void CountTotalCallOI()
        {
            try
            {
                int intRows = OptionChainItemSource.Count; //Find how many rows are there in the datagrid

                long lCallOIValue = 0;
                // Walks the whole item source by index, so rows added or removed while the loop
                // runs would change what is summed.
                for (int i = 0; i < OptionChainItemSource.Count; i++)
                {
                    if (OptionChainItemSource[i].CCallOI != "")
                    {
                        // A long accumulator is used so that many large open interest values can
                        // be added together.
                        lCallOIValue += Convert.ToInt64(OptionChainItemSource[i].CCallOI);
                    }
                }
                TextBlockTotalCallOI = lCallOIValue.ToString();

                // A zero total, including the empty-grid case, is shown as a blank label instead
                // of "0".
                if (TextBlockTotalCallOI == "0")
                {
                    TextBlockTotalCallOI = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
        /// <summary>
        /// Put-side twin of CountTotalCallOI: sums PPutOI for the put total label, skips exact
        /// empty strings, blanks a zero total and logs any parse failure without changing the
        /// label.
        /// </summary>
        public void CountTotalPutOI()
        {
            try
            {
                int intRows = OptionChainItemSource.Count; //Find how many rows are there in the datagrid

                long lPUTOI = 0;
                for (int i = 0; i < OptionChainItemSource.Count; i++)
                {
                    // Only the exact empty string is skipped; whitespace or other non-numeric text
                    // reaches Convert.ToInt64 and ends in the catch block.
                    if (OptionChainItemSource[i].PPutOI != "")
                    {
                        lPUTOI += Convert.ToInt64(OptionChainItemSource[i].PPutOI);
                    }
                }
                TextBlockTotalPUTOI = lPUTOI.ToString();

                if (TextBlockTotalPUTOI == "0")
                {
                    TextBlockTotalPUTOI = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
        #region End Of Day

        /// <summary>
        /// Chooses the call or the put side from a grid display index. An index below 8 selects
        /// call, an index above 8 selects put, and either choice clears the future flag. For
        /// example, index 3 gives call only and index 10 gives put only. Index exactly 8 leaves all
        /// three flags as they were.
        /// </summary>
        public void FillDataForOptionChainGrid(int DisplayIndex)
        {
            if (DisplayIndex < 8)
            {
                isCallChecked = true;
                isFutureChecked = false;
                isPutChecked = false;
            }
            else if (DisplayIndex > 8)
            {
                isPutChecked = true;
                isFutureChecked = false;
                isCallChecked = false;
            }
        }

        #endregion

        #region ----- Broadcast Event

        /// <summary>
        /// Broadcast callback that ignores its payload and recomputes AssetTokenNumber and
        /// AssetValue for the currently selected scrip and segment, so the asset price refreshes on
        /// each broadcast. It runs the same steps as FirstTimeAssetvalue. Any exception, for
        /// example from Convert.ToInt32 on a non-numeric token, is logged, and AssetValue keeps its
        /// previous text.
        /// </summary>
        internal void objIndicesBroadCastProcessor_OnBroadCastRecievedNewBow(IdicesDetailsMain obj)
        {
            try
            {
                // The token is recomputed on every call so a change of scrip, segment or
                // instrument type is picked up by the next broadcast.
                AssetTokenNumber = CommonFunctions.GetAssetTokenNumber(UsedScripCode, ScripSelectedSegment, UsedIntrType);
                if (ScripSelectedSegment == "Derivative")
                {

                    // For derivatives the broadcast last traded price is used first; an empty
                    // string from it triggers the fallback below.
                    AssetValue = CommonFunctions.GetLTPBCast(Convert.ToInt32(AssetTokenNumber), UsedIntrType);

                    //This Code is to calculate Assetvalue if it is comng 0 intially
                    if (AssetValue == "")
                    {
                        // Fallback price: the raw value from GetPrice is divided by 100 and
                        // formatted with two decimals. For example, 1234550 becomes "12345.50".
                        AssetValue = string.Format("{0:0.00}", Convert.ToDecimal(CommonFunctions.GetPrice(AssetTokenNumber)) / 100);
                        // A fallback that formats to "0.00" is turned back into an empty string,
                        // so no price is shown rather than a zero price.
                        if (AssetValue == "0.00")
                        {
                            AssetValue = "";
                        }
                    }
                }
                else if (ScripSelectedSegment == "Currency")
                {
                    // Currency and commodity use their own underlying-value helpers, keyed by the
                    // contract token (converted to int) and the asset token.
                    AssetValue = CommonFunctions.GetCurrencyUnderlyingValue(Convert.ToInt32(UsedCurrencyContractTokenNum), UsedCurrencyAssetTokenNum);
                }
                else if (ScripSelectedSegment == "Commodity")
                {
                    AssetValue = CommonFunctions.GetCommodityUnderlyingValue(Convert.ToInt32(UsedCommodityContractTokenNum), UsedCommodityAssetTokenNum);
                }
                else
                {
                    // Any other segment text clears the asset value.
                    AssetValue = string.Empty;
                }

            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
        #endregion

        #region first time assetvalue function

        /// <summary>
        /// Fills AssetTokenNumber and AssetValue without waiting for a broadcast, using exactly the
        /// same segment branches, divide-by-100 fallback and zero-to-blank rule as the broadcast
        /// handler. If the two are edited, they must be kept in step, or the first value shown and
        /// later broadcast values will differ. Exceptions are logged and AssetValue keeps its
        /// previous text.
        /// </summary>
        public void FirstTimeAssetvalue()
        {
            try
            {
                AssetTokenNumber = CommonFunctions.GetAssetTokenNumber(UsedScripCode, ScripSelectedSegment, UsedIntrType);
                if (ScripSelectedSegment == "Derivative")
                {

                    AssetValue = CommonFunctions.GetLTPBCast(Convert.ToInt32(AssetTokenNumber), UsedIntrType);

                    //This Code is to calculate Assetvalue if it is comng 0 intially
                    if (AssetValue == "")
                    {
                        // Same worked rule as the broadcast path: a raw 500000 becomes "5000.00",
                        // and a raw 0 ends as an empty string.
                        AssetValue = string.Format("{0:0.00}", Convert.ToDecimal(CommonFunctions.GetPrice(AssetTokenNumber)) / 100);
                        if (AssetValue == "0.00")
                        {
                            AssetValue = "";
                        }
                    }
                }
                else if (ScripSelectedSegment == "Currency")
                {
                    AssetValue = CommonFunctions.GetCurrencyUnderlyingValue(Convert.ToInt32(UsedCurrencyContractTokenNum), UsedCurrencyAssetTokenNum);
                }
                else if (ScripSelectedSegment == "Commodity")
                {
                    AssetValue = CommonFunctions.GetCommodityUnderlyingValue(Convert.ToInt32(UsedCommodityContractTokenNum), UsedCommodityAssetTokenNum);
                }
                else
                {
                    AssetValue = string.Empty;
                }

            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
        #endregion

        #region Option Chain UserControl

        /// <summary>
        /// Dismisses the option chain window. It takes the first OptionChain among the open
        /// application windows, saves its location, and gives control back to its owner. It then
        /// removes the window from the window registry and hides it instead of closing it, so the
        /// same instance stays in Application.Current.Windows for later lookups.
        /// </summary>
        private void EscapeUsingUserControl(object e)
        {
            OptionChain currentWindow = Application.Current.Windows.OfType<OptionChain>().FirstOrDefault();
            // The location is saved before hiding, while the window still has its current
            // position.
            CommonFunctions.SetWindowsLocation(currentWindow);
            if (currentWindow.Owner != null)
            {
                // The owner is re-enabled, focused and activated so keyboard input goes back to it
                // once the chain is hidden.
                currentWindow.Owner.IsEnabled = true;
                currentWindow.Owner.Focus();
                currentWindow.Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(currentWindow?.Name);
            currentWindow?.Hide();
            // Focus is finally moved to the main window after the chain is hidden.
            MainWindowVM.FocusOnMainWindow();

        }
        /// <summary>
        /// Double-click on a futures row. When the row has a positive scrip code, the code first
        /// checks whether the user has blocked that scrip and, if so, returns without opening
        /// anything. Otherwise, when the row has a non-blank ScripId, it opens best five for that
        /// scrip code and then runs the best five member query.
        /// </summary>
        private void DataGrid_DoubleClick_FutureChain()
        {
            if (SelectedItemFutureChain != null && Convert.ToInt32(SelectedItemFutureChain.ScripCode) > 0)
            {
                // The scrip code text is parsed as Int32 and widened to long for the block-status
                // call; text that is not a number throws here.
                long scripCode = Convert.ToInt32(SelectedItemFutureChain.ScripCode);
                //This is added for block member function
                bool status_scripCode = CommonFunctions.GetStatusForScripBlockByUser(scripCode, 1);
                if (status_scripCode == true)
                {
                    return;
                }
            }

            // ScripId is checked separately from ScripCode, so a row with a code but a blank
            // ScripId passes the block check yet opens nothing.
            if (SelectedItemFutureChain != null && (!string.IsNullOrWhiteSpace(SelectedItemFutureChain.ScripId)))
            {
                CommonFunctions.CallBestFiveUsingScripCode(Convert.ToInt32(SelectedItemFutureChain.ScripCode));
                BestFiveVM.MemberQueryBF();
            }


        }
        /// <summary>
        /// Double-click on an option row for whichever of the call or put flags is set. The
        /// contract token is resolved into PutScripCodeForNOE. The "ALL" strike selection uses the
        /// expiry-based search, and any other selection uses the strike-price variant. The block
        /// check runs on that token, then the token is resolved again and best five opens for it.
        /// PutScripCodeForNOE is only overwritten when a search finds a match, so the value passed
        /// on is whatever token the most recent successful search left there.
        /// </summary>
        private void DataGrid_DoubleClick_OptionChain()
        {
            if (isCallChecked)
            {
                if (SelectedItemOptionChain != null)
                {
                    if (StkPriceSelected == "ALL")
                    {
                         FindScripcodeForCall();
                    }
                    else
                    {
                        FindScripcodeForCall_OnStrikePriceSelect();
                    }
                }

                // The block check only runs for a positive token; a blocked scrip stops the method
                // before best five is opened.
                if (SelectedItemOptionChain != null && Convert.ToInt32(PutScripCodeForNOE) > 0)
                {
                    long scripCode = Convert.ToInt32(PutScripCodeForNOE);
                    //This is added for block member function
                    bool status_scripCode = CommonFunctions.GetStatusForScripBlockByUser(scripCode, 1);
                    if (status_scripCode == true)
                    {
                        return;
                    }
                }
                if (SelectedItemOptionChain != null)
                {
                    if (StkPriceSelected == "ALL")
                    {
                         FindScripcodeForCall();
                    }

                    else
                    {
                        FindScripcodeForCall_OnStrikePriceSelect();
                    }
                    // Best five is opened with the resolved token, and MemberQueryBF runs only
                    // after the scrip code has been handed over.
                    CommonFunctions.CallBestFiveUsingScripCode(Convert.ToInt32(PutScripCodeForNOE));
                    BestFiveVM.MemberQueryBF();
                }
            }
            // The put branch mirrors the call branch but searches for "PE" contracts. It is a
            // separate if, so both branches would run in turn if both flags were set.
            if (isPutChecked)
            {
                if (SelectedItemOptionChain != null)
                {
                    if (StkPriceSelected == "ALL")
                    {
                         FindScripcodeForPut();
                    }
                    else
                    {
                        FindScripcodeForPut_OnStrikePriceSelect();
                    }
                }
                if (SelectedItemOptionChain != null && Convert.ToInt32(PutScripCodeForNOE) > 0)
                {
                    long scripCode = Convert.ToInt32(PutScripCodeForNOE);
                    //This is added for block member function
                    bool status_scripCode = CommonFunctions.GetStatusForScripBlockByUser(scripCode, 1);
                    if (status_scripCode == true)
                    {
                        return;
                    }
                }
                if (SelectedItemOptionChain != null)
                {
                    if (StkPriceSelected == "ALL")
                    {
                         FindScripcodeForPut();
                    }

                    else
                    {
                        FindScripcodeForPut_OnStrikePriceSelect();
                    }
                    CommonFunctions.CallBestFiveUsingScripCode(Convert.ToInt32(PutScripCodeForNOE));
                    BestFiveVM.MemberQueryBF();
                }
            }
        }
        /// <summary>
        /// Market picture button handler. It follows the double-click paths, but when no usable row
        /// is selected it shows the select-row message instead of doing nothing. The future, call
        /// and put sections run one after another on their own flags, and a blocked scrip returns
        /// from the whole method.
        /// </summary>
        public void MarketPictureOpenBtnUserControl()
        {
            if (isFutureChecked)
            {
                if (SelectedItemFutureChain != null && Convert.ToInt32(SelectedItemFutureChain.ScripCode) > 0)
                {
                    long scripCode = Convert.ToInt32(SelectedItemFutureChain.ScripCode);
                    //This is added for block member function
                    bool status_scripCode = CommonFunctions.GetStatusForScripBlockByUser(scripCode, 1);
                    if (status_scripCode == true)
                    {
                        return;
                    }
                }

                // For futures the message is shown when no row is selected or the selected row's
                // ScripId is blank.
                if (SelectedItemFutureChain != null && (!string.IsNullOrWhiteSpace(SelectedItemFutureChain.ScripId)))
                {
                    CommonFunctions.CallBestFiveUsingScripCode(Convert.ToInt32(SelectedItemFutureChain.ScripCode));
                    BestFiveVM.MemberQueryBF();
                }
                else
                {
                    CommonFunctions.SelectRowMessage();
                }
            }
            if (isCallChecked)
            {
                if (SelectedItemOptionChain != null)
                {
                    if (StkPriceSelected == "ALL")
                    {
                         FindScripcodeForCall();
                    }
                    else
                    {
                        FindScripcodeForCall_OnStrikePriceSelect();
                    }
                }
                // The token checked here comes from the search just above; a non-positive token
                // skips the block check and still reaches best five.
                if (SelectedItemOptionChain != null && Convert.ToInt32(PutScripCodeForNOE) > 0)
                {
                    long scripCode = Convert.ToInt32(PutScripCodeForNOE);
                    //This is added for block member function
                    bool status_scripCode = CommonFunctions.GetStatusForScripBlockByUser(scripCode, 1);
                    if (status_scripCode == true)
                    {
                        return;
                    }
                }
                // With no selected option row, the select-row message is shown.
                if (SelectedItemOptionChain != null)
                {

                    if (StkPriceSelected == "ALL")
                    {
                         FindScripcodeForCall();
                    }

                    else
                    {
                        FindScripcodeForCall_OnStrikePriceSelect();
                    }
                    CommonFunctions.CallBestFiveUsingScripCode(Convert.ToInt32(PutScripCodeForNOE));
                    BestFiveVM.MemberQueryBF();

                }
                else
                {
                    CommonFunctions.SelectRowMessage();
                }
            }
            // Put section of the button: same order as the call section (search, block check,
            // search again, best five), using the put searches.
            if (isPutChecked)
            {
                if (SelectedItemOptionChain != null)
                {
                    if (StkPriceSelected == "ALL")
                    {
                         FindScripcodeForPut();
                    }
                    else
                    {
                        FindScripcodeForPut_OnStrikePriceSelect();
                    }
                }
                if (SelectedItemOptionChain != null && Convert.ToInt32(PutScripCodeForNOE) > 0)
                {
                    long scripCode = Convert.ToInt32(PutScripCodeForNOE);
                    //This is added for block member function
                    bool status_scripCode = CommonFunctions.GetStatusForScripBlockByUser(scripCode, 1);
                    if (status_scripCode == true)
                    {
                        return;
                    }
                }
                if (SelectedItemOptionChain != null)
                {

                    if (StkPriceSelected == "ALL")
                    {
                         FindScripcodeForPut();
                    }

                    else
                    {
                        FindScripcodeForPut_OnStrikePriceSelect();
                    }
                    CommonFunctions.CallBestFiveUsingScripCode(Convert.ToInt32(PutScripCodeForNOE));
                    BestFiveVM.MemberQueryBF();

                }
                else
                {
                    CommonFunctions.SelectRowMessage();
                }
            }
        }

        /// <summary>
        /// Order entry button handler, allowed only for the Trader role when
        /// MainWindowVM.RetailOrderEntryFlag is set; otherwise the order entry settings message is
        /// shown. For the active side it brings up the normal or the fast order entry window,
        /// whichever CurrentOrderEntry names. It then raises InvokeWindowOnScripCodeSelection with
        /// the scrip code and the entry type so the order entry window receives the selected
        /// contract. With no row selected, the select-row message is shown instead.
        /// </summary>
        public void OrderEntryBtnUserControl()
        {
            if (UtilityLoginDetails.GETInstance.Role == Enumerations.Role.Trader.ToString() && MainWindowVM.RetailOrderEntryFlag)
            {
                if (isFutureChecked)
                {
                    if (SelectedItemFutureChain != null)
                    {
                        // The first open normal order entry window is looked up even when the fast
                        // window will be used, because it is re-registered after the branch either
                        // way.
                        NormalOrderEntry currentWindow = Application.Current.Windows.OfType<NormalOrderEntry>().FirstOrDefault();
                        // Both sides are lower-cased before comparing, so the setting matches the
                        // enum name in any casing; a null setting matches neither branch.
                        if (UtilityOrderDetails.GETInstance.CurrentOrderEntry?.ToLower() == Enumerations.OrderEntryWindow.Normal.ToString().ToLower())
                        {
                            if (currentWindow != null)
                            {
                                // A minimized existing window is restored before it is reused and
                                // shown.
                                if (currentWindow.WindowState == WindowState.Minimized) currentWindow.WindowState = WindowState.Normal;
                                ((NormalOrderEntryVM)currentWindow.DataContext).SetScripCodeandID();
                                // Ownership by the main window is set again each time an existing
                                // window is reused.
                                currentWindow.Owner = Application.Current.MainWindow;
                                currentWindow.Focus();
                                currentWindow.Show();
                                ((NormalOrderEntryVM)currentWindow?.DataContext)?.AssignDefaultFocusStart(null);
                            }
                            else
                            {
                                // With no normal window open, a new one is created, owned by the
                                // main window, given the scrip code and ID, and shown.
                                currentWindow = new NormalOrderEntry();
                                currentWindow.Owner = Application.Current.MainWindow;
                                ((NormalOrderEntryVM)currentWindow.DataContext).SetScripCodeandID();
                                currentWindow.Activate();
                                currentWindow.Show();
                            }
                        }
                        else if (UtilityOrderDetails.GETInstance.CurrentOrderEntry?.ToLower() == Enumerations.OrderEntryWindow.Fast.ToString().ToLower())
                        {
                            FastOrderEntryWindow currentWindowF = Application.Current.Windows.OfType<FastOrderEntryWindow>().FirstOrDefault();
                            if (currentWindowF != null)
                            {
                                if (currentWindowF.WindowState == WindowState.Minimized) currentWindowF.WindowState = WindowState.Normal;
                                // The fast window is owned by the main window only when its view
                                // model's FastWindowColour differs from the literal shown;
                                // otherwise it stays unowned.
                                if (((FastOrderEntryVM)currentWindowF.DataContext).FastWindowColour != "#ffd9d9") currentWindowF.Owner = Application.Current.MainWindow;
                                currentWindowF.Focus();
                                currentWindowF.Show();
                                // A reused fast window reloads its profile-based values after it
                                // is shown.
                                FastOrderEntryVM.GetInstance.InitializeProfiledValues();
                            }
                            else
                            {
                                currentWindowF = new FastOrderEntryWindow();
                                // A newly created fast window is stored in FastOrderEntryVM.objFOE
                                // before it is shown.
                                FastOrderEntryVM.objFOE = currentWindowF;
                                if (((FastOrderEntryVM)currentWindowF.DataContext).FastWindowColour != "#ffd9d9") currentWindowF.Owner = Application.Current.MainWindow;
                                currentWindowF.Activate();
                                // The window location is set with GetWindowsLocation before Show,
                                // so the window appears already in place.
                                CommonFunctions.GetWindowsLocation(currentWindowF);
                                currentWindowF.Show();
                            }
                            // The fast window is added to the window registry whether it was
                            // reused or newly created.
                            CommonFunctions.AddInWindowsDict(currentWindowF);
                        }
                        // The null-conditional invoke does nothing when no handler is attached;
                        // for futures the selected row's scrip code is sent.
                        MemoryManager.InvokeWindowOnScripCodeSelection?.Invoke(SelectedItemFutureChain.ScripCode.ToString(), UtilityOrderDetails.GETInstance.CurrentOrderEntry.ToString());
                        // Removing by name and then adding refreshes the registry entry of the
                        // normal order entry window found or created above.
                        CommonFunctions.RemoveFromWindowsDict(currentWindow?.Name);
                        CommonFunctions.AddInWindowsDict(currentWindow);
                    }
                    else
                    {
                        CommonFunctions.SelectRowMessage();
                    }
                }
                if (isCallChecked)
                {
                    if (SelectedItemOptionChain != null)
                    {
                        NormalOrderEntry currentWindow = Application.Current.Windows.OfType<NormalOrderEntry>().FirstOrDefault();
                        if (UtilityOrderDetails.GETInstance.CurrentOrderEntry?.ToLower() == Enumerations.OrderEntryWindow.Normal.ToString().ToLower())
                        {
                            if (currentWindow != null)
                            {
                                if (currentWindow.WindowState == WindowState.Minimized) currentWindow.WindowState = WindowState.Normal;
                                ((NormalOrderEntryVM)currentWindow.DataContext).SetScripCodeandID();
                                currentWindow.Owner = Application.Current.MainWindow;
                                currentWindow.Focus();
                                currentWindow.Show();
                                ((NormalOrderEntryVM)currentWindow?.DataContext)?.AssignDefaultFocusStart(null);
                            }
                            else
                            {
                                currentWindow = new NormalOrderEntry();
                                currentWindow.Owner = Application.Current.MainWindow;
                                ((NormalOrderEntryVM)currentWindow.DataContext).SetScripCodeandID();
                                currentWindow.Activate();
                                currentWindow.Show();
                            }
                        }
                        else if (UtilityOrderDetails.GETInstance.CurrentOrderEntry?.ToLower() == Enumerations.OrderEntryWindow.Fast.ToString().ToLower())
                        {
                            FastOrderEntryWindow currentWindowF = Application.Current.Windows.OfType<FastOrderEntryWindow>().FirstOrDefault();
                            if (currentWindowF != null)
                            {
                                if (currentWindowF.WindowState == WindowState.Minimized) currentWindowF.WindowState = WindowState.Normal;
                                if (((FastOrderEntryVM)currentWindowF.DataContext).FastWindowColour != "#ffd9d9") currentWindowF.Owner = Application.Current.MainWindow;
                                currentWindowF.Focus();
                                currentWindowF.Show();
                                FastOrderEntryVM.GetInstance.InitializeProfiledValues();
                            }
                            else
                            {
                                currentWindowF = new FastOrderEntryWindow();
                                FastOrderEntryVM.objFOE = currentWindowF;
                                if (((FastOrderEntryVM)currentWindowF.DataContext).FastWindowColour != "#ffd9d9") currentWindowF.Owner = Application.Current.MainWindow;
                                currentWindowF.Activate();
                                CommonFunctions.GetWindowsLocation(currentWindowF);
                                currentWindowF.Show();
                            }
                            CommonFunctions.AddInWindowsDict(currentWindowF);
                        }

                        // The call token is resolved after the window is prepared but before the
                        // invoke, so the invoke sends this row's contract.
                        if (StkPriceSelected == "ALL")
                        {
                             FindScripcodeForCall();
                        }
                        else
                        {
                            FindScripcodeForCall_OnStrikePriceSelect();
                        }

                        // For options the token sent is PutScripCodeForNOE, which both the call
                        // and the put searches write.
                        MemoryManager.InvokeWindowOnScripCodeSelection?.Invoke(PutScripCodeForNOE.ToString(), UtilityOrderDetails.GETInstance.CurrentOrderEntry.ToString());
                        CommonFunctions.RemoveFromWindowsDict(currentWindow?.Name);
                        CommonFunctions.AddInWindowsDict(currentWindow);
                    }
                    else
                    {
                        CommonFunctions.SelectRowMessage();
                    }
                }

                // Put section of the order entry button, handled like the call section but with
                // the put searches.
                if (isPutChecked)
                {
                    if (SelectedItemOptionChain != null)
                    {
                         // The put token is resolved with the expiry-based search before the
                         // window is prepared, and resolved again below according to the strike
                         // selection.
                         FindScripcodeForPut();
                        NormalOrderEntry currentWindow = Application.Current.Windows.OfType<NormalOrderEntry>().FirstOrDefault();
                        if (UtilityOrderDetails.GETInstance.CurrentOrderEntry?.ToLower() == Enumerations.OrderEntryWindow.Normal.ToString().ToLower())
                        {
                            if (currentWindow != null)
                            {
                                if (currentWindow.WindowState == WindowState.Minimized) currentWindow.WindowState = WindowState.Normal;
                                ((NormalOrderEntryVM)currentWindow.DataContext).SetScripCodeandID();
                                currentWindow.Owner = Application.Current.MainWindow;
                                currentWindow.Focus();
                                currentWindow.Show();
                                ((NormalOrderEntryVM)currentWindow?.DataContext)?.AssignDefaultFocusStart(null);
                            }
                            else
                            {
                                currentWindow = new NormalOrderEntry();
                                currentWindow.Owner = Application.Current.MainWindow;
                                ((NormalOrderEntryVM)currentWindow.DataContext).SetScripCodeandID();
                                currentWindow.Activate();
                                currentWindow.Show();
                            }
                        }
                        else if (UtilityOrderDetails.GETInstance.CurrentOrderEntry?.ToLower() == Enumerations.OrderEntryWindow.Fast.ToString().ToLower())
                        {
                            FastOrderEntryWindow currentWindowF = Application.Current.Windows.OfType<FastOrderEntryWindow>().FirstOrDefault();
                            if (currentWindowF != null)
                            {
                                if (currentWindowF.WindowState == WindowState.Minimized) currentWindowF.WindowState = WindowState.Normal;
                                if (((FastOrderEntryVM)currentWindowF.DataContext).FastWindowColour != "#ffd9d9") currentWindowF.Owner = Application.Current.MainWindow;
                                currentWindowF.Focus();
                                currentWindowF.Show();
                                FastOrderEntryVM.GetInstance.InitializeProfiledValues();
                            }
                            else
                            {
                                currentWindowF = new FastOrderEntryWindow();
                                FastOrderEntryVM.objFOE = currentWindowF;
                                if (((FastOrderEntryVM)currentWindowF.DataContext).FastWindowColour != "#ffd9d9") currentWindowF.Owner = Application.Current.MainWindow;
                                currentWindowF.Activate();
                                CommonFunctions.GetWindowsLocation(currentWindowF);
                                currentWindowF.Show();
                            }
                            CommonFunctions.AddInWindowsDict(currentWindowF);
                        }

                        // This second search, chosen by StkPriceSelected, decides the token that
                        // the invoke below sends.
                        if (StkPriceSelected == "ALL")
                        {
                             FindScripcodeForPut();
                        }

                        else
                        {
                            FindScripcodeForPut_OnStrikePriceSelect();
                        }

                        MemoryManager.InvokeWindowOnScripCodeSelection?.Invoke(PutScripCodeForNOE.ToString(), UtilityOrderDetails.GETInstance.CurrentOrderEntry.ToString());
                        CommonFunctions.RemoveFromWindowsDict(currentWindow?.Name);
                        CommonFunctions.AddInWindowsDict(currentWindow);
                    }
                    else
                    {
                        CommonFunctions.SelectRowMessage();
                    }
                }
            }
            else
            {
                // Shown for any user who is not a Trader, or when retail order entry is switched
                // off.
                CommonFunctions.InstOrderEntrySettingMessage();
            }
        }

        /// <summary>
        /// Opens the option calculator for the selected row. When a single expiry is selected, the
        /// strike comes from the row and the expiry from the selection. When the expiry selection
        /// is "ALL", the strike comes from StkPriceSelected and the expiry from the row. With no
        /// row selected, it shows an error that depends on whether the grid has any rows at all.
        /// </summary>
        public void MenuOptionCalcClick(object p)
        {
            if (ExpDateSelected != "ALL")
            {
                if (SelectedItemOptionChain != null)
                {
                    CommonFunctions.CalloptionCalculatorUsingScripCode(UnderAssetSelected, ScripSelectedSegment, SelectedItemOptionChain.OcStrkPrc, ExpDateSelected);
                }
                else
                {
                    // An empty grid gets the no-contracts message and a grid with rows gets the
                    // select-contract message.
                    if (OptionChainItemSource.Count > 0)
                    {
                        MessageBox.Show("Please select the valid contract.", "Error", MessageBoxButton.OK);
                    }
                    else
                    {
                        MessageBox.Show("No contracts are available.", "Error", MessageBoxButton.OK);
                    }
                }
            }
            else
            {
                if (SelectedItemOptionChain != null)
                {
                    CommonFunctions.CalloptionCalculatorUsingScripCode(UnderAssetSelected, ScripSelectedSegment, StkPriceSelected, SelectedItemOptionChain.ExpiryDate);
                }
                else
                {
                    if (OptionChainItemSource.Count > 0)
                    {
                        MessageBox.Show("Please select the valid contract.", "Error", MessageBoxButton.OK);
                    }
                    else
                    {
                        MessageBox.Show("No contracts are available.", "Error", MessageBoxButton.OK);
                    }
                }
            }
        }
        #region PUT CE
        /// <summary>
        /// Finds the put ("PE") contract token for the selected row and stores it in
        /// PutScripCodeForNOE, searching the master dictionary of the selected segment. The row's
        /// strike text is scaled and rounded to the integer form held in the master: times 100 for
        /// derivatives and commodities, and times 10000 for currency. Matches must also have the
        /// selected underlying asset and a display expiry equal to ExpDateSelected. If several
        /// entries match, the last one enumerated wins; if none match, the field keeps its earlier
        /// value.
        /// </summary>
        public void FindScripcodeForPut()
        {
            if (ScripSelectedSegment == Enumerations.Order.ScripSegment.Derivative.ToString())
            {
                // Rounding removes floating-point error from the multiply. For example, "24500.50"
                // becomes 2450050 and so compares equal to the stored strike.
                double TempStrickPrice = Math.Round(Convert.ToDouble(SelectedItemOptionChain.OcStrkPrc) * 100);
                // Derivative matches also require StrategyID of -1 in addition to asset, expiry,
                // strike and option type.
                foreach (DerivativeMasterBase item in MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO.Values.Cast<DerivativeMasterBase>().Where(x => x.UnderlyingAsset == UnderAssetSelected && x.DisplayExpiryDate == ExpDateSelected && x.StrikePrice == TempStrickPrice && x.StrategyID == -1 && x.OptionType == "PE"))
                {
                    PutScripCodeForNOE = item.ContractTokenNum;
                }
            }
            if (ScripSelectedSegment == Enumerations.Order.ScripSegment.Currency.ToString())
            {
                // Currency strikes use four decimal places: "82.2575" becomes 822575 before the
                // comparison.
                double TempStrickPrice = Math.Round(Convert.ToDouble(SelectedItemOptionChain.OcStrkPrc) * 10000);

                foreach (CurrencyMasterBase item in MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO.Values.Cast<CurrencyMasterBase>().Where(x => x.UnderlyingAsset == UnderAssetSelected && x.DisplayExpiryDate == ExpDateSelected && x.StrikePrice == TempStrickPrice && x.OptionType == "PE"))
                {
                    PutScripCodeForNOE = item.ContractTokenNum;
                }
            }

            // The commodity master uses different member names (Asset, DisplayExpiry,
            // ContractTokenNumber) but the same filter and ×100 scaling as derivatives.
            if (ScripSelectedSegment == Enumerations.Order.ScripSegment.Commodity.ToString())
            {
                double TempStrickPrice = Math.Round(Convert.ToDouble(SelectedItemOptionChain.OcStrkPrc) * 100);

                foreach (ZALVITROCommodityMasterBaseCO item in MasterSharedMemory.objMasterCommodityDictBaseZALVITRO.Values.Cast<ZALVITROCommodityMasterBaseCO>().Where(x => x.Asset == UnderAssetSelected && x.DisplayExpiry == ExpDateSelected && x.StrikePrice == TempStrickPrice && x.OptionType == "PE"))
                {
                    PutScripCodeForNOE = item.ContractTokenNumber;
                }
            }
        }

       
        #endregion

        #region Call Option Row Double Click OR Click Open BTN and Call InvestTask

        /// <summary>
        /// Call-side twin of FindScripcodeForPut: same per-segment master search, strike scaling
        /// (×100, ×10000 for currency) and last-match-wins rule, but it accepts only "CE"
        /// contracts. It writes the same PutScripCodeForNOE field, so whichever search ran last
        /// decides the token that the best five and order entry paths use.
        /// </summary>
        public void FindScripcodeForCall()
        {
            if (ScripSelectedSegment == Enumerations.Order.ScripSegment.Derivative.ToString())
            {
                double TempStrickPrice = Math.Round(Convert.ToDouble(SelectedItemOptionChain.OcStrkPrc) * 100);

                foreach (DerivativeMasterBase item in MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO.Values.Cast<DerivativeMasterBase>().Where(x => x.UnderlyingAsset == UnderAssetSelected && x.DisplayExpiryDate == ExpDateSelected && x.StrikePrice == TempStrickPrice && x.StrategyID == -1 && x.OptionType == "CE"))
                {
                    PutScripCodeForNOE = item.ContractTokenNum;
                }
            }
            if (ScripSelectedSegment == Enumerations.Order.ScripSegment.Currency.ToString())
            {
                // Example: a currency strike "83.5" becomes 835000, which is compared directly
                // with StrikePrice.
                double TempStrickPrice = Math.Round(Convert.ToDouble(SelectedItemOptionChain.OcStrkPrc) * 10000);
                foreach (CurrencyMasterBase item in MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO.Values.Cast<CurrencyMasterBase>().Where(x => x.UnderlyingAsset == UnderAssetSelected && x.DisplayExpiryDate == ExpDateSelected && x.StrikePrice == TempStrickPrice && x.OptionType == "CE"))
                {
                    PutScripCodeForNOE = item.ContractTokenNum;
                }
            }

            if (ScripSelectedSegment == Enumerations.Order.ScripSegment.Commodity.ToString())
            {
                double TempStrickPrice = Math.Round(Convert.ToDouble(SelectedItemOptionChain.OcStrkPrc) * 100);

                foreach (ZALVITROCommodityMasterBaseCO item in MasterSharedMemory.objMasterCommodityDictBaseZALVITRO.Values.Cast<ZALVITROCommodityMasterBaseCO>().Where(x => x.Asset == UnderAssetSelected && x.DisplayExpiry == ExpDateSelected && x.StrikePrice == TempStrickPrice && x.OptionType == "CE"))
                {
                    PutScripCodeForNOE = item.ContractTokenNumber;
                }
            }

        }

        #endregion

        #endregion
    }
}
