/*
 * Shows one ladder rank as a crown icon with up to five stars, or as a legend label in place of
 * the stars, and animates changes between ranks. InitGameObject caches the child objects and the
 * five original star slot positions. SetTotalStar lays the visible stars out centred on those
 * slots and stores the result in mCurStarPos, which every appear, disappear and move animation
 * reads. Animation methods take a progress from 0 to 1 supplied by the caller each frame. For a
 * star change, RecordPreStarInfo snapshots the old layout before the new counts are set, and
 * PlayChangeStar then blends from it.
 */
using UnityEngine;
using System.Collections.Generic;
using lib.sprite;
using UnityEngine.UI;
using System;
using Assets.Scripts.Data;

namespace Assets.Scripts.UI.Rank
{
    public class TournamentItem : WELDAREX.UI.Component.Data.AbsXMPrefab
    {
        /// <summary>
        /// Number of star slots in the prefab; InitGameObject expects children Star1 to Star5 under
        /// StarBox.
        /// </summary>
        private const int STAR_MAX_COUNT = 5;

        /// <summary>
        /// Four full turns about the X axis, used by the icon and legend flip animations.
        /// </summary>
        private const float ANGLE_X = -1440;

        private UISpriteItem mRankIcon;

        private Text mName;

        private Text mLegendText;

        private GameObject mStarBox;

        /// <summary>
        /// Per slot, in order: the star's RectTransform, its lit Image child, the Image on the slot
        /// itself that serves as the unlit background, and the slot's original anchored position
        /// from the prefab.
        /// </summary>
        private List<RectTransform> mStarObjList = new List<RectTransform>();
        private List<Image> mStarList = new List<Image>();
        private List<Image> mStarBgList = new List<Image>();
        private List<Vector2> mPosList = new List<Vector2>();

        /// <summary>
        /// Rest position of the crown, the end point of IconAppear.
        /// </summary>
        private Vector2 mRankIconPos;

        /// <summary>
        /// Number of stars shown by the last SetTotalStar; it bounds every star animation loop.
        /// </summary>
        private int mStarCount;

        /// <summary>
        /// How many of the shown stars are lit.
        /// </summary>
        private int mShineCount;

        private float mScale = 1;

        /// <summary>
        /// Positions given to the visible stars by the last SetTotalStar, one entry per visible
        /// star.
        /// </summary>
        private List<Vector2> mCurStarPos = new List<Vector2>();

        /// <summary>
        /// Lit count and star positions copied by RecordPreStarInfo, used as the starting state by
        /// PlayChangeStar.
        /// </summary>
        private int mPreStarCount;
        private List<Vector2> mPreStarPos = new List<Vector2>();

        public TournamentItem(GameObject _obj) : base(_obj)
        {
        }

        protected override void InitGameObject()
        {
            // The crown, legend text, StarBox and every star slot are looked up without null
            // checks, so the prefab must contain them; only the name Text is optional.
            mRankIcon = new UISpriteItem(m_obj.transform.FindChild("Image").GetComponent<Image>());
            mRankIconPos = mRankIcon.rectTransform.anchoredPosition;

            mLegendText = m_obj.transform.FindChild("LegendText").GetComponent<Text>();
            mStarBox = m_obj.transform.FindChild("StarBox").gameObject;

            Transform tName = m_obj.transform.FindChild("Text");
            if(tName != null)
            {
                mName = tName.GetComponent<Text>();
            }
            for(int i = 0; i < STAR_MAX_COUNT; i++)
            {
                mStarObjList.Add(m_obj.transform.FindChild("StarBox/Star" + (i + 1)).GetComponent<RectTransform>());
                mStarList.Add(m_obj.transform.FindChild("StarBox/Star" + (i + 1) + "/Image").GetComponent<Image>());
                mStarBgList.Add(mStarObjList[i].GetComponent<Image>());
                // Slot positions are read only here, before SetTotalStar moves any star, so every
                // later layout is computed from the prefab's own grid.
                mPosList.Add(mStarObjList[i].anchoredPosition);
            }
        }

        //设置比例
        private void SetScale(float _scale)
        {
            mScale = _scale;
            if(m_obj != null)
            {
                m_obj.transform.localScale = new Vector3(mScale, mScale, 1);
            }
        }

