/*
 * Shows two material counts for the main player and, when a count rises, animates it by stepping
 * the number up and pulsing its icon. RealDisplay compares the cached count with the player's
 * current material. On a rise it schedules a 0.1 s delayer that reads the latest value, sets it as
 * the target of a CountAnimationItem and starts a per-tick delayer calling CountAdd1 or CountAdd2.
 * Those methods apply each returned CountAnimationData to the text and icon scale, and remove
 * their delayer once the data reports isOver. The two slots run the same logic on separate fields.
 */
using UnityEngine;
using UnityEngine.UI;
using lib.singleton;
using Assets.Scripts.UI.RoleData;
using lib.Manager;
using Assets.Lib.Fight.Manager;
using lib.callback;
using Assets.Lib.Fight.Data;

namespace Assets.Scripts.UI.Game.Material
{
    public class MaterialItem : WELDAREX.UI.Component.Data.AbsXMPrefab
    {
        private Text mCount1;
        private Text mCount2;
        private Image mImg1;
        private Image mImg2;

        //处理资源变化时的数目增加问题
        private int mCurCount1 = 0;
        private int mCurCount2 = 0;
        /// <summary>
        /// The pending 0.1 s delay for slot 1 is mCurDelayItem11; mCurDelayItem1 is the ticking
        /// animation delayer. Each is null when nothing of that kind is scheduled, which is how
        /// RealDisplay avoids scheduling duplicates.
        /// </summary>
        private DelayItem mCurDelayItem1 = null;
        private DelayItem mCurDelayItem11 = null;
        private DelayItem mCurDelayItem2 = null;
        private DelayItem mCurDelayItem21 = null;
        private CountAnimationItem mCountAnimationItem1 = null;
        private CountAnimationItem mCountAnimationItem2 = null;
        public MaterialItem(GameObject _obj) : base(_obj)
        {

        }

        protected override void InitGameObject()
        {
            mCount1 = m_obj.transform.FindChild("Item1/Count").GetComponent<Text>();
            mCount2 = m_obj.transform.FindChild("Item2/Count").GetComponent<Text>();
            mImg1 = m_obj.transform.FindChild("Item1/Image").GetComponent<Image>();
            mImg2 = m_obj.transform.FindChild("Item2/Image").GetComponent<Image>();
            // Slot 1's count text and icon start hidden; this class never re-enables them, though
            // it still updates them.
            mCount1.gameObject.SetActive(false);
            mImg1.gameObject.SetActive(false);
        }

        protected override void RealDisplay()
        {
            base.RealDisplay();
            // With no main player nothing is updated and the previous texts remain.
            if (Singleton<PlayerManager>.instance.m_mainPlayer != null)
            {
                BattlePlayerData _data = Singleton<PlayerManager>.instance.m_mainPlayer.GetData();
                // A rise animates only when the new value exceeds the last animated target;
                // otherwise the text is set directly, so equal or lower values show at once
                // without a pulse.
                if (mCurCount1 < _data.GetMaterial(1))
                {
                    if (mCurDelayItem11 == null)
                    {
                        // Only one pending delay exists per slot. Further rises within 0.1 s are
                        // absorbed because the callback reads GetMaterial(1) when it fires, not
                        // the value seen here. Example: material goes 3, 4, 6 within the delay;
                        // the callback targets 6 once.
                        mCurDelayItem11 = Singleton<DelayerManager>.instance.AddDelayer(0.1f, new Callback(() =>
                        {
                            mCurCount1 = _data.GetMaterial(1);
                            if (mCountAnimationItem1 == null)
                            {
                                mCountAnimationItem1 = new CountAnimationItem();
                            }
                            mCountAnimationItem1.SetTargetCount(mCurCount1);
                            if (mCurDelayItem1 == null)
                            {
                                // The tick delayer is started only if none is running; during an
                                // animation the target is simply raised and the running CountAdd1
                                // keeps counting toward it.
                                mCurDelayItem1 = Singleton<DelayerManager>.instance.AddDelayer(0, new Callback(CountAdd1), -1);
                            }
                            // Clearing the handle lets a later RealDisplay schedule another delay.
                            mCurDelayItem11 = null;
                        }),1);
                    }
                }
                else
                {
                    mCount1.text = "x" +_data.GetMaterial(1);
                }

                if (mCurCount2 < _data.GetMaterial(2))
                {
                    if (mCurDelayItem21 == null)
                    {
                        mCurDelayItem21 = Singleton<DelayerManager>.instance.AddDelayer(0.1f, new Callback(() =>
                        {
                            mCurCount2 = _data.GetMaterial(2);
                            if (mCountAnimationItem2 == null)
                            {
                                mCountAnimationItem2 = new CountAnimationItem();
                            }
                            mCountAnimationItem2.SetTargetCount(mCurCount2);
                            if (mCurDelayItem2 == null)
                            {
                                mCurDelayItem2 = Singleton<DelayerManager>.instance.AddDelayer(0, new Callback(CountAdd2), -1);
                            }
                            mCurDelayItem21 = null;
                        }),1);
                    }
                }
                else
                {
                    mCount2.text = "x" + _data.GetMaterial(2);
                }

            }
        }

