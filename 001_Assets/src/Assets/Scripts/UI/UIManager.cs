/*
 * Manages three layers of UI panels (main, normal and hint), each an XMComponent built from a
 * named child of the root object given to Init, so Init must run before any other call. Panels are
 * made on demand by CreateUI from an integer id and cached in one dictionary per layer, so later
 * requests for that id in the same layer reuse the same instance. ShowMainUI clears the main
 * component before adding, so the new panel replaces whatever that layer showed, while the normal
 * and hint layers keep every panel added to them. Removing a panel detaches and hides it but keeps
 * it cached. Each change ends with Display on the component to refresh it.
 */
using UnityEngine;
using lib.singleton;
using WELDAREX.UI.Component.Data;
using WELDAREX.UI.Component.Data.UI;
using System.Collections.Generic;
using Assets.Scripts.UI.Game;
using Assets.Scripts.UI.Dead;
using Assets.Scripts.UI.GM;
using Assets.Scripts.UI.Rank;
using Assets.Scripts.UI.Setting;
using Assets.Scripts.UI.MyDebug;
using Assets.Scripts.UI.Login;
using Assets.Scripts.UI.Shop;
using Assets.Scripts.UI.Exchange;
using Assets.Scripts.UI.SelectWeapon;
using Assets.Scripts.UI.AddStar;

namespace Assets.Scripts.UI
{
    /// <summary>
    /// UI管理
    /// </summary>
    public class  UIManager : Singleton<UIManager>
    {
        //主UI
        private Dictionary<int, IXMDisplayData> mMainUIDic = new Dictionary<int, IXMDisplayData>();
        /// <summary>
        /// Main layer; ShowMainUI and ClearMainUI empty it before anything new is shown.
        /// </summary>
        private XMComponent mComponent;
        //普通UI
        private Dictionary<int, IXMDisplayData> mNormalUIDic = new Dictionary<int, IXMDisplayData>();

        private XMComponent mNormalComponent;
        //提示UI
        private Dictionary<int, IXMDisplayData> mHintUIDic = new Dictionary<int, IXMDisplayData>();

        private XMComponent mHintComponent;
        /// <summary>
        /// 初始化
        /// </summary>
        public void Init(GameObject _gameObject)
        {
            // If a named child is missing, FindChild returns null and reading gameObject throws a
            // NullReferenceException.
            mComponent = new XMComponent(_gameObject.transform.FindChild("UIComponent").gameObject);
            mNormalComponent = new XMComponent(_gameObject.transform.FindChild("UIComponentNormal").gameObject);
            mHintComponent = new XMComponent(_gameObject.transform.FindChild("UIComponentHint").gameObject);
        }

        /// <summary>
        /// Adds to the main layer without clearing it first; ShowMainUI is the path that clears.
        /// </summary>
        public void AddUI(IXMDisplayData _displayData)
        {
            mComponent.AddChild(_displayData);
            mComponent.Display();
        }

        public void AddNormalUI(IXMDisplayData _displayData)
        {
            mNormalComponent.AddChild(_displayData);
            mNormalComponent.Display();
        }

        public void AddHintUI(IXMDisplayData _displayData)
        {
            mHintComponent.AddChild(_displayData);
            mHintComponent.Display();
        }

        /// <summary>
        /// 添加UI
        /// </summary>
        /// <param name="_id"></param>
        public void AddNormalUI(int _id)
        {
            Debug.Log("显示Normal:" + UIDefine.GetKeyByDefine(_id));
            // The first request for an id creates and caches the panel. An id CreateUI does not
            // know caches null, and later calls keep reusing that null.
            if (!mNormalUIDic.ContainsKey(_id))
            {
                mNormalUIDic.Add(_id, CreateUI(_id));
            }

            AddNormalUI(mNormalUIDic[_id]);
        }
        /// <summary>
        /// 移除UI
        /// </summary>
        /// <param name="_id"></param>
        public void RemoveNormalUI(int _id)
        {
            // Ids never shown are ignored. The entry stays cached, so a later AddNormalUI shows
            // the same instance again.
            if (mNormalUIDic.ContainsKey(_id))
            {
                mNormalComponent.RemoveChild(mNormalUIDic[_id]);
                // The cached value can be null when CreateUI did not know the id, so Hide is
                // guarded.
                if (mNormalUIDic[_id] != null)
                {
                    mNormalUIDic[_id].Hide();
                }
                mNormalComponent.Display();
            }
        }

