/*
 * Pop-up showing the description of the exchange entry selected in ExchangePanelDataManager,
 * positioned from the selection point; clicking the background removes it.
 */
using lib.exportConfig;
using lib.singleton;
using UnityEngine;
using UnityEngine.UI;
using lib.config;

namespace Assets.Scripts.UI.Exchange
{
	/// <summary>
	/// 购买框
	/// </summary>
	public class BuyFrame : AbsMainUI
	{
		Button mBtnBg;
		RectTransform mFrame;
		Text mDesc;
		public BuyFrame():base(UIDefine.BuyFrame)
	    {
			
	    }

	    protected override void InitGameObject()
	    {
			mBtnBg = m_obj.transform.FindChild("Bg").GetComponent<Button>();
			mFrame = m_obj.transform.FindChild("Frame").GetComponent<RectTransform>();
			mDesc = mFrame.FindChild("Content").GetComponent<Text>();

			mBtnBg.onClick.AddListener(OnClickBg);
	    }

		void OnClickBg()
		{
			UIManager.instance.RemoveNormalUI(UIDefine.BuyFrame);
		}

		protected override void RealDisplay()
		{
			base.RealDisplay();

			ExchangeConfig cfg = ConfigManager.instance.GetConfigByKey<ExchangeConfig>(ConfigIndex.Exchange, ExchangePanelDataManager.instance.curIndex);
			if (cfg != null)
			{
				mDesc.text = cfg.describe;
			}
			// Offset from the selected item's position by 370 right and 260 down, e.g. a selection
			// at (100, 0) puts the frame at (470, -260).
			mFrame.anchoredPosition = ExchangePanelDataManager.instance.selectPosition+new Vector2(370,-260);
		}
	}
}
