// Stand-in for the game's match server (UDP). Datagrams start with an i32 kind: 2 is the handshake
// (answered with [2][host id]), 0 a message ([0] and a TCP-style frame), 1 the end of a session. A fight
// is one searching player (the client adds its own AI players): Online, Init, then a CombatFrameInfo every
// 50 ms of real time with send_id 1, 2, 3... and frame_id in ms; each action goes into the next frame with
// its sender's id; every frame is kept for MsgGetOldFrame_CS. The frames stop after the rank step.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using com.msg;
using ProtoBuf;

namespace GameServer
{
    public class Combat
    {
        public int id;
        public string joinCode;
        public PlayerRecord player;
        public int clientMode, rankStar, seed;
        public IPEndPoint endPoint;
        public readonly List<CombatFrameInfo> frames = new List<CombatFrameInfo>();
        public readonly List<CombatActionInfo> actions = new List<CombatActionInfo>();
        public bool started, ended, expStored;
    }

    public class MatchServer
    {
        const int FRAME_MS = 50;
        readonly Settings mSettings;
        readonly Store mStore;
        readonly object mStoreLock;
        readonly Random mRandom = new Random();
        readonly Dictionary<int, Combat> mCombats = new Dictionary<int, Combat>();
        readonly Dictionary<IPEndPoint, Combat> mBySender = new Dictionary<IPEndPoint, Combat>();
        UdpClient mSocket;
        int mNextCombat = 1;
        bool mPausedOnce;
        public int port;

        public MatchServer(Settings settings, Store store, object storeLock)
        {
            mSettings = settings;
            mStore = store;
            mStoreLock = storeLock;
        }

        // Binds the port before any match is sent, so the client's handshake never meets a closed port.
        public void Start()
        {
            mSocket = new UdpClient(new IPEndPoint(IPAddress.Loopback, mSettings.matchPort));
            port = ((IPEndPoint)mSocket.Client.LocalEndPoint).Port;
            UdpClient socket = mSocket;
            new Thread(() => Receive(socket)) { IsBackground = true }.Start();
        }

        public Combat NewCombat(PlayerRecord player, int clientMode, int rankStar)
        {
            lock (mCombats)
            {
                Combat c = new Combat
                {
                    id = mNextCombat++, joinCode = Guid.NewGuid().ToString("N").Substring(0, 8), player = player,
                    clientMode = clientMode, rankStar = rankStar, seed = mRandom.Next(1, int.MaxValue)
                };
                mCombats[c.id] = c;
                return c;
            }
        }

        void Receive(UdpClient socket)
        {
            while (true)
            {
                IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                byte[] data;
                try { data = socket.Receive(ref from); }
                catch (ObjectDisposedException) { return; }
                catch (SocketException) { if (socket != mSocket) return; continue; }
                if (data.Length < 4) continue;
                int kind = BitConverter.ToInt32(data, 0);
                try
                {
                    if (kind == 2) Handshake(from);
                    else if (kind == 0 && data.Length >= 12) Message(from, data);
                }
                catch (Exception e)
                {
                    Program.Log("match: " + e);
                }
            }
        }

        void Handshake(IPEndPoint from)
        {
            uint host = (uint)mRandom.Next(1, int.MaxValue);
            byte[] reply = new byte[8];
            BitConverter.GetBytes(2).CopyTo(reply, 0);
            BitConverter.GetBytes(host).CopyTo(reply, 4);
            Program.Log("match: handshake from " + from);
            Send(from, reply);
        }

        void Message(IPEndPoint from, byte[] data)
        {
            uint msgId = BitConverter.ToUInt32(data, 4);
            int length = BitConverter.ToInt32(data, 8);
            if (length < 0 || length > data.Length - 12) return;
            IMessage msg = Wire.Read(msgId, data, 12, length);
            if (msg == null) return;
            Combat c;
            lock (mCombats)
            {
                if (msg is MsgCombatOnline_CS) Join(from, ((MsgCombatOnline_CS)msg).player_id, ((MsgCombatOnline_CS)msg).join_code);
                else if (msg is MsgCombatReOnline_CS) Join(from, ((MsgCombatReOnline_CS)msg).player_id, ((MsgCombatReOnline_CS)msg).join_code);
                if (!mBySender.TryGetValue(from, out c)) return;
            }
            lock (c)
            {
                if (msg is MsgCombatOnline_CS)
                {
                    MsgCombatOnline_SC online = new MsgCombatOnline_SC { combat_id = c.id, random_seed = c.seed };
                    online.enter_list.Add(new CompetitorEnterInfo
                    {
                        player_id = c.player.Id, player_name = c.player.Name, client_mode = c.clientMode, rank_star = c.rankStar
                    });
                    Program.Log("match: player " + c.player.Id + " online in combat " + c.id);
                    Send(c, online);
                }
                else if (msg is MsgCombatReOnline_CS)
                {
                    Program.Log("match: player " + c.player.Id + " online again in combat " + c.id + " at frame " + c.frames.Count);
                    Send(c, new MsgCombatReOnline_SC());
                }
                else if (msg is MsgCombatInit_CS)
                {
                    Send(c, new MsgCombatInit_SC());
                    if (!c.started)
                    {
                        c.started = true;
                        new Thread(() => RunFrames(c)) { IsBackground = true }.Start();
                    }
                }
                else if (msg is MsgCombatAction_CS)
                {
                    CombatActionInfo action = ((MsgCombatAction_CS)msg).action;
                    if (action == null) return;
                    action.player_id = c.player.Id;
                    c.actions.Add(action);
                }
                else if (msg is MsgGetOldFrame_CS)
                {
                    foreach (int sendId in ((MsgGetOldFrame_CS)msg).send_id)
                    {
                        if (sendId >= 1 && sendId <= c.frames.Count) Send(c, c.frames[sendId - 1]);
                    }
                }
                else if (msg is MsgGetCompertitorInfo_CS) Send(c, Competitor(((MsgGetCompertitorInfo_CS)msg).player_id));
                else if (msg is MsgCombatExp_CS) StoreExp(c, (MsgCombatExp_CS)msg);
                else if (msg is MsgCombatCount_CS)
                {
                    foreach (CombatCountInfo count in ((MsgCombatCount_CS)msg).count_list)
                    {
                        Program.Log("match: weapon " + count.weapon_id + " used " + count.use_time + " s, " + count.kill_cnt + " kills");
                    }
                    Send(c, new MsgCombatCount_SC());
                }
                else if (msg is MsgCombatRank_CS)
                {
                    if (!c.ended) Program.Log("match: combat " + c.id + " ended after " + c.frames.Count + " frames");
                    c.ended = true;
                    Send(c, new MsgCombatRank_SC());
                }
            }
        }

