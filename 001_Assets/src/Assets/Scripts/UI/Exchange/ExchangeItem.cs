/*
 * One cell of the exchange grid, bound to an ExchangeConfig through SetConfig before display; a
 * null config shows the empty placeholder instead. Clicking the icon reports the id and this
 * cell's position to ExchangePanelDataManager as the selection. The buy button sends an exchange
 * action only when the main player has enough material. RealDisplay sets each sub-object's
 * visibility from the selection, the material check and whether the entry is already owned.
 */
using UnityEngine;
using lib.sprite;
using UnityEngine.UI;
using lib.singleton;
using lib.exportConfig;
using lib.Manager;
using lib.utils;
using Assets.Scripts.Data;
using Assets.Lib.Fight.Data;
using WELDAREX.UI.Component.Data;

namespace Assets.Scripts.UI.Exchange
{
	/// <summary>
	/// 兑换lab的每一个兑换item
	/// </summary>
	public class ExchangeItem :AbsXMPrefab
	{
		GameObject mCanExchangeItem;

		Text mName;
		UISpriteItem mIcon;
		GameObject mSelect;
		Button mBtn;
		int mIndex;

		Text mCost;
		Button mBtnBuy;
		GameObject mNotEnough;
		Text mHasExchange;

		lib.exportConfig.ExchangeConfig mCurConfig;

		Transform mShopItem;
		Transform mNoneItem;

		public ExchangeItem():base(UIDefine.ShopItem)	
		{
			m_size = new Rect(0, 0, 150, 150);
		}

		/// <summary>
		/// A null config leaves mIndex at its previous value; RealDisplay then shows the empty
		/// placeholder.
		/// </summary>
		public void SetConfig(ExchangeConfig _cfg)
		{
			mCurConfig = _cfg;
			if (_cfg != null)
			{
				mIndex = _cfg.id;
			}
		}
		protected override void InitGameObject()
		{
			mShopItem = m_obj.transform.FindChild("ShopItem");
			mNoneItem = m_obj.transform.FindChild("NoneItem");	
			mName = mShopItem.FindChild("Name").GetComponent<Text>();
			mIcon = new UISpriteItem(mShopItem.FindChild("SelectItem/Icon").GetComponent<Image>());
			mIcon.SetChangeSize(true);
			mSelect = mShopItem.FindChild("SelectItem/Select").gameObject;
			mBtn = mShopItem.FindChild("SelectItem").GetComponent<Button>();

			mCanExchangeItem = mShopItem.FindChild("SelectItem/CanExchange").gameObject;


			mCost = mShopItem.FindChild("CostItem/Text").GetComponent<Text>();
			mBtnBuy = mShopItem.FindChild("Button").GetComponent<Button>();
			mNotEnough = mShopItem.FindChild("NotEnough").gameObject;
			mHasExchange = mShopItem.FindChild("HasExchange").GetComponent<Text>();

			mBtnBuy.onClick.AddListener(OnClickBuy);
			mBtn.onClick.AddListener(OnSelectItem);
		}

		void OnClickBuy()
		{
			// Material is checked again at click time, since the buy button also stays visible
			// when material is short; without enough material the click does nothing.
			if (mCurConfig != null && PlayerManager.instance.m_mainPlayer != null)
			{
				BattlePlayerData data = PlayerManager.instance.m_mainPlayer.GetData();
				if (data.CheckMaterialEnough(mCurConfig))
				{
	                
					GameLogic.instance.SendAction(ActionType.ActionType_Exchange, mCurConfig.id, 0, 0);
					
				}
			}
		}

		void OnSelectItem()
		{
			ExchangePanelDataManager.instance.SelectItem(mIndex,position);
		}

		protected override void RealDisplay()
		{
	        base.RealDisplay();
			if (mCurConfig != null)
			{
				mShopItem.gameObject.SetActive(true);
				mNoneItem.gameObject.SetActive(false);
				// Highlights only the cell whose id matches the panel's current selection.
				if (ExchangePanelDataManager.instance.curIndex == mIndex)
				{
					mSelect.SetActive(true);
				}
				else
				{
					mSelect.SetActive(false);
				}
				mName.text = mCurConfig.name;
				mIcon.SetSprite(mCurConfig.icon);

				if (PlayerManager.instance.m_mainPlayer != null)
				{
					BattlePlayerData battlePlayerData = PlayerManager.instance.m_mainPlayer.GetData();
					//检查已经兑换了没
					bool isExchanged = false;
					// Counts as already exchanged only for effect 2 entries whose param equals the
					// player's current weapon; other entries are never marked exchanged.
					if (mCurConfig.effect == 2 && mCurConfig.param == battlePlayerData.curWeapon)
					{
						isExchanged = true;
					}

					// Four states: enough and not exchanged shows the highlight and buy button;
					// enough but exchanged shows the exchanged text; short on material shows the
					// buy button or the exchanged text, with a red cost. mNotEnough is hidden in
					// every branch.
					if (battlePlayerData.CheckMaterialEnough(mCurConfig) == true)
					{
						if (isExchanged == false)
						{
							mCanExchangeItem.gameObject.SetActive(true);
							mBtnBuy.gameObject.SetActive(true);
							mNotEnough.gameObject.SetActive(false);
							mHasExchange.gameObject.SetActive(false);
							// The cost shown is the second element of material.
							mCost.text = "x"+mCurConfig.material[1];
						}
						else
						{
							mCanExchangeItem.gameObject.SetActive(false);
							mBtnBuy.gameObject.SetActive(false);
							mNotEnough.gameObject.SetActive(false);
							mHasExchange.gameObject.SetActive(true);
							mCost.text = "x" + mCurConfig.material[1];
						}
					
					}
					else
					{
						mCanExchangeItem.gameObject.SetActive(false);
						if (isExchanged == false)
						{
							mBtnBuy.gameObject.SetActive(true);
							mNotEnough.gameObject.SetActive(false);
							mHasExchange.gameObject.SetActive(false);
						}
						else
						{
							mBtnBuy.gameObject.SetActive(false);
							mNotEnough.gameObject.SetActive(false);
							mHasExchange.gameObject.SetActive(true);
						}
						mCost.text = "<color=red>x" + mCurConfig.material[1] + "</color>";
					}
				}
			}
			else
			{
				mShopItem.gameObject.SetActive(false);
				mNoneItem.gameObject.SetActive(true);
			}
		}
	}
}
