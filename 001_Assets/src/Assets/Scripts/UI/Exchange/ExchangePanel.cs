/*
 * Builds the exchange panel once, then shows or hides its two sections on every display.
 * InitGameObject finds the shop grid and the repair section, wires the repair button to
 * ExchangePanelDataManager.RepairTower, and fills the grid with one ExchangeItem per exchange
 * config id in ascending order. RealDisplay reads the data manager each time. The shop grid shows
 * only while the shop is open, and the repair section shows only while a tower index of 0 or more
 * is set.
 */
using System.Collections.Generic;
using lib.config;
using lib.exportConfig;
using UnityEngine;
using UnityEngine.UI;
using WELDAREX.UI.Component;
using WELDAREX.UI.Component.Data.UI;

namespace Assets.Scripts.UI.Exchange
{
	/// <summary>
	/// 兑换界面：商店点旁显示兑换表（21）里的每一项（ExchangeItem，每行 RowCount 个，空位补 NoneItem），
	/// 坏掉的塔旁显示修塔按钮
	/// </summary>
	public class ExchangePanel : AbsMainUI
	{
		const int RowCount = 4;

		GameObject mExchange;
		XMUIComponent mItemContainer;
		List<ExchangeItem> mItemList = new List<ExchangeItem>();

		GameObject mBuildTower;
		Button mBtnBuildTower;

		public ExchangePanel() : base(UIDefine.UIExchange)
		{
		}

		protected override void InitGameObject()
		{
			mExchange = m_obj.transform.FindChild("Exchange").gameObject;
			mItemContainer = new XMUIComponent(m_obj.transform.FindChild("Exchange/ItemContainer").gameObject);
			mItemContainer.SetAlign(new XMAlign() { alignType = XMAlignType.justify, direct = XMAlignDirect.horizon, matchChildWidth = false, matchChildHeight = true, rowCount = RowCount });

			mBuildTower = m_obj.transform.FindChild("BuildTower").gameObject;
			mBtnBuildTower = m_obj.transform.FindChild("BuildTower/Button").GetComponent<Button>();
			mBtnBuildTower.onClick.AddListener(ExchangePanelDataManager.instance.RepairTower);

			// 兑换项按 id 排列，最后一行不满时补空位
			List<int> _idList = new List<int>(ConfigManager.instance.GetConfigDic<ExchangeConfig>(ConfigIndex.Exchange).Keys);
			_idList.Sort();
			// Rounds up to whole rows of RowCount. For example, 9 ids give (9+3)/4*4 = 12 items, 3
			// of them empty; 8 ids give 8, and 0 ids give 0.
			int _count = (_idList.Count + RowCount - 1) / RowCount * RowCount;
			for (int i = 0; i < _count; i++)
			{
				ExchangeItem _item = new ExchangeItem();
				// Padding items past the end of the id list never receive a config.
				if (i < _idList.Count)
				{
					_item.SetConfig(ConfigManager.instance.GetConfigByKey<ExchangeConfig>(ConfigIndex.Exchange, _idList[i]));
				}
				mItemList.Add(_item);
				mItemContainer.AddChild(_item);
			}
		}

		protected override void RealDisplay()
		{
			base.RealDisplay();

			mExchange.SetActive(ExchangePanelDataManager.instance.IsShopOpen);
			mBuildTower.SetActive(ExchangePanelDataManager.instance.towerIndex >= 0);

			if (ExchangePanelDataManager.instance.IsShopOpen)
			{
				mItemContainer.Display();
			}
		}
	}
}
