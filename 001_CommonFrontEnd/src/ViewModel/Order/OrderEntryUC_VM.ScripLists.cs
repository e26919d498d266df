/*
 * Builds the scrip lists that the order-entry and best-five screens pick from, fills the segment
 * drop-downs and switches panel visibility by segment. Every list is rebuilt from the ZALVITRO
 * master dictionary. Instrument types D and C go to debt. In FillListData only type E counts as
 * equity, while in the other two builders every non-debt type does. The builders also drop blocked
 * groups and, when that switch is on, the 400000 and 600000 code ranges.
 * BlockUnBlockGroupForBestFive clears the lists instead of creating them, so FillListData or
 * FillEqutyDebtData must have created them first. The selected scrip and segment values, the
 * typed-digit buffer and the visibility strings are all shared state that HideShowControls and
 * EqFiveLachCalculatorCheck read and change.
 */
using CommonFrontEnd.Model.Order;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.IO.IsolatedStorage;
using System.Windows.Input;
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using System;
using System.Collections.Concurrent;
using CommonFrontEnd.View;
using static CommonFrontEnd.Common.Enumerations;
using CommonFrontEnd.SharedMemories;
using Timer = System.Timers.Timer;
using Scrip_Code_ID = CommonFrontEnd.Model.Order.OrderModel.Scrip_Code_ID;
using ScripSegment = CommonFrontEnd.Common.Enumerations.Order.ScripSegment;

namespace CommonFrontEnd.ViewModel.Order
{
    public partial class OrderEntryUC_VM : INotifyPropertyChanged
    {

        /// <summary>
        /// Keeps the debt name and id in step with the selected debt scrip code by reading both
        /// from the master entry for that code.
        /// </summary>
        private static void OnChangeOfScripCodeDebt()
        {

            // When flag is false, this call skips the lookup and only sets flag back to true, so
            // the name and id are not refreshed for that one code change.
            if (flag)
            {
                changeScripId = false;
                
                // The indexer throws if the selected code has no entry in the ZALVITRO master
                // dictionary.
                if (SelectedScripCodeDebt != null)
                {
                    SelectedNameDebt = SharedMemories.MasterSharedMemory.objMastertxtDictBaseZALVITRO[(long)SelectedScripCodeDebt].ScripName;
                    SelectedScripIdDebt = SharedMemories.MasterSharedMemory.objMastertxtDictBaseZALVITRO[(long)SelectedScripCodeDebt].ScripId;
                }
                else
                {
                    // With no code selected, the name becomes empty and the id null rather than
                    // keeping the previous scrip's values.
                    SelectedNameDebt = string.Empty;
                    SelectedScripIdDebt = null;

                }
            }
            // Set on every call, so a single cleared flag suppresses only the next refresh.
            flag = true;
        }
        /// <summary>
        /// Function to check whether text is 
        /// numeric or not.
        /// </summary>
        private bool CheckIfNumber(string text)
        {
            // Int32.TryParse with default styles, so "7" gives true, while "x", an empty string
            // and null give false.
            int i = 0;
            return Int32.TryParse(text, out i);
        }


        private void ControlleEnabllity()
        {
            // Held as the text "False" rather than a bool.
            corpEnability = "False";
        }