        /// <summary>
        /// 添加UI
        /// </summary>
        /// <param name="_id"></param>
        public void AddHintUI(int _id)
        {
            Debug.Log("显示Normal:" + UIDefine.GetKeyByDefine(_id));
            // The hint cache is separate from the normal cache, so one id used in both layers gets
            // two distinct instances.
            if (!mHintUIDic.ContainsKey(_id))
            {
                mHintUIDic.Add(_id, CreateUI(_id));
            }

            AddHintUI(mHintUIDic[_id]);
        }
        /// <summary>
        /// 移除UI
        /// </summary>
        /// <param name="_id"></param>
        public void RemoveHintUI(int _id)
        {
            if (mHintUIDic.ContainsKey(_id))
            {
                mHintComponent.RemoveChild(mHintUIDic[_id]);
                if (mHintUIDic[_id] != null)
                {
                    mHintUIDic[_id].Hide();
                }
                mHintComponent.Display();
            }
        }

        /// <summary>
        /// 创建UI
        /// </summary>
        /// <param name="_id"></param>
        /// <returns></returns>
        public IXMDisplayData CreateUI(int _id)
        {
            // Returns a new instance on every call, and caching is left to the callers. The main
            // and normal groupings below are only comments, since any layer may ask for any id.
            switch (_id)
            {
            //主UI
                //游戏主界面
                case UIDefine.GameUI:
                    return new GameUI();
                //场景1游戏开始界面
                case UIDefine.Login:
                    return new LoginView4();
                //场景1游戏结束界面
                case UIDefine.GameEndUI:
                    return new GameEndUI();
                //场景1游戏死亡界面
                case UIDefine.DeadUI:
                    return new DeadUI();
                //选择武器界面
                case UIDefine.SelectWeapon:
                    return new SelectWeaponPanel();
                //商店
                case UIDefine.ShopPanel:
                    return new ShopPanel();
                //排行榜
                case UIDefine.LevelChangeAnimation:
                    return new RankAnimation();
                //设置界面
                case UIDefine.SettingUI:
                    return new SettingView();


            //普通UI
                //Log界面
                case UIDefine.Log:
                    return new LogUI();
                //GM界面
                case UIDefine.GM:
                    return new GMView();

                //失去焦点
                case UIDefine.LostFocus:
                    return new LostFocus();
                //提示框
                case UIDefine.HintWindow:
                    return new HintWindow();
                //兑换界面
                case UIDefine.UIExchange:
                    return new ExchangePanel();

                //购买界面
                case UIDefine.BuyFrame:
                    return new BuyFrame();
                //商品信息界面
                case UIDefine.GoodsInfo:
                    return new GoodsInfoPanel();
                //动态加星界面
                case UIDefine.AddStarAnimation:
                   return new AddStarAnimationPanel();

                //获取钻石界面
                case UIDefine.GetCoinPanel:
                    return new GetCoinPanel();
            }

            // Unknown ids give null, and callers store that null in their cache.
            return null;
        }

       /// <summary>
        /// 显示UI
       /// </summary>
       /// <param name="_id"></param>
        public void ShowMainUI(int _id)
        {
            Debug.Log("显示UI:"+UIDefine.GetKeyByDefine(_id));
            
            if (!mMainUIDic.ContainsKey(_id))
            {
                mMainUIDic.Add(_id, CreateUI(_id));
            }

            // Clearing first makes the new panel replace the previous main panel. The old instance
            // stays in mMainUIDic, so showing its id again reuses it.
            mComponent.ClearChild();
            AddUI(mMainUIDic[_id]);
        }

        /// <summary>
        /// Empties the main layer on screen but keeps every cached main panel.
        /// </summary>
        public void ClearMainUI()
        {
            mComponent.ClearChild();
            mComponent.Display();
        }

        /// <summary>
        /// Redraws the cached panel for this id in the main and normal caches. The hint cache is
        /// not checked. Ids never created are skipped, and an id cached in both layers has both
        /// instances redrawn.
        /// </summary>
        public void UpdateUI(int _type)
        {
            if (mMainUIDic.ContainsKey(_type))
            {
                mMainUIDic[_type].Display();
            }
            if (mNormalUIDic.ContainsKey(_type))
            {
                mNormalUIDic[_type].Display();
            }
        }
    }
}
