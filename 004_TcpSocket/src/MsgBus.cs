/*
 * Shared static constants for header lengths, a login message type, and the fixed byte sizes of
 * login and reply messages.
 */
namespace TcpSocket
{
    public static class MsgBus
    {
        public static int ReqHeaderLen = 8;

        public static int RepHeaderLen = 8;

        public static int LoginMsgType = 4010;

        public static int LoginRequestSize = 128;

        public static int LoginReplySize = 226;

        public static int LogoffReplySize = 168;

        public static int ReplySize4035 = 168;
    }
}
