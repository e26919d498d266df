/*
 * Applies exchange replies for other-terminal orders and other-terminal positions to the shared
 * in-memory instruction state. Both response handlers read a pending record held in MemoryManager:
 * a dictionary keyed by split instruction ID for orders, and a single position object for
 * positions. When the reply code is zero, they copy its values into MainWindowVM's
 * InstructionMemory, OtherTerminalInstructionMemory and OtherTerminalPositionDictionary. The order
 * handler moves quantity between an instruction's pending and other-terminal amounts by the
 * record's A/U/D flag, and the position handler moves traded quantity and recomputes average
 * prices. Each handler then fires its collection callback, resets its screen, sets reply text and
 * logs the record to the common messaging window.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Controller;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View.OtherTerminal;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.OtherTerminal;
using System;
using System.Linq;
using System.Windows;

namespace CommonFrontEnd.Processor.INST
{
    public partial class INSTAuthenticationProcessor : BaseRequest
    {
        /// <summary>
        /// Runs once per order reply. A null reply is ignored. Any non-null reply re-enables the
        /// other-terminal screen first, but only a zero ReplyCode changes any memory or reply text;
        /// a non-zero code leaves everything else untouched.
        /// </summary>
        public static void OtherTerminalOrderResponse(EOtherTerminalOrderResponse eOtherTerminalOrderResponse)
        {
            if (eOtherTerminalOrderResponse!=null)
            {
                OtherTerminalVM.GetInstance.isEnableOtherTerminalScreen = true;
                if (eOtherTerminalOrderResponse.ReplyCode == 0)
                {
                    MainInstructionModel objOtherTerminalModel = new MainInstructionModel();
                    int uniqueID = eOtherTerminalOrderResponse.SplitInstructionID;
                    // Position entries are keyed as "<split instruction ID>_<identifier>", so this
                    // builds the key of the first position of the instruction; for ID 42 it is
                    // "42_1". It decides below whether position rows need updating.
                    string dictionaryKey = uniqueID + "_" + 1;
                    // Set when the incoming market volume differs from the stored one; only then
                    // is the new volume pushed into every position row of the instruction.
                    bool isPositionShowRequired = false;

                    try
                    {
                        // The pending record for this instruction is looked up by the split
                        // instruction ID carried in the reply.
                        if (MemoryManager.DummyOrderOtherTerminalDictionary.ContainsKey(uniqueID))
                        {
                            // When the ID is not in the dummy dictionary, this object is set to
                            // null in the else branch, so the block below is skipped.
                            MemoryManager.DummyOrderOtherTerminalDictionary.TryGetValue(uniqueID, out objOtherTerminalModel);
                        }
                        else
                        {
                            // MessageBox.Show is modal, so handling of this reply waits until the
                            // user closes the box.
                            MessageBox.Show("Instruction Id not found in dummy order memory" + uniqueID);
                            objOtherTerminalModel = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Failures during the lookup are only logged, with -1 as the second
                        // argument.
                        ExceptionUtility.LogError(ex, -1);
                    }
                    finally
                    {
                    }

                    // Because the object is a reference type taken from the dummy dictionary,
                    // later edits to it, such as InstructionStatusDescription, are seen when the
                    // same dictionary entry is logged at the end.
                    if (objOtherTerminalModel != null)
                    {
                        // Nothing is applied unless the parent instruction is in
                        // InstructionMemory; otherwise control goes straight to the message-window
                        // log below.
                        if (MainWindowVM.GetInstance.InstructionMemory.ContainsKey(uniqueID))
                        {
                            // The timestamps go on the dummy record. Its display form uses
                            // "HH:mm:ss", a 24-hour clock, for example 14:05:09.
                            MemoryManager.DummyOrderOtherTerminalDictionary[uniqueID].LastUpdated = eOtherTerminalOrderResponse.InstructionTimeStamp;
                            MemoryManager.DummyOrderOtherTerminalDictionary[uniqueID].LastUpdateInDateTimeFormat = Convert.ToDateTime(eOtherTerminalOrderResponse.InstructionTimeStamp).ToString("HH:mm:ss");

                            // Add: the assigned quantity moves from the instruction's pending
                            // amount to its other-terminal amount. With pending 1000 and Quantity
                            // "300", OtherTerminalQuantity becomes 300 and pending becomes 700.
                            if (objOtherTerminalModel.AUDFlag == "A")
                            {
                                // OtherTerminalQuantity is overwritten, not added to, while
                                // PendingQuantity is reduced by the same amount on the next line.
                                MainWindowVM.GetInstance.InstructionMemory[uniqueID].OtherTerminalQuantity = Convert.ToInt64(objOtherTerminalModel.Quantity);
                                MainWindowVM.GetInstance.InstructionMemory[uniqueID].PendingQuantity -= Convert.ToInt64(objOtherTerminalModel.Quantity);

                                // The comparison must come before the overwrite on the next line,
                                // or the change could never be seen.
                                if (MainWindowVM.GetInstance.InstructionMemory[uniqueID].OTMktVolumel != objOtherTerminalModel.OTMktVolumel)
                                    isPositionShowRequired = true;

                                MainWindowVM.GetInstance.InstructionMemory[uniqueID].OTMktVolumel = objOtherTerminalModel.OTMktVolumel;
                                MainWindowVM.GetInstance.InstructionMemory[uniqueID].DGOTMktVolumes = Convert.ToString(objOtherTerminalModel.OTMktVolumel);

                                if (MemoryManager.DummyOrderOtherTerminalDictionary != null)
                                {
                                    if (MemoryManager.DummyOrderOtherTerminalDictionary.ContainsKey(uniqueID))
                                    {
                                        {
                                            // The record is added to the other-terminal memory
                                            // only once, so a repeated add reply for the same ID
                                            // keeps the first entry.
                                            if (!MainWindowVM.GetInstance.OtherTerminalInstructionMemory.ContainsKey(uniqueID))
                                                MainWindowVM.GetInstance.OtherTerminalInstructionMemory.Add(uniqueID, MemoryManager.DummyOrderOtherTerminalDictionary[objOtherTerminalModel.SplitInstructionID]);
                                        }
                                    }
                                    // The collection callback runs only when one is set; it
                                    // receives the dummy record for this split instruction ID.
                                    if (objAddOrUpdateOTCollection != null)
                                    {
                                        objAddOrUpdateOTCollection(MemoryManager.DummyOrderOtherTerminalDictionary[objOtherTerminalModel.SplitInstructionID]);
                                    }
                                }

                                OtherTerminalVM.GetInstance.ClearForm();
                                OtherTerminalVM.GetInstance.TxtReply = "Quantity assigned successfully.";
                            }
                            else if (objOtherTerminalModel.AUDFlag == "U")
                            {
                                if (MemoryManager.DummyOrderOtherTerminalDictionary != null)
                                {
                                    if (MemoryManager.DummyOrderOtherTerminalDictionary.ContainsKey(uniqueID))
                                    {
                                        if (MainWindowVM.GetInstance.OtherTerminalInstructionMemory.ContainsKey(uniqueID))
                                        {
                                            MainWindowVM.GetInstance.OtherTerminalInstructionMemory[uniqueID].Quantity = objOtherTerminalModel.Quantity;
                                            MainWindowVM.GetInstance.OtherTerminalInstructionMemory[uniqueID].PendingQuantity = Convert.ToInt64(objOtherTerminalModel.Quantity) - MainWindowVM.GetInstance.OtherTerminalInstructionMemory[uniqueID].TradedQuantity;
                                            MainWindowVM.GetInstance.OtherTerminalInstructionMemory[uniqueID].AUDFlag = objOtherTerminalModel.AUDFlag;
                                            MainWindowVM.GetInstance.OtherTerminalInstructionMemory[uniqueID].TerminalName = objOtherTerminalModel.TerminalName;

                                            // Unlike the add branch, the timestamps here go on the
                                            // other-terminal memory record.
                                            MainWindowVM.GetInstance.OtherTerminalInstructionMemory[uniqueID].LastUpdated =  eOtherTerminalOrderResponse.InstructionTimeStamp;
                                            MainWindowVM.GetInstance.OtherTerminalInstructionMemory[uniqueID].LastUpdateInDateTimeFormat = Convert.ToDateTime(eOtherTerminalOrderResponse.InstructionTimeStamp).ToString("HH:mm:ss");

                                            if (MainWindowVM.GetInstance.OtherTerminalInstructionMemory[uniqueID].OTMktVolumel != objOtherTerminalModel.OTMktVolumel)
                                                isPositionShowRequired = true;
                                            MainWindowVM.GetInstance.OtherTerminalInstructionMemory[uniqueID].OTMktVolumel = objOtherTerminalModel.OTMktVolumel;
                                            MainWindowVM.GetInstance.OtherTerminalInstructionMemory[uniqueID].DGOTMktVolumes = Convert.ToString(objOtherTerminalModel.OTMktVolumel);

                                            // The status text is set on the dummy record, and that
                                            // record is what the message-window log below
                                            // receives.
                                            objOtherTerminalModel.InstructionStatusDescription = "Update";
                                            


                                        }
                                    }
                                     // For updates the reply text and form reset happen only when
                                     // the callback is set.
                                     if (objAddOrUpdateOTCollection != null)
                                    {
                                        objAddOrUpdateOTCollection(MainWindowVM.GetInstance.OtherTerminalInstructionMemory[uniqueID]);
                                        OtherTerminalVM.GetInstance.ClearForm();
                                        OtherTerminalVM.GetInstance.TxtReply = "Other terminal order updated successfully."; 
                                    }
                                }
                                // This runs after the block above, so it reads the pending amount
                                // just recomputed there; 380 in the earlier example becomes the
                                // instruction's OtherTerminalQuantity.
                                MainWindowVM.GetInstance.InstructionMemory[uniqueID].OtherTerminalQuantity = MainWindowVM.GetInstance.OtherTerminalInstructionMemory[uniqueID].PendingQuantity;
                                // The instruction's pending amount drops by
                                // SplitIncreamentalQuantity; with pending 700 and an incremental
                                // quantity of 200 it becomes 500.
                                MainWindowVM.GetInstance.InstructionMemory[uniqueID].PendingQuantity -= objOtherTerminalModel.SplitIncreamentalQuantity;
                            }
                            else if (objOtherTerminalModel.AUDFlag == "D")
                            {
                                MainWindowVM.GetInstance.InstructionMemory[uniqueID].OtherTerminalQuantity = Convert.ToInt64(MainWindowVM.GetInstance.InstructionMemory[uniqueID].OtherTerminalQuantity) - objOtherTerminalModel.DeletedQuantity;
                                MainWindowVM.GetInstance.InstructionMemory[uniqueID].PendingQuantity += objOtherTerminalModel.DeletedQuantity;
                                if (MemoryManager.DummyOrderOtherTerminalDictionary != null)
                                {
                                    if (MemoryManager.DummyOrderOtherTerminalDictionary.ContainsKey(uniqueID))
                                    {
                                        if (MainWindowVM.GetInstance.OtherTerminalInstructionMemory.ContainsKey(uniqueID))
                                        {
                                            MainWindowVM.GetInstance.OtherTerminalInstructionMemory[uniqueID].Quantity = objOtherTerminalModel.Quantity.ToString();
                                            // After a delete, the other-terminal record keeps no
                                            // pending amount.
                                            MainWindowVM.GetInstance.OtherTerminalInstructionMemory[uniqueID].PendingQuantity = 0;
                                            MainWindowVM.GetInstance.OtherTerminalInstructionMemory[uniqueID].DeletedQuantity = objOtherTerminalModel.DeletedQuantity;
                                            MainWindowVM.GetInstance.OtherTerminalInstructionMemory[uniqueID].AUDFlag = objOtherTerminalModel.AUDFlag;


                                            if (MainWindowVM.GetInstance.OtherTerminalInstructionMemory[uniqueID].OTMktVolumel != objOtherTerminalModel.OTMktVolumel)
                                                isPositionShowRequired = true;
                                            MainWindowVM.GetInstance.OtherTerminalInstructionMemory[uniqueID].OTMktVolumel = objOtherTerminalModel.OTMktVolumel;
                                            MainWindowVM.GetInstance.OtherTerminalInstructionMemory[uniqueID].DGOTMktVolumes = Convert.ToString(objOtherTerminalModel.OTMktVolumel);

                                            objOtherTerminalModel.InstructionStatusDescription = "Delete";

                                        }
                                    }
                                    // As with updates, the delete reply text and form reset depend
                                    // on the callback being set.
                                    if (objAddOrUpdateOTCollection != null)
                                    {
                                        objAddOrUpdateOTCollection(MainWindowVM.GetInstance.OtherTerminalInstructionMemory[objOtherTerminalModel.SplitInstructionID]);
                                        OtherTerminalVM.GetInstance.ClearForm();
                                        OtherTerminalVM.GetInstance.TxtReply = "Other terminal order deleted successfully.";
                                    }
                                }
                                
                            }
                            else
                            {
                                // Reached for a flag other than A, U or D: the form is cleared and
                                // a generic reply shown, with no quantity changes.
                                OtherTerminalVM.GetInstance.ClearForm();
                                if(objOtherTerminalModel.AUDFlag == "A")
                                {
                                    OtherTerminalVM.GetInstance.TxtReply = "Order added in Other Terminal.";
                                }
                                else
                                {
                                    OtherTerminalVM.GetInstance.TxtReply = "Order updated in Other Terminal.";
                                }
                            }

                            // Position rows are touched only if the instruction's first position
                            // entry exists. Both memory records are then flagged as having
                            // positions.
                            if (MainWindowVM.GetInstance.OtherTerminalPositionDictionary.ContainsKey(dictionaryKey))
                            {
                                MainWindowVM.GetInstance.OtherTerminalInstructionMemory[uniqueID].IsOTPositionAvailable = true;
                                MainWindowVM.GetInstance.InstructionMemory[uniqueID].IsOTPositionAvailable = true;

                                // The position screen's selection is dropped when it refers to
                                // this instruction.
                                if (OtherTerminalPositionVM.GetInstance.SelectedInstitutionInstruction != null && OtherTerminalPositionVM.GetInstance.SelectedInstitutionInstruction.SplitInstructionID == uniqueID)
                                    OtherTerminalPositionVM.GetInstance.SelectedInstitutionInstruction = null;

                                if(isPositionShowRequired)
                                {
                                    // GetOTPositionUniqueID returns the identifier bound stored by
                                    // the position handler. The loop visits identifiers 1 to
                                    // maxIdentifier − 1, so a value of 4 updates keys "42_1",
                                    // "42_2" and "42_3".
                                    int maxIdentifier = CommonFunctions.GetOTPositionUniqueID(uniqueID);
                                    string mktVol = Convert.ToString(objOtherTerminalModel.OTMktVolumel);
                                    for (int i = 1; i < maxIdentifier; i++)
                                    {
                                        // The key is rebuilt for each identifier, replacing the
                                        // "_1" key used by the check above.
                                        dictionaryKey = uniqueID + "_" + i;

                                        // The displayed position list is updated only where a row
                                        // with this instruction and identifier is present.
                                        if (OtherTerminalPositionVM.GetInstance.InstitutionInstructionPositionList.Any(x => x.SplitInstructionID == uniqueID && x.UniqueIdentifierID == i))
                                        {
                                            int index = OtherTerminalPositionVM.GetInstance.InstitutionInstructionPositionList.IndexOf(OtherTerminalPositionVM.GetInstance.InstitutionInstructionPositionList.FirstOrDefault(x => x.SplitInstructionID == uniqueID && x.UniqueIdentifierID == i));
                                            OtherTerminalPositionVM.GetInstance.InstitutionInstructionPositionList[index].OTMktVoll = objOtherTerminalModel.OTMktVolumel;
                                            OtherTerminalPositionVM.GetInstance.InstitutionInstructionPositionList[index].DGOTMktVols = mktVol;
                                        }

                                        // The position dictionary entry is indexed by key directly
                                        // for every identifier in the loop range.
                                        MainWindowVM.GetInstance.OtherTerminalPositionDictionary[dictionaryKey].OTMktVoll = objOtherTerminalModel.OTMktVolumel;
                                        MainWindowVM.GetInstance.OtherTerminalPositionDictionary[dictionaryKey].DGOTMktVols = mktVol;
                                    }
                                }
                            }
                        }

                        // The dummy record is logged with "Res" and "4037" whenever it was found,
                        // including when InstructionMemory lacked the instruction and no changes
                        // were applied.
                        CommonMessagingWindowVM.CMWOtherTerminal(MemoryManager.DummyOrderOtherTerminalDictionary[objOtherTerminalModel.SplitInstructionID], "Res", "4037");
                    }
                }
            }
        }

        /*Other Terminal Position Module starts*/

        internal static void OtherTerminalPositionRequest(EOtherTerminalPositionRequest objEOtherTerminalPositionRequest)
        {

            // Only forwards the request to the sender controller; no local state is changed when
            // the request is sent.
            SenderController.GetInstance.CheckAvailableMemory(objEOtherTerminalPositionRequest);
        }

        /// <summary>
        /// Runs once per position reply. A null reply is ignored, and any non-null reply re-enables
        /// the position screen. The values applied come from MemoryManager's dummy position object,
        /// not from the reply; the reply supplies the ID, reply code and timestamp.
        /// </summary>
        public static void OtherTerminalPositionResponse(EOtherTerminalPositionResponse objEOtherTerminalPositionResponse)
        {
            if (objEOtherTerminalPositionResponse != null)
            {
                int instructionID = 0;
                string dictionaryKey = string.Empty;

                OtherTerminalPositionVM.GetInstance.IsEnableScreen = true;

                if (objEOtherTerminalPositionResponse.ReplyCode == 0)
                {
                    instructionID = objEOtherTerminalPositionResponse.SplitInstructionID;
                    // The key joins the split instruction ID with the dummy position's identifier;
                    // ID 42 with identifier 3 gives "42_3".
                    dictionaryKey = instructionID + "_" + MemoryManager.DummyOtherTerminalPositionDictionary.UniqueIdentifierID;

                    // This stores the identifier that the order handler later reads with
                    // GetOTPositionUniqueID to bound its loop over position keys.
                    CommonFunctions.SetOTPositionUniqueID(instructionID, MemoryManager.DummyOtherTerminalPositionDictionary.UniqueIdentifierID);

                    // These two lines index both memories directly by the instruction ID.
                    MainWindowVM.GetInstance.OtherTerminalInstructionMemory[instructionID].IsOTPositionAvailable = true;
                    MainWindowVM.GetInstance.InstructionMemory[instructionID].IsOTPositionAvailable = true;

                    // An existing entry gets its fields copied one by one from the dummy position.
                    // A new key stores the dummy position object itself.
                    if (MainWindowVM.GetInstance.OtherTerminalPositionDictionary.ContainsKey(dictionaryKey))
                    {
                        MainWindowVM.GetInstance.OtherTerminalPositionDictionary[dictionaryKey].OtherTerminalTradedQuantity = MemoryManager.DummyOtherTerminalPositionDictionary.OtherTerminalTradedQuantity;
                        MainWindowVM.GetInstance.OtherTerminalPositionDictionary[dictionaryKey].OtherTerminalAvgPrice = MemoryManager.DummyOtherTerminalPositionDictionary.OtherTerminalAvgPrice;
                        MainWindowVM.GetInstance.OtherTerminalPositionDictionary[dictionaryKey].OtherTerminalAvgPriceInPaise = MemoryManager.DummyOtherTerminalPositionDictionary.OtherTerminalAvgPriceInPaise;
                        MainWindowVM.GetInstance.OtherTerminalPositionDictionary[dictionaryKey].AvgValue = MemoryManager.DummyOtherTerminalPositionDictionary.AvgValue;
                        MainWindowVM.GetInstance.OtherTerminalPositionDictionary[dictionaryKey].IncrAvgValuestr = MemoryManager.DummyOtherTerminalPositionDictionary.IncrAvgValuestr;
                        MainWindowVM.GetInstance.OtherTerminalPositionDictionary[dictionaryKey].GeneratedFrom = MemoryManager.DummyOtherTerminalPositionDictionary.GeneratedFrom;
                        MainWindowVM.GetInstance.OtherTerminalPositionDictionary[dictionaryKey].OTFiller = MemoryManager.DummyOtherTerminalPositionDictionary.OTFiller;
                    }
                    else
                    {
                        MainWindowVM.GetInstance.OtherTerminalPositionDictionary.Add(dictionaryKey, MemoryManager.DummyOtherTerminalPositionDictionary);
                    }
                    // The steps from here on run for both new and existing entries.
                    MainWindowVM.GetInstance.OtherTerminalPositionDictionary[dictionaryKey].LastUpdated = objEOtherTerminalPositionResponse.InstructionTimeStamp;
                    MainWindowVM.GetInstance.OtherTerminalPositionDictionary[dictionaryKey].LastUpdateInDateTimeFormat = Convert.ToDateTime(objEOtherTerminalPositionResponse.InstructionTimeStamp).ToString("HH:mm:ss");

                    MainWindowVM.GetInstance.OtherTerminalPositionDictionary[dictionaryKey].DG_CuTrdQty = MemoryManager.DummyOtherTerminalPositionDictionary.DG_CuTrdQty;
                    MainWindowVM.GetInstance.OtherTerminalPositionDictionary[dictionaryKey].OTMktVoll = MemoryManager.DummyOtherTerminalPositionDictionary.OTMktVoll;
                    MainWindowVM.GetInstance.OtherTerminalPositionDictionary[dictionaryKey].OTPMktVoll = MemoryManager.DummyOtherTerminalPositionDictionary.OTPMktVoll;
                    MainWindowVM.GetInstance.OtherTerminalPositionDictionary[dictionaryKey].IncrMktVoll = MemoryManager.DummyOtherTerminalPositionDictionary.IncrMktVoll;
                    // The string copies are built from the numeric volumes set just above, so this
                    // order must be kept.
                    MainWindowVM.GetInstance.OtherTerminalPositionDictionary[dictionaryKey].DGOTMktVols = System.Convert.ToString(MainWindowVM.GetInstance.OtherTerminalPositionDictionary[dictionaryKey].OTMktVoll);
                    MainWindowVM.GetInstance.OtherTerminalPositionDictionary[dictionaryKey].DGOTPMktVols = System.Convert.ToString(MainWindowVM.GetInstance.OtherTerminalPositionDictionary[dictionaryKey].OTPMktVoll);
                    MainWindowVM.GetInstance.OtherTerminalPositionDictionary[dictionaryKey].DGIncrMktVols = System.Convert.ToString(MainWindowVM.GetInstance.OtherTerminalPositionDictionary[dictionaryKey].IncrMktVoll);

                    // The percentage is computed from the stored market volumes and traded
                    // quantity, so it must follow the copies above.
                    MainWindowVM.GetInstance.OtherTerminalPositionDictionary[dictionaryKey].PercentMktVols = CommonFunctions.CalculatePercentMktVol(MainWindowVM.GetInstance.OtherTerminalPositionDictionary[dictionaryKey].OTPMktVoll, MainWindowVM.GetInstance.OtherTerminalPositionDictionary[dictionaryKey].OtherTerminalTradedQuantity, MainWindowVM.GetInstance.OtherTerminalPositionDictionary[dictionaryKey].IncrMktVoll);
                    if (MainWindowVM.GetInstance.OtherTerminalInstructionMemory.ContainsKey(instructionID))
                    {

                        // Add credits the full traded quantity of the position, while an update
                        // credits only IncreamentalQuantity. With pending 500, an add of 200 gives
                        // traded 200 and pending 300; a later update with 50 gives traded 250 and
                        // pending 250.
                        if (MemoryManager.DummyOtherTerminalPositionDictionary.AUDFlag == "A")
                        {
                            MainWindowVM.GetInstance.OtherTerminalInstructionMemory[instructionID].TradedQuantity += MemoryManager.DummyOtherTerminalPositionDictionary.OtherTerminalTradedQuantity;
                            MainWindowVM.GetInstance.OtherTerminalInstructionMemory[instructionID].PendingQuantity -= MemoryManager.DummyOtherTerminalPositionDictionary.OtherTerminalTradedQuantity;

                            // TotalTradedValue accumulates AvgValue on add, or IncrementalAvgValue
                            // on update. AvgPrice is then derived from that total and the traded
                            // quantity, and shown with 4 decimal places.
                            MainWindowVM.GetInstance.OtherTerminalInstructionMemory[instructionID].TotalTradedValue += MemoryManager.DummyOtherTerminalPositionDictionary.AvgValue;
                            MainWindowVM.GetInstance.OtherTerminalInstructionMemory[instructionID].AvgPrice = CommonFunctions.GetTotalAvgPrice(MainWindowVM.GetInstance.OtherTerminalInstructionMemory[instructionID].TotalTradedValue,
                                  MainWindowVM.GetInstance.OtherTerminalInstructionMemory[instructionID].TradedQuantity);
                            MainWindowVM.GetInstance.OtherTerminalInstructionMemory[instructionID].AvgPriceInString = CommonFunctions.GetValueInDecimal(MainWindowVM.GetInstance.OtherTerminalInstructionMemory[instructionID].AvgPrice, 4);
                        }
                        else
                        {
                            MainWindowVM.GetInstance.OtherTerminalInstructionMemory[instructionID].TradedQuantity += MemoryManager.DummyOtherTerminalPositionDictionary.IncreamentalQuantity;
                            MainWindowVM.GetInstance.OtherTerminalInstructionMemory[instructionID].PendingQuantity -= MemoryManager.DummyOtherTerminalPositionDictionary.IncreamentalQuantity;
                            MainWindowVM.GetInstance.OtherTerminalInstructionMemory[instructionID].TotalTradedValue += MemoryManager.DummyOtherTerminalPositionDictionary.IncrementalAvgValue;
                            MainWindowVM.GetInstance.OtherTerminalInstructionMemory[instructionID].AvgPrice = CommonFunctions.GetTotalAvgPrice(MainWindowVM.GetInstance.OtherTerminalInstructionMemory[instructionID].TotalTradedValue,
                                   MainWindowVM.GetInstance.OtherTerminalInstructionMemory[instructionID].TradedQuantity);
                            MainWindowVM.GetInstance.OtherTerminalInstructionMemory[instructionID].AvgPriceInString = CommonFunctions.GetValueInDecimal(MainWindowVM.GetInstance.OtherTerminalInstructionMemory[instructionID].AvgPrice, 4);
                        }
                        MainWindowVM.GetInstance.OtherTerminalInstructionMemory[instructionID].OTMktVolumel = MemoryManager.DummyOtherTerminalPositionDictionary.OTMktVoll;
                        MainWindowVM.GetInstance.OtherTerminalInstructionMemory[instructionID].DGOTMktVolumes = System.Convert.ToString(MemoryManager.DummyOtherTerminalPositionDictionary.OTMktVoll);
                    }

                    // On the parent instruction, the traded amount moves from
                    // OtherTerminalQuantity to TradedQuantity. With OtherTerminalQuantity 300 and
                    // a 200 add, it becomes 100 and TradedQuantity rises by 200.
                    if (MainWindowVM.GetInstance.InstructionMemory.ContainsKey(instructionID))
                    {
                        if (MemoryManager.DummyOtherTerminalPositionDictionary.AUDFlag == "A")
                        {
                            MainWindowVM.GetInstance.InstructionMemory[instructionID].OtherTerminalQuantity -= MemoryManager.DummyOtherTerminalPositionDictionary.OtherTerminalTradedQuantity;
                            MainWindowVM.GetInstance.InstructionMemory[instructionID].TradedQuantity += MemoryManager.DummyOtherTerminalPositionDictionary.OtherTerminalTradedQuantity;

                            // The instruction's average price is recomputed from the whole
                            // instruction record rather than from a running total here.
                            MainWindowVM.GetInstance.InstructionMemory[instructionID].AvgPrice = CommonFunctions.GetTotalAvgPriceofInstruction(MainWindowVM.GetInstance.InstructionMemory[instructionID]);
                            MainWindowVM.GetInstance.InstructionMemory[instructionID].AvgPriceInString = CommonFunctions.GetValueInDecimal(MainWindowVM.GetInstance.InstructionMemory[instructionID].AvgPrice, 4);
                        }
                        else
                        {
                            MainWindowVM.GetInstance.InstructionMemory[instructionID].OtherTerminalQuantity -= MemoryManager.DummyOtherTerminalPositionDictionary.IncreamentalQuantity;
                            MainWindowVM.GetInstance.InstructionMemory[instructionID].TradedQuantity += MemoryManager.DummyOtherTerminalPositionDictionary.IncreamentalQuantity;

                            MainWindowVM.GetInstance.InstructionMemory[instructionID].AvgPrice = CommonFunctions.GetTotalAvgPriceofInstruction(MainWindowVM.GetInstance.InstructionMemory[instructionID]);
                            MainWindowVM.GetInstance.InstructionMemory[instructionID].AvgPriceInString = CommonFunctions.GetValueInDecimal(MainWindowVM.GetInstance.InstructionMemory[instructionID].AvgPrice, 4);
                        }
                        MainWindowVM.GetInstance.InstructionMemory[instructionID].OTMktVolumel = MemoryManager.DummyOtherTerminalPositionDictionary.OTMktVoll;
                        MainWindowVM.GetInstance.InstructionMemory[instructionID].DGOTMktVolumes = System.Convert.ToString(MemoryManager.DummyOtherTerminalPositionDictionary.OTMktVoll);

                        // The status is recomputed after the quantities above are final.
                        CommonFunctions.UpdateInstructionStatus(instructionID);
                    }

                    // The callback, when set, receives the stored dictionary entry for this key.
                    if(objAddOrUpdateOTPositionCollection != null)
                    {
                        objAddOrUpdateOTPositionCollection(MainWindowVM.GetInstance.OtherTerminalPositionDictionary[dictionaryKey]);
                    }

                    // Only the first open OtherTerminalPosition window, if any, has its grid
                    // selection cleared.
                    OtherTerminalPosition otpWindow = Application.Current.Windows.OfType<OtherTerminalPosition>().FirstOrDefault();
                    if(otpWindow != null)
                    {
                        otpWindow.DataGridInstruction.UnselectAll();
                    }

                    // Reply text depends on the dummy position's AUDFlag: "A" reads as added, and
                    // any other flag reads as updated.
                    if (MemoryManager.DummyOtherTerminalPositionDictionary.AUDFlag == "A")
                        OtherTerminalPositionVM.GetInstance.txtReply = "Other terminal Position added successfully.";
                    else
                        OtherTerminalPositionVM.GetInstance.txtReply = "Other terminal Position updated successfully.";

                }
                else
                {
                    // A non-zero reply changes no memory; only the error text is set, chosen by
                    // the same flag.
                    if (MemoryManager.DummyOtherTerminalPositionDictionary.AUDFlag == "A") OtherTerminalPositionVM.GetInstance.txtReply = "Error during Add Other terminal Position";
                    else OtherTerminalPositionVM.GetInstance.txtReply = "Error during Update Other terminal Position";
                }

                // The form is cleared for both successful and failed replies.
                OtherTerminalPositionVM.GetInstance.ClearForm();

                // instructionID stays 0 when the reply failed, so in that case only a selected
                // record with split instruction ID 0 would match.
                if (OtherTerminalVM.GetInstance.SelectedOtherTerminalRecord != null && OtherTerminalVM.GetInstance.SelectedOtherTerminalRecord.SplitInstructionID == instructionID)
                    OtherTerminalVM.GetInstance.SelectedOtherTerminalRecord = null;

                // The dummy position is logged with "Res" and "4038" for both outcomes.
                CommonMessagingWindowVM.CMWOtherTerminalPosition(MemoryManager.DummyOtherTerminalPositionDictionary, "Res", "4038");
            }
        }
    }
}
