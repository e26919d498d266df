using System.Collections.Generic;

namespace CommonFrontEnd.SharedMemories
{
    /// <summary>
    /// The masters read at start: scrips of each segment by scrip code.
    /// </summary>
    public static partial class MasterSharedMemory
    {
        public static Dictionary<long, ScripMaster> objMastertxtDictBaseZALVITRO = new Dictionary<long, ScripMaster>();
        public static Dictionary<long, DerivativeMaster> objMasterDerivativeDictBaseZALVITRO = new Dictionary<long, DerivativeMaster>();
        public static Dictionary<long, CurrencyMasterBase> objMasterCurrencyDictBaseZALVITRO = new Dictionary<long, CurrencyMasterBase>();
        public static Dictionary<long, ZALVITROCommodityMasterBaseCO> objMasterCommodityDictBaseZALVITRO = new Dictionary<long, ZALVITROCommodityMasterBaseCO>();
    }
}
