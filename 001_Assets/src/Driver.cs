/*
 * Acts as the scene's entry MonoBehaviour. Awake sets the debug and login-platform flags from
 * whether a debug GUI exists and from the page URL, then fixes the frame rate and finds the
 * loading canvas. Start adds a ResourceUpdate component; its callback removes the component and
 * runs LoginLoading. LoginLoading in turn calls Init, which runs once to bind render layers,
 * initialize the fight managers, register them with TickManager, show the login view and begin
 * login. Update first animates the loading percentage and does nothing else until the shown
 * progress reaches 100 and map data is loaded. After that it drives the per-frame managers in a
 * fixed order and watches number-key sequences that open the GM panel or toggle the debug GUI.
 */
using System.Collections.Generic;
using Assets.Lib.config;
using Assets.Lib.Event;
using Assets.Scripts;
using Assets.Scripts.UI;
using Assets.Scripts.Data;
using Assets.Scripts.Data.Record;
using Assets.Scripts.Game;
using Assets.Scripts.Scene;
using Assets.Scripts.UI.EffectView;
using Assets.Lib.Fight.Manager;
using Assets.Scripts.UI.Game;
using Assets.Scripts.UI.Game.AimPoint;
using Assets.Scripts.UI.Game.PlayerPoint;
using Assets.Scripts.UI.GM;
using Assets.Scripts.UI.Login;
using Assets.Scripts.UI.Match;
using Lib.Define;
using Lib.DebugUtils;
using Lib.Loader;
using Lib.Fight.Data;
using Lib.Fight.Manager;
using lib.Manager;
using Lib.netProgress;
using NetworkModule;
using lib.callback;
using lib.resource;
using lib.singleton;
using lib.utils;
using lib.view;
using UnityEngine;
using UnityEngine.UI;
using Scripts.CYRARIX;

public class Driver : MonoBehaviour
{
    //是否链接服务器
    public const bool ConnectServer = true;

    //是否在播放录像
    public const bool PlayRecord = false;

    //是否拥有保护罩
    public const bool HasProtectShield = true;

    /// <summary>
    /// Debug GUI object, either found in the scene at startup or built by InitDebugTool; Awake,
    /// SetCDNPath and the debug key sequence all switch its active state.
    /// </summary>
    private GameObject mDebugUI;

    //加载界面
    private GameObject mLoadingCanvas;
    private Text mLoadProgress;
    /// <summary>
    /// mProgress is the target percentage read from LoginLoading; mCurProgress is the shown value,
    /// which chases the target over time in UpdateLoadingProgress.
    /// </summary>
    private float mProgress;
    private float mCurProgress;

    //是否初始化完成
    private static bool mHasInit;

    public int mImgIndex = 0;

    /// <summary>
    /// Seconds since the last number key press; once it passes 2 the recorded key history is
    /// cleared.
    /// </summary>
    private float mRemoveTime;

    public static bool IsBox
    {
        get { return mIsBox; }
        // The login view is refreshed only after Init, because UIManager is set up there; before
        // that only the backing field changes.
        set
        {
            mIsBox = value;
            if (mHasInit)
            {
                Debug.Log("Refresh_LoginUI");
                UIManager.instance.UpdateUI(UIID.LoginView);
            }
        }
    }

    private static bool mIsBox = false;
    
    void Awake()
    {
        mDebugUI = GameObject.Find("DebugTool/KGFDebugGUI");
        if (mDebugUI != null)
        {
            // With the debug GUI present, the page URL decides the flags: an empty URL, or one
            // containing the checked CDN host substring, turns debug and login platform off. Any
            // other URL turns both on, and one that also contains a specific host address turns
            // server config loading off.
            if (!string.IsNullOrEmpty(Application.absoluteURL))
            {
                if (Application.absoluteURL.IndexOf("cdn-res.example", System.StringComparison.Ordinal) == -1)
                {
                    if (Application.absoluteURL.IndexOf("172.16.10.124", System.StringComparison.Ordinal) != -1)
                    {
                        GlobalDefine.IsLoadingServerConfig = false;
                    }
                    GlobalDefine.IsDebug = true;
                    GlobalDefine.IsLoginPlatform = true;
                }
                else
                {
                    GlobalDefine.IsDebug = false;
                    GlobalDefine.IsLoginPlatform = false;
                }
            }
            else
            {
                GlobalDefine.IsDebug = false;
                GlobalDefine.IsLoginPlatform = false;
            }
        }
        else
        {
            // With no debug GUI in the scene, one is built but debug stays off, so the step below
            // hides it until the key sequence toggles it.
            InitDebugTool();
            GlobalDefine.IsDebug = false;
        }

        if (mDebugUI != null)
        {
            mDebugUI.SetActive(GlobalDefine.IsDebug);
        }

        TimeUtils.Init();
        DebugUtils.Init();
        
        Application.targetFrameRate = 60;
        Application.runInBackground = true;
        Loom.Current = Game.GetInstance<Loom>();
        // FindChild returns null for a missing child and the member access after it then throws,
        // so this object must have a LoadingCanvas child with a Text child.
        mLoadingCanvas = transform.FindChild("LoadingCanvas").gameObject;
        mLoadProgress = mLoadingCanvas.transform.FindChild("Text").GetComponent<Text>();
    }

