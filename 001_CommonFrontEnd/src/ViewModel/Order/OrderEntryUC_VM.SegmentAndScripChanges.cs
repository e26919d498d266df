/*
 * Keeps the order entry view model's segment and scrip selection in step through static properties
 * and the shared master dictionaries. PopulatingDropDowns runs per segment: for cash-style
 * segments it flips "Visible"/"Hidden" strings so only that segment's id, code and name controls
 * show and picks a default scrip id, and for derivative-style segments it rebuilds the instrument
 * type list and picks a type. The OnChange_ScripId and OnChange_ScripCode pairs translate in
 * opposite directions: id to code, or code to id plus display name. The code handlers also rebuild
 * ExclusiveFlag, raise OnScripIDOrCodeChange and call
 * MemoryManager.InvokeWindowOnScripCodeSelection. Inequality checks before some assignments keep a
 * property from being set to the value it already holds.
 */
#region NameSpaces

using System;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.Common;
using ScripSegment = CommonFrontEnd.Common.Enumerations.Order.ScripSegment;
using InstrumentType = CommonFrontEnd.Common.Enumerations.Order.InstrumentType;
using CommonFrontEnd;
using CommonFrontEnd.Global;

#endregion NameSpaces

namespace CommonFrontEnd.ViewModel.Order
{
    public partial class OrderEntryUC_VM : INotifyPropertyChanged
    {
        #region Method
        /// <summary>
        /// Chooses the branch by comparing SelectedSegment with enum member names, so the text must
        /// match exactly, such as "Equity" or "NDerivative". A segment matching none of the
        /// branches changes nothing. In the Equity, Debt, EGR and NEquity branches, the id defaults
        /// to index 0 of that segment's id list, which must therefore hold at least one entry.
        /// </summary>
        private static void PopulatingDropDowns()
        {

            // An empty default list, a missing master key or a failed lookup is logged at the
            // catch and not rethrown. The rest of that branch is skipped, so the visibility flags
            // can be left partly switched.
            try
            {

                if (SelectedSegment == ScripSegment.Equity.ToString())
                {
                    // Each visibility value is the name of a WPF Visibility member. "Hidden" keeps
                    // a control's layout space, unlike "Collapsed".
                    IndexVisibility = "Hidden";
                    VisibiltyCropAct = "Visible";
                    ddlEquityVisible = "Visible";
                    ddlDebtVisible = "Hidden";
                    VisibilityEquityScripCode = "Visible";
                    VisibilityDebtScripCode = "Hidden";
                    VisibilityEquityScripName = "Visible";
                    VisibilityDebtScripName = "Hidden";

                    ddlEGRVisible = "Hidden";
                    VisibilityEGRScripCode = "Hidden";
                    VisibilityEGRScripName = "Hidden";

                    ddlNEquityVisible = "Hidden";
                    VisibilityNEquityScripCode = "Hidden";
                    VisibilityNEquityScripName = "Hidden";

                    // Cash-style segments use the "IP"/"IQ" labels. The derivative-style branches
                    // below switch them to "IBQ"/"ISQ", so every branch must set both labels or
                    // the labels of the previous segment stay.
                    BestFiveVM.lblIP = "IP";
                    BestFiveVM.lblIQ = "IQ";


                    // The ISIN is looked up on the NSE side with the "NEquity" segment, so
                    // SelectedScripCodeNew is read here as an NSE equity code. The result is null
                    // when no code is selected.
                    string isin = SelectedScripCodeNew.HasValue ? CommonFunctions.GetISIN(SelectedScripCodeNew.Value, Enumerations.Exchange.NSE.ToString(), "NEquity") : null;

                    // Mapping to the matching ZALVITRO instrument runs only when logged in to BOW with
                    // a usable ISIN. Every other path falls back to the first entry of
                    // ScripIdEqtList, so that list must not be empty.
                    if (SelectedScripCodeNew.HasValue && UtilityLoginDetails.GETInstance.IsBOWLoggedIN && !string.IsNullOrEmpty(isin) && isin != "NA")
                    {
                        string sScripId = "";
                        // The indexer throws if the code is not a key of the NSE equity master.
                        // The catch then logs it and SelectedScripIdNew keeps its old value.
                        string sSeries = SharedMemories.MasterSharedMemory.objNseEquityMasterDictBaseZALVITRO[SelectedScripCodeNew.Value].SCSeries;
                        // The ZALVITRO code is found from the NSE ISIN plus series. The result -1 means
                        // no ZALVITRO counterpart was found.
                        long scripCode = Convert.ToInt64(CommonFunctions.GetZALVITROScripCodeFromNSEISIN(isin, Enumerations.Exchange.ZALVITRO.ToString(), sSeries));

                        if (scripCode != -1)
                        {
                            // The id is read from the ZALVITRO master for the mapped code, not
                            // from the NSE code.
                            sScripId = CommonFunctions.GetScripId(scripCode, Enumerations.Exchange.ZALVITRO.ToString());

                            // An empty id means the mapped code has no usable id, so the first
                            // equity id is used instead.
                            if (!String.IsNullOrEmpty(sScripId) && sScripId != "" && isin != "NA")
                            {
                                SelectedScripIdNew = sScripId;
                            }
                            else
                            { SelectedScripIdNew = ScripIdEqtList[0]; }
                        }
                        else
                        {
                            SelectedScripIdNew = ScripIdEqtList[0];
                        }
                    }
                    else
                    {
                        SelectedScripIdNew = ScripIdEqtList[0];
                    }

                }
                else if (SelectedSegment == ScripSegment.Debt.ToString())
                {
                    // Here the id is assigned before the visibility flags, whereas Equity assigns
                    // it last. If ScripIdDebtList is empty, the exception stops this branch before
                    // any control is switched.
                    SelectedScripIdNew = ScripIdDebtList[0];
                    IndexVisibility = "Hidden";
                    VisibiltyCropAct = "Visible";
                    ddlEquityVisible = "Hidden";
                    ddlDebtVisible = "Visible";
                    VisibilityEquityScripCode = "Hidden";
                    VisibilityDebtScripCode = "Visible";
                    VisibilityEquityScripName = "Hidden";
                    VisibilityDebtScripName = "Visible";

                    ddlEGRVisible = "Hidden";
                    VisibilityEGRScripCode = "Hidden";
                    VisibilityEGRScripName = "Hidden";

                    ddlNEquityVisible = "Hidden";
                    VisibilityNEquityScripCode = "Hidden";
                    VisibilityNEquityScripName = "Hidden";

                    BestFiveVM.lblIP = "IP";
                    BestFiveVM.lblIQ = "IQ";

                }
                else if (SelectedSegment == ScripSegment.EGR.ToString())
                {
                    // EGR leaves IndexVisibility and VisibiltyCropAct untouched, so they keep
                    // whatever the previously chosen segment set.
                    ddlEquityVisible = "Hidden";
                    ddlDebtVisible = "Hidden";
                    VisibilityEquityScripCode = "Hidden";
                    VisibilityDebtScripCode = "Hidden";
                    VisibilityEquityScripName = "Hidden";
                    VisibilityDebtScripName = "Hidden";


                    ddlEGRVisible = "Visible";
                    VisibilityEGRScripCode = "Visible";
                    VisibilityEGRScripName = "Visible";

                    ddlNEquityVisible = "Hidden";
                    VisibilityNEquityScripCode = "Hidden";
                    VisibilityNEquityScripName = "Hidden";

                    BestFiveVM.lblIP = "IP";
                    BestFiveVM.lblIQ = "IQ";
                    // The default id is assigned after all flags. If ScripIdEGRList is empty, the
                    // visibility change has already taken effect when the exception is logged.
                    SelectedScripIdNew = ScripIdEGRList[0];
                }
                else if (SelectedSegment == ScripSegment.NEquity.ToString())
                {

                    // Like EGR, this branch does not touch IndexVisibility or VisibiltyCropAct.
                    ddlEquityVisible = "Hidden";
                    ddlDebtVisible = "Hidden";
                    VisibilityEquityScripCode = "Hidden";
                    VisibilityDebtScripCode = "Hidden";
                    VisibilityEquityScripName = "Hidden";
                    VisibilityDebtScripName = "Hidden";

                    ddlNEquityVisible = "Visible";
                    VisibilityNEquityScripCode = "Visible";
                    VisibilityNEquityScripName = "Visible";

                    ddlEGRVisible = "Hidden";
                    VisibilityEGRScripCode = "Hidden";
                    VisibilityEGRScripName = "Hidden";

                    BestFiveVM.lblIP = "IP";
                    BestFiveVM.lblIQ = "IQ";

                    // A "ZALVITRO Exclusive" instrument has no NSE counterpart, so the first NEquity id
                    // is used. Any other flag text, including "Block Deal" forms, tries the NSE
                    // mapping.
                    if (ExclusiveFlag != "ZALVITRO Exclusive")
                    {
                        // Convert.ToInt64 on a null long? returns 0, so with no selected code the
                        // lookup is made for code 0. Item2 of the returned tuple becomes the NSE
                        // id.
                        var backToBack = CommonFunctions.GetNSEScripCodeForZALVITROScripCode(Convert.ToInt64(SelectedScripCodeNew));
                        String nseScripID = backToBack.Item2.ToString();
                        SelectedScripIdNew = nseScripID;
                        // An empty mapped id is first assigned and then replaced by the first
                        // NEquity id. The property therefore passes through the empty value before
                        // the fallback.
                        if (string.IsNullOrEmpty(nseScripID))
                            SelectedScripIdNew = ScripIdNEquityList[0];
                    }
                    else
                    {
                        SelectedScripIdNew = ScripIdNEquityList[0];
                    }

                }
                else if (SelectedSegment == ScripSegment.Derivative.ToString())
                {
                    // The same collection instance is reused and cleared rather than replaced, so
                    // anything bound to it sees the Clear and Add notifications of
                    // ObservableCollection. Items from the previous segment do not stay behind.
                    if (IntrTypeLst == null) IntrTypeLst = new ObservableCollection<string>();
                    IntrTypeLst.Clear();

                    IntrTypeLst.Add(InstrumentType.Call.ToString());
                    IntrTypeLst.Add(InstrumentType.Put.ToString());
                    IntrTypeLst.Add(InstrumentType.Future.ToString());
                    IntrTypeLst.Add(InstrumentType.PairOption.ToString());
                    // Clearing to null first makes the next assignment a change from null, even
                    // when the chosen type equals the one held before.
                    IntrTypeSelected = null;
                    // A saved g_InstrType takes priority and is not checked against the list. For
                    // example, "Straddle" left over from Currency is kept here although Derivative
                    // does not offer it. Without a saved type, the first list entry, "Call", is
                    // chosen.
                    IntrTypeSelected = SharedMemories.MasterSharedMemory.g_InstrType != null ? SharedMemories.MasterSharedMemory.g_InstrType : IntrTypeLst[0];

                    BestFiveVM.lblIP = "IBQ";
                    BestFiveVM.lblIQ = "ISQ";
                }
                else if (SelectedSegment == ScripSegment.Currency.ToString())
                {
                    // Currency offers the Derivative list plus Straddle as a fifth entry.
                    if (IntrTypeLst == null) IntrTypeLst = new ObservableCollection<string>();
                    IntrTypeLst.Clear();

                    IntrTypeLst.Add(InstrumentType.Call.ToString());
                    IntrTypeLst.Add(InstrumentType.Put.ToString());
                    IntrTypeLst.Add(InstrumentType.Future.ToString());
                    IntrTypeLst.Add(InstrumentType.PairOption.ToString());
                    IntrTypeLst.Add(InstrumentType.Straddle.ToString());
                    IntrTypeSelected = null;
                    IntrTypeSelected = SharedMemories.MasterSharedMemory.g_InstrType != null ? SharedMemories.MasterSharedMemory.g_InstrType : IntrTypeLst[0];


                    BestFiveVM.lblIP = "IBQ";
                    BestFiveVM.lblIQ = "ISQ";
                }
                else if (SelectedSegment == ScripSegment.Commodity.ToString())
                {
                    // Commodity drops PairOption and adds OptFutCall and OptFutPut after Future.
                    if (IntrTypeLst == null) IntrTypeLst = new ObservableCollection<string>();
                    IntrTypeLst.Clear();

                    IntrTypeLst.Add(InstrumentType.Call.ToString());
                    IntrTypeLst.Add(InstrumentType.Put.ToString());
                    IntrTypeLst.Add(InstrumentType.Future.ToString());
                    IntrTypeLst.Add(InstrumentType.OptFutCall.ToString());
                    IntrTypeLst.Add(InstrumentType.OptFutPut.ToString());
                    IntrTypeSelected = null;
                    IntrTypeSelected = SharedMemories.MasterSharedMemory.g_InstrType != null ? SharedMemories.MasterSharedMemory.g_InstrType : IntrTypeLst[0];

                    BestFiveVM.lblIP = "IBQ";
                    BestFiveVM.lblIQ = "ISQ";
                }
                else if (SelectedSegment == ScripSegment.NDerivative.ToString())
                {
                    if (IntrTypeLst == null) IntrTypeLst = new ObservableCollection<string>();
                    IntrTypeLst.Clear();

                    // Future is added first here, so without a saved type the default is Future
                    // rather than Call as in the other derivative-style segments.
                    IntrTypeLst.Add(InstrumentType.Future.ToString());
                    IntrTypeLst.Add(InstrumentType.Call.ToString());
                    IntrTypeLst.Add(InstrumentType.Put.ToString());
                    IntrTypeSelected = null;
                    IntrTypeSelected = SharedMemories.MasterSharedMemory.g_InstrType != null ? SharedMemories.MasterSharedMemory.g_InstrType : IntrTypeLst[0];

                    BestFiveVM.lblIP = "IBQ";
                    BestFiveVM.lblIQ = "ISQ";
                }

            }
            catch (Exception ex)
            {
                // The exception is logged with -1 as the second argument and is swallowed, so
                // callers cannot tell that the dropdown setup stopped early.
                ExceptionUtility.LogError(ex, -1);
            }
        }

