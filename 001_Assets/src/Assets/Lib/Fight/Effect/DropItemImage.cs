/*
 * Sprite-based view for a dropped item. It is made of an icon mesh taken from SequencePool and,
 * when a background is wanted, a pooled TeamHalo that follows the icon's position, scale and
 * alpha. Destroy returns both pieces to their pools and nulls them, after which the null-checked
 * setters do nothing.
 */
using UnityEngine;
using Lib.Fight.Data;
using lib.singleton;
using lib.resource;
using lib.view;
using Lib.Role;
using Assets.Lib.Fight.Manager;

namespace Assets.Lib.Fight.Effect
{
    public class DropItemImage : IDropItemView
    {
        SpriteMesh mItemIcon;
        bool mHasBg;
        /// <summary>
        /// Halo size passed to TeamHalo.SetSize when a background is used.
        /// </summary>
        const float HALO_SIZE = 2.5f;
        TeamHalo mTeamHalo;
        public DropItemImage(string _icon,bool _hasBg=true)
        {
            mItemIcon = SequencePool.GetSpriteMesh(_icon,true);
            mItemIcon.name = "DropItem";
            // The halo exists only when _hasBg is true, so the halo-related setters do nothing
            // without it.
            mItemIcon.SetFace(3);
            mHasBg = _hasBg;
            if (mHasBg)
            {
                mTeamHalo = ObjectPool.GetObject<TeamHalo>();
                mTeamHalo.SetSize(HALO_SIZE);
            }
        }
        public void SetAlpha(float _alpha)
        {
            if (mItemIcon!=null)
            {
                // The icon keeps a white tint and only its alpha changes; color tinting reaches
                // the halo alone, through SetColor.
                mItemIcon.SetColor(new Color(1, 1, 1, _alpha));
            }
            if (mTeamHalo != null)
            {
                mTeamHalo.SetAlpha(_alpha);
            }
        }
        public void SetColor(Color _color)
        {
            if (mTeamHalo!=null)
            {
                mTeamHalo.SetColor(_color);
            }
        }

        public void SetPosition(Vector3 _position)
        {
            if(mItemIcon!=null)
            {
                mItemIcon.SetPosition(_position);
            }
            if (mTeamHalo != null)
            {
                mTeamHalo.SetLocationPosition(_position);
            }
            
        }

        public void SetScale(float _scale)
        {
            if (mItemIcon != null)
            {
                mItemIcon.SetScale(_scale);
            }
            if (mTeamHalo != null)
            {
                mTeamHalo.SetScale(_scale);
            }
        }

        public void OnNatureFrame(int _deltaTime)
        {
        }


        public void SetEulerAngles(Vector3 _angle)
        {
            mItemIcon.SetEulerAngles(_angle);
        }


        public void Destroy()
        {
            if (mTeamHalo != null)
            {
                ObjectPool.Recycle(mTeamHalo);
                mTeamHalo = null;
            }
            if (mItemIcon != null)
            {
                // Restores full opacity before recycling, so the next user of the pooled mesh does
                // not start with a blink fade.
                mItemIcon.SetAlpha(1);
                SequencePool.RecycleSpriteMesh(mItemIcon);
                mItemIcon = null;
            }
            
        }
    }
}
