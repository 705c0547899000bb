/*
 * Shows a weapon's icon, its name and its skill progress. The constructor binds the WeaponIcon and
 * WeaponName children only when they exist, while the Skilled title, bar and text are looked up
 * without a check. SetWeapon reads the weapon config by id and fills in whichever of the icon and
 * name are bound. SetExp maps total experience to a skill-level config and shows how far the value
 * is into that level.
 */
using Assets.Scripts.Data;
using lib.exportConfig;
using lib.singleton;
using lib.sprite;
using lib.utils;
using lib.config;
using System;
using UnityEngine;
using UnityEngine.UI;
using WELDAREX;

namespace Assets.Scripts.UI.Game.Weapon
{
    public class WeaponSkillView
    {
        GameObject mObj;
        Text mTitle;
        Image mProgressBar;
        Text mProgressText;
        UISpriteItem mWeaponIcon;
        Text mWeaponName;

        public WeaponSkillView(GameObject _weaponSkill)
        {
            mObj = _weaponSkill;

            // Either node may be missing; the field then stays null and SetWeapon skips it.
            if (mObj.transform.FindChild("WeaponIcon") != null)
            {
                mWeaponIcon = new UISpriteItem(mObj.transform.FindChild("WeaponIcon").GetComponent<Image>());
            }

            if (mObj.transform.FindChild("WeaponName") != null)
            {
                mWeaponName = mObj.transform.FindChild("WeaponName").GetComponent<Text>();
            }

            mTitle = mObj.transform.FindChild("Skilled/Text").GetComponent<Text>();
            mProgressText = mObj.transform.FindChild("Skilled/Progress/Text").GetComponent<Text>();
            mProgressBar = mObj.transform.FindChild("Skilled/Progress/Image").GetComponent<Image>();
        }

        public void SetWeapon(int _weaponId)
        {
            WeaponConfig tmpConfig = ConfigManager.instance.GetConfigByKey<WeaponConfig>(ConfigIndex.Weapon, _weaponId);
            if (mWeaponIcon != null)
            {
                mWeaponIcon.SetSprite(tmpConfig.icon);
            }

            if (mWeaponName != null)
            {
                mWeaponName.text = tmpConfig.name;
            }
        }

        public void SetExp(int _exp)
        {
            // The level config for this total gives the level's starting experience (Exp) and its
            // span (ExpAdd).
            WeaponSkillConfig tmpConfig = WeaponSkillItem.GetWeaponSkillConfig(_exp);
            // The title text is built from the level's id and name through
            // StringUtils.GetTitleColorText.
            mTitle.text = StringUtils.GetTitleColorText((int)tmpConfig.id, tmpConfig.name);
            // Experience 150 in a level that starts at 100 with a span of 200 gives "50/200" and a
            // bar filled to 0.25.
            float tmpProgress = (_exp - tmpConfig.Exp) * 1f / tmpConfig.ExpAdd;
            mProgressBar.fillAmount = tmpProgress;
            mProgressText.text = (_exp - tmpConfig.Exp) + "/" + tmpConfig.ExpAdd;
        }
    }
}
