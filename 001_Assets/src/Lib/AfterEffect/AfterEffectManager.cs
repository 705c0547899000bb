/*
 * Drives full-screen post effects through an AfterEffectRenderer attached to the main camera. Init
 * has to run once a main camera exists; SetGray toggles a gray filter, while SetFlashbang starts a
 * timed flash that Update must advance every frame using Time.deltaTime in seconds. When image
 * effects are unsupported or no camera is found, the renderer stays null and the effect calls only
 * update this manager's own fields.
 */
using lib.singleton;
using UnityEngine;

namespace Lib.AfterEffect
{
    public class AfterEffectManager : Singleton<AfterEffectManager>
    {
        private AfterEffectRenderer mAfterEffectRenderer;
        private Camera mMainCamera;
        private bool mFlashbangEffect;
        private float mFlashbangTime;
        private float mFlashbangValue;



        public void Init()
        {
            mMainCamera = Camera.main;
            if (!SystemInfo.supportsImageEffects)
            {
                Debug.LogError("不支持后期特效T.T");
                return;
            }
            if (mMainCamera != null)
            {
                mAfterEffectRenderer = mMainCamera.gameObject.AddComponent<AfterEffectRenderer>();
            }

        }

        public void SetGray(bool _value)
        {
            if (mAfterEffectRenderer != null)
            {
                mAfterEffectRenderer.SetGray(_value);
            }
        }
        public void SetFlashbang()
        {
            mFlashbangEffect = true;
            mFlashbangTime = 0;
        }

        private void SetFlashbangValue(float _value)
        {
            mFlashbangValue = _value;
            if (mAfterEffectRenderer != null)
            {
                mAfterEffectRenderer.SetFlashbangValue(_value);
            }
        }
        public void Update()
        {
            if (mFlashbangEffect)
            {
                UpdateFlashbangEffect();
            }
        }

        private void UpdateFlashbangEffect()
        {
            float UpTime = 0.3f;//白--向最亮
            float IdleTime = 3.0f;//空--最亮
            float DownTime = 3.0f;//黑，最亮向没有

            float TotalTimes = UpTime + IdleTime + DownTime;

            // A new flash while one is still visible resumes the rise from the current brightness:
            // brightness while rising is (time / 0.3)², so time = √value × 0.3, and a value of
            // 0.25 gives 0.15 s.
            if (mFlashbangValue > 0 && mFlashbangTime <= 0)
            {
                mFlashbangTime = Mathf.Sqrt(mFlashbangValue) * UpTime;
            }
            mFlashbangTime += Time.deltaTime;
            if (mFlashbangTime >= TotalTimes)
            {
                mFlashbangTime = TotalTimes;
                mFlashbangEffect = false;
            }
            // Time is clamped to the 6.3 s total, so the wrap below only matters at the very end,
            // where the value is forced to 0 anyway.
            float t = mFlashbangTime / TotalTimes;
            t = t - Mathf.FloorToInt(t);
            t *= TotalTimes;
            if (t < UpTime)
            {
                t = t / UpTime;
            }
            else if (t < UpTime + IdleTime)
            {
                t = 1;
            }
            else
            {
                // Fall phase: at 4.8 s, (6.3 − 4.8) / 3 = 0.5, squared to 0.25.
                t = (TotalTimes - t) / DownTime;
            }
            t *= t;
            if (!mFlashbangEffect)
            {
                t = 0;
            }
            SetFlashbangValue(t);
        }

    }
}
