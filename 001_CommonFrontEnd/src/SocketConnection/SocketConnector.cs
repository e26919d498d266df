/*
 * Declares the delegate type for handlers that receive an arriving message as a string.
 */
using System.Net.Sockets;
using System.IO.Compression;

namespace CommonFrontEnd.SocketConnection
{
    public delegate void MessageArrivedEventHandler(string pData);

}