        /// <summary>
        /// Creates fresh debt and equity lists and fills them in two passes over the master. Each
        /// pass then makes its first entry the default selection.
        /// </summary>
        private void FillListData()
        {

            #region code for debt 
            ScripDebtDetails = new List<Scrip_Code_ID>();
           
             ScripCodeDebtLst = new List<Scrip_Code_ID>();
           
            ScripIdEqtList = new List<string>();
            ScripIdDebtList = new List<string>();
            ScripCodeEqtList = new List<long>();
            ScripCodeDebtList = new List<long>();
            // Debt covers instrument types D and C. Entries are read in ScripId order, so the
            // default selection below is the lowest id. This pass does not check blocked groups or
            // code ranges.
            foreach (var pair in MasterSharedMemory.objMastertxtDictBaseZALVITRO.Where(x => x.Value.InstrumentType == 'D' || x.Value.InstrumentType == 'C').OrderBy(y => y.Value.ScripId).ToDictionary(x => x.Key, x => x.Value))
            {
                Scrip_Code_ID scrip_Code = new Scrip_Code_ID();
                scrip_Code.ScripCode = pair.Value.ScripCode;
                scrip_Code.ScripId = pair.Value.ScripId;
                scrip_Code.ScripName = pair.Value.ScripName;
                ScripDebtDetails.Add(scrip_Code);
                ScripCodeDebtLst.Add(scrip_Code);
                ScripIdDebtList.Add(scrip_Code.ScripId);
                ScripCodeDebtList.Add(scrip_Code.ScripCode);
            }
            ScripDebtDetails.OrderBy(x => x.ScripId);
            // If no debt scrip exists, the selected debt values stay as they were.
            if (ScripDebtDetails != null && ScripDebtDetails.Count != 0)
            {
                SelectedScripIdDebt = ScripDebtDetails[0].ScripId;
                SelectedScripCodeDebt = ScripDebtDetails[0].ScripCode;
                SelectedNameDebt = ScripDebtDetails[0].ScripName;
            }
            #endregion
            ScripEquityDetails = new List<Scrip_Code_ID>();
            
            ScripCodeLst = new List<Scrip_Code_ID>();
            CommonFunctions.FillLstBlockScrips(CommonFunctions.CheckLstBlockScrips());

            // Unlike the other builders, only type E counts as equity here, so types other than D,
            // C and E appear in neither list.
            foreach (var pair in MasterSharedMemory.objMastertxtDictBaseZALVITRO.Where(x => x.Value.InstrumentType == 'E').OrderBy(y => y.Value.ScripId).ToDictionary(x => x.Key, x => x.Value))
            {
                Scrip_Code_ID scrip_Code = new Scrip_Code_ID();
                scrip_Code.ScripCode = pair.Value.ScripCode;
                scrip_Code.ScripId = pair.Value.ScripId;
                scrip_Code.ScripName = pair.Value.ScripName;
                ScripEquityDetails.Add(scrip_Code);
                ScripCodeLst.Add(scrip_Code);
                ScripIdEqtList.Add(scrip_Code.ScripId);
                ScripCodeEqtList.Add(scrip_Code.ScripCode);
            }
            // Only the id lists are sorted in place. The code lists keep the order in which scrips
            // were read.
            ScripIdEqtList.Sort();
            ScripIdDebtList.Sort();
            scripEquityDetails.OrderBy(x => x.ScripId);
            // The lowest-id equity scrip becomes the default. An empty equity list leaves the
            // selection unchanged.
            if (ScripEquityDetails != null && scripEquityDetails.Count != 0)
            {
                SelectedScripId = ScripEquityDetails[0].ScripId;
                SelectedScripCode = ScripEquityDetails[0].ScripCode;
                SelectedName = ScripEquityDetails[0].ScripName;
            }
        }

        /// <summary>
        /// Lets the user pick an equity scrip by typing digits while the five-lakh option is on.
        /// Each digit is added to the AppendedChar buffer, and a non-digit clears it.
        /// </summary>
        private void EqFiveLachCalculatorCheck(TextCompositionEventArgs e)
        {
            if (isFiveLacSelected)
            {
                bool temp1 = CheckIfNumber(e.Text);
                if (temp1)
                {
                    // The combo timer is enabled only on the first digit after the counter was
                    // reset. Later digits keep adding to the same buffer.
                    TimeResetCounter += 1;
                    if (TimeResetCounter == 1)
                    {
                        this.TimerCombo.Enabled = true;
                    }
                    AppendedChar += e.Text;
                    // The segment is compared case-insensitively, so only the Equity segment
                    // resolves codes.
                    if (SelectedSegment.ToUpper() == ScripSegment.Equity.ToString().ToUpper() && !string.IsNullOrEmpty(AppendedChar) && ScripCodeEqtList != null )
                    {
                        // EQT
                        if (AppendedChar.Length > 0)
                        {
                            // Short entries are offsets from 500000. Typing "123" gives 500123,
                            // while the six digits "500123" are taken as they are.
                            if (AppendedChar.Length < 6)
                                num = Convert.ToInt64(AppendedChar.Trim()) + 500000;
                            else
                                num = Convert.ToInt64(AppendedChar.Trim());
                            // The digit is consumed only in this branch. In other segments it
                            // still reaches the control.
                            e.Handled = true;

                             // A code with no match leaves SelectedScripCodeNew unchanged, so
                             // partial input such as "1" (giving 500001) just waits for more
                             // digits.
                             int temp = ScripCodeEqtList.IndexOf(num);
                            if (temp != -1)
                                SelectedScripCodeNew = ScripCodeEqtList[temp];
                        }
                    }

                }
                else
                {
                    AppendedChar = string.Empty;
                }
            }
        }