    /// <summary>
    /// Builds a DebugTool root with three children that carry the debug, debug-file and debug-GUI
    /// components, and gives the GUI logger a solid-color texture for each icon, made by
    /// TextureUtils.
    /// </summary>
    void InitDebugTool()
    {
        GameObject tDebugTool = new GameObject();
        tDebugTool.name = "DebugTool";

        GameObject tKGFDebug = new GameObject();
        tKGFDebug.name = "KGFDebug";
        tKGFDebug.transform.SetParent(tDebugTool.transform);
        tKGFDebug.AddComponent(typeof(KGFDebug));

        GameObject tKGFDebugFile = new GameObject();
        tKGFDebugFile.name = "GameObject";
        tKGFDebugFile.transform.SetParent(tDebugTool.transform);
        tKGFDebugFile.AddComponent(typeof(KGFDebugFile));
        

        mDebugUI = new GameObject();
        mDebugUI.name = "KGFDebugGUI";
        mDebugUI.transform.SetParent(tDebugTool.transform);
        KGFDebugGUI tKGFDebugGUI = (KGFDebugGUI)mDebugUI.AddComponent(typeof(KGFDebugGUI));
        tKGFDebugGUI.itsDataModuleGUILogger.itsIconDebug = TextureUtils.GetTextureByColor(new Color(1f,1,1));
        tKGFDebugGUI.itsDataModuleGUILogger.itsIconInfo = TextureUtils.GetTextureByColor(new Color(0f, 1f, 0f));
        tKGFDebugGUI.itsDataModuleGUILogger.itsIconWarning = TextureUtils.GetTextureByColor(new Color(1, 1, 0f));
        tKGFDebugGUI.itsDataModuleGUILogger.itsIconError = TextureUtils.GetTextureByColor(new Color(1, 0f, 0f));
        tKGFDebugGUI.itsDataModuleGUILogger.itsIconFatal = TextureUtils.GetTextureByColor(new Color(0, 0f, 1));
        tKGFDebugGUI.itsDataModuleGUILogger.itsIconHelp = TextureUtils.GetTextureByColor(new Color(0, 1, 1));
        tKGFDebugGUI.itsDataModuleGUILogger.itsIconLeft = TextureUtils.GetTextureByColor(new Color(1, 0, 0));
        tKGFDebugGUI.itsDataModuleGUILogger.itsIconRight = TextureUtils.GetTextureByColor(new Color(0, 0, 1));
    }

    /// <summary>
    /// Stores the CDN base path, then shows the debug GUI only when the URL lacks the same CDN host
    /// substring that Awake checks.
    /// </summary>
    public void SetCDNPath(string _url)
    {
        ResPath.CDNPath = _url;
        if (_url.IndexOf("cdn-res.example", System.StringComparison.Ordinal) == -1)
        {
            GlobalDefine.IsLoginPlatform = true;
        }
        else
        {
            GlobalDefine.IsLoginPlatform = false;
        }
        if (mDebugUI != null)
        {
            mDebugUI.SetActive(GlobalDefine.IsLoginPlatform);
        }
        GlobalDefine.IsLoginPlatform = true;
    }

    public void SetStyle(int _id)
    {
    }

    void OnApplicationFocus(bool _hasFocus)
    {
    }

    void Start()
    {
        ResPath.LoadFromResource = false;
        Debug.Log("LoginLoading.Start");
        if (ResPath.LoadFromResource)
        {
            LoginLoading.Start(new Callback(Init), transform);
        }
        else
        {
            // Resources are updated first; ResourceUpdate writes its progress into the loading
            // text and calls OnLoadAllResource when it finishes.
            ResourceUpdate component = gameObject.AddComponent<ResourceUpdate>();
            component.SetCallBack(new Callback(OnLoadAllResource));
            component.SetProgressText(mLoadProgress);
        }
        
    }

    private void OnLoadAllResource()
    {
        ResourceUpdate component = gameObject.GetComponent<ResourceUpdate>();
        if (component != null)
        {
            // The updater is destroyed so it does not stay on the Driver object; LoginLoading then
            // calls Init when it is done.
            Destroy(component);
        }
        LoginLoading.Start(new Callback(Init), transform);
    }


