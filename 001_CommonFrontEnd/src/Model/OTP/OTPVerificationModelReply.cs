
/*
 * Reply that adds an int OTP value to BaseReply.
 */
namespace CommonFrontEnd.Model.OTP
{
    public class OTPVerificationModelReply : BaseReply
    {
        public int OTP { get; set; }
    }
}
