/*
 * Backs a registration window where the user enters a mobile number, the same number again and an
 * email id, then submits them as part of a logon request. Submit checks the fields in a fixed
 * order and shows the first failure in an error message box; when every check passes it turns off
 * the static isSubmitEnable, builds a LogonRequest from the fields and the stored login details,
 * sends it through a LoginRequestProcessor and closes the first open MobileRegistration window.
 * Clear empties the three fields only.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model;
using CommonFrontEnd.Processor;
using CommonFrontEnd.View.Mobile;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;

namespace CommonFrontEnd.ViewModel.OTP
{
    class MobileRegistrationVM : BaseViewModel
    {
        /// <summary>
        /// Static, and assigned only at successful submit time from the application's open windows.
        /// </summary>
        private static MobileRegistration mWindow = null;
        private RelayCommand _OnClickOfSubmitButton;
        public RelayCommand OnClickOfSubmitButton
        {
            get
            {
                return _OnClickOfSubmitButton ?? (_OnClickOfSubmitButton =
                    new RelayCommand(Obj => OnClickOfSubmitButton_Method()));
            }
        }

        private string _PriMobileNo;
        public string PriMobileNo
        {
            get
            {
                return _PriMobileNo;
            }

            set
            {
                _PriMobileNo = value;
                NotifyPropertyChanged("PriMobileNo");
            }
        }
        /// <summary>
        /// Static, announced through NotifyStaticPropertyChanged; this class sets it false on a
        /// successful submit and never sets it back to true.
        /// </summary>
        private static bool _isSubmitEnable = true;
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


        /// <summary>
        /// Onclick of Clear button click logic Declaration
        /// </summary>
        RelayCommand _OnClickOfClearButton;
        public RelayCommand OnClickOfClearButton
        {
            get
            {
                return _OnClickOfClearButton ?? (_OnClickOfClearButton =
                    new RelayCommand(Obj => OnClickOfClearButton_Method()));
            }
        }

        private string _ConformationMobileNo;
        public string ConformationMobileNo
        {
            get
            {
                return _ConformationMobileNo;
            }

            set
            {
                _ConformationMobileNo = value;
                NotifyPropertyChanged("ConformationMobileNo");
            }
        }

        private string _EmailId;
        public string EmailId
        {
            get
            {
                return _EmailId;
            }

            set
            {
                _EmailId = value;
                NotifyPropertyChanged("EmailId");
            }
        }

        /// <summary>
        /// Leaves isSubmitEnable as it is, so clearing does not re-enable Submit after a request
        /// went out.
        /// </summary>
        private void OnClickOfClearButton_Method()
        {
            PriMobileNo = string.Empty;
            ConformationMobileNo = string.Empty;
            EmailId = string.Empty;
        }

        private void OnClickOfSubmitButton_Method()
        {
            // Checks run from all three blank down to single fields so the message names every
            // blank field. Example: only the email filled matches the second branch and shows
            // "Mobile Number and Confirm Mobile field cannot be blank."
            if (string.IsNullOrEmpty(PriMobileNo) && string.IsNullOrEmpty(ConformationMobileNo) && string.IsNullOrEmpty(EmailId))
            {
                MessageBox.Show("All fields cannot be blank.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else if (string.IsNullOrEmpty(PriMobileNo) && string.IsNullOrEmpty(ConformationMobileNo))
            {
                MessageBox.Show("Mobile Number and Confirm Mobile field cannot be blank.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else if (string.IsNullOrEmpty(PriMobileNo) && string.IsNullOrEmpty(EmailId))
            {
                MessageBox.Show("Mobile Number and Email Id field cannot be blank.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else if (string.IsNullOrEmpty(ConformationMobileNo) && string.IsNullOrEmpty(EmailId))
            {
                MessageBox.Show("Confirm Mobile Number and Email Id field cannot be blank.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else if (string.IsNullOrEmpty(PriMobileNo))
            {
                MessageBox.Show("Mobile Number field cannot be blank.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else if (string.IsNullOrEmpty(ConformationMobileNo))
            {
                MessageBox.Show("Confirm Mobile Number field cannot be blank.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else if (string.IsNullOrEmpty(EmailId))
            {
                MessageBox.Show("Email Id field cannot be blank.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else if (!Regex.IsMatch(PriMobileNo, @"^([0-9]{10})$"))
            {
                MessageBox.Show("Mobile number is not valid.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else if (!Regex.IsMatch(ConformationMobileNo, @"^([0-9]{10})$"))
            {
                MessageBox.Show("Confirm Mobile number is not valid.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else if (!PriMobileNo.Equals(ConformationMobileNo))
            {
                MessageBox.Show("Mobile number does not match, please Re-enter.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else if (!Regex.IsMatch(EmailId, Validations.RegistrationEmailPattern))
            {
                MessageBox.Show("Email Id is not valid.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                // Disabled before the request is built so a second click cannot send another one.
                isSubmitEnable = false;
                LogonRequest oLogonRequest = new LogonRequest();
                oLogonRequest.PriMobileNo = PriMobileNo;
                oLogonRequest.SecMobileNo = ConformationMobileNo;
                oLogonRequest.EmailId = EmailId;
                oLogonRequest.RequestType = "M";
                // Trader id, decrypted password and the three segment check flags are read from
                // UtilityLoginDetails, so this request depends on those values having been stored
                // by an earlier logon step.
                oLogonRequest.TraderID = (uint)UtilityLoginDetails.GETInstance.TraderId;
                oLogonRequest.Password = UtilityLoginDetails.GETInstance.DecryptedPassword;
                oLogonRequest.EquitySegChk = UtilityLoginDetails.GETInstance.IsEQXChecked;
                oLogonRequest.COMSegChk = UtilityLoginDetails.GETInstance.IsCOMChecked;
                oLogonRequest.CurSegChk = UtilityLoginDetails.GETInstance.IsCURChecked;

                LoginRequestProcessor oLoginRequestProcessor;
                oLoginRequestProcessor = new LoginRequestProcessor(new LogOn());
                oLoginRequestProcessor.ProcessRequest(oLogonRequest);

                // The window is closed after the request has been handed to the processor, not
                // after any reply.
                mWindow = Application.Current.Windows.OfType<MobileRegistration>().FirstOrDefault();
                Common.CommonFunctions.SetWindowsLocation(mWindow);
                mWindow.Close();
                
            }
        }
    }
}
