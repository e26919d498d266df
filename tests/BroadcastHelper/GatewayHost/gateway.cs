// The FTP/SFTP gateway (TcpFtpServerClass) as its own server program, for EntitlementFileTransferTests:
// it keeps its files in its working folder, which must not be the relay's.
// Arguments: gateway port, SFTP port, user, password. Runs until its standard input closes.
#:project ../../../002_BroadcastHelper/BroadcastHelper.csproj
using System;
using BroadcastHelper;

TcpFtpServerClass gateway = new TcpFtpServerClass();
gateway.SetConnectionParameter(args[0]);
gateway.SftpPort = int.Parse(args[1]);
gateway.FtpUserId = args[2];
gateway.FtpDownloadUserId = args[2];
gateway.FtpPassword = args[3];
string msg = string.Empty;
if (!gateway.StartConnection(ref msg))
{
    Console.WriteLine(msg);
    return 1;
}
Console.WriteLine("ready");
Console.In.ReadToEnd();
gateway.StopConnection();
return 0;