        /// <summary>
        /// Offers five segments, without EGR or the other exchange's segments, and starts on
        /// Equity.
        /// </summary>
        public void PopulatingSegDropDowns()
        {
            SegmentLst = new List<string>();
            SegmentLst.Add(ScripSegment.Equity.ToString());
            SegmentLst.Add(ScripSegment.Derivative.ToString());
            SegmentLst.Add(ScripSegment.Debt.ToString());
            SegmentLst.Add(ScripSegment.Currency.ToString());
            SegmentLst.Add(ScripSegment.Commodity.ToString());
            SelectedSegment = ScripSegment.Equity.ToString();
        }
        /// <summary>
        /// Rebuilds the equity and debt lists from the master after the block settings change. It
        /// reuses the existing list objects, so anything holding them sees the new contents. Types
        /// D and C go to debt and every other type to equity. The method ends by selecting the
        /// first equity scrip, which throws if every scrip was filtered out.
        /// </summary>
        public static void BlockUnBlockGroupForBestFive()
        {  
            ScripEquityDetails.Clear();
            ScripIdEqtList.Clear();
            ScripCodeEqtList.Clear();
            ScripDebtDetails.Clear();
            ScripIdDebtList.Clear();
            ScripCodeDebtList.Clear();
            foreach (var pair in MasterSharedMemory.objMastertxtDictBaseZALVITRO.OrderBy(x => x.Value.ScripId).ToDictionary(x => x.Key, x => x.Value))
            {
                Scrip_Code_ID scrip_Code = new Scrip_Code_ID();
                scrip_Code.ScripCode = pair.Value.ScripCode;
                scrip_Code.ScripId = pair.Value.ScripId;
                scrip_Code.ScripName = pair.Value.ScripName;
                if (CommonFunctions.Scrip4L6LBlock)
                {
                    // Bounds are inclusive, so 450123 and 600000 are skipped and 500123 is kept.
                    // This skip comes before the group check and covers debt as well as equity.
                    if ((scrip_Code.ScripCode >= 400000 && scrip_Code.ScripCode <= 499999)
                    || (scrip_Code.ScripCode >= 600000 && scrip_Code.ScripCode <= 699999))
                    {
                        continue;
                    }
                }
                // A scrip whose GroupName is in the block list goes into neither list.
                if (!CommonFunctions.ScripBlockLst.Contains(pair.Value.GroupName))
                {
                    if (pair.Value.InstrumentType == 'D' || pair.Value.InstrumentType == 'C')
                    {
                        ScripDebtDetails.Add(scrip_Code);
                        ScripIdDebtList.Add(scrip_Code.ScripId);
                        ScripCodeDebtList.Add(scrip_Code.ScripCode);
                    }
                    else
                    {
                        ScripEquityDetails.Add(scrip_Code);
                        ScripIdEqtList.Add(scrip_Code.ScripId);
                        ScripCodeEqtList.Add(scrip_Code.ScripCode);
                    }
                }
            }
            ScripIdEqtList.Sort();
            ScripIdDebtList.Sort();
            scripEquityDetails.OrderBy(x => x.ScripId);
            ScripDebtDetails.OrderBy(x => x.ScripId);

            // The segment comes from the first equity entry's code rather than being set directly
            // to Equity.
            SelectedSegment = CommonFunctions.GetSegmentID(scripEquityDetails[0].ScripCode);
            SelectedScripIdNew = ScripIdEqtList[0];

        }

