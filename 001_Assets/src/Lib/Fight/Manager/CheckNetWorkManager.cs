/*
 * Shows a pulsing warning image while the ping check reports a problem or the device has no
 * network, and hides the image otherwise. Nothing appears until an image is supplied through
 * SetPingWarningImage.
 */
using lib.Manager;
using lib.singleton;
using UnityEngine;
using UnityEngine.UI;
using WELDAREX.UI.Component.Data;

namespace Lib.Fight.Manager
{
    public class CheckNetWorkManager : Singleton<CheckNetWorkManager>, ITick
    {
        private Image mPingWarning;
        private Image mNetWorkWarning;
        public void SetPingWarningImage(Image _image)
        {
            mPingWarning = _image;
        }
        public void OnNatureFrame(int _deltaTime)
        {
            if (ActionMsgControl.PingWarming() || Application.internetReachability == NetworkReachability.NotReachable)
            {
                UpdateWarning();
                return;
            }
            if (mPingWarning != null)
                mPingWarning.gameObject.SetActive(false);
        }
        private void UpdateWarning()
        {
            if (mPingWarning == null)
                return;
            mPingWarning.gameObject.SetActive(true);
            Color color = mPingWarning.color;
            // Unscaled time keeps the pulse running when timeScale changes. The triangle wave
            // moves alpha between 0.2 and 0.7 once per second; for example, unscaledTime 3.25
            // gives step 0.5 and alpha 0.45.
            float step = Time.unscaledTime % 1 * 2;
            if (step > 1f)
                step = 2 - step;
            color.a = step * 0.5f + 0.2f;
            mPingWarning.color = color;
        }
        public void OnLogicFrame(int _deltaTime)
        {

        }
        public void OnDisplayFrame(int _deltaTime)
        {

        }
        public void OnDisplayFrameEnd()
        {

        }
        public void Clear()
        {
        }
    }
}
