/*
 * Bridges login, payment and event reporting to the native Android side through UnityCallAndroid,
 * and runs a browser login that reads parameters from the page URL. Init looks up the controller
 * object and, on Android, configures the native side and reports the init result chosen by
 * initState. Login picks a path by platform. On Android it polls isCYRARIXInit and then calls the
 * native login. In the Windows web player or editor it parses the page URL, fills LoginDataManager
 * and schedules StartLogin after 0.1 s. Most other public methods pass their arguments straight to
 * a native method, which UnityCallAndroid skips on other platforms.
 */
using System;
using System.Collections.Generic;
using System.Text;

using UnityEngine;
using lib.singleton;
using Lib.Fight.Manager;
using lib.callback;
using Assets.Lib.Fight.Manager;
using Assets.Scripts.UI.Login;


namespace Scripts.CYRARIX
{
    public class CYRARIXMgr : Singleton<CYRARIXMgr>
    {
        /// <summary>
        /// 4399平台登录接口url 
        /// </summary>
        const string FNLOGIN = "http://cyrarix.4399sy.com/sdk/api/login.php";
        /// <summary>
        /// 4399平台账户支付接口url 
        /// </summary>
        const string FNPAY = "http://cyrarix.4399sy.com/pc/api/pay.php";

        /// <summary>
        /// 4399平台 游戏在4399绑定的平台ID 
        /// </summary>
        const string PLATFORM_DEFAULT = "1";
        const string SERVER_DEFAULT = "1";
        const string DEVICE_DEFAULT = "web";

        const string UID_DEFAULT = "fnuid0001";
        const string NAME_DEFAULT = "fn_user_01";
        const string EXT_DEFAULT = "{\"uid\":\"fnuid0001\",\"fngid\":\"1374740944131310\",\"fnpid\":\"0\",\"token\":\"59dce503289ec35feb7828cd958b01e2\",\"name\":\"fn_user_01\"}";

        //这个参数 目前 固定为 web，代表web端的平台验证
        const string TYPE_DEFAULT = "web";
        const string FNPODRAW_DEFAULT = "4";
        const string FNPID_DEFAULT = "1374740944131310";
        const string FNGID_DEFAULT = "0"; 

        const string TIME_DEFAULT = "1459923232";
        const string SIGN_DEFAULT = "59dce503289ec35feb7828cd958b01e2";

        CYRARIXControler controler;

        /// <summary>
        /// Read only in Init on Android: "1" reports success to the controller, "0" reports
        /// failure, and any other value, including the default "2", reports neither.
        /// </summary>
        public string initState = "2";

        /// <summary>
        /// CheckLogin waits for this to become true; this class only reads it.
        /// </summary>
        public bool isCYRARIXInit = false;

        /// <summary>
        /// Call after a GameObject named "CYRARIXObj" carrying an CYRARIXControler exists; Find returns
        /// null otherwise and GetComponent will throw.
        /// </summary>
        public void Init()
        {
            controler = GameObject.Find("CYRARIXObj").GetComponent<CYRARIXControler>();
            // Everything in this block runs only on Android; on other platforms Init just finds
            // the controller.
            if(Application.platform == RuntimePlatform.Android)
            {
                UnityCallAndroid.Call("setDebug", "false");
                // Hands the native side the same object name that Init looks up, so both sides
                // must keep "CYRARIXObj" in step.
                UnityCallAndroid.Call("setGameObjectName", "CYRARIXObj");
                if (initState == "1")
                {
                    controler.InitSuccess("");
                }
                else if (initState == "0")
                {
                    controler.InitFailed("");
                }

            }
        }


        /// <summary>
        /// Polls every 0.1 s until isCYRARIXInit turns true, then starts the native login. Each retry
        /// queues one more single-shot delayer, and polling never stops on its own if init never
        /// completes.
        /// </summary>
        void CheckLogin()
        {
            if (isCYRARIXInit)
            {
                Debug.Log("SDK开始真正登录  time:  " + Time.time);
                CYRARIXLogin();
            }
            else
            {
                DelayerManager.instance.AddDelayer(0.1f, new Callback(CheckLogin), 1);
            }
        }

        public void Login()
        {
            Debug.Log("SDK开始登录  time:  " + Time.time);
            // Reset before either path runs, so it is false again on every login attempt. On
            // platforms with no case below, this reset is all that happens.
            LoginDataManager.instance.isStartLogin = false;

            switch (Application.platform)
            {
                    //android 登录
                case RuntimePlatform.Android:

                    // Set before polling, so it is already in place when the native login starts.
                    LoginDataManager.instance.deviceType = "android";
                    CheckLogin();
                break;

                case RuntimePlatform.WindowsWebPlayer:
                case RuntimePlatform.WindowsEditor:

                    LoginFNWeb();
                break;
            }
        }

