using CommonFrontEnd.Global;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View;
using CommonFrontEnd.View.Auction;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Auction;
using System;
using System.Globalization;
using System.Linq;
using System.Windows;

namespace CommonFrontEnd.Common
{
    /// <summary>
    /// Opening the market windows of a scrip chosen in a grid: best five, auction best five,
    /// scrip information and the option calculator.
    /// </summary>
    public static partial class CommonFunctions
    {
        /// <summary>
        /// Makes the scrip the one the order and market windows show (MasterSharedMemory.g_*
        /// and the selected scrip of UtilityOrderDetails).
        /// </summary>
        public static void SelectScripGlobally(long scripCode)
        {
            string segment = GetSegmentID(scripCode);
            string exchange = GetExchangeFromScripcode(scripCode);
            MasterSharedMemory.g_ScripCode = scripCode;
            MasterSharedMemory.g_Segment = segment;
            MasterSharedMemory.g_ScripId = GetScripId(scripCode, exchange, segment);
            MasterSharedMemory.g_ScripName = GetScripName(scripCode, exchange, segment);
            if (segment == Enumerations.Segment.Equity.ToString() || segment == Enumerations.Segment.EGR.ToString() || segment == Enumerations.Segment.NEquity.ToString())
                UtilityOrderDetails.GETInstance.GlobalScripSelectedCode = scripCode;
            else
                UtilityOrderDetails.GETInstance.GlobalScripSelectedCodeDerv = scripCode;
        }

        private static T ShowSingleWindow<T>(Func<T> create) where T : Window
        {
            T window = Application.Current.Windows.OfType<T>().FirstOrDefault();
            if (window == null)
            {
                window = create();
                GetWindowsLocation(window);
            }
            window.Owner = Application.Current.MainWindow;
            window.Show();
            window.Activate();
            AddInWindowsDict(window);
            return window;
        }

        /// <summary>Shows the best five (market depth) of a scrip; the caller then queries its picture.</summary>
        public static void CallBestFiveUsingScripCode(int scripCode)
        {
            SelectScripGlobally(scripCode);
            BestFiveVM.SelectedScripCode = scripCode;
            ShowSingleWindow(() => new BestFiveMarketPicture());
        }

        /// <summary>Shows the auction details (best cut-off rates) of an auction scrip and queries them.</summary>
        public static void CallAuctionBestFiveUsingScripCode(int scripCode)
        {
            UtilityAuctionDetails.AuctionScripCode = scripCode.ToString();
            ShowSingleWindow(() => new AuctionDet());
            AuctionDetVM.GetInstance.SelectedScripCode_Det = scripCode.ToString();
            AuctionDetVM.AuctionMemberQueryBF(scripCode);
        }

        /// <summary>Shows the scrip information window of a scrip.</summary>
        public static void openInfo(long scripCode)
        {
            SelectScripGlobally(scripCode);
            // An equity scrip in the scrip window, a derivative contract in the contract window.
            if (!ScripInfoVM.GetInstance.Show(scripCode) && ScripInfo2VM.GetInstance.Show(scripCode))
                ShowSingleWindow(() => new ScripInfo2());
            else
                ShowSingleWindow(() => new ScripInfo());
        }

        /// <summary>
        /// Opens the option calculator on a contract chosen in the option chain: its segment,
        /// underlying asset, strike and expiry.
        /// </summary>
        public static void CalloptionCalculatorUsingScripCode(string underlyingAsset, string segment, string strikePrice, string expiryDate)
        {
            OptionCaculator window = ShowSingleWindow(() => new OptionCaculator());
            OptionCalculatorVM calculator = OptionCalculatorVM.GETInstance;
            calculator.ScripSelectedSegment = segment;
            calculator.UnderAssetSelected = underlyingAsset;
            calculator.StrikePriceText = strikePrice;
            // The chain's expiries are dd-MM-yyyy; the calculator reads its expiry from the picker.
            if (DateTime.TryParseExact(expiryDate, new[] { "dd-MM-yyyy", "dd-MMM-yyyy", "ddMMMyyyy", "yyyyMMdd", "dd/MM/yyyy" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime expiry)
                || DateTime.TryParse(expiryDate, CultureInfo.InvariantCulture, DateTimeStyles.None, out expiry))
            {
                calculator.SelectedExpiryDate = expiry;
                window.ComboBoxExpiryDate.Value = expiry;
            }
        }

        /// <summary>
        /// After an order of a screen could not be handed to the sender, gives the screen its
        /// submit buttons back so the user can send again (the odd lot window locks them while
        /// an order is out).
        /// </summary>
        public static void disableButtonOnOrder(int screenId)
        {
            if (screenId == (int)Enumerations.InteractiveScreens.OddLotEntry)
                ViewModel.Order.OddLotOrderEntryVM.GetInstance.EnableDisableOddLotBtn(true);
        }
    }
}
