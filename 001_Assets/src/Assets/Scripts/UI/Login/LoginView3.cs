/*
 * Drives a login screen that moves from the platform login, through name entry, to matchmaking,
 * and can switch to a tournament-rank page. Button clicks change state on shared managers and then
 * call Display. RealDisplay reads LoginDataManager.curPage and, on the login page, UpdateLogin
 * works out mCurState from login and match progress. UpdateAll is registered through AddUpdate. It
 * uses mCurState to slide the login button between its start image and its loading text, spin the
 * progress image and refresh the status and tip text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using Assets.Scripts.UI.RoleData;
using Assets.Scripts.UI.Login.LoginProgress;
using Assets.Scripts.UI.Rank;
using Assets.Scripts.UI.Match;
using lib.sprite;
using Scripts.CYRARIX;
using lib.utils;
using lib.singleton;
using lib.callback;

namespace Assets.Scripts.UI.Login
{
    /// <summary>
    /// Main UI view for login, bound to the hierarchy under m_obj. All child references are
    /// resolved once in InitGameObject.
    /// </summary>
    public class LoginView3 : AbsMainUI
    {
        InputField mPlayerName;
        Button mBtnReset;
        Button mBtnLogin;
        GameObject mObjStart;
        GameObject mObjLoading;
        GameObject mShowRank;
        TournamentItem mItem;
        Text mText;
        Button mBackBtn;
        Image mImageProgress;
        Text mLoadingConent;
        Image mStartImage;
        Text mProgressText;
        /// <summary>
        /// Animation position of the login button, from 0 (start image shown) to 1 (loading text
        /// shown).
        /// </summary>
        float mBtnProgress;
        UISpriteItem mTournamentIcon;
        Button mBtnTournament;
        Button mBtnChangeAccount;
        Button mService;
        Button mBtnPlayerCenter;

        enum UIState
        {
            /// <summary>
            /// StartLogin is set to 8 and Login to 1, and the members after Login count up from 2.
            /// Until UpdateLogin first runs, mCurState holds 0, which no case in UpdateText
            /// matches, so no status text is written.
            /// </summary>
            StartLogin = 8,
            Login = 1,
            LoginSuccess,
            WaiteMatch,
            Matching,
            MatchSuccess,
            SendMachMsg,
            SendRank,
        }
        UIState mCurState;

        public LoginView3() : base(UIDefine.Login) { }

        public LoginView3(GameObject _obj) : base(_obj)
        {
        }

        /// <summary>
        /// Countdown from 1 to 0 over one second that sets the rotation step of the progress image.
        /// </summary>
        float shiningCount;
        /// <summary>
        /// Seconds left before the next random tip. It starts at 0, so the first TipChange call
        /// picks a tip right away.
        /// </summary>
        float tipTime;

        protected override void InitGameObject()
        {
            mBtnLogin = m_obj.transform.FindChild("BtnLogin").GetComponent<Button>();
            mStartImage = mBtnLogin.transform.FindChild("BtnContent/ImageStart").GetComponent<Image>();
            mLoadingConent = mBtnLogin.transform.FindChild("BtnContent/TextLoading").GetComponent<Text>();

            mObjLoading = m_obj.transform.FindChild("LoadingObj").gameObject;
            mImageProgress = mObjLoading.transform.FindChild("LoadingBar").GetComponent<Image>();
            mProgressText = mObjLoading.transform.FindChild("Progress/Content").GetComponent<Text>();

            mObjStart = m_obj.transform.FindChild("StartObj").gameObject;
            mPlayerName = mObjStart.transform.FindChild("NameObj/PlayerName/Input").GetComponent<InputField>();
            // Keeps typed or generated names to at most 6 characters.
            mPlayerName.characterLimit = 6;
            mBtnReset = mObjStart.transform.FindChild("NameObj/BtnReset").GetComponent<Button>();
            mTournamentIcon = new UISpriteItem(mObjStart.transform.FindChild("BtnRank").GetComponent<Image>());
            mBtnTournament = mObjStart.transform.FindChild("BtnRank").GetComponent<Button>();
            mShowRank = m_obj.transform.FindChild("RankInfo").gameObject;
            mItem = new TournamentItem(mShowRank.transform.FindChild("LevelItem").gameObject);
            mText = mShowRank.transform.FindChild("Progress/Content").GetComponent<Text>();
            mBackBtn = mShowRank.transform.FindChild("BtnBack").GetComponent<Button>();

            mBtnChangeAccount = m_obj.transform.FindChild("BtnChangeAccount").GetComponent<Button>();
            mService = m_obj.transform.FindChild("BtnService").GetComponent<Button>();


            mBtnPlayerCenter = m_obj.transform.FindChild("BtnPlayerCenter").GetComponent<Button>();


            mBtnReset.onClick.AddListener(OnResetName);
            mBtnLogin.onClick.AddListener(OnClickLoginBtn);

            mBtnPlayerCenter.onClick.AddListener(OnPlayerCenter);
            mBackBtn.onClick.AddListener(OnRankBack);
            mBtnTournament.onClick.AddListener(OnClickLogo);

            mBtnChangeAccount.onClick.AddListener(OnChangeAccount);

            mService.onClick.AddListener(OnShowService);


            // UpdateAll runs through the base update hook, which drives the time-based animations
            // that use Time.deltaTime.
            AddUpdate(UpdateAll);
        }

        void OnChangeAccount()
        {
            // The stored login data is changed before the platform is asked to switch users.
            LoginDataManager.instance.ChangeAccount();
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

        void OnClickLogo()
        {
            // Page 1 is the rank view. Display re-runs RealDisplay to show it.
            LoginDataManager.instance.curPage = 1;
            Display();
        }

        void OnRankBack()
        {
            LoginDataManager.instance.curPage = 0;
            Display();
        }

        void OnClickLoginBtn()
        {
            // Only StartLogin, LoginSuccess and Matching do work here. MatchSuccess and the other
            // states just refresh the view.
            switch (mCurState)
            {
                case UIState.StartLogin:
                    CYRARIXMgr.instance.Login();
                    break;
                case UIState.LoginSuccess: 
                    // Starts the match flow with the name as typed. The text is not checked here
                    // for empty values.
                    MatchDataManager.instance.StartProgress(new MatchProgressChangePlayerName(mPlayerName.text));
          
                    break;
                case UIState.MatchSuccess:
                    break;
                case UIState.Matching:
                    OnStopMatch();
                    break;
            }
            // Refreshes the view so mCurState is rebuilt from the managers after the action.
            Display();
        }

        void OnStopMatch()
        {
            MatchDataManager.instance.StopMatch();
        }

        protected override void RealDisplay()
        {
            base.RealDisplay();
            // The account, service and player-center buttons are shown only when Driver.IsBox is
            // true.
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
            // Page 0 shows the login area and page 1 the rank area. Any other value leaves those
            // objects as they were.
            switch (LoginDataManager.instance.curPage)
            {
                case 0:
                    mShowRank.gameObject.SetActive(false);
                    mBtnLogin.gameObject.SetActive(true);
                    UpdateLogin();
                    break;
                case 1:
                    mShowRank.gameObject.SetActive(true);
                    mObjLoading.gameObject.SetActive(false);
                    mObjStart.gameObject.SetActive(false);
                    mBtnLogin.gameObject.SetActive(false);
                    UpdateRank();
                    break;
            }
        }

        void UpdateRank()
        {
            mItem.SetData(PlayerDataManager.instance.selfData.tournament);
            // Shows the description from the tournament config of the player's own tournament.
            mText.text = PlayerDataManager.instance.selfData.tournament.cfg.desc;
        }

        void UpdateLogin()
        {
            // The match checks run in order, and the first match wins. isMatching takes priority
            // over any progress type, and a null curProgress means no match has started yet, so
            // name entry is offered.
            if (LoginDataManager.instance.isLogin)
            {
                if (MatchDataManager.instance.isMatching)
                    mCurState = UIState.Matching;
                else if (MatchDataManager.instance.curProgress is MatchProgressStartMatch)
                    mCurState = UIState.SendMachMsg;
                else if (MatchDataManager.instance.curProgress is MatchProgressWaiteStart)
                    mCurState = UIState.MatchSuccess;
                else if (MatchDataManager.instance.curProgress == null)
                    mCurState = UIState.LoginSuccess;
                else if (MatchDataManager.instance.curProgress is MatchProgressSendRank)
                    mCurState = UIState.SendRank;
                else
                    mCurState = UIState.WaiteMatch;
            }
            else if (LoginDataManager.instance.isStartLogin)
            {
                mCurState = UIState.StartLogin;
                // Snaps the button straight to the loading side with no slide, because these
                // states never animate toward the start image.
                mBtnProgress = 1;
            }
            else
            {
                mCurState = UIState.Login;
                mBtnProgress = 1;
            }
            // Only LoginSuccess shows the name-entry area. StartLogin and all other states show
            // the loading area.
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
            mTournamentIcon.SetSprite(PlayerDataManager.instance.selfData.tournament.cfg.icon);
            // Applies the new state at once rather than waiting for the next update tick.
            UpdateAll();
        }

        void ShowStartLogin()
        {
            mObjStart.gameObject.SetActive(false);
            mObjLoading.gameObject.SetActive(true);
        }

        void ShowStart()
        {
            mObjStart.gameObject.SetActive(true);
            mObjLoading.gameObject.SetActive(false);
            // A name already in the field is kept. The stored player name only fills an empty
            // field.
            if (!string.IsNullOrEmpty(mPlayerName.text))
                return;
            mPlayerName.text = LoginDataManager.instance.playerName;
        }

        void ShowLoading()
        {
            mObjStart.gameObject.SetActive(false);
            mObjLoading.gameObject.SetActive(true);
        }

        void UpdateAll()
        {
            UpdateBtn();
            UpdateText();
        }

        public void UpdateBtn ()
        {
            bool isAdd;
            switch (mCurState)
            {
                // Only LoginSuccess slides the button toward the start image. Every other state,
                // including the initial 0, slides it toward the loading text.
                case UIState.LoginSuccess:
                    isAdd = true;
                    break;
                default:
                    isAdd = false;
                    break;
            }
            if (isAdd)
            {
                if (mBtnProgress > 0)
                {
                    // Each slide takes 0.3 seconds. At a 0.016-second frame the step is about
                    // 0.053, so 1 reaches 0 in about 19 frames, and the value is then clamped to
                    // the 0–1 range.
                    mBtnProgress -= Time.deltaTime/0.3f;
                    if (mBtnProgress < 0)
                        mBtnProgress = 0;
                }
            }
            else
            {
                if (mBtnProgress < 1)
                {
                    mBtnProgress += Time.deltaTime/0.3f;
                    if (mBtnProgress > 1)
                        mBtnProgress = 1;
                }
            }
            SetBtnProgress();
        }

        void SetBtnProgress()
        {
            // Both children move together by 250 units. At progress 1 the start image sits at x =
            // -250 and the loading text at 0. At progress 0 the start image is at 0 and the text
            // at 250.
            float iOffset = 250;
            mStartImage.rectTransform.anchoredPosition = new Vector2(0 - mBtnProgress * iOffset, 0);
            mLoadingConent.rectTransform.anchoredPosition = new Vector2(iOffset - mBtnProgress * iOffset, 0);
        }

        void UpdateText()
        {
            // Every state except StartLogin also spins the progress image and rotates the tips.
            // StartLogin only sets a fixed literal label.
            switch (mCurState)
            {
                case UIState.StartLogin:
                    mLoadingConent.text = "登陆";
                    break;
                case UIState.Login:
                    CircleChange();
                    TipChange();
                    // Login and the match states use the game texts with ids 1 to 6. Only the
                    // Login label gets a "..." suffix.
                    mLoadingConent.text = GameTextUtils.GetGameText(1) + "...";
                    break;
                case UIState.SendMachMsg:
                    CircleChange();
                    TipChange();
                    mLoadingConent.text = GameTextUtils.GetGameText(2);
                    break;
                case UIState.Matching:
                    CircleChange();
                    TipChange();
                    ShowMatchTime();

                    break;
                case UIState.WaiteMatch:
                    CircleChange();
                    TipChange();
                    mLoadingConent.text = GameTextUtils.GetGameText(3);
                    break;
                case UIState.MatchSuccess:
                    CircleChange();
                    TipChange();
                    mLoadingConent.text = GameTextUtils.GetGameText(4);
                    break;
                case UIState.SendRank:
                    CircleChange();
                    TipChange();
                    mLoadingConent.text = GameTextUtils.GetGameText(5);
                    break;
            }
        }

        void CircleChange()
        {
            shiningCount -= Time.deltaTime;
            if (shiningCount < 0)
                shiningCount = 1;
            // Quantizes the countdown into 12 steps, so the image turns in 30-degree jumps, one
            // full turn per second. For example, 0.5 gives index 6 and a -180 degree angle. At
            // exactly 1 the index is 12, which gives -360, the same as 0.
            int iIndex = (int)(shiningCount * 12);
            mImageProgress.transform.localEulerAngles = new Vector3(0, 0, -iIndex * 360 / 12);
        }

        void TipChange()
        {
            tipTime -= Time.deltaTime;
            if (tipTime < 0)
            {
                // A new random tip is shown every 5 seconds while a loading state is active.
                tipTime = 5;
                RandomOneTips();
            }
        }

        void ShowMatchTime()
        {
            // Adds the elapsed match time to the shared MatchDataManager counter. The count only
            // grows while this text update runs in the Matching state.
            MatchDataManager.instance.MatchingTime += Time.deltaTime;
            // The elapsed time is shown cut down to whole seconds, so 12.9 is shown as 12.
            string str = GameTextUtils.GetGameText(6) + "(" + (int)MatchDataManager.instance.MatchingTime + ")";
            mLoadingConent.text = str;
        }

        void RandomOneTips()
        {
            mProgressText.text = NameUtils.RandomOneTip();
        }
    }
}
