/*
 * Draws skill range hints on the map item layer from a list of SkillRange records, using a pool of
 * SkillRangeItem views that grows in steps of ten. AddSkillRange records a range and raises the
 * pool target. ShowSkill requests the prefab when the pool is short, and the load callback fills
 * the pool and then calls ShowSkill again. Each item shows the range at its own index, or hides
 * when there is no range left for it.
 */
using System.Collections.Generic;
using lib.callback;
using lib.singleton;
using lib.resource;
using lib.view;
using UnityEngine;
using UnityEngine.UI;

namespace myDebug
{
    public class MapHintManager : Singleton<MapHintManager>
    {
        /// <summary>
        /// Target pool size, kept at a multiple of ten that is at least the range count; for
        /// example, 11 ranges give 20.
        /// </summary>
        private int mMaxCount;
        public List<SkillRange> mRangeList = new List<SkillRange>();
        public List<SkillRangeItem> mObjList = new List<SkillRangeItem>();

        public MapHintManager()
        { }

        void LoadMore()
        {
            if (mObjList.Count < mMaxCount)
            {
                ResourceManager.instance.GetResourceForPrefab("UI/Game/SkillRange",
                    new Callback<ResourceProxy>(OnLoadSkillRange));
            }
        }

        /// <summary>
        /// Does not redraw; ShowSkill must be called for the new range to appear.
        /// </summary>
        public void AddSkillRange(SkillRange _range)
        {
            mRangeList.Add(_range);
            while (mMaxCount < mRangeList.Count)
            {
                mMaxCount += 10;
            }
        }

        /// <summary>
        /// Only the records are cleared; pooled items keep showing until the next ShowSkill hides
        /// them.
        /// </summary>
        public void Clear()
        {
            mRangeList.Clear();
        }

        void OnLoadSkillRange(ResourceProxy _proxy)
        {
            while (mObjList.Count < mMaxCount)
            {
                // Each GetGameObject call supplies the view for one new item.
                mObjList.Add(new SkillRangeItem(_proxy.GetGameObject()));
            }
            ShowSkill();
        }

        public void ShowSkill()
        {
            LoadMore();
            for (int i = 0; i < mObjList.Count; i++)
            {
                if (mRangeList.Count <= i)
                {
                    mObjList[i].Hide();
                }
                else
                {
                    mObjList[i].SetSkillRange(mRangeList[i]);
                }
            }
        }
    }

    public class SkillRangeItem
    {
        private GameObject mObj;
        private Image mImg1;
        private Image mImg2;
        private Text mText;
        private RectTransform mRectTransform;

        /// <summary>
        /// Parents the object to the MapItem layer and caches its RectTransform, the two half-fill
        /// images and the label, each found by child name.
        /// </summary>
        public SkillRangeItem(GameObject _obj)
        {
            mObj = _obj;
            LayerManager.instance.AddItemToLayer(_obj, Layer.MapItem, true);
            mRectTransform = mObj.GetComponent<RectTransform>();
            mImg1 = mObj.transform.FindChild("RangeLeft").GetComponent<Image>();
            mImg2 = mObj.transform.FindChild("RangeRight").GetComponent<Image>();
            mText = mObj.transform.FindChild("Text").GetComponent<Text>();
        }

        public void Hide()
        {
            mObj.SetActive(false);
        }

        public void SetSkillRange(SkillRange _range)
        {
            mObj.SetActive(true);
            mRectTransform.localPosition = _range.position;
            // Range is a radius, so the size is its diameter; direct is the rotation in degrees
            // about z.
            mRectTransform.sizeDelta = new Vector2(_range.range * 2, _range.range * 2);
            mRectTransform.localEulerAngles = new Vector3(0, 0, _range.direct);
            // Each half image fills half of the sector: an angle of 90 gives 90/360/2 = 0.125 per
            // image, or 0.25 of the circle in total.
            mImg1.fillAmount = _range.angle / 360f / 2;
            mImg2.fillAmount = _range.angle / 360f / 2;
            if (!string.IsNullOrEmpty(_range.text))
            {
                mText.gameObject.SetActive(true);
                mText.text = _range.text;
            }
            else
            {
                mText.gameObject.SetActive(false);
            }
        }
    }
}