    /// <summary>
    /// Called by LoginLoading when loading completes; the static flag makes any second call return
    /// at once.
    /// </summary>
    void Init()
    {
        if (mHasInit)
        {
            return;
        }
        Debug.LogError("加载成功！");
        mHasInit = true;
        TimeUtils.GetStartTime("Driver.Init");
        CYRARIXMgr.instance.Init();
        // Each layer is bound to a fixed child path under this object, so all eight children must
        // exist or the .gameObject access throws.
        LayerManager.instance.InitLayer(Layer.Map, transform.FindChild("GameCanvas1/Map").gameObject);
        LayerManager.instance.InitLayer(Layer.MapItem, transform.FindChild("GameCanvas1/MapItem").gameObject);
        LayerManager.instance.InitLayer(Layer.ItemUnderPlayer, transform.FindChild("GameCanvas1/ItemUnderPlayer").gameObject);
        LayerManager.instance.InitLayer(Layer.ItemOnPlayer, transform.FindChild("GameCanvas2/ItemOnPlayer").gameObject);
        LayerManager.instance.InitLayer(Layer.MapItemOn, transform.FindChild("GameCanvas2/MapItemOn").gameObject);
        LayerManager.instance.InitLayer(Layer.UIOnPlayer, transform.FindChild("GameCanvas2/UI").gameObject);
        LayerManager.instance.InitLayer(Layer.Container3D, transform.FindChild("Container3D").gameObject);
        LayerManager.instance.InitLayer(Layer.UI, transform.FindChild("Canvas").gameObject);


        EffectViewManager.instance.Init(transform.FindChild("EffectView").gameObject);
        EnemyTreeManager.instance.Init();
        PlayerManager playerManager = PlayerManager.instance;
        MoveManager moveManager = MoveManager.instance;
        TickManager tickManager = TickManager.instance;
        BulletManager bulletManager = BulletManager.instance;
        ActionManager actionManager = ActionManager.instance;
        EffectManager effectManager = EffectManager.instance;
        EnemyManager enemyManager = EnemyManager.instance;
        // ActionMsgControl and the enemy, player, bullet and effect managers are initialized
        // before they are added to the tick list.
        ActionMsgControl.instance.Init();
        enemyManager.Init();
        playerManager.Init();
        bulletManager.Init();
        effectManager.Init();
        Lib.AfterEffect.AfterEffectManager.instance.Init();

        // TickManager gets direct references to the move manager and the enemy tree manager, then
        // ten tickables are registered, starting with the move manager.
        tickManager.mMoveMgr = moveManager;
        tickManager.mTreeManager = EnemyTreeManager.instance;
        tickManager.AddTick(moveManager);
        tickManager.AddTick(enemyManager);
        tickManager.AddTick(playerManager);
        tickManager.AddTick(bulletManager);
        tickManager.AddTick(actionManager);
        tickManager.AddTick(effectManager);
        tickManager.AddTick(MapManager.instance);
        tickManager.AddTick(ActionMsgControl.instance);
        tickManager.AddTick(CheckNetWorkManager.instance);
        tickManager.AddTick(ReliveAnimationManager.instance);

        RecordEventManager.instance.Init();
        FightLog.CreateLog();
        GameLogic.instance.Init();
        // UIManager is given the same Canvas that was bound as the UI layer, and the login view is
        // shown before login starts.
        UIManager.instance.Init(transform.FindChild("Canvas").gameObject);
        UIManager.instance.ShowMainUI(UIID.LoginView);
        // On the BEYOND platform, LoginDataManager starts a guest login after a 0.1 second delay;
        // on other platforms CYRARIXMgr handles login.
        if (LoginDataManager.instance.platformType == PlatformType.BEYOND)
        {
            Debug.LogError("游客登录");
            DelayerManager.instance.AddDelayer(0.1f, new Callback(LoginDataManager.instance.StartLogin), 1);
        }
        else
        {
            CYRARIXMgr.instance.Login();
        }
        ForbiddenWord.ReadConfig();
        // keep this function at the end
        TimeUtils.PrintDeltaTime("Driver.Init");
    }

    void OnGUI()
    {
    }

