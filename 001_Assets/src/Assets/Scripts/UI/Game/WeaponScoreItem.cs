/*
 * Shows one row of a weapon statistics table in nine text slots, Text1 to Text9. Data arrives
 * either as a ready string list through SetTextList or as a WeaponScore turned into nine strings
 * by SetWeaponScore. The base prefab's display pass then calls RealDisplay, which copies the
 * strings into the slots, blanks any slots left over, and updates m_size from the laid-out rect.
 */
using Assets.Scripts.Data;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using WELDAREX.UI.Component.Data;

namespace Assets.Scripts.UI.Game
{
    public class WeaponScoreItem : AbsXMPrefab
    {
        /// <summary>
        /// The slot count must match both the prefab's Text children and the number of strings
        /// SetWeaponScore builds.
        /// </summary>
        const int TextCount = 9;
        List<Text> mTextList;
        List<string> mStrList;

        #region AbsXMPrefab

        public WeaponScoreItem()
            : base("UI/WeaponScoreItem")
        {
            m_size = new Rect(0, 0, 0, 30);
        }

        public WeaponScoreItem(GameObject _obj)
            : base(_obj)
        {
            m_size = new Rect(0, 0, 0, 30);
        }

        public void SetTextList(List<string> _strList)
        {
            // The list is kept by reference, so changes the caller makes to it appear on the next
            // RealDisplay.
            mStrList = _strList;
        }

        public void SetWeaponScore(WeaponScore _data)
        {
            // The order here decides which column each value lands in: the name in Text1 through
            // the efficiency in Text9.
            mStrList = new List<string>()
            {
                _data.name, 
                _data.time + "",
                _data.damage+"",
                _data.monsterScore+"",
                _data.playerScore+"",
                _data.totalScore+"",
                _data.monEfficiency+"",
                _data.playerEfficiency+"",
                _data.efficiency+""
            };
        }

        protected override void InitGameObject()
        {
            mTextList = new List<Text>();
            for (int i = 0; i < TextCount; ++i)
            {
                mTextList.Add(m_obj.transform.FindChild("Text" + (i + 1)).GetComponent<Text>());
            }
        }

        protected override void RealDisplay()
        {
            base.RealDisplay();

            for (int i = 0; i < TextCount; ++i)
            {
                // A null or short list leaves the remaining slots empty; for example, five strings
                // fill Text1 to Text5 and blank Text6 to Text9.
                if (mStrList != null && mStrList.Count > i)
                {
                    mTextList[i].text = mStrList[i];
                }
                else
                {
                    mTextList[i].text = "";
                }
            }

            RectTransform rect = m_obj.GetComponent<RectTransform>();
            // A zero width delta lets the row follow its anchors, and m_size then takes the real
            // rect.
            rect.sizeDelta = new Vector2(0, rect.sizeDelta.y);
            m_size = rect.rect;
        }

        #endregion
    }
}
