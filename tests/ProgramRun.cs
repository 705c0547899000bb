using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace Tests
{
    // The program as run.sh joins it: the CDN and game-server stand-ins on free loopback ports, then the player
    // host (GameLoader loads the game DLL from the CDN) with an input script. The data folder (the player's
    // and the game server's) lives as long as this object, so a second Play finds the same account.
    public sealed class ProgramRun : IDisposable
    {
        const string Bin = "bin/Debug/net10.0/";
        public const string Lobby = "Driver/Canvas/UIComponent/LoginView4(Clone)";
        public readonly string Root, Data;
        readonly int mCdnPort;
        readonly Process mCdn, mServer;
        readonly StringBuilder mServerLog = new StringBuilder();

        public ProgramRun(string serverArgs = "")
        {
            Root = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(Root, "Game.sln"))) Root = Path.GetDirectoryName(Root);
            Data = Path.Combine(Path.GetTempPath(), "program-run-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Data);
            mCdnPort = FreePort();
            int loginPort = FreePort();
            mCdn = Start("stubs/Cdn/" + Bin + "Cdn.dll", "--port " + mCdnPort + " --dll 001_Assets/" + Bin
                + "Assembly-CSharp.dll --res 001_Assets/ResourceNormal --login-port " + loginPort, null, null);
            mServer = Start("stubs/GameServer/" + Bin + "GameServer.dll", "--port " + loginPort + " --data \"" + Data
                + "\" --res 001_Assets/ResourceNormal " + serverArgs, null, mServerLog);
            WaitPort(mCdnPort);
            WaitPort(loginPort);
        }

        // What the game server has logged so far.
        public string ServerLog { get { lock (mServerLog) return mServerLog.ToString(); } }

        // Runs the player with the script (one command a line) and gives back what it printed.
        public string Play(string script, string platform = "WindowsWebPlayer", int seconds = 60)
        {
            string input = Path.Combine(Data, "input.txt");
            File.WriteAllText(input, script.Replace("$L", Lobby) + "\nquit\n");
            StringBuilder output = new StringBuilder();
            using (Process player = Start("stubs/Player/" + Bin + "Player.dll", "--data \"" + Data + "\" --platform " + platform
                + " --seconds " + seconds + " --input \"" + input + "\"", "http://127.0.0.1:" + mCdnPort, output))
            {
                Assert.True(player.WaitForExit((seconds + 30) * 1000));
                player.WaitForExit();
                lock (output) return output.ToString();
            }
        }

        public void Dispose()
        {
            foreach (Process p in new[] { mServer, mCdn })
            {
                if (p == null) continue;
                try { p.Kill(); p.WaitForExit(); } catch (InvalidOperationException) { }
                p.Dispose();
            }
            Directory.Delete(Data, true);
        }

        static void WaitPort(int port)
        {
            for (int i = 0; ; i++)
            {
                try
                {
                    using (TcpClient c = new TcpClient()) c.Connect(IPAddress.Loopback, port);
                    return;
                }
                catch (SocketException)
                {
                    Assert.True(i < 200, "nothing listens on " + port);
                    Thread.Sleep(50);
                }
            }
        }

        static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        // Starts a program; its output goes to the log if one is given, else nowhere.
        Process Start(string dll, string args, string proxy, StringBuilder log)
        {
            ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(Root, dll) + "\" " + args)
            {
                WorkingDirectory = Root,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false
            };
            if (proxy != null) info.Environment["http_proxy"] = proxy;
            Process p = Process.Start(info);
            p.OutputDataReceived += (s, e) => { if (log != null) lock (log) log.AppendLine(e.Data); };
            p.ErrorDataReceived += (s, e) => { };
            p.BeginOutputReadLine();
            p.BeginErrorReadLine();
            return p;
        }
    }
}
