/*
 * Holds the client's login state as a singleton: the account and password saved in PlayerPrefs,
 * platform identifiers, server and device details, and flags read by the login UI. The player's id
 * and display name are not stored here. They are forwarded to PlayerDataManager's selfData, so
 * both managers always see the same values. StartLogin begins the network login chain by handing a
 * LoginProgressConnectServer to NetWorkProgressMgr, and the later progress steps read account,
 * passWord, uid, name, ext, platformId and deviceType from this instance. ChangeAccount tears down
 * both server connections and rebuilds the player data.
 */
using lib.singleton;
using lib.utils;
using UnityEngine;
using Lib.netProgress;
using Assets.Scripts.UI.Login.LoginProgress;
using LogicModule;
using NetworkModule;
using Assets.Scripts.UI.RoleData;
using Lib.Define;

namespace Assets.Scripts.UI.Login
{
    public class LoginDataManager : Singleton<LoginDataManager> 
    {
        public int curPage { get; set; }

        public bool loadResourceComplete { get; set; }

        public bool isLogin { get; set; }

        bool mIsStartLogin = true;
        /// <summary>
        /// Every assignment, even of an unchanged value, refreshes the Login UI, so the screen
        /// follows the flag at once.
        /// </summary>
        public bool isStartLogin
        {
            get { return mIsStartLogin; }
            set
            {
                mIsStartLogin = value;
                Singleton<UIManager>.instance.UpdateUI(UIDefine.Login);
            }
        }

        public bool isLinkNow
        {
            get;
            set;
        }
       
        /// <summary>
        /// These are defaults until overwritten; the constructor replaces the device type "pc" with
        /// "android" before any caller can read it.
        /// </summary>
        string mServerId = "1";
        string mDeviceType = "pc";
        string mAccount;
        string mPassWord;
        string mPlatformId;     //平台id
        string mPlatformTag;    //平台标记
        string mServerName = "";
        bool mNeedReConnect;

        string mUid;
        string mName;
        string mExt;

        /// <summary>
        /// Restores the last account, password and player name from PlayerPrefs, using empty
        /// strings when a key is absent.
        /// </summary>
        public LoginDataManager()
        {
            mNeedReConnect = true;

            mAccount = PlayerPrefs.GetString("Account","");
            mPassWord = PlayerPrefs.GetString("PassWord", "");
            // playerName writes through to PlayerDataManager's selfData, so that object must
            // already exist when this singleton is built.
            playerName = PlayerPrefs.GetString("PlayerName", "");

            Debug.Log("帐号：" + mAccount);

            // showAccount is true only when a saved account exists.
            if (string.IsNullOrEmpty(mAccount))
                showAccount = false;
            else
                showAccount = true;

            // On a first run a random name is generated and saved at once, so later launches reuse
            // it.
            if (string.IsNullOrEmpty(playerName))
            {
                playerName = NameUtils.RandomOneName();
                PlayerPrefs.SetString("PlayerName", playerName);
            }

            deviceType = "android";
        }

        /// <summary>
        /// Logs the call stack starting at frame 2, which leaves out StartLogin itself and its
        /// direct caller. It then replaces the current game-server progress with the connect step.
        /// </summary>
        public void StartLogin()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(true);
            for (int i = 2; i < st.FrameCount; i++)
            {
                sb.Append(st.GetFrames()[i].ToString());
                sb.Append(System.Environment.NewLine);
            }
            string error = sb.ToString();

            Debug.Log("StartLogin");
            Debug.Log(error);
            Singleton<NetWorkProgressMgr>.instance.SwitchGameServerProgress(new LoginProgressConnectServer());
        }

