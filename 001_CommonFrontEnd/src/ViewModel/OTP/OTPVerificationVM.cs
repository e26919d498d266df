/*
 * Drives an OTP verification window: it shows which number the code was sent to, sends the code
 * the user enters, and sends a resend request. Constructing the view model, as GetInstance does on
 * first read, subscribes OTPTraderUMS to MemoryManager.oOTPUMS, and that handler writes a masked
 * mobile number into ReplyOTPBox. Verify and Resend both send an OTPVerificationModel through a
 * LoginRequestProcessor wrapping OTPSend. The static isVerifyEnable and isResendEnable flags,
 * raised with static notifications, switch the two buttons off while a request is out.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.OTP;
using CommonFrontEnd.Processor;
using CommonFrontEnd.SharedMemories;
using System;
using System.Text;
using System.Windows;

namespace CommonFrontEnd.ViewModel.OTP
{
    public class OTPVerificationVM : BaseViewModel
    {
        #region Declarations
        private static OTPVerificationVM mobjInstance;
        /// <summary>
        /// Built on first read and returned afterwards, so the event subscription in the
        /// constructor happens once through this path.
        /// </summary>
        public static OTPVerificationVM GetInstance
        {
            get
            {
                if (mobjInstance == null)
                {
                    mobjInstance = new OTPVerificationVM();
                }
                return mobjInstance;
            }

        }

        /// <summary>
        /// Verify sets it false at the start and back to true on each validation failure, so it
        /// stays false only once a request is sent.
        /// </summary>
        static bool _isVerifyEnable = true;
        public static bool isVerifyEnable
        {
            get
            {
                return _isVerifyEnable;
            }
            set
            {
                _isVerifyEnable = value;
                NotifyStaticPropertyChanged("isVerifyEnable");
            }
        }

        /// <summary>
        /// Set false by Resend; nothing in this class sets it back to true.
        /// </summary>
        static bool _isResendEnable = true;
        public static bool isResendEnable
        {
            get
            {
                return _isResendEnable;
            }

            set
            {
                _isResendEnable = value;
                NotifyStaticPropertyChanged("isResendEnable");
            }
        }
        #endregion

        #region Onclick of verify button click logic Declaration

        RelayCommand _OnClickOfVerifyButton;
        public RelayCommand OnClickOfVerifyButton
        {
            get
            {
                return _OnClickOfVerifyButton ?? (_OnClickOfVerifyButton =
                    new RelayCommand(Obj => OnClickOfVerifyButton_Method()));
            }
        }
        #endregion
        /// <summary>
        /// Onclick of Resend button click logic Declaration
        /// </summary>
        RelayCommand _OnClickOfResendButton;
        public RelayCommand OnClickOfResendButton
        {
            get
            {
                return _OnClickOfResendButton ?? (_OnClickOfResendButton =
                    new RelayCommand(Obj => OnClickOfResendButton_Method()));
            }
        }

        private string _ReplyOTPBox;
        public string ReplyOTPBox
        {
            get
            {
                return _ReplyOTPBox;
            }

            set
            {
                _ReplyOTPBox = value;
                NotifyPropertyChanged("ReplyOTPBox");
            }
        }

        private string _EnterOTP;
        public string EnterOTP
        {
            get
            {
                return _EnterOTP;
            }

            set
            {
                _EnterOTP = value;
                NotifyPropertyChanged("EnterOTP");
            }
        }
        public OTPVerificationVM()
        {
            // Each construction adds one more handler to the shared event, and the event then
            // keeps that instance reachable.
            MemoryManager.oOTPUMS += OTPTraderUMS;
        }
        /// <summary>
        /// Masks five digits after the first two: "9876543210" loses "76543" at index 2 to give
        /// "98210", then "xxxxx" is put back at index 2 to give "98xxxxx210".
        /// </summary>
        public void OTPTraderUMS(OTPVerificationModel oOTPVerificationModel)
        {
            StringBuilder PNO = new StringBuilder(oOTPVerificationModel.PriMobileNo);
            PNO.Remove(2, 5);

            ReplyOTPBox = string.Format("You will receive an SMS on {0} with verification code.", PNO.Insert(2, "xxxxx").ToString());

        }
        private void OnClickOfVerifyButton_Method()
        {
            // Verify is disabled before validation and enabled again when an error box is
            // shown.
            isVerifyEnable = false;
            if (string.IsNullOrEmpty(EnterOTP))
            {
                MessageBox.Show("OTP should not be empty.","Error",MessageBoxButton.OK,MessageBoxImage.Error);
                isVerifyEnable = true;
            }
            else if (EnterOTP.Length < 6)
            {
                MessageBox.Show("OTP must be 6 digit.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                isVerifyEnable = true;
            }
            else
            {
                int otp;
                // A code with letters, such as "12a456", fails parsing and gets the same six-digit
                // message.
                if (!int.TryParse(EnterOTP, out otp))
                {
                    MessageBox.Show("OTP must be 6 digit.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    isVerifyEnable = true;
                    return;
                }
                OTPVerificationModel oOTPVerificationModel = new OTPVerificationModel();
                // The code travels as an int, so leading zeros are dropped: "012345" is sent as
                // 12345.
                oOTPVerificationModel.OTP = otp;
                oOTPVerificationModel.MessageTag = 1139;
                LoginRequestProcessor oOTPRequestProcessor;
                oOTPRequestProcessor = new LoginRequestProcessor(new OTPSend());
                oOTPRequestProcessor.ProcessRequest(oOTPVerificationModel);
            }
        }

        private void OnClickOfResendButton_Method()
        {
            // Stopping then starting restarts the shared OTPTimer from MainWindowVM.
            MainWindowVM.OTPTimer.Stop();
            MainWindowVM.OTPTimer.Start();
            isResendEnable = false;
            ReplyOTPBox = string.Format("OTP has been resend with verification code.");
            // The typed code is cleared before the model is filled, so the resend request goes out
            // carrying OTP value 0.
            EnterOTP = string.Empty;
            OTPVerificationModel oOTPVerificationModel = new OTPVerificationModel();
            if (string.IsNullOrEmpty(EnterOTP))
            {
                oOTPVerificationModel.OTP = 0;
            }
            else
            {
                oOTPVerificationModel.OTP = Convert.ToInt32(EnterOTP);
                oOTPVerificationModel.MessageTag = 1139;
            }
            LoginRequestProcessor oResendOTPRequestProcessor;
            oResendOTPRequestProcessor = new LoginRequestProcessor(new OTPSend());
            oResendOTPRequestProcessor.ProcessRequest(oOTPVerificationModel);
        }
    }
}
