/*
 * Submit request with the same fields as AdminOTPModelReply; its IDs are signed int, unlike the
 * uint IDs of AdminOTPModel.
 */
using System.Windows;

namespace CommonFrontEnd.Model.OTP
{
    public class AdminOTPSubmitRequestModel : BaseRequest
    {
        public int TraderId { get; set; }
        public int MemberId { get; set; }
        public short BypassFlag { get; set; }
        public short Filler1 { get; set; }

 
        public string MobileNo { get; set; }
       
        public string AltMobileNo { get; set; }
 
        public string EmailId { get; set; }

        public string Filler { get; set; }
    }
}
