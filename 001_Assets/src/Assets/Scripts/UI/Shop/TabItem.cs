/*
 * A shop tab button finds its on and off images, label and button among the prefab's children, and
 * on click passes its index to the shared ShopDataManager. On each display it sets a label for
 * indexes 1 to 3 and shows the "on" image only when the manager's current tab equals its index.
 * SetIndex should come before display, because the index picks both the label and the highlight.
 */
using lib.singleton;
using UnityEngine;
using UnityEngine.UI;
using WELDAREX.UI;
using WELDAREX.UI.Component;
using System.Security.Policy;
using WELDAREX.UI.Component.Data;

namespace Assets.Scripts.UI.Shop {
    public class TabItem : AbsXMPrefab {
        private GameObject mImgOn;

        private GameObject mImgOff;

        private Button mBtn;

        private Text mText;

        private int mIndex;

        public TabItem() : base(UIDefine.ShopTab) {
            // Fixed 130 by 54 layout size for every tab.
            this.m_size = new Rect(0, 0, 130, 54);
        }

        public void SetIndex(int _index) {
            mIndex = _index;
        }

        protected override void InitGameObject() {
            mImgOff = m_obj.transform.FindChild("TabOff").gameObject;
            mImgOn = m_obj.transform.FindChild("TabOn").gameObject;
            mText = m_obj.transform.FindChild("Text").GetComponent<Text>();
            mBtn = m_obj.GetComponent<Button>();
            mBtn.onClick.AddListener(OnClickTab);
        }

        private void OnClickTab() {
            // The manager keeps the selected tab; this item only reports its own index.
            Singleton<ShopDataManager>.instance.ChangeTab(mIndex);
        }

        protected override void RealDisplay() {
            base.RealDisplay();
            switch (mIndex) {
                case 1:
                    mText.text = "光环";
                    break;
                case 2:
                    mText.text = "披风";
                    break;
                case 3:
                    mText.text = "碑纹";
                    break;
                // Index 0 or any other value leaves the prefab's existing label text unchanged.
                default:
                    break;
            }
            // Exactly one of the two images is active, so a tab never shows both states at once.
            if (Singleton<ShopDataManager>.instance.curTab == mIndex) {
                mImgOff.gameObject.SetActive(false);
                mImgOn.gameObject.SetActive(true);
            } else {
                mImgOff.gameObject.SetActive(true);
                mImgOn.gameObject.SetActive(false);
            }
        }
    }
}