        /// <summary>
        /// Builds the full segment list and every scrip list, including EGR and the other
        /// exchange's equity, then selects Equity and its first scrip id.
        /// </summary>
        private void FillEqutyDebtData()
        {
            SegmentLst = new List<string>();
            SegmentLst.Add(ScripSegment.Equity.ToString());
            SegmentLst.Add(ScripSegment.Derivative.ToString());
            SegmentLst.Add(ScripSegment.Debt.ToString());
            SegmentLst.Add(ScripSegment.Currency.ToString());
            SegmentLst.Add(ScripSegment.Commodity.ToString());
            SegmentLst.Add(ScripSegment.EGR.ToString());
            // The other exchange's two segments are offered when BOW is allowed and logged in, or
            // when this is an institutional terminal.
            if (((UtilityLoginDetails.GETInstance.IsBowAllowed == true && UtilityLoginDetails.GETInstance.IsBOWLoggedIN == true))||UtilityLoginDetails.GETInstance.IsInstTerminal==true)
            {
                SegmentLst.Add(ScripSegment.NEquity.ToString());
                SegmentLst.Add(ScripSegment.NDerivative.ToString());
            }

            // Stores list of scrips in cm/fo/dbt/etc
            ScripEquityDetails = new List<Scrip_Code_ID>();
            ScripDebtDetails = new List<Scrip_Code_ID>();
            ScripIdEqtList = new List<string>();
            ScripIdDebtList = new List<string>();
            ScripCodeEqtList = new List<long>();
            ScripCodeDebtList = new List<long>();

            ScripEGRDetails = new List<Scrip_Code_ID>();
            ScripIdEGRList = new List<string>();
            ScripCodeEGRList = new List<long>();

            ScripNEquityDetails = new List<Scrip_Code_ID>();
            ScripIdNEquityList = new List<string>();
            ScripCodeNEquityList = new List<long>();


            // Applies the same range and group filters and the same D/C split as
            // BlockUnBlockGroupForBestFive.
            foreach (var pair in MasterSharedMemory.objMastertxtDictBaseZALVITRO.OrderBy(x => x.Value.ScripId).ToDictionary(x => x.Key, x => x.Value))
            {
                Scrip_Code_ID scrip_Code = new Scrip_Code_ID();
                scrip_Code.ScripCode = pair.Value.ScripCode;
                scrip_Code.ScripId = pair.Value.ScripId;
                scrip_Code.ScripName = pair.Value.ScripName;
                if (CommonFunctions.Scrip4L6LBlock)
                {
                    if ((scrip_Code.ScripCode >= 400000 && scrip_Code.ScripCode <= 499999)
                    || (scrip_Code.ScripCode >= 600000 && scrip_Code.ScripCode <= 699999))
                    {
                        continue;
                    }
                }
                if (!CommonFunctions.ScripBlockLst.Contains(pair.Value.GroupName))
                {
                    if (pair.Value.InstrumentType == 'D' || pair.Value.InstrumentType == 'C')
                    {
                        ScripDebtDetails.Add(scrip_Code);
                        ScripIdDebtList.Add(scrip_Code.ScripId);
                        ScripCodeDebtList.Add(scrip_Code.ScripCode);
                    }
                    else
                    {
                        ScripEquityDetails.Add(scrip_Code);
                        ScripIdEqtList.Add(scrip_Code.ScripId);
                        ScripCodeEqtList.Add(scrip_Code.ScripCode);
                    }
                }
            }
            ScripIdEqtList.Sort();
            ScripIdDebtList.Sort();            
            scripEquityDetails.OrderBy(x => x.ScripId);
            ScripDebtDetails.OrderBy(x => x.ScripId);

            SelectedSegment = ScripSegment.Equity.ToString();
            // Takes the first sorted equity id, which throws if no equity scrip passed the
            // filters.
            SelectedScripIdNew = ScripIdEqtList[0];

            //Fill EGR Data
            if (SharedMemories.MasterSharedMemory.objEGRMasterDictBaseZALVITRO != null)
            {
                // EGR scrips skip the block and range filters. If the EGR dictionary is null, the
                // EGR lists stay empty.
                foreach (var pair in SharedMemories.MasterSharedMemory.objEGRMasterDictBaseZALVITRO.OrderBy(x => x.Value.ScripId).ToDictionary(x => x.Key, x => x.Value))
                {
                    Scrip_Code_ID scrip_Code = new Scrip_Code_ID();
                    scrip_Code.ScripCode = pair.Value.ScripCode;
                    scrip_Code.ScripId = pair.Value.ScripId;
                    scrip_Code.ScripName = pair.Value.ScripName;

                    ScripEGRDetails.Add(scrip_Code);
                    ScripIdEGRList.Add(scrip_Code.ScripId);
                    ScripCodeEGRList.Add(scrip_Code.ScripCode);
                }
                ScripIdEGRList.Sort();
                ScripEGRDetails.OrderBy(x => x.ScripId);
            }


            // These lists are filled even when the NEquity segment was not added to the drop-down.
            // No filters apply to them.
            foreach (var pair in SharedMemories.MasterSharedMemory.objNseEquityMasterDictBaseZALVITRO.OrderBy(x => x.Value.ScripId).ToDictionary(x => x.Key, x => x.Value))
            {
                Scrip_Code_ID scrip_Code = new Scrip_Code_ID();
                scrip_Code.ScripCode = pair.Value.ScripCode;
                scrip_Code.ScripId = pair.Value.ScripId;
                scrip_Code.ScripName = pair.Value.ScripName;

                ScripNEquityDetails.Add(scrip_Code);
                ScripIdNEquityList.Add(scrip_Code.ScripId);
                ScripCodeNEquityList.Add(scrip_Code.ScripCode);
            }
            ScripIdNEquityList.Sort();
            ScripNEquityDetails.OrderBy(x => x.ScripId);
       
        }

