// Stand-in for the game's servers: the login server and the game server, both on one TCP port (LineInfo
// points back at it). Each connection is read on its own thread; a request that carries client_msg is
// answered inside its server's Begin/End group, in the order the requests came. The server never closes a
// connection first, except once when --close-game-after asks for a lost connection.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using com.msg;
using ProtoBuf;

namespace GameServer
{
    public class Session
    {
        readonly TcpClient mClient;
        readonly NetworkStream mStream;
        readonly object mWriteLock = new object();
        public bool closed;
        public int playerId;            // the player that entered the game on this connection
        public string pendingAccount;   // the editor account or web uid that logs in on this connection
        public bool pendingWeb;

        public Session(TcpClient client)
        {
            mClient = client;
            mStream = client.GetStream();
        }

        public void Send(IMessage msg)
        {
            byte[] frame = Wire.Frame(msg);
            lock (mWriteLock)
            {
                if (closed) return;
                try { mStream.Write(frame, 0, frame.Length); }
                catch (Exception) { closed = true; }
            }
        }

        public void Close()
        {
            closed = true;
            mClient.Close();
        }

        // The next frame's id and body; false once the client has closed the connection.
        public bool Read(out uint msgId, out byte[] body)
        {
            msgId = 0;
            body = null;
            byte[] head = new byte[8];
            if (!ReadAll(head)) return false;
            msgId = BitConverter.ToUInt32(head, 0);
            int length = BitConverter.ToInt32(head, 4);
            if (length < 0) return false;
            body = new byte[length];
            return ReadAll(body);
        }

        bool ReadAll(byte[] buffer)
        {
            int got = 0;
            try
            {
                while (got < buffer.Length)
                {
                    int n = mStream.Read(buffer, got, buffer.Length - got);
                    if (n <= 0) return false;
                    got += n;
                }
            }
            catch (Exception) { return false; }
            return true;
        }
    }

    public partial class Server
    {
        readonly Settings mSettings;
        readonly Store mStore;
        readonly object mLock = new object();
        readonly Random mRandom = new Random();
        readonly Dictionary<int, string> mLoginCodes = new Dictionary<int, string>();
        readonly Dictionary<int, Session> mOnline = new Dictionary<int, Session>();
        readonly HashSet<int> mSearching = new HashSet<int>();
        bool mHeld;
        bool mClosedOnce;
        MatchServer mMatch;

        public object StoreLock { get { return mLock; } }

        public Server(Settings settings, Store store)
        {
            mSettings = settings;
            mStore = store;
        }

