/*
 * Keeps a weapon skill panel in step with the main player. InitGameObject wraps the prefab in a
 * WeaponSkillView and registers an update callback. On each update the code reads the main
 * player's battle data, sets the weapon display, and shows skill experience as the server value
 * plus the locally added value.
 */
using Assets.Scripts.UI.Game.Weapon;
using lib.Manager;
using lib.exportConfig;
using UnityEngine;
using WELDAREX;
using WELDAREX.UI.Component.Data;

namespace Assets.Scripts.UI.Game
{
    public class WeaponItem : AbsXMPrefab
    {
        WeaponSkillView mWeaponSkill;

        public WeaponItem(string _name)
            : base(_name)
        {
        }

        public WeaponItem(GameObject _obj)
            : base(_obj)
        {

        }

        protected override void InitGameObject()
        {
            mWeaponSkill = new WeaponSkillView(m_obj);
            AddUpdate(new lib.callback.Callback(OnUpdate));
        }

        void OnUpdate()
        {
            ResetWeaponInfo();
        }

        void ResetWeaponInfo()
        {
            // With no main player, nothing is updated and the panel keeps its last values.
            if (PlayerManager.instance.m_mainPlayer == null)
            {
                return;
            }
            Assets.Lib.Fight.Data.BattlePlayerData tmpData = PlayerManager.instance.m_mainPlayer.GetData();

            // The icon and name come from weaponId, while skill experience is looked up by
            // curWeapon.
            mWeaponSkill.SetWeapon(tmpData.weaponId);

            int serverWeaponSkill = RoleData.PlayerDataManager.instance.selfData.GetServerWeaponSkill(tmpData.curWeapon);
            int weaponSkill = RoleData.PlayerDataManager.instance.selfData.GetAddedWeaponSkill(tmpData.curWeapon);
            // A server value of 300 and an added value of 20 show as 320.
            mWeaponSkill.SetExp(serverWeaponSkill + weaponSkill);
        }
    }
}
