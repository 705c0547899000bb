/*
 * Plays the rank change after a match, using preTournament and endTournament from RankDataManager.
 * RealDisplay puts the item into the previous tournament with icon and stars hidden. It also hides
 * the text, builds a TimePointGroup in CreateAnimation and registers OnAnimation as a per-frame
 * update. Each frame the group advances by Time.deltaTime. Once it reports AllEnd, the panel
 * closes itself after EndTime seconds, or earlier if clicked. Closing dispatches
 * "GameEvent.ChangeRankAnimationEnd", removes the UI and drops the group.
 */
using UnityEngine;
using Assets.Scripts.Data;
using UnityEngine.UI;
using Assets.Lib.Animation;
using lib.singleton;

namespace Assets.Scripts.UI.Rank
{
    /// <summary>
    /// 排位动画，依次显示：
    /// 先显示当前的段位
    /// （有星星，星星先后消失、出现）
    /// 显示最终结果-----显示新的排名
    /// </summary>
    public class RankAnimation : AbsMainUI
    {
        /// <summary>
        /// These values match durations that are hardcoded in the Ani step classes; changing a
        /// constant here does not change those classes.
        /// </summary>
        public const float IconAppearTime = 0.2f;
        public const float IconAppearStop = 0.35f;

        public const float PreViewTime = 1f;
        public const float AddStarTime = 0.2f;

        public const float ChangeIconTime = 0.8f;
        /// <summary>
        /// Used as the pause between showing the starting rank and the change steps.
        /// </summary>
        public const float StopTime = 0.5f;//显示出相应的星星数后停
        public const float DisappearTime = 0.3f;

        public const float StarAppearTime = 0.6f;
        public const float StarDisappearTime = 0.3f;
        //如果出现level
        public const float ShowLegendTime = 0.6f;
        public const float ChangeLegendTime = 0.6f;

        /// <summary>
        /// Seconds the finished animation stays on screen before closing by itself.
        /// </summary>
        public const float EndTime = 2f;

        /// <summary>
        /// The single tournament display that every step in the group animates.
        /// </summary>
        private TournamentItem mItem1;

        private Text mResult;
        private Text mCurRankInfo;

        /// <summary>
        /// Null before RealDisplay and after closing; while null, OnAnimation and OnClickJump do
        /// nothing.
        /// </summary>
        private TimePointGroup mAnimation;

        private Button mBtnRank;

        /// <summary>
        /// Seconds spent since the group reached AllEnd; reset to 0 in CreateAnimation.
        /// </summary>
        private float mEndTime;

        public RankAnimation()
            : base(UIDefine.LevelChangeAnimation)
        { }

        protected override void InitGameObject()
        {
            mItem1 = new TournamentItem(m_obj.transform.FindChild("LevelItem1").gameObject);
            mResult = m_obj.transform.FindChild("Content").GetComponent<Text>();
            mCurRankInfo = m_obj.transform.FindChild("Info").GetComponent<Text>();
            // The Button sits on the panel's root object, so a click anywhere on it can end the
            // display.
            mBtnRank = m_obj.transform.GetComponent<Button>();
            mBtnRank.onClick.AddListener(OnClickJump);
        }

        void OnClickJump()
        {
            // Clicks during the animation are ignored; only a finished group can be closed.
            if (mAnimation != null && mAnimation.AllEnd)
            {
                Singleton<Assets.Lib.Event.GlobalDispatcher>.instance.Dispatch("GameEvent.ChangeRankAnimationEnd");
                Singleton<UIManager>.instance.RemoveNormalUI(UIDefine.LevelChangeAnimation);
                // Clearing the group stops OnAnimation from calling this again on later frames.
                mAnimation = null;
            }
        }

        void OnAnimation()
        {
            if (mAnimation != null)
            {
                mAnimation.AddTime(Time.deltaTime);
                if (mAnimation.AllEnd)
                {
                    // Once all steps have ended, frame times add up until they pass 2 seconds,
                    // roughly 121 frames at 60 fps, and then the panel closes.
                    mEndTime += Time.deltaTime;
                    if (mEndTime > EndTime)
                    {
                        OnClickJump();
                    }
                }
            }
        }

