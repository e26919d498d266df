using CommonFrontEnd.Common;

namespace CommonFrontEnd.View.Mobile
{
    /// <summary>
    /// Verifies the OTP sent to the trader at logon.
    /// </summary>
    public partial class OTPVerification : TitleBarHelperClass
    {
        public OTPVerification()
        {
            InitializeComponent();
        }
    }
}
