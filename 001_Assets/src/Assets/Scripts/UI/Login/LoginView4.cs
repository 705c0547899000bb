/*
 * Login screen where the match progress steps become visible. LoginView4 looks up its widgets once
 * in InitGameObject, hands UpdateAll to AddUpdate, and on each RealDisplay picks the start page
 * (curPage 0) or the player info page (curPage 1). On page 0, UpdateLogin derives a UIState from
 * LoginDataManager's login flags and from MatchDataManager's matching flag and current step. That
 * state decides which panel shows, what the single login button does, and which animation and text
 * UpdateText drives using Time.deltaTime. MatchDataManager asks UIManager to update the Login UI
 * after every step change. PlayerInfoItem shows the level and four weapon skills, and XMPlayerItem
 * shows one player's name.
 */
using Assets.Lib.Fight.Manager;
using Assets.Lib.netProgress;
using Assets.Scripts.Data;
using Assets.Scripts.UI.Game;
using Assets.Scripts.UI.GM;
using Assets.Scripts.UI.Match;
using Assets.Scripts.UI.Login;
using Assets.Scripts.UI.Login.LoginProgress;
using Assets.Scripts.UI.RoleData;
using Assets.Scripts.UI.Rank;
using Assets.Scripts.UI.Shop;
using Lib.Define;
using lib.callback;
using lib.singleton;
using lib.utils;
using NetworkModule;
using Scripts.CYRARIX;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using WELDAREX.UI.Component.Data;

namespace Assets.Scripts.UI.Login
{
    public class LoginView4 : AbsMainUI
    {
        /// <summary>
        /// Root BgFrame holding the login button, the start panel and the small loading panel;
        /// ShowLoading hides it as a whole.
        /// </summary>
        GameObject mFrame;

        InputField mPlayerName;

        Text mVersion;

        Button mBtnReset;

        Button mBtnLogin;

        Button mBtnSetting;

        GameObject mObjStart;

        /// <summary>
        /// Loading panel inside mFrame; ShowStartLogin shows it, and its text and bar are driven in
        /// the StartLogin and Login states.
        /// </summary>
        GameObject mObjLoading;

        GameObject mShowRank;

        /// <summary>
        /// Large loading panel outside mFrame, shown for every state except LoginSuccess and
        /// StartLogin, with its own bar, progress text, rotating tip and a back button that shares
        /// OnClickLoginBtn.
        /// </summary>
        GameObject mObjMatchLoading;


        TournamentItem mItem;

        Text mText;

        Button mBackBtn;

        Button mMatchBackBtn;

        Image mImageProgress;

        Image mImageProgress2;


        Text mLoadingHint;

        Text mLoadingConent;

        Text mProgressText;

        Button mBtnTournament;

        Button mBtnShowRank;

        Button mBtnChangeAccount;

        Button mService;

        Button mBtnPlayerCenter;

        PlayerLevelItem mLevelItem;

        PlayerInfoItem mPlayerInfo;

        Button mBtnShop;

        Button mAddExp;
        Button mAddMoney;

        /// <summary>
        /// Recomputed by UpdateLogin on each page-0 display, and read by UpdateText on each update
        /// and by OnClickLoginBtn on clicks. Until the first UpdateLogin it holds the default 0,
        /// which no member names, so neither switch matches it.
        /// </summary>
        UIState mCurState;

        /// <summary>
        /// Values run from Login = 1 to SendRank = 7, with StartLogin set apart at 8 and no member
        /// at 0; the code here compares members only, never their numbers.
        /// </summary>
        enum UIState
        {
            StartLogin = 8,
            Login = 1,
            LoginSuccess,
            WaiteMatch,
            Matching,
            MatchSuccess,
            SendMachMsg,
            SendRank,
        }

        /// <summary>
        /// Binds the view to the UIDefine.Login id, the same id that MatchDataManager and
        /// PlayerInfoItem pass to UIManager.UpdateUI.
        /// </summary>
        public LoginView4()
            : base(UIDefine.Login)
        {
            
        }

