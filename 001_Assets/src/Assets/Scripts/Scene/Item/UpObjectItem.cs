/*
 * Shows one map decoration as a UI Image and fades it in and out. EnterWorld requests a sprite by
 * a path built from the current map name and the vo's resName, so upObjectVo must be set first.
 * LoadItemBack creates the object on the MapItemOn layer and places, sizes and rotates it from the
 * vo. SetActive registers ItemAlphaChange with the DelayerManager, and each call steps alpha
 * toward 255 or 0 until it removes itself. LeaveWorld cancels any running fade and destroys the
 * object.
 */
using lib;
using lib.callback;
using lib.singleton;
using lib.view;
using lib.resource;

using UnityEngine;
using UnityEngine.UI;

using Assets.Scripts.Scene.Vo;
using Assets.Lib.Fight.Manager;

namespace Assets.Scripts.Scene.Item
{
    public class UpObjectItem
    {
        private UpObjectVo m_upObjectVo;
        public UpObjectVo upObjectVo
        {
            get { return m_upObjectVo; }
            set { m_upObjectVo = value; }
        }

        private GameObject goItem;
        private Image imgItem;
        private DelayItem curDelayItem;        
        /// <summary>
        /// Starts opaque, so a first SetActive(true) changes nothing.
        /// </summary>
        private bool isUp = true;
        private bool isLeft;
        private int curAlpha = 255;

        public void EnterWorld()
        {
            isLeft = false;
            Singleton<ResourceManager>.instance.GetResourceForSprite(
                "Scene/" + Singleton<MapDataMgr>.instance.mapData.mapName + "/" + m_upObjectVo.resName + ".png",
                new Callback<ResourceProxy>(LoadItemBack)
            );
        }

        private void LoadItemBack(ResourceProxy _resourceProxy)
        {
            // LeaveWorld may run before loading ends; isLeft stops a late callback from creating
            // an object nobody destroys.
            if (isLeft) return;
            goItem = new GameObject();
            goItem.name = "UpObjectItem";
            imgItem = goItem.AddComponent<Image>();
            Singleton<LayerManager>.instance.AddItemToLayer(goItem, Layer.MapItemOn, true);

            imgItem.rectTransform.localPosition = new Vector3(m_upObjectVo.posX, m_upObjectVo.posY, 0);
            imgItem.rectTransform.sizeDelta = new Vector2(m_upObjectVo.sizeX, m_upObjectVo.sizeY);
            imgItem.transform.eulerAngles = new Vector3(0, 0, m_upObjectVo.angle);
            imgItem.sprite = _resourceProxy.GetSpriteFromAtlas(m_upObjectVo.resName);
        }

        public void LeaveWorld()
        {
            isLeft = true;
            if (curDelayItem != null)
            {
                Singleton<DelayerManager>.instance.RemoveDelayer(curDelayItem);
                curDelayItem = null;
            }
            Object.Destroy(goItem);
            goItem = null;
        }

        public void SetActive(bool isShow)
        {
            if (goItem == null) return;
            // Flipping isUp during a fade reverses it from the current alpha and reuses the
            // running delayer.
            if (isUp == isShow) return;
            isUp = isShow;

            if (curDelayItem == null)
            {
                curDelayItem = Singleton<DelayerManager>.instance.AddDelayer(0.0f, new Callback(ItemAlphaChange), -1);
            }
        }

        /// <summary>
        /// Alpha is applied before each 10-step change; a fade-out from 255 applies 255, 245, down
        /// to 5, then clamps to 0 and stops, 27 calls.
        /// </summary>
        private void ItemAlphaChange()
        {
            if (isUp)
            {
                if (curAlpha >= 255)
                {
                    curAlpha = 255;
                    Singleton<DelayerManager>.instance.RemoveDelayer(curDelayItem);
                    curDelayItem = null;
                }
            }
            else
            {
                if (curAlpha <= 0)
                {
                    curAlpha = 0;
                    Singleton<DelayerManager>.instance.RemoveDelayer(curDelayItem);
                    curDelayItem = null;
                }
            }
            imgItem.color = new Color(1f, 1f, 1f, curAlpha/255f);
            curAlpha += (isUp ? 10 : -10);
        }
    }
}