        void CYRARIXLogin()
        {
            UnityCallAndroid.Call("login");
        }

        bool GetUrlParam(Dictionary<string, string> _urlParams, string _key, out string _value)
        {
            // A missing key yields an empty value and false. This lets callers chain fallbacks
            // with ||, as with "sign" then "flag", where the second lookup runs only if the first
            // fails.
            if (_urlParams.ContainsKey(_key))
            {
                _value = _urlParams[_key];
                return true;
            }
            _value = string.Empty;
            return false;
        }

        /// <summary>
        /// 提示玩家信息错误
        /// </summary>
        void LoadPlayerInfoError()
        {
            // Pressing OK quits the application, so every URL error shown through here ends the
            // session.
            HintManager.instance.ShowHint("加载玩家信息有误！", HintStyle.OK, new Callback(() =>
            {
                Application.Quit();
            }));
        }

        /// <summary>
        /// 游戏退出登录
        /// </summary>
        public void Logout()
        {
            UnityCallAndroid.Call("logout");
        }

        /// <summary>
        /// 充值支付，starling用
        /// </summary>
        /// <param name="productName">产品名称</param> （道具名称）
        /// <param name="productDesc">商品描述</param>（道具描述）
        /// <param name="price">价格</param>（需转化为浮点型）
        /// <param name="productCount">数量</param>（默认为1）
        /// <param name="rate">比率</param> （1人民币 = 10钻石比率）
        /// <param name="productId">productId</param>（即产品Id）（如果是钻石，则productId为0）
        /// <param name="coinName">钻石名称</param> 
        /// <param name="serverId">服务器Id</param>
        /// <param name="roleName">角色名称</param>
        /// <param name="roleId">角色Id</param>
        /// <param name="level">角色等级</param>
        /// <param name="callbackInfo">回调信息</param>
        public void Pay(string productName, string productDesc, string price, string productCount, int rate, string productId, string coinName, string serverId, string roleName, string roleId,string level, string callbackInfo)
        {
            switch (Application.platform)
            {
                    //android 支付
                case RuntimePlatform.Android:
                // All twelve arguments go to the native "pay" method in this order, with rate
                // boxed as an int. The web player case and any other platform send nothing.
                UnityCallAndroid.Call("pay", productName, productDesc, price, productCount, rate, productId, coinName, serverId, roleName, roleId,level,callbackInfo);
                
                break;
                case RuntimePlatform.WindowsWebPlayer:

                break;
            }
        }

        /// <summary>
        /// 角色登录上报
        /// </summary>
        /// <param name="uid">玩家用户id</param>
        public void LogLoginFinish(string uid)
        {
            // Like the other Log methods below, this forwards its arguments unchanged to the
            // same-named native method and does nothing on other platforms.
            UnityCallAndroid.Call("logLoginFinish",uid);
        }
        /// <summary>
        /// 角色选择服务器
        /// </summary>
        /// <param name="roleLevel">角色等级</param>
        /// <param name="userName">角色名称</param>
        /// <param name="serverId">服务器id</param>
        public void LogSelectServer(string roleLevel, string userName, string serverId)
        {
            UnityCallAndroid.Call("logSelectServer",roleLevel, userName, serverId);
        }

        /// <summary>
        /// 角色创建日志 
        /// </summary>
        /// <param name="roleId">游戏roleId ,必须上传唯一值</param>
        /// <param name="roleName">游戏角色名称</ param >
        /// <param name="serverId">服务器id</ param >
        /// <param name="serverName">服务器名称</ param >
        public void LogCreateRole(string roleId, string roleName, string serverId, string serverName)
        {
            UnityCallAndroid.Call("logCreateRole",roleId, roleName, serverId, serverName);
        }
        /// <summary>
        /// 进入游戏日志
        /// </summary>
        /// <param name="roleId">游戏roleId ,必须上传唯一值</ param >
        /// <param name="roleLevel"> 游戏角色等级</param >
        /// <param name="serverId">服务器id</ param >
        /// <param name="serverName">服务器名称</param>
        public void LogEnterGame(string roleId, string roleName, string roleLevel, string serverId, string serverName)
        {
            UnityCallAndroid.Call("logEnterGame",roleId, roleName, roleLevel, serverId, serverName);
        }
        /// <summary>
        /// 角色升级日志
        /// </summary>
        /// <param name="roleLevel"> 游戏角色等级</param >
        /// <param name="serverId">服务器id</ param >
        public void LogRoleLevel(string roleLevel, string serverId)
        { 
            UnityCallAndroid.Call("logRoleLevel",roleLevel, serverId);
        
        }