        /// <summary>
        /// Switches the order-entry panels and the best-five labels between the equity layout and
        /// the derivative layout for the selected segment. Any other segment value changes nothing.
        /// </summary>
        private static void HideShowControls()
        {
            try {
                // Null when no best-five window is open. In that case only the view-model values
                // change.
                bfive = Application.Current.Windows.OfType<BestFiveMarketPicture>().FirstOrDefault();
                if (SelectedSegment == ScripSegment.Equity.ToString() || SelectedSegment == ScripSegment.Debt.ToString()
                    || SelectedSegment == ScripSegment.EGR.ToString() || SelectedSegment == ScripSegment.NEquity.ToString())
                {
                    // FutureVis and CallVis are set only in this branch, so the derivative branch
                    // leaves them as they were.
                    EquityVis = "Visible";
                    DerivativeVis = "Hidden";
                    FutureVis = "Hidden";
                    CallVis = "Hidden";
                    BestFiveVM.lblIP = "IP";
                    BestFiveVM.lblIQ = "IQ";
                    if (bfive != null)
                    {
                            
                        if (bfive.brpname != null)
                            bfive.brpname.Visibility = Visibility.Visible;
                    }
                    // The five-lakh option is shown only for ZALVITRO equity and debt, not for EGR or
                    // the other exchange's equity.
                    if (SelectedSegment == ScripSegment.EGR.ToString() || SelectedSegment == ScripSegment.NEquity.ToString())
                    {
                        // The five-lakh option is hidden for EGR and for the other exchange's
                        // equity.
                        FiveLVisibility = "Hidden";
                    }
                    else
                    {
                        FiveLVisibility = "Visible";
                    }

                }
                else if (SelectedSegment == ScripSegment.Derivative.ToString() || SelectedSegment == ScripSegment.Currency.ToString()
                    || SelectedSegment == ScripSegment.Commodity.ToString() || SelectedSegment == ScripSegment.NDerivative.ToString())
                {
                    EquityVis = "Hidden";
                    DerivativeVis = "Visible";
                    // Derivative-type segments relabel the two best-five headings as IBQ and ISQ.
                    BestFiveVM.lblIP = "IBQ";
                    BestFiveVM.lblIQ = "ISQ";
                    if (bfive != null)
                    {
                        
                        if (bfive.brpname != null)
                            bfive.brpname.Visibility = Visibility.Hidden;
                    }
                }
                }
            catch (Exception)
            {
                throw;
            }
        }

       

    }
}
