/*
 * Opens the market windows from the market menu and toolbar and keeps the index graph up to date.
 * Each command property builds its RelayCommand through MarketCommand on the first read, stores it
 * in its backing field and returns that same instance afterwards. OpenIndexGraph sets the static
 * GraphIndexCode and seeds the graph. DrawIndexGraph then redraws only for broadcasts of that
 * code, so the shared field links the two.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using CommonFrontEnd.Model;
using CommonFrontEnd.View;
using CommonFrontEnd.View.CorporateAction;
using CommonFrontEnd.View.Session;
using CommonFrontEnd.View.ZALVITROBulletin;

namespace CommonFrontEnd.ViewModel
{
    /// <summary>
    /// The market's windows: the commands of the market menu items and toolbar buttons and the
    /// index graph.
    /// </summary>
    public partial class MainWindowVM
    {
        #region Market windows
        /// <summary>
        /// The index the graph follows.
        /// </summary>
        public static int GraphIndexCode = 1;

        /// <summary>
        /// Takes the backing field by ref so that the first read stores the new command in it. The
        /// open action runs on every execution, and the command parameter is ignored.
        /// </summary>
        private static RelayCommand MarketCommand(ref RelayCommand field, Action open)
        {
            return field ?? (field = new RelayCommand(e => open()));
        }

        /// <summary>
        /// One backing field per command; each stays null until its property is first read.
        /// </summary>
        private RelayCommand _TouchLineCommand, _BestFiveCommand, _IndexDetailsCommand, _AllIndicesCommand, _SensexGraphCommand,
            _NewsCommand, _OpenInterestCommand,
            _MarketReportsCommand, _RBIReferenceRateCommand, _VarPercentageCommand, _SessionBroadcastCommand,
            _CorporateActionCommand, _ScripHelpCommand, _ScripHelpCommCommand, _BulletinCommand, _DetailedCorporateActionCommand;

        public ICommand TouchLineCommand => MarketCommand(ref _TouchLineCommand, () => ShowWindow<MarketWatch>());
        public ICommand BestFiveCommand => MarketCommand(ref _BestFiveCommand, () => ShowWindow<BestFiveMarketPicture>());
        public ICommand IndexDetailsCommand => MarketCommand(ref _IndexDetailsCommand, () => ShowWindow<IndexDetails>());
        public ICommand AllIndicesCommand => MarketCommand(ref _AllIndicesCommand, () => ShowWindow<AllIndices>());
        public ICommand SensexGraphCommand => MarketCommand(ref _SensexGraphCommand, () => SensexGrpah(null));
        public ICommand NewsCommand => MarketCommand(ref _NewsCommand, () => ShowWindow<News>());
        public ICommand OpenInterestCommand => MarketCommand(ref _OpenInterestCommand, () => ShowWindow<OpenInterest>());
        public ICommand MarketReportsCommand => MarketCommand(ref _MarketReportsCommand, () => ShowWindow<MarketReports>());
        public ICommand RBIReferenceRateCommand => MarketCommand(ref _RBIReferenceRateCommand, () => ShowWindow<RBIReferanceRate>());
        public ICommand VarPercentageCommand => MarketCommand(ref _VarPercentageCommand, () => ShowWindow<VarPercentageBroadcast>());
        public ICommand SessionBroadcastCommand => MarketCommand(ref _SessionBroadcastCommand, () => ShowWindow<SessionBroadcast>());
        public ICommand CorporateActionCommand => MarketCommand(ref _CorporateActionCommand, () => ShowWindow<CorporateAction>());
        /// <summary>
        /// Equity and Commodity both open the same ScripHelp window; only the segment they set
        /// differs.
        /// </summary>
        public ICommand ScripHelpCommand => MarketCommand(ref _ScripHelpCommand, () => ShowScripHelp("Equity"));
        public ICommand ScripHelpCommCommand => MarketCommand(ref _ScripHelpCommCommand, () => ShowScripHelp("Commodity"));
        public ICommand DetailedCorporateActionCommand => MarketCommand(ref _DetailedCorporateActionCommand, () => ShowWindow<DetailedCorporateAction>());
        public ICommand BulletinCommand => MarketCommand(ref _BulletinCommand, () => ShowWindow<ZALVITROBulletinsBoard>());

        private static void ShowScripHelp(string segment)
        {
            ScripHelp window = ShowWindow<ScripHelp>();
            // If the window's DataContext is not a ScripHelpVM, the cast gives null and the
            // segment is left as it was.
            ScripHelpVM help = window.DataContext as ScripHelpVM;
            if (help != null)
                help.SelectedSegment = segment;
        }

        /// <summary>
        /// Shows the graph of an index (its code, or the ticker's index) from its previous close.
        /// </summary>
        partial void OpenIndexGraph(object indexCode)
        {
            // A null code falls back to the ticker's index. Otherwise the value is converted, so
            // "16" or a boxed 16 both give 16, and a non-numeric string throws FormatException.
            GraphIndexCode = indexCode == null ? TickerIndexCode : Convert.ToInt32(indexCode);
            ShowWindow<SensexGraphView>();
            IdicesDetailsMain index;
            // If the index has no stored details, the window is still shown but no graph is
            // generated. A stored close of 1234500 is passed as 12345.
            if (BroadcastMaster.BroadcastMasterMemory.objIndexDetailsConDict.TryGetValue(GraphIndexCode, out index))
                SensexGraphViewModel.GetInstance.GenerateGraph(index.PreviousIndexClose / 100);
        }

        static partial void DrawIndexGraph(IdicesDetailsMain indicesDetails)
        {
            // Reads _getinstance rather than GetInstance, so nothing is drawn until the graph's
            // view model exists. Broadcasts for other indices are ignored.
            SensexGraphViewModel graph = SensexGraphViewModel._getinstance;
            // The change is drawn on the UI thread. For example, a value of 1234600 against a
            // close of 1234500 gives 1.
            if (graph != null && indicesDetails.IndexCode == GraphIndexCode)
                UiThread.Run(() => graph.DrawBroadcast((indicesDetails.IndexValue - indicesDetails.PreviousIndexClose) / 100, indicesDetails, false, false));
        }

        #endregion
    }
}
