/*
 * A UI panel for log hints, built either from UIDefine.Log or from an existing GameObject. On init
 * it finds the Text at "Image/Text" and gives it to LogManager.SetHintText.
 */
using UnityEngine;
using UnityEngine.UI;
using lib.singleton;

namespace Assets.Scripts.UI.MyDebug
{
    public class LogUI : AbsMainUI
    {
        private Text mText;

        public LogUI()
            : base(UIDefine.Log)
        { }
        public LogUI(GameObject _obj)
            : base(_obj)
        { }

        protected override void InitGameObject()
        {
            mText = m_obj.transform.FindChild("Image/Text").GetComponent<Text>();
            Singleton<LogManager>.instance.SetHintText(mText);
        }
    }
}
