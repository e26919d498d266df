/*
 * Backs a WPF window where a dealer's password is reset by trader id. The window binds to the
 * single shared instance from getInstance, whose constructor finds the open AdmDealerPasswordReset
 * window and focuses its trader id box. The generate command checks the entered id and refuses the
 * logged-in dealer's own id. Otherwise it builds an EChangePWDINSTRequest with empty passwords and
 * hands it to INSTAuthenticationProcessor. Feedback reaches the user through txtReply. Instance
 * properties call NotifyPropertyChanged, while the static panel, password and button properties
 * raise StaticPropertyChanged.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model;
using CommonFrontEnd.Processor;
using CommonFrontEnd.Processor.INST;
using CommonFrontEnd.View.Login;
using System;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using CommonFrontEnd.Model.ETIMessageStructure;
namespace CommonFrontEnd.ViewModel
{
    public class AdmDealerPasswordResetVM : BaseViewModel
    {
        #region " Properites"



        /// <summary>
        /// Window geometry is kept as strings (left 350, top 205, width 450, height 358) so the
        /// view can bind it directly; each setter raises a change notification under the property's
        /// own name.
        /// </summary>
        private string _LeftPosition = "350";
        public string LeftPosition
        {
            get { return _LeftPosition; }
            set
            {
                _LeftPosition = value;
                NotifyPropertyChanged("LeftPosition");
            }
        }

        private string _TopPosition = "205";
        public string TopPosition
        {
            get { return _TopPosition; }
            set
            {
                _TopPosition = value;
                NotifyPropertyChanged("TopPosition");
            }
        }
        private bool _ChangePasswordEnabled = true;
        public bool ChangePasswordEnabled
        {
            get { return _ChangePasswordEnabled; }
            set
            {
                _ChangePasswordEnabled = value;
                NotifyPropertyChanged("ChangePasswordEnabled");
            }
        }
        private bool _ApplyBtnEnabled = true;
        public bool ApplyBtnEnabled
        {
            get { return _ApplyBtnEnabled; }
            set
            {
                _ApplyBtnEnabled = value;
                NotifyPropertyChanged("ApplyBtnEnabled");
            }
        }
        private bool _CancelBtnEnabled = true;
        public bool CancelBtnEnabled
        {
            get { return _CancelBtnEnabled; }
            set
            {
                _CancelBtnEnabled = value;
                NotifyPropertyChanged("CancelBtnEnabled");
            }
        }
        private string _Width = "450";
        public string Width
        {
            get { return _Width; }
            set
            {
                _Width = value;
                NotifyPropertyChanged("Width");
            }
        }

        /// <summary>
        /// Single feedback line for the user: each failed check and the own-id refusal write a
        /// message here, and the close handlers reset it to an empty string.
        /// </summary>
        private string _txtReply;
        public string txtReply
        {
            get { return _txtReply; }
            set
            {
                _txtReply = value;
                NotifyPropertyChanged("txtReply");
            }
        }

        /// <summary>
        /// Static handle to the view, set once in the constructor; because the instance is cached,
        /// it keeps pointing at the window found on first use.
        /// </summary>
        private static AdmDealerPasswordReset mWindow = null;
        private string _Height = "358";
        public string Height
        {
            get { return _Height; }
            set
            {
                _Height = value;
                NotifyPropertyChanged("Height");
            }
        }
        private string _OldPassword;
        public string OldPassword
        {
            get { return _OldPassword; }
            set
            {
                _OldPassword = value;
                NotifyPropertyChanged("OldPassword");
            }
        }
        /// <summary>
        /// These static visibility properties hold WPF Visibility names as text, "Visible" or
        /// "Collapsed", as written by DefaultHideControls.
        /// </summary>
        private static string _PanelDefaultPwdVisibility;
        public static string PanelDefaultPwdVisibility
        {
            get { return _PanelDefaultPwdVisibility; }
            set
            {
                _PanelDefaultPwdVisibility = value;
                NotifyStaticPropertyChanged("PanelDefaultPwdVisibility");
            }
        }
        private static string _PanelNewPwdVisibility;
        public static string PanelNewPwdVisibility
        {
            get { return _PanelNewPwdVisibility; }
            set
            {
                _PanelNewPwdVisibility = value;
                NotifyStaticPropertyChanged("PanelNewPwdVisibility");
            }
        }
        private static string _PanelConfirmPwdVisibility;
        public static string PanelConfirmPwdVisibility
        {
            get { return _PanelConfirmPwdVisibility; }
            set
            {
                _PanelConfirmPwdVisibility = value;
                NotifyStaticPropertyChanged("PanelConfirmPwdVisibility");
            }
        }
        /// <summary>
        /// Static, so one value is shared across the process; PasswordBox.Password is not a
        /// dependency property, so Window_load copies this value into the box by hand.
        /// </summary>
        private static string _DefaultPwd;
        public static string DefaultPwd
        {
            get { return _DefaultPwd; }
            set
            {
                _DefaultPwd = value;
                NotifyStaticPropertyChanged("DefaultPwd");
            }
        }
        private string _DealerId;
        public string DealerId
        {
            get { return _DealerId; }
            set
            {
                _DealerId = value;
                NotifyPropertyChanged("DealerId");
            }
        }
        private string _TraderId;
        public string TraderId
        {
            get { return _TraderId; }
            set
            {
                _TraderId = value;
                NotifyPropertyChanged("TraderId");
            }
        }
        private static string _ConfirmPassword;
        public static string ConfirmPassword
        {
            get { return _ConfirmPassword; }
            set
            {
                _ConfirmPassword = value;
                NotifyStaticPropertyChanged("ConfirmPassword");
            }
        }


        #endregion


      
        /// <summary>
        /// Enabled state is stored as text; true.ToString() yields "True", and DefaultHideControls
        /// writes the same value back.
        /// </summary>
        private static string _btnChangeDefaultPasswordEnabled = true.ToString();

        public static string btnChangeDefaultPasswordEnabled
        {
            get { return _btnChangeDefaultPasswordEnabled; }
            set
            {
                _btnChangeDefaultPasswordEnabled = value;
                NotifyStaticPropertyChanged("btnChangeDefaultPasswordEnabled");
            }
        }
        /// <summary>
        /// Each command is created on first read, and the same RelayCommand is returned on later
        /// reads, so all bindings share one instance.
        /// </summary>
        private RelayCommand _btnGenerateClick;
        public RelayCommand btnGenerateClick
        {
            get
            {
                return _btnGenerateClick ?? (_btnGenerateClick = new RelayCommand(e => GenerateDefaultPassword(e)));
            }
        }
        
       
        private RelayCommand _btnclose;
        public RelayCommand btnclose
        {
            get
            {
                return _btnclose ?? (_btnclose = new RelayCommand(e => WindowCloseEvent(e)));
            }
        }
       
       
        private RelayCommand _ShortCut_Escape;
        public RelayCommand ShortCut_Escape
        {
            get
            {
                return _ShortCut_Escape ?? (_ShortCut_Escape = new RelayCommand(e => WindowCloseClick(e)));
            }
        }
       
        private RelayCommand _AdminTraderPasswordResetWindowLoad;
        public RelayCommand AdminTraderPasswordResetWindowLoad
        {
            get
            {
                // The load command expects the window's PasswordBox as its parameter; see
                // Window_load.
                return _AdminTraderPasswordResetWindowLoad ?? (_AdminTraderPasswordResetWindowLoad = new RelayCommand(e => Window_load(e)));
            }
        }

        #region "Singleton. Always a single instance only"

        private static AdmDealerPasswordResetVM _getInstance;

        /// <summary>
        /// Runs only once because getInstance caches the result. It must run while an
        /// AdmDealerPasswordReset window is open: otherwise FirstOrDefault yields null and the
        /// Focus call throws a NullReferenceException.
        /// </summary>
        public AdmDealerPasswordResetVM()
        {
            mWindow = Application.Current.Windows.OfType<AdmDealerPasswordReset>().FirstOrDefault();
            mWindow.txtTraderId.Focus();
        }
        public static AdmDealerPasswordResetVM getInstance
        {
            get
            {
                // Created on first read; later reads return the same object, so values held in it,
                // such as TraderId and txtReply, last for the life of the process.
                if (_getInstance == null)
                    _getInstance = new AdmDealerPasswordResetVM();

                return _getInstance;
            }
        }

        #endregion
        /// <summary>
        /// Restores the default-password layout: the default panel is shown, the new and confirm
        /// panels are collapsed, and the change button is enabled as "True". All of these are
        /// static, so every bound view is updated through StaticPropertyChanged.
        /// </summary>
        public void DefaultHideControls()
        {
                
            PanelDefaultPwdVisibility = "Visible";
            PanelNewPwdVisibility = "Collapsed";
            PanelConfirmPwdVisibility = "Collapsed";
            if (PanelNewPwdVisibility == "Collapsed" && PanelConfirmPwdVisibility == "Collapsed" && PanelDefaultPwdVisibility == "Visible")
            {
                btnChangeDefaultPasswordEnabled = true.ToString();
            }
        }

        private RelayCommand _myLocationChanged;

        public RelayCommand myLocationChanged
        {
            get
            {
                return _myLocationChanged ??
                  (_myLocationChanged = new RelayCommand(e => TraderPwdReset_LocationChanged(e)));

            }
        }

        private void TraderPwdReset_LocationChanged(object e)
        {
        }

        #region " Events "

        /// <summary>
        /// Bound to btnclose. It sets TraderId and txtReply to empty strings whatever they held,
        /// but does not close the window; the Escape shortcut goes through WindowCloseClick, which
        /// does.
        /// </summary>
        private void WindowCloseEvent(object e)
        {

            TraderPwdReset_LocationChanged(e);
            if (string.IsNullOrEmpty(TraderId))
                TraderId = string.Empty;
            else
                TraderId = string.Empty;
            if (string.IsNullOrEmpty(txtReply))
            {
                txtReply = string.Empty;
            }
            else
            {
                txtReply = string.Empty;
            }
        }
        /// <summary>
        /// Casts the parameter to PasswordBox, so passing any other object throws
        /// InvalidCastException; the box then shows the shared DefaultPwd.
        /// </summary>
        public void Window_load(object e)
        {
            var pd = (PasswordBox)e;
            pd.Password = DefaultPwd;
        }
        /// <summary>
        /// Clears only txtReply and leaves TraderId as entered.
        /// </summary>
        private void _AdminTraderPasswordReset_Closing(object e)
       {
            TraderPwdReset_LocationChanged(e);
            if (string.IsNullOrEmpty(txtReply))
            {
                txtReply = string.Empty;
            }
            else
            {
                txtReply = string.Empty;
            }
        }


        private void txtTraderIdValidation(object e)
        {
            // Keeps digits only, e.g. "12a-3" becomes "123".
            TraderId = Regex.Replace(TraderId, "[^0-9]+", "");
        }
        public object ExchangeAdminResetPasswordRequest { get; private set; }

        /// <summary>
        /// Checks run in order, and only the first failure sets txtReply: a blank id, then an id
        /// that fails either numeric parse, then the logged-in dealer's own id. Requiring both
        /// parses rejects ids above Int32.MaxValue: "3000000000" fits a UInt32 but not an Int32, so
        /// it gets the numeric-id message, and the later Convert.ToInt32 stays in range. Input such
        /// as "-5" fails the UInt32 parse.
        /// </summary>
        public void GenerateDefaultPassword(object e)
        {
            uint parsedTraderId;
            int parsedRequestId;
            if (string.IsNullOrEmpty(TraderId))
            {
                txtReply = "User Id should not be blank";
            }
            else if (!UInt32.TryParse(TraderId, out parsedTraderId) || !Int32.TryParse(TraderId, out parsedRequestId))
            {
                txtReply = "Please Enter Numeric Trader Id";
            }
            else
            {
                // TraderId is known here to parse as both UInt32 and Int32, so the conversions
                // below do not throw. Entering the logged-in dealer's own
                // id, say 1001, sets the reply "Cannot change Password for 1001 Dealer Id" and
                // sends nothing.
                if (Convert.ToUInt32(TraderId) == UtilityLoginDetails.GETInstance.DealerId)
                {
                    txtReply = "Cannot change Password for " + TraderId + " Dealer Id";

                }
                else
                {
                    // The request names the trader to reset in RequestInstTraderId, takes the
                    // source member and trader from the current login, and carries empty old and
                    // new passwords.
                    EChangePWDINSTRequest exchangeRequest = new EChangePWDINSTRequest();
                    exchangeRequest.TargetMember = -1;
                    exchangeRequest.TargetTrader = -1;
                    exchangeRequest.SourceMember = UtilityLoginDetails.GETInstance.InstId;
                    exchangeRequest.RandomKey = 0;
                    exchangeRequest.SourceTrader = UtilityLoginDetails.GETInstance.DealerId;
                    exchangeRequest.RequestInstTraderId = Convert.ToInt32(TraderId);
                    exchangeRequest.OldPassword = "";
                    exchangeRequest.NewPassword = "";
                    INSTAuthenticationProcessor INST = new INSTAuthenticationProcessor();
                    // Handing the request over is the last step; on this path the method writes
                    // nothing to txtReply.
                    INST.ProcessChangePWDRequest(exchangeRequest);
                    try
                    {
                    }
                    catch (Exception ex)
                    {
                        ExceptionUtility.LogError(ex, -1);
                    }
                }
            }
        }


        /// <summary>
        /// Returns true only when every rule passes, and then clears txtReply; otherwise it stops
        /// at the first failing rule and puts that rule's message in txtReply. The parameter
        /// TraderId hides the property of the same name. Traces: "abcdefg1" passes, "12345678"
        /// fails as all digits, "abcdefgh" fails as all letters, and "abc12" fails on length. A
        /// password of exactly eight characters passes the length check.
        /// </summary>
        private bool ValidatePasswords(string TraderId, string defaultPwd)
        {
            if (string.IsNullOrEmpty(TraderId))
            {
                txtReply = "Trader Id is Mandatory";
                return false;
            }

            if (string.IsNullOrEmpty(defaultPwd))
            {
                txtReply = "Default Password is Mandatory";
                return false;
            }

            // No empty-string case is needed here because blanks were rejected above; All returns
            // true on an empty string.
            if (TraderId.All(c => "0123456789".Contains(c)) == false)
            {
                txtReply = "Please Enter Numeric Trader Id";
                return false;
            }

            if (defaultPwd.All(c => "0123456789".Contains(c)) == true)
            {
                txtReply = "Please Enter AlphaNumeric Password";
                return false;
            }

            // Letters-only passwords are rejected. Mixed input with symbols, e.g. "abc-defg", is
            // neither all digits nor all letters, so it passes both checks.
            if (Regex.IsMatch(defaultPwd, "^[a-zA-Z]+$"))
            {
                txtReply = "Please Enter AlphaNumeric Password";
                return false;
            }

            if (defaultPwd.Length < 8)
            {
                txtReply = "Password should be more than 8 digits";
                return false;
            }
            else
            {
                txtReply = "";
                return true;
            }
        }

        /// <summary>
        /// Removes the first open AdmDealerPasswordReset window from the shared window dictionary,
        /// keyed by its Name, and then closes it; does nothing when no such window is open.
        /// </summary>
        public void WindowCloseClick(object e)
        {
            var currentWindow = Application.Current.Windows.OfType<AdmDealerPasswordReset>().FirstOrDefault();
            if (currentWindow != null)
            {
                CommonFunctions.RemoveFromWindowsDict(currentWindow?.Name);
                currentWindow.Close();
            }

        }

        #endregion

        private static void NotifyStaticPropertyChanged(string propertyName)
        {
            // The event starts with an empty handler, so Invoke has a target even before any
            // binding subscribes. The sender is null because the properties are static.
            StaticPropertyChanged.Invoke(null, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// WPF listens for a static event with this name and signature to refresh bindings to
        /// static properties.
        /// </summary>
        public static event EventHandler<PropertyChangedEventArgs> StaticPropertyChanged = delegate { };
    }
}
