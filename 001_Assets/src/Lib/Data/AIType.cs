/*
 * Integer AI mode ids for enemies; EnemyData.SetAI replaces any value outside AIMin to AIMax with
 * Normal.
 */
namespace lib.Data
{
	public class AIType
	{
		public const int
			AIMin = 0,
			None = 0,
			Normal = 1,//只是追人
			Formation = 2,//向着某个方向移动，保持队形
			FormationWithDirect = 3,//参照某个人的朝向，保持队形
			Guard = 4,//守卫某人
			BossSleep = 5,
			BossFollow = 6,
			BossCrown = 7,
			BossNormal = 8,
			Battery = 9,
			Mine = 10,
			AIMax = 10;
	}
}