        public LoginView4(GameObject _obj) : base(_obj)
        {

        }

        protected override void InitGameObject()
        {
            // Every lookup below uses a fixed child path; if a child is missing, FindChild returns
            // null and the next member access throws.
            var frame = m_obj.transform.FindChild("BgFrame");
            mFrame = frame.gameObject;
            mAddExp = mFrame.transform.FindChild("AddExp").GetComponent<Button>();
            mAddMoney = mFrame.transform.FindChild("AddMoney").GetComponent<Button>();
            // The two grant buttons are wired to GMManager only in inner builds; elsewhere they
            // are hidden and get no listener.
            if (GlobalDefine.isInner == false)
            {
                mAddExp.gameObject.SetActive(false);
                mAddMoney.gameObject.SetActive(false);
            }
            else
            {
                mAddExp.onClick.AddListener(Singleton<GMManager>.instance.AddExp);
                mAddMoney.onClick.AddListener(Singleton<GMManager>.instance.AddMoney);
            }
            mBtnLogin = frame.FindChild("BtnLogin").GetComponent<Button>();

            mBtnSetting = frame.FindChild("BtnSetting").GetComponent<Button>();

            mVersion = m_obj.transform.FindChild("Version").GetComponent<Text>();

            mObjLoading = frame.FindChild("LoadingObj").gameObject;
            mLoadingConent = mObjLoading.transform.FindChild("Progress/Content").GetComponent<Text>();
            mImageProgress = mObjLoading.transform.FindChild("Progress/LoadingBar").GetComponent<Image>();

       
            // This LoadingObj is a direct child of the root and separate from the one inside
            // BgFrame found above, so it stays visible when ShowLoading hides the frame.
            mObjMatchLoading = m_obj.transform.FindChild("LoadingObj").gameObject;
            mImageProgress2 = mObjMatchLoading.transform.FindChild("Progress/LoadingBar").GetComponent<Image>();
            mProgressText = mObjMatchLoading.transform.FindChild("Progress/Content").GetComponent<Text>();
            mLoadingHint = mObjMatchLoading.transform.FindChild("Hint").GetComponent<Text>();
            mMatchBackBtn = mObjMatchLoading.transform.FindChild("BackBtn").GetComponent<Button>();

            mObjStart = frame.FindChild("StartObj").gameObject;
            mPlayerName = mObjStart.transform.FindChild("NameObj/PlayerName/Input").GetComponent<InputField>();
            // The input accepts at most 6 characters; its text later goes to
            // MatchProgressChangePlayerName.
            mPlayerName.characterLimit = 6;

            mBtnReset = mObjStart.transform.FindChild("NameObj/BtnReset").GetComponent<Button>();

            mLevelItem = new PlayerLevelItem(mObjStart.transform.FindChild("BtnMyInfo/PlayerLevelItem").gameObject);

            mBtnTournament = mObjStart.transform.FindChild("BtnMyInfo").GetComponent<Button>();
            mBtnShowRank = mObjStart.transform.FindChild("BtnRank").GetComponent<Button>();

            mBtnShop = m_obj.transform.FindChild("BtnShop").GetComponent<Button>();
            // A closed shop also hides the grant buttons, even in inner builds where their
            // listeners were already added.
            if (GlobalDefine.OpenShop == false)
            {
                mBtnShop.gameObject.SetActive(false);
                mAddExp.gameObject.SetActive(false);
                mAddMoney.gameObject.SetActive(false);
            }
            mBtnShop.onClick.AddListener(OnClickShop);

            mShowRank = m_obj.transform.FindChild("RankInfo").gameObject;

            mItem = new TournamentItem(mShowRank.transform.FindChild("Bg/LevelItem").gameObject);

            mText = mShowRank.transform.FindChild("Bg/Progress/Content").GetComponent<Text>();

            mBackBtn = mShowRank.transform.FindChild("BtnBack").GetComponent<Button>();
            

            mBtnChangeAccount = m_obj.transform.FindChild("BtnChangeAccount").GetComponent<Button>();
            mService = m_obj.transform.FindChild("BtnService").GetComponent<Button>();
            mBtnPlayerCenter = m_obj.transform.FindChild("BtnPlayerCenter").GetComponent<Button>();

            mPlayerInfo = new PlayerInfoItem(m_obj.transform.FindChild("PlayerInfo").gameObject);

            mBtnReset.onClick.AddListener(OnResetName);
            mBtnLogin.onClick.AddListener(OnClickLoginBtn);
            // The match panel's back button reuses the login handler, which stops the search in
            // the Matching state.
            mMatchBackBtn.onClick.AddListener(OnClickLoginBtn);

            mBtnPlayerCenter.onClick.AddListener(OnPlayerCenter);

            mBackBtn.onClick.AddListener(OnRankBack);
            mBtnTournament.onClick.AddListener(OnClickLogo);

            mBtnShowRank.onClick.AddListener(OnClickShowRank);  

            mBtnSetting.onClick.AddListener(OnClickSetting);
            mBtnChangeAccount.onClick.AddListener(OnChangeAccount);
            mService.onClick.AddListener(OnShowService);

            // UpdateAll is handed to the base class through AddUpdate and animates whatever
            // mCurState currently holds.
            AddUpdate(UpdateAll);
        }

