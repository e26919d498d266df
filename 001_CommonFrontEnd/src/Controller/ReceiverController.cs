using System;
using System.Collections.Concurrent;
using System.Threading;
using CommonFrontEnd.Common;
using CommonFrontEnd.ETILib;
using CommonFrontEnd.SharedMemories;
using TcpSocket;

namespace CommonFrontEnd.Controller
{
    /// <summary>
    /// The receive loop: takes the frames 004's connections queue in SubscribeClientAppMemory.SocketMsgQueue,
    /// decodes each into the model Profile/MessageTypes.ini [UMS] gives its message type and hands
    /// it to the processor routed for that type, together with the request type its message tag was
    /// sent with (MemoryManager.MessageTagResponseMappingDict; 0 for unsolicited messages).
    /// Each area routes its own message types in a piece ReceiverController.&lt;area&gt;.cs, by a
    /// static field initialised with Route(...).
    /// </summary>
    public static partial class ReceiverController
    {
        private static ConcurrentDictionary<long, Action<object, long>> _routes;

        /// <summary>
        /// Made on first use, since the pieces' initialisers may run before this file's.
        /// </summary>
        private static ConcurrentDictionary<long, Action<object, long>> Routes
        {
            get { return LazyInitializer.EnsureInitialized(ref _routes); }
        }
        private static Thread _receiveThread;
        private static readonly object StartLock = new object();

        /// <summary>
        /// Raised for every frame decoded, before its processor runs.
        /// </summary>
        public static event Action<long, object> MessageReceived;

        /// <summary>
        /// Routes the message type to a processor; the handler gets the decoded model and the type
        /// of the request whose tag it carries.
        /// </summary>
        public static bool Route(long messageType, Action<object, long> handler)
        {
            Routes[messageType] = handler;
            return true;
        }

        public static void Start()
        {
            lock (StartLock)
            {
                if (_receiveThread != null)
                    return;
                _receiveThread = new Thread(ReceiveLoop);
                _receiveThread.IsBackground = true;
                _receiveThread.Name = "ReceiveLoop";
                _receiveThread.Start();
            }
        }

        private static void ReceiveLoop()
        {
            while (true)
            {
                byte[] frame = null;
                lock (SubscribeClientAppMemory.SocketMsgQueueLock)
                {
                    if (SubscribeClientAppMemory.SocketMsgQueue != null && SubscribeClientAppMemory.SocketMsgQueue.Count > 0)
                        frame = SubscribeClientAppMemory.SocketMsgQueue.Dequeue();
                }
                if (frame == null)
                {
                    Thread.Sleep(2);
                    continue;
                }
                // The processors look up and open windows, as WPF allows on the window thread only.
                ViewModel.UiThread.Run(() => ProcessFrame(frame));
            }
        }

        /// <summary>
        /// Decodes one frame as 004 hands it on and runs its processor.
        /// </summary>
        public static void ProcessFrame(byte[] frame)
        {
            try
            {
                int messageType;
                uint messageTag;
                if (!ETIMessage.ReadHeader(frame, out messageType, out messageTag))
                    return;
                Type modelType;
                if (!ConfigurationMasterMemory.UmsDict.TryGetValue(messageType, out modelType))
                {
                    Infrastructure.Logger.WriteLog("Message type " + messageType + " is not in Profile/MessageTypes.ini [UMS]");
                    return;
                }
                object model = ETIMessage.Decode(frame, modelType);
                long requestType;
                if (!MemoryManager.MessageTagResponseMappingDict.TryGetValue(messageTag, out requestType))
                    requestType = 0;
                MessageReceived?.Invoke(messageType, model);
                Action<object, long> handler;
                if (Routes.TryGetValue(messageType, out handler))
                    handler(model, requestType);
                else
                    Infrastructure.Logger.WriteLog("No processor routed for message type " + messageType);
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
    }
}
