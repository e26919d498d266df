/*
 * Holds the deposit and margin figures for the trade limit window and keeps them current. Creating
 * the view model or running the refresh command sends a margin position request through
 * BowProcessor. ProcessBowListMarginPositionResponse takes a reply and copies its fields into
 * static properties. Because the values and their change event are static, every instance and
 * binding shares the same figures, and the reply handler needs no instance. A reply with a nonzero
 * code shows its message instead, and exceptions are logged rather than thrown.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.BOWMessageStructure;
using CommonFrontEnd.View.Trade;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace CommonFrontEnd.ViewModel.Trade
{
    class BowTradeLimitVM : INotifyPropertyChanged
    {
        // Events
        public static event EventHandler<PropertyChangedEventArgs> StaticPropertyChanged = (sender, e) => { }; public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// These static backing fields keep the reply text exactly as received, with no parsing,
        /// and are shared by all instances.
        /// </summary>
        private static string _CashDeposit;
        private static string _AdditionalDeposit; 
        private static string _UsedMargin; 
        private static string _DespositRemaining; 
        private static string _ProfitLoss; 
        private static string _MTM; 
        private static string _EquitySales; 

        private RelayCommand _Refresh, _CloseWindowsOnEscape; 

        static void NotifyStaticPropertyChanged(string propertyName)
        {
            // The sender is null because no instance is involved.
            StaticPropertyChanged(null, new PropertyChangedEventArgs(propertyName));
        }
        #region Property
        static public string CashDeposit
        {
            get
            {
                return _CashDeposit; 
            }
            set
            {
                _CashDeposit = value;
                // The name passed must match the property name exactly, or bound controls will not
                // refresh.
                NotifyStaticPropertyChanged("CashDeposit");
            }
        }

        static public string AdditionalDeposit
        {
            get { 
                return _AdditionalDeposit; 
            }
            set
            {
                _AdditionalDeposit = value;
                NotifyStaticPropertyChanged("AdditionalDeposit");
            }
        }

        static public string UsedMargin
        {
            get { 
                return _UsedMargin; 
            }
            set
            {
                _UsedMargin = value;
                NotifyStaticPropertyChanged("UsedMargin");
            }
        }

        static public string DespositRemaining
        {
            get { 
                return _DespositRemaining; 
            }
            set
            {
                _DespositRemaining = value;
                NotifyStaticPropertyChanged("DespositRemaining");
            }
        }

        static public string ProfitLoss
        {
            get { 
                return _ProfitLoss; 
            }
            set
            {
                _ProfitLoss = value;
                NotifyStaticPropertyChanged("ProfitLoss");
            }
        }

        static public string MTM
        {
            get { 
                return _MTM; 
            }
            set
            {
                _MTM = value;
                NotifyStaticPropertyChanged("MTM");
            }
        }

        static public string EquitySales
        {
            get { 
                return _EquitySales; 
            }
            set
            {
                _EquitySales = value;
                NotifyStaticPropertyChanged("EquitySales");
            }
        }
        #endregion
        public RelayCommand BowTradeLimitRefresh
        {
            // Created on first access; later reads return the same command object.
            get { return _Refresh ?? (_Refresh = new RelayCommand(a => BowTradeLimitRefreshWindow())); }
        }
        public RelayCommand CloseWindowsOnEscape
        {
            get { 
                return _CloseWindowsOnEscape ?? (_CloseWindowsOnEscape = new RelayCommand(a => CloseWindowsOnEscape_Click(a))); 
            }
        }

        /// <summary>
        /// Only sends the request. The displayed figures change later, when the reply goes through
        /// ProcessBowListMarginPositionResponse.
        /// </summary>
        void BowTradeLimitRefreshWindow()
        {
            try
            {
                Processor.BOW.BowProcessor.GetBowListMarginPositionRequest();
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
        
        /// <summary>
        /// The request is sent at construction so the figures load when the window opens. Failures
        /// are logged so construction still succeeds.
        /// </summary>
        public BowTradeLimitVM()
        {
            try
            {
                Processor.BOW.BowProcessor.GetBowListMarginPositionRequest();
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
        public static void CloseWindowsOnEscape_Click(Object e)
        {
            // Finds the first open BowTradeLimit window in the application and keeps it in the
            // static mWindow. If none is open, nothing is closed.
            mWindow = Application.Current.Windows.OfType<BowTradeLimit>().FirstOrDefault();
            if (mWindow != null)
            {
                mWindow.Close();
            }           
        }
        public static BowTradeLimit mWindow = null;
        public static void ProcessBowListMarginPositionResponse(BowListMarginPositionReply objResp)
        {
            try
            {
                // A ReplyCode of 0 means success. Any other code leaves every figure at its
                // previous value.
                if (objResp.ReplyCode == 0)
                {
                    CashDeposit = objResp.CashDeposit;
                    AdditionalDeposit = objResp.AdditionalDeposit;
                    // Reply names differ from property names: PLMargin feeds ProfitLoss, MTMMargin
                    // feeds MTM, and DepositUsed feeds UsedMargin.
                    ProfitLoss = objResp.PLMargin;
                    MTM = objResp.MTMMargin;
                    EquitySales = objResp.EquitySales;
                    UsedMargin = objResp.DepositUsed;
                    DespositRemaining = objResp.DepositRemaining;
                }
                else
                {
                    // The message box is modal and blocks this thread until the user presses OK.
                    MessageBox.Show(objResp.ReplyMsg, "BOW Message", MessageBoxButton.OK, MessageBoxImage.Information); 
                }                
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }

        }

    }
}