        /// <summary>
        /// Called on each tick of mCurDelayItem1; removing the delayer and nulling the handle on
        /// isOver is what lets the next rise start a new tick loop.
        /// </summary>
        private void CountAdd1() {
            CountAnimationData g = mCountAnimationItem1.CountAdd();
            if (g.isOver)
            {
                Singleton<DelayerManager>.instance.RemoveDelayer(mCurDelayItem1);
                mCurDelayItem1 = null;
            }
            mCount1.text = "x" + g.count;
            mImg1.rectTransform.localScale = new Vector3(g.scale,g.scale,1);
        }

        private void CountAdd2()
        {
            CountAnimationData g = mCountAnimationItem2.CountAdd();
            if (g.isOver)
            {
                Singleton<DelayerManager>.instance.RemoveDelayer(mCurDelayItem2);
                mCurDelayItem2 = null;
            }
            mCount2.text = "x" + g.count;
            mImg2.rectTransform.localScale = new Vector3(g.scale, g.scale, 1);
        }
    }

    /// <summary>
    /// Per-tick result of CountAnimationItem.CountAdd: the displayed number, the icon scale, and
    /// whether the animation has finished.
    /// </summary>
    public class CountAnimationData {
        public int count = 0;//display Count
        public float scale;
        public bool isOver = false;
    }

    /// <summary>
    /// Per-slot animation state. mCurCount persists across targets, so the first animation counts
    /// up from 0 and later ones continue from the last shown value.
    /// </summary>
    public class CountAnimationItem {

        private float mCurScale = 1.0f;
        private const float SCALECHANGE = 0.1f;
        private const float SCALEMAX = 1.4f;
        private const float SCALEMIN = 0.6f;

        private const float COUNTCHANGE = 0.1f;
        private int mTargetCount = 0;
        private int mCurCount = 0;

        private bool mScaleAdd = false;
        private float mCountDeltaTime = 0;

        private bool mIsOnce = false;

        /**
         * input 目标数量
         */
        public void SetTargetCount(int count) { 
            this.mTargetCount = count;
        }

        /**
         * 返回改变后的count
         */
	    public CountAnimationData CountAdd() {
            // The count rises by at most 1 per call, and only once accumulated Time.deltaTime
            // reaches 0.1 s, so about ten per second at most. Example: going from 2 to 5 takes
            // about 0.3 s.
            CountAnimationData g = new CountAnimationData();

		    if (mCurCount < mTargetCount) {
			    mCountDeltaTime += Time.deltaTime;
			    if (mCountDeltaTime >= COUNTCHANGE)
			    {
				    mCurCount++;
				    mCountDeltaTime = 0;
			    }
		    } else {
			    mCurCount=mTargetCount;
		    }

		    // The scale pulse starts at 1.0 and steps down 0.1 per call until it is no longer
		    // above 0.6. It then turns and steps up until it reaches 1.4, turns and steps down
		    // again. mIsOnce is set when a downward step lands on 1f, after which the scale is
		    // held at 1.
		    if(!mIsOnce){
			    if (mScaleAdd) {
				    if (mCurScale < SCALEMAX) {
					    mCurScale += SCALECHANGE;
				    }
				    else
				    {
					    mCurScale -= SCALECHANGE;
					    mScaleAdd=false;
                        if (mCurScale == 1f)
                        {
						    mIsOnce = true;
					    }
				    }
			    } else {
				    if (mCurScale > SCALEMIN) {
					    mCurScale -= SCALECHANGE;
                        if (mCurScale == 1f)
                        {
						    mIsOnce = true;
					    }
				    } else {
					    mCurScale += SCALECHANGE;
					    mScaleAdd=true;
				    }
			    }
		    } else {
			    mCurScale=1f;
		    }

		    // Finishes only when the count has reached the target and the pulse is done; resetting
		    // mIsOnce and the timer lets the next SetTargetCount play a full pulse again.
		    if (mCurCount >= mTargetCount && mIsOnce) {
                g.isOver = true; 
                mIsOnce = false;
                mCountDeltaTime = 0;
		    } else {
			    g.isOver = false;
		    }

            g.count = mCurCount;
            g.scale = mCurScale;

            return g;
	    }
    }


}
