using CommonFrontEnd.Common;
using static CommonFrontEnd.Common.Enumerations;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.Order;
using CommonFrontEnd.Processor.Order;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Text;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BroadcastReceiver;
using BroadcastMaster;
using Application = System.Windows.Application;

namespace CommonFrontEnd.ViewModel
{
    
    /// <summary>
    /// View model behind the option calculator window, reached through GETInstance so the window
    /// and every caller share one instance and its state between openings. The result collection is
    /// static, so the grid binding and every instance see the same two rows.
    /// </summary>
    public class OptionCalculatorVM : BaseViewModel
    {
        #region Private Fields
        /// <summary>
        /// Starts at the date part of CommonFunctions.GetDate(). CalculateDate and PopulateLTP read
        /// the expiry from the window's combo box text, not from this field.
        /// </summary>
        DateTime _SelectedExpiryDate = CommonFunctions.GetDate().Date;
        /// <summary>
        /// Number of binomial steps. The tree arrays below are sized for MAX_TREELEVELS + 1 rows
        /// and MAX_TREELEVELS + 2 columns, which is 256 by 257 for 255 steps, so raising this value
        /// without enlarging them makes BinomialPremium index past the array ends.
        /// </summary>
        public int MAX_TREELEVELS = 255;
        /// <summary>
        /// Upper bound on bisection passes in CalculateVolatility, converted to int there, so at
        /// most 500 passes are made.
        /// </summary>
        public double MAXCOUNT = 500;
        /// <summary>
        /// MINSEED and MAXSEED bracket the volatility search in CalculateVolatility. They are in
        /// the same percent units as the volatility input, because CalculatePremium divides
        /// volatility by 100, so the bracket runs from 0.00001% to 100000%.
        /// </summary>
        public double MINSEED = 0.00001;
        public double MAXSEED = 100000.0;
        /// <summary>
        /// The bisection stops once the premiums at the two bracket ends differ by less than this
        /// value.
        /// </summary>
        public double TOLERENCE = 0.00000001;
        public bool flag = false;
        /// <summary>
        /// Whole days from today's login date to the chosen expiry, set by CalculateDate. A
        /// negative count stops the calculation; zero means expiry today.
        /// </summary>
        public double TimetoExpire;
        /// <summary>
        /// Underlying price at each node of the binomial tree, indexed [step, number of up moves].
        /// It is filled and read by BinomialPremium and read again by the AM branch of
        /// CalculateGreeks for finite differences.
        /// </summary>
        public double[,] m_PriceTree_d = new double[256, 257];
        /// <summary>
        /// Option value at each tree node, filled backwards from the last step so that [0,0] ends
        /// up holding the premium.
        /// </summary>
        public double[,] m_PremiumTree_d = new double[256, 257];
        /// <summary>
        /// Last traded price text of the call and put legs shown in the grid's LTP column, or "-"
        /// when no price is known.
        /// </summary>
        public string DisplayCall;
        public string DisplayPut;
        /// <summary>
        /// Pricing inputs in model units (rate, yield and volatility as fractions, time in years),
        /// written by CalculatePremium. BlackScholesPremium and BinomialPremium work from these
        /// fields, so both pricers must be reached through CalculatePremium.
        /// </summary>
        public double m_OStrikePrice_d, m_OSpotPrice_d, m_OInterestRate_d, m_ODividendYield_d, m_OVolatility_d, m_OTimetoExpire_d;
        public string m_OAmerEuro_b, m_OCallPut_b;
        /// <summary>
        /// d1, d2 and their normal probabilities from the latest BlackScholesPremium run, plus the
        /// step length and up and down probabilities from the latest BinomialPremium run.
        /// CalculateGreeks reads them, so they must come from a run on the same inputs.
        /// </summary>
        public double m_Dist1_d, m_Dist2_d, m_NormDist1_ld, m_NormDist2_ld, m_NormNegDist1_ld, m_NormNegDist2_ld, m_timeinterval_d, m_Otimeinterval_d,
                         m_OactualProb_d, m_OProbUp_d, m_OProbDn_d;
        /// <summary>
        /// Greeks of the leg last passed to CalculateGreeks. They are copied into the Call_ or Put_
        /// properties straight after each call, before the next leg overwrites them.
        /// </summary>
        public double m_Delta_d, m_Rho_d, m_Theta_d, m_Gamma_d, m_Vega_d;
        private string _ScripSelectedSegment;
        private string _IntrTypeSelected;
        /// <summary>
        /// Static backing field, so every instance and the static OptionCalculatorOutput property
        /// share one result collection bound to the grid.
        /// </summary>
        private static ObservableCollection<OptionCalculatorModel> _OptionCalculatorOutput;
        private string _SubIntrTypeSelected;
        private List<string> _IntrTypeLst;
        private int _DecimalPoint;
        private double _CallPremiumValue;
        private double _PutPremiumValue;
        private double _Call_Delta;
        private string _SystemTimeText;
        private double _Call_Rho;
        private double _Call_Theta;
        private double _Call_Gamma;
        private double _Call_Vega;
        private double _Put_Delta;
        private double _Put_Rho;
        private double _Put_Theta;
        private double _Put_Gamma;
        private double _Put_Vega;
        /// <summary>
        /// Text inputs start at "0.00"; ClearFields resets them to the same values whenever a new
        /// asset is chosen.
        /// </summary>
        private string _SpotPriceText = "0.00";
        /// <summary>
        /// True when volatility is entered and premiums are computed. False when premiums are
        /// entered and implied volatility is computed.
        /// </summary>
        private bool _isVolatility = true;
        private string _VolatilityText = "0.00";
        private string _PremiumCallText = "0.00";
        private string _PremiumPutText = "0.00";
        /// <summary>
        /// Token of the underlying whose spot is shown. Broadcasts carrying this token update
        /// SpotPriceText through UpdateOC.
        /// </summary>
        private long _AssetTokenNumber;
        /// <summary>
        /// Asset and contract tokens of the currency and commodity futures picked by
        /// PopulateDataForOptionCalculator. SpotPriceBroadcast uses them to read the underlying
        /// value.
        /// </summary>
        public long UsedAssetTokenNumberCurrency;
        public long UsedContractTokenNumberCurrency;
        public long UsedCommodityContractTokenNum;
        public long UsedCommodityAssetTokenNum;
        /// <summary>
        /// Tokens of option legs queried from PopulateLTP. Broadcasts carrying them refresh
        /// DisplayCall or DisplayPut through UpdateLTP.
        /// </summary>
        private long _CALLAssetTokenNumber;
        private long _PUTAssetTokenNumber;
        BindingList<string> _ScripSegmentLst;
        private BindingList<String> _StyleItemSelected;
        private string _CallPut;
        private string _Selected_EXCH;
        private string _StrikePriceText;
        private string _StyleSelected;
        private string _InteresteRateText;
        private string _DividendYieldText;
        private string _ReplyOptionBox;
        private List<string> _Exchange;
        private ObservableCollection<string> _UnderLyingAssetLst;
        private string _UnderAssetSelected;
        private string _UsedIntrType;
        private long _UsedScripCode;
        private ObservableCollection<OptionCalculatorModel> _OptionCalculatorLtpItemSource;
        private ObservableCollection<OptionCalculatorModel> _OptionCalculatorItemSource;
        private OptionCalculatorModel _SelectedItemOptionCalculator;
        private String _ReplyBoxTextColor;
        private RelayCommand _CalculateInterestRate;
        private RelayCommand _Escape_ShortCut;
        private RelayCommand _CalculateCommand;
        private RelayCommand _TwsHelpFile;

        /// <summary>
        /// Single instance returned by GETInstance, and the calculator window it drives.
        /// </summary>
        private static OptionCalculatorVM mobjInstance;
        private static OptionCaculator mWindow;
        #endregion
        /// <summary>
        /// Requires the calculator window to be open already: it takes the first OptionCaculator
        /// among the application's windows and later sets a font on its expiry box, so a missing
        /// window throws a NullReferenceException here. Setting the exchange runs the whole
        /// segment, style and asset cascade before the saved interest rate is read.
        /// </summary>
        public OptionCalculatorVM()
        {
           
            // Also written by EscapeUsingUserControl, which looks the window up again each time it
            // runs.
            mWindow = Application.Current.Windows.OfType<OptionCaculator>().FirstOrDefault();
            OptionCalculatorOutput = new ObservableCollection<OptionCalculatorModel>();
            OnChangeOfExchange();
            ReadIntRateFromFile();
            mWindow.ComboBoxExpiryDate.Font = new System.Drawing.Font("Segoe UI", 9, System.Drawing.FontStyle.Bold);
        }
        /// <summary>
        /// Creates the one view model on first access. Later callers get the same object, including
        /// the inputs and results left from the previous use of the window.
        /// </summary>
        public static OptionCalculatorVM GETInstance
        {
            get
            {
                if (mobjInstance == null)
                {
                    mobjInstance = new OptionCalculatorVM();
                }
                return mobjInstance;
            }
        }
        #region Public Properties

        public string ScripSelectedSegment
        {
            get { return _ScripSelectedSegment; }
            // A non-empty segment resets the style to EU and reloads the underlying assets, which
            // selects an asset and refreshes the inputs. It then sets the strike placeholder to
            // four decimals for Currency and two for Derivative; Commodity keeps the "0.00" that
            // ClearFields set.
            set
            {
                _ScripSelectedSegment = value;
                NotifyPropertyChanged("ScripSelectedSegment");               
                if (value != "")
                {
                    PopulateStyle();
                    PopulateUnderlyingAsset(ScripSelectedSegment);
                    if (ScripSelectedSegment == "Derivative")
                    {
                        StrikePriceText = "0.00";
                    }
                    else if (ScripSelectedSegment == "Currency")
                    {
                        StrikePriceText = "0.0000";
                    }
                }
            }
        }
        public string IntrTypeSelected
        {
            get { return _IntrTypeSelected; }
            set {
                // Null is ignored. An empty string is stored and notified but does not reload the
                // assets.
                if(value != null)
                {
                    _IntrTypeSelected = value;
                    NotifyPropertyChanged("IntrTypeSelected");
                    if (value != "")
                        PopulateUnderlyingAsset(ScripSelectedSegment);
                }
               }
        }
        /// <summary>
        /// Static property, so change notification goes through NotifyStaticPropertyChanged rather
        /// than an instance event.
        /// </summary>
        public static ObservableCollection<OptionCalculatorModel> OptionCalculatorOutput
        {
            get { return _OptionCalculatorOutput; }
            set
            {
                _OptionCalculatorOutput = value;
                NotifyStaticPropertyChanged("OptionCalculatorOutput");
            }
        }
        public string SubIntrTypeSelected
        {
            get { return _SubIntrTypeSelected; }
            set { _SubIntrTypeSelected = value;
                NotifyPropertyChanged("SubIntrTypeSelected");
            }
        }
        public List<string> IntrTypeLst
        {
            get { return _IntrTypeLst; }
            set { _IntrTypeLst = value;
                NotifyPropertyChanged("IntrTypeLst");
            }
        }
        public int DecimalPoint
        {
            get { return _DecimalPoint; }
            set
            {
                _DecimalPoint = value;
                NotifyPropertyChanged("DecimalPoint");
            }
        }
        /// <summary>
        /// Premium results of the last calculation. In premium mode these hold the implied
        /// volatility of each leg instead, which fillDatagrid shows in the Volatility column.
        /// </summary>
        public double CallPremiumValue
        {
            get { return _CallPremiumValue; }
            set
            {
                _CallPremiumValue = value;
                NotifyPropertyChanged("CallPremiumValue");
            }
        }
        public double PutPremiumValue
        {
            get { return _PutPremiumValue; }
            set
            {
                _PutPremiumValue = value;
                NotifyPropertyChanged("PutPremiumValue");
            }
        }
        /// <summary>
        /// Call and put Greeks published after each leg's CalculateGreeks run. fillDatagrid formats
        /// them to four decimals.
        /// </summary>
        public double Call_Delta
        {
            get { return _Call_Delta; }
            set
            {
                _Call_Delta = value;
                NotifyPropertyChanged("Call_Delta");
            }
        }
        public string SystemTimeText
        {
            get { return _SystemTimeText; }
            set
            {
                _SystemTimeText = value;
                NotifyPropertyChanged("SystemTimeText");
            }
        }
        public double Call_Rho
        {
            get { return _Call_Rho; }
            set
            {
                _Call_Rho = value;
                NotifyPropertyChanged("Call_Rho");
            }
        }
        public double Call_Theta
        {
            get { return _Call_Theta; }
            set
            {
                _Call_Theta = value;
                NotifyPropertyChanged("Call_Theta");
            }
        }
        public double Call_Gamma
        {
            get { return _Call_Gamma; }
            set
            {
                _Call_Gamma = value;
                NotifyPropertyChanged("Call_Gamma");
            }
        }
        public double Call_Vega
        {
            get { return _Call_Vega; }
            set
            {
                _Call_Vega = value;
                NotifyPropertyChanged("Call_Vega");
            }
        }
        public double Put_Delta
        {
            get { return _Put_Delta; }
            set
            {
                _Put_Delta = value;
                NotifyPropertyChanged("Put_Delta");
            }
        }
        public double Put_Rho
        {
            get { return _Put_Rho; }
            set
            {
                _Put_Rho = value;
                NotifyPropertyChanged("Put_Rho");
            }
        }
        public double Put_Theta
        {
            get { return _Put_Theta; }
            set
            {
                _Put_Theta = value;
                NotifyPropertyChanged("Put_Theta");
            }
        }
        public double Put_Gamma
        {
            get { return _Put_Gamma; }
            set
            {
                _Put_Gamma = value;
                NotifyPropertyChanged("Put_Gamma");
            }
        }
        public double Put_Vega
        {
            get { return _Put_Vega; }
            set
            {
                _Put_Vega = value;
                NotifyPropertyChanged("Put_Vega");
            }
        }

        /// <summary>
        /// Set by SpotPriceBroadcast. Besides routing broadcasts, it is the scrip code
        /// CreateMemberQueryRequest places in new queries and the key for the objDicDP fallback in
        /// UpdateOC and UpdateLTP.
        /// </summary>
        public long AssetTokenNumber
        {
            get
            {
                return _AssetTokenNumber;
            }
            set
            {
                _AssetTokenNumber = value;
                NotifyPropertyChanged("AssetTokenNumber");
            }
        }

        /// <summary>
        /// Set in PopulateLTP after a query is sent for a call contract.
        /// objBroadCastProcessor_OnBroadCastRecievedNew compares incoming tokens with it.
        /// </summary>
        public long CALLAssetTokenNumber
        {
            get
            {
                return _CALLAssetTokenNumber;
            }
            set
            {
                _CALLAssetTokenNumber = value;
                NotifyPropertyChanged("CALLAssetTokenNumber");
            }
        }

