/*
 * Receives the Android SDK's callbacks, each a public method taking one message string. It copies
 * platform and account data from static fields of a Java config class into the login and SDK
 * managers. Awake must run first: on Android it creates that Java class handle, which InitSuccess
 * and LoginSuccess read through. A login result leads to the game login starting, the SDK login
 * being retried, an error being treated as a cancel, or a restart prompt after an account switch
 * or logout. As a MonoBehaviour it also runs POST requests as coroutines and hands the response
 * text to a callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using lib;
using lib.Manager;
using lib.singleton;
using lib.callback;
using Assets.Scripts.UI.Login;
using Assets.Scripts.UI;

namespace Scripts.CYRARIX
{
    /// <summary>
    /// 渠道SDK回调类，继承自MonoBehaviour,
	/// 防止回调时MonoBehaviour.StartCoroutine()报错
    /// </summary>
    public class CYRARIXControler : MonoBehaviour
    {

        void Awake()
		{
            // The Java class is created only on Android; elsewhere jcConfig stays null, so the
            // callbacks that read it presume an Android build.
            if (Application.platform == RuntimePlatform.Android)
            {
                jcConfig = new AndroidJavaClass("com.quavavel.union.CYRARIXUnityConfig");
                Debug.Log("CYRARIXControler..判断SDK初始化状态: " + jcConfig.GetStatic<string>("initState"));
                Singleton<CYRARIXMgr>.instance.initState = jcConfig.GetStatic<string>("initState");
            }
            Debug.Log("CYRARIX_Awake");
        }

        private AndroidJavaClass jcConfig;
        static Callback m_LoginCancelCallback;
        static Callback m_LoginErrorCallback;
        static Callback m_LogoutSuccessCallback;
        /// <summary>
        /// On Android the back key arrives as Escape, so pressing back asks the Java side to show
        /// its exit confirmation.
        /// </summary>
        void Update()
        {
            //测试退出
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                UnityCallAndroid.Call(CYRARIXAndroidFuncDefine.ShowExitDialog);
            }
        }
        /// <summary>
        /// 初始化SDK成功,安卓回调
        /// </summary>
        public void InitSuccess(string msg)
        {
            Debug.Log("SDK初始化成功:" + msg);
            Debug.Log("SDK初始化成功  time:  " + Time.time);
            Singleton<CYRARIXMgr>.instance.isCYRARIXInit = true;
            // Platform id and tag come from the Java config's static fields, not from msg.
            Singleton<LoginDataManager>.instance.platformId = jcConfig.GetStatic<string>("platformId");
            Singleton<LoginDataManager>.instance.platformTag = jcConfig.GetStatic<string>("platformTag");
            Debug.Log("platformId:" + Singleton<LoginDataManager>.instance.platformId );
            Debug.Log("platformTag:" + Singleton<LoginDataManager>.instance.platformTag);
            // Only the exact string "1" sets Driver.IsBox; any other value, null included, clears
            // it.
            if (jcConfig.GetStatic<string>("platformRawId") == "1")
            {
                Driver.IsBox = true;
            }
            else
            {
                Driver.IsBox = false;
            }
        }
        /// <summary>
        /// 初始化SDK失败
        /// </summary>
        public void InitFailed(string msg)
        {
            Debug.Log("SDK初始化失败:" + msg);
            // A failed initialization ends the session: confirming the hint releases the SDK and
            // exits the app.
            Singleton<HintManager>.instance.ShowHint("初始化第三方平台失败！", HintStyle.OK, () =>
            {
                UnityCallAndroid.Call(CYRARIXAndroidFuncDefine.ReleaseSDKAndExitApp);
            });
        }
        /// <summary>
        /// 登录成功,安卓回调
        /// </summary>
        public void LoginSuccess(string msg)
        {
            // A first login (no stored uid) and a repeat login with the same uid both take the
            // normal path below.
            if (!string.IsNullOrEmpty(Singleton<LoginDataManager>.instance.uid)
               && Singleton<LoginDataManager>.instance.uid != jcConfig.GetStatic<string>("uid"))//如果已经登录过了，并且上次的uid和这一次的uid不一样的话，则提示切换账号，重启游戏
            {
                Debug.Log("SDK切换帐号:" + msg);
                Singleton<HintManager>.instance.ShowHint("您已切换帐号，需要重启游戏", HintStyle.OK, () =>
               {
                   UnityCallAndroid.Call(CYRARIXAndroidFuncDefine.RestartApplication);
               });
            }
            else
            {
                Debug.Log("SDK登录成功:" + msg + "    time:  " + Time.time);
                Debug.Log("SDK登录成功  time:  " + Time.time);
                // The account fields are set before StartLogin is called, so that call sees this
                // login's values.
                Singleton<LoginDataManager>.instance.name = jcConfig.GetStatic<string>("name");
                Singleton<LoginDataManager>.instance.uid = jcConfig.GetStatic<string>("uid");
                Singleton<LoginDataManager>.instance.ext = jcConfig.GetStatic<string>("ext");
                Singleton<LoginDataManager>.instance.StartLogin();
            }
        }
        /// <summary>
        /// 登录取消,安卓回调
        /// </summary>
        public void LoginCancel(string msg)
        {
            Debug.Log("SDK登录取消:" + msg);
            // After a completed login (isLogin true), a cancel is only logged.
            if (!Singleton<LoginDataManager>.instance.isLogin)
            {
                Singleton<LoginDataManager>.instance.isStartLogin = true;
            }
        }
        /// <summary>
        /// 登录失败,安卓回调
        /// </summary>
        public void LoginError(string msg)
        {
            Debug.Log("SDK登录失败:" + msg);
            // Only the text between the first "(" and the first ")" is checked. "fail(18)" yields
            // "18" and is handled as a cancel. "fail(7)", text with no brackets, or a ")" before
            // the "(" falls through, and the SDK login starts again at once.
            if (!string.IsNullOrEmpty(msg) && msg.Length > 2)
            {
                int openIndex = msg.IndexOf("(");
                int closeIndex = msg.IndexOf(")");
                if (openIndex != -1 && closeIndex > openIndex && msg.Substring(openIndex + 1, closeIndex - openIndex - 1) == "18")
                {
                    LoginCancel(msg);
                    return;
                }
            }
            UnityCallAndroid.Call(CYRARIXAndroidFuncDefine.Login);
        }

        /// <summary>
        /// 注销成功,安卓回调
        /// </summary>
        public void LoginOutSuccess(string msg)
        {
            Debug.Log("SDK注销成功");
            // The stored account is cleared before the restart prompt, so a later LoginSuccess
            // would find an empty uid and not report a switch.
            Singleton<LoginDataManager>.instance.uid = "";
            Singleton<LoginDataManager>.instance.name = "";
            Singleton<LoginDataManager>.instance.ext = "";
            Singleton<HintManager>.instance.ShowHint("您已注销帐号，需要重启游戏", HintStyle.OK, () =>
            {
                UnityCallAndroid.Call(CYRARIXAndroidFuncDefine.RestartApplication);
            });
        }

        /// <summary>
        /// 支付成功,安卓回调
        /// </summary>
        public void PaySuccess(string msg)
        {
            Debug.Log("SDK支付成功:" + msg);
        }

        /// <summary>
        /// 检查SDK支持的方法返回
        /// </summary>
        public void CheckSupportFuncBack(string msg)
        {
            Debug.Log("SDK可使用的方法信息:" + msg);
        }

        /// <summary>
        /// 发送Post请求
        /// </summary>
        public void HttpPost(string httpUrl,Dictionary<string,string> post,System.Action<string> action)
        {
            // Each dictionary entry becomes one form field. post must not be null, since the
            // foreach enumerates it.
            PostItem postItem=new PostItem();
            postItem.url=httpUrl;
            postItem.form=new WWWForm();
            foreach (KeyValuePair<string,string> kv in post)
            {
                postItem.form.AddField(kv.Key,kv.Value);
            }
            postItem.action=action;
            StartCoroutine(POST(postItem));
        }
        /// <summary>
        /// 发送Post请求(协程)
        /// </summary>
        IEnumerator POST(PostItem item)
        {
            // yield return on the WWW object resumes once the request finishes. The callback gets
            // null on any error and the response body otherwise; a null callback is skipped.
            WWW www = new WWW(item.url,item.form);
            yield return www;
            if (www.error != null)
            {
                if (item.action != null)
                {
                    item.action(null);
                }
            }
            else
            {
                if (item.action != null)
                {
                    item.action(www.text);
                }
            }
        }
        /// <summary>
        /// 发送Get请求(协程)
        /// </summary>
        IEnumerator GET(string url)
        {
            WWW www = new WWW(url);
            yield return www;
        }
    }
    /// <summary>
    /// Post请求数据项
    /// </summary>
    public class PostItem
    {
        /// <summary>
        /// Carries one request from HttpPost to POST: the target URL, the form body and the
        /// callback.
        /// </summary>
        public string url;
        public WWWForm form;
        public System.Action<string> action;
    }
}
