/*
 * Resolves a numeric scrip code to a segment and instrument details by testing the master
 * dictionaries in MasterSharedMemory in a fixed order. The first dictionary that holds the code
 * decides the segment. Most branches first write the found values into MasterSharedMemory's g_
 * globals and then copy them into this view-model's Selected properties. The Derivative, Currency,
 * Commodity and NSE derivative branches also derive instrument type, asset, expiry, strike and
 * instrument name. After the chain, the method moves focus to the segment drop-down of an open
 * UserControlBF window and clears every g_ global, so the globals serve only as scratch space
 * within one call.
 */
using System;
using System.Security.Cryptography;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Globalization;
using System.Runtime.Remoting;
using System.Net.NetworkInformation;

using CommonFrontEnd.Common;
using CommonFrontEnd.SharedMemories;
using static CommonFrontEnd.View.CustomWindow;
using CommonFrontEnd.View.UserControls;
using static CommonFrontEnd.Common.Enumerations;
using static CommonFrontEnd.Common.Enumerations.Order;
using CommonFrontEnd.View;
using CommonFrontEnd.ViewModel.Order;


namespace CommonFrontEnd.ViewModel.Order
{
	public partial class OrderEntryUC_VM : INotifyPropertyChanged
    {

        #region Select ScripCode

