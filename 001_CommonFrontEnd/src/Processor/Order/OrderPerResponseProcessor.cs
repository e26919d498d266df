/*
 * Forwards each order reply unchanged to the IPersonalProcessor given at construction, for example
 * OrderNormalPersonalDownload, which does the actual processing.
 */
using CommonFrontEnd.Model.Order;

namespace CommonFrontEnd.Processor.Order
{
    public class OrderPerResponseProcessor
    {
        IPersonalProcessor _Processor;
        public OrderPerResponseProcessor(IPersonalProcessor Processor)

        {
            _Processor = Processor;
        }

        public void ProcessResponse(Model.ETIMessageStructure.EorderBaseReply oEorderBaseReply)
        {
            _Processor.ProcessResponse(oEorderBaseReply);
        }
    }
}