        /// <summary>
        /// Memory and PlayerPrefs are updated together, so the next construction restores the same
        /// pair. Empty strings are stored as they are, which is how LoginProgressLoginByNew clears
        /// the saved account.
        /// </summary>
        public void SetNewAccount(string _account, string _password)
        {
            mAccount = _account;
            mPassWord = _password;
            PlayerPrefs.SetString("Account", mAccount);
            PlayerPrefs.SetString("PassWord", mPassWord);

            Debug.Log("帐号：" + mAccount);
        }

        /// <summary>
        /// Depends only on GlobalDefine.isInner. With none, LoginProgressConnectServer moves on to
        /// the username/password login. With aiyou, it moves on to LoginProgressLoginBy4399, and
        /// LoginProgressCreateRole also sends platformId.
        /// </summary>
        public PlatformType platformType
        {
            get
            {
                if (GlobalDefine.isInner) return PlatformType.none;
                return PlatformType.aiyou;
            }
        }

        public string account
        {
            get { return mAccount; }
        }

        public string passWord
        {
            get { return mPassWord; }
        }

        public bool showAccount
        {
            get;
            set;
        }

        public string platformId
        {
            get
            {
                return mPlatformId;
            }
            set
            {
                mPlatformId = value;
            }
        }

        public string platformTag
        {
            get
            {
                return mPlatformTag;
            }
            set
            {
                mPlatformTag = value;
            }
        }

        public string serverId
        {
            get
            {
                return mServerId;
            }
            set
            {
                mServerId = value;
            }
        }

        public string deviceType
        {
            get
            {
                return mDeviceType;
            }
            set
            {
                mDeviceType = value;
            }
        }

        /// <summary>
        /// Reads and writes selfData.id directly; no separate copy is kept here.
        /// </summary>
        public int playerId
        {
            get
            {
                return Singleton<PlayerDataManager>.instance.selfData.id;
            }
            set
            {
                Singleton<PlayerDataManager>.instance.selfData.id = value;
                Debug.LogError("玩家自己的ID:" + value);
            }
        }

        public string playerName
        {
            get
            {
                return Singleton<PlayerDataManager>.instance.selfData.name;
            }
            set
            {
                Singleton<PlayerDataManager>.instance.selfData.name = value;
            }
        }

        public string name
        {
            get { return mName; }
            set { mName = value; }
        }

        public string serverName
        {
            get { return mServerName; }
            set { mServerName = value; }
        }

        /// <summary>
        /// A null or empty name is still stored in mServerName, but the method returns before
        /// touching playerName, isChangingName or the UI. A name such as "abc" clears
        /// isChangingName, becomes selfData's name, is saved under PlayerName and refreshes the
        /// Login UI.
        /// </summary>
        public void SetServerName(string _serverName)
        {
            mServerName = _serverName;
            if (string.IsNullOrEmpty(_serverName))
                return;

            mIsChangingName = false;

            playerName = _serverName;

            PlayerPrefs.SetString("PlayerName", mServerName);


            Debug.Log("收到玩家名字：" + _serverName);
            Singleton<UIManager>.instance.UpdateUI(UIDefine.Login);
        }

        bool mIsChangingName = false;
        public bool isChangingName
        {
            get { return mIsChangingName; }
            set { mIsChangingName = value; }
        }

        public string uid
        {
            get { return mUid; }
            set { mUid = value; }
        }

        public string ext
        {
            get { return mExt; }
            set { mExt = value; }
        }

        /// <summary>
        /// Clears isLogin and disconnects the login server, then the game server. PlayerDataManager
        /// is reset before InitSelfData rebuilds selfData. The saved account in PlayerPrefs is left
        /// as it is.
        /// </summary>
        public void ChangeAccount()
        {
            isLogin = false;
            Singleton<NetworkSystem>.instance.DisconnectServer(NetworkDefine.LOGIN_SERVER);
            Singleton<NetworkSystem>.instance.DisconnectServer(NetworkDefine.GAME_SERVER);
            Singleton<PlayerDataManager>.instance.Reset();
            Singleton<PlayerDataManager>.instance.InitSelfData();
        }
    }
}
