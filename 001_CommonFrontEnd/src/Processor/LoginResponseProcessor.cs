/*
 * Forwards each reply to the processor given at construction; it has no exception handling, so any
 * exception from that processor reaches the caller.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.Processor
{
    class LoginResponseProcessor
    {
        private IProcessor _Processor;
        public LoginResponseProcessor(IProcessor Processor)
        {
            _Processor = Processor;
        }
        public void ProcessResponse(EBaseReply oEBaseReply)
        {
            _Processor.ProcessResponse(oEBaseReply);
          }
    }
}
