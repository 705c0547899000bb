/*
 * Shows a detail popup for the shop entry whose id is held in ShopDataManager.instance.curIndex,
 * so that id must be set before the panel is added, as ShopDataManager.OpenShopInfoPanel does. On
 * each display the panel reads the ShopConfig for that id and follows its first item_list entry to
 * an ItemConfig. From the player's level, ownership and in-use state it then picks one of four
 * control layouts: buy with price, use, unuse, or a level lock. The buy, use and unuse handlers
 * look the same config up again from curIndex instead of caching it. Use and unuse close the panel
 * after sending their request, while buying leaves it open; ShopDataManager redraws it when the
 * coin or shop update events fire.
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
using lib.callback;
using Assets.Scripts.UI.EffectView;
using Assets.Scripts.UI.RoleData;
namespace Assets.Scripts.UI.Shop
{
    public class GoodsInfoPanel : AbsMainUI
    {
        private UnityEngine.UI.Button mBtnClose;
        private UnityEngine.UI.Button mBg;
        private Text mName;
        private UISpriteItem mNormalImage;
        private RawImage mEffectImage;
        /// <summary>
        /// Wraps the Frame/GoldItem object; it carries the price text and is hidden in every layout
        /// that offers no purchase.
        /// </summary>
        private PriceItem mPrice;
        private Button mConfirmBtn;
        private Button mBtnUse;
        private Button mBtnUnUse;
        /// <summary>
        /// Container shown only in the level-lock layout; mLimitText is its child label.
        /// </summary>
        private GameObject mOpenLimit;
        private Text mLimitText;

        /// <summary>
        /// Status labels: after RealDisplay at most one of mInUse and mHasIt is active, and both
        /// are off unless the item is owned and unlocked.
        /// </summary>
        private Text mInUse;
        private Text mHasIt;

        public GoodsInfoPanel() : base(UIDefine.GoodsInfo)
        {
        }

        /// <summary>
        /// Every child is found by a fixed path under m_obj; if a path does not exist in the
        /// prefab, FindChild returns null and the chained GetComponent call throws.
        /// </summary>
        protected override void InitGameObject()
        {
            this.mName = this.m_obj.transform.FindChild("Frame/Name").GetComponent<Text>();
            this.mEffectImage = this.m_obj.transform.FindChild("Frame/EffectImage").GetComponent<RawImage>();
            this.mNormalImage = new UISpriteItem(this.m_obj.transform.FindChild("Frame/NormalImage").GetComponent<Image>());
            this.mNormalImage.LimitHeight(180);

            this.mPrice = new PriceItem(this.m_obj.transform.FindChild("Frame/GoldItem").gameObject);

            this.mConfirmBtn = m_obj.transform.FindChild("Frame/ConfirmItem/ConfirmBtn").GetComponent<UnityEngine.UI.Button>();
            this.mBtnUse = m_obj.transform.FindChild("Frame/ConfirmItem/BtnUse").GetComponent<UnityEngine.UI.Button>();
            this.mBtnUnUse = m_obj.transform.FindChild("Frame/ConfirmItem/BtnUnUse").GetComponent<UnityEngine.UI.Button>();
            this.mBtnClose = m_obj.transform.FindChild("Frame/CloseBtn").GetComponent<UnityEngine.UI.Button>();

            this.mBg = this.m_obj.transform.FindChild("Bg").GetComponent<UnityEngine.UI.Button>();

            this.mOpenLimit = this.m_obj.transform.FindChild("Frame/ConfirmItem/OpenLimit").gameObject;
            this.mLimitText = this.mOpenLimit.transform.FindChild("Text").GetComponent<Text>();

            this.mInUse = this.m_obj.transform.FindChild("Frame/ConfirmItem/InUse").GetComponent<Text>();
            this.mHasIt = m_obj.transform.FindChild("Frame/ConfirmItem/HasIt").GetComponent<Text>();

            // The close button and the background button share OnClose, so a tap on the background
            // also dismisses the popup.
            this.mConfirmBtn.onClick.AddListener(OnBuy);
            this.mBtnUse.onClick.AddListener(OnUse);
            this.mBtnUnUse.onClick.AddListener(OnUnUse);
            this.mBtnClose.onClick.AddListener(OnClose);
            this.mBg.onClick.AddListener(OnClose);
        }

        /// <summary>
        /// Checks coins locally against the second value of the first price row before any request.
        /// For example, with price[0] = {x, 300}, 250 coins shows the hint instead, while exactly
        /// 300 coins passes because the test is greater-or-equal.
        /// </summary>
        private void OnBuy()
        {
            int itemID = ShopDataManager.instance.curIndex;
            ShopConfig curConfig = ConfigManager.instance.GetConfigByKey<ShopConfig>(ConfigIndex.Shop, itemID);
            if (PlayerDataManager.instance.selfData.info.coin >= curConfig.price[0][1])
            {
                Assets.Scripts.NetworkModule.NetworkCallback.NetworkShop.RequestBuyItem(ShopDataManager.instance.curIndex);
            }
            else
            {
                // When coins fall short, no request is sent; a confirm/cancel hint is shown with
                // CloseAndOpenGetCoin attached as its callback.
                HintManager.instance.ShowHint("你的猫币不足", HintStyle.ConfirmCancel, null, new Callback(CloseAndOpenGetCoin), "", "赚猫币");
            }
        }

        /// <summary>
        /// Only adds GetCoinPanel on top; this popup is not removed here.
        /// </summary>
        private void CloseAndOpenGetCoin()
        {
            UIManager.instance.AddNormalUI(UIDefine.GetCoinPanel);
        }

        /// <summary>
        /// Sends the first item id of the shop entry (item_list[0][0]), not the shop id, then
        /// removes the popup.
        /// </summary>
        private void OnUse()
        {
            int itemID = ShopDataManager.instance.curIndex;
            ShopConfig curConfig = ConfigManager.instance.GetConfigByKey<ShopConfig>(ConfigIndex.Shop, itemID);
            NetworkPlayerInfo.RequestChangeDress(curConfig.item_list[0][0]);
            UIManager.instance.RemoveNormalUI(UIDefine.GoodsInfo);
        }

        private void OnUnUse()
        {
            int itemID = ShopDataManager.instance.curIndex;
            ShopConfig curConfig = ConfigManager.instance.GetConfigByKey<ShopConfig>(ConfigIndex.Shop, itemID);
            NetworkPlayerInfo.RequestUnUseDress(curConfig.item_list[0][0]);
            UIManager.instance.RemoveNormalUI(UIDefine.GoodsInfo);
        }

        private void OnClose()
        {
            UIManager.instance.RemoveNormalUI(UIDefine.GoodsInfo);
        }

        /// <summary>
        /// Recomputes every control's visibility on each call, because the same instance is redrawn
        /// after buying, using or switching items and must not keep the previous layout.
        /// </summary>
        protected override void RealDisplay()
        {
            base.RealDisplay();

            int itemID = ShopDataManager.instance.curIndex;
            ShopConfig curConfig = ConfigManager.instance.GetConfigByKey<ShopConfig>(ConfigIndex.Shop, itemID);

            bool canUse = true;
            // Only an unlock row whose first value is 1 counts as a level requirement, with the
            // required level as its second value. With unlock[0] = {1, 10}, level 8 locks the
            // entry and level 10 unlocks it, since the test is strict greater-than. An empty
            // unlock array leaves the entry usable.
            if (curConfig.unlock.Length > 0 && curConfig.unlock[0][0] == 1 && curConfig.unlock[0][1] > PlayerDataManager.instance.selfData.Level)
            {
                canUse = false;
            }

            // The price text is filled even when mPrice is hidden just after, so it is already
            // current when a later display shows it.
            mPrice.SetCount(curConfig);

            bool isOwn = false;
            int showItemID = curConfig.item_list[0][0];
            ItemConfig showItem = ConfigManager.instance.GetConfigByKey<ItemConfig>(ConfigIndex.Item, showItemID);
            // Ownership is detected only for items with single_flag 1; any other item shows the
            // buy layout whenever it is unlocked.
            if (showItem.single_flag == 1 && PlayerDataManager.instance.selfData.CheckHasSingleItem(showItemID))
            {
                isOwn = true;
            }
            if (canUse)
            {
                if (isOwn)
                {
                    mPrice.Hide();
                    // 按钮
                    mConfirmBtn.gameObject.SetActive(false);
                    // An owned item in use offers UnUse and the InUse label; an owned item not in
                    // use offers Use and the HasIt label.
                    bool isInUse = PlayerDataManager.instance.selfData.CheckInUse(showItemID);
                    if (isInUse)
                    {
                        mHasIt.gameObject.SetActive(false);
                        mBtnUse.gameObject.SetActive(false);
                        mBtnUnUse.gameObject.SetActive(true);
                        mInUse.gameObject.SetActive(true);
                    }
                    else
                    {
                        mHasIt.gameObject.SetActive(true);
                        mInUse.gameObject.SetActive(false);
                        mBtnUse.gameObject.SetActive(true);
                        mBtnUnUse.gameObject.SetActive(false);
                    }
                    mOpenLimit.gameObject.SetActive(false);
                }
                else
                {
                    mPrice.Show();

                    mHasIt.gameObject.SetActive(false);
                    mInUse.gameObject.SetActive(false);


                    mConfirmBtn.gameObject.SetActive(true);
                    mBtnUse.gameObject.SetActive(false);
                    mBtnUnUse.gameObject.SetActive(false);
                    mOpenLimit.gameObject.SetActive(false);
                }

            }
            else
            {
                mPrice.Hide();

                mHasIt.gameObject.SetActive(false);
                mInUse.gameObject.SetActive(false);
                mConfirmBtn.gameObject.SetActive(false);
                mBtnUse.gameObject.SetActive(false);
                mBtnUnUse.gameObject.SetActive(false);
                mOpenLimit.gameObject.SetActive(true);
                // The lock label takes its level from the ItemConfig's levelLimit field.
                mLimitText.text = "Lv" + showItem.levelLimit + "开启";
            }
            mName.text = curConfig.name;
            // The item's type pair selects the preview. Pairs (1,1) and (1,2) show the effect
            // RawImage driven by EffectViewManager, passing param for the first and the item id
            // for the second. Pair (1,3) shows the static sprite. Any other pair changes neither
            // image, so both keep whatever the last display set.
            if (showItem.item_type1 == 1 && showItem.item_type2 == 1)
            {
                mEffectImage.gameObject.SetActive(true);
                mNormalImage.gameObject.SetActive(false);
                EffectViewManager.instance.ShowCircle(showItem.param);
            }
            else if (showItem.item_type1 == 1 && showItem.item_type2 == 2)
            {
                mEffectImage.gameObject.SetActive(true);
                mNormalImage.gameObject.SetActive(false);
                EffectViewManager.instance.ShowPifeng(showItem.id);
            }
            else if (showItem.item_type1 == 1 && showItem.item_type2 == 3)
            {
                mEffectImage.gameObject.SetActive(false);
                mNormalImage.gameObject.SetActive(true);
                mNormalImage.SetSprite(showItem.image);
            }
        }
    }
}