        /// <summary>
        /// Put-leg counterpart of CALLAssetTokenNumber.
        /// </summary>
        public long PUTAssetTokenNumber
        {
            get
            {
                return _PUTAssetTokenNumber;
            }
            set
            {
                _PUTAssetTokenNumber = value;
                NotifyPropertyChanged("PUTAssetTokenNumber");
            }
        }
        public BindingList<string> ScripSegmentLst
        {
            get { return _ScripSegmentLst; }
            set
            {
                _ScripSegmentLst = value;
                NotifyPropertyChanged("ScripSegmentLst");
            }
        }
        public BindingList<string> StyleItemSelected
        {
            get { return _StyleItemSelected; }
            set { _StyleItemSelected = value;
                NotifyPropertyChanged("StyleItemSelected");
            }
        }
        public string CallPut
        {
            get { return _CallPut; }
            set { _CallPut = value;
                NotifyPropertyChanged("CallPut");
            }
        }
        public string Selected_EXCH
        {
            get { return _Selected_EXCH; }
            set
            {
                // Every assignment, even of the same value, rebuilds the segment list and selects
                // Derivative, which restarts the asset cascade.
                _Selected_EXCH = value;
                NotifyPropertyChanged("Selected_EXCH");
                PopulateSegment();
            }
        }
        public string StrikePriceText
        {
            get { return _StrikePriceText; }
            set
            {
                _StrikePriceText = value;
                NotifyPropertyChanged("StrikePriceText");
            }
        }
        public DateTime SelectedExpiryDate
        {
            get { return _SelectedExpiryDate; }
            set { _SelectedExpiryDate = value;
                NotifyPropertyChanged("SelectedExpiryDate");
            }
        }
        public string SpotPriceText
        {
            get { return _SpotPriceText; }
            set
            {
                _SpotPriceText = value;
                NotifyPropertyChanged("SpotPriceText");
            }
        }
        public bool IsVolatility
        {
            get { return _isVolatility; }
            set
            {
                _isVolatility = value;
                NotifyPropertyChanged("IsVolatility");
            }
        }
        public string StyleSelected
        {
            get { return _StyleSelected; }
            set { _StyleSelected = value;
                NotifyPropertyChanged("StyleSelected");
            }
        }
        public string InteresteRateText
        {
            get { return _InteresteRateText; }
            set { _InteresteRateText = value;
                NotifyPropertyChanged("InteresteRateText");
            }
        }

        public string DividendYieldText
        {
            get { return _DividendYieldText; }
            set { _DividendYieldText = value;
                NotifyPropertyChanged("DividendYieldText");
            }
        }

        public string VolatilityText
        {
            get { return _VolatilityText; }
            set { _VolatilityText = value;
                NotifyPropertyChanged("VolatilityText");
            }
        }
        public string PremiumCallText
        {
            get { return _PremiumCallText; }
            set { _PremiumCallText = value;
                NotifyPropertyChanged("PremiumCallText");
            }
        }
        public string PremiumPutText
        {
            get { return _PremiumPutText; }
            set { _PremiumPutText = value;
                NotifyPropertyChanged("PremiumPutText");
            }
        }

        /// <summary>
        /// Message shown under the inputs. It is emptied at the start of a run and set to an error
        /// or a success message.
        /// </summary>
        public string ReplyOptionBox
        {
            get { return _ReplyOptionBox; }
            set
            {
                _ReplyOptionBox = value;
                NotifyPropertyChanged("ReplyOptionBox");
            }
        }
        public List<string> Exchange
        {
            get { return _Exchange; }
            set { _Exchange = value;
                NotifyPropertyChanged("Exchange");
            }
        }
        public ObservableCollection<string> UnderLyingAssetLst
        {
            get { return _UnderLyingAssetLst; }
            set { _UnderLyingAssetLst = value;
                NotifyPropertyChanged("UnderLyingAssetLst");
            }
        }
        public string UnderAssetSelected
        {
            get { return _UnderAssetSelected; }
            set {
                // The refresh runs only on a real change: assigning the current name again does
                // nothing, and null is stored without notification. The order below matters,
                // because SpotPriceBroadcast uses the tokens that PopulateDataForOptionCalculator
                // has just set.
                if (value != null && _UnderAssetSelected!= value)
                {
                    _UnderAssetSelected = value;
                    NotifyPropertyChanged("UnderAssetSelected");

                    if (value != "")
                    {

                        // Records the time of the refresh on the window as HH:mm:ss.
                        DateTime currentValue = CommonFunctions.GetCurrentTime();
                        this.SystemTimeText = Convert.ToDateTime(currentValue).ToString("HH:mm:ss");

                        ClearFields();
                        PopulateDataForOptionCalculator(ScripSelectedSegment);
                        SpotPriceBroadcast();
                       
                        // If no spot could be found, a market-information query is sent for the
                        // underlying. Its answer arrives as a broadcast that UpdateOC turns into
                        // the spot.
                        if (SpotPriceText == "" || SpotPriceText == "0.00")
                        {
                            MemberQueryOC(AssetTokenNumber);
                        }
                    }
                }
                else if (value == null)
                    _UnderAssetSelected = value;
            }
        }
        public string UsedIntrType
        {
            get { return _UsedIntrType; }
            set {
                // Null is ignored, so the previous instrument type stays in place for
                // SpotPriceBroadcast.
                if(value != null)
                {
                    _UsedIntrType = value;
                    NotifyPropertyChanged("UsedIntrType");
                }
                 }
        }
        public long UsedScripCode
        {
            get { return _UsedScripCode; }
            set { _UsedScripCode = value;
                NotifyPropertyChanged("UsedScripCode");
            }
        }
        /// <summary>
        /// Option legs matched by PopulateLTP or GetLTP, one row per CE or PE contract.
        /// </summary>
        public ObservableCollection<OptionCalculatorModel> OptionCalculatorLtpItemSource
        {
            get { return _OptionCalculatorLtpItemSource; }
            set {
                _OptionCalculatorLtpItemSource = value;
                NotifyPropertyChanged("OptionCalculatorLtpItemSource");
            }
        }
        /// <summary>
        /// Futures of the selected asset listed by PopulateDataForOptionCalculator.
        /// </summary>
        public ObservableCollection<OptionCalculatorModel> OptionCalculatorItemSource
        {
            get { return _OptionCalculatorItemSource; }
            set {
                _OptionCalculatorItemSource = value;
                NotifyPropertyChanged("OptionCalculatorItemSource");
            }
        }
        public OptionCalculatorModel SelectedItemOptionCalculator
        {
            get { return _SelectedItemOptionCalculator; }
            set {
                _SelectedItemOptionCalculator = value;
                NotifyPropertyChanged("SelectedItemOptionCalculator");
            }
        }
        public String ReplyBoxTextColor
        {
            get { return _ReplyBoxTextColor; }
            set
            {
                // Null is ignored, so the reply box keeps its last colour. The code uses "Red"
                // while validating and "Black" once results or a saved rate are shown.
                if (value != null)
                {
                    _ReplyBoxTextColor = value;
                    NotifyPropertyChanged("ReplyBoxTextColor");
                }
            }
        }
        public RelayCommand CalculateInterestRate
        {
            get
            {
                // Each command is created on first read and reused afterwards. This one saves the
                // typed interest rate to the settings file.
                return _CalculateInterestRate ?? (_CalculateInterestRate = new RelayCommand(param => SaveInterestRate()));
            }
        }
        public RelayCommand Escape_ShortCut
        {
            // Escape hides the window through EscapeUsingUserControl; Calculate runs
            // OnClickOfCalculate with the command parameter.
            get { return _Escape_ShortCut ?? (_Escape_ShortCut = new RelayCommand(e => EscapeUsingUserControl(e))); }
        }
        public RelayCommand CalculateCommand
        {
            get { return _CalculateCommand ?? (_CalculateCommand = new RelayCommand(e => OnClickOfCalculate(e))); }
        }
        public RelayCommand TwsHelpFile
        {
            get
            {
                // Acts only when the help file exists. A still-running process held in
                // HelpFileCHMProcess is killed first, then the file opens at the option calculator
                // page.
                return _TwsHelpFile ?? (_TwsHelpFile = new RelayCommand(e =>
                {
                    if (System.IO.File.Exists(MainWindowVM.DirectoryCHMFile.ToString()))
                    {
                        if (HelpFileCHMProcess != null && !HelpFileCHMProcess.HasExited)
                        {
                            HelpFileCHMProcess.Kill();
                        }
                        System.Windows.Forms.Help.ShowHelp(null, MainWindowVM.DirectoryCHMFile.ToString(), "optioncalculator.htm");
                    }
                }));
            }
        }
        /// <summary>
        /// Static, so one help process reference is shared by every instance.
        /// </summary>
        public static System.Diagnostics.Process HelpFileCHMProcess;
        #endregion
        #region Public Methods/Functions
        /// <summary>
        /// Reads the saved exchange from the "GENERAL OS" settings section and falls back to
        /// ZALVITRO when it is missing. Each assignment to Selected_EXCH runs PopulateSegment, so a
        /// missing setting runs the cascade twice. The list offered to the user holds ZALVITRO
        /// only.
        /// </summary>
        private void OnChangeOfExchange()
        {
            Exchange = new List<string>();
            Selected_EXCH = MainWindowVM.parserOS.GetSetting("GENERAL OS", "SelectedExchange");
            if (Selected_EXCH == null)
                Selected_EXCH = Enumerations.Order.Exchanges.ZALVITRO.ToString();
            Exchange.Add(Enumerations.Order.Exchanges.ZALVITRO.ToString());
        }