        void CreateAnimation()
        {
            mEndTime = 0f;
            // A legend of 0 in the end tournament selects star-based steps; any other value
            // selects the legend steps below.
            if (Singleton<RankDataManager>.instance.endTournament.legend == 0)
            {//如果当前不是精英赛
                mAnimation = new TimePointGroup();
                mAnimation.AddAnimation(new AniShowRank(mItem1, Singleton<RankDataManager>.instance.preTournament));
                mAnimation.AddAnimation(new AniWaite(StopTime));
                // Same rank with different star counts gives one star-change step. With the same
                // star count, only the starting rank is shown.
                if (Singleton<RankDataManager>.instance.preTournament.rank == Singleton<RankDataManager>.instance.endTournament.rank)
                {
                    if (Singleton<RankDataManager>.instance.preTournament.restStar != Singleton<RankDataManager>.instance.endTournament.restStar)
                    {
                        mAnimation.AddAnimation(new AniChangeStar(mItem1, Singleton<RankDataManager>.instance.preTournament.restStar, Singleton<RankDataManager>.instance.endTournament.restStar));
                    }
                }
                else if (Singleton<RankDataManager>.instance.preTournament.rank > Singleton<RankDataManager>.instance.endTournament.rank)
                {
                    // Here the end tournament is shown with one star more than its final count,
                    // and then that star is taken away. For example, an end restStar of 2 shows 3
                    // stars, then 2.
                    mAnimation.AddAnimation(new AniChangeRank(mItem1, Singleton<RankDataManager>.instance.endTournament, (Singleton<RankDataManager>.instance.endTournament.restStar + 1)));
                    mAnimation.AddAnimation(new AniChangeStar(mItem1, Singleton<RankDataManager>.instance.endTournament.restStar + 1, Singleton<RankDataManager>.instance.endTournament.restStar));
                }
                else
                {
                    // Here a star is first added on the old rank (restStar to restStar + 1), and
                    // then the item switches to the end tournament with its own restStar.
                    mAnimation.AddAnimation(new AniChangeStar(mItem1, Singleton<RankDataManager>.instance.preTournament.restStar, (Singleton<RankDataManager>.instance.preTournament.restStar + 1)));
                    mAnimation.AddAnimation(new AniChangeRank(mItem1, Singleton<RankDataManager>.instance.endTournament, Singleton<RankDataManager>.instance.endTournament.restStar));
                }
            }
            else
            {
                mAnimation = new TimePointGroup();
                // Moving from a star rank to a legend adds one star, switches to the end icon,
                // removes the stars and shows the legend number. If the item was already in a
                // legend, only the legend value changes.
                if (Singleton<RankDataManager>.instance.preTournament.legend == 0)
                {//如果上一个赛季不是精英赛
                    mAnimation.AddAnimation(new AniShowRank(mItem1, Singleton<RankDataManager>.instance.preTournament));
                    mAnimation.AddAnimation(new AniChangeStar(mItem1, Singleton<RankDataManager>.instance.preTournament.restStar, Singleton<RankDataManager>.instance.preTournament.restStar + 1));
                    mAnimation.AddAnimation(new AniChangeIcon(mItem1, Singleton<RankDataManager>.instance.endTournament.cfg.icon));
                    mAnimation.AddAnimation(new AniStarDisappear(mItem1));
                    mAnimation.AddAnimation(new AniShowLegend(mItem1, Singleton<RankDataManager>.instance.endTournament.legend));
                }
                else
                {
                    mAnimation.AddAnimation(new AniShowRank(mItem1, Singleton<RankDataManager>.instance.preTournament));
                    mAnimation.AddAnimation(new AniChangeLegend(mItem1, Singleton<RankDataManager>.instance.endTournament.legend));
                }
            }
            // This zero-length callback step reveals the result text after all change steps.
            // AniAllEnd then adds 0.3 seconds before AllEnd is reached.
            mAnimation.AddAnimation(new TimePointAnimationWithCallback(
                delegate(float _time)
                {
                    ShowTournamentText();
                }, 0f));
            mAnimation.AddAnimation(new AniAllEnd());
        }

        protected override void RealDisplay()
        {
            base.RealDisplay();
            // The item is set up and hidden here, just as AniShowRank does on its first frame, so
            // the panel starts blank before the first update.
            LadderTournament mData = Singleton<RankDataManager>.instance.preTournament;
            mItem1.SetData(mData);
            mItem1.HideIcon();
            mItem1.HideStar();
            HideTournamentText();

            CreateAnimation();

            AddUpdate(OnAnimation);
        }

        void HideTournamentText()
        {
            mResult.gameObject.SetActive(false);
            mCurRankInfo.gameObject.SetActive(false);
        }

        void ShowTournamentText()
        {
            mResult.gameObject.SetActive(true);
            mCurRankInfo.gameObject.SetActive(true);
            // Describe is built by RankDataManager.PlayAnimation, for example "第3名 加一星".
            mResult.text = Singleton<RankDataManager>.instance.Describe;
            // The tier description is wrapped in full-width parentheses.
            mCurRankInfo.text = "（" + Singleton<RankDataManager>.instance.endTournament.cfg.desc + "）";
        }
    }
}
