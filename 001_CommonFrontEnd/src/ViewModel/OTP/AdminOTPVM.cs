/*
 * Backs an admin window where a trader id is looked up and that trader's OTP contact details
 * (mobile number, its confirmation and an email id) are submitted. Get parses the trader id, turns
 * off the static isGetEnable flag and hands a lookup model to a LoginRequestProcessor. Submit runs
 * its checks in a fixed order, writes the first failing rule into ReplyTextBox and, only when
 * every check passes, turns off isSubmitEnable and sends a submit model the same way. The fields
 * live on one lazily created shared instance, and the Escape command clears them after closing the
 * window.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.OTP;
using CommonFrontEnd.Processor;
using CommonFrontEnd.View.Mobile;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;

namespace CommonFrontEnd.ViewModel.OTP
{
    partial class AdminOTPVM : BaseViewModel
    {
        #region Declarations

        /// <summary>
        /// Created on first read of the property and reused afterwards, so the binding always gets
        /// the same command object.
        /// </summary>
        private RelayCommand _CloseWindowsOnEscape = null;
        public RelayCommand CloseWindowsOnEscape
        {
            get
            {
                return _CloseWindowsOnEscape ?? (_CloseWindowsOnEscape =new RelayCommand(e=>CloseWindowsOnEscape_Click()));
            }
        }

        /// <summary>
        /// Takes the first open AdminOTP window, gives input back to its owner window, closes it,
        /// then empties the entry fields and sets Bypass back to 0 so the shared instance shows a
        /// blank form next time.
        /// </summary>
        private void CloseWindowsOnEscape_Click()
        {
            mWindow = Application.Current.Windows.OfType<AdminOTP>().FirstOrDefault();
            Common.CommonFunctions.SetWindowsLocation(mWindow);

            if (mWindow.Owner != null)
            {
                mWindow.Owner.IsEnabled = true;
                mWindow.Owner.Focus();
                mWindow.Owner.Activate();
            }

            if (mWindow != null) mWindow.Close();

            TraderIdSearch = string.Empty;
            MobileNumber = string.Empty;
            ConfirmMobileNumber = string.Empty;
            EmailID = string.Empty;
            Bypass = 0;
        }

        /// <summary>
        /// Not kept from window creation; it is looked up again from the application's open windows
        /// each time Escape runs.
        /// </summary>
        private static CommonFrontEnd.View.Mobile.AdminOTP mWindow = null;
        private static AdminOTPVM mobjInstance;
        /// <summary>
        /// Built on first read and returned on every later read, so all callers share one set of
        /// field values and flags.
        /// </summary>
        public static AdminOTPVM GETInstance
        {
            get
            {
                if (mobjInstance == null)
                {
                    mobjInstance = new AdminOTPVM();
                }
                return mobjInstance;
            }

        }

        private string _traderIdSearch;
        private string _mobileNumber;
        private string _confirmMobileNumber;
        private string _emailID;
        private Int16 _Bypass;
        private string _ReplyTextBox;

        /// <summary>
        /// Static, so it is announced with NotifyStaticPropertyChanged; it is set false only when a
        /// valid submit request is sent.
        /// </summary>
        static bool _isSubmitEnable = true;
        public static bool isSubmitEnable
        {
            get
            {
                return _isSubmitEnable;
            }
            set
            {
                _isSubmitEnable = value;
                NotifyStaticPropertyChanged("isSubmitEnable");
            }
        }
        static bool _isGetEnable = true;
        /// <summary>
        /// Set false when Get sends a lookup, true again when its reply arrives.
        /// </summary>
        public static bool isGetEnable
        {
            get
            {
                return _isGetEnable;
            }
            set
            {
                _isGetEnable = value;
                NotifyStaticPropertyChanged("isGetEnable");
            }
        }

        public string TraderIdSearch
        {
            get
            {
                return _traderIdSearch;
            }

            set
            {
                _traderIdSearch = value;
                NotifyPropertyChanged("TraderIdSearch");
            }
        }

        public string MobileNumber
        {
            get
            {
                return _mobileNumber;
            }

            set
            {
                _mobileNumber = value;
                NotifyPropertyChanged("MobileNumber");
            }
        }
        public string ConfirmMobileNumber
        {
            get
            {
                return _confirmMobileNumber;
            }

            set
            {
                _confirmMobileNumber = value;
                NotifyPropertyChanged("ConfirmMobileNumber");
            }
        }
        public string EmailID
        {
            get
            {
                return _emailID;
            }

            set
            {
                _emailID = value;
                NotifyPropertyChanged("EmailID");
            }
        }

        /// <summary>
        /// Copied unchanged into BypassFlag of the submit request.
        /// </summary>
        public Int16 Bypass
        {
            get
            {
                return _Bypass;
            }

            set
            {
                _Bypass = value;
                NotifyPropertyChanged("Bypass");
            }
        }

        /// <summary>
        /// Holds the message for the last Get or Submit; both clear it before validating, so an old
        /// message does not stay next to a new result.
        /// </summary>
        public string ReplyTextBox
        {
            get
            {
                return _ReplyTextBox;
            }

            set
            {
                _ReplyTextBox = value;
                NotifyPropertyChanged("ReplyTextBox");
            }
        }
        #endregion
        RelayCommand _OnClickOfGetButton;
        public RelayCommand OnClickOfGetButton
        {
            get
            {
                return _OnClickOfGetButton ?? (_OnClickOfGetButton =
                    new RelayCommand(Obj => OnClickOfGetButton_Method()));
            }
        }

        /// <summary>
        /// Onclick of Get button click logic Declaration
        /// </summary>
        private void OnClickOfGetButton_Method()
        {
            ushort traderId;
            // UInt16 accepts 0 to 65535 only; for example "70000", "abc" or a blank box fail here
            // and the message is shown while Get is still enabled.
            if (!UInt16.TryParse(TraderIdSearch, out traderId))
            {
                ReplyTextBox = "Trader Id is not valid.";
                return;
            }
            // Disabled only after the id is known to be valid, so a rejected id never leaves the
            // button off.
            isGetEnable = false;
            ReplyTextBox = string.Empty;
            AdminOTPModel oAdminOTPModel = new AdminOTPModel();
            // The member id comes from the stored login details and is cast to uint for the model.
            oAdminOTPModel.MemberID = (uint)UtilityLoginDetails.GETInstance.MemberId;
            // The id was parsed above; a blank, non-numeric or out-of-range value is reported
            // instead of being sent.
            oAdminOTPModel.TraderID = traderId;
            // Tag 4325 is set on the lookup model; the submit request uses 4326 instead.
            oAdminOTPModel.MessageTag = 4325;
            LoginRequestProcessor oGetButtonLoginRequestProcessor;
            // A new processor wrapping a new OTPAdminSend is built on every click and handed the
            // filled model.
            oGetButtonLoginRequestProcessor = new LoginRequestProcessor(new OTPAdminSend());
            oGetButtonLoginRequestProcessor.ProcessRequest(oAdminOTPModel);
        }

        RelayCommand _OnClickOfSubmitButton;
        public RelayCommand OnClickOfSubmitButton
        {
            get
            {
                return _OnClickOfSubmitButton ?? (_OnClickOfSubmitButton =
                    new RelayCommand(Obj => OnClickOfSubmitButton_Method()));
            }
        }
        private void OnClickOfSubmitButton_Method()
        {
            ReplyTextBox = string.Empty;
            AdminOTPSubmitRequestModel oAdminOTPSubmitRequestModel = new AdminOTPSubmitRequestModel();
            // A blank id leaves TraderID at 0, but the blank-field checks below then always report
            // the trader id, so a model with id 0 is never sent.
            if (string.IsNullOrEmpty(TraderIdSearch))
            {
                oAdminOTPSubmitRequestModel.TraderID = 0 ;
            }
            else
            {
                // Parsed before any blank-field check, so a non-numeric or too-large id is
                // reported here before the other checks run.
                ushort traderId;
                if (!UInt16.TryParse(TraderIdSearch, out traderId))
                {
                    ReplyTextBox = "Trader Id is not valid.";
                    return;
                }
                oAdminOTPSubmitRequestModel.TraderID = traderId;
            }
            // Checks go from most blank fields to fewest so the message names every blank field.
            // Example: trader id and email blank, both mobile fields filled, skips every earlier
            // branch and stops at "Trader Id and Email Id fields cannot be blank."
            if (string.IsNullOrEmpty(MobileNumber) && string.IsNullOrEmpty(ConfirmMobileNumber) && string.IsNullOrEmpty(EmailID) && string.IsNullOrEmpty(TraderIdSearch))
            {
                ReplyTextBox = "All fields cannot be blank.";
            }

            else if (string.IsNullOrEmpty(TraderIdSearch) && string.IsNullOrEmpty(MobileNumber) && string.IsNullOrEmpty(ConfirmMobileNumber))
            {
                ReplyTextBox = "Trader Id, Mobile Number and Confirm Mobile number fields cannot be blank.";
            }

            else if (string.IsNullOrEmpty(TraderIdSearch) && string.IsNullOrEmpty(MobileNumber) && string.IsNullOrEmpty(EmailID))
            {
                ReplyTextBox = "Trader Id, Mobile Number and Email Id fields cannot be blank.";
            }

            else if (string.IsNullOrEmpty(TraderIdSearch) && string.IsNullOrEmpty(ConfirmMobileNumber) && string.IsNullOrEmpty(EmailID))
            {
                ReplyTextBox = "Trader Id, Confirm Mobile number and Email Id fields cannot be blank.";
            }

            else if (string.IsNullOrEmpty(MobileNumber) && string.IsNullOrEmpty(ConfirmMobileNumber) && string.IsNullOrEmpty(EmailID))
            {
                ReplyTextBox = "Mobile Number, Confirm Mobile number and Email Id fields cannot be blank.";
            }

            else if (string.IsNullOrEmpty(TraderIdSearch) && string.IsNullOrEmpty(MobileNumber))
            {
                ReplyTextBox = "Trader Id and Mobile Number fields cannot be blank.";
            }
            else if (string.IsNullOrEmpty(TraderIdSearch) && string.IsNullOrEmpty(ConfirmMobileNumber))
            {
                ReplyTextBox = "Trader Id and Confirm Mobile number fields cannot be blank.";
            }
            else if (string.IsNullOrEmpty(TraderIdSearch) && string.IsNullOrEmpty(EmailID))
            {
                ReplyTextBox = "Trader Id and Email Id fields cannot be blank.";
            }
            else if (string.IsNullOrEmpty(MobileNumber) && string.IsNullOrEmpty(ConfirmMobileNumber))
            {
                ReplyTextBox = "Mobile Number and Confirm Mobile number fields cannot be blank.";
            }
            else if (string.IsNullOrEmpty(MobileNumber) && string.IsNullOrEmpty(EmailID))
            {
                ReplyTextBox = "Mobile Number and Email Id fields cannot be blank.";
            }
            else if (string.IsNullOrEmpty(ConfirmMobileNumber) && string.IsNullOrEmpty(EmailID))
            {
                ReplyTextBox = "Confirm Mobile number and Email Id fields cannot be blank.";
            }
            else if (string.IsNullOrEmpty(TraderIdSearch))
            {
                ReplyTextBox = "Trader Id field cannot be blank.";
            }
            else if (string.IsNullOrEmpty(MobileNumber))
            {
                ReplyTextBox = "Mobile Number field cannot be blank.";
            }
            else if (string.IsNullOrEmpty(ConfirmMobileNumber))
            {
                ReplyTextBox = "Confirm Mobile number field cannot be blank.";
            }
            else if (string.IsNullOrEmpty(EmailID))
            {
                ReplyTextBox = "Email Id field cannot be blank.";
            }
            else if (!Regex.IsMatch(MobileNumber, "^([0-9]{10})$"))
            {
                ReplyTextBox = "Mobile number is not valid.";
            }
            else if (!Regex.IsMatch(ConfirmMobileNumber, "^([0-9]{10})$"))
            {
                ReplyTextBox = " Confirm Mobile number is not valid.";
            }
            else if (!MobileNumber.Equals(ConfirmMobileNumber))
            {
                ReplyTextBox =  "Mobile number does not match, please Re-enter.";
            }
            else if (!Regex.IsMatch(EmailID, Validations.RegistrationEmailPattern))
            {
                ReplyTextBox = "Email Id is not valid.";
            }
            else
            {
                // Turned off only here, when the request is actually sent; every failed check
                // above leaves Submit usable.
                isSubmitEnable = false;
                oAdminOTPSubmitRequestModel.MemberID = (uint)UtilityLoginDetails.GETInstance.MemberId;
                oAdminOTPSubmitRequestModel.MobileNo = MobileNumber;
                // The confirmation already equals MobileNumber at this point, so both number
                // fields of the model carry the same value.
                oAdminOTPSubmitRequestModel.AltMobileNo = MobileNumber;
                oAdminOTPSubmitRequestModel.EmailId = EmailID;
                oAdminOTPSubmitRequestModel.BypassFlag = Bypass;
                oAdminOTPSubmitRequestModel.MessageTag = 4326;
                LoginRequestProcessor oSubmitLoginRequestProcessor;
                // Like Get, a fresh processor is built per click, this time around an
                // OTPAdminSubmitClick.
                oSubmitLoginRequestProcessor = new LoginRequestProcessor(new OTPAdminSubmitClick());
                oSubmitLoginRequestProcessor.ProcessRequest(oAdminOTPSubmitRequestModel); 
            }
        }
    }
}
