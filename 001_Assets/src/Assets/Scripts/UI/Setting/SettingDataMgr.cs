/*
 * Holds two choices made in the settings view: whether the weapon line is shown, and which
 * operation type is active (0, 1 or 2). Both are plain get/set properties.
 */
using lib;
using lib.singleton;
using UnityEngine;
using lib.utils;

namespace Assets.Scripts.UI.Setting
{
    public class SettingDataMgr : Singleton<SettingDataMgr>
    {
        private bool m_openWeaponLine;
        private int m_operaType;

        #region Define Value

        public bool openWeaponLine
        {
            get { return m_openWeaponLine; }
            set { m_openWeaponLine = value; }
        }

        public int operaType
        {
            get { return m_operaType; }
            set { m_operaType = value; }
        }
    
        #endregion
    }
}