	    /// <summary>
	    /// Branch order is significant, because a code found in more than one dictionary is taken
	    /// by the earliest matching branch. If no dictionary matches, no Selected property is
	    /// changed, but the focus step and the reset of the globals still run.
	    /// </summary>
	    private void SelectScripCode(int scriptCode)
	    {
	      
	        // The ZALVITRO text master is tested twice. This branch takes only InstrumentType 'E'. A
	        // later branch takes 'D' and 'C' for Debt. Other type characters match neither branch
	        // and fall through to the other dictionaries.
	        if (MasterSharedMemory.objMastertxtDictBaseZALVITRO.ContainsKey(scriptCode) && MasterSharedMemory.objMastertxtDictBaseZALVITRO[scriptCode].InstrumentType == 'E')
	        {
	            // Equity branch. The segment, ID, name and code are staged in the globals first
	            // and then copied into the bound properties, so both always carry the same values.
	            MasterSharedMemory.g_Segment = ScripSegment.Equity.ToString();
	            MasterSharedMemory.g_ScripId = MasterSharedMemory.objMastertxtDictBaseZALVITRO[scriptCode].ScripId;
	            MasterSharedMemory.g_ScripName = MasterSharedMemory.objMastertxtDictBaseZALVITRO[scriptCode].ScripName;
	            MasterSharedMemory.g_ScripCode = scriptCode;
	            SelectedSegment = MasterSharedMemory.g_Segment;
	            SelectedScripIdNew =MasterSharedMemory.g_ScripId;
	            SelectedName = MasterSharedMemory.g_ScripName;
	            SelectedScripCodeNew = MasterSharedMemory.g_ScripCode;
	        }
		    else if (MasterSharedMemory.objEGRMasterDictBaseZALVITRO.ContainsKey(scriptCode))
		    {
		        // EGR branch. It is reached only when the code is not an 'E' type entry of the
		        // ZALVITRO text master.
		        MasterSharedMemory.g_Segment = ScripSegment.EGR.ToString();
		        MasterSharedMemory.g_ScripId = MasterSharedMemory.objEGRMasterDictBaseZALVITRO[scriptCode].ScripId;
		        MasterSharedMemory.g_ScripName = MasterSharedMemory.objEGRMasterDictBaseZALVITRO[scriptCode].ScripName;
		        MasterSharedMemory.g_ScripCode = scriptCode;
		        SelectedSegment = MasterSharedMemory.g_Segment;
		        SelectedScripIdNew = MasterSharedMemory.g_ScripId;
		        SelectedName = MasterSharedMemory.g_ScripName;
		        SelectedScripCodeNew = MasterSharedMemory.g_ScripCode;

		    }
            else if (MasterSharedMemory.objNseEquityMasterDictBaseZALVITRO.ContainsKey(scriptCode))
            {
                 // NSE equity branch of the ZALVITRO masters. It sets the same four values as the
                 // equity branch, under the NEquity segment.
                 MasterSharedMemory.g_Segment = ScripSegment.NEquity.ToString();
                 MasterSharedMemory.g_ScripId = MasterSharedMemory.objNseEquityMasterDictBaseZALVITRO[scriptCode].ScripId;
                 MasterSharedMemory.g_ScripName = MasterSharedMemory.objNseEquityMasterDictBaseZALVITRO[scriptCode].ScripName;
                 MasterSharedMemory.g_ScripCode = scriptCode;
                 SelectedSegment = MasterSharedMemory.g_Segment;
                 SelectedScripIdNew = MasterSharedMemory.g_ScripId;
                 SelectedName = MasterSharedMemory.g_ScripName;
                 SelectedScripCodeNew = MasterSharedMemory.g_ScripCode;

            }
            else if (MasterSharedMemory.objMastertxtDictBaseZALVITRO.ContainsKey(scriptCode) && (MasterSharedMemory.objMastertxtDictBaseZALVITRO[scriptCode].InstrumentType == 'D' || MasterSharedMemory.objMastertxtDictBaseZALVITRO[scriptCode].InstrumentType == 'C'))
	        {
	            // Debt branch. It is reached only when the code is also absent from the EGR and
	            // NSE equity dictionaries, and its text master entry has type 'D' or 'C'.
	            MasterSharedMemory.g_Segment = ScripSegment.Debt.ToString();
	            MasterSharedMemory.g_ScripId = MasterSharedMemory.objMastertxtDictBaseZALVITRO[scriptCode].ScripId;
	            MasterSharedMemory.g_ScripName = MasterSharedMemory.objMastertxtDictBaseZALVITRO[scriptCode].ScripName;
	            MasterSharedMemory.g_ScripCode = scriptCode;
                SelectedSegment = MasterSharedMemory.g_Segment;
	            SelectedScripIdNew = MasterSharedMemory.g_ScripId;
                SelectedName = MasterSharedMemory.g_ScripName;
                SelectedScripCodeNew = MasterSharedMemory.g_ScripCode;
	        }
	        else if (MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO.ContainsKey(scriptCode))
	        {
	            // Derivative branch. Unlike the equity branches, the scrip name comes from
	            // InstrumentName, and the asset and display expiry are staged as well.
	            MasterSharedMemory.g_Segment = ScripSegment.Derivative.ToString();
	            MasterSharedMemory.g_ScripId = MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO[scriptCode].ScripId;
	            MasterSharedMemory.g_ScripName = MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO[scriptCode].InstrumentName;
	            MasterSharedMemory.g_ScripCode = scriptCode;
	            MasterSharedMemory.g_Asset = MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO[scriptCode].UnderlyingAsset;
	            MasterSharedMemory.g_Expiry = MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO[scriptCode].DisplayExpiryDate;
	            // The strike is found by scanning every value for a matching ContractTokenNum
	            // rather than by indexing with the key. If no value matches, FirstOrDefault yields
	            // the type's default.
	            var g_Strike = (from x in MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO.Values.Cast<DerivativeMasterBase>()
	                where x.ContractTokenNum == scriptCode
	                select x.StrikePrice).FirstOrDefault();

	            // The strike goes through DisplayInDecimalFormatTouch with 2 as its second
	            // argument, is converted to decimal, and is stored as a string. The currency
	            // branch passes 4 instead.
	            MasterSharedMemory.g_Strike = Convert.ToDecimal(CommonFunctions.DisplayInDecimalFormatTouch(g_Strike, 2)).ToString();
	            var instrType = (from x in MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO.Values.Cast<DerivativeMasterBase>()
	                where x.ContractTokenNum == scriptCode
	                select x.InstrumentType).FirstOrDefault();
	            // IF and SF types map to Future. Any other type falls through to the strategy
	            // check, and then to the option type check.
	            if (instrType == "IF" || instrType == "SF")
	                MasterSharedMemory.g_InstrType = InstrumentType.Future.ToString();
	            else
	            {
	                var option = (from x in MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO.Values.Cast<DerivativeMasterBase>()
	                    where x.ContractTokenNum == scriptCode
	                    select x.StrategyID).FirstOrDefault();
	                // StrategyID 15 marks a pair option. Otherwise CE maps to Call and PE maps to
	                // Put. Any other option type leaves g_InstrType at the value it held on entry,
	                // which is null after any earlier call of this method.
	                if (option == 15)
	                    MasterSharedMemory.g_InstrType = InstrumentType.PairOption.ToString();
	                else
	                {
	                    var optType = (from x in MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO.Values.Cast<DerivativeMasterBase>()
	                        where x.ContractTokenNum == scriptCode
	                        select x.OptionType).FirstOrDefault();
	                    if (optType == "CE")
	                        MasterSharedMemory.g_InstrType = InstrumentType.Call.ToString();
	                    if (optType == "PE")
	                        MasterSharedMemory.g_InstrType = InstrumentType.Put.ToString();
	                }
	            }
                // The staged values are pushed into the bound properties only after the instrument
                // type is settled, because the strike step below depends on it.
                SelectedSegment = MasterSharedMemory.g_Segment;
	            IntrTypeSelected = MasterSharedMemory.g_InstrType;
                AssetSelected = MasterSharedMemory.g_Asset;
                ExpDateSelected = MasterSharedMemory.g_Expiry;
	            
                // Futures carry no strike. For a future, StkPriceSelected keeps whatever it showed
                // before, and the staged strike is cleared instead of being displayed.
                if(MasterSharedMemory.g_InstrType != InstrumentType.Future.ToString())
	                StkPriceSelected =MasterSharedMemory.g_Strike;
	            else
	                MasterSharedMemory.g_Strike = null;

	            // The instrument name is looked up by the same ContractTokenNum scan as the
	            // strike, and is shown through InstrNameSelected.
	            var instrumentName = (from x in MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO.Values.Cast<DerivativeMasterBase>()
                              where x.ContractTokenNum == scriptCode
                              select x.InstrumentName).FirstOrDefault();
                InstrNameSelected =  instrumentName.ToString();
            }
	        else if (MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO.ContainsKey(scriptCode))
	        {
	            // Currency branch. It mirrors the derivative branch, reading from the currency
	            // master and casting its values to CurrencyMasterBase.
	            MasterSharedMemory.g_Segment = ScripSegment.Currency.ToString();
	            MasterSharedMemory.g_ScripId = MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO[scriptCode].ScripId;
	            MasterSharedMemory.g_ScripName = MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO[scriptCode].InstrumentName;
	            MasterSharedMemory.g_ScripCode = scriptCode;
	            MasterSharedMemory.g_Asset = MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO[scriptCode].UnderlyingAsset;
	            MasterSharedMemory.g_Expiry = MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO[scriptCode].DisplayExpiryDate;
	            var g_Strike = (from x in MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO.Values.Cast<CurrencyMasterBase>()
	                where x.ContractTokenNum == scriptCode
	                select x.StrikePrice).FirstOrDefault();

	            // Currency strikes are formatted with 4 as the precision argument, where the
	            // derivative and commodity branches use 2.
	            MasterSharedMemory.g_Strike = Convert.ToDecimal(CommonFunctions.DisplayInDecimalFormatTouch(g_Strike, 4)).ToString();
	            var instrType = (from x in MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO.Values.Cast<CurrencyMasterBase>()
	                where x.ContractTokenNum == scriptCode
	                select x.InstrumentType).FirstOrDefault();

	            // FUTIRD, FUTCUR and FUTIRT all map to Future. Non-futures are then sorted by
	            // StrategyID: 15 gives PairOption, 28 gives Straddle, and anything else falls to
	            // the CE or PE option type test.
	            if (instrType == "FUTIRD" || instrType == "FUTCUR" || instrType == "FUTIRT")
	                MasterSharedMemory.g_InstrType = InstrumentType.Future.ToString();
	            else
	            {
	                var option = (from x in MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO.Values.Cast<CurrencyMasterBase>()
	                    where x.ContractTokenNum == scriptCode
	                    select x.StrategyID).FirstOrDefault();
	                if (option == 15)
	                    MasterSharedMemory.g_InstrType = InstrumentType.PairOption.ToString();
	                else if(option == 28)
	                    MasterSharedMemory.g_InstrType = InstrumentType.Straddle.ToString();
	                else
	                {
	                    var optType = (from x in MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO.Values.Cast<CurrencyMasterBase>()
	                        where x.ContractTokenNum == scriptCode
	                        select x.OptionType).FirstOrDefault();
	                    if (optType == "CE")
	                        MasterSharedMemory.g_InstrType = InstrumentType.Call.ToString();
	                    if (optType == "PE")
	                        MasterSharedMemory.g_InstrType = InstrumentType.Put.ToString();
	                }
	            }
                // Same ordering as the derivative branch: the instrument type is decided before
                // the properties are set and the strike is shown or cleared.
                SelectedSegment = MasterSharedMemory.g_Segment;
                IntrTypeSelected = MasterSharedMemory.g_InstrType;
                AssetSelected = MasterSharedMemory.g_Asset;
                ExpDateSelected = MasterSharedMemory.g_Expiry;
                if (MasterSharedMemory.g_InstrType != InstrumentType.Future.ToString())
                    StkPriceSelected = MasterSharedMemory.g_Strike;
                else
                    MasterSharedMemory.g_Strike = null;
                var instrumentName = (from x in MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO.Values.Cast<CurrencyMasterBase>()
                                      where x.ContractTokenNum == scriptCode
                                      select x.InstrumentName).FirstOrDefault();
                InstrNameSelected = instrumentName.ToString();
            }
	        else if (MasterSharedMemory.objMasterCommodityDictBaseZALVITRO.ContainsKey(scriptCode))
	        {
	            // Commodity branch. Here the scrip ID is taken from InstrumentLongName and the
	            // scrip name from ScripDesc. Values are matched on ContractTokenNumber, not on
	            // ContractTokenNum.
	            MasterSharedMemory.g_Segment = ScripSegment.Commodity.ToString();
	            MasterSharedMemory.g_ScripId = MasterSharedMemory.objMasterCommodityDictBaseZALVITRO[scriptCode].InstrumentLongName;
	            MasterSharedMemory.g_ScripName = MasterSharedMemory.objMasterCommodityDictBaseZALVITRO[scriptCode].ScripDesc;
	            MasterSharedMemory.g_ScripCode = scriptCode;
	            MasterSharedMemory.g_Asset = MasterSharedMemory.objMasterCommodityDictBaseZALVITRO[scriptCode].Asset;
	            MasterSharedMemory.g_Expiry = MasterSharedMemory.objMasterCommodityDictBaseZALVITRO[scriptCode].DisplayExpiry;

	            // The commodity strike is read into a long before being formatted to 2 places, the
	            // same way as the derivative strike.
	            long g_Strike = (from x in MasterSharedMemory.objMasterCommodityDictBaseZALVITRO.Values.Cast<ZALVITROCommodityMasterBaseCO>()
	                where x.ContractTokenNumber == scriptCode
	                select x.StrikePrice).FirstOrDefault();

	            MasterSharedMemory.g_Strike = Convert.ToDecimal(CommonFunctions.DisplayInDecimalFormatTouch(g_Strike, 2)).ToString();
	            var instrType = (from x in MasterSharedMemory.objMasterCommodityDictBaseZALVITRO.Values.Cast<ZALVITROCommodityMasterBaseCO>()
	                where x.ContractTokenNumber == scriptCode
	                select x.ProductType).FirstOrDefault();
	            // ProductType decides the kind. FUTCOM is a Future. OPTFUT is an option on a
	            // future, mapped to OptFutCall or OptFutPut by its CE or PE option type.
	            if (instrType == "FUTCOM")
	                MasterSharedMemory.g_InstrType = InstrumentType.Future.ToString();
	            else if (instrType == "OPTFUT")
	            {
	                var optType = (from x in MasterSharedMemory.objMasterCommodityDictBaseZALVITRO.Values.Cast<ZALVITROCommodityMasterBaseCO>()
	                    where x.ContractTokenNumber == scriptCode
	                    select x.OptionType).FirstOrDefault();

	                if (optType == "CE")
	                    MasterSharedMemory.g_InstrType = InstrumentType.OptFutCall.ToString();
	                if (optType == "PE")
	                    MasterSharedMemory.g_InstrType = InstrumentType.OptFutPut.ToString();
	            }
	            else
	            {
	                // Any product type other than FUTCOM or OPTFUT is treated as a plain option,
	                // and its CE or PE option type gives Call or Put.
	                var optType = (from x in MasterSharedMemory.objMasterCommodityDictBaseZALVITRO.Values.Cast<ZALVITROCommodityMasterBaseCO>()
	                    where x.ContractTokenNumber == scriptCode
	                    select x.OptionType).FirstOrDefault();
	                if (optType == "CE")
	                    MasterSharedMemory.g_InstrType = InstrumentType.Call.ToString();
	                if (optType == "PE")
	                    MasterSharedMemory.g_InstrType = InstrumentType.Put.ToString();
	            }
                // Futures again skip the strike display, and their staged strike is cleared.
                SelectedSegment = MasterSharedMemory.g_Segment;
                IntrTypeSelected = MasterSharedMemory.g_InstrType;
                AssetSelected = MasterSharedMemory.g_Asset;
                ExpDateSelected = MasterSharedMemory.g_Expiry;
                if (MasterSharedMemory.g_InstrType != InstrumentType.Future.ToString())
                    StkPriceSelected = MasterSharedMemory.g_Strike;
                else
                    MasterSharedMemory.g_Strike = null;
                // For commodities the displayed instrument name is ScripDesc, the same field used
                // for g_ScripName.
                var instrumentName = (from x in MasterSharedMemory.objMasterCommodityDictBaseZALVITRO.Values.Cast<ZALVITROCommodityMasterBaseCO>()
                                      where x.ContractTokenNumber == scriptCode
                                      select x.ScripDesc).FirstOrDefault();
                InstrNameSelected = instrumentName.ToString();
            }
            else if (MasterSharedMemory.objMastertxtDictBaseNSE.ContainsKey(scriptCode) && MasterSharedMemory.objMastertxtDictBaseNSE[scriptCode].InstrumentType=='E')
            {
                // NSE text master equity. It is reached only when no ZALVITRO dictionary took the
                // code. It sets just the segment and the code, writes no globals, and leaves
                // SelectedScripIdNew and SelectedName unchanged.
                SelectedSegment = ScripSegment.Equity.ToString();
                 SelectedScripCodeNew = scriptCode;
                }
            else if (MasterSharedMemory.objNseDerivativeMasterDictBaseZALVITRO.ContainsKey(scriptCode))
            {
                // NSE derivative branch. The scrip ID is the ContractInternalTokenID turned into a
                // string.
                MasterSharedMemory.g_Segment = ScripSegment.NDerivative.ToString();
                MasterSharedMemory.g_ScripId = MasterSharedMemory.objNseDerivativeMasterDictBaseZALVITRO[scriptCode].ContractInternalTokenID.ToString();
                MasterSharedMemory.g_ScripName = MasterSharedMemory.objNseDerivativeMasterDictBaseZALVITRO[scriptCode].InstrumentName;
                MasterSharedMemory.g_ScripCode = scriptCode;
                MasterSharedMemory.g_Asset = MasterSharedMemory.objNseDerivativeMasterDictBaseZALVITRO[scriptCode].UnderlyingAsset;
                // The stored expiry text must be exactly in yyyy-MM-dd form, or ParseExact throws
                // FormatException. It is re-emitted as dd-MM-yyyy, so the parts appear in day,
                // month, year order.
                MasterSharedMemory.g_Expiry = DateTime.ParseExact(MasterSharedMemory.objNseDerivativeMasterDictBaseZALVITRO[scriptCode].DisplayExpiryDate, "yyyy-MM-dd", CultureInfo.InvariantCulture).ToString("dd-MM-yyyy").ToUpper();

                // Records are matched on ContractInternalTokenID, the same field that supplies the
                // scrip ID above.
                var g_Strike = (from x in MasterSharedMemory.objNseDerivativeMasterDictBaseZALVITRO.Values.Cast<NseDerivativeBase>()
                                where x.ContractInternalTokenID == scriptCode
                                select x.StrikePrice).FirstOrDefault();

                MasterSharedMemory.g_Strike = Convert.ToDecimal(CommonFunctions.DisplayInDecimalFormatTouch(g_Strike, 2)).ToString();
                var instrType = (from x in MasterSharedMemory.objNseDerivativeMasterDictBaseZALVITRO.Values.Cast<NseDerivativeBase>()
                                 where x.ContractInternalTokenID == scriptCode
                                 select x.InstrumentType).FirstOrDefault();
                // FUTIDX and FUTSTK map to Future. This branch has no StrategyID check, so every
                // non-future goes straight to the CE or PE option type test.
                if (instrType == "FUTIDX" || instrType == "FUTSTK")
                    MasterSharedMemory.g_InstrType = InstrumentType.Future.ToString();
                else
                {
                   
                        var optType = (from x in MasterSharedMemory.objNseDerivativeMasterDictBaseZALVITRO.Values.Cast<NseDerivativeBase>()
                                       where x.ContractInternalTokenID == scriptCode
                                       select x.OptionType).FirstOrDefault();
                        if (optType == "CE")
                            MasterSharedMemory.g_InstrType = InstrumentType.Call.ToString();
                        if (optType == "PE")
                            MasterSharedMemory.g_InstrType = InstrumentType.Put.ToString();
                    
                }
                // Staged values are copied to the bound properties in the same order as in the
                // other derivative-type branches.
                SelectedSegment = MasterSharedMemory.g_Segment;
                IntrTypeSelected = MasterSharedMemory.g_InstrType;
                AssetSelected = MasterSharedMemory.g_Asset;
                ExpDateSelected = MasterSharedMemory.g_Expiry;
                // A future shows no strike, and its staged strike is cleared.
                if (MasterSharedMemory.g_InstrType != InstrumentType.Future.ToString())
                    StkPriceSelected = MasterSharedMemory.g_Strike;
                else
                    MasterSharedMemory.g_Strike = null;

                // The instrument name comes from the NSE derivative record, matched the same way
                // as the strike and instrument type.
                var instrumentName = (from x in MasterSharedMemory.objNseDerivativeMasterDictBaseZALVITRO.Values.Cast<NseDerivativeBase>()
                                      where x.ContractInternalTokenID == scriptCode
                                      select x.InstrumentName).FirstOrDefault();
                InstrNameSelected = instrumentName.ToString();
            }

            // Focus moves to the segment drop-down of the first open UserControlBF window. If no
            // such window is open, this step is skipped.
            var uc = Application.Current.Windows.OfType<UserControlBF>().FirstOrDefault();
            if (uc != null)
                uc.ddlSegmentType.Focus();

            // Every global staged above is reset, so no value from this lookup carries into the
            // next call. This is why the option branches can rely on g_InstrType starting as null
            // after an earlier call.
            MasterSharedMemory.g_Segment = null;
            MasterSharedMemory.g_ScripId = null;
            MasterSharedMemory.g_ScripName = null;
            MasterSharedMemory.g_ScripCode = 0;
            MasterSharedMemory.g_InstrType = null;
            MasterSharedMemory.g_Asset = null;
            MasterSharedMemory.g_Expiry = null;
            MasterSharedMemory.g_Strike = null;
        }
        #endregion
    }
}
