/*
 * Draws one cell of the shop grid for a ShopConfig passed in through SetConfig, which must be
 * called before display because RealDisplay reads mConfig. Display runs the same unlock, ownership
 * and in-use checks as the detail popup but only toggles status markers, the price and the lock
 * label. Tapping the cell hands the config id to ShopDataManager.OpenShopInfoPanel; the purchase
 * or equip itself happens in that popup.
 */
using Lib.Define;
using NetworkModule;
using UnityEngine;
using UnityEngine.UI;
using WELDAREX.UI.Component.Data;
using WELDAREX.UI.Component;
using lib.utils;
using lib.config;
using lib.sprite;
using lib.singleton;
using lib.exportConfig;
using Assets.Scripts.UI.RoleData;
namespace Assets.Scripts.UI.Shop
{
    public class GoodsItem : AbsXMPrefab
    {
        private ShopConfig mConfig;

        private Text mName;
        private UISpriteItem mImage;
        private PriceItem mPrice;
        private Button mConfirmBtn;
        private Image mInUse;
        private GameObject mOpenLimit;
        private Text mLimitText;
        private Text mHasIt;

        public GoodsItem()
            : base(UIDefine.Goods)
        {
            m_size = new Rect(0, 0, 240, 340);
        }
        /// <summary>
        /// Only stores the reference; nothing changes on screen until the next RealDisplay, which
        /// is why ShopPanel calls this before AddChild and Show.
        /// </summary>
        public void SetConfig(ShopConfig _cfg)
        {
            mConfig = _cfg;
        }
        protected override void InitGameObject()
        {
            this.mName = this.m_obj.transform.FindChild("Name").GetComponent<Text>();
            this.mInUse = this.m_obj.transform.FindChild("InUse").GetComponent<Image>();
            // The in-use marker starts hidden; RealDisplay sets it again for each state.
            this.mInUse.gameObject.SetActive(false);
            this.mImage = new UISpriteItem(this.m_obj.transform.FindChild("IconBg/Image").GetComponent<Image>());
            this.mHasIt = this.m_obj.transform.FindChild("HasIt").GetComponent<Text>();
            this.mImage.LimitHeight(150);

            this.mPrice = new PriceItem(this.m_obj.transform.FindChild("IconBg/Coin").gameObject);

            // The Button sits on the cell's root object, so a tap anywhere on the cell triggers
            // it.
            this.mConfirmBtn = m_obj.GetComponent<UnityEngine.UI.Button>();

            this.mOpenLimit = this.m_obj.transform.FindChild("IconBg/OpenLimit").gameObject;
            this.mLimitText = this.mOpenLimit.transform.FindChild("Text").GetComponent<Text>();

            this.mConfirmBtn.onClick.AddListener(OnBuy);
        }


        /// <summary>
        /// Does not buy anything; it records mConfig.id as the selected entry and opens the detail
        /// popup.
        /// </summary>
        private void OnBuy()
        {
            ShopDataManager.instance.OpenShopInfoPanel(mConfig.id);
        }

        private void OnUse()
        {
            NetworkPlayerInfo.RequestChangeDress(mConfig.item_list[0][0]);
        }

        protected override void RealDisplay()
        {
            base.RealDisplay();
            bool canUse = true;
            // Same level rule as the popup: unlock[0] = {1, 5} locks the cell for a level 3
            // player, and an empty unlock array never locks it.
            if (mConfig.unlock.Length > 0 && mConfig.unlock[0][0] == 1 && mConfig.unlock[0][1] > PlayerDataManager.instance.selfData.Level)
            {
                canUse = false;
            }

            mPrice.SetCount(mConfig);

            bool isOwn = false;
            int showItemID = mConfig.item_list[0][0];
            ItemConfig showItem = ConfigManager.instance.GetConfigByKey<ItemConfig>(ConfigIndex.Item, showItemID);
            if (showItem.single_flag == 1 && PlayerDataManager.instance.selfData.CheckHasSingleItem(showItemID))
            {
                isOwn = true;
            }
            // The sprite is set for every item type; the cell has no effect view.
            this.mImage.SetSprite(showItem.image);
            // Locked shows only the lock label; owned and in use shows InUse; owned but not in use
            // shows HasIt; otherwise the price is shown.
            if (canUse)
            {
                if (isOwn)
                {
                    mPrice.Hide();
                    bool isInUse = PlayerDataManager.instance.selfData.CheckInUse(showItemID);
                    if (isInUse)
                    {
                        mInUse.gameObject.SetActive(true);
                        mOpenLimit.gameObject.SetActive(false);
                        mHasIt.gameObject.SetActive(false);
                    }
                    else
                    {

                        mHasIt.gameObject.SetActive(true);
                        mOpenLimit.gameObject.SetActive(false);
                        mInUse.gameObject.SetActive(false);
                    }
                }
                else
                {
                    mHasIt.gameObject.SetActive(false);
                    mPrice.Show();
                    mOpenLimit.gameObject.SetActive(false);
                    mInUse.gameObject.SetActive(false);
                }
            }
            else
            {
                mHasIt.gameObject.SetActive(false);
                mPrice.Hide();
                mOpenLimit.gameObject.SetActive(true);
                // The cell's lock label uses the unlock row's own level, mConfig.unlock[0][1].
                mLimitText.text = "Lv" + mConfig.unlock[0][1] + "开启";
                mInUse.gameObject.SetActive(false);
            }
            mName.text = mConfig.name;
        }
    }
}
