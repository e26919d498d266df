using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;

namespace BroadcastHelper.Tests
{
    /// <summary>
    /// The extranet FTP and SFTP servers (vsftpd and sshd on 127.0.0.1), started once by
    /// servers.sh beside this file.
    /// </summary>
    internal static class ExtranetServers
    {
        private static readonly Lazy<Dictionary<string, string>> settings = new Lazy<Dictionary<string, string>>(Start);

        public static int FtpPort => int.Parse(settings.Value["BH_FTP_PORT"]);
        public static int SftpPort => int.Parse(settings.Value["BH_SFTP_PORT"]);
        public static string User => settings.Value["BH_USER"];
        public static string Password => settings.Value["BH_PASSWORD"];
        public static string Root => settings.Value["BH_ROOT"];

        public static string Dir([CallerFilePath] string source = "") => Path.GetDirectoryName(source);

        /// <summary>An empty member folder on the extranet server, writable by the test user.</summary>
        public static string MemberDir(int memberId)
        {
            string dir = Path.Combine(Root, memberId.ToString());
            if (Directory.Exists(dir))
                Directory.Delete(dir, true);
            Directory.CreateDirectory(dir);
            File.SetUnixFileMode(dir, (UnixFileMode)Convert.ToInt32("777", 8));
            return dir;
        }

        /// <summary>
        /// The gateway (TcpFtpServerClass) in a process of its own, listening on port and keeping
        /// its files in dir, passing files to these servers; ready when this returns.
        /// </summary>
        public static Process StartGateway(int port, string dir)
        {
            return StartHost(dir, "gateway", port.ToString(), SftpPort.ToString(), User, Password);
        }

        /// <summary>
        /// 002's relay or gateway as the README starts it (stubs/Extranet/extranet.cs, with its
        /// arguments), in dir; ready when this returns.
        /// </summary>
        public static Process StartHost(string dir, params string[] args)
        {
            ProcessStartInfo psi = new ProcessStartInfo("dotnet");
            psi.ArgumentList.Add("run");
            psi.ArgumentList.Add(Path.Combine(Dir(), "..", "..", "stubs", "Extranet", "extranet.cs"));
            psi.ArgumentList.Add("--");
            foreach (string arg in args)
                psi.ArgumentList.Add(arg);
            psi.WorkingDirectory = dir;
            psi.RedirectStandardInput = true;
            psi.RedirectStandardOutput = true;
            foreach (string name in new[] { "MSBuildSDKsPath", "MSBuildExtensionsPath", "MSBUILD_EXE_PATH", "DOTNET_HOST_PATH" })
                psi.Environment.Remove(name);
            Process host = Process.Start(psi);
            string line;
            while ((line = host.StandardOutput.ReadLine()) != null && line != "ready") { }
            if (line != "ready")
            {
                host.Kill(true);
                throw new InvalidOperationException(args[0] + " did not start");
            }
            return host;
        }

        public static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        private static Dictionary<string, string> Start()
        {
            ProcessStartInfo psi = new ProcessStartInfo("bash", Path.Combine(Dir(), "servers.sh"));
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;
            using (Process p = Process.Start(psi))
            {
                string output = p.StandardOutput.ReadToEnd();
                string error = p.StandardError.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0)
                    throw new InvalidOperationException("servers.sh failed: " + error);
                Dictionary<string, string> values = new Dictionary<string, string>();
                foreach (string line in output.Split('\n'))
                    if (line.Contains("="))
                        values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1).Trim();
                return values;
            }
        }
    }
}
