using CommonFrontEnd.Model.ETIMessageStructure;

namespace CommonFrontEnd.Processor
{
    /// <summary>
    /// A normal processor.
    /// It does not "watch" the connection status.Socket.Connected
    /// </summary>
    public interface IProcessor
    {
        /// <summary>
        /// To process the response from the API
        /// </summary>
        /// <param name="oEBaseReply"></param>
        void ProcessResponse(EBaseReply oEBaseReply);
    }
}