        /// <summary>
        /// LoginDataManager resets its account state first, then CYRARIXMgr is asked to switch
        /// users.
        /// </summary>
        void OnChangeAccount()
        {
            Singleton<LoginDataManager>.instance.ChangeAccount();
            CYRARIXMgr.instance.SwitchUser();            
        }

        void OnShowService()
        {
            CYRARIXMgr.instance.SpecialApiShowOCS();
        }

        void OnPlayerCenter()
        {
            CYRARIXMgr.instance.ShowUserCenter(true);
        }

        void OnResetName()
        {
            mPlayerName.text = NameUtils.RandomOneName();
        }

        /// <summary>
        /// Switches to page 1, the player info page; curPage is kept in LoginDataManager rather
        /// than in this view, and RealDisplay reads it back.
        /// </summary>
        void OnClickLogo()
        {
            Singleton<LoginDataManager>.instance.curPage = 1;
            Display();
        }

        void OnClickShowRank()
        {
            Singleton<HintManager>.instance.ShowHint("排行榜正在制作中，敬请期待！", HintStyle.OK);
        }

        void OnClickSetting()
        {
            Singleton<HintManager>.instance.ShowHint("设置功能正在制作中，敬请期待！", HintStyle.OK);
        }

        /// <summary>
        /// Returns to page 0, like PlayerInfoItem's back button, but redraws through Display
        /// directly.
        /// </summary>
        void OnRankBack()
        {
            Singleton<LoginDataManager>.instance.curPage = 0;
            Display();
        }


        void OnClickShop()
        {
            Singleton<ShopDataManager>.instance.OpenPanel();
        }

        /// <summary>
        /// The one button's meaning follows mCurState. StartLogin starts the CYRARIXMgr login,
        /// LoginSuccess starts the match chain with the typed name, and Matching stops the search.
        /// Every other state only redisplays. Display runs after each case, so panels follow any
        /// state change that happened during the call.
        /// </summary>
        void OnClickLoginBtn()
        {
            switch (mCurState)
            {
                case UIState.StartLogin:
                    CYRARIXMgr.instance.Login();
                    break;
                case UIState.LoginSuccess:
                    // The typed text may be empty; MatchProgressChangePlayerName then falls back
                    // to LoginDataManager.playerName.
                    Singleton<MatchDataManager>.instance.StartProgress(new MatchProgressChangePlayerName(mPlayerName.text));
                    break;
                case UIState.Matching:
                    OnStopMatch();
                    break;
            }
            Display();
        }

        void OnStopMatch()
        {
            Singleton<MatchDataManager>.instance.StopMatch();
        }

