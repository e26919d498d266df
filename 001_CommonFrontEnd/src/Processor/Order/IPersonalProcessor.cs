/*
 * Two handler contracts with the same method name: the first takes an EorderBaseReply, and the
 * auction one takes an EScripDetailUMS.
 */
using CommonFrontEnd.Model.ETIMessageStructure;

namespace CommonFrontEnd.Processor.Order
{
    public interface IPersonalProcessor
    {
        void ProcessResponse(EorderBaseReply oEorderBaseReply);
    }

    public interface IPersonalProcessorAuction
    {
        void ProcessResponse(EScripDetailUMS oEorderBaseReply);
    }
}