        /// <summary>
        /// 展示用户中心
        /// </summary>
        public void ShowUserCenter(bool isSpecial=true)
        {
            // The default true opens "specialApiShowUser"; false opens "showUserCenter".
            if (isSpecial)
            {
                //客服功能
                UnityCallAndroid.Call("specialApiShowUser");
            }
            else
            {//客户中心
                UnityCallAndroid.Call("showUserCenter");
            }
        }

        /// <summary>
        /// 切换用户
        /// </summary>
        public void SwitchUser()
        {
            UnityCallAndroid.Call("switchUser");
        }
        public void SpecialApiShowOCS()
        {
            UnityCallAndroid.Call("specialApiShowOCS");
        }

        /// <summary>
        /// validate the login url and return the http param dictionary
        /// </summary>
        /// <param name="strHttp"></param>
        /// <returns></returns>
        public Dictionary<string, string> GetHttpAttributes(string strHttp)
        {
            // Returns null for null or empty input, or when there is no '?'; otherwise it returns
            // a dictionary, which may be empty.
            if (string.IsNullOrEmpty(strHttp))
            {
                return null;
            }

            string[] urlSplits = strHttp.Split('?');
            if (urlSplits.Length < 2)
            {
                return null;
            }

            // Only the text between the first and second '?' is read, and a '#' fragment is not
            // stripped: "p?x=1#top" gives x = "1#top".
            string[] keyValues = urlSplits[1].Split('&');
            if (keyValues.Length < 1)
            {
                return null;
            }

            Dictionary<string, string> valueList = new Dictionary<string, string>();

            for (int i = 0; i < keyValues.Length; i++)
            {
                // Pairs without '=' are skipped, "k=" gives an empty value, and "k=a=b" keeps only
                // "a". Values are not URL-decoded.
                string[] keyValue = keyValues[i].Split('=');
                // The first occurrence of a key wins: "p?x=1&y=2&x=3" gives x = "1" and y = "2".
                if (keyValue.Length >= 2 && !valueList.ContainsKey(keyValue[0]))
                {
                    valueList.Add(keyValue[0], keyValue[1]);
                }
            }
            return valueList;
        }

        /// <summary>
        /// 4399平台登录参数检查
        /// </summary>
        void Login4399Web()
        {
            Debug.Log("........................Application.absoluteURL:  " + Application.absoluteURL);
            string url = string.Empty;

            // When there is no page URL, as outside a browser, a fixed URL built into the code is
            // parsed instead.
            if (string.IsNullOrEmpty(Application.absoluteURL))
            {
                url = "http://203.0.113.10/index.html?username=6924250&time=1460610594&flag=SIGN_PLACEHOLDER&cm=1&server=S1104&platform_id=1&device_type=web&name=test_user&fnpid=4&fnppid=1&fngid=1436768614496470&fnpidraw=4&cid=3000&_t=1460610594";
            }
            else
            {
                url = Application.absoluteURL;
            }

            Dictionary<string, string> urlParams = GetHttpAttributes(url);

            if (urlParams == null)
            {
                Debug.LogError("平台webURL参数不对");
                LoadPlayerInfoError();
                return;
            }

            // Checks that the uid, time, username and fcm parameters exist, and shows the quitting
            // hint at the first one that is missing. It stores nothing and starts no login.
            string time;
            if (!GetUrlParam(urlParams, "uid", out time))
            {
                Debug.LogError("WebURL参数不对：uid");
                LoadPlayerInfoError();
                return;
            }
            string server;
            if (!GetUrlParam(urlParams, "time", out server))
            {
                Debug.LogError("WebURL参数不对：time");
                LoadPlayerInfoError();
                return;
            }
            string trueName;
            if (!GetUrlParam(urlParams, "username", out trueName))
            {
                Debug.LogError("WebURL参数不对：username");
                LoadPlayerInfoError();
                return;
            }
            string fcm;
            if (!GetUrlParam(urlParams, "fcm", out fcm))
            {
                Debug.LogError("WebURL参数不对：fcm");
                LoadPlayerInfoError();
                return;
            }
        }

