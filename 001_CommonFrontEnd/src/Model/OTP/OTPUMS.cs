
/*
 * A reply type that adds nothing to BaseReply.
 */
namespace CommonFrontEnd.Model.OTP
{
    public class OTPUMS : BaseReply
    {
    }
}
