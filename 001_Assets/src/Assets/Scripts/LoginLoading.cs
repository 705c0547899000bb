/*
 * Drives the startup loading sequence as static state. Start creates the network and CYRARIX
 * controller objects. When resources are not loaded from local Resources, it then chains
 * asynchronous loads in which each callback starts the next step: the optional login server list,
 * the version file, the asset version table, the style config and the default config. Every route
 * ends in LoadScene, which requests the scene prefabs and the map data. Each of those completions
 * calls OnLoadedCompleted, which checks GetProgress and fires the caller's callback once.
 * mPreLoadItem, mLoadingPrefabs and mProgress are shared between these steps and GetProgress,
 * which can also be polled for a 0 to 100 loading value.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using WELDAREX;

using Lib.Define;
using lib.exportConfig;
using NetworkModule;
using lib.singleton;
using Lib.Data;
using lib.config;
using Assets.Scripts.Scene;
using Scripts.CYRARIX;
using WELDAREX.UI;
using lib.resource;
using lib.utils;
using lib.callback;
using lib.view;

namespace Assets.Scripts
{
    /// <summary>
    /// 启动加载流程
    /// </summary>
    public class LoginLoading
    {
        /// <summary>
        /// Ids kept in mPreLoadItem; each is removed when its stage finishes, and together they
        /// make up the first 20% of progress. PRELOAD_MAINFEST covers the config chain before
        /// LoadScene, and PRELOAD_MAP covers the map data.
        /// </summary>
        private const int PRELOAD_MAINFEST = 0;
        private const int PRELOAD_MAP = 1;
        private static Callback mCallback = null;
        private static List<int> mPreLoadItem;
        /// <summary>
        /// Every prefab proxy requested through LoadPrefab. GetProgress weights their progress by
        /// total size, and OnLoadedCompleted waits for all of them to be done.
        /// </summary>
        private static List<PrefabProxy> mLoadingPrefabs = new List<PrefabProxy>();
        private static float mProgress = 0f;
        /// <summary>
        /// Denominator for the preload share of progress, set to the starting count of mPreLoadItem
        /// (2).
        /// </summary>
        private static int mAllLoadItem = 0;
        /// <summary>
        /// Set true once the map data callback has run; public so other code can check it.
        /// </summary>
        public static bool isMapDataLoaded = false;
        private static Transform mParent;

        #region 启动加载逻辑控制

        public static void Start(Callback _callback, Transform _parent)
        {
			InitScene ();
            mParent = _parent;

            // Both preload stages start out pending, so the preload share reads 0 until LoadScene
            // removes the first.
            mPreLoadItem = new List<int>();
            mPreLoadItem.Add(PRELOAD_MAINFEST);
            mPreLoadItem.Add(PRELOAD_MAP);
            mAllLoadItem = mPreLoadItem.Count;

            mCallback = _callback;

            // Loading from local Resources skips the server list, version and config chain and
            // goes straight to the scene.
            if (ResPath.LoadFromResource)
            {
                LoadScene();
            }
            else
            {
                // Startup loads are given an effectively unlimited retry count.
                ResLoader.MaxRetry = int.MaxValue;
                SetCDNPath();
                Debug.Log("SetCDNPathEnd");
                if (!GlobalDefine.IsLoadingServerConfig)//加载服务器列表
                {
                   Debug.Log ("LoadVersion2");
                    // With no server config to load, LoadVersion gets null and the login address
                    // in NetworkDefine stays as it was.
                    LoadVersion(null);
                }
                else
                {
                    Debug.Log ("LoadServerList");
                    LoadServerList();
                }


                Debug.Log("xxxxxxxxx");
            }
        }
		/// <summary>
		/// Creates two root GameObjects, one with NetworkObject and one with CYRARIXControler; it
		/// runs first in Start, before any load is requested.
		/// </summary>
		private static void InitScene ()
		{
			GameObject goNetworkObj = new GameObject ();
			goNetworkObj.name = "NetworkObj";
			goNetworkObj.AddComponent <NetworkObject > ();

			goNetworkObj = new GameObject ();
			goNetworkObj.name = "CYRARIXObj";
			goNetworkObj.AddComponent<CYRARIXControler> ();
		}

		#endregion

		#region 主程序加载

		/// <summary>
		/// 输出CDN路径
		/// </summary>
		private static void SetCDNPath()
        {
            Debug.Log("SetCDNPath");
            Debug.Log("Android::CDNPath=" + ResPath.CDNPath);
        }

        /// <summary>
        /// 加载服务器列表
        /// </summary>
        private static void LoadServerList()
        {
            // The callback is LoadVersion, so the server list result feeds straight into the
            // version step.
            string _serverCfgPath = "login_server_cfg";
            Debug.Log("加载服务器列表:" + _serverCfgPath);
            Singleton<LoaderManager>.instance.Load(_serverCfgPath, typeof(TextAsset),
                new Callback<ResLoader>(LoadVersion));
        }
        /// <summary>
        /// 加载资源管理配置
        /// </summary>
        /// <param name="_loader"></param>
        private static void LoadVersion(ResLoader _loader)
        {


            // A null loader (server list skipped) or empty text leaves the login address
            // unchanged; the version load below runs either way.
            if (_loader != null)
            {
                string text = _loader.GetWWWText();
                if (!string.IsNullOrEmpty(text))
                {
                    LoginServerList version = (LoginServerList) XmlHelper.Deserialize(text, typeof (LoginServerList));
                    if (version.servers.Count > 0)
                    {
                        // The clamp keeps the index valid even if Range returns its upper bound;
                        // for example, 3 servers always give an index of at most 2.
                        int serverIdx = RandomUtils.Range(0, version.servers.Count);
                        if (serverIdx >= version.servers.Count)
                        {
                            serverIdx = version.servers.Count - 1;
                        }
                        IpConfig serverCfg = version.servers[serverIdx];
                        NetworkDefine.LOGIN_SERVER_ADDR = serverCfg.ip;
                        NetworkDefine.LOGIN_SERVER_PORT = serverCfg.port;
                    }

                }
            }

            string _versionPath = "version";
            Debug.Log("加载版本号:" + _versionPath);
            // The version file's text is handed to LoadAssetBundleList.
            Singleton<LoaderManager>.instance.Load(_versionPath, typeof(TextAsset), new Callback<ResLoader>(LoadAssetBundleList));
        }

        /// <summary>
        /// 加载资源冗余
        /// </summary>
        /// <param name="_loader"></param>
        private static void LoadAssetBundleList(ResLoader _loader)
        {
			// The version text is split on '|' and only the first field is used, stored as
			// VersionDefine.ResourceXmlName before LoadAssetsVersion is started.
			string _version = _loader.GetWWWText();
            string[] ver = _version.Split('|');
            VersionDefine.ResourceXmlName = ver[0];
            Singleton<ResourceManager>.instance.LoadAssetsVersion(new Callback(LoadConifg));
        }


        /// <summary>
        /// 加载运行配置表
        /// </summary>
        private static void LoadConifg()
        {
            string _version = "cfg";
            // The 'cfg' path is resolved by ResourceManager after LoadAssetsVersion has called
            // back, so this step depends on the previous one finishing.
            var _newUrl = Singleton<ResourceManager>.instance.GetResourcePath(_version);
            Singleton<LoaderManager>.instance.Load(_newUrl, typeof (TextAsset), new Callback<ResLoader>(LoadNormalCfg));
        }

        private static void LoadNormalCfg(ResLoader _loader)
        {
            if (_loader != null)
            {
                Debug.Log("StyleCfg加载成功");
            }

            // SetStyleConfig receives the loader even when it is null; only the log line above
            // depends on success. The default 'cfg' is then read from the local default resource
            // path.
            Singleton<ResourceManager>.instance.SetStyleConfig(_loader);
            string _version = "cfg";
            var _defaultUrl = ResPath.GetLocalResourceDefaultPath(_version);
            Singleton<LoaderManager>.instance.Load(_defaultUrl, typeof(TextAsset), new Callback<ResLoader>(OnConfigLoaded));
        }

        private static void OnConfigLoaded(ResLoader _loader)
        {
            if (_loader != null)
            {
                Debug.Log("DefaultCfg加载成功");
            }

            // Last config step: both configs are set before LoadScene reads the UI config for the
            // login prefab.
            Singleton<ResourceManager>.instance.SetDefaultConfig(_loader);
            LoadScene();
        }
        #endregion
		#region 打戳加载启动相关资源


		private static void LoadScene()
        {
            // Config stage done: with 2 preload items, the preload share becomes (2 - 1) / 2 * 0.2
            // = 0.1.
            mPreLoadItem.Remove(PRELOAD_MAINFEST);

            // Seven prefabs and the map data are requested here; each callback ends with
            // OnLoadedCompleted, and only the completion that finds everything done fires the
            // start callback.
            LoadPrefab("UI/Game/Container3D", new Callback<ResourceProxy>(OnLoadContainer3D));

            LoadPrefab("UI/Game/GameCanvas1", new Callback<ResourceProxy>(OnLoadCanvas1));

            LoadPrefab("UI/Game/GameCanvas2", new Callback<ResourceProxy>(OnLoadCanvas2));

            LoadPrefab("UI/Game/Canvas", new Callback<ResourceProxy>(OnLoadCanvas));

            //Logic_Position
            LoadPrefab("UI/Game/Logic_Position", new Callback<ResourceProxy>(OnLoadCamera));

            LoadPrefab("UI/Game/EffectView", new Callback<ResourceProxy>(OnLoadEffectView));

            //加载登陆界面
            UIConfig conifg = Singleton<ConfigManager>.instance.GetConfigByKey<UIConfig>(ConfigIndex.UI, UIDefine.Login);
            // The login prefab path comes from the UI config loaded during the config chain.
            LoadPrefab(conifg.prefab, new Callback<ResourceProxy>(OnLoadLogin));

            //地图数据
            Singleton<MapDataMgr>.instance.LoadMapData("10003", OnLoadMapData);

        }

        /// <summary>
        /// Keeps the returned proxy so GetProgress can include its size and progress.
        /// </summary>
        private static void LoadPrefab(string _url, Callback<ResourceProxy> _callback)
        {
            mLoadingPrefabs.Add(Singleton<ResourceManager>.instance.GetResourceForPrefab(_url, _callback));
        }

        private static void OnLoadCamera(ResourceProxy _proxy)
        {
            // This object is not parented to mParent as the canvases are; it is only renamed and
            // its child 'Camera' switched to orthographic.
            GameObject _obj = _proxy.GetGameObject();
            _obj.name = "Logic_Position";
            Camera camera = _obj.transform.FindChild("Camera").GetComponent<Camera>();
            camera.orthographic = true;
            OnLoadedCompleted(); 

        }

        private static void OnLoadLogin(ResourceProxy _proxy)
        {
            OnLoadedCompleted();
        }

        private static void OnLoadMapData()
        {
            // Removing PRELOAD_MAP completes the 20% preload share.
            isMapDataLoaded = true;
            mPreLoadItem.Remove(PRELOAD_MAP);
            OnLoadedCompleted();
        }

        private static void OnLoadContainer3D(ResourceProxy _proxy)
        {
            GameObject _obj = _proxy.GetGameObject();
            _obj.name = "Container3D";
            AddObjToDriver(_obj);
            OnLoadedCompleted();
        }
        private static void OnLoadCanvas1(ResourceProxy _proxy)
        {
            GameObject _obj = _proxy.GetGameObject();
            _obj.name = "GameCanvas1";
            AddObjToDriver(_obj);

            Canvas canvas =_obj.GetComponent<Canvas>();
            if (canvas != null)
            {
                // Camera.main is read at the moment this callback runs, so the canvas gets
                // whatever it returns then.
                canvas.worldCamera = Camera.main;
            }
            OnLoadedCompleted();
        }
        private static void OnLoadCanvas2(ResourceProxy _proxy)
        {
            GameObject _obj = _proxy.GetGameObject();
            _obj.name = "GameCanvas2";
            AddObjToDriver(_obj);
            Canvas canvas = _obj.GetComponent<Canvas>();
            if (canvas != null)
            {
                canvas.worldCamera = Camera.main;
            }
            OnLoadedCompleted();
        }


        private static void OnLoadCanvas(ResourceProxy _proxy)
        {
            GameObject _obj = _proxy.GetGameObject();
            _obj.name = "Canvas";
            // The root canvas gets an XMNumberScrollDispatcher component before it is parented.
            _obj.AddComponent<XMNumberScrollDispatcher>();
            AddObjToDriver(_obj);
            OnLoadedCompleted();
        }

        private static void OnLoadEffectView(ResourceProxy _proxy)
        {
            GameObject _obj = _proxy.GetGameObject();
            _obj.name = "EffectView";
            AddObjToDriver(_obj);
            // Set after AddObjToDriver, which zeroes localPosition; reversing the two would leave
            // the view at the parent's origin.
            _obj.transform.localPosition = new Vector3(1000, 0, 0);
            OnLoadedCompleted();
        }

        private static void AddObjToDriver(GameObject _obj)
        {
            // SetParent keeps the world position by default, so local position and scale are reset
            // right after to sit exactly on the parent.
            _obj.transform.SetParent(mParent);
            _obj.transform.localPosition = Vector3.zero;
            _obj.transform.localScale = Vector3.one;
        }

		public static float GetProgress()
        {
            // -1 means Start has not run yet.
            if (mPreLoadItem == null)
            {
                return -1;
            }

            // 只有Preload阶段读取localProgress
            if (mLoadingPrefabs.Count == 0)
            {
                // Before any prefab is requested, only the preload share counts; for example, 0 of
                // 2 stages done gives 0.
                mProgress = (mAllLoadItem - mPreLoadItem.Count) / (float) mAllLoadItem * 0.2f;

            }
            else
            {
                int sizeTotal = 0;
                float sizeAdd = 0;
                for (int i = 0; i < mLoadingPrefabs.Count; i++)
                {
                    PrefabProxy prefabProxy = mLoadingPrefabs[i];
                    sizeTotal += prefabProxy.GetTotalSize();
                    sizeAdd += prefabProxy.GetTotalSize()* prefabProxy.GetProgress();
                }
                // Preload stages give up to 20% and prefabs up to 80%, weighted by size. Example:
                // map loaded (0.2) plus prefabs of sizes 300 and 100 at progress 1.0 and 0.5 give
                // (300 + 50) / 400 * 0.8 = 0.7, for a total of 0.9.
                mProgress = (mAllLoadItem - mPreLoadItem.Count)/(float) mAllLoadItem * 0.2f + sizeAdd/sizeTotal * 0.8f;

            }



            // Scales to percent and adds 0.01, so a fully loaded state reads 100.01 and passes the
            // strict > 100 test in OnLoadedCompleted.
            mProgress = mProgress*100 + 0.01f;
            return mProgress;
        }

        private static void OnLoadedCompleted()
        {
            // This GetProgress call also refreshes mProgress, which the check below reads;
            // removing the log call would leave that value stale.
            Debug.Log("OnCompleted:"+GetProgress());
            // A prefab's progress reaches 1 a frame before its callback has run, so the prefabs are
            // also checked to be done. mCallback is cleared so it runs only once.
            if ( mProgress > 100 && mLoadingPrefabs.TrueForAll(p => p.IsDone()) )
            {
                if ( mCallback != null )
                    mCallback();
                mCallback = null;


            }
        }
		#endregion
    }
}