        protected override void RealDisplay()
        {
            base.RealDisplay();
            // Driver.IsBox alone decides whether the account, service and player center buttons
            // are shown.
            if (Driver.IsBox)
            {
                mBtnChangeAccount.gameObject.SetActive(true);
                mService.gameObject.SetActive(true);
                mBtnPlayerCenter.gameObject.SetActive(true);
            }
            else
            {
                mBtnChangeAccount.gameObject.SetActive(false);
                mService.gameObject.SetActive(false);
                mBtnPlayerCenter.gameObject.SetActive(false);
            }

            mVersion.text = "Ver1.8.2 ";
            // A curPage other than 0 or 1 leaves both pages as they were; only the level bar below
            // is refreshed.
            switch (Singleton<LoginDataManager>.instance.curPage)
            {
                
                case 0:
                    mShowRank.gameObject.SetActive(false);                    
                    mBtnLogin.gameObject.SetActive(true);
                    mPlayerInfo.Hide();
                    UpdateLogin();
                    break;
                case 1:
                    mPlayerInfo.Show();
                    mShowRank.gameObject.SetActive(false);
                    mObjLoading.gameObject.SetActive(false);
                    mObjStart.gameObject.SetActive(false);
                    mBtnLogin.gameObject.SetActive(false);
                    UpdateRank();
                    break;
            }
            mLevelItem.SetExp(Singleton<PlayerDataManager>.instance.selfData.Exp);
        }

        /// <summary>
        /// Fills page 1 from the player's tournament data; the description is read through its cfg
        /// entry, so both tournament and cfg must be set.
        /// </summary>
        void UpdateRank()
        {
            mItem.SetData(Singleton<PlayerDataManager>.instance.selfData.tournament);

            mText.text = Singleton<PlayerDataManager>.instance.selfData.tournament.cfg.desc;
        }

        /// <summary>
        /// When logged in, the checks run in priority order. An active search comes first, then the
        /// start-match step, then the wait-start step, then no step at all (ready to match), then
        /// the send-rank step. Any other step, such as connecting or combat init, counts as
        /// WaiteMatch. For example, isMatching true with MatchProgressWaiteStart current gives
        /// Matching, not MatchSuccess.
        /// </summary>
        void UpdateLogin()
        {
            if (Singleton<LoginDataManager>.instance.isLogin)
            {
                if (Singleton<MatchDataManager>.instance.isMatching)
                    mCurState = UIState.Matching;
                else if(Singleton<MatchDataManager>.instance.curProgress is MatchProgressStartMatch)
                    mCurState = UIState.SendMachMsg;
                else if(Singleton<MatchDataManager>.instance.curProgress is MatchProgressWaiteStart)
                    mCurState = UIState.MatchSuccess;
                else if (Singleton<MatchDataManager>.instance.curProgress == null)
                    mCurState = UIState.LoginSuccess;
                else if (Singleton<MatchDataManager>.instance.curProgress is MatchProgressSendRank)
                    mCurState = UIState.SendRank;
                else
                    mCurState = UIState.WaiteMatch;
            }
            else if(Singleton<LoginDataManager>.instance.isStartLogin)
            {
                // Login has started but not finished; isLogin is tested first, so a finished login
                // overrides this flag.
                mCurState = UIState.StartLogin;
            } 
            else
                mCurState = UIState.Login;
            // Only LoginSuccess shows the name and start panel, and only StartLogin shows the
            // small loading panel; every other state, Login included, switches to the large match
            // loading panel.
            switch (mCurState)
            {
                case UIState.LoginSuccess:
                    ShowStart();
                    break;
                case UIState.StartLogin:
                    ShowStartLogin();
                    break;
                default:
                    ShowLoading();
                    break;
            }

            mLevelItem.SetExp(Singleton<PlayerDataManager>.instance.selfData.Exp);
            // One update runs at once, so the texts match the new state before the next scheduled
            // update.
            UpdateAll();
        }

        void ShowStartLogin()
        {
            mFrame.SetActive(true);
            mObjStart.SetActive(false);
            mObjLoading.SetActive(true);
            mObjMatchLoading.SetActive(false);
        }
 