        /// <summary>
        /// Offers Derivative, Currency and Commodity and selects Derivative, which through the
        /// ScripSelectedSegment setter loads the styles and assets. Errors are logged and leave the
        /// list as far as it got.
        /// </summary>
        private void PopulateSegment()
        {
            try
            {
                ScripSegmentLst = new BindingList<string>();

                ScripSegmentLst.Add(Enumerations.Order.ScripSegment.Derivative.ToString());
                ScripSegmentLst.Add(Enumerations.Order.ScripSegment.Currency.ToString());
                ScripSegmentLst.Add(Enumerations.Order.ScripSegment.Commodity.ToString());

                ScripSelectedSegment = Enumerations.Order.ScripSegment.Derivative.ToString();
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }

        /// <summary>
        /// EU and AM are the two style codes CalculatePremium recognises: EU prices with
        /// Black-Scholes, AM with the binomial tree, and any other code yields -1. EU is the
        /// default after each segment change.
        /// </summary>
        private void PopulateStyle()
        {
            try
            {
                StyleItemSelected = new BindingList<string>();
                StyleItemSelected.Add("EU");
                StyleItemSelected.Add("AM");
                StyleSelected = "EU";
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }

        /// <summary>
        /// Rebuilds UnderLyingAssetLst from the master dictionary of the given segment and selects
        /// a default, which through the UnderAssetSelected setter refreshes the inputs and the
        /// spot. Derivative and currency names are distinct and sorted; commodity names are
        /// distinct in dictionary order. An empty list selects "", which is stored without a
        /// refresh. An unrecognised segment leaves the list unchanged.
        /// </summary>
        public void PopulateUnderlyingAsset(string Segment)
        {
            try
            {
                string scripCodeString = string.Empty;
                string strOutput = string.Empty;
                String Seg = "W";
                int TokenNo = 0;
                int Direction = 5;
                if (Segment == Enumerations.Order.ScripSegment.Derivative.ToString())
                {
                    // Clearing the existing collection instead of replacing it keeps the bound
                    // combo box attached to the same object.
                    if (UnderLyingAssetLst == null)
                        UnderLyingAssetLst = new ObservableCollection<string>();
                    else
                        UnderLyingAssetLst.Clear();

                    if (Segment == Enumerations.Order.ScripSegment.Derivative.ToString())
                    {
                        // Distinct runs after OrderBy and keeps the sorted order, so values with
                        // assets B, A, B list as A, B.
                        var underlyingLst = MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO.Values.Cast<DerivativeMasterBase>().OrderBy(y => y.UnderlyingAsset).Select(x => x.UnderlyingAsset).Distinct();
                        foreach (string item in underlyingLst)
                        {
                            UnderLyingAssetLst.Add(item);
                        }
                    }
                    if (UnderLyingAssetLst != null && UnderLyingAssetLst.Count() > 0)
                        UnderAssetSelected = UnderLyingAssetLst[0];
                    else
                    {
                        UnderAssetSelected = "";
                    }
                }
                if (Segment == Enumerations.Order.ScripSegment.Currency.ToString())
                {
                    if (UnderLyingAssetLst == null)
                        UnderLyingAssetLst = new ObservableCollection<string>();
                    else
                        UnderLyingAssetLst.Clear();

                    if (Segment == Enumerations.Order.ScripSegment.Currency.ToString())
                    {
                        var underlyingLst = MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO.Values.Cast<CurrencyMasterBase>().OrderBy(y => y.UnderlyingAsset).Select(x => x.UnderlyingAsset).Distinct();
                        foreach (string item in underlyingLst)
                        {
                            UnderLyingAssetLst.Add(item);
                        }
                    }
                    if (UnderLyingAssetLst != null && UnderLyingAssetLst.Count() > 0)
                    {
                        // USDINR is preferred when present; otherwise the alphabetically first
                        // currency underlying is chosen.
                        if (UnderLyingAssetLst.Contains("USDINR"))
                            UnderAssetSelected = "USDINR";
                        else
                            UnderAssetSelected = UnderLyingAssetLst[0];
                    }
                    else
                    {
                        UnderAssetSelected = "";
                    }

                }
                if (Segment == Enumerations.Order.ScripSegment.Commodity.ToString())
                {
                    if (UnderLyingAssetLst == null)
                        UnderLyingAssetLst = new ObservableCollection<string>();
                    else
                        UnderLyingAssetLst.Clear();

                    if (Segment == Enumerations.Order.ScripSegment.Commodity.ToString())
                    {
                        // Commodity names come from Asset and are not sorted, so the default is
                        // the first distinct asset in the dictionary's enumeration order.
                        var underlyingLst = MasterSharedMemory.objMasterCommodityDictBaseZALVITRO.Values.Cast<ZALVITROCommodityMasterBaseCO>().Select(x => x.Asset).Distinct();
                        foreach (string item in underlyingLst)
                        {
                            UnderLyingAssetLst.Add(item);
                        }
                    }
                    if (UnderLyingAssetLst != null && UnderLyingAssetLst.Count() > 0)
                        UnderAssetSelected = UnderLyingAssetLst[0];
                    else
                    {
                        UnderAssetSelected = "";
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
        #region onCalculate
        /// <summary>
        /// Validates and rescales the typed inputs, prices both legs and fills the grid. Each
        /// failed check writes a red message and returns early, leaving the later inputs untouched.
        /// Text that Convert.ToDecimal cannot parse throws, is logged by the catch, and leaves the
        /// reply box empty. The inputs in use are overwritten with their rescaled text, and after
        /// success the input of the other mode is reset to 0.00.
        /// </summary>
        public void OnClickOfCalculate(object e)
        {
            try
            {
                this.ReplyOptionBox = string.Empty;
                // PopulateLTP reads StrikePriceText as typed, so it runs before the strike is
                // rewritten below with its scaled value. It also sets DisplayCall and DisplayPut
                // for the grid's LTP column.
                PopulateLTP(ScripSelectedSegment);

                if (OptionCalculatorOutput != null && OptionCalculatorOutput.Count > 0)
                    OptionCalculatorOutput.Clear();
                // Red stays in effect for any validation message; fillDatagrid switches to black
                // only after a successful run.
                ReplyBoxTextColor = "Red";
                // The strike must lie in (0, 9999999]. On failure it is reset to the segment's
                // placeholder, with four decimals for Currency.
                if (string.IsNullOrWhiteSpace(StrikePriceText) || Convert.ToDecimal(StrikePriceText) <= 0 || Convert.ToDecimal(StrikePriceText) > 9999999)
                {
                    if (ScripSelectedSegment == "Currency")
                        StrikePriceText = "0.0000";
                    else
                        StrikePriceText = "0.00";
                    ReplyOptionBox = "Strike price should be > 0 and <= 9999999";                    
                    return;
                }

                if (ScripSelectedSegment == "Currency")
                    StrikePriceText = CommonFunctions.DisplayInDecimalFormatTouch(Convert.ToDecimal(StrikePriceText) * 10000, 4);
                else if (ScripSelectedSegment == "Derivative" || ScripSelectedSegment == "Commodity")
                    StrikePriceText = CommonFunctions.DisplayInDecimalFormatTouch(Convert.ToDecimal(StrikePriceText) * 100, 2);

                if (!IsVolatility)
                {
                    // Premium mode: each premium must lie in [0, 21400000) and the spot in (0,
                    // 21400000]. Each accepted value is rescaled by 100 in place, and after the
                    // spot is rescaled both premiums must stay below it.
                    if (string.IsNullOrWhiteSpace(PremiumCallText) || Convert.ToDecimal(PremiumCallText) < 0 || Convert.ToDecimal(PremiumCallText) >= 21400000)
                    {
                        PremiumCallText = "0.00";
                        ReplyOptionBox = "Call premium should be >= 0 and < 21400000";
                        return;
                    }
                    PremiumCallText = CommonFunctions.DisplayInDecimalFormatTouch(Convert.ToDecimal(PremiumCallText) * 100, 2);

                    if (string.IsNullOrWhiteSpace(PremiumPutText) || Convert.ToDecimal(PremiumPutText) < 0 ||  Convert.ToDecimal(PremiumPutText) >= 21400000)
                    {
                        PremiumPutText = "0.00";
                        ReplyOptionBox = "Put premium should be >= 0 and < 21400000";
                        return;
                    }
                    PremiumPutText = CommonFunctions.DisplayInDecimalFormatTouch(Convert.ToDecimal(PremiumPutText) * 100, 2);


                    if (string.IsNullOrWhiteSpace(SpotPriceText) || Convert.ToDecimal(SpotPriceText) <= 0 || Convert.ToDecimal(SpotPriceText) > 21400000)
                    {
                        ReplyOptionBox = "Spot Price should be > 0 and <= 21400000";
                        return;
                    }

                    SpotPriceText = CommonFunctions.DisplayInDecimalFormatTouch(Convert.ToDecimal(SpotPriceText) * 100, 2);
                    // Compares the rescaled premiums with the rescaled spot, so both sides are on
                    // the same scale.
                    if (Convert.ToDecimal(PremiumCallText) >= Convert.ToDecimal(SpotPriceText) || Convert.ToDecimal(PremiumPutText) >= Convert.ToDecimal(SpotPriceText))
                    {
                        ReplyOptionBox = "Premium should be less than spot price";
                        return;
                    }
                   
                    PremiumCallText = CommonFunctions.DisplayInDecimalFormatTouch((Convert.ToDecimal(PremiumCallText) * 100), 2);
                }
                else
                {
                    // Volatility mode: volatility must lie in [0, 99999] and the spot in (0,
                    // 21400000]. Both are rescaled by 100 like the other inputs, and the premium
                    // inputs are reset to 0.00 after the calculation.
                    if (string.IsNullOrWhiteSpace(VolatilityText) || Convert.ToDecimal(VolatilityText) < 0 || Convert.ToDecimal(VolatilityText) >99999)
                    {
                        ReplyOptionBox = "Volatility should be between 0 - 99999";
                        return;
                    }
                    VolatilityText = CommonFunctions.DisplayInDecimalFormatTouch((Convert.ToDecimal(VolatilityText) * 100), 2);

                    if (string.IsNullOrWhiteSpace(SpotPriceText) || Convert.ToDecimal(SpotPriceText) <= 0 || Convert.ToDecimal(SpotPriceText) > 21400000)
                    {
                        ReplyOptionBox = "Spot Price should be > 0 and <= 21400000";
                        return;
                    }           

                    SpotPriceText = CommonFunctions.DisplayInDecimalFormatTouch(Convert.ToDecimal(SpotPriceText) * 100, 2);
                }
                // The interest rate must lie in (0, 999] and the dividend yield in [0, 9999999].
                // Both are rescaled by 100, and CalculatePremium and CalculateGreeks then divide
                // the numbers they receive by 100.
                if (string.IsNullOrWhiteSpace(InteresteRateText) || Convert.ToDecimal(InteresteRateText) <= 0 || Convert.ToDecimal(InteresteRateText) > 999)
                {
                    ReplyOptionBox = "Interest Rate should be > 0 and <= 999";
                    return;
                }
                InteresteRateText = CommonFunctions.DisplayInDecimalFormatTouch(Convert.ToDecimal(InteresteRateText) * 100, 2);
                if (string.IsNullOrWhiteSpace(DividendYieldText) || Convert.ToDecimal(DividendYieldText) < 0 || Convert.ToDecimal(DividendYieldText) > 9999999)
                {
                    ReplyOptionBox = "Dividend Yield should be between 0 - 9999999";
                    return;
                }
                DividendYieldText = CommonFunctions.DisplayInDecimalFormatTouch(Convert.ToDecimal(DividendYieldText) * 100, 2);

                // CalculateDate sets TimetoExpire from the expiry box. An expiry before today
                // gives a negative count and stops here. Today itself gives 0, which both pricers
                // treat as expiry (intrinsic value) and for which CalculateGreeks leaves the m_
                // Greek fields as they were.
                CalculateDate();
                if (TimetoExpire < 0)
                {
                    ReplyOptionBox = "Please enter date greater than or equal to today.";
                    return;
                }

                // Runs when volatility mode is on and the spot is nonzero; otherwise the
                // premium-mode path below runs. Each leg calls CalculatePremium and then
                // CalculateGreeks with identical arguments, because the Greeks read d1, d2 and
                // their probabilities, or the trees, left in the shared fields by the premium run.
                // The call leg is published to the Call_ properties before the put leg overwrites
                // those shared fields.
                if (Convert.ToDecimal(SpotPriceText) != 0 && IsVolatility)
                {
                    CallPremiumValue = CalculatePremium(StyleSelected, Convert.ToDouble(StrikePriceText), Convert.ToDouble(SpotPriceText),
                    Convert.ToDouble(InteresteRateText), Convert.ToDouble(DividendYieldText), Convert.ToDouble(VolatilityText),
                    TimetoExpire, "CALL");
                    CalculateGreeks(Convert.ToDouble(StrikePriceText), Convert.ToDouble(SpotPriceText),
                          Convert.ToDouble(InteresteRateText), Convert.ToDouble(DividendYieldText), Convert.ToDouble(VolatilityText),
                           TimetoExpire, "CALL", StyleSelected);
                    // A Greek whose text form is "-0.0000" is replaced by 0 before it is
                    // published. The same check repeats for each Greek of each leg.
                    if (Convert.ToString(m_Delta_d) == "-0.0000")
                    {
                        m_Delta_d = 0;
                    }
                    Call_Delta = m_Delta_d;
                    if (Convert.ToString(m_Rho_d) == "-0.0000")
                    {
                        m_Rho_d = 0;
                    }
                    Call_Rho = m_Rho_d;
                    if (Convert.ToString(m_Theta_d) == "-0.0000")
                    {
                        m_Theta_d = 0;
                    }
                    Call_Theta = m_Theta_d;
                    if (Convert.ToString(m_Gamma_d) == "-0.0000")
                    {
                        m_Gamma_d = 0;
                    }
                    Call_Gamma = m_Gamma_d;
                    if (Convert.ToString(m_Vega_d) == "-0.0000")
                    {
                        m_Vega_d = 0;
                    }
                    Call_Vega = m_Vega_d;
                    PutPremiumValue = CalculatePremium(StyleSelected, Convert.ToDouble(StrikePriceText), Convert.ToDouble(SpotPriceText),
                    Convert.ToDouble(InteresteRateText), Convert.ToDouble(DividendYieldText), Convert.ToDouble(VolatilityText),
                    TimetoExpire, "PUT");
                    CalculateGreeks(Convert.ToDouble(StrikePriceText), Convert.ToDouble(SpotPriceText),
                          Convert.ToDouble(InteresteRateText), Convert.ToDouble(DividendYieldText), Convert.ToDouble(VolatilityText),
                           TimetoExpire, "PUT", StyleSelected);
                    if (Convert.ToString(m_Delta_d) == "-0.0000")
                    {
                        m_Delta_d = 0;
                    }
                    Put_Delta = m_Delta_d;
                    if (Convert.ToString(m_Rho_d) == "-0.0000")
                    {
                        m_Rho_d = 0;
                    }
                    Put_Rho = m_Rho_d;
                    if (Convert.ToString(m_Theta_d) == "-0.0000")
                    {
                        m_Theta_d = 0;
                    }
                    Put_Theta = m_Theta_d;
                    if (Convert.ToString(m_Gamma_d) == "-0.0000")
                    {
                        m_Gamma_d = 0;
                    }
                    Put_Gamma = m_Gamma_d;
                    if (Convert.ToString(m_Vega_d) == "-0.0000")
                    {
                        m_Vega_d = 0;
                    }
                    Put_Vega = m_Vega_d;
                }
                else
                {
                    // Premium mode: CalculateVolatility returns the implied volatility in percent
                    // units and it is kept in CallPremiumValue, which fillDatagrid shows in the
                    // Volatility column. That volatility is then passed to CalculateGreeks in
                    // place of a typed one.
                    CallPremiumValue = CalculateVolatility(StyleSelected, Convert.ToDouble(StrikePriceText), Convert.ToDouble(SpotPriceText),
                        Convert.ToDouble(InteresteRateText), Convert.ToDouble(DividendYieldText), Convert.ToDouble(PremiumCallText), TimetoExpire, 
                        "CALL");
                    CalculateGreeks(Convert.ToDouble(StrikePriceText), Convert.ToDouble(SpotPriceText),
                        Convert.ToDouble(InteresteRateText), Convert.ToDouble(DividendYieldText), Convert.ToDouble(CallPremiumValue), 
                          TimetoExpire,"CALL", StyleSelected);
                    if (Convert.ToString(m_Delta_d) == "-0.0000")
                    {
                        m_Delta_d = 0;
                    }
                    Call_Delta = m_Delta_d;
                    if (Convert.ToString(m_Rho_d) == "-0.0000")
                    {
                        m_Rho_d = 0;
                    }
                    Call_Rho = m_Rho_d;
                    if (Convert.ToString(m_Theta_d) == "-0.0000")
                    {
                        m_Theta_d = 0;
                    }
                    Call_Theta = m_Theta_d;
                    if (Convert.ToString(m_Gamma_d) == "-0.0000")
                    {
                        m_Gamma_d = 0;
                    }
                    Call_Gamma = m_Gamma_d;
                    if (Convert.ToString(m_Vega_d) == "-0.0000")
                    {
                        m_Vega_d = 0;
                    }
                    Call_Vega = m_Vega_d;
                    // Put leg of premium mode: the implied volatility from the entered put premium
                    // is kept in PutPremiumValue and fed to the put Greeks.
                    PutPremiumValue = CalculateVolatility(StyleSelected, Convert.ToDouble(StrikePriceText), Convert.ToDouble(SpotPriceText),
                        Convert.ToDouble(InteresteRateText), Convert.ToDouble(DividendYieldText), Convert.ToDouble(PremiumPutText), TimetoExpire, 
                        "PUT");
                    CalculateGreeks(Convert.ToDouble(StrikePriceText), Convert.ToDouble(SpotPriceText),
                             Convert.ToDouble(InteresteRateText), Convert.ToDouble(DividendYieldText), Convert.ToDouble(PutPremiumValue),
                              TimetoExpire, "PUT", StyleSelected);
                    if (Convert.ToString(m_Delta_d) == "-0.0000")
                    {
                        m_Delta_d = 0;
                    }
                    Put_Delta = m_Delta_d;
                    if (Convert.ToString(m_Rho_d) == "-0.0000")
                    {
                        m_Rho_d = 0;
                    }
                    Put_Rho = m_Rho_d;
                    if (Convert.ToString(m_Theta_d) == "-0.0000")
                    {
                        m_Theta_d = 0;
                    }
                    Put_Theta = m_Theta_d;
                    if (Convert.ToString(m_Gamma_d) == "-0.0000")
                    {
                        m_Gamma_d = 0;
                    }
                    Put_Gamma = m_Gamma_d;
                    if (Convert.ToString(m_Vega_d) == "-0.0000")
                    {
                        m_Vega_d = 0;
                    }
                    Put_Vega = m_Vega_d;
                }

                // Resets the input the chosen mode did not use: the volatility text after a
                // premium-mode run, and both premium texts after a volatility-mode run.
                if (!IsVolatility)
                {
                    VolatilityText = "0.00";
                }
                else
                {
                    PremiumPutText = "0.00";
                    PremiumCallText = "0.00";
                }

                // fillDatagrid reads the Call_, Put_ and premium properties set above, so it comes
                // last.
                fillDatagrid();

            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }

        /// <summary>
        /// Replaces the grid contents with one CALL row and one PUT row built from the current
        /// results. It is also called for every leg-price broadcast through UpdateLTP, so it
        /// rebuilds from whatever values the last calculation left. It ends by turning the reply
        /// box black and naming the mode used.
        /// </summary>
        public void fillDatagrid()
        {
            try
            {
                if (OptionCalculatorOutput != null && OptionCalculatorOutput.Count > 0)
                    OptionCalculatorOutput.Clear();

                OptionCalculatorModel objOptionCalculatorModel = new OptionCalculatorModel();
                objOptionCalculatorModel.IsType = "CALL";

                // In premium mode the Premium column shows the entered text and the Volatility
                // column shows the computed volatility held in CallPremiumValue; in volatility
                // mode the roles swap. Computed numbers use the 0.0000 format, so 10.45058 shows
                // as 10.4506.
                if (!IsVolatility)
                {
                    objOptionCalculatorModel.Premium = string.Format("{0:0.00)}", PremiumCallText);
                }
                else
                {
                    objOptionCalculatorModel.Premium = Convert.ToString(string.Format("{0:0.0000}", CallPremiumValue));
                }
                if (IsVolatility)
                {
                    objOptionCalculatorModel.Volatility = string.Format("{0:0.00)}", VolatilityText);
                }
                else
                {
                    objOptionCalculatorModel.Volatility = Convert.ToString(string.Format("{0:0.0000}", CallPremiumValue));
                }
                objOptionCalculatorModel.Delta = Convert.ToString(string.Format("{0:0.0000}", Call_Delta));
                objOptionCalculatorModel.Theta = Convert.ToString(string.Format("{0:0.0000}", Call_Theta));
                objOptionCalculatorModel.Gamma = Convert.ToString(string.Format("{0:0.0000}", Call_Gamma));
                objOptionCalculatorModel.Rho = Convert.ToString(string.Format("{0:0.0000}", Call_Rho));
                objOptionCalculatorModel.Vega = Convert.ToString(string.Format("{0:0.0000}", Call_Vega));
                // The LTP text comes from PopulateLTP or UpdateLTP and is "-" when no price is
                // known.
                objOptionCalculatorModel.LTP = DisplayCall;
                OptionCalculatorOutput.Add(objOptionCalculatorModel);

                OptionCalculatorModel objOptionCalculatorput = new OptionCalculatorModel();
                objOptionCalculatorput.IsType = "PUT";
                if (!IsVolatility)
                {
                    objOptionCalculatorput.Premium = string.Format("{0:0.00)}", PremiumPutText);
                }
                else
                {
                    objOptionCalculatorput.Premium = Convert.ToString(string.Format("{0:0.0000}", PutPremiumValue));
                }
                if (IsVolatility)
                {
                    objOptionCalculatorput.Volatility = string.Format("{0:0.00)}", VolatilityText);
                }
                else
                {
                    objOptionCalculatorput.Volatility = Convert.ToString(string.Format("{0:0.0000}", PutPremiumValue));
                }
                objOptionCalculatorput.Delta = Convert.ToString(string.Format("{0:0.0000}", Put_Delta));
                objOptionCalculatorput.Gamma = Convert.ToString(string.Format("{0:0.0000}", Put_Gamma));
                objOptionCalculatorput.Rho = Convert.ToString(string.Format("{0:0.0000}", Put_Rho));
                objOptionCalculatorput.Vega = Convert.ToString(string.Format("{0:0.0000}", Put_Vega));
                objOptionCalculatorput.Theta = Convert.ToString(string.Format("{0:0.0000}", Put_Theta));
                objOptionCalculatorput.LTP = DisplayPut;
                OptionCalculatorOutput.Add(objOptionCalculatorput);
                ReplyBoxTextColor = "Black";
                if (IsVolatility)
                {
                    ReplyOptionBox = "Output Calculated on Volatility";
                }
                else
                {
                    ReplyOptionBox = "Output Calculated on Premium";
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
        /// <summary>
        /// Lists the futures of the selected underlying and records the tokens SpotPriceBroadcast
        /// needs. Derivative keeps the first IF or SF contract found as UsedScripCode and sets
        /// UsedIntrType to FutIndex for IF or FutStock for SF. Currency and commodity overwrite
        /// their tokens on every match, so the last contract in enumeration order wins. When
        /// nothing matches, the tokens from the previous asset stay in place.
        /// </summary>
        public void PopulateDataForOptionCalculator(string Segment)
        {
            try
            {
                string scripCodeString = string.Empty;
                if (Segment == Enumerations.Order.ScripSegment.Derivative.ToString())
                {
                    if (OptionCalculatorItemSource == null)
                        OptionCalculatorItemSource = new ObservableCollection<OptionCalculatorModel>();
                    else
                        OptionCalculatorItemSource.Clear();
                    // Marks that the first contract has been taken, so later futures are still
                    // listed but do not change UsedScripCode or UsedIntrType.
                    Boolean Fnd = false;
                    foreach (var item in MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO.Values.Cast<DerivativeMasterBase>().Where(x => x.UnderlyingAsset == UnderAssetSelected && (x.InstrumentType == "IF" || x.InstrumentType == "SF")))
                    {
                        OptionCalculatorModel objOptionCalculatorModel = new OptionCalculatorModel();
                        objOptionCalculatorModel.ScripId = item.ScripId;
                        objOptionCalculatorModel.ScripCode = item.ContractTokenNum;

                        if (Fnd == false)
                        {
                            UsedScripCode = item.ContractTokenNum;
                            if (item.InstrumentType == "IF")
                                UsedIntrType = Enumerations.Order.DervInstrumentType.FutIndex.ToString();
                            else if (item.InstrumentType == "SF")
                                UsedIntrType = Enumerations.Order.DervInstrumentType.FutStock.ToString();
                            Fnd = true;
                        }

                        OptionCalculatorItemSource.Add(objOptionCalculatorModel);
                    }
                }
                if (Segment == Enumerations.Order.ScripSegment.Currency.ToString())
                {
                    if (OptionCalculatorItemSource == null)
                        OptionCalculatorItemSource = new ObservableCollection<OptionCalculatorModel>();
                    else
                        OptionCalculatorItemSource.Clear();

                    // Matches by substring, so any instrument type containing "FUT" qualifies.
                    foreach (var item in MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO.Values.Cast<CurrencyMasterBase>().Where(x => x.UnderlyingAsset == UnderAssetSelected && x.InstrumentType.Contains("FUT")))
                    {
                        OptionCalculatorModel objOptionCalculatorModel = new OptionCalculatorModel();

                        objOptionCalculatorModel.ScripId = item.ScripId;
                        objOptionCalculatorModel.ScripCode = item.ContractTokenNum;
                        objOptionCalculatorModel.AssetTokenNumber = item.AssestTokenNum;

                        UsedAssetTokenNumberCurrency = item.AssestTokenNum;
                        UsedContractTokenNumberCurrency = item.ContractTokenNum;

                        OptionCalculatorItemSource.Add(objOptionCalculatorModel);
                    }
                }
                if (Segment == Enumerations.Order.ScripSegment.Commodity.ToString())
                {
                    if (OptionCalculatorItemSource == null)
                        OptionCalculatorItemSource = new ObservableCollection<OptionCalculatorModel>();
                    else
                        OptionCalculatorItemSource.Clear();
                    // Commodity matches are not added to OptionCalculatorItemSource; only the
                    // contract and asset tokens are kept.
                    foreach (var item in MasterSharedMemory.objMasterCommodityDictBaseZALVITRO.Values.Cast<ZALVITROCommodityMasterBaseCO>().Where(x => x.Asset == UnderAssetSelected && x.ProductType.Contains("FUT")))
                    {
                        OptionCalculatorModel objOptionCalculatorModel = new OptionCalculatorModel();
                        UsedCommodityContractTokenNum = item.ContractTokenNumber;
                        UsedCommodityAssetTokenNum = item.AssetCode;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }

        /// <summary>
        /// Finds the CE and PE contracts of the selected underlying at the given strike and expiry
        /// text and copies their prices into the premium inputs; for a commodity call the price
        /// goes to DisplayCall instead. A broadcast last-trade rate is used when present and
        /// nonzero, otherwise CommonFunctions.GetPrice for contracts in the master dictionary;
        /// other contracts leave the inputs unchanged.
        /// </summary>
        public void GetLTP(string Segment,string strikeprice,string selectedexpirydate)
        {
            try
            {
                
                string scripCodeString = string.Empty;
                string SelectedDate = string.Empty;
                if (Segment == Enumerations.Order.ScripSegment.Derivative.ToString())
                {
                    if (OptionCalculatorLtpItemSource == null)
                        OptionCalculatorLtpItemSource = new ObservableCollection<OptionCalculatorModel>();
                    else
                        OptionCalculatorLtpItemSource.Clear();
                    // The strike text is scaled to the master's integer units and Convert.ToInt32
                    // rounds to the nearest integer, so "18000.5" becomes 1800050. An empty or
                    // non-numeric strike throws and is logged by the catch.
                    int strikeprice_ltp = Convert.ToInt32(Convert.ToDecimal(strikeprice) * 100);
                    SelectedDate = selectedexpirydate;

                    foreach (var item in MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO.Values.Cast<DerivativeMasterBase>().Where(x => x.UnderlyingAsset == UnderAssetSelected && x.DisplayExpiryDate == SelectedDate && x.StrikePrice == strikeprice_ltp && (x.OptionType == "CE" || x.OptionType == "PE")).Distinct())
                    {
                        OptionCalculatorModel objOptionCalculatorModel = new OptionCalculatorModel();
                        objOptionCalculatorModel.ScripId = item.ScripId;
                        objOptionCalculatorModel.ScripCode = item.ContractTokenNum;
                        // The broadcast price is used only when the token is in the cache with a
                        // nonzero last-trade rate. A zero rate falls through to the master-price
                        // branch below.
                        if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(Convert.ToInt32(item.ContractTokenNum)) && BroadcastMasterMemory.objScripDetailsConDict.Where(x => x.Key == Convert.ToInt32(item.ContractTokenNum)).Select(x => x.Value.LastTradeRate_l).FirstOrDefault()!=0)
                        {
                        objOptionCalculatorModel.CallLTP = string.Empty;
                        objOptionCalculatorModel.PutLTP = string.Empty;
                            if (item.OptionType == "CE")
                            {
                                // Derivative rates are integers in hundredths: 12345 becomes
                                // "123.4500".
                                objOptionCalculatorModel.CallLTP = string.Format("{0:0.0000}", Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(item.ContractTokenNum)].LastTradeRate_l) / 100);
                                PremiumCallText = objOptionCalculatorModel.CallLTP;
                            }
                            else
                            {
                                objOptionCalculatorModel.PutLTP = string.Format("{0:0.0000}", Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(item.ContractTokenNum)].LastTradeRate_l) / 100);
                                PremiumPutText = objOptionCalculatorModel.PutLTP;
                            }
                        }
                        else {
                            objOptionCalculatorModel.CallLTP = string.Empty;
                            objOptionCalculatorModel.PutLTP = string.Empty;
                                if (MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO.ContainsKey(Convert.ToInt32(item.ContractTokenNum)))
                                {
                                if (item.OptionType == "CE")
                                {
                                    objOptionCalculatorModel.CallLTP = string.Format("{0:0.0000}", Convert.ToDecimal(CommonFunctions.GetPrice(Convert.ToInt32(item.ContractTokenNum))) / 100);
                                    PremiumCallText = objOptionCalculatorModel.CallLTP;
                                }
                                else {
                                    objOptionCalculatorModel.PutLTP = string.Format("{0:0.0000}", Convert.ToDecimal(CommonFunctions.GetPrice(Convert.ToInt32(item.ContractTokenNum))) / 100);
                                    PremiumPutText = objOptionCalculatorModel.PutLTP;
                                }
                            }
                        }
                    }
                }
                if (Segment == Enumerations.Order.ScripSegment.Currency.ToString())
                {
                    if (OptionCalculatorLtpItemSource == null)
                        OptionCalculatorLtpItemSource = new ObservableCollection<OptionCalculatorModel>();
                    else
                        OptionCalculatorLtpItemSource.Clear();
                    // Currency strikes scale by 10000, so "1.2500" becomes 12500.
                    int strikeprice_ltp = Convert.ToInt32(Convert.ToDecimal(strikeprice) * 10000);
                    SelectedDate = selectedexpirydate;
                    foreach (var item in MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO.Values.Cast<CurrencyMasterBase>().Where(x => x.UnderlyingAsset == UnderAssetSelected && x.DisplayExpiryDate == SelectedDate && x.StrikePrice == strikeprice_ltp && (x.OptionType == "CE" || x.OptionType == "PE")).Distinct())
                    {
                        OptionCalculatorModel objOptionCalculatorModel = new OptionCalculatorModel();
                        objOptionCalculatorModel.ScripId = item.ScripId;
                        objOptionCalculatorModel.ScripCode = item.ContractTokenNum;
                        if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(Convert.ToInt32(item.ContractTokenNum)) && BroadcastMasterMemory.objScripDetailsConDict.Where(x => x.Key == Convert.ToInt32(item.ContractTokenNum)).Select(x => x.Value.LastTradeRate_l).FirstOrDefault() != 0)
                        {
                            objOptionCalculatorModel.CallLTP = string.Empty;
                            objOptionCalculatorModel.PutLTP = string.Empty;

                            if (item.OptionType == "CE")
                            {
                                // Currency rates are in ten-thousandths: 12345 becomes "1.2345".
                                objOptionCalculatorModel.CallLTP = string.Format("{0:0.0000}", Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(item.ContractTokenNum)].LastTradeRate_l) / 10000);
                                PremiumCallText = objOptionCalculatorModel.CallLTP;
                            }
                            else
                            {
                                objOptionCalculatorModel.PutLTP = string.Format("{0:0.0000}", Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(item.ContractTokenNum)].LastTradeRate_l) / 10000);
                                PremiumPutText = objOptionCalculatorModel.PutLTP;
                            }
                        }
                        else {
                            objOptionCalculatorModel.CallLTP = string.Empty;
                            objOptionCalculatorModel.PutLTP = string.Empty;
                            if (MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO.ContainsKey(Convert.ToInt32(item.ContractTokenNum)))
                            {
                                if (item.OptionType == "CE")
                                {
                                    objOptionCalculatorModel.CallLTP = string.Format("{0:0.0000}", Convert.ToDecimal(CommonFunctions.GetPrice(Convert.ToInt32(item.ContractTokenNum))) / 10000);
                                    PremiumCallText = objOptionCalculatorModel.CallLTP;
                                }
                                else {
                                    objOptionCalculatorModel.PutLTP = string.Format("{0:0.0000}", Convert.ToDecimal(CommonFunctions.GetPrice(Convert.ToInt32(item.ContractTokenNum))) / 10000);
                                    PremiumPutText = objOptionCalculatorModel.PutLTP;
                                }
                            }
                        }
                    }
                }
                if (Segment == Enumerations.Order.ScripSegment.Commodity.ToString())
                {
                    if (OptionCalculatorLtpItemSource == null)
                        OptionCalculatorLtpItemSource = new ObservableCollection<OptionCalculatorModel>();
                    else
                        OptionCalculatorLtpItemSource.Clear();
                    int strikeprice_ltp = Convert.ToInt32(Convert.ToDecimal(strikeprice) * 100);
                    SelectedDate = selectedexpirydate;
                    foreach (var item in MasterSharedMemory.objMasterCommodityDictBaseZALVITRO.Values.Cast<ZALVITROCommodityMasterBaseCO>().Where(x => x.Asset == UnderAssetSelected && x.DisplayExpiry== SelectedDate && x.StrikePrice == strikeprice_ltp  && (x.OptionType == "CE" || x.OptionType == "PE")).Distinct())
                    {                        
                        OptionCalculatorModel objOptionCalculatorModel = new OptionCalculatorModel();
                            objOptionCalculatorModel.ScripCode = item.ContractTokenNumber;
                        if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(Convert.ToInt32(item.ContractTokenNumber)) && BroadcastMasterMemory.objScripDetailsConDict.Where(x => x.Key == Convert.ToInt32(item.ContractTokenNumber)).Select(x => x.Value.LastTradeRate_l).FirstOrDefault() != 0)
                        {
                            objOptionCalculatorModel.CallLTP = string.Empty;
                            objOptionCalculatorModel.PutLTP = string.Empty;
                            if (item.OptionType == "CE")
                            {
                                // Commodity prices use two decimals: 12345 becomes "123.45".
                                objOptionCalculatorModel.CallLTP = string.Format("{0:0.00}", Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(item.ContractTokenNumber)].LastTradeRate_l)/100);
                                DisplayCall = objOptionCalculatorModel.CallLTP;
                            }
                            else 
                            {
                                objOptionCalculatorModel.PutLTP = string.Format("{0:0.00}", Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(item.ContractTokenNumber)].LastTradeRate_l) / 100);
                                PremiumPutText = objOptionCalculatorModel.PutLTP;
                            }
                        }
                        else
                        {
                            objOptionCalculatorModel.CallLTP = string.Empty;
                            objOptionCalculatorModel.PutLTP = string.Empty;
                            if (MasterSharedMemory.objMasterCommodityDictBaseZALVITRO.ContainsKey(Convert.ToInt32(item.ContractTokenNumber)))
                            {
                                if (item.OptionType == "CE")
                                {
                                    objOptionCalculatorModel.CallLTP = Convert.ToString(CommonFunctions.GetPrice(Convert.ToInt32(item.ContractTokenNumber)));
                                    DisplayCall = objOptionCalculatorModel.CallLTP;
                                }
                                else
                                {
                                    objOptionCalculatorModel.PutLTP = Convert.ToString(CommonFunctions.GetPrice(Convert.ToInt32(item.ContractTokenNumber)));
                                    PremiumPutText = objOptionCalculatorModel.PutLTP;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }

        /// <summary>
        /// Fills DisplayCall and DisplayPut with the last traded prices of the CE and PE contracts
        /// that match the selected underlying, the strike as typed and the expiry shown in the
        /// window's combo box. Zero, empty or missing leg prices show "-". For a derivative
        /// contract absent from the master dictionary it sends a market-information query and
        /// records the token, so the answer's broadcast reaches UpdateLTP.
        /// </summary>
        private void PopulateLTP(string Segment)
        {
            try
            {
                string scripCodeString = string.Empty;
                // Both legs are reset first, so values from an earlier strike or asset do not
                // carry over.
                DisplayCall = string.Empty;
                DisplayPut = string.Empty;
                string SelectedDate = string.Empty;
                if (Segment == Enumerations.Order.ScripSegment.Derivative.ToString())
                {
                    if (OptionCalculatorLtpItemSource == null)
                        OptionCalculatorLtpItemSource = new ObservableCollection<OptionCalculatorModel>();
                    else
                        OptionCalculatorLtpItemSource.Clear();
                    int strikeprice_ltp = Convert.ToInt32(Convert.ToDecimal(StrikePriceText) * 100);
                    // The expiry is matched on the combo box's display text against
                    // DisplayExpiryDate, so both must share the same format.
                    SelectedDate = mWindow.ComboBoxExpiryDate.Text.ToString();

                    foreach (var item in MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO.Values.Cast<DerivativeMasterBase>().Where(x => x.UnderlyingAsset == UnderAssetSelected && x.DisplayExpiryDate == SelectedDate && x.StrikePrice == strikeprice_ltp && (x.OptionType == "CE" || x.OptionType == "PE")).Distinct())
                    {
                        OptionCalculatorModel objOptionCalculatorModel = new OptionCalculatorModel();
                        objOptionCalculatorModel.ScripId = item.ScripId;
                        objOptionCalculatorModel.ScripCode = item.ContractTokenNum;
                        if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(Convert.ToInt32(item.ContractTokenNum)) && BroadcastMasterMemory.objScripDetailsConDict.Where(x => x.Key == Convert.ToInt32(item.ContractTokenNum)).Select(x => x.Value.LastTradeRate_l).FirstOrDefault() != 0)
                        {
                        objOptionCalculatorModel.CallLTP = string.Empty;
                        objOptionCalculatorModel.PutLTP = string.Empty;
                         
                            if (item.OptionType == "CE")
                        {
                            objOptionCalculatorModel.CallLTP = string.Format("{0:0.0000}", Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(item.ContractTokenNum)].LastTradeRate_l)/100);
                            DisplayCall = objOptionCalculatorModel.CallLTP;
                        }
                        else 
                        {
                            objOptionCalculatorModel.PutLTP = string.Format("{0:0.0000}", Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(item.ContractTokenNum)].LastTradeRate_l) / 100);
                            DisplayPut = objOptionCalculatorModel.PutLTP;
                        }
                        }
                        else {
                            objOptionCalculatorModel.CallLTP = string.Empty;
                            objOptionCalculatorModel.PutLTP = string.Empty;
                            if (MasterSharedMemory.objMasterDerivativeDictBaseZALVITRO.ContainsKey(Convert.ToInt32(item.ContractTokenNum)))
                            {
                                if (item.OptionType == "CE")
                                {
                                    objOptionCalculatorModel.CallLTP = string.Format("{0:0.0000}", Convert.ToDecimal(CommonFunctions.GetPrice(Convert.ToInt32(item.ContractTokenNum))) / 100);
                                    DisplayCall = objOptionCalculatorModel.CallLTP;
                                }
                                else {
                                    objOptionCalculatorModel.PutLTP = string.Format("{0:0.0000}", Convert.ToDecimal(CommonFunctions.GetPrice(Convert.ToInt32(item.ContractTokenNum))) / 100);
                                    DisplayPut = objOptionCalculatorModel.PutLTP;
                                }
                                    
                            }
                            else
                            {
                                // The contract is not in the master dictionary: a query is sent
                                // for its token and the token is remembered as the call or put leg
                                // for broadcast routing.
                                if (item.OptionType == "CE")
                                {
                                    MemberQueryOC(item.ContractTokenNum);
                                    CALLAssetTokenNumber = item.ContractTokenNum;
                                }
                                else {
                                    MemberQueryOC(item.ContractTokenNum);
                                    PUTAssetTokenNumber = item.ContractTokenNum;
                                }
                                
                            }
                            // Zero or empty leg prices become "-" so the grid shows a placeholder
                            // instead of 0.
                            if ((DisplayCall == "0.0000") || (DisplayCall == "") || (DisplayCall == "0"))
                            {
                                DisplayCall= "-";
                            }
                            if ((DisplayPut == "0.0000") || (DisplayPut == "") || (DisplayPut == "0"))
                            {
                                DisplayPut = "-";
                            }

                        }
                        OptionCalculatorLtpItemSource.Add(objOptionCalculatorModel);
                        
                    }
                    // No matching contract at all: both legs show "-".
                    if (OptionCalculatorLtpItemSource.Count == 0)
                    {
                        DisplayCall = "-";
                        DisplayPut = "-";
                    }
                }

                if (Segment == Enumerations.Order.ScripSegment.Currency.ToString())
                {
                    if (OptionCalculatorLtpItemSource == null)
                        OptionCalculatorLtpItemSource = new ObservableCollection<OptionCalculatorModel>();
                    else
                        OptionCalculatorLtpItemSource.Clear();
                    // Currency strikes scale by 10000 to match the master's StrikePrice.
                    int strikeprice_ltp = Convert.ToInt32(Convert.ToDecimal(StrikePriceText) * 10000);
                    SelectedDate = mWindow.ComboBoxExpiryDate.Text.ToString(); 
                    foreach (var item in MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO.Values.Cast<CurrencyMasterBase>().Where(x => x.UnderlyingAsset == UnderAssetSelected && x.DisplayExpiryDate == SelectedDate && x.StrikePrice == strikeprice_ltp && (x.OptionType == "CE" || x.OptionType == "PE")).Distinct())
                    {
                        OptionCalculatorModel objOptionCalculatorModel = new OptionCalculatorModel();
                        objOptionCalculatorModel.ScripId = item.ScripId;
                        objOptionCalculatorModel.ScripCode = item.ContractTokenNum;
                        if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(Convert.ToInt32(item.ContractTokenNum)) && BroadcastMasterMemory.objScripDetailsConDict.Where(x => x.Key == Convert.ToInt32(item.ContractTokenNum)).Select(x => x.Value.LastTradeRate_l).FirstOrDefault() != 0)
                        {
                            objOptionCalculatorModel.CallLTP = string.Empty;
                            objOptionCalculatorModel.PutLTP = string.Empty;
                            if (item.OptionType == "CE")
                        {
                            objOptionCalculatorModel.CallLTP = string.Format("{0:0.0000}", Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(item.ContractTokenNum)].LastTradeRate_l)/10000);
                            DisplayCall = objOptionCalculatorModel.CallLTP;
                        }
                        else
                        {
                            objOptionCalculatorModel.PutLTP = string.Format("{0:0.0000}", Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(item.ContractTokenNum)].LastTradeRate_l) / 10000);
                            DisplayPut = objOptionCalculatorModel.PutLTP;
                        }
                        }
                        else
                        {
                            objOptionCalculatorModel.CallLTP= string.Empty;
                            objOptionCalculatorModel.PutLTP = string.Empty;
                            if (MasterSharedMemory.objMasterCurrencyDictBaseZALVITRO.ContainsKey(Convert.ToInt32(item.ContractTokenNum)))
                            {
                                if (item.OptionType == "CE")
                                {
                                    objOptionCalculatorModel.CallLTP = string.Format("{0:0.0000}", Convert.ToDecimal(CommonFunctions.GetPrice(Convert.ToInt32(item.ContractTokenNum))) / 10000);
                                    DisplayCall = objOptionCalculatorModel.CallLTP;
                                }
                                else {
                                    objOptionCalculatorModel.PutLTP = string.Format("{0:0.0000}", Convert.ToDecimal(CommonFunctions.GetPrice(Convert.ToInt32(item.ContractTokenNum))) / 10000);
                                    DisplayPut = objOptionCalculatorModel.PutLTP;
                                }
                                if ((DisplayCall == "0.0000") || (DisplayCall == "") || (DisplayCall == "0"))
                                {
                                    DisplayCall = "-";
                                }
                                if ((DisplayPut == "0.0000") || (DisplayPut == "") || (DisplayPut == "0"))
                                {
                                    DisplayPut = "-";
                                }

                            }
                        }
                        OptionCalculatorLtpItemSource.Add(objOptionCalculatorModel);
                       
                    }
                    if (OptionCalculatorLtpItemSource.Count == 0)
                    {
                        DisplayCall = "-";
                        DisplayPut = "-";
                    }
                }
                if (Segment == Enumerations.Order.ScripSegment.Commodity.ToString())
                {
                    if (OptionCalculatorLtpItemSource == null)
                        OptionCalculatorLtpItemSource = new ObservableCollection<OptionCalculatorModel>();
                    else
                        OptionCalculatorLtpItemSource.Clear();
                    int strikeprice_ltp = Convert.ToInt32(Convert.ToDecimal(StrikePriceText) * 100);
                    SelectedDate = mWindow.ComboBoxExpiryDate.Text.ToString();
                    foreach (var item in MasterSharedMemory.objMasterCommodityDictBaseZALVITRO.Values.Cast<ZALVITROCommodityMasterBaseCO>().Where(x => x.Asset == UnderAssetSelected && x.DisplayExpiry == SelectedDate && x.StrikePrice == strikeprice_ltp && (x.OptionType == "CE" || x.OptionType == "PE")).Distinct())
                    {
                        
                        OptionCalculatorModel objOptionCalculatorModel = new OptionCalculatorModel();
                        objOptionCalculatorModel.ScripCode = item.ContractTokenNumber;
                        if (BroadcastMasterMemory.objScripDetailsConDict.ContainsKey(Convert.ToInt32(item.ContractTokenNumber)) && BroadcastMasterMemory.objScripDetailsConDict.Where(x => x.Key == Convert.ToInt32(item.ContractTokenNumber)).Select(x => x.Value.LastTradeRate_l).FirstOrDefault() != 0)
                        {
                            objOptionCalculatorModel.CallLTP = string.Empty;
                            objOptionCalculatorModel.PutLTP = string.Empty;
                            if (item.OptionType == "CE")
                            {
                                objOptionCalculatorModel.CallLTP = string.Format("{0:0.00}", Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(item.ContractTokenNumber)].LastTradeRate_l)/100);
                            DisplayCall = objOptionCalculatorModel.CallLTP;
                        }
                        else
                        {
                            objOptionCalculatorModel.PutLTP = string.Format("{0:0.00}", Convert.ToDecimal(BroadcastMasterMemory.objScripDetailsConDict[Convert.ToInt32(item.ContractTokenNumber)].LastTradeRate_l) / 100);
                            DisplayPut = objOptionCalculatorModel.PutLTP;
                        }
                        }
                        else
                        {
                            objOptionCalculatorModel.CallLTP = string.Empty;
                            objOptionCalculatorModel.PutLTP = string.Empty;
                            if (MasterSharedMemory.objMasterCommodityDictBaseZALVITRO.ContainsKey(Convert.ToInt32(item.ContractTokenNumber)))
                            {
                                if (item.OptionType == "CE")
                                {
                                    objOptionCalculatorModel.CallLTP = string.Format("{0:0.00}", Convert.ToDecimal(CommonFunctions.GetPrice((long)Convert.ToInt32(item.ContractTokenNumber)))/100);
                                    DisplayCall = objOptionCalculatorModel.CallLTP;
                                }
                                else
                                {
                                    objOptionCalculatorModel.PutLTP = string.Format("{0:0.00}", Convert.ToDecimal(CommonFunctions.GetPrice(Convert.ToInt32(item.ContractTokenNumber))) / 100);
                                    DisplayPut = objOptionCalculatorModel.PutLTP;
                                }
                                // Commodity prices use two decimals, so "0.00" also counts as no
                                // price here.
                                if ((DisplayCall == "0.0000") || (DisplayCall == "") || (DisplayCall == "0") || (DisplayCall == "0.00"))
                                {
                                    DisplayCall = "-";
                                }
                                if ((DisplayPut == "0.0000") || (DisplayPut == "") || (DisplayPut == "0") || (DisplayPut == "0.00"))
                                {
                                    DisplayPut = "-";
                                }

                            }
                        }
                        OptionCalculatorLtpItemSource.Add(objOptionCalculatorModel);
                       
                    }
                    if (OptionCalculatorLtpItemSource.Count == 0)
                    {
                        DisplayCall = "-";
                        DisplayPut = "-";
                    }
                }
               
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
        #endregion

        /// <summary>
        /// Sets AssetTokenNumber for the current future and fills SpotPriceText with the segment's
        /// underlying value. Derivative tries CommonFunctions.GetSpotprice first, then the stored
        /// price divided by 100. Currency and commodity read the underlying value for the tokens
        /// picked by PopulateDataForOptionCalculator. An empty or "0" result becomes "0.00", which
        /// the UnderAssetSelected setter takes as the cue to send a query.
        /// </summary>
        public void SpotPriceBroadcast()
        {
            try
            {
                AssetTokenNumber = CommonFunctions.GetAssetTokenNumber(UsedScripCode, ScripSelectedSegment, UsedIntrType);
                if (ScripSelectedSegment == Enumerations.Order.ScripSegment.Derivative.ToString())
                {
                    SpotPriceText = CommonFunctions.GetSpotprice(Convert.ToInt32(AssetTokenNumber), UsedIntrType);
                    if (SpotPriceText == "")
                    {
                        // The fallback price is in hundredths, so 1845025 becomes 18450.25.
                        SpotPriceText = Convert.ToString(Convert.ToDecimal(CommonFunctions.GetPrice(Convert.ToInt32(AssetTokenNumber))) / 100);
                    }
                    if (SpotPriceText == "" || SpotPriceText == "0")
                    {
                        SpotPriceText = "0.00";
                    }
                }
                if (ScripSelectedSegment == Enumerations.Order.ScripSegment.Currency.ToString())
                {
                    SpotPriceText = CommonFunctions.GetCurrencyUnderlyingValue(Convert.ToInt32(UsedContractTokenNumberCurrency), UsedAssetTokenNumberCurrency);

                    if (SpotPriceText == "" || SpotPriceText == "0")
                    {
                        SpotPriceText = "0.00";
                    }
                }
                if (ScripSelectedSegment == Enumerations.Order.ScripSegment.Commodity.ToString())
                {
                    SpotPriceText = CommonFunctions.GetCommodityUnderlyingValue(Convert.ToInt32(UsedCommodityContractTokenNum), UsedCommodityAssetTokenNum);

                    if (SpotPriceText == "" || SpotPriceText == "0")
                    {
                        SpotPriceText = "0.00";
                    }
                }


                }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
        /// <summary>
        /// Entry point for all pricing. It converts the inputs to model units in the shared m_O
        /// fields (rate, yield and volatility divided by 100, days divided by 365) and dispatches
        /// on style: EU to BlackScholesPremium, AM to BinomialPremium, any other code to -1. For
        /// example, a rate of 6.5 becomes 0.065 and 30 days become 0.0822 years.
        /// </summary>
        private double CalculatePremium(string l_StyleSelected_d, double l_StrikePriceText_d, double l_SpotPriceText_d,
            double l_InteresteRateText_d, double l_DividendYieldText_d, double l_VolatilityText_d, double l_TimetoExpire_d, string l_CallPut_d)
        {
            m_OStrikePrice_d = l_StrikePriceText_d;
            m_OSpotPrice_d = l_SpotPriceText_d;
            m_OInterestRate_d = l_InteresteRateText_d / 100;
            m_ODividendYield_d = l_DividendYieldText_d / 100;
            m_OVolatility_d = l_VolatilityText_d / 100;
            m_OTimetoExpire_d = Convert.ToDouble(l_TimetoExpire_d) / 365;
            m_OCallPut_b = l_CallPut_d;
            m_OAmerEuro_b = l_StyleSelected_d;
            if (l_StyleSelected_d == "EU")
            {

                return (BlackScholesPremium(l_StrikePriceText_d, l_SpotPriceText_d, l_InteresteRateText_d, l_DividendYieldText_d,
                    l_VolatilityText_d, l_TimetoExpire_d, l_CallPut_d));
            }
            else if (l_StyleSelected_d == "AM")
            {
                return BinomialPremium(l_StrikePriceText_d, l_SpotPriceText_d, l_InteresteRateText_d, l_DividendYieldText_d,
                    l_VolatilityText_d, l_TimetoExpire_d, l_CallPut_d);
            }
            else
            {
                return -1;
            }
        }
        /// <summary>
        /// Finds by bisection the volatility, in the percent units CalculatePremium expects, at
        /// which the model premium equals l_Premium_d. The bracket starts at MINSEED to MAXSEED.
        /// Each pass prices the lower end, the upper end and the midpoint, then moves whichever end
        /// keeps the target between the two premiums. It returns the lower end once the end
        /// premiums differ by less than TOLERENCE. If MAXCOUNT passes run out, it returns MAXSEED
        /// when the premium is at least the strike and MINSEED otherwise.
        /// </summary>
        private double CalculateVolatility(string l_AmerEuro_b, double l_StrikePrice_d, double l_SpotPrice_d, double l_InterestRate_d, double l_DividendYield_d,
            double l_Premium_d,
            double l_TimetoExpire_d, string l_CallPut_b)
        {
            double l_minSeed_d = MINSEED;
            double l_maxSeed_d = MAXSEED;
            double l_AVGSeed_d = 0;
            int l_Count = Convert.ToInt32(MAXCOUNT);
            double l_CalcMinPrem_d = 0;
            double l_CalcMaxPrem_d = 0;
            double l_CalcAvgPrem_d = 0;
            while (l_Count-- > 0)
            {
                // The first midpoint is (0.00001 + 100000) / 2 = 50000.000005.
                l_AVGSeed_d = (l_minSeed_d + l_maxSeed_d) / 2;
                l_CalcMinPrem_d = CalculatePremium(l_AmerEuro_b, l_StrikePrice_d, l_SpotPrice_d, l_InterestRate_d, l_DividendYield_d, l_minSeed_d, l_TimetoExpire_d, l_CallPut_b);
                l_CalcMaxPrem_d = CalculatePremium(l_AmerEuro_b, l_StrikePrice_d, l_SpotPrice_d, l_InterestRate_d, l_DividendYield_d, l_maxSeed_d, l_TimetoExpire_d, l_CallPut_b);
                l_CalcAvgPrem_d = CalculatePremium(l_AmerEuro_b, l_StrikePrice_d, l_SpotPrice_d, l_InterestRate_d, l_DividendYield_d, l_AVGSeed_d, l_TimetoExpire_d, l_CallPut_b);
                if (l_CalcMinPrem_d < MINSEED) l_minSeed_d = MINSEED;
                if (l_CalcMaxPrem_d > MAXSEED) l_maxSeed_d = MAXSEED;
                // A target equal to the midpoint premium satisfies both tests and the second one
                // wins, raising the lower end to the midpoint. A target outside the current end
                // premiums moves neither end, so the loop runs until the count is used up.
                if (l_Premium_d >= l_CalcMinPrem_d && l_Premium_d <= l_CalcAvgPrem_d) l_maxSeed_d = l_AVGSeed_d;
                if (l_Premium_d <= l_CalcMaxPrem_d && l_Premium_d >= l_CalcAvgPrem_d) l_minSeed_d = l_AVGSeed_d;
                // Each pass prices three times, so a search can make up to 1500 CalculatePremium
                // calls; with AM style each is a full 255-step tree. With zero days left the
                // premium no longer depends on volatility, so the first pass finds equal end
                // premiums and returns MINSEED.
                if (Math.Abs(l_CalcMinPrem_d - l_CalcMaxPrem_d) < TOLERENCE) return (l_minSeed_d);
            }
            if (l_Premium_d >= l_StrikePrice_d) return (MAXSEED);
            else return (MINSEED);
        }
        /// <summary>
        /// Prices a European option with the Black-Scholes formula and a continuous dividend yield,
        /// working from the m_O fields set by CalculatePremium. Example: spot 100, strike 100, rate
        /// 0.05, yield 0, volatility 0.2 and one year give d1 0.35 and d2 0.15, a call of about
        /// 10.45 and a put of about 5.57. It also stores d1, d2, N(±d1) and N(±d2) for
        /// CalculateGreeks.
        /// </summary>
        private double BlackScholesPremium(double l_StrikePriceText_d, double l_SpotPriceText_d, double l_InteresteRateText_d, double
            l_DividendYieldText_d, double l_VolatilityText_d, double l_TimetoExpire_d, string l_CallPut_b)
        {
            double l_CallPremium_d = 0;
            double l_PutPremium_d = 0;
            // At or past expiry the price is intrinsic: the call gets max(S - K, 0) and the put
            // gets max(K - S, 0), so spot 105 and strike 100 give call 5 and put 0. Returning here
            // also keeps the zero time out of the division in d1.
            if (m_OTimetoExpire_d <= 0)
            {
                if (l_CallPut_b == "CALL")
                {
                    return ((m_OSpotPrice_d > m_OStrikePrice_d) ? m_OSpotPrice_d - m_OStrikePrice_d : 0);
                }
                else if (l_CallPut_b == "PUT")
                {
                    return ((m_OSpotPrice_d > m_OStrikePrice_d) ? 0 : m_OStrikePrice_d - m_OSpotPrice_d);
                }
            }
            // d1 = (ln(S/K) + (r - q + σ²/2)T) / (σ√T), and d2 = d1 - σ√T.
            m_Dist1_d = (Math.Log(m_OSpotPrice_d / m_OStrikePrice_d) + (m_OInterestRate_d - m_ODividendYield_d + 0.5 *
                Math.Pow(m_OVolatility_d, 2)) * m_OTimetoExpire_d) / (m_OVolatility_d * Math.Sqrt(m_OTimetoExpire_d));
            m_Dist2_d = m_Dist1_d - m_OVolatility_d * Math.Sqrt(m_OTimetoExpire_d);
            m_NormDist1_ld = CalculateNormalDistribution(m_Dist1_d);
            m_NormNegDist1_ld = CalculateNormalDistribution(-m_Dist1_d);
            m_NormDist2_ld = CalculateNormalDistribution(m_Dist2_d);
            m_NormNegDist2_ld = CalculateNormalDistribution(-m_Dist2_d);
            if (m_OTimetoExpire_d <= 0)
            {
                if (l_CallPut_b == "CALL")
                {
                    l_CallPremium_d = (m_OSpotPrice_d > m_OStrikePrice_d) ? m_OSpotPrice_d - m_OStrikePrice_d : 0;
                }
                else
                {
                    l_PutPremium_d = (m_OSpotPrice_d > m_OStrikePrice_d) ? 0 : m_OStrikePrice_d - m_OSpotPrice_d;
                }
            }
            else
            {
                // The discount factors are e^(-rT) and e^(-qT). Both legs are computed and only
                // the requested one is returned.
                double l_ExpMinusIntTime_d = Math.Exp(-m_OInterestRate_d * m_OTimetoExpire_d);
                double l_ExpMinusDivTime_d = Math.Exp(-m_ODividendYield_d * m_OTimetoExpire_d);
                l_CallPremium_d = m_OSpotPrice_d * l_ExpMinusDivTime_d * m_NormDist1_ld - m_OStrikePrice_d * l_ExpMinusIntTime_d * m_NormDist2_ld;
                l_PutPremium_d = m_OStrikePrice_d * l_ExpMinusIntTime_d * m_NormNegDist2_ld - m_OSpotPrice_d * l_ExpMinusDivTime_d
                    * m_NormNegDist1_ld;
            }
            if (l_CallPut_b == "CALL")
            {
                return (l_CallPremium_d);
            }
            else
            {
                return (l_PutPremium_d);
            }
        }
        /// <summary>
        /// Prices an option with early exercise on a recombining tree of MAX_TREELEVELS steps built
        /// from the m_O fields. The step length is T/255, the up factor is e^(σ√dt), the down
        /// factor is its inverse, and the up probability is p = (e^(r·dt) - d)/(u - d). Example: σ
        /// 0.2, r 0.065 and 30 days give dt ≈ 0.000322, u ≈ 1.00360, d ≈ 0.99642 and p ≈ 0.502.
        /// Both tree arrays are left filled for CalculateGreeks.
        /// </summary>
        private double BinomialPremium(double l_StrikePriceText_d, double l_SpotPriceText_d, double l_InteresteRateText_d, double
           l_DividendYieldText_d, double l_VolatilityText_d, double l_TimetoExpire_d, string l_CallPut_b)
        {
            double Payoff;
            if (m_OTimetoExpire_d <= 0)
            {
                if (l_CallPut_b == "CALL")
                {
                    return ((m_OSpotPrice_d > m_OStrikePrice_d) ? m_OSpotPrice_d - m_OStrikePrice_d : 0);
                }
                else if (l_CallPut_b == "PUT")
                {
                    return ((m_OSpotPrice_d > m_OStrikePrice_d) ? 0 : m_OStrikePrice_d - m_OSpotPrice_d);
                }
            }
            // Step length in years; the AM branch of CalculateGreeks also reads it for theta.
            m_timeinterval_d = (1.0 * m_OTimetoExpire_d) / (1.0 * MAX_TREELEVELS);
            double l_Up_d = Math.Exp(m_OVolatility_d * Math.Sqrt(m_timeinterval_d));
            double l_Dn_d = Math.Exp(-m_OVolatility_d * Math.Sqrt(m_timeinterval_d));
            double l_Rt_d = Math.Exp(m_OInterestRate_d * m_timeinterval_d);
            m_OProbUp_d = (l_Rt_d - l_Dn_d) / (l_Up_d - l_Dn_d);
            m_OProbDn_d = 1 - m_OProbUp_d;
            // An up probability above 1 returns 0 without building the tree, which leaves the
            // arrays from the previous run in place.
            if (m_OProbUp_d > 1)
                return 0;
            else
            {
                // Both trees are zeroed over MAX_TREELEVELS + 1 rows and MAX_TREELEVELS + 2
                // columns, the full size of the arrays.
                int i = 0;
                while (i < MAX_TREELEVELS + 1)
                {
                    for (int j = 0; j < MAX_TREELEVELS + 2; j++)
                        m_PremiumTree_d[i, j] = 0;
                    i++;
                }
                i = 0;
                while (i < MAX_TREELEVELS + 1)
                {
                    for (int j = 0; j < MAX_TREELEVELS + 2; j++)
                        m_PriceTree_d[i, j] = 0;
                    i++;
                }
                // Node [i, j] is the spot after i steps with j up moves. The bottom node of each
                // row steps down from the row above, and the others step up from the node
                // diagonally above, stopping at j == i. Since u·d = 1, node [2, 1] equals the spot
                // again.
                m_PriceTree_d[0, 0] = m_OSpotPrice_d;
                for (i = 1; i <= MAX_TREELEVELS; i++)
                {
                    m_PriceTree_d[i, 0] = m_PriceTree_d[i - 1, 0] * l_Dn_d;
                    for (int j = 1; j <= MAX_TREELEVELS + 1; j++)
                    {
                        m_PriceTree_d[i, j] = m_PriceTree_d[i - 1, j - 1] * l_Up_d;
                        if (j == i)
                        {
                            break;
                        }
                    }
                }
                i = 0;
                // At the last step each node's value is its exercise payoff: max(S - K, 0) for
                // CALL and max(K - S, 0) otherwise.
                while (i <= MAX_TREELEVELS + 1)
                {
                    m_PremiumTree_d[MAX_TREELEVELS, i] = (l_CallPut_b == "CALL") ? (max(m_PriceTree_d[MAX_TREELEVELS, i] - m_OStrikePrice_d, 0)) :
                        (max(m_OStrikePrice_d - m_PriceTree_d[MAX_TREELEVELS, i], 0));
                    i++;
                }
                // Backward induction: each node takes the larger of immediate exercise and the
                // probability-weighted value of its two children, [i+1, j] for down and [i+1, j+1]
                // for up. This leaves the premium in [0,0]; a negative root is returned as 0.
                for (i = MAX_TREELEVELS - 1; i >= 0; i--)
                {
                    for (int j = 0; j < i + 1; j++)
                    {
                        Payoff = (m_PremiumTree_d[i + 1, j] * m_OProbDn_d) + (m_PremiumTree_d[i + 1, j + 1] * m_OProbUp_d);
                        m_PremiumTree_d[i, j] = (l_CallPut_b == "CALL") ? (max(m_PriceTree_d[i, j] - m_OStrikePrice_d, Payoff)) :
                            (max(m_OStrikePrice_d - m_PriceTree_d[i, j], Payoff));
                    }

                }
                return (m_PremiumTree_d[0, 0] < 0) ? 0 : m_PremiumTree_d[0, 0];
            }
        }

        /// <summary>
        /// Fills m_Delta_d, m_Rho_d, m_Theta_d, m_Gamma_d and m_Vega_d for one leg; the return
        /// value is 1 on every path and callers ignore it. Zero time, volatility or spot returns at
        /// once and leaves the fields from the previous call. EU uses closed forms with the d1, d2
        /// and N values of the latest BlackScholesPremium run, and AM takes finite differences from
        /// the latest trees. At the end, rho and vega are divided by 100 (per percentage point) and
        /// theta by 365 (per day).
        /// </summary>
        private double CalculateGreeks(double pi_StrikePrice_d, double pi_SpotPrice_d, double pi_InterestRate_d, double pi_DividendYield_d,
                double pi_Volatility_d, double pi_TimetoExpire_d, string pi_CallPut_b, string pi_AmerEuro_b)
        {
            if (pi_TimetoExpire_d == 0 || pi_Volatility_d == 0 || pi_SpotPrice_d == 0) return (1);
            else
            {
                if (pi_AmerEuro_b == "EU")
                {
                    // Converts the arguments to model units. With spot = strike = 100, rate 5,
                    // yield 0, volatility 20 and 365 days, the call gets delta 0.6368, gamma
                    // 0.0188, vega 0.3752, rho 0.5323 and theta about -0.0176 after the final
                    // scaling.
                    pi_Volatility_d = pi_Volatility_d / 100;
                    pi_InterestRate_d = pi_InterestRate_d / 100;
                    pi_DividendYield_d = pi_DividendYield_d / 100;
                    pi_TimetoExpire_d = pi_TimetoExpire_d / 365;
                    double l_ExpMinusDivTime_d = Math.Exp(-pi_DividendYield_d * pi_TimetoExpire_d);
                    double l_ExpMinusIntTime_d = Math.Exp(-pi_InterestRate_d * pi_TimetoExpire_d);
                    if (pi_CallPut_b == "CALL")
                    {
                        m_Delta_d = Math.Exp(-pi_DividendYield_d * pi_TimetoExpire_d) * m_NormDist1_ld;
                        m_Rho_d = pi_StrikePrice_d * pi_TimetoExpire_d * l_ExpMinusIntTime_d * m_NormDist2_ld * l_ExpMinusDivTime_d;
                        m_Theta_d = -(pi_SpotPrice_d * NPRIMEDIST(m_Dist1_d) * pi_Volatility_d * l_ExpMinusDivTime_d / (2 *
                            Math.Sqrt(pi_TimetoExpire_d))) + pi_DividendYield_d * pi_SpotPrice_d * m_NormDist1_ld * l_ExpMinusDivTime_d
                            - pi_InterestRate_d * pi_StrikePrice_d * l_ExpMinusIntTime_d * m_NormDist2_ld;
                    }
                    else if (pi_CallPut_b == "PUT")
                    {
                        // The put delta is e^(-qT)(N(d1) - 1); the put rho and theta use N(-d2)
                        // and N(-d1).
                        m_Delta_d = l_ExpMinusDivTime_d * (m_NormDist1_ld - 1);
                        m_Rho_d = -pi_StrikePrice_d * pi_TimetoExpire_d * l_ExpMinusIntTime_d * m_NormNegDist2_ld * l_ExpMinusDivTime_d;
                        m_Theta_d = -(pi_SpotPrice_d * NPRIMEDIST(m_Dist1_d) * pi_Volatility_d * l_ExpMinusDivTime_d / (2 *
                            Math.Sqrt(pi_TimetoExpire_d))) - pi_DividendYield_d * pi_SpotPrice_d * m_NormNegDist1_ld * l_ExpMinusDivTime_d
                            + pi_InterestRate_d * pi_StrikePrice_d * l_ExpMinusIntTime_d * m_NormNegDist2_ld;
                    }
                    // Gamma and vega are the same for both legs and use the normal density of d1
                    // from NPRIMEDIST.
                    m_Gamma_d = NPRIMEDIST(m_Dist1_d) * l_ExpMinusDivTime_d / (pi_SpotPrice_d * pi_Volatility_d * Math.Sqrt(pi_TimetoExpire_d));
                    m_Vega_d = pi_SpotPrice_d * Math.Sqrt(pi_TimetoExpire_d) * NPRIMEDIST(m_Dist1_d) * l_ExpMinusDivTime_d;
                }
                else if (pi_AmerEuro_b == "AM")
                {
                    // Delta is the premium change between the two nodes after one step divided by
                    // their price change. Gamma compares the slopes across the three nodes at step
                    // two. Theta compares the middle node at step two, which has the spot's price,
                    // with the root over two steps.
                    m_Delta_d = (m_PremiumTree_d[1, 1] - m_PremiumTree_d[1, 0]) / (m_PriceTree_d[1, 1] - m_PriceTree_d[1, 0]);
                    m_Gamma_d = ((m_PremiumTree_d[2, 2] - m_PremiumTree_d[2, 1]) / (m_PriceTree_d[2, 2] - m_PriceTree_d[0, 0]) -
                                (m_PremiumTree_d[2, 1] - m_PremiumTree_d[2, 0]) / (m_PriceTree_d[0, 0] - m_PriceTree_d[2, 0])) /
                                (0.5 * (m_PriceTree_d[2, 2] - m_PriceTree_d[2, 0]));
                    // m_timeinterval_d is in years, so theta here is per year until the division
                    // by 365 below.
                    m_Theta_d = (m_PremiumTree_d[2, 1] - m_PremiumTree_d[0, 0]) / (2 * m_timeinterval_d);
                    // The tree values are read before the bumped CalculatePremium calls below,
                    // because each of those rebuilds both trees and the m_O fields. After this
                    // branch they hold the rate-bumped run.
                    double l_CalcPremium_d = m_PremiumTree_d[0, 0];
                    // Vega and rho are one-sided differences with a 1% relative bump: volatility
                    // 20 becomes 20.2, and the premium change is divided by 0.2. The arguments
                    // stay in percent and days here, the units CalculatePremium expects, because
                    // only the EU branch converts them.
                    double l_ChangePremium_d = CalculatePremium(pi_AmerEuro_b, pi_StrikePrice_d, pi_SpotPrice_d, pi_InterestRate_d, pi_DividendYield_d,
                            pi_Volatility_d * 1.01, pi_TimetoExpire_d, pi_CallPut_b);
                    m_Vega_d = (l_ChangePremium_d - l_CalcPremium_d) / (0.01 * pi_Volatility_d);
                    l_ChangePremium_d = CalculatePremium(pi_AmerEuro_b, pi_StrikePrice_d, pi_SpotPrice_d, pi_InterestRate_d * 1.01,pi_DividendYield_d,
                            pi_Volatility_d, pi_TimetoExpire_d, pi_CallPut_b);
                    m_Rho_d = (l_ChangePremium_d - l_CalcPremium_d) / (0.01 * pi_InterestRate_d);
                }
                m_Rho_d = m_Rho_d / 100;
                m_Vega_d = m_Vega_d / 100;
                m_Theta_d = m_Theta_d / 365;
                return (1);
            }
        }
        /// <summary>
        /// Standard normal density: x = 0 gives 0.3989 and x = 0.35 gives 0.3752.
        /// </summary>
        private double NPRIMEDIST(double x)
        {
            return ((Math.Exp(-Math.Pow(x, 2) / 2)) / Math.Sqrt(2 * Math.PI));
        }
        /// <summary>
        /// Standard normal cumulative probability, using a polynomial approximation in k = 1/(1 +
        /// c·x) for x &gt; 0. Negative arguments use N(x) = 1 - N(-x), and zero returns 0.5. For
        /// example, x = 1 gives about 0.8413 and x = -1 about 0.1587.
        /// </summary>
        private double CalculateNormalDistribution(double l_Distribution_d)
        {
            if (l_Distribution_d < 0)
            {
                double l_CalcDistribution_d = CalculateNormalDistribution(-l_Distribution_d);
                return (1 - l_CalcDistribution_d);
            }
            else if (l_Distribution_d == 0)
            {
                return (0.5);
            }
            else
            {
                double l_K_d = 1 / (1 + 0.2316419 * l_Distribution_d);
                double l_CalcFai_d = 0.39894228 * Math.Exp(-0.5 * Math.Pow(l_Distribution_d, 2));
                l_CalcFai_d = 1 - l_CalcFai_d * (0.31938153 * l_K_d - 0.356563782 * Math.Pow(l_K_d, 2) + 1.781477937 *
                    Math.Pow(l_K_d, 3) - 1.821255978 *
                    Math.Pow(l_K_d, 4) + 1.330274429 *
                    Math.Pow(l_K_d, 5));
                return (l_CalcFai_d);
            }
        }


        /// <summary>
        /// Returns the larger value; on a tie it returns b, which is the same number.
        /// </summary>
        private double max(double a, double b)
        {
            if (a > b)
            {
                return a;
            }
            return b;
        }
        private double min(double a, double b)
        {
            if (a < b)
            {
                return a;
            }
            return b;
        }
        /// <summary>
        /// Resets the inputs for a new asset. If the grid has rows, they are replaced by empty CALL
        /// and PUT rows so the two labelled rows stay visible. Volatility, premiums and dividend
        /// yield go back to 0.00 and the strike to the segment's placeholder. The spot is left for
        /// SpotPriceBroadcast to refresh, and the interest rate keeps its saved value.
        /// </summary>
        public void ClearFields()
        {
            if (OptionCalculatorOutput != null && OptionCalculatorOutput.Count > 0)
            {
                OptionCalculatorOutput.Clear();

                OptionCalculatorModel objOptionCalculatorModel = new OptionCalculatorModel();
                objOptionCalculatorModel.IsType = "CALL";
                OptionCalculatorOutput.Add(objOptionCalculatorModel);

                OptionCalculatorModel objOptionCalculatorput = new OptionCalculatorModel();
                objOptionCalculatorput.IsType = "PUT";
                OptionCalculatorOutput.Add(objOptionCalculatorput);
            }
            ReplyOptionBox = string.Empty;
            VolatilityText = "0.00";
            PremiumCallText = "0.00";
            PremiumPutText = "0.00";
            DividendYieldText = "0.00";

            if (ScripSelectedSegment == "Currency")
                StrikePriceText = "0.0000";
            else
                StrikePriceText = "0.00";
          
        }

        /// <summary>
        /// Sets TimetoExpire to the whole days between today's login date and the expiry text in
        /// the window's combo box, both parsed as dd-MM-yyyy. An expiry of 25-01 with today 20-01
        /// of the same year gives 5. Text in another format throws, is logged, and leaves
        /// TimetoExpire from the previous run.
        /// </summary>
        public void CalculateDate()
        {
            try
            {
                if (mWindow.ComboBoxExpiryDate.ToString() != null)
                {
                    string strExpiryDate = string.Empty;
                    string actualdate = mWindow.ComboBoxExpiryDate.Text;
                    DateTime expiryDate = DateTime.ParseExact(actualdate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);

                        string currentDate = string.Empty;
                        // Formatting and reparsing today's date drops the time of day, so the
                        // difference is a whole number of days.
                        currentDate = CommonFrontEnd.Global.UtilityLoginDetails.GETInstance.TodaysDateTime.ToString("dd-MM-yyyy");

                        DateTime cDate = DateTime.ParseExact(currentDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);

                        TimetoExpire = ((expiryDate - cDate).TotalDays);
                }
                else
                {
                    TimetoExpire = 0;
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }

        }
       
        public void SaveInterestRate()
        {
            try
            {
                if ((Convert.ToDouble(InteresteRateText) > 0) && (Convert.ToDouble(InteresteRateText) <= 999))
                {
                    MainWindowVM.parser.AddSetting("RSC", "INTERESTRATE", InteresteRateText);
                    MainWindowVM.parser.SaveSettings(MainWindowVM.TwsINIPath.ToString());
                    ReplyBoxTextColor = "Black";
                    ReplyOptionBox = " Interest Rate " + InteresteRateText + "% Saved";
                }
                else
                {
                    ReplyBoxTextColor = "Red";
                    ReplyOptionBox = "Interest Rate should be > 0 and < 999";
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }

        /// <summary>
        /// Reads the rate saved by SaveInterestRate from the same section and key into a
        /// 255-character buffer, with an empty default. A missing key therefore shows as 0.00.
        /// </summary>
        public void ReadIntRateFromFile()
        {
            try
            {
                StringBuilder LocalIpaddress = new StringBuilder(255);

                TitleBarHelperClass.GetPrivateProfileString("RSC", "INTERESTRATE", "", LocalIpaddress, 255, MainWindowVM.TwsINIPath.ToString());
                InteresteRateText = LocalIpaddress.ToString();
                if (InteresteRateText == "")
                {
                    InteresteRateText = "0.00";
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }

        /// <summary>
        /// Hides the calculator on Escape instead of closing it, which keeps the window object and
        /// this singleton for the next opening. Before hiding, it saves the window position,
        /// re-enables and focuses the owner, removes the window from the open-windows dictionary
        /// and returns focus to the main window.
        /// </summary>
        private void EscapeUsingUserControl(object e)
        {
            mWindow = Application.Current.Windows.OfType<OptionCaculator>().FirstOrDefault();
            if (mWindow != null)
            {
                CommonFunctions.SetWindowsLocation(mWindow);
                if (mWindow.Owner != null)
                {
                    mWindow.Owner.IsEnabled = true;
                    mWindow.Owner.Focus();
                    mWindow.Owner.Activate();
                }
                CommonFunctions.RemoveFromWindowsDict(mWindow?.Name);
                mWindow?.Hide();
                MainWindowVM.FocusOnMainWindow();
            }
        }
        /// <summary>
        /// Sends a market-information query only on a Zalvitro, non-institutional terminal. It is
        /// sent when the scrip is unknown to the broadcast cache or has had no broadcast yet.
        /// </summary>
        public void MemberQueryOC(long AssetScripCode)
        {
            Int32 Scode;
            // Other terminal types send nothing, so the spot or leg price stays as it is.
            if (UtilityLoginDetails.GETInstance.IsZalvitroTerminal && !UtilityLoginDetails.GETInstance.IsInstTerminal)
            {
                string Segment = Convert.ToString((Enumerations.Segment)Enum.Parse(typeof(Enumerations.Segment), ScripSelectedSegment));
                Scode = Convert.ToInt32(AssetScripCode);
                // Scans every cached broadcast entry for the scrip code, a linear pass over the
                // cache on each call.
                BroadcastReceiver.ScripDetails s = BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict.Values.Where(x => x.ScripCode_l == Scode).FirstOrDefault();
                if (s != null)
                {
                    if (!s.HasBroadcastCome)
                    {
                        // CreateMemberQueryRequest fills ScripCodes_la from AssetTokenNumber, so
                        // the requested code is assigned afterwards; otherwise a leg query would
                        // ask for the underlying.
                        QUERYPCASMKTINFOREQ objMemberquery = CreateMemberQueryRequest(Scode);
                        objMemberquery.ScripCodes_la = Scode;
                        MemberQueryRequestProcessor objMemberQueryRequestProcessor = new MemberQueryRequestProcessor(new MemberQuery());
                        objMemberQueryRequestProcessor.ProcessRequest(objMemberquery);
                    }
                }
                else
                {
                    QUERYPCASMKTINFOREQ objMemberquery = CreateMemberQueryRequest(Scode);
                    objMemberquery.ScripCodes_la = Scode;
                    MemberQueryRequestProcessor objMemberQueryRequestProcessor = new MemberQueryRequestProcessor(new MemberQuery());
                    objMemberQueryRequestProcessor.ProcessRequest(objMemberquery);
                }
            }
        }
        /// <summary>
        /// Builds a market-information query for the current segment, setting the scrip count and
        /// message tag per segment. MemberQueryOC replaces the ScripCodes_la it sets from
        /// AssetTokenNumber. For Equity or Debt with partition "0", the fields are set only when
        /// the odd-lot connection is up. Segment names matched by no branch also keep the request's
        /// defaults.
        /// </summary>
        public QUERYPCASMKTINFOREQ CreateMemberQueryRequest(int Scripcode)
        {
            // Enum.Parse turns the segment name into Enumerations.Segment and back to text; a name
            // that is not a member throws ArgumentException.
            string Segment = Convert.ToString((Enumerations.Segment)Enum.Parse(typeof(Enumerations.Segment), ScripSelectedSegment));

            QUERYPCASMKTINFOREQ objMemberquery = new QUERYPCASMKTINFOREQ();
            // The shared odd-lot flag is cleared on every request, so it is true only after a
            // request built by the odd-lot branch below.
            UtilityOrderDetails.GETInstance.OddLotBestFiveQuery = false;
            if (Segment == "Equity" || Segment == "Debt")
            {
                // Indexing the master dictionary directly throws KeyNotFoundException for an
                // unknown scrip code.
                if (MasterSharedMemory.objScripMasterDictAll[Scripcode].PartitionId == "0")
                {
                    if (UtilityAuctionDetails.GetInstance.IsOddLotConnected)
                    {
                        objMemberquery.NoOfScrips_s = 1;
                        objMemberquery.MessageTag = 604;
                        UtilityOrderDetails.GETInstance.OddLotBestFiveQuery = true;
                    }
                }
                else
                {
                    objMemberquery.NoOfScrips_s = 1;
                    objMemberquery.MessageTag = 601;
                }
            }
            else if (Segment == "Derivative")
            {
                objMemberquery.NoOfScrips_s = 1;
                objMemberquery.MessageTag = 602;
            }
            else if (Segment == "Currency")
            {
                objMemberquery.NoOfScrips_s = 3;
                objMemberquery.MessageTag = 603;
            }
            else if (Segment == "Commodity")
            {
                objMemberquery.NoOfScrips_s = 2;
                objMemberquery.MessageTag = 607;
            }
            objMemberquery.ScripCodes_la = Convert.ToInt32(AssetTokenNumber);
            return objMemberquery;
        }
      
        /// <summary>
        /// Routes an incoming broadcast by its token: the underlying's token updates the spot, and
        /// a call or put leg token updates that leg's price. The checks are independent, so a
        /// broadcast that matches more than one token runs each matching update.
        /// </summary>
        public void objBroadCastProcessor_OnBroadCastRecievedNew(CommonFrontEnd.Model.ScripDetails s)
        {
            if (AssetTokenNumber == s.ScriptCode_ZalvitroToken_NseToken)
            {
                UpdateOC(s);
            }
            if (CALLAssetTokenNumber == s.ScriptCode_ZalvitroToken_NseToken)
            {
                UpdateLTP(s);
            }
            if (PUTAssetTokenNumber == s.ScriptCode_ZalvitroToken_NseToken)
            {
                UpdateLTP(s);
            }
        }
        /// <summary>
        /// Sets the spot from a broadcast, taking the first nonzero of last trade, close and
        /// previous close, and finally the previous close stored in objDicDP for AssetTokenNumber,
        /// passed with 2 decimals. Currency skips the last trade and passes 4 decimals. Broadcasts
        /// in other segments change nothing here.
        /// </summary>
        public void UpdateOC(CommonFrontEnd.Model.ScripDetails s)
        {
            if (ScripSelectedSegment == "Equity" || ScripSelectedSegment == "Derivative")
            {
                if (s.lastTradeRateL == 0)
                {
                    if (s.closeRateL == 0)
                    {
                        if (s.PrevcloseRateL == 0)
                        {
                            SpotPriceText = CommonFunctions.GetValueInDecimal(MasterSharedMemory.objDicDP.Where(x => x.Key == AssetTokenNumber).Select(x => x.Value.PreviousClosePrice).FirstOrDefault(), 2, Convert.ToInt32(AssetTokenNumber));
                        }
                        else
                        {
                            SpotPriceText = CommonFunctions.GetValueInDecimal((long)s.PrevcloseRateL, 2, Convert.ToInt32(AssetTokenNumber));

                        }
                    }
                    else
                    {
                        SpotPriceText = CommonFunctions.GetValueInDecimal((long)s.closeRateL, 2, Convert.ToInt32(AssetTokenNumber));

                    }
                }
                else
                {
                    SpotPriceText = CommonFunctions.GetValueInDecimal((long)s.lastTradeRateL, 2, Convert.ToInt32(AssetTokenNumber));

                }
            }
            else if (ScripSelectedSegment == "Currency")
            {
                if (s.closeRateL == 0)
                {
                    if (s.PrevcloseRateL == 0)
                    {
                        SpotPriceText = CommonFunctions.GetValueInDecimal(MasterSharedMemory.objDicDP.Where(x => x.Key == AssetTokenNumber).Select(x => x.Value.PreviousClosePrice).FirstOrDefault(), 4, Convert.ToInt32(AssetTokenNumber));
                    }
                    else
                    {
                        SpotPriceText = CommonFunctions.GetValueInDecimal((long)s.PrevcloseRateL, 4, Convert.ToInt32(AssetTokenNumber));

                    }
                }
                else
                {
                    SpotPriceText = CommonFunctions.GetValueInDecimal((long)s.closeRateL, 4, Convert.ToInt32(AssetTokenNumber));

                }
            }
        }
        /// <summary>
        /// Sets DisplayCall or DisplayPut from a leg broadcast, using the same order as UpdateOC
        /// (last trade, close, previous close, then objDicDP). It passes 2 decimals and
        /// AssetTokenNumber, then rebuilds the grid. This runs for the Derivative and Commodity
        /// segments.
        /// </summary>
        public void UpdateLTP(CommonFrontEnd.Model.ScripDetails s)
        {
            string callOpenInterest = string.Empty;
            string putOpenInterest = string.Empty;
            if (ScripSelectedSegment == CommonFrontEnd.Common.Enumerations.Order.ScripSegment.Derivative.ToString() || ScripSelectedSegment == CommonFrontEnd.Common.Enumerations.Order.ScripSegment.Commodity.ToString())
            {
                if (CALLAssetTokenNumber == s.ScriptCode_ZalvitroToken_NseToken)
                {
                    // The model object only carries the text over to DisplayCall; it is not added
                    // to any collection.
                    OptionCalculatorModel objOptionCalculatorModel = new OptionCalculatorModel();
                    if (s.lastTradeRateL == 0)
                    {
                        if (s.closeRateL == 0)
                        {
                            if (s.PrevcloseRateL == 0)
                            {
                                objOptionCalculatorModel.CallLTP = CommonFunctions.GetValueInDecimal(MasterSharedMemory.objDicDP.Where(x => x.Key == AssetTokenNumber).Select(x => x.Value.PreviousClosePrice).FirstOrDefault(), 2, Convert.ToInt32(AssetTokenNumber));
                                DisplayCall = objOptionCalculatorModel.CallLTP;
                            }
                            else
                            {
                                objOptionCalculatorModel.CallLTP = CommonFunctions.GetValueInDecimal((long)s.PrevcloseRateL, 2, Convert.ToInt32(AssetTokenNumber));
                                DisplayCall = objOptionCalculatorModel.CallLTP;
                            }
                        }
                        else
                        {
                            objOptionCalculatorModel.CallLTP = CommonFunctions.GetValueInDecimal((long)s.closeRateL, 2, Convert.ToInt32(AssetTokenNumber));
                            DisplayCall = objOptionCalculatorModel.CallLTP;
                        }
                    }
                    else
                    {
                        objOptionCalculatorModel.CallLTP = CommonFunctions.GetValueInDecimal((long)s.lastTradeRateL, 2, Convert.ToInt32(AssetTokenNumber));
                        DisplayCall = objOptionCalculatorModel.CallLTP;
                    }
                }
                else if (PUTAssetTokenNumber == s.ScriptCode_ZalvitroToken_NseToken)
                {
                    OptionCalculatorModel objOptionCalculatorModel = new OptionCalculatorModel();
                    if (s.lastTradeRateL == 0)
                    {
                        if (s.closeRateL == 0)
                        {
                            if (s.PrevcloseRateL == 0)
                            {
                                objOptionCalculatorModel.PutLTP = CommonFunctions.GetValueInDecimal(MasterSharedMemory.objDicDP.Where(x => x.Key == AssetTokenNumber).Select(x => x.Value.PreviousClosePrice).FirstOrDefault(), 2, Convert.ToInt32(AssetTokenNumber));
                                DisplayPut = objOptionCalculatorModel.PutLTP;
                            }
                            else
                            {
                                objOptionCalculatorModel.PutLTP = CommonFunctions.GetValueInDecimal(((long)s.PrevcloseRateL), 2, Convert.ToInt32(AssetTokenNumber));
                                DisplayPut = objOptionCalculatorModel.PutLTP;
                            }
                        }
                        else
                        {
                            objOptionCalculatorModel.PutLTP = CommonFunctions.GetValueInDecimal(((long)s.closeRateL), 2, Convert.ToInt32(AssetTokenNumber));
                            DisplayPut = objOptionCalculatorModel.PutLTP;

                        }
                    }
                    else
                    {
                        objOptionCalculatorModel.PutLTP = CommonFunctions.GetValueInDecimal(((long)s.lastTradeRateL), 2, Convert.ToInt32(AssetTokenNumber));
                        DisplayPut = objOptionCalculatorModel.PutLTP;
                    }
                }
                if (ScripSelectedSegment == CommonFrontEnd.Common.Enumerations.Order.ScripSegment.Currency.ToString())
                {
                    if (CALLAssetTokenNumber == s.ScriptCode_ZalvitroToken_NseToken)
                    {
                        OptionCalculatorModel objOptionCalculatorModel = new OptionCalculatorModel();
                        if (s.lastTradeRateL == 0)
                        {
                            if (s.closeRateL == 0)
                            {
                                if (s.PrevcloseRateL == 0)
                                {
                                    objOptionCalculatorModel.CallLTP = CommonFunctions.GetValueInDecimal(MasterSharedMemory.objDicDP.Where(x => x.Key == AssetTokenNumber).Select(x => x.Value.PreviousClosePrice).FirstOrDefault(), 4, Convert.ToInt32(AssetTokenNumber));
                                    DisplayCall = objOptionCalculatorModel.CallLTP;
                                }
                                else
                                {
                                    objOptionCalculatorModel.CallLTP = CommonFunctions.GetValueInDecimal(((long)s.PrevcloseRateL), 4, Convert.ToInt32(AssetTokenNumber));
                                    DisplayCall = objOptionCalculatorModel.CallLTP;
                                }
                            }
                            else
                            {
                                objOptionCalculatorModel.CallLTP = CommonFunctions.GetValueInDecimal(((long)s.closeRateL), 4, Convert.ToInt32(AssetTokenNumber));
                                DisplayCall = objOptionCalculatorModel.CallLTP;
                            }
                        }
                        else
                        {
                            objOptionCalculatorModel.CallLTP = CommonFunctions.GetValueInDecimal(((long)s.lastTradeRateL), 4, Convert.ToInt32(AssetTokenNumber));
                            DisplayCall = objOptionCalculatorModel.CallLTP;
                        }
                    }
                    else if (PUTAssetTokenNumber == s.ScriptCode_ZalvitroToken_NseToken)
                    {
                        OptionCalculatorModel objOptionCalculatorModel = new OptionCalculatorModel();
                        if (s.lastTradeRateL == 0)
                        {
                            if (s.closeRateL == 0)
                            {
                                if (s.PrevcloseRateL == 0)
                                {
                                    objOptionCalculatorModel.PutLTP = CommonFunctions.GetValueInDecimal(MasterSharedMemory.objDicDP.Where(x => x.Key == AssetTokenNumber).Select(x => x.Value.PreviousClosePrice).FirstOrDefault(), 4, Convert.ToInt32(AssetTokenNumber));
                                    DisplayPut = objOptionCalculatorModel.PutLTP;
                                }
                                else
                                {
                                    objOptionCalculatorModel.PutLTP = CommonFunctions.GetValueInDecimal(((long)s.PrevcloseRateL), 4, Convert.ToInt32(AssetTokenNumber));
                                    DisplayPut = objOptionCalculatorModel.PutLTP;
                                }
                            }
                            else
                            {
                                objOptionCalculatorModel.PutLTP = CommonFunctions.GetValueInDecimal(((long)s.closeRateL), 4, Convert.ToInt32(AssetTokenNumber));
                                DisplayPut = objOptionCalculatorModel.PutLTP;
                            }
                        }
                        else
                        {
                            objOptionCalculatorModel.PutLTP = CommonFunctions.GetValueInDecimal(((long)s.lastTradeRateL), 4, Convert.ToInt32(AssetTokenNumber));
                            DisplayPut = objOptionCalculatorModel.PutLTP;
                        }
                    }
                }
                // Rebuilds the grid so the LTP column shows the new leg price. The rows are
                // recreated from the last calculated results, and the reply box returns to the
                // black "Output Calculated on" message.
                fillDatagrid();
            }
        }
        #endregion
    }
}
