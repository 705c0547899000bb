/*
 * Overlay drawn above a player in the ItemOnPlayer layer: shield and protect-shield graphics, an
 * aim line, a crown image, name, reload countdown, chat emotions and one-shot sounds. Most setters
 * store their value in a field and touch the UI only when it exists. InitGameObject then reapplies
 * every stored value, so state set before the prefab loads is kept. The aim line's length is
 * recomputed on each SetAimlineFace from the stored shoot range, clipped where a map block lies
 * between the player and the line's end.
 */
using Assets.Lib.Fight.Effect;
using Assets.Scripts.Data;
using Assets.Scripts.Scene;
using Assets.Scripts.UI.Game;
using Assets.Scripts.UI.Game.Emotion;
using global::Lib.Role;
using lib.callback;
using lib.exportConfig;
using lib.resource;
using lib.singleton;
using lib.utils;
using lib.view;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using WELDAREX.UI.Component.Data;

namespace Assets.Scripts.UI.Game
{
    public class PlayerItemUp : WELDAREX.UI.Component.Data.AbsXMPrefab
    {
        Image mShield;
        RectTransform mAimLineRect;
        Image mBossImg;
        GameObject mProtectShield;

        bool mAimlineVisible;
        bool mShieldVisible;
        bool mProtectShieldVis;
        bool mBossImgVisible;

        float mFace;
        float mShieldFace;
        float mShootLen;

        Image mEmotionContainer;
        OneEmotion mCurEmotion;
        Dictionary<int, OneEmotion> mEmotionDic = new Dictionary<int, OneEmotion>();

        private AudioSource mAudioSource;

        Text mPlayerName;
        string mName;

        Text mChangeTime;
        Image mAimMask;

        float mScale = 1f;

        /// <summary>
        /// The name is stored first so InitGameObject can show it if the object is created later;
        /// an empty name hides the label only at creation.
        /// </summary>
        public void SetName(string _name)
        {
            mName = _name;
            if(m_obj == null)
            {
                return;
            }

            mPlayerName.gameObject.SetActive(true);
            mPlayerName.text = _name;
        }

        public PlayerItemUp():base("UI/PlayerItemUp")
        {

        }

        public PlayerItemUp(GameObject _obj) : base(_obj)
        {

        }

        protected override void InitGameObject()
        {
            Singleton<LayerManager>.instance.AddItemToLayer(m_obj, Layer.ItemOnPlayer, true);

            mShield = m_obj.transform.FindChild("Shield").GetComponent<Image>();
            mAimLineRect = m_obj.transform.FindChild("AimLine").GetComponent<RectTransform>();
            mEmotionContainer = m_obj.transform.FindChild("ChatItem").GetComponent<Image>();
            mEmotionContainer.gameObject.SetActive(false);
            mProtectShield = m_obj.transform.FindChild("ProtectShield").gameObject;
            mChangeTime = m_obj.transform.FindChild("ChangeTime").GetComponent<Text>();
            mBossImg = m_obj.transform.FindChild("CrownImg").GetComponent<Image>();
            mAimMask = m_obj.transform.FindChild("AimMask").GetComponent<Image>();
            mAimMask.gameObject.SetActive(false);

            // Visibility is applied before SetAimlineFace because the length calculation there
            // runs only while the aim line is active.
            SetShieldVisible(mShieldVisible);
            SetAimlineVisible(mAimlineVisible);
            SetProtectShieldVisible(mProtectShieldVis);
            SetAimlineFace(mFace);
            SetProtectShieldFace(mShieldFace);
            SetBossImage(mBossImgVisible);
            SetScale(mScale);
            SetShootRange(mShootLen);
            mChangeTime.gameObject.SetActive(false);

            mPlayerName = m_obj.transform.FindChild("Name/Text").GetComponent<Text>();
            if (string.IsNullOrEmpty(mName))
            {
                mPlayerName.gameObject.SetActive(false);
            }
            else
            {
                mPlayerName.gameObject.SetActive(true);
                mPlayerName.text = mName;
            }
        }

        public void SetShieldVisible(bool _vis)
        {
            mShieldVisible = _vis;
            if(mShield != null)
            {
                mShield.gameObject.SetActive(_vis);
            }
        }

        public void SetScale(float _scale)
        {
            mScale = _scale;
            if (m_obj != null)
            {
                m_obj.transform.localScale = new Vector3(_scale, _scale, _scale);
            }
        }

        public void SetBossImage(bool _vis)
        {
            mBossImgVisible = _vis;
            if(mBossImg != null)
            {
                mBossImg.gameObject.SetActive(_vis);
            }
        }

        public void SetAimlineVisible(bool _vis)
        {
            mAimlineVisible = _vis;
            if(mAimLineRect != null)
            {
                mAimLineRect.gameObject.SetActive(_vis);
            }
        }

