/*
 * A GM debug window whose buttons call GMManager to add experience or coins, or remove the GM UI.
 * The children AddExp, AddMoney and CloseBtn must exist under the prefab root, because the
 * FindChild results are used without any check.
 */
using UnityEngine.UI;

namespace Assets.Scripts.UI.GM
{
    /// <summary>
    /// GM界面：加经验、加金币、关闭
    /// </summary>
    public class GMView : AbsMainUI
    {
        private Button mBtnAddExp;
        private Button mBtnAddMoney;
        private Button mBtnClose;

        public GMView() : base(UIDefine.GM)
        {
        }

        protected override void InitGameObject()
        {
            mBtnAddExp = m_obj.transform.FindChild("AddExp").GetComponent<Button>();
            mBtnAddMoney = m_obj.transform.FindChild("AddMoney").GetComponent<Button>();
            mBtnClose = m_obj.transform.FindChild("CloseBtn").GetComponent<Button>();

            mBtnAddExp.onClick.AddListener(GMManager.instance.AddExp);
            mBtnAddMoney.onClick.AddListener(GMManager.instance.AddMoney);
            mBtnClose.onClick.AddListener(OnClose);
        }

        private void OnClose()
        {
            UIManager.instance.RemoveNormalUI(UIDefine.GM);
        }
    }
}
