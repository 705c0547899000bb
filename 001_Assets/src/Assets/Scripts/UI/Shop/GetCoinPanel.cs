/*
 * Popup showing the coins earned today and in total, plus the player's share link, all read from
 * ShopDataManager. It closes from the close button or from the background button. The copy button
 * refreshes the link field, copies the link to the system clipboard and shows a confirmation hint.
 */
using lib;
using lib.singleton;
using lib.config;
using lib.exportConfig;
using UnityEngine;
using UnityEngine.UI;
using lib.Manager;

namespace Assets.Scripts.UI.Shop
{
    public class GetCoinPanel : AbsMainUI
    {
        private InputField mInputField;
        private PriceItem mTotalGet;
        private PriceItem mTodayGet;
        private Button mBtnCopyLink;
        private Button mCloseBtn;
        private Button mCloseBg;
        public GetCoinPanel()
            : base(UIID.UI_GetCoinPanel)
        {

        }

        protected override void InitGameObject()
        {
            mCloseBtn = m_obj.transform.FindChild("Frame/CloseBtn").GetComponent<Button>();
            mCloseBg = m_obj.transform.FindChild("Bg").GetComponent<Button>();
            mInputField = m_obj.transform.FindChild("Frame/MyLink/InputField").GetComponent<InputField>();
            mTodayGet = new PriceItem(m_obj.transform.FindChild("Frame/MyGain/CoinToday").gameObject);
            mTotalGet = new PriceItem(m_obj.transform.FindChild("Frame/MyGain/CoinTotal").gameObject);
            mBtnCopyLink = m_obj.transform.FindChild("Frame/MyLink/Button").GetComponent<Button>();
            mCloseBg.onClick.AddListener(OnClose);
            mCloseBtn.onClick.AddListener(OnClose);
            mBtnCopyLink.onClick.AddListener(OnCopyLink);
        }

        private void OnClose()
        {
            UIManager.instance.RemoveNormalUI(UIID.UI_GetCoinPanel);
        }

        private void OnCopyLink()
        {
            mInputField.text = ShopDataManager.instance.GetMyUrl();
            // A TextEditor holding the link, with all its text selected, puts that text on the
            // system clipboard when Copy runs.
            TextEditor te = new TextEditor();
            te.content = new GUIContent(ShopDataManager.instance.GetMyUrl());
            te.SelectAll();
            te.Copy();
            HintManager.instance.ShowHint("链接已复制到剪贴板", HintStyle.OK, null, null, "", "");
        }

        /// <summary>
        /// Values are re-read on every display, so reopening the popup shows current coin counts
        /// and link.
        /// </summary>
        protected override void RealDisplay()
        {
            base.RealDisplay();
            mTodayGet.SetCount(ShopDataManager.instance.todayCoin);
            mTotalGet.SetCount(ShopDataManager.instance.totalCoin);
            mInputField.text = ShopDataManager.instance.GetMyUrl();
        }

    }
}