        public void Start(MatchServer match)
        {
            mMatch = match;
            TcpListener listener = new TcpListener(IPAddress.Loopback, mSettings.port);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    client.NoDelay = true;
                    Session session = new Session(client);
                    new Thread(() => Serve(session)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        void Serve(Session session)
        {
            uint msgId;
            byte[] body;
            while (session.Read(out msgId, out body))
            {
                IMessage msg = Wire.Read(msgId, body, 0, body.Length);
                if (msg == null)
                {
                    Program.Log("unknown message id " + msgId.ToString("X8"));
                    continue;
                }
                if (msg.GetType().Name == mSettings.holdReply && !mHeld)
                {
                    // Held back past the client's time-out: answered late, and only if its connection still stands.
                    mHeld = true;
                    Program.Log("holding back " + msg.GetType().Name + " for " + mSettings.holdSeconds + " s");
                    IMessage held = msg;
                    Later(mSettings.holdSeconds, () =>
                    {
                        if (session.closed) Program.Log("held " + held.GetType().Name + " dropped: its connection is closed");
                        else Answer(session, held);
                    });
                    continue;
                }
                lock (mLock)
                {
                    try { Answer(session, msg); }
                    catch (Exception e) { Program.Log(msg.GetType().Name + ": " + e); }
                }
            }
            session.closed = true;
            lock (mLock)
            {
                if (session.playerId != 0 && mOnline.ContainsKey(session.playerId) && mOnline[session.playerId] == session)
                {
                    mOnline.Remove(session.playerId);
                }
            }
        }

        // Runs action under the server's lock after the given seconds.
        void Later(double seconds, Action action)
        {
            System.Threading.Tasks.Task.Delay((int)(seconds * 1000)).ContinueWith(_ =>
            {
                lock (mLock)
                {
                    try { action(); }
                    catch (Exception e) { Program.Log(e.ToString()); }
                }
            });
        }

        // Runs the request's handler; a request with a client_msg gets its replies inside its server's group.
        void Answer(Session session, IMessage msg)
        {
            System.Reflection.PropertyInfo clientMsg = msg.GetType().GetProperty("client_msg");
            int group = clientMsg != null ? (int)clientMsg.GetValue(msg) : 0;
            bool login = msg is RequestLoginByUserName || msg is RequestLoginBy4399 || msg is CreateRole;
            List<IMessage> replies = new List<IMessage>();
            Handle(session, msg, replies);
            if (group > 0)
            {
                session.Send(login ? (IMessage)new MsgLoginClientResponseBegin { client_msg = group } : new MsgGameClientResponseBegin { client_msg = group });
            }
            foreach (IMessage reply in replies) session.Send(reply);
            if (group > 0)
            {
                session.Send(login ? (IMessage)new MsgLoginClientResponseEnd { client_msg = group } : new MsgGameClientResponseEnd { client_msg = group });
            }
        }

        void Handle(Session session, IMessage msg, List<IMessage> replies)
        {
            if (msg is RequestLoginByUserName) LoginByUserName(session, (RequestLoginByUserName)msg, replies);
            else if (msg is RequestLoginBy4399) LoginByPlatform(session, (RequestLoginBy4399)msg, replies);
            else if (msg is CreateRole) CreateRole(session, (CreateRole)msg, replies);
            else if (msg is MsgPlayerEnter) Enter(session, (MsgPlayerEnter)msg);
            else if (msg is MsgPlayerEnterAgain) EnterAgain(session, (MsgPlayerEnterAgain)msg);
            else if (session.playerId == 0) Program.Log("not entered: " + msg.GetType().Name + " ignored");
            else HandleGame(session, mStore.Players[session.playerId], msg, replies);
        }

        // ---- login server ----

        void LoginByUserName(Session session, RequestLoginByUserName msg, List<IMessage> replies)
        {
            Account account;
            if (string.IsNullOrEmpty(msg.account_name))
            {
                string name;
                do { name = "user" + mRandom.Next(100000, 999999); } while (mStore.Accounts.ContainsKey(name));
                account = new Account { Password = mRandom.Next(10000000, 99999999).ToString() };
                mStore.Accounts[name] = account;
                mStore.Save();
                Program.Log("login: new account " + name);
                replies.Add(new UserLoginSign { account_name = name, password = account.Password });
                replies.Add(new LoginResult { ret_code = 0 });
                session.pendingAccount = name;
                session.pendingWeb = false;
                return;
            }
            // The sign as the client makes it: md5(account + login_time + md5(password)), lower-case hex.
            string sign = null;
            if (mStore.Accounts.TryGetValue(msg.account_name, out account))
            {
                string pw = lib.utils.MD5Utils.GetBytesMD5(System.Text.Encoding.UTF8.GetBytes(account.Password));
                sign = lib.utils.MD5Utils.GetBytesMD5(System.Text.Encoding.UTF8.GetBytes(msg.account_name + msg.login_time + pw));
            }
            if (sign == null || sign != msg.login_sign)
            {
                Program.Log("login: refused account " + msg.account_name + " (wrong account or password)");
                replies.Add(new LoginResult { ret_code = 1, ret_string = "帐号或密码错误" });
                return;
            }
            Program.Log("login: account " + msg.account_name + " by its sign");
            session.pendingAccount = msg.account_name;
            session.pendingWeb = false;
            replies.Add(new LoginResult { ret_code = 0 });
            if (account.PlayerId != 0) Line(account.PlayerId, replies);
        }

        // A sign-in service: the platform's uid is taken as given.
        void LoginByPlatform(Session session, RequestLoginBy4399 msg, List<IMessage> replies)
        {
            int playerId;
            if (!mStore.WebUids.TryGetValue(msg.uid, out playerId))
            {
                mStore.WebUids[msg.uid] = playerId = 0;
                mStore.Save();
            }
            Program.Log("login: platform uid " + msg.uid + (playerId == 0 ? " (no role yet)" : " (player " + playerId + ")"));
            session.pendingAccount = msg.uid;
            session.pendingWeb = true;
            replies.Add(new LoginResult { ret_code = 0, data_string = msg.uid });
            if (playerId != 0) Line(playerId, replies);
        }

        void CreateRole(Session session, CreateRole msg, List<IMessage> replies)
        {
            if (session.pendingAccount == null)
            {
                replies.Add(new LoginResult { ret_code = 1, ret_string = "未登录" });
                return;
            }
            PlayerRecord p = mStore.NewPlayer(msg.player_name, mSettings.coins);
            if (session.pendingWeb) mStore.WebUids[session.pendingAccount] = p.Id;
            else mStore.Accounts[session.pendingAccount].PlayerId = p.Id;
            mStore.Save();
            Program.Log("role created: player " + p.Id + " \"" + p.Name + "\" for " + session.pendingAccount);
            replies.Add(new LoginResult { ret_code = 0 });
            Line(p.Id, replies);
        }

        // The role, a new login code and the game line, which is this server.
        void Line(int playerId, List<IMessage> replies)
        {
            string code = Guid.NewGuid().ToString("N");
            mLoginCodes[playerId] = code;
            replies.Add(new RoleInfo { player_id = playerId });
            replies.Add(new LoginCode { login_code = code });
            replies.Add(new LineInfo { line_id = 1, line_addr = "127.0.0.1", line_port = mSettings.port, line_status = 1 });
        }
    }
}
