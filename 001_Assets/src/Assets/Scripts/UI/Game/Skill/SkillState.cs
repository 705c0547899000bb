/*
 * Animates one skill icon between two looks using a single progress value. PlayOnAnimation
 * crossfades the Img1 and Img2 images, slides the icon along x and scales it. PlayOffAnimation
 * runs the same steps with the progress inverted.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.UI.Game.Skill
{
    public class SkillState
    {
        GameObject mObj;
        Image mOnImg;
        Image mOffImg;

        RectTransform mTransform;

        public SkillState(GameObject _obj)
        {
            mObj = _obj;

            mOnImg = mObj.transform.FindChild("Img1").GetComponent<Image>();
            mOffImg = mObj.transform.FindChild("Img2").GetComponent<Image>();
            mTransform = mObj.GetComponent<RectTransform>();
        }

        public void PlayOnAnimation(float _progress)
        {
            // Progress 0.4 gives Img1 alpha 0.4, Img2 alpha 0.6, an x offset of 8 and a scale of
            // 0.7.
            mOnImg.color = new Color(1, 1, 1, _progress);
            mOffImg.color = new Color(1, 1, 1, (1 - _progress));

            mTransform.anchoredPosition = new Vector2(20 * _progress, 0);
            mTransform.localScale = new Vector3(0.5f + _progress * 0.5f, 0.5f + _progress * 0.5f, 1);
        }

        public void PlayOffAnimation(float _progress)
        {
            // Off at p is the same as on at 1 − p, so off at 1 returns fully to scale 0.5, x 0,
            // with Img2 opaque.
            PlayOnAnimation((1 - _progress));
        }
    }
}