    /// <summary>
    /// 更新loading的进度
    /// </summary>
    void UpdateLoadingProgress()
    {
        // Runs only while the loading canvas is active; a negative value from LoginLoading leaves
        // everything unchanged.
        if (mLoadingCanvas.activeSelf)
        {
            mProgress = LoginLoading.GetProgress();
            if (mProgress < 0)
            {
                return;
            }

            // The shown value moves at 80 percent per second while it is behind the target and at
            // 1 per second otherwise. For example, with a target of 100 it climbs from 0 to 100 in
            // 1.25 s, then takes about another second to pass 101.
            if (mCurProgress < mProgress)
            {
                mCurProgress += Time.deltaTime * 80;
            }
            else
            {
                mCurProgress += Time.deltaTime * 1;
            }
            // Before Init the display is held at 99, and Update's gate needs 100, so the frame
            // loop cannot start until Init has run.
            if (mHasInit == false && mCurProgress > 99)
            {
                mCurProgress = 99;
            }
            // The canvas is hidden once the shown value exceeds 101 with the target at 100 or
            // more; until then the text is clamped to 100.
            if (mCurProgress > 101 && mProgress >= 100)
            {
                mLoadingCanvas.SetActive(false);
            }
            else
            {
                int tInt = (int)mCurProgress;
                if (tInt > 100)
                {
                    tInt = 100;
                }
                mLoadProgress.text = "Loading  " + tInt + "%";
            }
        }
    }

    private int curStar = 6;
    /// <summary>
    /// Recent number-key indices, oldest first and never more than ten, compared each frame against
    /// the two fixed ten-entry sequences below.
    /// </summary>
    private static List<int> mLastInputNum = new List<int>();
    private static List<int> mGM = new List<int>() { 5, 2, 1, 4, 3, 9, 9, 1, 1, 0 };
    private static List<int> mDebug = new List<int>() { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };

    void Update()
    {
        UpdateLoadingProgress();
        // Until the loading display reaches 100 and LoginLoading reports the map data loaded, no
        // game manager is updated.
        if (mCurProgress < 100 || !LoginLoading.isMapDataLoaded)
        {
            return;
        }

        DateTimeUtils.Update();
        // The time from here to the ProfilerTime assignment below is stored as GameDriverTime.
        TimeUtils.GetStartTime(ProfilerTime.GameDriver);
        GameLogic.instance.Update();


        GameServerPing.instance.Update();

        DelayerManager.instance.Update();

        ResponseCheck.instance.Update();

        CameraController.instance.UpdateCamera();
        GameInputManager.instance.UpdateMainPlayerPosition();
        // Input is read only while a game is running; the camera and main player position update
        // every frame.
        if (GameControl.instance.isGameStart)
        {
            GameInputManager.instance.CheckInput();
        }

        GameLogic.instance.RunNatureFame();

        AimPointManager.instance.OnDisplayFrame();
        PlayerPointManager.instance.Update();
        NetWorkProgressMgr.instance.Update();
        Lib.AfterEffect.AfterEffectManager.instance.Update();
        Assets.Scripts.MyInput.MyInput.instance.Update();
        EffectViewManager.instance.Update();
        ProfilerTime.GameDriverTime = TimeUtils.GetDeltaTime(ProfilerTime.GameDriver);
        // Each pressed NumKey appends its index and resets the idle timer; past ten entries the
        // oldest is dropped, so the list keeps a sliding window of the last ten presses.
        for (int i = 0; i < GameInputManager.NumKey.Count; i++)
        {
            if (Input.GetKeyDown(GameInputManager.NumKey[i]))
            {
                mRemoveTime = 0;
                mLastInputNum.Add(i);
                if (mLastInputNum.Count > 10)
                {
                    mLastInputNum.RemoveAt(0);
                }
            }
        }
        // Matches only when all ten recorded entries equal mGM in order, so fewer than ten entries
        // never match. The history is cleared on a match, so the panel opens once per completed
        // entry.
        bool tHasGM = true;
        for (int i = 0; i < mGM.Count; i++)
        {
            if (mLastInputNum.Count <= i || mLastInputNum[i] != mGM[i])
            {
                tHasGM = false;
                break;
            }
        }
        if (tHasGM)
        {
            mLastInputNum.Clear();
            GMManager.instance.ShowGM();
        }
        // The same check against mDebug, which is ten presses of the key at index 1, toggles the
        // debug GUI.
        bool tHasDebug = true;
        for (int i = 0; i < mDebug.Count; i++)
        {
            if (mLastInputNum.Count <= i || mLastInputNum[i] != mDebug[i])
            {
                tHasDebug = false;
                break;
            }
        }
        if (tHasDebug)
        {
            mLastInputNum.Clear();
            if (mDebugUI != null)
            {
                mDebugUI.SetActive(!mDebugUI.activeSelf);
            }
        }
        // Two seconds without a number key clears the history, so a sequence has to be typed
        // without long pauses.
        mRemoveTime += Time.deltaTime;
        if (mRemoveTime > 2)
        {
            mLastInputNum.Clear();
        }
    }
}
