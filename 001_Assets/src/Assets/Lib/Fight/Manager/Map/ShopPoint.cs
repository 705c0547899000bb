/*
 * Shows a shop view on the map and opens the exchange panel while the main player stands within
 * 3.5 units of the point. The view prefab, taken from UI config 15, loads asynchronously, so
 * Destroy can run before the load finishes; mDestroyed makes the late callback do nothing.
 * mHasOpen keeps OpenPanel and ClosePanel paired, each firing only when the player enters or
 * leaves the range.
 */
using lib.exportConfig;
using lib.Manager;
using lib.resource;
using lib.singleton;
using lib.view;
using UnityEngine;
using WELDAREX.UI.Component.Data;

namespace Assets.Lib.Fight.Manager.Map
{
    public class ShopPoint:ILogicItem
    {
        private Vector3 mPosition;
        private int mCount;
        private bool mHasOpen = false;
        private bool mDestroyed = false;
        GameObject mPointView;
        public ShopPoint( Vector3 _pos )
        {
            mPosition = _pos;
            CheckPointView();
        }
        private void CheckPointView( )
        {
            UIConfig config = Singleton<lib.config.ConfigManager>.instance.GetConfigByKey<UIConfig>( ConfigIndex.UI,15 );
            Singleton<lib.resource.ResourceManager>.instance.GetResourceForPrefab( config.prefab, new lib.callback.Callback<ResourceProxy>( OnLoadPrefabSuccess ) );
        }
        /// <summary>
        /// Runs once the prefab is ready, possibly after Destroy; the view is first added to the
        /// map item layer, then placed at the point in local coordinates.
        /// </summary>
        private void OnLoadPrefabSuccess( ResourceProxy _proxy )
        {
            if ( mDestroyed )
            {
                return;
            }
            mPointView = _proxy.GetGameObject( );
            Singleton<LayerManager>.instance.AddItemToLayer( mPointView, lib.view.Layer.MapItem, true );
            mPointView.transform.localPosition = mPosition;
            mPointView.transform.SetSiblingIndex( 2 );
        }
        public void OnLogicFrame(int _deltaTime)
        {
            // With no main player nothing changes, so an open panel stays open until the player
            // reappears and walks away or Destroy runs.
            if ( Singleton<PlayerManager>.instance.m_mainPlayer != null )
            {
                if ( Vector3.Distance( Singleton<PlayerManager>.instance.m_mainPlayer.position, mPosition ) < 3.5f )
                {
                    if ( !mHasOpen )
                    {
                        mCount += _deltaTime;
                        mHasOpen = true;
                        Singleton<Assets.Scripts.UI.Exchange.ExchangePanelDataManager>.instance.OpenPanel();
                    }
                    return;
                }
                else
                {
                    if ( mHasOpen )
                    {
                        mHasOpen = false;
                        Singleton<Assets.Scripts.UI.Exchange.ExchangePanelDataManager>.instance.ClosePanel();
                    }
                    mCount = 0;
                }
            }
        }
        public void Destroy( )
        {
            // Set first so that a load still in flight discards its view instead of attaching it
            // after cleanup.
            mDestroyed = true;
            // A match that ends beside the point must not leave its panel open over the lobby.
            if ( mHasOpen ) Singleton<Assets.Scripts.UI.Exchange.ExchangePanelDataManager>.instance.ClosePanel();
            if ( mPointView != null )
            {
                GameObject.Destroy( mPointView );
                mPointView = null;
            }
        }
    }
}
