/*
 * Models a reply that carries a count and a list of rows, the row type EINSTMISUMS, and a separate
 * EEndOfDownloadMISDetails reply carrying a record total. EINSTMISUMS holds quantities, prices,
 * names and timestamps for one row. The list is typed as List<object>, so whoever fills it decides
 * what goes in and whoever reads it must cast each item. All members are plain field-backed
 * properties with no logic.
 */
using System;
using System.Collections.Generic;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EINSTMISUMSResponse:EInstitutionInstructionBaseReply
    {
        /// <summary>
        /// As an Int16, this count cannot hold values above 32767. Nothing here ties it to the
        /// list's Count, so the code that sets them must keep the two in step.
        /// </summary>
        private Int16 _noOfRec;
        private Int16 _filler;
        /// <summary>
        /// Stays null until assigned, so reading lstEINSTMISUMS on a fresh instance gives null, not
        /// an empty list.
        /// </summary>
        private List<Object> _lstEINSTMISUMS;

        #region Getter Setter
        public short NoOfRec { get => _noOfRec; set => _noOfRec = value; }
        public short Filler { get => _filler; set => _filler = value; }
        public List<object> lstEINSTMISUMS { get => _lstEINSTMISUMS; set => _lstEINSTMISUMS = value; }
        #endregion
    }

    /// <summary>
    /// One row meant for the list above. Unlike the reply types around it, it derives from no base
    /// class, so it carries only the fields declared here.
    /// </summary>
    public class EINSTMISUMS
    {
        private Int32 _splitInstructionID;
        private Int32 _parentInstructionID;
        private Int32 _scripCode;
        private Int64 _TotalSplitQuantity;
        private Int64 _TotalParentQuantity;
        /// <summary>
        /// Prices are stored as Int32 and quantities and the traded value as Int64. No scale or
        /// unit is applied here, so each number is kept exactly as assigned.
        /// </summary>
        private Int32 _TradedPrice;
        private Int32 _ConditionPriceParent;
        private Int32 _ConditionPriceSplit;
        private Int64 _TradedQuantity;
        private String _TradeTime;
        private String _instDealerName;
        private String _brokerName;
        private Int32 _IntFiller1;
        private String _buyOrSell;
        private String _SpiltStatus;
        private String _ISIN;
        private String _instructionTimeStamp;
        private Int64 _TradedValue;

        #region Getter Setters
        public int SplitInstructionID { get => _splitInstructionID; set => _splitInstructionID = value; }
        public int ParentInstructionID { get => _parentInstructionID; set => _parentInstructionID = value; }
        public int ScripCode { get => _scripCode; set => _scripCode = value; }
        public long TotalSplitQuantity { get => _TotalSplitQuantity; set => _TotalSplitQuantity = value; }
        public long TotalParentQuantity { get => _TotalParentQuantity; set => _TotalParentQuantity = value; }
        public int TradedPrice { get => _TradedPrice; set => _TradedPrice = value; }
        public int ConditionPriceParent { get => _ConditionPriceParent; set => _ConditionPriceParent = value; }
        public int ConditionPriceSplit { get => _ConditionPriceSplit; set => _ConditionPriceSplit = value; }
        public long TradedQuantity { get => _TradedQuantity; set => _TradedQuantity = value; }
        public string TradeTime { get => _TradeTime; set => _TradeTime = value; }
        public string InstDealerName { get => _instDealerName; set => _instDealerName = value; }
        public string BrokerName { get => _brokerName; set => _brokerName = value; }
        public int IntFiller1 { get => _IntFiller1; set => _IntFiller1 = value; }
        public string BuyOrSell { get => _buyOrSell; set => _buyOrSell = value; }
        public string SpiltStatus { get => _SpiltStatus; set => _SpiltStatus = value; }
        public string ISIN { get => _ISIN; set => _ISIN = value; }
        public string InstructionTimeStamp { get => _instructionTimeStamp; set => _instructionTimeStamp = value; }
        public long TradedValue { get => _TradedValue; set => _TradedValue = value; }
        #endregion


    }

    /// <summary>
    /// A separate reply whose only field of its own is an Int32 record count, wider than the Int16
    /// NoOfRec of the list reply above.
    /// </summary>
    public class EEndOfDownloadMISDetails : EInstitutionInstructionBaseReply
        {
            private Int32 _noOfRecords;

            #region Getter Setters
            public int NoOfRecords { get => _noOfRecords; set => _noOfRecords = value; }
            #endregion

    }
}
