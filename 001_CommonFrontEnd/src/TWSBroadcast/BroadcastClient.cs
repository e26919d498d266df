/*
 * Connects over TCP, then a background thread reads length-prefixed frames and passes each body to
 * BroadcastProcessor.Process on that same thread. Reading ends when the stream closes, a read
 * fails or Stop closes the socket. Stop sets the flag before closing, so the exception that the
 * close causes in the reader is not logged.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using CommonFrontEnd.Common;

namespace CommonFrontEnd.TWSBroadcast
{
    /// <summary>
    /// The connection to the broadcast feed: reads its frames on a thread of its own and hands
    /// each to BroadcastProcessor.
    /// </summary>
    public class BroadcastClient
    {
        private TcpClient _client;
        private Thread _reader;
        /// <summary>
        /// Volatile because Stop writes it on the caller's thread while the reader thread reads it
        /// in its catch.
        /// </summary>
        private volatile bool _stopped;

        public bool IsConnected
        {
            get { return _client != null && _client.Connected; }
        }

        public void Start(string host, int port)
        {
            _client = new TcpClient();
            _client.Connect(host, port);
            // A background thread does not keep the process alive while the feed is open.
            _reader = new Thread(ReadFrames) { IsBackground = true, Name = "Broadcast" };
            _reader.Start();
        }

        public void Stop()
        {
            _stopped = true;
            if (_client != null)
                _client.Close();
        }

        private void ReadFrames()
        {
            try
            {
                NetworkStream stream = _client.GetStream();
                byte[] lengthBytes = new byte[4];
                while (ReadExactly(stream, lengthBytes))
                {
                    // The four-byte length is decoded by BitConverter in the machine's byte order
                    // and counts only the body that follows it.
                    byte[] body = new byte[BitConverter.ToInt32(lengthBytes, 0)];
                    if (!ReadExactly(stream, body))
                        break;
                    BroadcastProcessor.Process(body);
                }
            }
            catch (Exception ex)
            {
                if (!_stopped)
                    ExceptionUtility.LogError(ex);
            }
        }

        private static bool ReadExactly(Stream stream, byte[] buffer)
        {
            int read = 0;
            while (read < buffer.Length)
            {
                int n = stream.Read(buffer, read, buffer.Length - read);
                // Zero bytes means the peer closed; a frame cut off part-way is dropped and the
                // loop ends.
                if (n == 0)
                    return false;
                read += n;
            }
            return true;
        }
    }
}
