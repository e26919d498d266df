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

        private static T ShowMarketWindow<T>() where T : Window, new()
        {
            T window = Application.Current?.Windows.OfType<T>().FirstOrDefault();
            if (window == null)
            {
                window = new T();
                if (Application.Current?.MainWindow != null && !ReferenceEquals(Application.Current.MainWindow, window))
                    window.Owner = Application.Current.MainWindow;
            }
            if (window.WindowState == WindowState.Minimized)
                window.WindowState = WindowState.Normal;
            window.Show();
            window.Activate();
            return window;
        }

        private static RelayCommand MarketCommand(ref RelayCommand field, Action open)
        {
            return field ?? (field = new RelayCommand(e => open()));
        }

        private RelayCommand _TouchLineCommand, _BestFiveCommand, _IndexDetailsCommand, _AllIndicesCommand, _SensexGraphCommand,
            _NewsCommand, _OpenInterestCommand,
            _MarketReportsCommand, _RBIReferenceRateCommand, _VarPercentageCommand, _SessionBroadcastCommand,
            _CorporateActionCommand, _ScripHelpCommand, _ScripHelpCommCommand, _BulletinCommand, _DetailedCorporateActionCommand;

        public ICommand TouchLineCommand => MarketCommand(ref _TouchLineCommand, () => ShowMarketWindow<MarketWatch>());
        public ICommand BestFiveCommand => MarketCommand(ref _BestFiveCommand, () => ShowMarketWindow<BestFiveMarketPicture>());
        public ICommand IndexDetailsCommand => MarketCommand(ref _IndexDetailsCommand, () => ShowMarketWindow<IndexDetails>());
        public ICommand AllIndicesCommand => MarketCommand(ref _AllIndicesCommand, () => ShowMarketWindow<AllIndices>());
        public ICommand SensexGraphCommand => MarketCommand(ref _SensexGraphCommand, () => SensexGrpah(null));
        public ICommand NewsCommand => MarketCommand(ref _NewsCommand, () => ShowMarketWindow<News>());
        public ICommand OpenInterestCommand => MarketCommand(ref _OpenInterestCommand, () => ShowMarketWindow<OpenInterest>());
        public ICommand MarketReportsCommand => MarketCommand(ref _MarketReportsCommand, () => ShowMarketWindow<MarketReports>());
        public ICommand RBIReferenceRateCommand => MarketCommand(ref _RBIReferenceRateCommand, () => ShowMarketWindow<RBIReferanceRate>());
        public ICommand VarPercentageCommand => MarketCommand(ref _VarPercentageCommand, () => ShowMarketWindow<VarPercentageBroadcast>());
        public ICommand SessionBroadcastCommand => MarketCommand(ref _SessionBroadcastCommand, () => ShowMarketWindow<SessionBroadcast>());
        public ICommand CorporateActionCommand => MarketCommand(ref _CorporateActionCommand, () => ShowMarketWindow<CorporateAction>());
        public ICommand ScripHelpCommand => MarketCommand(ref _ScripHelpCommand, () => ShowScripHelp("Equity"));
        public ICommand ScripHelpCommCommand => MarketCommand(ref _ScripHelpCommCommand, () => ShowScripHelp("Commodity"));
        public ICommand DetailedCorporateActionCommand => MarketCommand(ref _DetailedCorporateActionCommand, () => ShowMarketWindow<DetailedCorporateAction>());
        public ICommand BulletinCommand => MarketCommand(ref _BulletinCommand, () => ShowMarketWindow<ZALVITROBulletinsBoard>());

        private static void ShowScripHelp(string segment)
        {
            ScripHelp window = ShowMarketWindow<ScripHelp>();
            ScripHelpVM help = window.DataContext as ScripHelpVM;
            if (help != null)
                help.SelectedSegment = segment;
        }

        /// <summary>
        /// Shows the graph of an index (its code, or the ticker's index) from its previous close.
        /// </summary>
        partial void OpenIndexGraph(object indexCode)
        {
            GraphIndexCode = indexCode == null ? TickerIndexCode : Convert.ToInt32(indexCode);
            ShowMarketWindow<SensexGraphView>();
            IdicesDetailsMain index;
            if (BroadcastMaster.BroadcastMasterMemory.objIndexDetailsConDict.TryGetValue(GraphIndexCode, out index))
                SensexGraphViewModel.GetInstance.GenerateGraph(index.PreviousIndexClose / 100);
        }

        static partial void DrawIndexGraph(IdicesDetailsMain indicesDetails)
        {
            SensexGraphViewModel graph = SensexGraphViewModel._getinstance;
            if (graph != null && indicesDetails.IndexCode == GraphIndexCode)
                UiThread.Run(() => graph.DrawBroadcast((indicesDetails.IndexValue - indicesDetails.PreviousIndexClose) / 100, indicesDetails, false, false));
        }

        #endregion
    }
}