        void ShowStart()
        {
            mFrame.SetActive(true);
            mObjStart.gameObject.SetActive(true);
            mObjLoading.gameObject.SetActive(false);
            mObjMatchLoading.SetActive(false);
            // An empty name field is filled from LoginDataManager.playerName, while a name already
            // typed is kept across redisplays.
            if (string.IsNullOrEmpty(mPlayerName.text))
            {
                mPlayerName.text = Singleton<LoginDataManager>.instance.playerName;
            }
        }

        /// <summary>
        /// Only the two roots are toggled; the panels inside mFrame keep their own active state and
        /// are hidden along with it.
        /// </summary>
        void ShowLoading()
        {
            mFrame.SetActive(false);
            mObjMatchLoading.SetActive(true);
        }

        void UpdateAll()
        {
            UpdateText();
        }

        /// <summary>
        /// shiningCount is a countdown shared by both bar rotations and kept in the range 0 to 1.5.
        /// tipTime counts down to the next tip and starts at 0, so the first TipChange call shows a
        /// tip at once.
        /// </summary>
        float shiningCount = 0;
        float tipTime = 0;

        /// <summary>
        /// LoginSuccess and the default 0 have no case, so nothing animates while the start panel
        /// is shown; StartLogin sets its text but turns no bar.
        /// </summary>
        void UpdateText()
        { 
            switch (mCurState)
            {
                case UIState.StartLogin:
                    mLoadingConent.text = "登陆中...";
                    break; 
                case UIState.Login:
                    CircleChange1();
                    mLoadingConent.text = GameTextUtils.GetGameText(1) + "...";
                    break;
                case UIState.SendMachMsg:
                    CircleChange();
                    TipChange();
                    mProgressText.text = GameTextUtils.GetGameText(2);
                    break;
                case UIState.Matching:
                    CircleChange();
                    TipChange();
                    ShowMatchTime();
                    break;
                case UIState.WaiteMatch:
                    CircleChange();
                    TipChange();
                    mProgressText.text = GameTextUtils.GetGameText(3);
                    break;
                case UIState.MatchSuccess:
                    CircleChange();
                    TipChange();
                    mProgressText.text = GameTextUtils.GetGameText(4);
                    break;
                case UIState.SendRank:
                    CircleChange();
                    TipChange();
                    mProgressText.text = GameTextUtils.GetGameText(5);
                    break;
            }
        }

        /// <summary>
        /// Maps the countdown to an angle: a count of 1.5 gives 360 degrees and 0.75 gives 180, so
        /// the bar makes one turn every 1.5 seconds. Since only one of the two rotation methods
        /// runs per update, the shared count drives whichever bar is active.
        /// </summary>
        void CircleChange()
        {
            shiningCount -= Time.deltaTime;
            if (shiningCount < 0)
            {
                shiningCount += 1.5f;
            }
            mImageProgress2.transform.localEulerAngles = new Vector3(0, 0, shiningCount * 360 / 1.5f);
        }

        /// <summary>
        /// Same timing as CircleChange, but it turns the bar in mFrame's loading panel; only the
        /// Login state uses it.
        /// </summary>
        void CircleChange1()
        {
            shiningCount -= Time.deltaTime;
            if (shiningCount < 0)
            {
                shiningCount += 1.5f;
            }
            mImageProgress.transform.localEulerAngles = new Vector3(0, 0, shiningCount * 360 / 1.5f);
        }

        /// <summary>
        /// Picks a new random tip every 5 seconds; at 60 frames per second tipTime drops by about
        /// 0.0167 per call and wraps after roughly 300 calls.
        /// </summary>
        void TipChange()
        {
            tipTime -= Time.deltaTime;
            if (tipTime < 0f)
            {
                tipTime = 5f;
                RandomOneTips();
            }
        }