        // A (re)connected client names its player and the combat's join code; its datagrams then belong to it.
        void Join(IPEndPoint from, int playerId, string joinCode)
        {
            foreach (Combat c in mCombats.Values)
            {
                if (c.player.Id == playerId && c.joinCode == joinCode)
                {
                    lock (c) c.endPoint = from;
                    mBySender[from] = c;
                }
            }
        }

        MsgCompertitorInfo_SC Competitor(int playerId)
        {
            MsgCompertitorInfo_SC info = new MsgCompertitorInfo_SC
            {
                player_id = playerId, offline_info = new CompertitorOfflineInfo(), online_info = new CompertitorOnlineInfo()
            };
            lock (mStoreLock)
            {
                PlayerRecord p;
                if (!mStore.Players.TryGetValue(playerId, out p)) return info;
                info.offline_info.player_exp = p.Exp;
                foreach (KeyValuePair<int, int> w in p.WeaponExp) info.offline_info.weapon_exp.Add(new WeaponExpInfo { weapon_id = w.Key, weapon_exp = w.Value });
                foreach (KeyValuePair<int, int> d in p.Dress)
                {
                    if (d.Value != 0) info.online_info.dress_list.Add(new DressInfo { dress_part = d.Key, dress_id = d.Value });
                }
            }
            return info;
        }

        // The match's score adds to the player's exp, and the weapons' exp to theirs; a resent report is
        // answered again but counted once.
        void StoreExp(Combat c, MsgCombatExp_CS msg)
        {
            if (!c.expStored)
            {
                c.expStored = true;
                lock (mStoreLock)
                {
                    foreach (CombatPlayerExp e in msg.player_exp)
                    {
                        if (e.player_id == c.player.Id) c.player.Exp += e.player_exp;
                    }
                    foreach (WeaponExpInfo w in msg.weapon_use)
                    {
                        int old;
                        c.player.WeaponExp.TryGetValue(w.weapon_id, out old);
                        c.player.WeaponExp[w.weapon_id] = old + w.weapon_exp;
                    }
                    mStore.Save();
                }
                Program.Log("match: player " + c.player.Id + " exp now " + c.player.Exp);
            }
            Send(c, new MsgCombatExp_SC());
        }

        void RunFrames(Combat c)
        {
            Stopwatch clock = Stopwatch.StartNew();
            for (int sendId = 1; ; sendId++)
            {
                int wait = sendId * FRAME_MS - (int)clock.ElapsedMilliseconds;
                if (wait > 0) Thread.Sleep(wait);
                if (mSettings.pauseMatchAfter > 0 && !mPausedOnce && clock.Elapsed.TotalSeconds >= mSettings.pauseMatchAfter)
                {
                    mPausedOnce = true;
                    Pause();
                }
                lock (c)
                {
                    if (c.ended) return;
                    CombatFrameInfo frame = new CombatFrameInfo { frame_id = sendId * FRAME_MS, send_id = sendId };
                    frame.action_list.AddRange(c.actions);
                    c.actions.Clear();
                    c.frames.Add(frame);
                    Send(c, frame);
                }
            }
        }

        // The match server goes away for --pause-match-for seconds: the port is closed (the client's sends
        // fail), then bound again; the frames made meanwhile are kept for MsgGetOldFrame_CS.
        void Pause()
        {
            Program.Log("match: the match server stops answering for " + mSettings.pauseMatchFor + " s (--pause-match-after)");
            UdpClient old = mSocket;
            mSocket = null;
            old.Close();
            new Thread(() =>
            {
                Thread.Sleep((int)(mSettings.pauseMatchFor * 1000));
                mSocket = new UdpClient(new IPEndPoint(IPAddress.Loopback, port));
                UdpClient socket = mSocket;
                Program.Log("match: the match server answers again");
                Receive(socket);
            }) { IsBackground = true }.Start();
        }

        void Send(Combat c, IMessage msg)
        {
            if (c.endPoint == null) return;
            byte[] frame = Wire.Frame(msg);
            byte[] data = new byte[4 + frame.Length];
            frame.CopyTo(data, 4);
            Send(c.endPoint, data);
        }

        void Send(IPEndPoint to, byte[] data)
        {
            UdpClient socket = mSocket;
            if (socket == null) return;
            try { socket.Send(data, data.Length, to); }
            catch (Exception) { }
        }
    }
}