        public void SetData(LadderTournament _tounament)
        {
            // Scale is reset to 1 so an item shrunk by PlayHideAnimation shows at full size again.
            SetScale(1);
            mRankIcon.SetSprite(_tounament.cfg.icon);
            SetStarCount(_tounament.totalStar, _tounament.restStar, _tounament.legend);
            if(mName != null)
            {
                mName.text = _tounament.cfg.name;
            }
        }
        //隐藏冠冕
        public void HideIcon()
        {
            mRankIcon.gameObject.SetActive(false);
        }
        //隐藏星星
        public void HideStar()
        {
            for(int i = 0; i < mStarObjList.Count; i++)
            {
                mStarObjList[i].gameObject.SetActive(false);
            }
            mLegendText.gameObject.SetActive(false);
        }
        /// <summary>
        /// 显示传说
        /// </summary>
        public void ShowLegend(int _legend, float _progress)
        {
            // Switches to the legend label and scales it by _progress as a grow-in effect.
            SetStarCount(0, 0, _legend);
            mLegendText.rectTransform.localScale = new Vector3(_progress, _progress, 1);
        }

        /// <summary>
        /// 翻转切换传说文本
        /// </summary>
        public void ChangeLegend(int _legend, float _progress)
        {
            // The flip eases in over the first half and out over the second: p=0.25 gives
            // (0.5·0.5)/2=0.125, i.e. -180°; p=0.75 gives 1-0.125=0.875, i.e. -1260°. The new
            // legend value is written only from the halfway point on.
            if (_progress < 0.5)
            {
                float progress = (_progress * 2 * _progress * 2) / 2;
                mLegendText.rectTransform.localEulerAngles = new Vector3(ANGLE_X * progress, 0, 0);
            }
            else if (_progress < 1)
            {
                float progress = 1 - (1 - _progress) * 2 * (1 - _progress) * 2 / 2;
                SetStarCount(0, 0, _legend);
                mLegendText.rectTransform.localEulerAngles = new Vector3(ANGLE_X * progress, 0, 0);
            }
            else
            {
                // At progress 1 or beyond, the rotation is reset so the label ends upright.
                SetStarCount(0, 0, _legend);
                mLegendText.rectTransform.localEulerAngles = Vector3.zero;
            }
        }

        //设置星星数量
        public void SetStarCount(int _totalStar, int _count, int _legendRank)
        {
            // Legend rank 0 means a normal rank with stars; a positive rank shows its number, and
            // a negative one shows a fixed label.
            if (_legendRank == 0)
            {
                mStarBox.gameObject.SetActive(true);
                mLegendText.gameObject.SetActive(false);

                // The layout is set before lighting. The first _count stars are lit and the rest
                // turned off, e.g. total 4 and count 2 lights slots 0 and 1 and hides the lit
                // image on slots 2 to 4.
                SetTotalStar(_totalStar);
                mShineCount = _count;
                for (int i = 0; i < mShineCount && i < mStarList.Count; i++)
                {
                    mStarList[i].gameObject.SetActive(true);
                }

                for (int i = mShineCount; i < mStarList.Count; i++)
                {
                    mStarList[i].gameObject.SetActive(false);
                }
            }
            else
            {
                mLegendText.gameObject.SetActive(true);
                mStarBox.gameObject.SetActive(false);

                if (_legendRank > 0)
                {
                    mLegendText.text = _legendRank.ToString();
                }
                else
                {
                    mLegendText.text = "传说";
                }
            }
        }

        //设置星星总数量
        public void SetTotalStar(int _star)
        {
            Debug.Log("修改总星星数:" + _star);
            // Stars are centred on the middle slot, index 2: with an odd count each star sits on a
            // slot, with an even count between two neighbouring slots. For 3 stars, type 1 and
            // diff 1, so star i uses slot 1+i twice, giving slots 1 to 3; for 4 stars, type 2 and
            // diff 0, so star i averages slots i and i+1. The indices stay inside mPosList only
            // for 0 to 5 stars.
            int type = _star / 2;
            int diff = _star % 2;
            mStarCount = _star;
            mCurStarPos.Clear();
            for (int i = 0; i < mStarList.Count; i++)
            {
                if (i < _star)
                {
                    mStarObjList[i].gameObject.SetActive(true);
                    mStarObjList[i].anchoredPosition = (mPosList[2 - type + i] + mPosList[2 - type + i + (1 - diff)]) / 2;
                    // The same centred position is stored for the animations, so mCurStarPos holds
                    // one entry per visible star, in order.
                    mCurStarPos.Add((mPosList[2 - type + i] + mPosList[2 - type + i + (1 - diff)]) / 2);
                }
                else
                {
                    mStarObjList[i].gameObject.SetActive(false);
                }
            }
        }

