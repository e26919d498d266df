/*
 * Builds one row per index from the indices already held in the broadcast master, in index-code
 * order. It then listens to MainWindowVM's index broadcast and keeps the rows current through
 * Update. AllIndicesVM inherits all of this, so each instance of either class fills its own
 * collection and adds its own handler.
 */
using System.Collections.ObjectModel;
using System.Linq;
using CommonFrontEnd.Model;
using CommonFrontEnd.SharedMemories;

namespace CommonFrontEnd.ViewModel
{
    /// <summary>
    /// The index details window: one row an index, updated by the index broadcast.
    /// </summary>
    public class indexDetailsVM : BaseViewModel
    {
        public ObservableCollection<AllIndicesModel> IndicesCollection { get; private set; }

        public AllIndicesModel SelectedIndex { get; set; }

        /// <summary>
        /// Opens the graph of the index chosen.
        /// </summary>
        public RelayCommand GraphCommand { get; private set; }

        public indexDetailsVM()
        {
            IndicesCollection = new ObservableCollection<AllIndicesModel>();
            // With no index selected, the graph is asked for a null code.
            GraphCommand = new RelayCommand(x => MainWindowVM.GetInstance.SensexGrpah(SelectedIndex == null ? (object)null : SelectedIndex.IndexCode));
            foreach (IdicesDetailsMain index in BroadcastMaster.BroadcastMasterMemory.objIndexDetailsConDict.Values.OrderBy(x => x.IndexCode))
                Update(index);
            MainWindowVM.indicesBroadCast += index => UiThread.Run(() => Update(index));
        }

        public void Update(IdicesDetailsMain index)
        {
            AllIndicesModel row = IndicesCollection.FirstOrDefault(x => x.IndexCode == index.IndexCode);
            if (row == null)
            {
                // The name is looked up once, when the row is created; an index absent from the
                // indices master keeps an empty name.
                row = new AllIndicesModel { IndexCode = index.IndexCode, IndexId = index.IndexId };
                if (MasterSharedMemory.objIndicesDict.ContainsKey(index.IndexCode))
                    row.IndexName = MasterSharedMemory.objIndicesDict[index.IndexCode].RebrandedLongName_ca;
                IndicesCollection.Add(row);
            }
            // Index figures arrive in hundredths: 6523412 becomes 65234.12.
            row.IndexValue = index.IndexValue / 100.0;
            row.IndexHigh = index.IndexHigh / 100.0;
            row.IndexLow = index.IndexLow / 100.0;
            row.IndexOpen = index.IndexOpen / 100.0;
            row.PreviousIndexClose = index.PreviousIndexClose / 100.0;
            // The change is the current value less the previous close: 6523412 against 6500000
            // gives 234.12, coloured Blue. A fall is coloured Red, and no change counts as Blue.
            row.sortChngInValue = (index.IndexValue - index.PreviousIndexClose) / 100.0;
            row.chngInValue = string.Format("{0:0.00}", row.sortChngInValue);
            // The percentage change is used as received, without scaling.
            row.sortperChngInValue = index.IndexChangeValue;
            row.perChange = string.Format("{0:0.00}", index.IndexChangeValue);
            row.setcolor = row.sortChngInValue >= 0 ? "Blue" : "Red";
        }
    }

    /// <summary>
    /// The all-indices window: the same rows as the index details.
    /// </summary>
    public class AllIndicesVM : indexDetailsVM
    {
    }
}