        /// <summary>
        /// Derives the ZALVITRO code and display name from SelectedScripId for the current segment.
        /// SelectedScripCode must come back with a value that is a key of that segment's master, or
        /// .Value or the indexer throws. This method has no catch.
        /// </summary>
        private static void OnChange_ScripId()
        {

            // A null id returns at once, leaving SelectedScripCode and SelectedName with their
            // previous values.
            if (SelectedScripId != null)
            {
                if (SelectedSegment == "Equity" || SelectedSegment == "Debt")
                {
                    // Equity and Debt share the Equity segment lookup and the same ZALVITRO
                    // master, so a debt id must resolve through the equity code table.
                    SelectedScripCode = CommonFunctions.GetScripCode(SelectedScripId, Enumerations.Exchange.ZALVITRO, Enumerations.Segment.Equity);
                    SelectedName = SharedMemories.MasterSharedMemory.objMastertxtDictBaseZALVITRO[SelectedScripCode.Value].ScripName;
                }
                else if (SelectedSegment == "Derivative")
                {
                    // Derivative, Currency and NDerivative take the display name from
                    // InstrumentName, while Commodity uses ScripDesc and the cash segments use
                    // ScripName.
                    SelectedScripCode = CommonFunctions.GetScripCode(SelectedScripId, Enumerations.Exchange.ZALVITRO, Enumerations.Segment.Derivative);
                    SelectedName = SharedMemories.MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO[SelectedScripCode.Value].InstrumentName;

                }
                else if (SelectedSegment == "Currency")
                {
                    SelectedScripCode = CommonFunctions.GetScripCode(SelectedScripId, Enumerations.Exchange.ZALVITRO, Enumerations.Segment.Currency);
                    SelectedName = SharedMemories.MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO[SelectedScripCode.Value].InstrumentName;

                }
                else if (SelectedSegment == "Commodity")
                {
                    SelectedScripCode = CommonFunctions.GetScripCode(SelectedScripId, Enumerations.Exchange.ZALVITRO, Enumerations.Segment.Commodity);
                    SelectedName = SharedMemories.MasterSharedMemory.objMasterCommodityDictBaseZALVITRO[SelectedScripCode.Value].ScripDesc;

                }

                else if (SelectedSegment == "EGR")
                {
                    SelectedScripCode = CommonFunctions.GetScripCode(SelectedScripId, Enumerations.Exchange.ZALVITRO, Enumerations.Segment.EGR);
                    SelectedName = SharedMemories.MasterSharedMemory.objEGRMasterDictBaseZALVITRO[SelectedScripCode.Value].ScripName;
                }
                else if (SelectedSegment == "NEquity")
                {
                    SelectedScripCode = CommonFunctions.GetScripCode(SelectedScripId, Enumerations.Exchange.ZALVITRO, Enumerations.Segment.NEquity);
                    SelectedName = SharedMemories.MasterSharedMemory.objNseEquityMasterDictBaseZALVITRO[SelectedScripCode.Value].ScripName;
                }
                else if (SelectedSegment == ScripSegment.NDerivative.ToString())
                {
                    SelectedScripCode = CommonFunctions.GetScripCode(SelectedScripId, Enumerations.Exchange.ZALVITRO, Enumerations.Segment.NDerivative);
                    SelectedName = SharedMemories.MasterSharedMemory.objNseDerivativeMasterDictBaseZALVITRO[SelectedScripCode.Value].InstrumentName;
                }
            }
        }
        /// <summary>
        /// Maps an id to SelectedScripCodeNew through objScripMasterDictMap for every segment
        /// except EGR. An unknown id leaves the code unchanged, and a known id is only assigned
        /// when it differs from the current code. EGR instead resolves the id with GetScripCode
        /// under the Equity segment and assigns the result without the equality check.
        /// </summary>
        private static void OnChange_ScripId(string Id)
        {
            if (SelectedSegment != "EGR")
            {
                if (SharedMemories.MasterSharedMemory.objScripMasterDictMap.ContainsKey(Id))

                    if (SelectedScripCodeNew != SharedMemories.MasterSharedMemory.objScripMasterDictMap[Id])
                        SelectedScripCodeNew = SharedMemories.MasterSharedMemory.objScripMasterDictMap[Id];

            }
            else
            {
                SelectedScripCodeNew = CommonFunctions.GetScripCode(Id, Enumerations.Exchange.ZALVITRO, Enumerations.Segment.Equity);
            }

        }

