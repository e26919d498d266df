/*
 * Declares plain request and reply holders: three password strings, a reply with an int code and
 * two 300-byte buffers allocated for each instance, and two requests with a single string each.
 */
namespace BroadcastReceiver
{
    public class BowCHGPasswordRequest
    {
        public string OldPassword { get; set; }
        public string NewPassword { get; set; }
        public string ConfirmPassword { get; set; }
    }

    public class BowCHGPasswordReply
    {
        public int ReplyCode { get; set; }
        public byte[] ErrorMsg = new byte[300];
        public byte[] UserFullName = new byte[300];
    }

    public class BowIndicesRequest
    {
        public string CNID { get; set; }
    }

    public class BowIndicesDeleteRequest
    {
        public string CNID { get; set; }
    }
}
