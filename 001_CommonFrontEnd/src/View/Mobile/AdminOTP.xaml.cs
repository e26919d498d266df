using CommonFrontEnd.Common;

namespace CommonFrontEnd.View.Mobile
{
    /// <summary>
    /// Resets a trader's logon OTP (member admin).
    /// </summary>
    public partial class AdminOTP : TitleBarHelperClass
    {
        public AdminOTP()
        {
            InitializeComponent();
        }
    }
}
