// Stand-in for the game's servers, one process: the login server and the game server on one TCP port
// (the port that login_server_cfg names; LineInfo points back at it) and the match server on a UDP port
// (bound at start; MsgSearchCombat_SC names it with 127.0.0.1). It reuses the project's com.msg classes,
// MessageType and Crc32, and keeps accounts and players in a file under the data folder.
// Arguments:
//   --port <n>               the login and game port (TCP, 127.0.0.1)
//   --match-port <n>         the match port (UDP, 127.0.0.1; default: a free one)
//   --data <folder>          where the accounts and players are kept (game-server.json)
//   --res <folder>           the project's data (ResourceNormal), for the shop's prices
//   --match-delay <s>        how long a search waits for its match (default 5)
//   --coins <n>              a new player's coins (default 15)
// Lost connections, each once a run:
//   --hold-reply <message>   hold back the first answer to that request (e.g. EditSelfCard_CS) for
//   --hold-seconds <s>       that many seconds (default 3), past the client's 2 s time-out
//   --close-game-after <s>   close the game connection that many seconds after the player entered
//   --pause-match-after <s>  the match server stops answering that many seconds into a fight, for
//   --pause-match-for <s>    that many seconds (default 3)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using lib.config;
using lib.exportConfig;

namespace GameServer
{
    public class Settings
    {
        public int port, matchPort, coins = 15;
        public string data = ".", res = "001_Assets/ResourceNormal", holdReply;
        public double matchDelay = 5, holdSeconds = 3, closeGameAfter, pauseMatchAfter, pauseMatchFor = 3;
        Dictionary<int, IConfig> mShop;

        public Dictionary<int, IConfig> Shop()
        {
            if (mShop == null)
            {
                string file = Path.Combine(res, "cfg/ShopConfig.txt");
                mShop = File.Exists(file) ? ConfigUtils.GetConfigDic<ShopConfig>(File.ReadAllText(file)) : new Dictionary<int, IConfig>();
            }
            return mShop;
        }
    }

    public static class Program
    {
        static readonly object sLogLock = new object();

        public static void Log(string line)
        {
            lock (sLogLock) Console.WriteLine("[server] " + line);
        }

        public static int Main(string[] args)
        {
            Dictionary<string, string> a = new Dictionary<string, string>();
            for (int i = 0; i + 1 < args.Length; i += 2) a[args[i].TrimStart('-')] = args[i + 1];
            Settings s = new Settings();
            s.port = int.Parse(a["port"]);
            s.matchPort = int.Parse(Get(a, "match-port", "0"));
            s.data = Get(a, "data", s.data);
            s.res = Get(a, "res", s.res);
            s.coins = int.Parse(Get(a, "coins", "15"));
            s.holdReply = Get(a, "hold-reply", null);
            s.matchDelay = Seconds(a, "match-delay", s.matchDelay);
            s.holdSeconds = Seconds(a, "hold-seconds", s.holdSeconds);
            s.closeGameAfter = Seconds(a, "close-game-after", 0);
            s.pauseMatchAfter = Seconds(a, "pause-match-after", 0);
            s.pauseMatchFor = Seconds(a, "pause-match-for", s.pauseMatchFor);

            Wire.RegisterAll();
            Store store = Store.Load(s.data);
            Server server = new Server(s, store);
            MatchServer match = new MatchServer(s, store, server.StoreLock);
            match.Start();
            server.Start(match);
            Log("listening on TCP " + s.port + " (login and game), UDP " + match.port + " (match)");
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            return 0;
        }

        static string Get(Dictionary<string, string> a, string key, string fallback)
        {
            string v;
            return a.TryGetValue(key, out v) ? v : fallback;
        }

        static double Seconds(Dictionary<string, string> a, string key, double fallback)
        {
            return double.Parse(Get(a, key, fallback.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
        }
    }
}
