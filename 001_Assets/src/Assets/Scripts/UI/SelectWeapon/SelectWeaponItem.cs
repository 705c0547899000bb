/*
 * One weapon card in the selection carousel. It finds its icon, name text, proficiency text and
 * three attribute rows under its prefab, keeps a weapon id given by SetWeapon, and fills the name
 * and icon from the weapon config each time it is displayed. SetWeapon must run before display,
 * because RealDisplay reads the stored id.
 */
using System.Collections.Generic;
using lib;
using lib.singleton;
using lib.config;
using lib.exportConfig;
using UnityEngine;
using UnityEngine.UI;
using WELDAREX.UI.Component;
using WELDAREX.UI.Component.Data;
using WELDAREX.UI.Component.Data.UI;
using lib.utils;
using lib.sprite;

namespace Assets.Scripts.UI.SelectWeapon
{
    public class SelectWeaponItem : AbsXMPrefab
    {
        /// <summary>
        /// Attribute rows are found as children named Data1 to Data3 under Info.
        /// </summary>
        const int DataCount = 3;
        private UISpriteItem mIcon;
        private Text mWeaponName;
        private Text mSkilledCount;
        private List<WeaponAttrItem> mAttrList;
        private int mWeaponId;

        public SelectWeaponItem() : base(UIID.UI_SelectWeaponItem)
        {
            // Card size used by the scroll layout.
            m_size = new Rect(0, 0, 1040, 400);
        }

        protected override void InitGameObject()
        {
            mIcon = new UISpriteItem(m_obj.transform.FindChild("WeaponImage").GetComponent<Image>());
            // Lets the icon resize to each weapon sprite.
            mIcon.SetChangeSize(true);
            mAttrList = new List<WeaponAttrItem>();
            for (int i = 0; i < DataCount; i++)
            {
                mAttrList.Add(new WeaponAttrItem(m_obj.transform.FindChild("Info/Data" + (i + 1)).gameObject));
            }
            mWeaponName = m_obj.transform.FindChild("Info/Text").GetComponent<Text>();
            mSkilledCount = m_obj.transform.FindChild("Info/Skill").GetComponent<Text>();
        }

        public void SetWeapon(int _weaponId)
        {
            mWeaponId = _weaponId;
        }

        public void SetWeaponInfo()
        {
            WeaponConfig config = Singleton<ConfigManager>.instance.GetConfigByKey<WeaponConfig>(ConfigIndex.Weapon, mWeaponId);
            // If the config lookup fails, the card keeps whatever text and icon it showed before.
            if (config != null)
            {
                mWeaponName.text = config.name;
                // The proficiency text is a fixed string, not read from data.
                mSkilledCount.text = "熟练度：31%";
                mIcon.SetSprite(config.icon);
            }
        }

        protected override void RealDisplay()
        {
            base.RealDisplay();
            SetWeaponInfo();
        }
    }
}
