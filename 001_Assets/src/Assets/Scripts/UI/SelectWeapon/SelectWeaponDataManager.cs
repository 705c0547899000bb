/*
 * Opens the weapon selection screen by adding it to the UI manager as a normal UI.
 */
using lib;
using lib.singleton;
using UnityEngine;
using lib.utils;

namespace Assets.Scripts.UI.SelectWeapon
{
    public class SelectWeaponDataManager : Singleton<SelectWeaponDataManager>
    {
        public void OpenPanel()
        {
            UIManager.instance.AddNormalUI(UIID.UI_SelectWeapon);
        }
    }
}
