using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using Assets.Lib.Event;
using Assets.Lib.Fight.Manager;
using Assets.Scripts.UI.Login;
using Assets.Scripts.UI.ReconnectNet;
using com.msg;
using lib.singleton;
using Lib.netProgress;
using NetworkModule;
using ProtoBuf;
using UnityEngine;
using Xunit;

namespace Tests
{
    // The protocol and network layer (NetworkModule): TCP frames, request/reply groups, reply time-outs, the reconnect
    // that follows one and the match server's UDP session, each against a real socket on a free loopback port. NetworkSystem, ResponseCheck,
    // NetworkResponse and AxUdpClient are internal to the game DLL, so they are reached by name.
    public class NetworkTests
    {
        const int LOGIN_SERVER = 1, GAME_SERVER = 2, MATCH_SERVER = 4;   // NetworkDefine's ids
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        static readonly Assembly Game = typeof(GMPrint).Assembly;

        // Puts o in Singleton<T>.instance and gives back what was there.
        static object Swap(Type t, object o)
        {
            FieldInfo f = typeof(Singleton<>).MakeGenericType(t).GetField("m_instance", All);
            object old = f.GetValue(null);
            f.SetValue(null, o);
            return old;
        }

        // A new singleton, as the first access to Singleton<T>.instance makes it.
        static object Fresh(Type t)
        {
            object o = Activator.CreateInstance(t, true);
            Swap(t, o);
            return o;
        }

        static object Fresh(string type) { return Fresh(Game.GetType(type, true)); }

        // ResponseCheck asks LoginDataManager whether the player is logged in; its constructor reads the config
        // tables, which these tests don't load, so it stands here with only that flag set.
        static object LoggedIn(bool isLogin)
        {
            LoginDataManager m = (LoginDataManager)RuntimeHelpers.GetUninitializedObject(typeof(LoginDataManager));
            m.isLogin = isLogin;
            return Swap(typeof(LoginDataManager), m);
        }