        /// <summary>
        /// Works in the reverse direction to the string overload: it fills SelectedScripIdNew and
        /// SelectedName from objScripMasterDictAll, then rebuilds ExclusiveFlag and notifies
        /// listeners. Code must have a value, because Code.Value is read at the first lookup before
        /// any HasValue check. A code absent from objScripMasterDictAll leaves the id and name
        /// unchanged but still resets the flag and notifies.
        /// </summary>
        private static void OnChange_ScripCode(long? Code)
        {
            if (SharedMemories.MasterSharedMemory.objScripMasterDictAll.ContainsKey(Code.Value))
            {
                if (SelectedScripIdNew != SharedMemories.MasterSharedMemory.objScripMasterDictAll[Code.Value].ScripId)
                    SelectedScripIdNew = SharedMemories.MasterSharedMemory.objScripMasterDictAll[Code.Value].ScripId;

                if (SelectedName != SharedMemories.MasterSharedMemory.objScripMasterDictAll[Code.Value].ScripName)
                    SelectedName = SharedMemories.MasterSharedMemory.objScripMasterDictAll[Code.Value].ScripName;
            }

            // The flag is reset to empty when the code is not exclusive, so the flag of the
            // previously selected scrip does not carry over.
            if (SharedMemories.MasterSharedMemory.objExclusiveScripDataCollection != null && SharedMemories.MasterSharedMemory.objExclusiveScripDataCollection.ContainsKey(Code.Value))
                ExclusiveFlag = SharedMemories.MasterSharedMemory.objExclusiveScripDataCollection[Code.Value];
            else
                ExclusiveFlag = string.Empty;

            // A block-deal code appends to the exclusive text. For example, "ZALVITRO Exclusive"
            // becomes "ZALVITRO Exclusive / Block Deal", and an empty flag becomes just "Block Deal".
            // The key is the code cast to int.
            if (MainWindowVM.BlockDealScrip != null && MainWindowVM.BlockDealScrip.ContainsKey((int)Code.Value))
                if (String.IsNullOrEmpty(ExclusiveFlag))
                    ExclusiveFlag = "Block Deal";
                else
                    ExclusiveFlag += " / Block Deal";


            // Subscribers receive the raw long code, after the id, name and flag are already
            // updated.
            if (Code.HasValue && OnScripIDOrCodeChange != null)
                OnScripIDOrCodeChange(Code.Value);

            // The selection window call below runs only when IsInstTerminal is false.
            if (UtilityLoginDetails.GETInstance.IsInstTerminal)
            {
            }
            else
            {
                // The code is passed as its decimal string together with the name of the current
                // order entry value.
                if (MemoryManager.InvokeWindowOnScripCodeSelection != null)
                    MemoryManager.InvokeWindowOnScripCodeSelection(Convert.ToString(Code), UtilityOrderDetails.GETInstance.CurrentOrderEntry.ToString());
            }
        }

