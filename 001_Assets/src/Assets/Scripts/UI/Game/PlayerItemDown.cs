/*
 * Health bar drawn under a player, placed in the ItemUnderPlayer layer. Setters store HP, total
 * HP, colour and scale in fields and apply them only if the UI objects exist. InitGameObject
 * reapplies the stored values, so callers can set them before the prefab is created.
 */
using Assets.Lib.Fight.Effect;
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

namespace Assets.Scripts.UI.Game
{
    public class PlayerItemDown : WELDAREX.UI.Component.Data.AbsXMPrefab
    {
        int mTotalHP = 100;
        int mHP;
        float mScale = 1f;

        Color mColor = Color.white;

        Image mProgress;
        Image mHpBg;

        public PlayerItemDown():base("UI/PlayerItemDown")
        {

        }


        public PlayerItemDown(GameObject _obj) : base(_obj)
        {

        }

        public void SetHP(int HP)
        {
            mHP = HP;
            UpdateHpProgress();
        }

        public void SetTotalHP(int totalHP)
        {
            mTotalHP = totalHP;
            UpdateHpProgress();
        }

        public void SetColor(Color _color)
        {
            mColor = _color;
            // White acts as no fixed colour: the bar then takes its colour from the HP ratio in
            // UpdateHpProgress, while any other colour overrides that tint.
            if(mColor == Color.white)
            {
                UpdateHpProgress();
            } else if(mProgress != null)
            {
                mProgress.color = mColor;
            }
        }

        public void SetScale(float _scale)
        {
            mScale = _scale;
            if(m_obj != null)
            {
                m_obj.transform.localScale = new Vector3(_scale,_scale,_scale);
            }
        }


        protected override void InitGameObject()
        {
            Singleton<LayerManager>.instance.AddItemToLayer(m_obj, Layer.ItemUnderPlayer, true);
            // Moving to last sibling makes it draw after its siblings in the layer.
            m_obj.transform.SetAsLastSibling();

            mHpBg = m_obj.transform.FindChild("HPBar").GetComponent<Image>();
            mHpBg.material.renderQueue = 3100;
            mProgress = m_obj.transform.FindChild("HPBar/HP").GetComponent<Image>();
            mProgress.material.renderQueue = 3100;

            // Replays values stored before the object existed; SetColor with white also triggers
            // UpdateHpProgress.
            SetColor(mColor);
            SetScale(mScale);
            UpdateHpProgress();
        }

        //更新HP条长度
        private void UpdateHpProgress()
        {
            //计算血条长度
            float _percent = 1f * mHP / mTotalHP;
            // The ratio is clamped to 0..1, so overheal shows a full bar and negative HP an empty
            // one. Example: 50 of 100 gives 0.5 and a yellow bar.
            if (_percent > 1f)
            {
                _percent = 1f;
            }
            if (_percent < 0f)
            {
                _percent = 0f;
            }

            if (mProgress != null)
            {
                mProgress.fillAmount = _percent;
                if (mColor == Color.white)
                {
                    // Above 0.7 is green, 0.3 or below is red, and anything else is yellow; 71 of
                    // 100 is green and exactly 30 is red.
                    if (_percent > 0.7f)
                    {
                        mProgress.color = Color.green;
                    }
                    else if (_percent <= 0.3f)
                    {
                        mProgress.color = Color.red;
                    }
                    else
                    {
                        mProgress.color = Color.yellow;
                    }
                }
            }
        }
    }
}