        /// <summary>
        /// MatchingTime advances here, in the view's update, so it only grows while this view
        /// updates in the Matching state. The text counts down from 15: after 4.7 seconds (int)4.7
        /// is 4 and it shows 11, and past 15 seconds the number goes below zero.
        /// </summary>
        void ShowMatchTime()
        {
            Singleton<MatchDataManager>.instance.MatchingTime += Time.deltaTime;
            mProgressText.text = GameTextUtils.GetGameText(6) + "(" + (15 - (int)Singleton<MatchDataManager>.instance.MatchingTime) + "秒)...";
        }

        void RandomOneTips()
        {
            mLoadingHint.text = NameUtils.RandomOneTip();
        }
    }

    /// <summary>
    /// Page-1 panel showing the level bar and four weapon skill views, filled from
    /// PlayerDataManager each time Show runs.
    /// </summary>
    public class PlayerInfoItem
    {
        GameObject mObj;
        Button mBtnClose;

        PlayerLevelItem mLevelItem;
        List<Assets.Scripts.UI.Game.Weapon.WeaponSkillView> mSkillView;

        public PlayerInfoItem(GameObject _obj)
        {
            mObj = _obj;
            mLevelItem = new PlayerLevelItem(mObj.transform.FindChild("Bg/LevelItem").gameObject);
            mSkillView = new List<Assets.Scripts.UI.Game.Weapon.WeaponSkillView>();
            // Child names are 1-based (WeaponSkillItem1 to WeaponSkillItem4) while the list is
            // 0-based; Update uses the same i + 1 offset as the weapon id.
            for (int i = 0; i < 4; i++)
            {
                mSkillView.Add(new Assets.Scripts.UI.Game.Weapon.WeaponSkillView(mObj.transform.FindChild("Bg/WeaponSkillItem" + (i + 1)).gameObject));
            }
            mBtnClose = mObj.transform.FindChild("BtnBack").GetComponent<Button>();
            mBtnClose.onClick.AddListener(OnClick);

        }

        /// <summary>
        /// Goes back to page 0 through UIManager.UpdateUI, since this item holds no reference to
        /// LoginView4.
        /// </summary>
        void OnClick()
        {
            Singleton<LoginDataManager>.instance.curPage = 0;
            Singleton<UIManager>.instance.UpdateUI(UIDefine.Login);
        }

        public void Update()
        {
            mLevelItem.SetExp(Singleton<PlayerDataManager>.instance.selfData.Exp);
            for (int i = 0; i < 4; i++ )
            {
                mSkillView[i].SetWeapon(i + 1);
                mSkillView[i].SetExp(Singleton<PlayerDataManager>.instance.selfData.GetServerWeaponSkill(i + 1));
            }
            
        }

        public void Show()
        {
            // Data is filled in before the panel is activated, so the values are set before it
            // becomes visible.
            Update();
            mObj.SetActive(true);
        }

        public void Hide()
        {
            mObj.SetActive(false);
        }
    }


    /// <summary>
    /// Prefab item built from "UI/OnePlayer" or from an existing object and showing a player's
    /// name; SetData only stores the data, which is applied at the next RealDisplay.
    /// </summary>
    public class XMPlayerItem : AbsXMPrefab
    {
        Text mName;

        Image mHeadImage;

        PlayerData mData;
        public XMPlayerItem()
            : base("UI/OnePlayer")
        {

        }

        public XMPlayerItem(GameObject _obj)
            : base(_obj)
        {
        }

        public void SetData(PlayerData _data)
        {
            mData = _data;
        }

        protected override void InitGameObject()
        {
            mName = m_obj.transform.FindChild("Name").GetComponent<Text>();
            mHeadImage = m_obj.transform.FindChild("Image").GetComponent<Image>();
        }

        protected override void RealDisplay()
        {
            base.RealDisplay();
            // Without data, the name text keeps its prefab contents.
            if(mData != null)
            {
                mName.text = mData.name;
            }
            RectTransform rect = m_obj.GetComponent<RectTransform>();
            // m_size is refreshed from the RectTransform's rect on every display.
            m_size = rect.rect;
        }
    }
}
