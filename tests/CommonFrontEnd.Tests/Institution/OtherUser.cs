using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using CommonFrontEnd.Controller;
using CommonFrontEnd.ETILib;
using CommonFrontEnd.SharedMemories;

namespace CommonFrontEnd.Tests.Institution
{
    /// <summary>
    /// The user on the other side of an instruction (the broker of a split the program sends, the
    /// institution of a split the program acknowledges): a second connection to the stand-in that
    /// writes the program's frames and reads its own replies, apart from the program's receive loop.
    /// </summary>
    public sealed class OtherUser : IDisposable
    {
        private readonly TcpClient _client;
        private readonly NetworkStream _stream;
        private readonly BlockingCollection<Tuple<long, object>> _received = new BlockingCollection<Tuple<long, object>>();

        public OtherUser(int port, int memberId, int traderId)
        {
            _client = new TcpClient("127.0.0.1", port);
            _stream = _client.GetStream();
            var connect = new MemoryStream();
            foreach (int value in new[] { 16, 1001, memberId, traderId, 1 })
                connect.Write(BitConverter.GetBytes(value), 0, 4);
            _stream.Write(connect.ToArray(), 0, (int)connect.Length);
            new Thread(Read) { IsBackground = true }.Start();
        }

        public void Send(object request)
        {
            byte[] frame = ETIMessage.Encode(BaseController.MessageTypeOf(request.GetType()), 0, request, false);
            _stream.Write(frame, 0, frame.Length);
        }

        /// <summary>The next message of the type received within five seconds.</summary>
        public T Next<T>(long messageType) where T : class
        {
            return Servers.ServerSession.Next<T>(_received, messageType);
        }

        private void Read()
        {
            try
            {
                while (true)
                {
                    byte[] header = ReadExactly(8);
                    byte[] frame = new byte[8 + BitConverter.ToInt32(header, 4)];
                    Array.Copy(header, frame, 8);
                    Array.Copy(ReadExactly(frame.Length - 8), 0, frame, 8, frame.Length - 8);
                    int messageType;
                    uint messageTag;
                    Type model;
                    if (ETIMessage.ReadHeader(frame, out messageType, out messageTag) && ConfigurationMasterMemory.UmsDict.TryGetValue(messageType, out model))
                        _received.Add(Tuple.Create((long)messageType, ETIMessage.Decode(frame, model)));
                }
            }
            catch (Exception)
            {
                _received.CompleteAdding();
            }
        }

        private byte[] ReadExactly(int count)
        {
            byte[] buffer = new byte[count];
            for (int read = 0; read < count;)
            {
                int n = _stream.Read(buffer, read, count - read);
                if (n == 0)
                    throw new EndOfStreamException();
                read += n;
            }
            return buffer;
        }

        public void Dispose()
        {
            _client.Close();
        }
    }
}