        public void PlayHideAnimation(float _progress)
        {
            // Shrinks the whole item from scale 1 at progress 0 to 0.3 at progress 1.
            SetScale((1 - _progress) * 0.7f + 0.3f);
        }
        /// <summary>
        /// 修改冠冕
        /// </summary>
        public void PlayChangeIcon(string _newIcon, float _progress)
        {
            // Same eased four-turn flip as ChangeLegend, with the new sprite set from the halfway
            // point on; total 2 gives the (2p)²/2 curve.
            if (_progress < 1)
            {
                if (_progress < 0.5)
                {
                    int total = 2;
                    float progress = _progress * total * _progress * total / total;
                    mRankIcon.rectTransform.localEulerAngles = new Vector3(ANGLE_X * progress, 0, 0);
                }
                else
                {
                    int total = 2;
                    float progress = 1 - (1 - _progress) * total * (1 - _progress) * total / total;
                    mRankIcon.SetSprite(_newIcon);
                    mRankIcon.rectTransform.localEulerAngles = new Vector3(ANGLE_X * progress, 0, 0);
                }
            }
            else
            {
                mRankIcon.SetSprite(_newIcon);
                mRankIcon.rectTransform.localEulerAngles = new Vector3(0, 0, 0);
            }
        }

        //缓存上一次的记录
        public void RecordPreStarInfo()
        {
            // Must be called before the new star counts are set, since SetTotalStar and
            // SetStarCount overwrite mCurStarPos and mShineCount.
            mPreStarPos.Clear();
            mPreStarPos.AddRange(mCurStarPos);
            mPreStarCount = mShineCount;
        }

        //播放星星修改
        public void PlayChangeStar(float _progress)
        {
            // Stars beyond the old count rise in fresh. The others slide from their old slot to
            // their new one and fade their lit image between the old and new state, e.g. with old
            // lit 2 and new lit 3, star 2 fades from 0 to 1 while stars 0 and 1 stay at 1.
            for(int i = 0; i < mStarCount; i++)
            {
                if(mPreStarPos.Count <= i)
                {
                    OneStarAppear(i, _progress);
                }
                else
                {
                    OneStarMove(i, mPreStarPos[i], mCurStarPos[i], _progress);
                    float preAlpha = 0;
                    float endAlpha = 0;
                    if(mPreStarCount > i)
                    {
                        preAlpha = 1;
                    }
                    if(mShineCount > i)
                    {
                        endAlpha = 1;
                    }
                    OneStarImgChange(i, preAlpha, endAlpha, _progress);
                }
            }
        }

        private void OneStarMove(int _index, Vector2 _prePos, Vector2 _endPos, float _progress)
        {
            mStarObjList[_index].anchoredPosition = (_endPos - _prePos) * _progress + _prePos;
        }

        private void OneStarImgChange(int _index, float _preAlpha, float _endAlpha, float _progress)
        {
            // At progress 1 only the hide step happens: an unlit star is turned off, and a lit one
            // keeps the colour set on the last frame below 1.
            if(_progress < 1)
            {
                mStarList[_index].gameObject.SetActive(true);
                mStarList[_index].color = new Color(1, 1, 1, _preAlpha + (_endAlpha - _preAlpha) * _progress);
            }
            else
            {
                if(_endAlpha == 0)
                {
                    mStarList[_index].gameObject.SetActive(false);
                }
            }
        }

        #region 动画相关
        public void IconAppear(float _progress)
        {
            mRankIcon.gameObject.SetActive(true);
            // The crown falls from 200 units above its rest position while shrinking from scale 3
            // to 1 and fading from 0.3 to full alpha.
            mRankIcon.rectTransform.anchoredPosition = new Vector2(mRankIconPos.x, mRankIconPos.y + 200 * (1 - _progress));
            mRankIcon.rectTransform.localScale = new Vector3(3 - 2 * _progress, 3 - 2 * _progress);
            mRankIcon.image.color = new Color(1, 1, 1, 0.3f + _progress *0.7f);
        }

        public void StarAppear(float _progress)
        {
            if (_progress < 1)
            {
                // Stars appear one after another, each over an equal 1/mStarCount share of the
                // progress. With 4 stars at p=0.6, stars 0 and 1 are done, star 2 runs at
                // (0.6-0.5)·4=0.4, and star 3 is untouched. At a value exactly on a boundary
                // neither test holds, so that star keeps its last frame.
                for (int i = 0; i < mStarCount; i++)
                {
                    if (_progress > 1f * i / mStarCount && _progress < 1f * (i + 1) / mStarCount)
                    {
                        OneStarAppear(i, (_progress - 1f * i / mStarCount) * mStarCount);
                    }
                    else if (_progress > 1f * (i + 1) / mStarCount)
                    {
                        OneStarAppear(i, 1);
                    }
                }
            }
            else
            {
                for (int i = 0; i < mStarCount; i++)
                {
                    OneStarAppear(i, 1);
                }
            }
        }

