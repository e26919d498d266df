namespace CommonFrontEnd.SharedMemories
{
    public static partial class MasterSharedMemory
    {
        /// <summary>
        /// Reads the day's price bands and previous closes (Master files/DP.csv, by security code) and
        /// the settlement master (Master files/SetlMas.csv, in file order), for the institution's
        /// terminals after their logon.
        /// </summary>
        public static void ReadDPSetlMaster()
        {
            foreach (DP dp in ReadMasterFile<DP>("DP.csv"))
                objDicDP[dp.SecurityCode] = dp;
            objSetlMasDict.Clear();
            foreach (SetlMas setlMas in ReadMasterFile<SetlMas>("SetlMas.csv"))
                objSetlMasDict[objSetlMasDict.Count] = setlMas;
        }
    }
}
