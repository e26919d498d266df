/*
 * Admin OTP request carrying unsigned member and trader IDs.
 */
using System.Windows;
namespace CommonFrontEnd.Model.OTP
{
    public class AdminOTPModel: BaseRequest
    {
        public uint MemberID { get; set; }
        public uint TraderID { get; set; }
    }
}