        static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, All).Invoke(target, args);
        }

        static object Field(object target, string name) { return target.GetType().GetField(name, All).GetValue(target); }

        static void Until(Func<bool> done, string what)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(5);
            while (!done())
            {
                Assert.True(DateTime.UtcNow < end, "timed out waiting for " + what);
                Thread.Sleep(10);
            }
        }

        // The game server's TCP connection as LoginLogic.PlayerLogin opens it, to a listener on a free loopback port;
        // RunLoop (NetworkObject's frame pump) promotes it once connected.
        static object ConnectGame(TcpListener listener, out Socket peer)
        {
            object net = Fresh("NetworkModule.NetworkSystem");
            Call(net, "ConnectServer", GAME_SERVER, "127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, false);
            peer = Accept(listener);
            Until(() => { Call(net, "RunLoop"); return (bool)Call(net, "CheckConnect", GAME_SERVER); }, "connect");
            return net;
        }

        static Socket Accept(TcpListener listener)
        {
            var accept = listener.AcceptSocketAsync();
            Assert.True(accept.Wait(5000), "no connection");
            accept.Result.ReceiveTimeout = 5000;
            return accept.Result;
        }

        static BaseClient Client(object net, int idServer) { return (BaseClient)((IDictionary)Field(net, "m_dicClient"))[idServer]; }

        static byte[] Read(Socket s, int n)
        {
            byte[] b = new byte[n];
            for (int got = 0; got < n; )
            {
                int r = s.Receive(b, got, n - got, SocketFlags.None);
                Assert.True(r > 0, "connection closed");
                got += r;
            }
            return b;
        }

        static byte[] Body(IMessage m)
        {
            MemoryStream s = new MemoryStream();
            Serializer.Serialize<IMessage>(s, m);
            return s.ToArray();
        }

        // One frame as the server writes it: [uint id][int len][body], in one write.
        static void Send(Socket s, IMessage m)
        {
            byte[] body = Body(m);
            s.Send(BitConverter.GetBytes(m.MsgID).Concat(BitConverter.GetBytes(body.Length)).Concat(body).ToArray());
        }

        static T Receive<T>(Socket s) where T : IMessage, new()
        {
            byte[] head = Read(s, 8);
            Assert.Equal(new T().MsgID, BitConverter.ToUInt32(head, 0));
            return Serializer.Deserialize<T>(new MemoryStream(Read(s, BitConverter.ToInt32(head, 4))));
        }

        static TcpListener Listen()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            return l;
        }

        // SendRequest's callback type, Callback<IMessage, object, MsgRecvList>, made from a lambda.
        static object ReplyCallback(Action<IMessage, object, object> f)
        {
            Type t = typeof(lib.callback.Callback<,,>).MakeGenericType(typeof(IMessage), typeof(object), Game.GetType("NetworkModule.MsgRecvList", true));
            return Delegate.CreateDelegate(t, f.Target, f.Method);
        }

        // A reply group as the game server sends it: Begin{client_msg}, the replies, End{client_msg}.
        static IMessage[] Reply(int clientMsg, params string[] prints)
        {
            List<IMessage> l = new List<IMessage> { new MsgGameClientResponseBegin { client_msg = clientMsg } };
            l.AddRange(prints.Select(p => (IMessage)new GMPrint { print = p }));
            l.Add(new MsgGameClientResponseEnd { client_msg = clientMsg });
            return l.ToArray();
        }

        [Fact]
        public void SendMsgFramesIdLengthAndBodyAndTheClientsReaderDecodesTheFramesBack()
        {
            TcpListener listener = Listen();
            object net = null;
            Socket peer = null;
            try
            {
                net = ConnectGame(listener, out peer);
                Call(net, "SendMsg", GAME_SERVER, new MsgBuyItem_CS { client_msg = 3, shop_id = 240 });
                Call(net, "SendMsg", GAME_SERVER, new MsgCombatInit_CS());

                // [uint id][int len][protobuf], little-endian; an empty message is a bare head with length 0
                byte[] head = Read(peer, 8);
                Assert.Equal(MsgBuyItem_CS.__msg_id, BinaryPrimitives.ReadUInt32LittleEndian(head));
                byte[] body = Read(peer, BinaryPrimitives.ReadInt32LittleEndian(head.AsSpan(4)));
                Assert.Equal(240, Serializer.Deserialize<MsgBuyItem_CS>(new MemoryStream(body)).shop_id);
                byte[] empty = Read(peer, 8);
                Assert.Equal(MsgCombatInit_CS.__msg_id, BitConverter.ToUInt32(empty, 0));
                Assert.Equal(0, BitConverter.ToInt32(empty, 4));

                // Echoed back: the head and the body each in two pieces, then a frame of an unknown id (skipped), then the empty one.
                peer.Send(head, 0, 3, SocketFlags.None);
                Thread.Sleep(50);
                peer.Send(head, 3, 5, SocketFlags.None);
                peer.Send(body, 0, 2, SocketFlags.None);
                Thread.Sleep(50);
                peer.Send(body, 2, body.Length - 2, SocketFlags.None);
                peer.Send(new byte[] { 1, 0, 0, 0, 3, 0, 0, 0, 9, 9, 9 });
                peer.Send(empty);

                List<IMessage> recv = Client(net, GAME_SERVER).recv;
                Until(() => recv.Count >= 2, "two messages");
                Assert.Equal(2, recv.Count);
                MsgBuyItem_CS back = Assert.IsType<MsgBuyItem_CS>(recv[0]);
                Assert.Equal(3, back.client_msg);
                Assert.Equal(240, back.shop_id);
                Assert.IsType<MsgCombatInit_CS>(recv[1]);

                // The server closes in the middle of a body: the reader gives the connection up and the reconnect closes it.
                Fresh(typeof(GlobalDispatcher));
                Fresh(typeof(NetWorkProgressMgr));
                Fresh(typeof(ReconnectManager));
                peer.Send(head.Concat(body.Take(2)).ToArray());
                peer.Shutdown(SocketShutdown.Send);
                Until(() => { Call(net, "RunLoop"); return !(bool)Call(net, "CheckConnect", GAME_SERVER); }, "the close");
            }
            finally
            {
                if (net != null) Call(net, "CloseSystem");
                if (peer != null) peer.Close();
                listener.Stop();
            }
        }

        [Fact]
        public void ReplyGroupGoesToItsRequestsCallbackAndRepliesOutOfTurnOrForUnknownIdsAreDropped()
        {
            TcpListener listener = Listen();
            object net = null, login = LoggedIn(false);
            Socket peer = null;
            try
            {
                Fresh("NetworkModule.ResponseCheck");
                net = ConnectGame(listener, out peer);
                List<string> answered = new List<string>();
                object callback = ReplyCallback((sent, param, list) =>
                {
                    List<IMessage> prints = (List<IMessage>)Call(list, "GetMsgType", GMPrint.__msg_id);
                    answered.Add(param + "#" + ((MsgBuyItem_CS)sent).shop_id + ":" + string.Join(",", prints.Select(m => ((GMPrint)m).print)));
                });
                MsgBuyItem_CS a = new MsgBuyItem_CS { shop_id = 10 }, b = new MsgBuyItem_CS { shop_id = 20 }, c = new MsgBuyItem_CS { shop_id = 30 };
                List<IMessage> recv = Client(net, GAME_SERVER).recv;

                Call(net, "SendRequest", GAME_SERVER, a, "a", callback);
                Assert.Equal(1, a.client_msg);
                recv.Add(new GMPrint { print = "outside" });
                recv.AddRange(Reply(1, "a1", "a2"));
                Call(net, "RunLoop");
                Assert.Equal(new[] { "a#10:a1,a2" }, answered);

                // b (2) and c (3) wait; c is answered first, so b is given up and its late reply, like one for an
                // id never handed out, is dropped.
                Call(net, "SendRequest", GAME_SERVER, b, "b", callback);
                Call(net, "SendRequest", GAME_SERVER, c, "c", callback);
                Assert.Equal(new[] { 2, 3 }, new[] { b.client_msg, c.client_msg });
                recv.AddRange(Reply(3, "c1"));
                recv.AddRange(Reply(2, "b1"));
                recv.AddRange(Reply(9, "x1"));
                Call(net, "RunLoop");
                Assert.Equal(new[] { "a#10:a1,a2", "c#30:c1" }, answered);
            }
            finally
            {
                Swap(typeof(LoginDataManager), login);
                if (net != null) Call(net, "CloseSystem");
                if (peer != null) peer.Close();
                listener.Stop();
            }
        }

        [Fact]
        public void OverdueReplyStartsTheDisconnectStateWhichClosesTheGameServerConnection()
        {
            TcpListener listener = Listen();
            object net = null, login = LoggedIn(true);
            Socket peer = null;
            try
            {
                Fresh(typeof(GlobalDispatcher));
                Fresh(typeof(DelayerManager));
                object check = Fresh("NetworkModule.ResponseCheck");
                net = ConnectGame(listener, out peer);
                List<IMessage> recv = Client(net, GAME_SERVER).recv;
                // One frame as Driver and NetworkObject run it.
                Action frame = () => { EnginePlayer.Step(0.5f); Call(net, "RunLoop"); Call(check, "Update"); };

                Call(net, "SendRequest", GAME_SERVER, new MsgBuyItem_CS(), null, null);     // due 2 s later
                frame();
                frame();
                recv.AddRange(Reply(1));                                                     // answered at 1 s
                Call(net, "SendRequest", GAME_SERVER, new MsgBuyItem_CS(), null, null);     // at 1 s: due at 3 s
                for (int i = 0; i < 4; i++) frame();                                         // 3 s: nothing overdue yet
                Assert.Null(Field(check, "mCurState"));
                Assert.True((bool)Call(net, "CheckConnect", GAME_SERVER));

                frame();                                                                     // 3.5 s: the second is overdue
                Assert.IsType<CheckStateDisconnect>(Field(check, "mCurState"));
                frame();
                Assert.False((bool)Call(net, "NeedDisconnect", GAME_SERVER));
                while (peer.Receive(new byte[64]) > 0) { }                                   // the two requests, then the close
            }
            finally
            {
                Swap(typeof(LoginDataManager), login);
                Fresh(typeof(DelayerManager));
                if (net != null) Call(net, "CloseSystem");
                if (peer != null) peer.Close();
                listener.Stop();
            }
        }

        [Fact]
        public void TheDisconnectStateWithNothingOpenQueuesOneReconnectAndALaterDisconnectAddsNone()
        {
            Fresh(typeof(GlobalDispatcher));
            object delayer = Fresh(typeof(DelayerManager));
            Fresh("NetworkModule.NetworkSystem");
            object check = Fresh("NetworkModule.ResponseCheck");
            try
            {
                Call(check, "StartState", new CheckStateDisconnect());
                GlobalDispatcher.instance.Dispatch("GameEvent.DisconnectGameServer");
                Assert.Single((IList)Field(delayer, "mItemList"));
            }
            finally
            {
                Fresh(typeof(DelayerManager));
            }
        }

        // One frame as Driver and NetworkObject run it, with the delays the reconnect states wait on.
        static Action Frame(object net, object check)
        {
            return () => { EnginePlayer.Step(0.5f); Call(net, "RunLoop"); DelayerManager.instance.Update(); Call(check, "Update"); };
        }

        // A request is left unanswered: the reconnect chain closes the connection, connects again 1 s later to the
        // login's line (the same listener) and, once connected, sends MsgPlayerEnterAgain with the role and login
        // code. Gives back the server's end of the new connection.
        static Socket EnterAgain(TcpListener listener, object net, object check)
        {
            object login = Fresh("LogicModule.LoginLogic");
            login.GetType().GetField("kRole").SetValue(login, new RoleInfo { player_id = 7 });
            login.GetType().GetField("kLoginCode").SetValue(login, new LoginCode { login_code = "c7" });
            login.GetType().GetField("kLineInfo").SetValue(login, new LineInfo { line_addr = "127.0.0.1", line_port = ((IPEndPoint)listener.LocalEndpoint).Port });
            Action frame = Frame(net, check);
            Until(() => { frame(); return Field(check, "mCurState") is CheckStateConnect; }, "the connect state");
            Socket peer = Accept(listener);
            Until(() => { Call(net, "RunLoop"); return Field(check, "mCurState") is CheckStateEnterGame; }, "the connection");
            frame();
            MsgPlayerEnterAgain enter = Receive<MsgPlayerEnterAgain>(peer);
            Assert.Equal(7, enter.player_id);
            Assert.Equal("c7", enter.login_code);
            return peer;
        }

        [Fact]
        public void OnceOnlineAgainThePendingRequestIsResentWithItsClientMsgAndItsLateReplyReachesItsCallback()
        {
            TcpListener listener = Listen();
            object net = null, login = LoggedIn(true);
            Socket peer = null, again = null;
            try
            {
                Fresh(typeof(GlobalDispatcher));
                Fresh(typeof(DelayerManager));
                object check = Fresh("NetworkModule.ResponseCheck");
                net = ConnectGame(listener, out peer);
                List<string> answered = new List<string>();
                Call(net, "SendRequest", GAME_SERVER, new MsgBuyItem_CS { shop_id = 240 }, "buy", ReplyCallback((sent, param, list) =>
                    answered.Add(param + "#" + ((MsgBuyItem_CS)sent).shop_id + ":" + ((GMPrint)Call(list, "GetOneMsg", GMPrint.__msg_id, 0)).print)));
                Assert.Equal(1, Receive<MsgBuyItem_CS>(peer).client_msg);
                again = EnterAgain(listener, net, check);

                Send(again, new MsgPlayerOnline { player_id = 7 });
                Until(() => { Call(net, "RunLoop"); return Field(check, "mCurState") == null; }, "online");
                Frame(net, check)();                                                         // 0.1 s later: the resend
                MsgBuyItem_CS resent = Receive<MsgBuyItem_CS>(again);
                Assert.Equal(new[] { 1, 240 }, new[] { resent.client_msg, resent.shop_id });
                foreach (IMessage m in Reply(1, "late")) Send(again, m);
                Until(() => { Call(net, "RunLoop"); return answered.Count > 0; }, "the reply");
                Assert.Equal(new[] { "buy#240:late" }, answered);
                for (int i = 0; i < 6; i++) Frame(net, check)();                             // answered: no time-out again
                Assert.Null(Field(check, "mCurState"));
            }
            finally
            {
                Swap(typeof(LoginDataManager), login);
                Fresh(typeof(DelayerManager));
                if (net != null) Call(net, "CloseSystem");
                if (peer != null) peer.Close();
                if (again != null) again.Close();
                listener.Stop();
            }
        }

        [Fact]
        public void TheGameServerClosingWhileThePlayerEntersAgainFallsBackToAFullLogin()
        {
            TcpListener listener = Listen(), loginServer = Listen();
            FieldInfo addr = Game.GetType("NetworkModule.NetworkDefine", true).GetField("LOGIN_SERVER_ADDR");
            FieldInfo port = addr.DeclaringType.GetField("LOGIN_SERVER_PORT");
            object net = null, login = LoggedIn(true), oldAddr = addr.GetValue(null), oldPort = port.GetValue(null);
            Socket peer = null, again = null, relogin = null;
            try
            {
                addr.SetValue(null, "127.0.0.1");
                port.SetValue(null, ((IPEndPoint)loginServer.LocalEndpoint).Port);
                Fresh(typeof(GlobalDispatcher));
                Fresh(typeof(DelayerManager));
                Fresh(typeof(NetWorkProgressMgr));
                Fresh(typeof(ReconnectManager));
                object check = Fresh("NetworkModule.ResponseCheck");
                net = ConnectGame(listener, out peer);
                Call(net, "SendRequest", GAME_SERVER, new MsgBuyItem_CS(), null, null);
                again = EnterAgain(listener, net, check);

                // Closed before MsgPlayerOnline: the client's reader starts ReconnectGameServer, which closes the client's
                // end too, and that disconnect reaches the entering state.
                again.Close();
                Until(() => { Call(net, "RunLoop"); return Field(check, "mCurState") is CheckStateRelogin; }, "the relogin");
                Assert.False(LoginDataManager.instance.isLogin);
                relogin = Accept(loginServer);
                // Its connect callback comes in before the close below: one after it would start a reconnect.
                Until(() => ((IList)Field(net, "m_listConnect")).Contains(LOGIN_SERVER), "the login connection");
            }
            finally
            {
                addr.SetValue(null, oldAddr);
                port.SetValue(null, oldPort);
                Swap(typeof(LoginDataManager), login);
                Fresh(typeof(DelayerManager));
                if (net != null) Call(net, "CloseSystem");
                foreach (Socket s in new[] { peer, again, relogin }) if (s != null) s.Close();
                listener.Stop();
                loginServer.Stop();
            }
        }

        // The match server's session as MatchLogic opens it: handshake [int 2] -> [int 2][uint hostId], then data
        // [int 0][uint id][int len][body] both ways, and [int 1][hostId] from the server ends it.
        [Fact]
        public void UdpClientHandshakesThenFramesDataBothWaysAndTheServerCanEndTheSession()
        {
            UdpClient server = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
            server.Client.ReceiveTimeout = 5000;
            object net = Fresh("NetworkModule.NetworkSystem");
            try
            {
                Call(net, "ConnectServer", MATCH_SERVER, "127.0.0.1", ((IPEndPoint)server.Client.LocalEndPoint).Port, true);
                IPEndPoint from = null;
                Assert.Equal(new byte[] { 2, 0, 0, 0 }, server.Receive(ref from));
                Call(net, "RunLoop");
                Assert.False((bool)Call(net, "CheckConnect", MATCH_SERVER));
                server.Send(new byte[] { 2, 0, 0, 0, 77, 0, 0, 0 }, 8, from);
                Until(() => { Call(net, "RunLoop"); return (bool)Call(net, "CheckConnect", MATCH_SERVER); }, "handshake");

                Call(net, "SendMsg", MATCH_SERVER, new MsgCombatOnline_CS { player_id = 5, join_code = "j7" });
                byte[] data = server.Receive(ref from);
                Assert.Equal(0, BitConverter.ToInt32(data, 0));
                Assert.Equal(MsgCombatOnline_CS.__msg_id, BitConverter.ToUInt32(data, 4));
                Assert.Equal(data.Length - 12, BitConverter.ToInt32(data, 8));
                MsgCombatOnline_CS online = Serializer.Deserialize<MsgCombatOnline_CS>(new MemoryStream(data, 12, data.Length - 12));
                Assert.Equal(5, online.player_id);
                Assert.Equal("j7", online.join_code);

                // A packet whose length overruns it is dropped, an end for another host is ignored, a whole one is read.
                byte[] body = Body(new GMPrint { print = "whole" });
                byte[] cut = new byte[] { 0, 0, 0, 0 }.Concat(BitConverter.GetBytes(GMPrint.__msg_id)).Concat(BitConverter.GetBytes(body.Length + 1)).Concat(body).ToArray();
                server.Send(cut, cut.Length, from);
                server.Send(new byte[] { 1, 0, 0, 0, 78, 0, 0, 0 }, 8, from);
                byte[] whole = cut.ToArray();
                whole[8] = (byte)body.Length;
                server.Send(whole, whole.Length, from);
                List<IMessage> recv = Client(net, MATCH_SERVER).recv;
                Until(() => recv.Count == 1, "data");
                Assert.Equal("whole", Assert.IsType<GMPrint>(recv[0]).print);
                Assert.True((bool)Call(net, "CheckConnect", MATCH_SERVER));

                server.Send(new byte[] { 1, 0, 0, 0, 77, 0, 0, 0 }, 8, from);
                Until(() => !(bool)Call(net, "CheckConnect", MATCH_SERVER), "end of session");
            }
            finally
            {
                Call(net, "CloseSystem");
                server.Close();
            }
        }
    }
}
