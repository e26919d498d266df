/*
 * Runs a request through the converter given at construction and passes the converted message to
 * the sender controller.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Controller;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.SharedMemories;
using System;
using System.Collections.Concurrent;
using System.Text;

namespace CommonFrontEnd.Processor
{
    class LoginRequestProcessor
    {
        private IRequestProcessor _Processor;
        public LoginRequestProcessor(IRequestProcessor Processor)
        {
            _Processor = Processor;
        }
        public void ProcessRequest(BaseRequest oBaseRequest)
        {
            try
            {
                // Conversion and sending share one try block, so a failure in either is logged and
                // the request goes no further.
                EBaseRequest objETIBaseRequest = _Processor.Convert(oBaseRequest);
                SenderController.GetInstance.CheckAvailableMemory(objETIBaseRequest);
            }
            catch (Exception Ex)
            {
                ExceptionUtility.LogError(Ex);
            }
        }
    }
}
