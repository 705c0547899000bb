using Assets.Lib.config;
using lib.singleton;
using UnityEngine;

namespace Assets.Scripts.UI.Exchange
{
	/// <summary>
	/// 兑换界面的数据：商店点附近打开兑换，坏掉的塔附近打开修塔，选中的兑换项和它的位置（购买框跟着它）
	/// </summary>
	public class ExchangePanelDataManager : Singleton<ExchangePanelDataManager>
	{
		//站在商店点旁
		bool mShopOpen;
		//旁边坏掉的塔，-1 为没有
		int mTowerIndex = -1;

		/// <summary>
		/// 选中的兑换项（兑换表 21 的 id）
		/// </summary>
		public int curIndex;
		/// <summary>
		/// 选中项在兑换格子里的位置
		/// </summary>
		public Vector2 selectPosition;

		/// <summary>
		/// Open while the main player stands at a shop point or at a broken tower.
		/// </summary>
		public bool IsPanelOpen
		{
			get
			{
				return mShopOpen || mTowerIndex >= 0;
			}
		}

		public bool IsShopOpen
		{
			get
			{
				return mShopOpen;
			}
		}

		public int towerIndex
		{
			get
			{
				return mTowerIndex;
			}
		}

		public void OpenPanel()
		{
			mShopOpen = true;
			UIManager.instance.AddNormalUI(UIDefine.UIExchange);
		}

		public void ClosePanel()
		{
			mShopOpen = false;
			UIManager.instance.RemoveNormalUI(UIDefine.BuyFrame);
			CheckClose();
		}

		/// <summary>
		/// 重画兑换界面（材料或武器变了）
		/// </summary>
		public void UpdatePanel()
		{
			if (IsPanelOpen)
			{
				UIManager.instance.UpdateUI(UIDefine.UIExchange);
			}
		}

		/// <summary>
		/// 选中一个兑换项：高亮它，并在它旁边打开购买框
		/// </summary>
		public void SelectItem(int _index, Vector2 _position)
		{
			curIndex = _index;
			selectPosition = _position;
			UIManager.instance.UpdateUI(UIDefine.UIExchange);
			UIManager.instance.AddNormalUI(UIDefine.BuyFrame);
		}

		/// <summary>
		/// 打开修塔：_index 为塔的编号（MapManager.GetTowerPoint）
		/// </summary>
		public void ShowBuildTower(Vector3 _position, int _index)
		{
			mTowerIndex = _index;
			UIManager.instance.AddNormalUI(UIDefine.UIExchange);
		}

		public void HideBuildTower()
		{
			mTowerIndex = -1;
			CheckClose();
		}

		/// <summary>
		/// 修塔：发给服务器，花费由 GameLogic.RepairTowerByServer 扣
		/// </summary>
		public void RepairTower()
		{
			if (mTowerIndex >= 0)
			{
				GameLogic.instance.SendAction(InputActionDefine.RepairTower, mTowerIndex);
			}
		}

		/// <summary>
		/// The panel stays while either the shop or the tower still keeps it open; else it closes.
		/// </summary>
		void CheckClose()
		{
			if (IsPanelOpen)
			{
				UIManager.instance.UpdateUI(UIDefine.UIExchange);
			}
			else
			{
				UIManager.instance.RemoveNormalUI(UIDefine.UIExchange);
			}
		}
	}
}
