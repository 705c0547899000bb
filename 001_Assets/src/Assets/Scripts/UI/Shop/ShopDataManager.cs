/*
 * Holds the shop state shared by ShopPanel, GoodsItem and GoodsInfoPanel: the current and previous
 * tab, and the selected shop id. It also groups ShopConfig entries by type on first use, stores
 * coin counters for GetCoinPanel, and builds and caches a short share link in PlayerPrefs. The
 * constructor subscribes to the coin and shop update events so that either one redraws both the
 * shop window and the goods popup.
 */
using Assets.Lib.Event;
using Assets.Scripts.UI.Login;
using Assets.Scripts.WWWRequest;
using lib.config;
using lib.exportConfig;
using lib.singleton;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Assets.Scripts.UI.Shop
{
    public class ShopDataManager : Singleton<ShopDataManager>
    {
        public ShopDataManager()
        {
            Singleton<GlobalDispatcher>.instance.AddEventListener("GameEvent.UpdateCoin", OnUpdate);
            Singleton<GlobalDispatcher>.instance.AddEventListener("GameEvent.UpdateShop", OnUpdate);
        }
        /// <summary>
        /// Stays null until InitConfig fills it; each key is a ShopConfig.type and each list keeps
        /// the config dictionary's enumeration order.
        /// </summary>
        private Dictionary<int, List<ShopConfig>> mShopTabDic = null;
        /// <summary>
        /// ShopPanel rebuilds its goods grid only when preTab differs from curTab, then copies
        /// curTab into preTab. OpenPanel resets preTab to 0, which is not in mTabList, so the first
        /// display after opening always rebuilds.
        /// </summary>
        public int preTab;
        public int curTab;
        public int curIndex;

        public int todayCoin;
        public int totalCoin;

        /// <summary>
        /// Tab ids in display order; the first one, 2, becomes curTab when the shop opens.
        /// </summary>
        private List<int> mTabList = new List<int>() { 2, 1, 3 };

        /// <summary>
        /// Empty until a cached or freshly fetched short link is stored; preUrl falls back to the
        /// long form while it is empty.
        /// </summary>
        private string mShortUrl;

        public void OnUpdate()
        {
            UIManager.instance.UpdateUI(UIDefine.ShopPanel);
            UIManager.instance.UpdateUI(UIDefine.GoodsInfo);
            
        }

        public void OpenPanel()
        {
            preTab = 0;
            curTab = mTabList[0];
            UIManager.instance.AddNormalUI(UIDefine.ShopPanel);
        }

        public void ClosePanel()
        {
            UIManager.instance.RemoveNormalUI(UIDefine.ShopPanel);
        }

        /// <summary>
        /// Picking the already active tab does nothing; any other tab updates curTab and redraws,
        /// and ShopPanel then sees preTab != curTab and rebuilds the grid.
        /// </summary>
        public void ChangeTab(int _tabIndex)
        {
            if (this.curTab != _tabIndex)
            {
                curTab = _tabIndex;
                UIManager.instance.UpdateUI(UIDefine.ShopPanel);
            }
        }

        /// <summary>
        /// The grouping is built only on the first call; later calls reuse it.
        /// </summary>
        public void InitConfig()
        {
            if (mShopTabDic == null)
            {
                mShopTabDic = new Dictionary<int, List<ShopConfig>>();
                Dictionary<int, IConfig> shopDic = ConfigManager.instance.GetConfigDic<ShopConfig>(ConfigIndex.Shop);
                ShopConfig shopCfg;
                foreach (var item in shopDic)
                {
                    shopCfg = item.Value as ShopConfig;
                    if (!mShopTabDic.ContainsKey(shopCfg.type))
                    {
                        mShopTabDic.Add(shopCfg.type, new List<ShopConfig>());
                    }
                    (mShopTabDic[shopCfg.type]).Add(shopCfg);
                }
            }
        }

        public List<int> GetTabList()
        {
            return mTabList;
        }

        /// <summary>
        /// Returns null for a tab id with no configs.
        /// </summary>
        public List<ShopConfig> GetGoodsByTab(int _tab)
        {
            InitConfig();
            if (mShopTabDic.ContainsKey(_tab))
            {
                return mShopTabDic[_tab];
            }
            return null;
        }

        /// <summary>
        /// curIndex is set before the popup is added because GoodsInfoPanel reads it during
        /// display.
        /// </summary>
        public void OpenShopInfoPanel(int _id)
        {
            curIndex = _id;
            UIManager.instance.AddNormalUI(UIDefine.GoodsInfo);
        }

        public List<ShopConfig> GetCurTabGoods()
        {
            return GetGoodsByTab(curTab);
        }

        /// <summary>
        /// Stores both counters, then redraws GetCoinPanel.
        /// </summary>
        public void SetCoinData(int _todayCoin, int _totalCoin)
        {
            this.todayCoin = _todayCoin;
            this.totalCoin = _totalCoin;
            UIManager.instance.UpdateUI(UIDefine.GetCoinPanel);
        }


        #region 变长链接获取和缓存

        /// <summary>
        /// Returns the cached short link once mShortUrl is set. Otherwise it builds the long share
        /// link from the player id and name, choosing the host by GlobalDefine.isInner.
        /// </summary>
        private string preUrl
        {
            get
            {
                if (string.IsNullOrEmpty(mShortUrl))
                {
                    if (global::Lib.Define.GlobalDefine.isInner)
                    {
                        return "http://203.0.113.10:8084/?player_id=" + LoginDataManager.instance.playerId + "&player_name=" + LoginDataManager.instance.playerName;
                    }
                    else
                    {
                        return "http://share.example/shooting_share/?player_id=" + LoginDataManager.instance.playerId + "&player_name=" + LoginDataManager.instance.playerName;
                    }
                }
                else
                {
                    return mShortUrl;
                }
            }
        }

        //得到最终分享图片的外链
        private string preGetShortUrl
        {
            // Builds the short-link service request URL. It is also saved under the "longUrl" key
            // and compared with it later, so a change of player id, name or isInner makes the
            // cached short link unusable.
            get
            {
                if (global::Lib.Define.GlobalDefine.isInner)
                {
                    return "http://203.0.113.10:8084/getshort.php?player_id="
                        + LoginDataManager.instance.playerId
                        + "&player_name=" + LoginDataManager.instance.playerName;
                }
                else
                {
                    return "http://share.example/shooting_share/getshort.php?player_id="
                        + LoginDataManager.instance.playerId
                        + "&player_name=" + LoginDataManager.instance.playerName;
                }
            }
        }

        public string GetMyUrl()
        {
            return preUrl;
        }

        /// <summary>
        /// 请求短链接，如果有缓存，直接使用缓存
        /// </summary>
        public void RequestShortUrl()
        {
            //0.判断数据是否是同一个人
            bool isNew = false;
            // A cached link is reused only when the stored longUrl equals the current request URL
            // and a non-empty shortUrl is stored; isNew ends true on that hit, and any other case
            // queues a new fetch.
            string oldLongUrl = PlayerPrefs.GetString("longUrl");
            if (!string.IsNullOrEmpty(oldLongUrl))
            {
                if (oldLongUrl == preGetShortUrl)
                {
                    string url = PlayerPrefs.GetString("shortUrl");
                    if (!string.IsNullOrEmpty(url))
                    {
                        mShortUrl = url;
                        isNew = true;
                    }
                }
            }

            //1.如果不是同一人，或者没有缓存则申请短链接
            if (!isNew)
            {
                WWWRequestManager.instance.AddRequest(RequestShortUrlEnumerator());
                Debug.Log("没有缓存，申请短链接");
            }
            else
            {
                //是同一人,解析时间
                int preTime = PlayerPrefs.GetInt("getUrlTime");
                if (lib.utils.DateTimeUtils.GetUnixTimestamp() - preTime > 60 * 60 * 24)
                {
                    Debug.Log("经过时间太长，申请短链接");
                    //隔了一天多
                }
                else
                {
                    Debug.Log("使用缓存的短链接：" + mShortUrl);
                }
            }
        }

        /// <summary>
        /// Runs as a coroutine queued with WWWRequestManager. On success with a non-empty body, the
        /// body becomes mShortUrl and longUrl, shortUrl and the Unix fetch time are written to
        /// PlayerPrefs. An error or an empty body is only logged and leaves the earlier cache
        /// untouched.
        /// </summary>
        private IEnumerator RequestShortUrlEnumerator()
        {
            string _resquestUrl = preGetShortUrl;
            WWW _www = new WWW(_resquestUrl);
            yield return _www;
            if (_www.isDone)
            {
                if (string.IsNullOrEmpty(_www.error))
                {
                    if (!string.IsNullOrEmpty(_www.text))
                    {
                        mShortUrl = _www.text;
                        PlayerPrefs.SetString("longUrl", preGetShortUrl);
                        PlayerPrefs.SetString("shortUrl", mShortUrl);
                        PlayerPrefs.SetInt("getUrlTime", lib.utils.DateTimeUtils.GetUnixTimestamp());
                        Debug.Log("收到短链接：" + mShortUrl);
                    }
                    else
                    {
                        Debug.LogError("收到的短链接为空");
                    }

                }
                else
                {
                    Debug.LogError("收到的短链接有错误:" + _www.error);
                }
            }
        }
        #endregion 变长链接获取和缓存
    }
}
