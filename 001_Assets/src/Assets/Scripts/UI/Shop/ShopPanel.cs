/*
 * Draws the main shop window: a tab bar filled from ShopDataManager's tab list, a vertically
 * scrolling grid of GoodsItem cells for the current tab, and the player's coin count. TabItem and
 * GoodsItem instances are pooled in lists and reused across displays. The grid is rebuilt only
 * when ShopDataManager.curTab differs from preTab; every other redraw, such as one triggered by a
 * coin update event, just displays the existing cells again.
 */
using Assets.Scripts.UI.RoleData;
using Lib.Define;
using lib.callback;
using lib.config;
using lib.exportConfig;
using lib.singleton;
using lib.utils;
using NetworkModule;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using WELDAREX.UI.Component;
using WELDAREX.UI.Component.Data.UI;

namespace Assets.Scripts.UI.Shop
{
    public class ShopPanel : AbsMainUI
    {
        private XMUIComponent mTabBar;
        private XMScrollComponent mGoodsComponent;
        private UnityEngine.UI.Button mBtnClose;

        private PriceItem mMoney;
        private Button mBtnGetCoin;

        /// <summary>
        /// The pools only grow. After ClearChild, entries beyond the current count stay in the
        /// lists but are not added back to a component.
        /// </summary>
        List<GoodsItem> mGoodsItemList = new List<GoodsItem>();
        List<TabItem> mTabItemList = new List<TabItem>();
        public ShopPanel()
            : base(UIDefine.ShopPanel)
        {
        }

        protected override void InitGameObject()
        {
            this.mBtnClose = this.m_obj.transform.FindChild("Frame/CloseBtn").GetComponent<UnityEngine.UI.Button>();
            this.mMoney = new PriceItem(this.m_obj.transform.FindChild("Frame/Coin").gameObject);
            this.mBtnGetCoin = this.m_obj.transform.FindChild("Frame/Button").GetComponent<Button>();

            this.mTabBar = new WELDAREX.UI.Component.Data.UI.XMUIComponent(this.m_obj.transform.FindChild("Frame/TabBar").gameObject);
            // Tabs are laid out left-aligned in one horizontal row and sized to their content
            // width.
            this.mTabBar.SetAlign(new WELDAREX.UI.Component.XMAlign() { alignType = WELDAREX.UI.Component.XMAlignType.left, direct = WELDAREX.UI.Component.XMAlignDirect.horizon, matchChildWidth = true, matchChildHeight = false });


            this.mGoodsComponent = new WELDAREX.UI.Component.Data.UI.XMScrollComponent(this.m_obj.transform.FindChild("Frame/ItemContainer/Container").gameObject);
            this.mGoodsComponent.isScrollVerticle = true;
            // Goods are laid out in justified rows of four and scroll vertically.
            this.mGoodsComponent.SetAlign(new WELDAREX.UI.Component.XMAlign() { alignType = WELDAREX.UI.Component.XMAlignType.justify, direct = WELDAREX.UI.Component.XMAlignDirect.horizon, matchChildWidth = false, matchChildHeight = true, rowCount = 4 });
            this.mBtnClose.onClick.AddListener(OnClose);
            this.mBtnGetCoin.onClick.AddListener(OnGetCoin);

        }

        private void OnClose()
        {
            ShopDataManager.instance.ClosePanel();
        }

        private void OnGetCoin()
        {
            UIManager.instance.AddNormalUI(UIDefine.GetCoinPanel);
        }
        protected override void RealDisplay()
        {
            base.RealDisplay();


            List<int> tabList = ShopDataManager.instance.GetTabList();
            // The tab bar is cleared and refilled on every display; SetIndex passes each pooled
            // TabItem its tab id from the list.
            mTabBar.ClearChild();
            for (int i = 0; i < tabList.Count; i++)
            {
                if (this.mTabItemList.Count <= i)
                {
                    this.mTabItemList.Add(new TabItem());
                }
                mTabBar.AddChild(mTabItemList[i]);
                mTabItemList[i].SetIndex(tabList[i]);
            }

            mTabBar.Display();

            // Copying curTab into preTab first makes the next redraw skip the rebuild until the
            // tab changes again.
            if (ShopDataManager.instance.preTab != ShopDataManager.instance.curTab)
            {
                ShopDataManager.instance.preTab = ShopDataManager.instance.curTab;


                List<ShopConfig> itemCfgList = ShopDataManager.instance.GetCurTabGoods();
                mGoodsComponent.ClearChild();


                for (int i = 0; i < itemCfgList.Count; i++)
                {
                    if (this.mGoodsItemList.Count <= i)
                    {
                        this.mGoodsItemList.Add(new GoodsItem());
                    }
                    this.mGoodsItemList[i].SetConfig(itemCfgList[i]);
                    this.mGoodsComponent.AddChild(this.mGoodsItemList[i]);
                    this.mGoodsItemList[i].Show();
                }
                this.mGoodsComponent.Display();
                // Scrolling back to the top happens only on a rebuild, so a plain redraw keeps the
                // current scroll position.
                this.mGoodsComponent.SetToTop();
            }
            else
            {
                this.mGoodsComponent.Display();
            }

            // Uses the int overload of SetCount, which also repositions the coin widget's info
            // button.
            this.mMoney.SetCount(PlayerDataManager.instance.selfData.info.coin);
        }
    }
}
