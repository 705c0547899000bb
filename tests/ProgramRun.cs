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
        readonly StringBuilder mCdnLog = new StringBuilder(), mServerLog = new StringBuilder();
        readonly StringBuilder mCdnErrors = new StringBuilder(), mServerErrors = new StringBuilder();

        public ProgramRun(string serverArgs = "")
        {
            Root = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(Root, "Game.sln"))) Root = Path.GetDirectoryName(Root);
            Data = Path.Combine(Path.GetTempPath(), "program-run-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Data);
            mCdnPort = FreePort();
            int loginPort = FreePort();
            mCdn = Start("stubs/Cdn/" + Bin + "Cdn.dll", "--port " + mCdnPort + " --dll 001_Assets/" + Bin
                + "Assembly-CSharp.dll --res 001_Assets/ResourceNormal --login-port " + loginPort, null, mCdnLog, mCdnErrors);
            mServer = Start("stubs/GameServer/" + Bin + "GameServer.dll", "--port " + loginPort + " --data \"" + Data
                + "\" --res 001_Assets/ResourceNormal " + serverArgs, null, mServerLog, mServerErrors);
            try
            {
                WaitListening("CDN", mCdn, mCdnLog, mCdnErrors);
                WaitListening("game server", mServer, mServerLog, mServerErrors);
            }
            catch
            {
                Dispose();
                throw;
            }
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
                + " --seconds " + seconds + " --input \"" + input + "\"", "http://127.0.0.1:" + mCdnPort, output, null))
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

        // Waits until the stand-in says that it listens. Its port is not probed: a connection that comes while
        // HttpListener.Start runs kills the CDN stand-in. A stand-in that exits first fails the start with its stderr.
        static void WaitListening(string name, Process p, StringBuilder log, StringBuilder errors)
        {
            for (int i = 0; ; i++)
            {
                lock (log) if (log.ToString().Contains("listening on")) return;
                if (p.HasExited)
                {
                    p.WaitForExit();
                    lock (errors) Assert.Fail("the " + name + " stand-in exited (" + p.ExitCode + ") before it listened:\n" + errors);
                }
                if (i == 200) lock (errors) Assert.Fail("the " + name + " stand-in does not say that it listens:\n" + errors);
                Thread.Sleep(50);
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

        // Starts a program; its output and its errors go to the logs that are given, else nowhere.
        Process Start(string dll, string args, string proxy, StringBuilder log, StringBuilder errors)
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
            p.ErrorDataReceived += (s, e) => { if (errors != null) lock (errors) errors.AppendLine(e.Data); };
            p.BeginOutputReadLine();
            p.BeginErrorReadLine();
            return p;
        }
    }
}
