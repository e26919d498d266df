/*
 * Keeps one row per scrip code in a static collection shared by every instance of the view-model.
 * Listen hooks the broadcast once and routes each message through UiThread.Run to Update. Update
 * finds or creates the row and overwrites its percentages and identifier.
 */
using System.Collections.ObjectModel;
using System.Linq;
using BroadcastReceiver;
using CommonFrontEnd.Model;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.TWSBroadcast;

namespace CommonFrontEnd.ViewModel
{
    /// <summary>
    /// VaR and extreme-loss margin percentages of the scrips, as broadcast.
    /// </summary>
    public class VarPercentageBroadcastVM : BaseViewModel
    {
        public static ObservableCollection<VarPercentageBroadcastModel> VarPercentageCollection = new ObservableCollection<VarPercentageBroadcastModel>();

        private static bool _listening;

        public static void Listen()
        {
            if (_listening)
                return;
            _listening = true;
            BroadcastProcessor.OnVarPercentage += v => UiThread.Run(() => Update(v));
        }

        public ObservableCollection<VarPercentageBroadcastModel> VarPercentageList
        {
            get { return VarPercentageCollection; }
        }

        public static void Update(VarPercentageMessage v)
        {
            // Rows are found by a linear scan, so a repeated scrip code updates its row rather
            // than adding one.
            VarPercentageBroadcastModel row = VarPercentageCollection.FirstOrDefault(x => x.InstrumentCode == v.ScripCode);
            if (row == null)
            {
                row = new VarPercentageBroadcastModel { InstrumentCode = v.ScripCode };
                // A code not in the equity master still gets a row, with its ID and name left
                // unset.
                if (MasterSharedMemory.objMastertxtDictBaseZALVITRO.ContainsKey(v.ScripCode))
                {
                    row.ScripID = MasterSharedMemory.objMastertxtDictBaseZALVITRO[v.ScripCode].ScripId;
                    row.ScripName = MasterSharedMemory.objMastertxtDictBaseZALVITRO[v.ScripCode].ScripName;
                }
                VarPercentageCollection.Add(row);
            }
            // Percentages come in hundredths: 1250 gives 12.50. The decimal field sorts the grid
            // by number, and the string shows two places.
            row.VARIMPercetageSort = v.VarIMPercentage / 100m;
            row.VARIMPercetage = string.Format("{0:0.00}", row.VARIMPercetageSort);
            row.ELMVARPercentageSort = v.ELMPercentage / 100m;
            row.ELMVARPercentage = string.Format("{0:0.00}", row.ELMVARPercentageSort);
            row.Identifier = v.Identifier;
        }
    }
}
