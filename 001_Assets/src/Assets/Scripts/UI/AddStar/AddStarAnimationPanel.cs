/*
 * Plays the end-of-match star reward animation, driven by counters kept in AddStarDataManager,
 * which ShowAddStarAnimation resets. Each update adds Time.deltaTime to the shared clock and walks
 * a fixed timeline: the rank text grows in, the star bar slides up, the level item grows in, then
 * stars fly toward the level item. Landed stars raise the amount to add, and the shown experience
 * climbs toward it. One second after everything is counted, the panel destroys leftover stars and
 * asks the manager to close it.
 */
using System.Collections.Generic;
using Assets.Scripts.UI.Game;
using Assets.Scripts.UI.RoleData;
using lib.config;
using lib.exportConfig;
using lib.resource;
using lib.singleton;
using lib.Manager;
using UnityEngine;
using UnityEngine.UI;
using WELDAREX.UI.Component.Data;
using lib.callback;

namespace Assets.Scripts.UI.AddStar
{
    /// <summary>
    /// 加星动画主界面
    /// </summary>
    public class AddStarAnimationPanel:AbsMainUI
    {
        #region 表现内容
        //星星会飞行
         //还有等级会增长。
        //现存的星星会增加，增加后。
        //最后总数加到最大
         //等级是会升级。
        #endregion

        private const float ShowRankTime = 0.3f;
        private const float ShowStarTime = 0.6f;
        private const float ShowStarDistance = 0.1f;
        private const float ShowLevelTime = 0.5f;
        private const float AddStarDelay = 0.1f;//加1次星所需时间，0.1秒
        private const float StopTime = 1f;

        private GameObject mStarItem;

        private Image mStar;
        private Text mStarCount;
        /// <summary>
        /// Resting positions captured at load, so ShowStar can slide the icon and count up from 400
        /// units below them.
        /// </summary>
        private Vector2 mStarOrigionPos;
        private Vector2 mCountOrigionPos;

        #region 排名
        private Text mRankItem;
        #endregion
        #region 等级
        private PlayerLevelItem mLevelItem;
        #endregion

        private GameObject mStarContainer;
        private List<FlyStar> mStarItems = new List<FlyStar>() ;

        public AddStarAnimationPanel() : base(UIDefine.AddStarAnimation)
        {
        }

        protected override void InitGameObject()
        {
            mRankItem = m_obj.transform.FindChild("Text").GetComponent<Text>();
            mLevelItem = new PlayerLevelItem(m_obj.transform.FindChild("LevelItem").gameObject);

            #region 星星栏
            mStarItem = m_obj.transform.FindChild("StarItem").gameObject;
            mStar = mStarItem.transform.FindChild("Image").GetComponent<Image>();
            mStarCount = mStarItem.transform.FindChild("Count").GetComponent<Text>();
            mStarContainer = m_obj.transform.FindChild("StarContainer").gameObject;

            mStarOrigionPos = mStar.transform.localPosition;
            mCountOrigionPos = mStarCount.transform.localPosition;
            #endregion


            #region 动画
            // OnUpdate advances its own clock by Time.deltaTime, so it expects one call per frame.
            AddUpdate(new Callback(OnUpdate));
            #endregion
        }

        /// <summary>
        /// Resets the view: the count shows the full total and the level item shows the starting
        /// experience. The rank, star bar and level item stay hidden until their timeline phases
        /// show them.
        /// </summary>
        protected override void RealDisplay()
        {
            base.RealDisplay();

            #region 初始化状态
            #region 星星栏
            mStarCount.text = Singleton<AddStarDataManager>.instance.totalScore.ToString();
            #endregion

            #region 等级
            mLevelItem.SetExp(Singleton<AddStarDataManager>.instance.origionExp);
            #endregion
            #region 排名
            mRankItem.gameObject.SetActive(false);
            mStarItem.SetActive(false);
            mLevelItem.Hide();
            #endregion

            mRankItem.text = "第"+Singleton<PlayerDataManager>.instance.selfData.rank+"名";
            #endregion
        }

        private void OnUpdate()
        {
            Singleton<AddStarDataManager>.instance.animationTime += Time.deltaTime;

            var time = Singleton<AddStarDataManager>.instance.animationTime;

            // Each phase runs on the time left after the earlier ones. Once past, it is called
            // with its full length every frame so its final state holds. Timeline: rank 0 to 0.3
            // s, star bar 0.3 to 0.9 s, level 0.9 to 1.4 s, then stars.
            if (time < ShowRankTime)
            {
                ShowRank(time);
                return;
            }
            else
            {
                ShowRank(ShowRankTime);
                time -= ShowRankTime;
            }

            if (time < ShowStarTime)
            {
                ShowStar(time);
                return;
            }
            else
            {
                ShowStar(ShowStarTime);
                time -= ShowStarTime;
            }
            if (time < ShowLevelTime)
            {
                ShowLevel(time);
                return;
            }
            else
            {
                ShowLevel(ShowLevelTime);
                time -= ShowLevelTime;
            }

            // Launches at most one star per frame, only while flyScore is behind index times
            // addStar. With addStar 20 and 0.35 s into this phase, index is 3, so a star launches
            // if flyScore is below 60. The last star can push flyScore past the total: 17 stars of
            // 20 for a total of 330.
            var index = (int)(time / AddStarDelay);
            if (Singleton<AddStarDataManager>.instance.flyScore < index * Singleton<AddStarDataManager>.instance.addStar
                && Singleton<AddStarDataManager>.instance.flyScore < Singleton<AddStarDataManager>.instance.totalScore)
            {
                AddOneStarItem();
            }

            // With totalScore 0 the bar hides at once, and the closing countdown starts right
            // after the level phase.
            if (Singleton<AddStarDataManager>.instance.flyScore >= Singleton<AddStarDataManager>.instance.totalScore)
            {
                mStarItem.SetActive(false);
            }else
            {
                mStarCount.text = (Singleton<AddStarDataManager>.instance.totalScore -
                                   Singleton<AddStarDataManager>.instance.flyScore).ToString();
            }

            UpdateStar();//更新星星位置
            UpdateExp();//等级的增长

            // The closing countdown starts only once the shown experience has counted up the full
            // total.
            if (Singleton<AddStarDataManager>.instance.addedScore >=
                Singleton<AddStarDataManager>.instance.totalScore)//加完星星为止
            {
                Singleton<AddStarDataManager>.instance.stopTime += Time.deltaTime;
                if (Singleton<AddStarDataManager>.instance.stopTime > StopTime)
                {
                    if (mStarItems.Count > 0)
                    {
                        foreach (var star in mStarItems)
                        {
                            star.Destroy();
                        }
                        mStarItems.Clear();
                    }
                    Singleton<AddStarDataManager>.instance.ClosePanel();
                }
            }

        }

