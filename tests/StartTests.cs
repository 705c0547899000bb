using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace Tests
{
    // The start job as run.sh joins it: the CDN stand-in, then the player with GameLoader, which loads the
    // game DLL from the CDN and adds Driver.
    public class StartTests
    {
        static string Root()
        {
            string dir = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "Game.sln"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }

        static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        static Process Start(string root, string dll, string args, string proxy)
        {
            ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + dll + "\" " + args)
            {
                WorkingDirectory = root,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false
            };
            if (proxy != null) info.Environment["http_proxy"] = proxy;
            return Process.Start(info);
        }

        [Fact]
        public void LoaderLoadsTheGameFromTheCdnAndDriverShowsTheLobbyAfterLoadingTo100()
        {
            string root = Root();
            string bin = "bin/Debug/net10.0/";
            int cdnPort = FreePort();
            string data = Path.Combine(Path.GetTempPath(), "start-test-" + Guid.NewGuid().ToString("N"));
            string input = Path.Combine(data, "input.txt");
            Directory.CreateDirectory(data);
            File.WriteAllText(input, "until Driver/Canvas/UIComponent 60\nwait 1\ndump\nquit\n");
            using (Process cdn = Start(root, Path.Combine(root, "stubs/Cdn/" + bin + "Cdn.dll"), "--port " + cdnPort
                + " --dll 001_Assets/" + bin + "Assembly-CSharp.dll --res 001_Assets/ResourceNormal --login-port " + FreePort(), null))
            {
                try
                {
                    Assert.StartsWith("[cdn] listening", cdn.StandardOutput.ReadLine());
                    using (Process player = Start(root, Path.Combine(root, "stubs/Player/" + bin + "Player.dll"),
                        "--data \"" + data + "\" --seconds 80 --input \"" + input + "\"", "http://127.0.0.1:" + cdnPort))
                    {
                        string output = player.StandardOutput.ReadToEnd();
                        Assert.True(player.WaitForExit(90000));
                        Assert.Contains("DllName:Assembly-CSharp_", output);
                        Assert.Matches("\\[screen\\] Driver/LoadingCanvas[^\\n]*\"Loading  100%\"", output);
                        Assert.Contains("[screen] Driver/Canvas/UIComponent/LoginView4(Clone)/Version", output);
                        Assert.DoesNotContain("[Exception]", output);
                    }
                }
                finally
                {
                    cdn.Kill();
                    Directory.Delete(data, true);
                }
            }
        }
    }
}
