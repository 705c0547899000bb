/*
 * One selectable weapon cell in the death screen grid: it stores a weapon id and shows that
 * weapon's name and icon from the config table. It marks itself when the id matches
 * DeadUIDataManager.selectWeapon, and on click passes its id to ChangeWeapon.
 */
using Lib.Define;
using lib.exportConfig;
using lib.singleton;
using lib.sprite;
using UnityEngine.UI;
using UnityEngine;
using lib.config;

namespace Assets.Scripts.UI.Dead
{
	/// <summary>
	/// 枪械item
	/// </summary>
	public class WeaponItem : AbsMainUI
	{
		Text mName;
		UISpriteItem mIcon;
		GameObject mSelect;
		Button mBtn;
		int mIndex;
		public WeaponItem():base(UIDefine.WeaponItem)
		{
			m_size = new Rect(0, 0, 180, 200);
		}

		protected override void InitGameObject()
		{
			Transform selectItem = m_obj.transform.FindChild("SelectItem");
			mName = m_obj.transform.FindChild("Name").GetComponent<Text>();
			mIcon = new UISpriteItem(selectItem.FindChild("Icon").GetComponent<Image>());
			mIcon.SetChangeSize(true);
			mSelect = selectItem.FindChild("Select").gameObject;
			mBtn = selectItem.GetComponent<Button>();
			mBtn.onClick.AddListener(OnChangeWeapon);
		}

		public void SetIndex(int _index)
		{
			mIndex = _index;
		}

		void OnChangeWeapon()
		{
	        DeadUIDataManager.instance.ChangeWeapon(mIndex);
		}

		protected override void RealDisplay()
		{
			// mIndex must name an existing weapon config, since its name and icon are read from it
			// directly.
			WeaponConfig cfg = ConfigManager.instance.GetConfigByKey<WeaponConfig>(ConfigIndex.Weapon,mIndex);

	        if (DeadUIDataManager.instance.selectWeapon == mIndex)
			{

				mSelect.gameObject.SetActive(true);
			}
			else
			{
				mSelect.gameObject.SetActive(false);
			}
			mName.text = cfg.name;
			mIcon.SetSprite(cfg.icon);
		}
	}
}
