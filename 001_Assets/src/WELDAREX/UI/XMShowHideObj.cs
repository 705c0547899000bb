/*
 * Shows and hides its GameObject and, while it is shown, runs a per-frame callback and a one-time
 * display callback from Update. Hide only clears m_isToShow, and the object is deactivated on its
 * next Update.
 */
using lib.callback;

using UnityEngine;

namespace WELDAREX.UI{
    public class XMShowHideObj : MonoBehaviour
    {
        bool m_isToShow = true;
        Callback mUpdate = null;
        Callback mDisplay = null;

        public void Show(){
            gameObject.SetActive(true);
            m_isToShow = true;
        }

        public void Hide(){
            m_isToShow = false;
        }

        public void AddUpdate(Callback _update)
        {
            mUpdate = _update;
        }

        public void AddDisplayCallback(Callback _display) { 
            mDisplay = _display;
        }

        void Update(){
            if (!m_isToShow){
                gameObject.SetActive(false);
                return;
            }else{
                if (mUpdate != null) {
                    mUpdate.Invoke();
                }
                if (mDisplay != null) {
                    // The field is cleared before the call, so the callback runs once and may
                    // register a new display callback for the following frame.
                    Callback temp = mDisplay;
                    mDisplay = null;
                    temp.Invoke();
                }
            }
        }
    }
}
