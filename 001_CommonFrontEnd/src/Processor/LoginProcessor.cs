/*
 * Sends models to the sender controller and assigns message tags to requests. Both mapping methods
 * look up the request type whose configured name matches the model's type name. For a fixed set of
 * types they keep the model's own MessageTag, and otherwise take a fresh tag from MemoryManager.
 * They write the tag back through reflection and record the tag-to-type pair in
 * MemoryManager.MessageTagResponseMappingDict, so a reply carrying that tag can be traced to its
 * request type.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Controller;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.ViewModel;
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Windows;

namespace CommonFrontEnd.Processor
{
    class LoginProcessor
    {
        //Process the Login message
        public void ProcessData<T>(T oModel) where T:class
        {
            try
            {
                // Any exception from the controller is logged and not rethrown.
                SenderController.GetInstance.CheckAvailableMemory<T>(oModel);
            }
            catch (Exception Ex)
            {
                ExceptionUtility.LogError(Ex);
            }
        }

        public static void MapMessageTag<T>(ref T oModel)
        {
            try
            {
                uint MsgTag = 0;
                string modelName = oModel.GetType().Name;
                // The name comparison ignores case and the first match wins.
                var messageType = ConfigurationMasterMemory.RequestDict.Where(x => x.Value.Name.ToLower() == modelName.ToLower()).FirstOrDefault().Key;
                if (new[] { 1131, 1025, 6010, 4026, 50004, 1095, 1092, 1170, 1097, 1173, 2111, 10011, 2222, 20001, 20002, 20010, 10020, 20015, 20016 }.Any(x => x == messageType)){
                    MsgTag = Convert.ToUInt32(oModel.GetType().GetProperty("MessageTag").GetValue(oModel));
                }
                else { MsgTag = MemoryManager.GetMesageTag(); }
                // The model must expose a public MessageTag property; without one, GetProperty
                // returns null, the call throws, and the error is logged with no mapping recorded.
                oModel.GetType().GetProperty("MessageTag").SetValue(oModel, MsgTag);
                // An existing entry for the same tag is overwritten with the new type.
                MemoryManager.MessageTagResponseMappingDict.AddOrUpdate(MsgTag, messageType, (key, Oldval) => messageType);
            }
            catch (Exception Ex)
            {
                ExceptionUtility.LogError(Ex);
            }
        } 
        
        public static void MapAuctionMessageTag<T>(ref T oModel)
        {
            try
            {
                uint MsgTag = 0;
                string modelName = oModel.GetType().Name;
                var messageType = ConfigurationMasterMemory.RequestDict.Where(x => x.Value.Name.ToLower() == modelName.ToLower()).FirstOrDefault().Key;
                // Same steps as MapMessageTag, but only these three request types keep the tag the
                // caller set.
                if (new[] { 10011, 2222, 20010}.Any(x => x == messageType)){
                    MsgTag = Convert.ToUInt32(oModel.GetType().GetProperty("MessageTag").GetValue(oModel));
                }
                else { MsgTag = MemoryManager.GetMesageTag(); }
                oModel.GetType().GetProperty("MessageTag").SetValue(oModel, MsgTag);
                MemoryManager.MessageTagResponseMappingDict.AddOrUpdate(MsgTag, messageType, (key, Oldval) => messageType);
            }
            catch (Exception Ex)
            {
                ExceptionUtility.LogError(Ex);
            }
        }
    }
}