        //生成一个新的飞星
        private void AddOneStarItem()
        {
            // Adds addStar to flyScore at launch and flies from the star icon to 100 units left of
            // the level item, starting at the current clock. The icon's panel-space position is
            // its local position plus the bar's.
            var star = new FlyStar(m_obj);
            mStarItems.Add(star);

            //星星飞行目前分数
            Singleton<AddStarDataManager>.instance.flyScore += Singleton<AddStarDataManager>.instance.addStar;

            //设置飞行
            star.SetDestination((Vector2)(mStar.transform.localPosition + mStarItem.transform.localPosition), 
                (Vector2)mLevelItem.transform.localPosition + new Vector2(-100,0),
                Singleton<AddStarDataManager>.instance.animationTime);
        }

        /// <summary>
        /// Stars move by the panel's clock, not their own timers. A landed star is destroyed and
        /// adds addStar to scoreNeedAdd, capped at totalScore; removal waits for a second loop
        /// because the list can't change during enumeration.
        /// </summary>
        private void UpdateStar()
        {
            List<FlyStar> removeList = new List<FlyStar>();
            foreach (var flyStar in mStarItems)
            {
                flyStar.SetTime(Singleton<AddStarDataManager>.instance.animationTime);
                if (flyStar.end)
                {
                    removeList.Add(flyStar);
                }
            }
            foreach (var star in removeList)
            {
                mStarItems.Remove(star);
                star.Destroy();
                Singleton<AddStarDataManager>.instance.scoreNeedAdd += Singleton<AddStarDataManager>.instance.addStar;
                if (Singleton<AddStarDataManager>.instance.scoreNeedAdd > Singleton<AddStarDataManager>.instance.totalScore)
                {
                    Singleton<AddStarDataManager>.instance.scoreNeedAdd = Singleton<AddStarDataManager>.instance.totalScore;
                }
            }
        }

        /// <summary>
        /// Raises addedScore toward scoreNeedAdd at addStar per AddStarDelay, so 200 per second
        /// when addStar is 20. It can pass scoreNeedAdd by one frame's step and is capped only at
        /// totalScore; the level item shows the starting experience plus its whole part.
        /// </summary>
        private void UpdateExp()
        {
            if (Singleton<AddStarDataManager>.instance.addedScore <
                Singleton<AddStarDataManager>.instance.scoreNeedAdd)
            {
                Singleton<AddStarDataManager>.instance.addedScore += (Singleton<AddStarDataManager>.instance.addStar / AddStarDelay)*Time.deltaTime;
            }
            if (Singleton<AddStarDataManager>.instance.addedScore > Singleton<AddStarDataManager>.instance.totalScore)
            {
                Singleton<AddStarDataManager>.instance.addedScore = Singleton<AddStarDataManager>.instance.totalScore;
            }
            mLevelItem.SetExp(Singleton<AddStarDataManager>.instance.origionExp + (int)Singleton<AddStarDataManager>.instance.addedScore);
        }

        private void ShowRank(float _time)
        {
            mRankItem.gameObject.SetActive(true);
            var scale = _time/ShowRankTime;
            mRankItem.rectTransform.localScale = new Vector3(scale,scale,scale);
        }
        private void ShowStar(float _time)
        {
            mStarItem.SetActive(true);
            // The icon's progress divides by ShowLevelTime, so it arrives at 0.5 s of this 0.6 s
            // phase; the count starts 0.1 s later and arrives at 0.6 s. Both are clamped to 0..1.
            var scale = _time/ShowLevelTime;
            if (scale > 1)
            {
                scale = 1;
            }else if (scale < 0)
            {
                scale = 0;
            }

            float countScale = (_time - 0.1f)/0.5f;
            if (countScale > 1)
            {
                countScale = 1;
            }else if (countScale < 0)
            {
                countScale = 0;
            }

            mStar.transform.localPosition = new Vector3(mStarOrigionPos.x, mStarOrigionPos.y-(1-scale)*400);

            mStarCount.transform.localPosition = new Vector3(mCountOrigionPos.x,mCountOrigionPos.y-(1-countScale)*400);
        }
        private void ShowLevel(float _time)
        {
            mLevelItem.Show();
            var scale = _time/ShowLevelTime;
            mLevelItem.transform.localScale = new Vector3(scale,scale,scale);
        }
    }
}