        /// <summary>
        /// Handles a change of SelectedScripCode. The exclusive flag is set first, so the id and
        /// name are only filled in after it. A null code gives an empty flag and is sent as an
        /// empty string.
        /// </summary>
        private static void OnChange_ScripCode()
        {

            // Both lookups check HasValue first, so unlike the overload a null code is accepted
            // here.
            if (SelectedScripCode.HasValue && SharedMemories.MasterSharedMemory.objExclusiveScripDataCollection != null && SharedMemories.MasterSharedMemory.objExclusiveScripDataCollection.ContainsKey(SelectedScripCode.Value))
                ExclusiveFlag = SharedMemories.MasterSharedMemory.objExclusiveScripDataCollection[SelectedScripCode.Value];
            else
                ExclusiveFlag = string.Empty;

            if (SelectedScripCode.HasValue && MainWindowVM.BlockDealScrip != null && MainWindowVM.BlockDealScrip.ContainsKey((int)SelectedScripCode.Value))
                if (String.IsNullOrEmpty(ExclusiveFlag))
                    ExclusiveFlag = "Block Deal";
                else
                    ExclusiveFlag += " / Block Deal";

            if (SelectedScripCode.HasValue)
            {
                // Each branch requires the segment match and a key in that segment's master. A
                // code missing from the master leaves the id and name untouched instead of
                // throwing, unlike the indexer lookups in OnChange_ScripId().
                if ((SelectedSegment == "Equity" || SelectedSegment == "Debt") && SharedMemories.MasterSharedMemory.objMastertxtDictBaseZALVITRO.ContainsKey(SelectedScripCode.Value))
                {
                    SelectedScripId = SharedMemories.MasterSharedMemory.objMastertxtDictBaseZALVITRO[SelectedScripCode.Value].ScripId;
                    SelectedName = SharedMemories.MasterSharedMemory.objMastertxtDictBaseZALVITRO[SelectedScripCode.Value].ScripName;
                }
                else if (SelectedSegment == "Derivative" && SharedMemories.MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO.ContainsKey(SelectedScripCode.Value))
                {
                    SelectedScripId = SharedMemories.MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO[SelectedScripCode.Value].ScripId;
                    SelectedName = SharedMemories.MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO[SelectedScripCode.Value].InstrumentName;
                }
                else if (SelectedSegment == "Currency" && SharedMemories.MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO.ContainsKey(SelectedScripCode.Value))
                {
                    SelectedScripId = SharedMemories.MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO[SelectedScripCode.Value].ScripId;
                    SelectedName = SharedMemories.MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO[SelectedScripCode.Value].InstrumentName;
                }
                else if (SelectedSegment == "Commodity" && SharedMemories.MasterSharedMemory.objMasterCommodityDictBaseZALVITRO.ContainsKey(SelectedScripCode.Value))
                {
                    // Commodity fills SelectedScripId from InstrumentLongName instead of a ScripId
                    // field.
                    SelectedScripId = SharedMemories.MasterSharedMemory.objMasterCommodityDictBaseZALVITRO[SelectedScripCode.Value].InstrumentLongName;
                    SelectedName = SharedMemories.MasterSharedMemory.objMasterCommodityDictBaseZALVITRO[SelectedScripCode.Value].ScripDesc;
                }
                else if (SelectedSegment == "EGR" && SharedMemories.MasterSharedMemory.objEGRMasterDictBaseZALVITRO.ContainsKey(SelectedScripCode.Value))
                {
                    SelectedScripId = SharedMemories.MasterSharedMemory.objEGRMasterDictBaseZALVITRO[SelectedScripCode.Value].ScripId;
                    SelectedName = SharedMemories.MasterSharedMemory.objEGRMasterDictBaseZALVITRO[SelectedScripCode.Value].ScripName;
                }
                else if (SelectedSegment == "NEquity" && SharedMemories.MasterSharedMemory.objNseEquityMasterDictBaseZALVITRO.ContainsKey(SelectedScripCode.Value))
                {
                    SelectedScripId = SharedMemories.MasterSharedMemory.objNseEquityMasterDictBaseZALVITRO[SelectedScripCode.Value].ScripId;
                    SelectedName = SharedMemories.MasterSharedMemory.objNseEquityMasterDictBaseZALVITRO[SelectedScripCode.Value].ScripName;
                }
                else if (SelectedSegment == ScripSegment.NDerivative.ToString() && SharedMemories.MasterSharedMemory.objNseDerivativeMasterDictBaseZALVITRO.ContainsKey(SelectedScripCode.Value))
                {
                    // For NDerivative the id is the contract's ContractInternalTokenID, turned
                    // into a string.
                    SelectedScripId = SharedMemories.MasterSharedMemory.objNseDerivativeMasterDictBaseZALVITRO[SelectedScripCode.Value].ContractInternalTokenID.ToString();
                    SelectedName = SharedMemories.MasterSharedMemory.objNseDerivativeMasterDictBaseZALVITRO[SelectedScripCode.Value].InstrumentName;
                }
            }


            if (SelectedScripCode.HasValue && OnScripIDOrCodeChange != null)
                OnScripIDOrCodeChange(SelectedScripCode.Value);

            // Unlike the overload, this call is made regardless of IsInstTerminal.
            if (MemoryManager.InvokeWindowOnScripCodeSelection != null)
                MemoryManager.InvokeWindowOnScripCodeSelection(Convert.ToString(SelectedScripCode), UtilityOrderDetails.GETInstance.CurrentOrderEntry.ToString());
        }

        #endregion Method
    }
}
