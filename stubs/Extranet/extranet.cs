// 002's relay (TcpClientServerClass) or gateway (TcpFtpServerClass) as a server program: the
// internet line's entitlement upload goes from the terminal to the relay at BOLT.ini's EQTHOST1
// (port 22333), which hands it to the gateway, which puts it by SFTP on the extranet server.
// Each keeps its files in its working folder, which must not be the other's.
// Arguments: relay <port> <gateway port> <gateway address>
//        or: gateway <port> <SFTP port> <user> <password>. Runs until its standard input closes.
#:project ../../002_BroadcastHelper/BroadcastHelper.csproj
using System;
using BroadcastHelper;

string msg = string.Empty;
bool started;
Action stop;
if (args[0] == "relay")
{
    TcpClientServerClass relay = new TcpClientServerClass();
    relay.SetConnectionParameter(args[1], args[2], args[3]);
    started = relay.StartConnection(ref msg);
    stop = relay.StopConnection;
}
else
{
    TcpFtpServerClass gateway = new TcpFtpServerClass();
    gateway.SetConnectionParameter(args[1]);
    gateway.SftpPort = int.Parse(args[2]);
    gateway.FtpUserId = args[3];
    gateway.FtpDownloadUserId = args[3];
    gateway.FtpPassword = args[4];
    started = gateway.StartConnection(ref msg);
    stop = gateway.StopConnection;
}
if (!started)
{
    Console.WriteLine(msg);
    return 1;
}
Console.WriteLine("ready");
Console.In.ReadToEnd();
stop();
return 0;
