/*
 * Poolable on-screen marker. It shows a coloured, labelled point over a world position, or, when
 * that position is outside the camera's view range, an arrow on the view edge pointing toward it
 * from the main player. The prefab arrives through a ResourceManager callback, so colour, text,
 * position and active state are kept in fields and replayed in OnGetGameObject. Reset and Clear
 * are the pool hooks and only toggle visibility.
 */
using Assets.Lib.Fight.Effect;
using Assets.Lib.Fight.Manager.Event;
using Assets.Scripts.Scene;
using Assets.Scripts.UI.Game;
using global::Lib.Role;
using lib.callback;
using lib.exportConfig;
using lib.resource;
using lib.singleton;
using lib.utils;
using lib.view;
using UnityEngine;
using UnityEngine.UI;
using WELDAREX.UI.Component.Data;

namespace Assets.Scripts.UI.Game.PlayerPoint
{
    public class PlayerPoint : WELDAREX.UI.Component.Data.IPool
    {
        GameObject mItem;
        Image mImage;
        Text mText;
        Color mColor;

        string mContent;
        Vector3 mPos;
        bool mActiveSelf;


        public PlayerPoint()
        {
            Singleton<ResourceManager>.instance.GetResourceForPrefab("UI/PlayerPoint", OnGetGameObject);
        }

        private void OnGetGameObject(ResourceProxy _resourceProxy)
        {
            mItem = _resourceProxy.GetGameObject();
            Singleton<LayerManager>.instance.AddItemToLayer(mItem, Layer.ItemOnPlayer, true);

            mImage = mItem.transform.FindChild("ThePoint/Image").GetComponent<Image>();
            mText = mItem.transform.FindChild("ThePoint/Text").GetComponent<Text>();

            // The stored active flag is saved first because the SetPosition replay below calls
            // SetActive(true), which would otherwise undo a Clear made before loading.
            bool _active = mActiveSelf;
            SetColor(mColor);
            SetText(mContent);
            SetPosition(mPos);
            SetActive(_active);
        }

        public void SetColor(Color _color)
        {
            mColor = _color;
            if (mImage != null)
            {
                mImage.color = _color;
            }
        }

        public void SetText(string _text)
        {
            mContent = _text;
            if (mText != null)
            {
                mText.text = _text;
            }
        }

        public void SetPosition(Vector3 _pos)
        {
            mPos = _pos;
            // Setting a position always makes the marker visible again, even if it was cleared.
            SetActive(true);

            if (Singleton<lib.Manager.PlayerManager>.instance.m_mainPlayer == null)
            {
                return;
            }

            if(mItem == null)
            {
                return;
            }

            Vector3 _movePos = new Vector3(_pos.x, _pos.y + 1, _pos.z);

            //处于镜头内的是显示的区域
            Vector4 _ViewRange = Singleton<global::Lib.Fight.Manager.CameraController>.instance.viewRange;
            // viewRange is compared as x = left, y = bottom, z = right, w = top; the marker counts
            // as visible when the point one unit above the target lies inside.
            if (_movePos.x < _ViewRange.x || _movePos.x > _ViewRange.z ||
                _movePos.y < _ViewRange.y || _movePos.y > _ViewRange.w
                )
            {
                //处于视野外的X个点显示
                Vector3 _playerPos = Singleton<lib.Manager.PlayerManager>.instance.m_mainPlayer.data.displayMoveData.position;
                Vector3 _dir = _pos - _playerPos;
                _dir = _dir.normalized;
                float _min_x = 1000;
                float _min_y = 1000;
                // For each axis this computes the distance along the unit direction from the
                // player to that side's edge. The value 1000 stays when the direction has no
                // component on that axis, and the nearer edge wins. Example: player (0,0), range x
                // -10..10 and y -5..5, target (20,0): dir is (1,0), x gives 10, y stays 1000, so
                // the marker sits at (10,0).
                if (_dir.x > 0)
                {
                    _min_x = (_ViewRange.z - _playerPos.x) / _dir.x;
                }
                else if (_dir.x < 0)
                {
                    _min_x = (_ViewRange.x - _playerPos.x) / _dir.x;
                }
                if (_dir.y > 0)
                {
                    _min_y = (_ViewRange.w - _playerPos.y) / _dir.y;
                }
                else if (_dir.y < 0)
                {
                    _min_y = (_ViewRange.y - _playerPos.y) / _dir.y;
                }
                if (_min_x > _min_y)
                {
                    _pos = _playerPos + _dir * _min_y;
                }
                else
                {
                    _pos = _playerPos + _dir * _min_x;
                }

                float _angle = Mathf.Atan2(_dir.y, _dir.x) / Mathf.PI * 180;
                // The rotation adds 90 to the direction angle; in the example above the angle is 0
                // and the marker is turned 90 degrees.
                mItem.transform.localEulerAngles = new Vector3(0,0,90 + _angle);
                mItem.transform.localPosition = _pos;
            }
            else
            {
                mItem.transform.localEulerAngles = new Vector3(0, 0, 0);
                mItem.transform.localPosition = _movePos;

            }
        }

        public void Reset()
        {
            SetActive(true);
        }

        public void Clear()
        {
            SetActive(false);
        }

        private void SetActive(bool _active)
        {
            mActiveSelf = _active;
            if(mItem != null)
            {
                mItem.SetActive(mActiveSelf);
            }
        }
    }
}
