/*
 * Shows the ten most recent skill ranges on a fixed set of ten SkillRangeItem views, loaded once
 * when the singleton is constructed. AddSkillRange drops the oldest record once there are more
 * than ten and redraws at once. SkillRange holds the position, radius, direction, arc angle and
 * label that each view reads.
 */
using System.Collections.Generic;
using lib.callback;
using lib.singleton;
using lib.resource;
using lib.view;
using Lib.Define;
using UnityEngine;
using UnityEngine.UI;

namespace myDebug
{
    public class SkillRangeManager : Singleton<SkillRangeManager>
    {
        public const int TotalCount = 10;
        public List<SkillRange> mRangeList = new List<SkillRange>();
        public List<SkillRangeItem> mObjList = new List<SkillRangeItem>();

        public SkillRangeManager()
        {
            ResourceManager.instance.GetResourceForPrefab("UI/Game/SkillRange",
                new Callback<ResourceProxy>(OnLoadSkillRange));
        }

        /// <summary>
        /// Until the prefab load finishes the item list is empty, so ranges are only stored; the
        /// load callback then draws them.
        /// </summary>
        public void AddSkillRange(SkillRange _range)
        {
            mRangeList.Add(_range);
            if (mRangeList.Count > TotalCount)
            {
                mRangeList.RemoveAt(0);
            }
            ShowSkill();
        }

        void OnLoadSkillRange(ResourceProxy _proxy)
        {
            for (int i = 0; i < TotalCount; i++)
            {
                mObjList.Add(new SkillRangeItem(_proxy.GetGameObject()));
            }
            ShowSkill();
        }

        public void ShowSkill()
        {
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

        public bool isInDebug
        {
            // Reads the global boss skill debug flag on every access.
            get { return GlobalDefine.BossSkillDebug; }
        }

        public int nextSkill { get; set; }
    }

    public class SkillRange
    {
        public Vector2 position;
        public float range;
        /// <summary>
        /// Direction and arc angle are in degrees; SkillRangeItem uses them for the z rotation and
        /// the fill amount.
        /// </summary>
        public float direct;
        public float angle;
        public string text;
    }
}
