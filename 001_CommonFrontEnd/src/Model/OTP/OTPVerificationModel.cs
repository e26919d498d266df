
/*
 * Carries the entered OTP as an int, so any leading zeros are lost.
 */
namespace CommonFrontEnd.Model.OTP
{
    public class OTPVerificationModel : BaseRequest
    {
        public int OTP { get; set; }
    }
}
