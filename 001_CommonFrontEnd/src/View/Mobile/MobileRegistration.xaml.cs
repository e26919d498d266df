using CommonFrontEnd.Common;

namespace CommonFrontEnd.View.Mobile
{
    /// <summary>
    /// Registers the trader's mobile numbers and e-mail address for the logon OTP.
    /// </summary>
    public partial class MobileRegistration : TitleBarHelperClass
    {
        public MobileRegistration()
        {
            InitializeComponent();
        }
    }
}