        private void OneStarAppear(int _index, float _progress)
        {
            mStarObjList[_index].gameObject.SetActive(true);
            // Reads mCurStarPos, so SetTotalStar must have run for this index; the star rises 100
            // units to its slot, shrinks from scale 2 to 1 and fades in both its lit and
            // background images.
            mStarObjList[_index].anchoredPosition = new Vector2(mCurStarPos[_index].x, mCurStarPos[_index].y - 100 * (1 - _progress));
            mStarObjList[_index].localScale = new Vector3(2 - _progress, 2 - _progress);
            mStarList[_index].color = new Color(1, 1, 1, _progress);
            mStarBgList[_index].color = new Color(1, 1, 1, _progress);
        }

        public void StarDisappear(float _progress)
        {
            if (_progress < 1)
            {
                // Mirrors StarAppear with the same per-star shares of progress.
                for (int i = 0; i < mStarCount; i++)
                {
                    if (_progress > 1f * i / mStarCount && _progress < 1f * (i + 1) / mStarCount)
                    {
                        OneStarDisappear(i, (_progress - 1f * i / mStarCount) * mStarCount);
                    }
                    else if (_progress > 1f * (i + 1) / mStarCount)
                    {
                        OneStarDisappear(i, 1);
                    }
                }
            }
            else
            {
                for (int i = 0; i < mStarCount; i++)
                {
                    OneStarDisappear(i, 1);
                }
            }
        }

        private void OneStarDisappear(int _index, float _progress)
        {
            if(_progress < 1)
            {
                // The star sinks 100 units, grows to scale 2 and fades out; at 1 it is only
                // switched off, with its position, scale and colour left as they were.
                mStarObjList[_index].anchoredPosition = new Vector2(mCurStarPos[_index].x, mCurStarPos[_index].y - 100 * _progress);
                mStarObjList[_index].localScale = new Vector3(1 + _progress, 1 + _progress);
                mStarList[_index].color = new Color(1, 1, 1, 1 - _progress);
                mStarBgList[_index].color = new Color(1, 1, 1, 1 - _progress);
            }
            else
            {
                mStarObjList[_index].gameObject.SetActive(false);
            }
        }

        public void ChangeStar(int _preCount, int _endCount, float _progress)
        {
            // Only one star is animated: the top lit one when the count drops, otherwise the new
            // top one. _endCount must be at least 1 when it does not drop, or the index is -1.
            mShineCount = _endCount;
            if (_preCount > _endCount)
            {
                OneStarUnShine(_preCount - 1, _progress);
            }
            else
            {
                OneStarShine(_endCount - 1, _progress);
            }
        }
        //单个星星亮的效果
        private void OneStarShine(int _index, float _progress)
        {
            if (_progress < 1)
            {
                mStarList[_index].gameObject.SetActive(true);
                // Spins back from 144° to 0 about Z.
                mStarList[_index].rectTransform.localEulerAngles = new Vector3(0, 0, 144 * (1 - _progress));
                if (_progress < 0.6f)
                {
                    // Scale grows from 0.5 at p=0 to 1.4 at p=0.6, then shrinks linearly to 1.0 at
                    // p=1.
                    float scale = (_progress - 0.6f) * 1.5f + 1.4f;
                    mStarList[_index].rectTransform.localScale = new Vector3(scale, scale, scale);
                }
                else
                {
                    float scale = (_progress - 0.6f) * (-1) + 1.4f;
                    mStarList[_index].rectTransform.localScale = new Vector3(scale, scale, scale);
                }
            }
            else
            {
                // The final frame snaps rotation and scale to rest.
                mStarList[_index].rectTransform.localEulerAngles = new Vector3(0, 0, 0);
                mStarList[_index].rectTransform.localScale = new Vector3(1, 1, 1);
            }
        }
        //单个星星熄灭的效果
        private void OneStarUnShine(int _index, float _progress)
        {
            if (_progress < 1)
            {
                mStarList[_index].gameObject.SetActive(true);
                if (_progress < 0.3f)
                {
                    // The lit image rises to y=12 by p=0.3, then from y=-12 drops to -40 at p=1
                    // while alpha falls from 1 to 0 as (1-p)/0.7.
                    mStarList[_index].rectTransform.anchoredPosition = new Vector2(0, 40 * _progress);
                    mStarList[_index].color = Color.white;
                }
                else
                {
                    mStarList[_index].rectTransform.anchoredPosition = new Vector2(0, (_progress - 0.3f) * (-40) - 12);
                    mStarList[_index].color = new Color(1, 1, 1, (1 - _progress) / 0.7f);
                }
            }
            else
            {
                // Hidden and reset to its rest position and full white, so a later OneStarShine
                // starts from the rest state.
                mStarList[_index].gameObject.SetActive(false);
                mStarList[_index].rectTransform.anchoredPosition = new Vector2(0, 0);
                mStarList[_index].color = Color.white;
            }
        }
        #endregion
    }
}
