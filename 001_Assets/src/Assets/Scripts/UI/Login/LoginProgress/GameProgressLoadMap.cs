/*
 * The map-loading step of the login sequence. It first requests the share reward and a short URL.
 * When testFlag is 0 it loads the map straight away; otherwise it first loads extra map data for
 * id "10005" and loads the map in the completion callback.
 */
using Assets.Scripts.UI.RoleData;
using Lib.netProgress;
using lib.singleton;
using UnityEngine;
using Assets.Scripts.UI.Shop;
using Assets.Scripts.NetworkModule.NetworkCallback;

namespace Assets.Scripts.UI.Login.LoginProgress
{
    public class GameProgressLoadMap : AbsNetWorkProgress
    {
        public override void Excute()
        {
            Debug.LogError("申请分享");
            NetworkShop.RequestShareReward();

            ShopDataManager.instance.RequestShortUrl();


            if (PlayerDataManager.instance.testFlag == 0)
            {
                Debug.LogError("无需加载绿色测试地图");
                // This path marks resources as loaded and returns without switching the progress.
                LoginDataManager.instance.loadResourceComplete = true;
                global::Assets.Scripts.Scene.MapDataMgr.instance.LoadMap();
                return;
            }

            Debug.LogError("开始加载绿色测试地图");

            global::Assets.Scripts.Scene.MapDataMgr.instance.LoadOtehrMapData("10005", OnLoadComplete);
        }

        void OnLoadComplete()
        {
            LoginDataManager.instance.loadResourceComplete = true;
            Debug.LogError("加载绿色测试地图成功");

            global::Assets.Scripts.Scene.MapDataMgr.instance.LoadMap();
            // Passing null switches the game-server progress away from this step once the map is
            // loaded.
            NetWorkProgressMgr.instance.SwitchGameServerProgress(null);
        }

        /// <summary>
        /// The timeout does nothing, so this step only ends through the load callback.
        /// </summary>
        public override void OnTimeOut()
        {
            
        }
    }
}
