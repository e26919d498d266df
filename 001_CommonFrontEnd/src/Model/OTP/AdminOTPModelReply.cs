
/*
 * Admin OTP reply with trader and member IDs, a bypass flag, and mobile, alternate mobile and
 * email strings.
 */
namespace CommonFrontEnd.Model.OTP
{
    public class AdminOTPModelReply : BaseReply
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
