/*
 * Wraps a coin or price widget GameObject. Taps on its child "Image", its root and its child
 * "BtnInfo" all open GetCoinPanel, and each of these is optional. The child "Text" is required and
 * receives the number. SetCount(int) sets a raw count and slides the info button, while
 * SetCount(ShopConfig) prints a shop price; Show and Hide toggle the whole root.
 */
using Lib.Define;
using NetworkModule;
using UnityEngine;
using UnityEngine.UI;
using WELDAREX.UI.Component.Data;
using WELDAREX.UI.Component;

using lib.utils;
using lib.config;
using lib.exportConfig;
using lib.singleton;
namespace Assets.Scripts.UI.Shop
{
    public class PriceItem
    {
        private GameObject mObj;

        private UnityEngine.UI.Button mBtnAll;
        private UnityEngine.UI.Button mBtnCoin;
        private UnityEngine.UI.Button mBtnInfo;
        private Text mTextCount;
        /// <summary>
        /// Saved once at construction; SetCount(int) offsets from it each time, so repeated calls
        /// do not accumulate.
        /// </summary>
        private Vector3 mOrigionPos;
        public PriceItem(GameObject _obj)
        {
            this.mObj = _obj;
                // The optional tap targets are checked before use, because prefabs that use this
                // class may lack some of them.
                if (this.mObj.transform.FindChild("Image") != null)
                {
                    this.mBtnAll = this.mObj.transform.FindChild("Image").GetComponent<UnityEngine.UI.Button>();
                    if (this.mBtnAll != null)
                    {
                        this.mBtnAll.onClick.AddListener(OpenGoldInfo);
                    }
                }
                this.mBtnCoin = this.mObj.GetComponent<UnityEngine.UI.Button>();
                if (this.mBtnCoin != null)
                {

                    this.mBtnCoin.onClick.AddListener(OpenGoldInfo);
                }
                if (this.mObj.transform.FindChild("BtnInfo") != null)
                {
                    this.mBtnInfo = this.mObj.transform.FindChild("BtnInfo").GetComponent<UnityEngine.UI.Button>();
                    this.mBtnInfo.onClick.AddListener(OpenGoldInfo);
                    mOrigionPos = mBtnInfo.transform.localPosition;

                }
                // Unlike the tap targets, "Text" is not checked, so every wrapped object must have
                // that child.
                this.mTextCount = this.mObj.transform.FindChild("Text").GetComponent<Text>();

        }

        private void OpenGoldInfo()
        {
            UIManager.instance.AddNormalUI(UIDefine.GetCoinPanel);
        }
        public void Show()
        {
            this.mObj.SetActive(true);
        }

        public void Hide()
        {
            this.mObj.SetActive(false);
        }

        public void SetCount(int _count)
        {
            mTextCount.text = _count.ToString();
            if (mBtnInfo != null)
            {
                // X is the original x plus the text's flexibleWidth minus 50, y is kept and z
                // becomes 0. For example, an original x of 100 with a flexibleWidth of 60 gives
                // 110.
                mBtnInfo.transform.localPosition = new Vector3(mOrigionPos.x + mTextCount.flexibleWidth - 50, mOrigionPos.y);
            }
        }

        /// <summary>
        /// Prints the second value of the first price row, the same value GoodsInfoPanel.OnBuy
        /// compares with coins; BtnInfo is not moved here.
        /// </summary>
        public void SetCount(ShopConfig _cfg)
        {
            mTextCount.text = _cfg.price[0][1].ToString();
        }

    }
}