        /// <summary>
        /// Only stored; the new range takes effect on the next SetAimlineFace call.
        /// </summary>
        public void SetShootRange(float _len)
        {
            mShootLen = _len;
        }

        public void SetProtectShieldVisible(bool _vis)
        {
            mProtectShieldVis = _vis;
            if (mProtectShield != null)
            {
                mProtectShield.SetActive(mProtectShieldVis);
            }
        }

        public void SetProtectShieldFace(float _face)
        {
            mShieldFace = _face;
            if(mProtectShield != null)
            {
                mProtectShield.transform.localEulerAngles = new Vector3(0, 0, _face);
            }
        }

        public void SetAimlineFace(float _face)
        {
            mFace = _face;

            if (mAimLineRect != null)
            {
                // The length is written into the rect's height, so the line extends along its
                // local up axis; rotating by face minus 90 points that axis at the face angle in
                // degrees.
                mAimLineRect.transform.localEulerAngles = new Vector3(0, 0, _face - 90);
            }

            //处理可视化targeting时的瞄准线长度
            if (mAimLineRect != null && mAimLineRect.gameObject.activeSelf)
            {
                List<HitResult> _nodeResult = new List<HitResult>();
                // Degrees are converted to radians, and the end point lies mShootLen along that
                // angle from mPosition. Example: face 90, range 5 and position (0,0) give end
                // (0,5).
                float _r = _face / 180f * Mathf.PI;
                Vector3 _movePos = (Vector3)(mPosition + mShootLen * new Vector2(Mathf.Cos(_r), Mathf.Sin(_r)));

                //以镜头层级作为碰撞层级来算
                float _adaptCameraLen = mShootLen;
                // A circle of radius 0.1 is swept from the position to the end point. If it hits a
                // block nearer than the range, the line stops at the hit. Example: a hit at (0,3)
                // shortens the line from 5 to 3.
                BlockData _blockData = Singleton<MapDataMgr>.instance.CheckBlockWithCircle(mPosition, _movePos, 0.1f, new List<int>() { 0 }, -1);
                if (_blockData != null && _blockData.isBlock)
                {
                    float _mapLen = Vector2.Distance(_blockData.hitPos, mPosition);
                    if (_mapLen < _adaptCameraLen)
                    {
                        _adaptCameraLen = _mapLen;
                    }
                }

                if (mAimLineRect != null)
                {
                    mAimLineRect.sizeDelta = new Vector2(mAimLineRect.sizeDelta.x, _adaptCameraLen);
                }
            }
        }

        public void PlayEmotion(int _emotion)
        {
            // Requesting the emotion that is already showing does nothing, so it is not restarted.
            if(mCurEmotion != null && mCurEmotion.id == _emotion)
            {
                //ignore 正在播放
                return;
            }

            StopEmotion();

            // One OneEmotion per id is created on first use under the chat container and reused
            // for later plays.
            if (mEmotionDic.ContainsKey(_emotion) == false)
            {
                mEmotionDic.Add(_emotion, new OneEmotion(_emotion, mEmotionContainer.transform, Vector2.zero, 0.005f,true));
            }

            mCurEmotion = mEmotionDic[_emotion];
            mCurEmotion.Show();
            mEmotionContainer.gameObject.SetActive(true);
        }

        /// <summary>
        /// Dereferences mEmotionContainer without a check, so this and PlayEmotion need
        /// InitGameObject to have run.
        /// </summary>
        public void StopEmotion()
        {
            if (mCurEmotion != null)
            {
                mCurEmotion.Hide();
            }
            mCurEmotion = null;
            mEmotionContainer.gameObject.SetActive(false);
        }

        public void SetChangeTime(int _changeTime)
        {
            // Returns before the object is built; unlike the other setters nothing is stored, so a
            // countdown set early is not replayed.
            if (mChangeTime == null || mAimLineRect == null)
            {
                return;
            }

            // Milliseconds are shown as seconds with one decimal, so 2500 becomes 2.5s. The aim
            // line is hidden directly without touching mAimlineVisible, so when the time reaches
            // 0, SetAimlineVisible restores its earlier state.
            if (_changeTime > 0)
            {
                mChangeTime.gameObject.SetActive(true);
                mAimLineRect.gameObject.SetActive(false);
                mChangeTime.text = "装弹：" + (_changeTime / 1000f).ToString("F1") + "s";
            }else
            {
                mChangeTime.gameObject.SetActive(false);
                SetAimlineVisible(mAimlineVisible);
            }
        }

        public void PlaySound(int _soundIndex, float _volumeScale)
        {
            // The AudioSource is added on first use; PlayOneShot lets overlapping sounds play
            // together.
            if (mAudioSource == null && m_obj != null)
            {
                mAudioSource = m_obj.AddComponent<AudioSource>();
            }

            if (mAudioSource != null)
            {
                mAudioSource.PlayOneShot(Singleton<SoundManager>.instance.GetSound(_soundIndex), _volumeScale);
            }
        }

    }
}
