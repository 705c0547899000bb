using System.Collections.Generic;
using lib.Data;

namespace Lib.Fight.action
{
    /// <summary>
    /// Role data (AbsRoleData): hp, reward, shield, damage taken by attacker, and the logic and
    /// display movement copies of the role.
    /// </summary>
    public interface IRoleData : IActionData
    {
        int id { get; set; }
        int HP { get; set; }
        float speed { get; set; }
        float range { get; set; }
        int reward { get; set; }
        bool hasShield { get; set; }
        Dictionary<int, int> damageDic { get; set; }
        MoveData logicMoveData { set; get; }
        MoveData displayMoveData { set; get; }
    }
}
