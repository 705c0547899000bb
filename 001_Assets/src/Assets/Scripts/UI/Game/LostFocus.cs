/*
 * A main UI whose button on the root object sets GameControl's hasFocus back to true when clicked,
 * and logs the click.
 */
using UnityEngine.UI;
using lib.singleton;

namespace Assets.Scripts.UI.Game
{

    public class LostFocus : AbsMainUI
    {

        private Button mBtn;

        public LostFocus()
            : base(UIDefine.LostFocus)
        {

        }

        protected override void InitGameObject()
        {
            mBtn = m_obj.transform.GetComponent<Button>();
            mBtn.onClick.AddListener(OnClick);
        }

        private void OnClick()
        {
            Singleton<GameControl>.instance.hasFocus = true;
            UnityEngine.Debug.Log("点击事件");
        }

    }

}
