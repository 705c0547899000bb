// Stand-in for the game's CDN. An HttpListener on the given port; the client keeps its own URLs and
// reaches this through http_proxy=http://127.0.0.1:<port>, so files are served by URL path (the
// "?time=" query is ignored). Under /1/android_cn/android/ResourceFuture/ it serves "version" (the game
// DLL's file name) and that DLL; under .../StreamingAssets/ the resource map's name ("version"), the map
// (also as "AssetsVersion"), the bundles by md5 and "login_server_cfg".
// Arguments: --port <n> --dll <game DLL> --res <ResourceNormal folder> --login-host <ip> --login-port <n>
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace Cdn
{
    public static class Program
    {
        const string Root = "/1/android_cn/android/ResourceFuture/";

        public static int Main(string[] args)
        {
            Dictionary<string, string> a = new Dictionary<string, string>();
            for (int i = 0; i + 1 < args.Length; i += 2) a[args[i].TrimStart('-')] = args[i + 1];
            int port = int.Parse(a["port"]);
            Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();

            byte[] dll = File.ReadAllBytes(a["dll"]);
            string dllName = "Assembly-CSharp_" + Md5(dll).Substring(0, 12) + ".dll";
            files[Root + "version"] = Encoding.UTF8.GetBytes(dllName);
            files[Root + dllName] = dll;

            string login = "<LoginServerList><servers><IpConfig><ip>" + Get(a, "login-host", "127.0.0.1") + "</ip><port>"
                + Get(a, "login-port", "0") + "</port></IpConfig></servers></LoginServerList>";
            files[Root + "StreamingAssets/login_server_cfg"] = Encoding.UTF8.GetBytes(login);
            if (a.ContainsKey("res") && Directory.Exists(a["res"]))
            {
                foreach (KeyValuePair<string, byte[]> f in ResourceBundles.Build(a["res"]))
                {
                    files[Root + "StreamingAssets/" + f.Key] = f.Value;
                }
            }

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://+:" + port + "/");
            listener.Start();
            Console.WriteLine("[cdn] listening on " + port + ", game DLL " + dllName + ", " + files.Count + " files");
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                string path = ctx.Request.Url.AbsolutePath;
                byte[] body;
                try
                {
                    if (files.TryGetValue(path, out body))
                    {
                        ctx.Response.StatusCode = 200;
                        ctx.Response.ContentLength64 = body.Length;
                        ctx.Response.OutputStream.Write(body, 0, body.Length);
                        Console.WriteLine("[cdn] 200 " + path + " (" + body.Length + " bytes)");
                    }
                    else
                    {
                        ctx.Response.StatusCode = 404;
                        Console.WriteLine("[cdn] 404 " + path);
                    }
                    ctx.Response.Close();
                }
                catch (HttpListenerException e) // the player went away before the answer was written
                {
                    Console.WriteLine("[cdn] " + path + ": " + e.Message);
                }
            }
        }

        static string Get(Dictionary<string, string> a, string key, string fallback)
        {
            string v;
            return a.TryGetValue(key, out v) ? v : fallback;
        }

        public static string Md5(byte[] data)
        {
            StringBuilder b = new StringBuilder();
            foreach (byte x in MD5.HashData(data)) b.Append(x.ToString("x2"));
            return b.ToString();
        }
    }
}
