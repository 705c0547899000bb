/*
 * Shows one weapon's icon and name from the config table; clicking its button closes the death
 * screen through DeadUIDataManager and opens the weapon selection panel.
 */
using lib.exportConfig;
using lib.singleton;
using lib.sprite;
using UnityEngine.UI;
using UnityEngine;
using lib.config;

namespace Assets.Scripts.UI.Dead
{
	/// <summary>
	/// 死亡界面中的武器显示
	/// </summary>
	public class WeaponView
	{
		Button mBtnChangeWeapon;

		UISpriteItem mWeaponImage;
		Text mSkilledText;

		GameObject mObj;
		public WeaponView(GameObject _obj)
		{
			mObj = _obj;
			mBtnChangeWeapon = mObj.transform.FindChild("Button").GetComponent<Button>();
			mWeaponImage = new UISpriteItem(mObj.transform.FindChild("Image").GetComponent<Image>());
			mSkilledText = mObj.transform.FindChild("Text").GetComponent<Text>();
			mBtnChangeWeapon.onClick.AddListener(OnClickChange);
		}

		public void ShowWeapon(int _id)
		{
			// The id must exist in the weapon config, as icon and name are read from it directly;
			// the name goes into mSkilledText.
			WeaponConfig cfg = ConfigManager.instance.GetConfigByKey<WeaponConfig>(ConfigIndex.Weapon, _id);
			mWeaponImage.SetSprite(cfg.icon);
			mSkilledText.text = cfg.name;
		}

		public void ShowSkilledAnimation(int _start, int _end, float _progress)
		{

		}

		void OnClickChange()
		{
	        DeadUIDataManager.instance.CloseAndShowSelectWeapon();
		}
	}
}