        /// <summary>
        /// Fills LoginDataManager from the page URL and schedules the login only if every required
        /// check passes. Each failure logs, shows the quitting hint and returns before that point.
        /// </summary>
        void LoginFNWeb()
        {
            Debug.Log("........................Application.absoluteURL:  " + Application.absoluteURL);
            string url = string.Empty;

            if (string.IsNullOrEmpty(Application.absoluteURL))
            {
                url = "http://203.0.113.10/index.html?username=6924250&time=1460610594&flag=SIGN_PLACEHOLDER&cm=1&server=S1104&platform_id=1&device_type=web&name=test_user&fnpid=4&fnppid=1&fngid=1436768614496470&fnpidraw=4&cid=3000&_t=1460610594";
            }
            else
            {
                url = Application.absoluteURL;
            }

            Dictionary<string, string> urlParams = GetHttpAttributes(url);

            if (urlParams == null)
            {
                Debug.LogError("平台webURL参数不对");
                LoadPlayerInfoError();
                return;
            }

            // Either uid or username is required; with neither, no field is written and login is
            // not scheduled.
            if ((urlParams.ContainsKey("uid") || urlParams.ContainsKey("username")))
            {//必选参数

                
                // fnpid wins over platform_id, and server wins over server_id. When neither key of
                // a pair is present, the existing LoginDataManager value is kept.
                if (urlParams.ContainsKey("fnpid"))
                {
                    LoginDataManager.instance.platformId = urlParams["fnpid"];
                }
                else if (urlParams.ContainsKey("platform_id"))
                {
                    LoginDataManager.instance.platformId = urlParams["platform_id"];
                }

                if (urlParams.ContainsKey("server"))
                {
                    LoginDataManager.instance.serverId = urlParams["server"];
                }
                else if (urlParams.ContainsKey("server_id"))
                {
                    LoginDataManager.instance.serverId = urlParams["server_id"];
                }
                LoginDataManager.instance.deviceType = urlParams.ContainsKey("device_type") ? urlParams["device_type"] : "web";
                // uid takes precedence over username. name defaults to an empty string and
                // device_type to "web".
                LoginDataManager.instance.uid = urlParams.ContainsKey("uid") ? urlParams["uid"] : urlParams["username"];
                LoginDataManager.instance.name = urlParams.ContainsKey("name") ? urlParams["name"] : "";

                // A supplied ext is URL-decoded as UTF-8 and used as-is, skipping the checks
                // below. Without it, every parameter the built ext needs must be present.
                if (urlParams.ContainsKey("ext"))
                {
                    LoginDataManager.instance.ext = UnityEngine.WWW.UnEscapeURL(urlParams["ext"], Encoding.UTF8);
                }
                else
                {
                    string _type = string.Empty;
                    if (!(GetUrlParam(urlParams, "_type", out _type) || GetUrlParam(urlParams, "device_type", out _type)))
                    {
                        Debug.LogError("平台webURL参数不对：device_type");
                        LoadPlayerInfoError();
                        return;
                    }
                    string fnpid = "";
                    if (!GetUrlParam(urlParams, "fnpid", out fnpid))
                    {
                        Debug.LogError("平台webURL参数不对：_fnpid");
                        LoadPlayerInfoError();
                        return;
                    }
                    string fngid = "";
                    if (!GetUrlParam(urlParams, "fngid", out fngid))
                    {
                        Debug.LogError("平台webURL参数不对：fngid");
                        LoadPlayerInfoError();
                        return;
                    }
                    string time = "";
                    if (!GetUrlParam(urlParams, "time", out time))
                    {
                        Debug.LogError("平台webURL参数不对：time");
                        LoadPlayerInfoError();
                        return;
                    }
                    string sign = "";
                    if (!(GetUrlParam(urlParams, "sign",out sign) || GetUrlParam(urlParams, "flag", out sign)))
                    {
                        Debug.LogError("平台webURL参数不对：sign");
                        LoadPlayerInfoError();
                        return;
                    }
                    string fnpidRaw = "";
                    if (!GetUrlParam(urlParams, "fnpidraw",out fnpidRaw))
                    {
                        Debug.LogError("平台webURL参数不对：fnpidraw");
                        LoadPlayerInfoError();
                        return;
                    }

                    // Assembled by concatenation in the fixed key order shown. time is written
                    // without quotes, so it becomes a JSON number (for example "time":123), while
                    // the other values are quoted strings.
                    LoginDataManager.instance.ext = "{" +
                        "\"uid\":" + "\"" + LoginDataManager.instance.uid + "\"," +
                            "\"name\":" + "\"" + LoginDataManager.instance.name + "\"," +
                        "\"type\":" + "\"" + _type + "\"," +
                        "\"fnpidraw\":" + "\"" + fnpidRaw + "\"," +
                        "\"fnpid\":" + "\"" + fnpid + "\"," +
                        "\"fngid\":" + "\"" + fngid + "\"," +
                        "\"time\":" + time + "," +
                        "\"sign\":" + "\"" + sign + "\"" +
                        "}";

                }
            }
            else
            {
                Debug.LogError("平台webURL参数不对");
                LoadPlayerInfoError();
                return;
            }

            // Deferred by a single-shot 0.1 s delayer, the same scheduling CheckLogin uses for its
            // retries.
            DelayerManager.instance.AddDelayer(0.1f, new Callback(LoginDataManager.instance.StartLogin), 1);
        }
    }
}
