/*
 * Turns a member-level position notice into user alerts. For each detail group it looks up a scrip
 * name and an Option or Future kind in the shared master dictionaries, picks a segment label, and
 * builds alert text according to the alert type and Filler4 state. It then posts a one-line,
 * segment-tagged copy to the common messaging window and shows the text in a modal box, or in a
 * proprietary dialog for client "OWN" position-limit alerts. Strings declared before the loop and
 * the static flags carry values between groups and across calls. An exception anywhere stops the
 * remaining groups and is only logged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.ViewModel;


namespace CommonFrontEnd.Processor.Order
{
    /// <summary>
    /// Handles member position notices for the order UMS processor contract; apart from iAlertType,
    /// its only state is the static flags below, which every instance shares.
    /// </summary>
    public class PositionLimitNotification : IOrderUMSProcessor
    {
        /// <summary>
        /// Static, so they are shared by all instances and kept between notices. iFlag is raised by
        /// a proprietary (client "OWN") position-limit group and lowered once the proprietary
        /// dialog is shown. The dialog path is taken only while ShowFlag is 0; otherwise the group
        /// falls through to the segment message boxes and iFlag stays raised.
        /// </summary>
        public static int iFlag = 0, ShowFlag = 0;
        /// <summary>
        /// Set to 1 for RRM, near-month, suspension and regulatory alerts and to 2 for
        /// position-limit alerts; it lives on the instance and keeps its value between groups and
        /// calls.
        /// </summary>
        int iAlertType = 0;
        /// <summary>
        /// Accepts any reply but acts only on an EMemLevelPosUMS that has at least one detail
        /// group; any other reply, including null, produces no output. Groups are handled in list
        /// order and each may open a modal box, so the loop waits on the user between groups.
        /// </summary>
        public void ProcessOrderResponseUMS(EorderBaseReply oOrderReply)
        {
            // The try covers the whole loop, so an exception in one group skips every later group
            // of the notice. Examples are a bad element cast, a non-numeric hour or minute, or a
            // null ClientId on a position-limit alert.
            try
            {
                if (oOrderReply != null)
                {
                    EMemLevelPosUMS oMemLevelPosUMS = new EMemLevelPosUMS();
                    // The as cast yields null for any other reply type and replaces the
                    // placeholder object created on the line above; the null test that follows
                    // relies on this.
                    oMemLevelPosUMS = oOrderReply as EMemLevelPosUMS;
                    if (oMemLevelPosUMS != null && oMemLevelPosUMS.lstMemLevelPosDetailUMSGrp != null && oMemLevelPosUMS.lstMemLevelPosDetailUMSGrp.Count > 0)
                    {
                        // These builders are created once per notice and shared by every group in
                        // the loop. They are cleared at the start of each group.
                        StringBuilder sbScripName = new StringBuilder();
                        // These strings are not reset per group. Each is assigned only in some
                        // branches, so a group whose segment, option type, direction or contract
                        // month matches no branch reuses the previous group's value, or an empty
                        // string for the first group.
                        string sProdType = string.Empty, segmentname = string.Empty;
                        StringBuilder sbPosDetails = new StringBuilder();
                        string osize2 = string.Empty, sValue = string.Empty;
                        StringBuilder sbMessage = new StringBuilder();
                        StringBuilder sbMessage2 = new StringBuilder();
                        EMemLevelPosDetailUMSGrp oPosDetailsUMSGrp = new EMemLevelPosDetailUMSGrp();

                        // Each group builds its own text from scratch in sbMessage2, but it may
                        // reuse the strings above from earlier groups.
                        for (int iIndex = 0; iIndex < oMemLevelPosUMS.lstMemLevelPosDetailUMSGrp.Count; iIndex++)
                        {
                            // The explicit cast throws if an element has another type, which ends
                            // the notice through the catch.
                            oPosDetailsUMSGrp = (EMemLevelPosDetailUMSGrp)oMemLevelPosUMS.lstMemLevelPosDetailUMSGrp[iIndex];
                            sbScripName.Clear();
                            sbPosDetails.Clear();
                            sbMessage2.Clear();
                            // Pads hour and minute to two digits, so "9" becomes "09". A null
                            // value converts to 0 and gives "00", while non-numeric text throws.
                            // The messages print these padded strings.
                            oPosDetailsUMSGrp.Hour = String.Format("{0:00}", Convert.ToInt32(oPosDetailsUMSGrp.Hour));
                            oPosDetailsUMSGrp.Minute = String.Format("{0:00}", Convert.ToInt32(oPosDetailsUMSGrp.Minute));



                            // Each branch scans a master dictionary linearly for the first entry
                            // whose code matches ScripCode. When nothing matches, FirstOrDefault
                            // returns null and Append adds nothing, so the scrip name is empty in
                            // the messages.
                            if (oPosDetailsUMSGrp.SegType == (int)SegmentBase.SegmentType.ZALVITRO_CAPITAL)
                            {
                                // For the capital segment, ScripCode is compared with
                                // MarketSegmentID converted to an int, and the scrip id becomes
                                // the name. sProdType is not set here.
                                sbScripName.Append((from x in MasterSharedMemory.objMastertxtDictBaseZALVITRO
                                                    where Convert.ToInt32(x.Value.MarketSegmentID) == oPosDetailsUMSGrp.ScripCode
                                                    select x.Value.ScripId).FirstOrDefault());
                            }
                            else if (oPosDetailsUMSGrp.SegType == (int)SegmentBase.SegmentType.ZALVITRO_DERIVATIVE)
                            {
                                sbScripName.Append((from x in MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO
                                                    where x.Value.ProductID == oPosDetailsUMSGrp.ScripCode
                                                    select x.Value.UnderlyingAsset).FirstOrDefault());

                                // A second scan fetches the option type of the same first match.
                                // CE or PE means Option; anything else, including a null from no
                                // match, is treated as Future.
                                string sScripType = (from x in MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO
                                                     where x.Value.ProductID == oPosDetailsUMSGrp.ScripCode
                                                     select x.Value.OptionType).FirstOrDefault();
                                if (sScripType == "CE" || sScripType == "PE")
                                    sProdType = "Option";
                                else
                                    sProdType = "Future";
                            }
                            else if (oPosDetailsUMSGrp.SegType == (int)SegmentBase.SegmentType.ZALVITRO_CURRENCY_DERIVATIVE || oPosDetailsUMSGrp.SegType == (int)SegmentBase.SegmentType.ZALVITRO_CURRENCY_DERIVATIVE_CDX ||
                                oPosDetailsUMSGrp.SegType == (int)SegmentBase.SegmentType.ZALVITRO_CURRENCY_DERIVATIVE_IRD)
                            {
                                sbScripName.Append((from x in MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO
                                                    where x.Value.ProductID == oPosDetailsUMSGrp.ScripCode
                                                    select x.Value.UnderlyingAsset).FirstOrDefault());

                                string sScripType = (from x in MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO
                                                     where x.Value.ProductID == oPosDetailsUMSGrp.ScripCode
                                                     select x.Value.OptionType).FirstOrDefault();
                                if (sScripType == "CE" || sScripType == "PE")
                                    sProdType = "Option";
                                else
                                    sProdType = "Future";
                            }
                            else if (oPosDetailsUMSGrp.SegType == (int)SegmentBase.SegmentType.ZALVITRO_COMMODITY_DERIVATIVE)
                            {
                                sbScripName.Append((from x in MasterSharedMemory.objMasterCommodityDictBaseZALVITRO
                                                    where x.Value.ProductID == oPosDetailsUMSGrp.ScripCode
                                                    select x.Value.AssetSymbol).FirstOrDefault());

                                string sScripType = (from x in MasterSharedMemory.objMasterCommodityDictBaseZALVITRO
                                                     where x.Value.ProductID == oPosDetailsUMSGrp.ScripCode
                                                     select x.Value.OptionType).FirstOrDefault();
                                if (sScripType == "CE" || sScripType == "PE")
                                    sProdType = "Option";
                                else
                                    sProdType = "Future";
                            }
                            else if (oPosDetailsUMSGrp.SegType == (int)SegmentBase.SegmentType.ZALVITRO_EGR)
                            {
                                // EGR sets only the name; sProdType keeps whatever an earlier
                                // group left.
                                sbScripName.Append((from x in MasterSharedMemory.objEGRMasterDictBaseZALVITRO
                                                    where x.Value.ScripCode == oPosDetailsUMSGrp.ScripCode
                                                    select x.Value.ScripId).FirstOrDefault());

                            }

                            // Maps the segment to the label used in the message text. An unmatched
                            // segment keeps the previous group's label.
                            if (oPosDetailsUMSGrp.SegType == (int)SegmentBase.SegmentType.ZALVITRO_CAPITAL)
                                segmentname = "EQX";
                            else if (oPosDetailsUMSGrp.SegType == (int)SegmentBase.SegmentType.ZALVITRO_DERIVATIVE)
                                segmentname = "EDX";
                            else if (oPosDetailsUMSGrp.SegType == (int)SegmentBase.SegmentType.ZALVITRO_CURRENCY_DERIVATIVE)
                                segmentname = "Currency Derivative Segment";
                            else if (oPosDetailsUMSGrp.SegType == (int)SegmentBase.SegmentType.ZALVITRO_CURRENCY_DERIVATIVE_CDX)
                                segmentname = "CDX Currency Asset class";
                            else if (oPosDetailsUMSGrp.SegType == (int)SegmentBase.SegmentType.ZALVITRO_CURRENCY_DERIVATIVE_IRD)
                                segmentname = "IRD Asset class";
                            else if (oPosDetailsUMSGrp.SegType == (int)SegmentBase.SegmentType.ZALVITRO_COMMODITY_DERIVATIVE)
                                segmentname = "Commodity Derivative Segment";
                            else if (oPosDetailsUMSGrp.SegType == (int)SegmentBase.SegmentType.ZALVITRO_EGR)
                                segmentname = "EGR Segment";


                            // Limit figures are appended only for trader ids 0 and 200 on
                            // position-limit alerts. For anyone else sbPosDetails stays empty, and
                            // the trailing placeholder of the position-limit texts prints nothing.
                            if ((UtilityLoginDetails.GETInstance.TraderId == 0 ||
                                UtilityLoginDetails.GETInstance.TraderId == 200)
                                && oPosDetailsUMSGrp.AlertType == (int)MemberAlertBase.AlertTypes.Position_Limit)
                            {

                                // In this case Filler7 and Filler8 are read as hundredths. For
                                // example, 12345 splits into 123 and 45, is joined as "123.45", is
                                // parsed to a decimal and prints as "123.45". The Append followed
                                // by AppendLine puts both figures on one line that ends in a line
                                // break.
                                if (oPosDetailsUMSGrp.ScripCode < 200 && oPosDetailsUMSGrp.SegType == 2)
                                {
                                    string sValue2 = string.Format("{0}.{1:00}", oPosDetailsUMSGrp.Filler7 / 100, oPosDetailsUMSGrp.Filler7 % 100);
                                    sbPosDetails.Append(String.Format(" Position Limit = {0:0.00}", Convert.ToDecimal(sValue2)));
                                    sValue2 = string.Format("{0}.{1:00} ", oPosDetailsUMSGrp.Filler8 / 100, oPosDetailsUMSGrp.Filler8 % 100);
                                    sbPosDetails.AppendLine(String.Format(" Position Limit Utilised = {0:0.00}", Convert.ToDecimal(sValue2)));
                                }
                                else if ((oPosDetailsUMSGrp.ScripCode >= 200 && oPosDetailsUMSGrp.SegType == (int)SegmentBase.SegmentType.ZALVITRO_DERIVATIVE) || oPosDetailsUMSGrp.SegType == (int)SegmentBase.SegmentType.ZALVITRO_CURRENCY_DERIVATIVE)
                                {
                                    // These derivative and currency cases print the raw Filler7
                                    // and Filler8 values with no scaling.
                                    sbPosDetails.Append(String.Format(" Position Limit = {0}", oPosDetailsUMSGrp.Filler7));
                                    sbPosDetails.AppendLine(String.Format(" Position Limit Utilised = {0}", oPosDetailsUMSGrp.Filler8));
                                }
                                else if ((oPosDetailsUMSGrp.ScripCode >= 200 && oPosDetailsUMSGrp.SegType == (int)SegmentBase.SegmentType.ZALVITRO_CURRENCY_DERIVATIVE) ||
                                  oPosDetailsUMSGrp.SegType >= (int)SegmentBase.SegmentType.ZALVITRO_COMMODITY_DERIVATIVE)
                                {
                                    // The remaining segments covered by this test use the same
                                    // unscaled format.
                                    sbPosDetails.Append(String.Format(" Position Limit = {0}", oPosDetailsUMSGrp.Filler7));
                                    sbPosDetails.AppendLine(String.Format(" Position Limit Utilised = {0}", oPosDetailsUMSGrp.Filler8));
                                }
                            }

                            // Filler12 supplies the direction word used in the position-limit
                            // text. Any other value leaves sValue as an earlier group set it.
                            if (oPosDetailsUMSGrp.Filler12 == ">")
                                sValue = "increased";
                            if (oPosDetailsUMSGrp.Filler12 == "<")
                                sValue = "decreased";
                            if (oPosDetailsUMSGrp.AlertType == (int)MemberAlertBase.AlertTypes.Position_Limit)
                            {
                                // The contract-month phrase ends in a space and precedes the scrip
                                // name in position-limit texts. Unmatched product types keep the
                                // earlier phrase.
                                if (oPosDetailsUMSGrp.ProdType == (int)MemberAlertBase.SegmentTypeMembership.NEARMONTH)
                                    osize2 = "Near month contract of ";
                                else if (oPosDetailsUMSGrp.ProdType == (int)MemberAlertBase.SegmentTypeMembership.MIDMONTH)
                                    osize2 = "Mid month contract of ";
                                else if (oPosDetailsUMSGrp.ProdType == (int)MemberAlertBase.SegmentTypeMembership.FARMONTH)
                                    osize2 = "Far month contract of ";
                            }

                            // The alert blocks below are separate ifs, and each appends to
                            // sbMessage2. Filler4 chooses the entered or closed wording, or the
                            // suspended or reactivated wording; any other Filler4 value adds no
                            // text.
                            if (oPosDetailsUMSGrp.AlertType == (int)MemberAlertBase.AlertTypes.RRM)
                            {
                                iAlertType = 1;
                                if (oPosDetailsUMSGrp.Filler4 == (int)MemberAlertBase.RRM.RRM_ENTERED)
                                {
                                    // Segments below currency derivative, and those at or above
                                    // commodity derivative, include the segment label. The
                                    // currency range between them leaves it out.
                                    if (oPosDetailsUMSGrp.SegType < (int)SegmentBase.SegmentType.ZALVITRO_CURRENCY_DERIVATIVE || oPosDetailsUMSGrp.SegType >= (int)SegmentBase.SegmentType.ZALVITRO_COMMODITY_DERIVATIVE)
                                    {
                                        sbMessage2.Append(string.Format("Position Limit breached, now you are in RRM for {0} {1} in {2}.\n", sbScripName, sProdType, segmentname));
                                        sbMessage2.AppendLine(string.Format("All your pending orders across all contracts of {0} {1} have been returned by Exchange.", sbScripName, sProdType));
                                        sbMessage2.Append("Fresh Positions are not allowed, only open positions can be squared-off.");
                                    }
                                    else
                                    {
                                        sbMessage2.Append(string.Format("Position Limit breached, now you are in RRM for {0} {1}.\n", sbScripName, sProdType));
                                        sbMessage2.AppendLine(string.Format("All your pending orders across all contracts of {0} {1} have been returned by Exchange.", sbScripName, sProdType));
                                        sbMessage2.Append("Fresh Positions are not allowed, only open positions can be squared-off.");
                                    }
                                }
                                if (oPosDetailsUMSGrp.Filler4 == (int)MemberAlertBase.RRM.RRM_CLOSED)
                                    if (oPosDetailsUMSGrp.SegType < (int)SegmentBase.SegmentType.ZALVITRO_CURRENCY_DERIVATIVE || oPosDetailsUMSGrp.SegType >= (int)SegmentBase.SegmentType.ZALVITRO_COMMODITY_DERIVATIVE)
                                        sbMessage2.Append(string.Format("Positions reduced for {0} {1} in {2} , now you are out of RRM.", sbScripName, sProdType, segmentname));
                                    else
                                        sbMessage2.Append(string.Format("Positions reduced for {0} {1} , now you are out of RRM.", sbScripName, sProdType));
                            }
                            // The near-month texts fill their first placeholder with the scrip
                            // name, followed by the product type and the segment label.
                            if (oPosDetailsUMSGrp.AlertType == (int)MemberAlertBase.AlertTypes.NEAR_MONTH_POS_LIMIT)
                            {
                                iAlertType = 1;
                                if (oPosDetailsUMSGrp.Filler4 == (int)MemberAlertBase.RRM.RRM_ENTERED)
                                {
                                    sbMessage2.Append(string.Format("Member {0} breached Position Limit in Near Month contract of {1} {2} in {3}.\n", sbScripName, sProdType, segmentname));
                                    sbMessage2.AppendLine(string.Format("All your pending orders across all contracts of {0} {1} have been returned by Exchange.", sbScripName, sProdType));
                                    sbMessage2.Append("Fresh Positions are not allowed, only open positions can be squared-off.");
                                }
                                if (oPosDetailsUMSGrp.Filler4 == (int)MemberAlertBase.RRM.RRM_CLOSED)
                                {
                                    sbMessage2.Append(string.Format("Member {0} has reduced position limit in Near Month contract of {1} {2} in {3} , now you are out of RRM.", sbScripName, sProdType, segmentname));
                                }


                            }
                            // Suspension and regulatory texts identify the member by chMemberId
                            // and name only the segment label; no scrip or product type appears.
                            if (oPosDetailsUMSGrp.AlertType == (int)MemberAlertBase.AlertTypes.SUSPENSION)
                            {
                                iAlertType = 1;
                                if (oPosDetailsUMSGrp.Filler4 == (int)MemberAlertBase.RRM.SUSPENDED)
                                {
                                    sbMessage2.Append(string.Format("Member {0} has been suspended by Exchange for {1}.\n", oPosDetailsUMSGrp.chMemberId, segmentname));
                                    sbMessage2.AppendLine(string.Format("All your pending orders across {0} have been returned", segmentname));
                                    sbMessage2.Append("No further orders are allowed.");
                                }
                                if (oPosDetailsUMSGrp.Filler4 == (int)MemberAlertBase.RRM.REACTIVATED)
                                {
                                    sbMessage2.Append(string.Format("Member {0} has been reactivated by Exchange for {1}.\n", oPosDetailsUMSGrp.chMemberId, segmentname));
                                    sbMessage2.Append("You may resume normal Trading activity.");
                                }
                            }
                            if (oPosDetailsUMSGrp.AlertType == (int)MemberAlertBase.AlertTypes.RRM_Regulatory)
                            {
                                iAlertType = 1;
                                if (oPosDetailsUMSGrp.Filler4 == (int)MemberAlertBase.RRM.RRM_ENTERED)
                                {
                                    sbMessage2.Append(string.Format("Member {0} has been put in RRM for {1} by Exchange due to regulatory reason.\n", oPosDetailsUMSGrp.chMemberId, segmentname));
                                    sbMessage2.AppendLine(string.Format("All your pending orders across {0} have been returned", segmentname));
                                    sbMessage2.Append("Fresh positions are not allowed, only open positions can be squared-off.");
                                }
                                if (oPosDetailsUMSGrp.Filler4 == (int)MemberAlertBase.RRM.RRM_CLOSED)
                                {
                                    sbMessage2.Append(string.Format("Member {0} has been put out of RRM by Exchange for {1}\n", oPosDetailsUMSGrp.chMemberId, segmentname));
                                    sbMessage2.Append("You may resume normal Trading activity.");
                                }
                            }
                            // Percentage arrives scaled by 100. For example, 8550 divided by 100
                            // is 85.50 and prints as "85.50%"; the % sign is literal text after
                            // the placeholder.
                            if (oPosDetailsUMSGrp.AlertType == (int)MemberAlertBase.AlertTypes.Position_Limit)
                            {
                                iAlertType = 2;
                                decimal sPercentage = oPosDetailsUMSGrp.Percentage;
                                // A ClientId of "OWN", in any letter case and ignoring surrounding
                                // spaces, marks a proprietary alert. It takes the overall wording
                                // and raises iFlag so the dialog step below uses the proprietary
                                // path.
                                if (oPosDetailsUMSGrp.ClientId.Trim().ToUpper() == "OWN")
                                {
                                    if (oPosDetailsUMSGrp.SegType < (int)SegmentBase.SegmentType.ZALVITRO_CURRENCY_DERIVATIVE)
                                    {
                                        // Hour and Minute are strings, so the 0.00 format in their
                                        // placeholders has no effect and they print as padded
                                        // above, for example "@ 09:05".
                                        sbMessage2.Append(string.Format("Mem:{0} Overall INR Position Limit for Proprietary reached to {1:0.00}%  @ {2:0.00}:{3:0.00} in {4}.", oPosDetailsUMSGrp.chMemberId, ((sPercentage / 100)), oPosDetailsUMSGrp.Hour, oPosDetailsUMSGrp.Minute, segmentname));
                                    }
                                    else
                                    {
                                        sbMessage2.Append(string.Format("Mem:{0} Overall INR Position Limit for Proprietary reached to {1:0.00}%  @ {2:0.00}:{3:0.00} in {4}.", oPosDetailsUMSGrp.chMemberId, ((sPercentage / 100)), oPosDetailsUMSGrp.Hour, oPosDetailsUMSGrp.Minute, segmentname));
                                    }
                                    iFlag = 1;
                                }
                                else if (oPosDetailsUMSGrp.ClientId.Trim().ToUpper() == "OWN" && ((oPosDetailsUMSGrp.SegType == (int)SegmentBase.SegmentType.ZALVITRO_COMMODITY_DERIVATIVE) || (oPosDetailsUMSGrp.SegType == (int)SegmentBase.SegmentType.ZALVITRO_EGR)))
                                {
                                    sbMessage2.Append(string.Format("Mem:{0} Overall INR Position Limit for Proprietary reached to {1:0.00}%  @ {2:0.00}:{3:0.00} in {4}.", oPosDetailsUMSGrp.chMemberId, ((sPercentage / 100)), oPosDetailsUMSGrp.Hour, oPosDetailsUMSGrp.Minute, segmentname));
                                }
                                else if (sProdType == "Future" || oPosDetailsUMSGrp.SegType == (int)SegmentBase.SegmentType.ZALVITRO_CURRENCY_DERIVATIVE)
                                {
                                    if (oPosDetailsUMSGrp.SegType < (int)SegmentBase.SegmentType.ZALVITRO_CURRENCY_DERIVATIVE)
                                    {
                                        // Below the currency range the segment label is included;
                                        // otherwise the text ends after the product type and goes
                                        // straight to the details.
                                        sbMessage2.Append(string.Format("Mem:{0} Position Limit {1} to {2:0.00}%  @{3}:{4:0.00} for {5} {6} {7} in {8}. {9}", oPosDetailsUMSGrp.chMemberId, sValue, ((sPercentage / 100)), oPosDetailsUMSGrp.Hour, oPosDetailsUMSGrp.Minute, osize2, sbScripName, sProdType, segmentname, sbPosDetails));
                                    }
                                    else
                                        sbMessage2.Append(string.Format("Mem:{0} Position Limit {1} to {2:0.00}%  @{3}:{4:0.00} for {5} {6} {7}. {8}", oPosDetailsUMSGrp.chMemberId, sValue, ((sPercentage / 100)), oPosDetailsUMSGrp.Hour, oPosDetailsUMSGrp.Minute, osize2, sbScripName, sProdType, sbPosDetails));
                                }
                                else if (sProdType == "Option")
                                {
                                    if (oPosDetailsUMSGrp.SegType < (int)SegmentBase.SegmentType.ZALVITRO_CURRENCY_DERIVATIVE)
                                        sbMessage2.Append(string.Format("Mem:{0} Overall Position Limit {1} to {2:0.00}%  @{3}:{4:0.00} for {5} {6} in {7}. {8}", oPosDetailsUMSGrp.chMemberId, sValue, ((sPercentage / 100)), oPosDetailsUMSGrp.Hour, oPosDetailsUMSGrp.Minute, osize2, sbScripName, segmentname, sbPosDetails));
                                    else
                                        sbMessage2.Append(string.Format("Mem:{0} Overall Position Limit {1} to {2:0.00}%  @{3}:{4:0.00} for {5} in {6} {7}. {8}", oPosDetailsUMSGrp.chMemberId, sValue, ((sPercentage / 100)), oPosDetailsUMSGrp.Hour, oPosDetailsUMSGrp.Minute, osize2, sbScripName, segmentname, sbPosDetails));
                                }
                            }
                            // The tag is put in front for the messaging window copy. It is
                            // inserted even into an empty builder, so for the tagged segments the
                            // emptiness check below always passes.
                            if (oPosDetailsUMSGrp.SegType == (int)SegmentBase.SegmentType.ZALVITRO_COMMODITY_DERIVATIVE)
                            {
                                sbMessage2.Insert(0, "BCX-");
                            }
                            else if (oPosDetailsUMSGrp.SegType == (int)SegmentBase.SegmentType.ZALVITRO_EGR)
                            {
                                sbMessage2.Insert(0, "EGR-");
                            }
                            else if (oPosDetailsUMSGrp.SegType >= (int)SegmentBase.SegmentType.ZALVITRO_CURRENCY_DERIVATIVE)
                            {
                                sbMessage2.Insert(0, "CDX-");
                            }



                            if (!string.IsNullOrEmpty(sbMessage2.ToString()))
                            {
                                // iSqMsg is assigned the same builder as sbMessage2, so the
                                // replacements change sbMessage2 itself and the boxes below also
                                // receive the flattened text.
                                StringBuilder iSqMsg = new StringBuilder();
                                iSqMsg = sbMessage2;
                                // Line breaks, carriage returns and commas all become spaces,
                                // leaving one line for the messaging window. For example, "a,\nb"
                                // becomes "a  b".
                                iSqMsg.Replace('\n', ' ');
                                iSqMsg.Replace('\r', ' ');
                                iSqMsg.Replace(',', ' ');
                                CommonMessagingWindowVM.ProcessMiscellaneousMessages(iSqMsg.ToString(), "Alert", "Black");
                            }


                            // Removes the first four characters, which is the length of each tag,
                            // for commodity and for any segment at or above currency derivative,
                            // so those boxes show the text without its tag.
                            if (oPosDetailsUMSGrp.SegType == (int)SegmentBase.SegmentType.ZALVITRO_COMMODITY_DERIVATIVE)
                            {
                                sbMessage2.Remove(0, 4);
                            }
                            else if (oPosDetailsUMSGrp.SegType >= (int)SegmentBase.SegmentType.ZALVITRO_CURRENCY_DERIVATIVE)
                            {
                                sbMessage2.Remove(0, 4);
                            }

                            // RRM and position-limit alerts get a box titled by segment. The other
                            // alert kinds use the generic box further down.
                            if (oPosDetailsUMSGrp.AlertType == (int)MemberAlertBase.AlertTypes.RRM
                                || oPosDetailsUMSGrp.AlertType == (int)MemberAlertBase.AlertTypes.Position_Limit)
                            {
                                string sHeader = string.Empty;
                                // A proprietary alert opens the custom dialog and then moves on to
                                // the next group in this notice. iFlag is cleared
                                // so the next non-proprietary alert takes the normal path.
                                if (iFlag == 1 && ShowFlag == 0)
                                {
                                    sHeader = "Proprietary Position Limit Alert";
                                    // The dialog receives the text after the flattening and tag
                                    // removal above.
                                    CustomMessageBoxVM.GetInstance.ShowDialog("", sHeader, sbMessage2.ToString(), "iFlag");
                                    iFlag = 0;
                                    continue;
                                }
                                // MessageBox.Show is modal and blocks this loop until it is
                                // dismissed. A segment that matches none of these tests gets no
                                // box, and an empty text still opens one in the branches that
                                // match.
                                if (oPosDetailsUMSGrp.SegType == (int)SegmentBase.SegmentType.ZALVITRO_CAPITAL)
                                {
                                    System.Windows.MessageBox.Show(sbMessage2.ToString(), "Position Limit Alert for Equity", MessageBoxButton.OK, MessageBoxImage.Information);
                                }
                                else if (oPosDetailsUMSGrp.SegType == (int)SegmentBase.SegmentType.ZALVITRO_DERIVATIVE)
                                {
                                    System.Windows.MessageBox.Show(sbMessage2.ToString(), "Position Limit Alert for Equity Derivative", MessageBoxButton.OK, MessageBoxImage.Information);
                                }
                                else if (oPosDetailsUMSGrp.SegType >= (int)SegmentBase.SegmentType.ZALVITRO_CURRENCY_DERIVATIVE && oPosDetailsUMSGrp.SegType < (int)SegmentBase.SegmentType.ZALVITRO_COMMODITY_DERIVATIVE)
                                {
                                    // The currency title covers every segment value from currency
                                    // derivative up to, but not including, commodity derivative.
                                    System.Windows.MessageBox.Show(sbMessage2.ToString(), "Position Limit Alert for Currency Derivative", MessageBoxButton.OK, MessageBoxImage.Information);
                                }
                                else if (oPosDetailsUMSGrp.SegType == (int)SegmentBase.SegmentType.ZALVITRO_COMMODITY_DERIVATIVE)
                                {
                                    System.Windows.MessageBox.Show(sbMessage2.ToString(), "Position Limit Alert for Commodity Derivative", MessageBoxButton.OK, MessageBoxImage.Information);
                                }
                                else if (oPosDetailsUMSGrp.SegType == (int)SegmentBase.SegmentType.ZALVITRO_EGR)
                                {
                                    System.Windows.MessageBox.Show(sbMessage2.ToString(), "Position Limit Alert for EGR", MessageBoxButton.OK, MessageBoxImage.Information);
                                }
                            }
                            else
                            {
                                // The other alert kinds open a box only when the builder holds
                                // some text.
                                if (!string.IsNullOrEmpty(sbMessage2.ToString()))
                                    System.Windows.MessageBox.Show(sbMessage2.ToString(), "Message", MessageBoxButton.OK, MessageBoxImage.Information);
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // The error is only logged and the method returns normally, so the caller gets no
                // signal and the later groups are never shown.
                ExceptionUtility.LogError(ex);
            }
        }


    }
}
