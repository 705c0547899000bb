/*
 * Drives the in-match HUD: weapon, rank bar, materials, skill, timer, low-health overlay,
 * scrolling kill hints and warnings, the upgrade hint and the revenge banner. InitGameObject finds
 * every child once and picks the skill widget by the input mode current at that moment. It also
 * registers UpdateView as a per-frame callback. UpdateView reads shared state each frame, mostly
 * GameDataManager, PlayerManager's main player and DateTimeUtils.logicTime, and writes it into the
 * widgets. Several checks also count GameDataManager timers down by frame time, so those timers
 * only advance while this UI updates. RealDisplay refreshes the child widgets that have their own
 * Display.
 */
using Assets.Lib.Animation;
using Assets.Lib.Fight.Data;
using Assets.Scripts.UI;
using Assets.Scripts.UI.Exchange;
using Assets.Scripts.UI.Game;
using Assets.Scripts.UI.Game.Material;
using Assets.Scripts.UI.Game.Skill;
using Assets.Scripts.UI.Game.Emotion;
using lib.callback;
using lib.singleton;
using lib.sprite;
using Lib.Fight.Manager;
using Lib.Define;
using lib.utils;
using lib.Manager;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Scripts.UI.Game
{
    public class GameUI : AbsMainUI
    {
        private WeaponItem mWeaponItem;
        private RankBar mRankBar;
        private UnityEngine.UI.Text mTime;
        private UnityEngine.UI.Button mDoubleJoystick;
        private UnityEngine.UI.Button mGravityMode;
        private UnityEngine.UI.Button mDragMove;
        private UnityEngine.UI.Image mImageBlood;
        private UnityEngine.UI.Image mPingWarning;
        private UnityEngine.UI.Text mStartText;
        private UnityEngine.UI.Text mPingText;
        private UnityEngine.UI.Text mHintText;
        private GameObject mImageRevengeTime;
        /// <summary>
        /// Four unit offsets, in the order left, down, right, up; the revenge banner's red image
        /// steps through them, scaled by 3, so it jitters around its rest point.
        /// </summary>
        private static List<Vector2> mList = new List<Vector2> { new Vector2(-1f, 0f), new Vector2(0f, -1f), new Vector2(1f, 0f), new Vector2(0f, 1f) };
        private UISpriteItem mRedPart;
        private UISpriteItem mWhitePart;
        private HintSequence mHintSequence;
        private HintSequence mHintWarning;
        private Assets.Scripts.UI.Game.Emotion.GameUIEmotion mEmotion;
        private SkillItem2 mSkill;
        private Button mExchangeBtn;
        private MaterialItem mMaterialItem;
        private GameObject mGameMask;
        private float mShillItemProgress;
        /// <summary>
        /// Phase of the low-health pulse in seconds, wrapping back to 0 after passing 1.
        /// </summary>
        private float mBloodProgress;
        private TimePointGroup mCountDown;
        /// <summary>
        /// Unscaled seconds accumulated toward the next 0.05 s jitter step of the revenge banner.
        /// </summary>
        private float mRevengeTime;
        /// <summary>
        /// Index into mList of the red image's current offset, cycling 0 to 3.
        /// </summary>
        private int mPreRevengePos;

        public GameUI() : base(UIDefine.GameUI)
        {
        }
        public GameUI(UnityEngine.GameObject _obj) : base(_obj)
        {
        }

        protected override void InitGameObject()
        {
            this.mWeaponItem = new WeaponItem(this.m_obj.transform.FindChild("WeaponBg").gameObject);
            this.mMaterialItem = new MaterialItem(this.m_obj.transform.FindChild("MaterialItem").gameObject);
            // With material drops off, the widget is hidden here, and RealDisplay never displays
            // it.
            if (!GlobalDefine.DropMaterial)
            {
                this.mMaterialItem.Hide();
            }
            this.mRankBar = new RankBar(this.m_obj.transform.FindChild("RankBg").gameObject);
            // Kill hints and warnings use separate containers and separate queues taken from
            // GameDataManager.
            this.mHintSequence = new HintSequence(this.m_obj.transform.FindChild("HintTextContainer").gameObject, GameDataManager.instance.sequenceKill);
            this.mHintWarning = new HintSequence(this.m_obj.transform.FindChild("WarningContainer").gameObject, GameDataManager.instance.sequenceWarning);
            this.mTime = this.m_obj.transform.FindChild("TimeBg/Text").GetComponent<UnityEngine.UI.Text>();
            this.mDoubleJoystick = this.m_obj.transform.FindChild("GameInput/DoubleJoystick").GetComponent<UnityEngine.UI.Button>();
            this.mGravityMode = this.m_obj.transform.FindChild("GameInput/GravityMode").GetComponent<UnityEngine.UI.Button>();
            this.mDragMove = this.m_obj.transform.FindChild("GameInput/DragMove").GetComponent<UnityEngine.UI.Button>();
            this.mPingWarning = this.m_obj.transform.FindChild("NetWork/PingWarning").GetComponent<UnityEngine.UI.Image>();
            // CheckNetWorkManager is handed the ping-warning image; nothing else in this class
            // uses it afterwards.
            CheckNetWorkManager.instance.SetPingWarningImage(this.mPingWarning);
            this.mImageBlood = this.m_obj.transform.FindChild("ImageBlood").GetComponent<UnityEngine.UI.Image>();
            this.mStartText = this.m_obj.transform.FindChild("StartText").GetComponent<UnityEngine.UI.Text>();
            this.mPingText = this.m_obj.transform.FindChild("PingText").GetComponent<UnityEngine.UI.Text>();
            this.mImageRevengeTime = this.m_obj.transform.FindChild("RevengeTime").gameObject;
            // The revenge banner starts hidden; CheckHintText shows it only while specialEventTime
            // is positive.
            this.mImageRevengeTime.SetActive(false);

            this.mWhitePart = new UISpriteItem(this.mImageRevengeTime.transform.FindChild("Img1").GetComponent<UnityEngine.UI.Image>());
            this.mRedPart = new UISpriteItem(this.mImageRevengeTime.transform.FindChild("Img2").GetComponent<UnityEngine.UI.Image>());
            this.mWhitePart.SetChangeSize(true);
            this.mRedPart.SetChangeSize(true);

            this.mHintText = this.m_obj.transform.FindChild("HintText").GetComponent<UnityEngine.UI.Text>();
            this.mGameMask = this.m_obj.transform.FindChild("GameMask").gameObject;

            // The input mode is read only here, so the choice between the keyboard and touch
            // layouts holds for the life of this UI; in keyboard mode mExchangeBtn stays null.
            if (GameInputManager.instance.inputMode == InputMode.INPUT_MODE_KEYBOARD)
            {
                this.mSkill = new SkillItem2(this.m_obj.transform.FindChild("Skill1").gameObject);
                this.m_obj.transform.FindChild("Skill").gameObject.SetActive(false);
                this.m_obj.transform.FindChild("ExchangeBtn").gameObject.SetActive(false);
            }
            else
            {
                this.mSkill = new SkillItem2(this.m_obj.transform.FindChild("Skill").gameObject);
                this.m_obj.transform.FindChild("Skill1").gameObject.SetActive(false);

                this.mExchangeBtn = this.m_obj.transform.FindChild("ExchangeBtn").GetComponent<UnityEngine.UI.Button>();
                this.mExchangeBtn.onClick.AddListener(this.ExchangeBullet);
            }
            // Puts the skill widget in state 0 before any player data has been read.
            this.mSkill.ChangeState(0f);

            this.mDoubleJoystick.onClick.AddListener(new UnityAction(this.SetDoubleJoystick));
            this.mGravityMode.onClick.AddListener(new UnityAction(this.SetGravityMode));
            this.mDragMove.onClick.AddListener(new UnityAction(this.SetDragMoveMode));
            this.mEmotion = new GameUIEmotion(this.m_obj.transform.FindChild("Emotion").gameObject);

            if (Application.isMobilePlatform)
            {
                this.m_obj.transform.FindChild("GameInput").gameObject.SetActive(false);
            }
            else
            {
                this.m_obj.transform.FindChild("GameInput").gameObject.SetActive(false);
            }

            // From here on UpdateView runs through the UI's update callback.
            this.AddUpdate(new Callback(this.UpdateView));
            this.mPingText.enabled = false;
        }

        public void ExchangeBullet()
        {
            GameInputManager.instance.OnReloadBullet();
        }

        private void SetDoubleJoystick()
        {
            GameInputManager.instance.SetInputMode(InputMode.INPUT_MODE_NORMAL);
        }

        private void SetGravityMode()
        {
            GameInputManager.instance.SetInputMode(InputMode.INPUT_MODE_GRAVITY);
        }

        private void SetDragMoveMode()
        {
            GameInputManager.instance.SetInputMode(InputMode.INPUT_MODE_DRAG);
        }

        /// <summary>
        /// CheckStartCount runs first, so its GameDataManager.Clear call on an ended game happens
        /// before the later checks read GameDataManager in the same frame.
        /// </summary>
        private void UpdateView()
        {
            this.CheckStartCount();
            this.CheckBlood();
            this.CheckHintText();
            this.CheckSkillItem();
            this.CheckUpgradeHint();

            // The mask mirrors whether the exchange panel is open, re-evaluated every frame.
            if (ExchangePanelDataManager.instance.IsPanelOpen)
            {
                this.mGameMask.SetActive(true);
            }
            else
            {
                this.mGameMask.SetActive(false);
            }
        }

        private void CheckSkillItem()
        {
            BattlePlayerData data;
            // Without a main player nothing is written, so the skill widget keeps its last skill
            // and state.
            if (PlayerManager.instance.m_mainPlayer != null)
            {
                data = PlayerManager.instance.m_mainPlayer.GetData();

                this.mSkill.SetSkill(data.curSkill);
                // skillCountDown is scaled by 1/21000 before being passed on; for example, 10500
                // gives 0.5.
                this.mSkill.ChangeState(((float)data.skillCountDown) / 21000f);
            }
        }

        private void CheckUpgradeHint()
        {
            // HintTime counts down here by frame time. The hint runs in three phases: above 1.2 it
            // grows and fades in, below 0.3 it shrinks and fades out, and in between it holds at
            // full size and opacity.
            if (GameDataManager.instance.HintTime > 0f)
            {
                this.mHintText.gameObject.SetActive(true);

                GameDataManager.instance.HintTime -= UnityEngine.Time.deltaTime;

                this.mHintText.text = GameDataManager.instance.UpgradeHint;

                if (GameDataManager.instance.HintTime > 1.2f)
                {
                    // Rises from 0 at HintTime 1.5 to 0.3 at HintTime 1.2, so dividing by 0.3
                    // gives 0 to 1; for example, HintTime 1.35 gives alpha and scale 0.5.
                    float _scale = 1.5f - GameDataManager.instance.HintTime;

                    this.mHintText.color = new Color(1f, 1f, 1f, _scale / 0.3f);

                    this.mHintText.transform.localScale = new Vector3(_scale / 0.3f, _scale / 0.3f, 1);
                }
                else if (GameDataManager.instance.HintTime < 0.3f)
                {
                    // Falls from 0.3 to 0 as the time runs out; for example, HintTime 0.15 gives
                    // alpha and scale 0.5.
                    float _scale = GameDataManager.instance.HintTime;

                    this.mHintText.color = new Color(1f, 1f, 1f, _scale / 0.3f);

                    this.mHintText.transform.localScale = new Vector3(_scale / 0.3f, _scale / 0.3f, 1);
                }
                else
                {
                    this.mHintText.color = Color.white;
                    this.mHintText.transform.localScale = new Vector3(1, 1, 1);
                    this.mHintText.text = GameDataManager.instance.UpgradeHint;
                }
            }
            else
            {
                this.mHintText.gameObject.SetActive(false);
            }
        }

        private void CheckStartCount()
        {
            // Once logic time reaches the scaled game length, this branch repeats every frame,
            // clearing both hint queues and GameDataManager again and again.
            if (DateTimeUtils.logicTime >= GlobalDefine.GameTime / GlobalDefine.TIME_SCALE)
            {
                this.mCountDown = null;
                this.mStartText.gameObject.SetActive(true);
                this.mStartText.rectTransform.anchoredPosition = new Vector2(0f, 30f);

                this.mStartText.text = "GAME END";

                this.mHintSequence.ClearAll();
                this.mHintWarning.ClearAll();
                GameDataManager.instance.Clear();

                UnityEngine.Debug.Log("清除记录！！");
            }
            else
            {
                this.mCountDown = null;
                this.mStartText.gameObject.SetActive(false);
            }
        }

        private void CheckBlood()
        {
            if (PlayerManager.instance.m_mainPlayer != null)
            {
                int hp = PlayerManager.instance.m_mainPlayer.Hp;

                // hp from 1 to 333 pulses the overlay; hp of 0 or below turns it opaque black; hp
                // above 333, or no main player, hides it.
                if (hp > 0 && hp <= 1000f / 3f)
                {
                    this.mImageBlood.gameObject.SetActive(true);

                    // The pulse phase persists between frames and is not reset when health
                    // recovers, so a later pulse resumes mid-cycle.
                    this.mBloodProgress += UnityEngine.Time.deltaTime;
                    float _maxBlood = 1f;
                    if (mBloodProgress > _maxBlood)
                    {
                        mBloodProgress = 0;
                    }
                    // _scale runs from 1 down to 0 over each second, so alpha falls from 1.0 to
                    // 0.4 and then snaps back; for example, phase 0.5 gives alpha 0.7.
                    float _scale = UnityEngine.Mathf.Abs(_maxBlood - mBloodProgress) / _maxBlood;
                    this.mImageBlood.color = new Color(1f, 1f, 1f, _scale * 0.6f + 0.4f);
                }
                else if (hp <= 0)
                {
                    this.mImageBlood.gameObject.SetActive(true);

                    this.mImageBlood.color = new Color(0, 0, 0, 1);
                }
                else//正常
                {
                    this.mImageBlood.gameObject.SetActive(false);
                }
            }
            else
            {
                this.mImageBlood.gameObject.SetActive(false);
            }
        }

        private void CheckHintText()
        {
            float _time = DateTimeUtils.logicTime;
            // The int cast applies to the difference, and then integer division by 1000 gives
            // whole seconds for GetCountdownBySecond. For example, 180000 minus 150500 gives
            // 29500, which is 29 seconds and turns the timer red. After the end the value drops to
            // zero or below, so the timer stays red.
            int _leftTime = (int)(GlobalDefine.GameTime / GlobalDefine.TIME_SCALE - _time) / 1000;
            string _currentTime = DateTimeUtils.GetCountdownBySecond(_leftTime, false);

            if (_leftTime <= 30)
            {
                this.mTime.color = Color.red;
            }
            else
            {
                this.mTime.color = Color.white;
            }

            this.mTime.text = _currentTime;

            //提示优化
            this.mHintWarning.Update();
            // Both queues advance every frame, each moving its own items and possibly starting a
            // new line.
            this.mHintSequence.Update();

            //复仇
            if (GameDataManager.instance.specialEventTime > 0f)
            {
                // The event timer uses scaled frame time, while the jitter below uses unscaled
                // time, so the shaking keeps its pace whatever Unity's time scale is.
                GameDataManager.instance.specialEventTime -= UnityEngine.Time.deltaTime;
                this.mImageRevengeTime.SetActive(true);

                this.mRedPart.SetScale(GameDataManager.instance.imgScale);
                this.mWhitePart.SetScale(GameDataManager.instance.imgScale);

                this.mRedPart.SetSprite(GameDataManager.instance.specialEventImg);
                this.mWhitePart.SetSprite(GameDataManager.instance.specialEventImg);

                this.mRevengeTime += UnityEngine.Time.unscaledDeltaTime;
                // Subtracting 0.05 keeps the remainder, so the jitter averages one step per 0.05 s
                // with at most one step per frame. The red image moves through (-3,0), (0,-3),
                // (3,0), (0,3) while the white image stays put.
                if (this.mRevengeTime > 0.05)
                {
                    this.mRevengeTime -= 0.05f;
                    this.mPreRevengePos = (this.mPreRevengePos + 1) % 4;
                    this.mRedPart.rectTransform.localPosition = mList[mPreRevengePos] * 3;
                }
            }
            else
            {
                this.mImageRevengeTime.SetActive(false);
            }
        }

        protected override void RealDisplay()
        {
            base.RealDisplay();
            this.mWeaponItem.Display();
            this.mRankBar.Display();
            this.mEmotion.Display();
            // Same flag as in InitGameObject, so a hidden material widget is never displayed
            // again.
            if (GlobalDefine.DropMaterial)
            {
                this.mMaterialItem.Display();
            }
        }
    }
}
