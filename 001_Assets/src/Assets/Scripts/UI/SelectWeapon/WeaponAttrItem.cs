/*
 * Drives one attribute row of a weapon card: a label and five star images named Image1 to Image5.
 * SetInfo writes the label and shows the first N stars fully white and the rest at half alpha; for
 * example, 3 lights stars 1 to 3 and dims 4 and 5, zero or less dims all, and more than five
 * lights all.
 */
using System.Collections.Generic;
using lib;
using UnityEngine;
using lib.utils;
using lib.config;
using lib.exportConfig;
using UnityEngine.UI;

namespace Assets.Scripts.UI.SelectWeapon
{
    public class WeaponAttrItem
    {
        private const int StarCount = 5;
        private GameObject mObj;
        private List<Image> mStarList;
        private Text mText;
        public WeaponAttrItem(GameObject _obj)
        {
            mObj = _obj;
            mStarList = new List<Image>();
            for (int i = 0; i < StarCount; i++)
            {
                mStarList.Add(mObj.transform.FindChild("Image" + (i + 1)).GetComponent<Image>());
            }
            mText = mObj.transform.FindChild("Text").GetComponent<Text>();
        }
        public void SetInfo(string _text, int _starCount)
		{
            mText.text = _text;
            for (int i = 0; i < mStarList.Count; i++)
            {
                if(i < _starCount)
                {
                    mStarList[i].color = Color.white;
                }
                else
                {
                    mStarList[i].color = new Color(1, 1, 1, 0.5f);
                }
            }
        }
    }
}
