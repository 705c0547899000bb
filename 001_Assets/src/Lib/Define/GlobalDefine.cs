/*
 * Holds game-wide settings as static fields and constants, plus a few helpers that read them. The
 * helpers check the build environment, test a point inclusively against WalkRange, and map a rank
 * or kill count to experience or score. Several scale fields are public and mutable, so any code
 * can change the results of the helpers that multiply by them.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Lib.Define
{
    public class GlobalDefine
    {
        /// <summary>
        /// True in the Unity editor, or when the login server address exactly equals either of two
        /// fixed strings.
        /// </summary>
        public static bool isInner
        {
            get
            {
				if (NetworkModule.NetworkDefine.LOGIN_SERVER_ADDR == "172.16.10.193" || NetworkModule.NetworkDefine.LOGIN_SERVER_ADDR == "172.16.65.198" || Application.isEditor)
                {
                    return true;
                }
                return false;
            }
        }

        public static bool IsDebug = true;
        public static bool IsLoginPlatform = true;
        public static bool IsLoadingServerConfig = true;
        public static bool OpenShop = true;

        public static List<int> selectWeaponList = new List<int>() { 1, 2, 3, 4 };

        /// <summary>
        /// 移动速度
        /// </summary>
        public const float PlayerMoveSpeed = 5.5f;
		public const float MonsterMoveSpeed = 1.2f;
        public const float DefaultSpeed = 5.5f;


        /// <summary>
        /// 安全区
        /// </summary>
        public static Vector4 CenterRange = new Vector4(-15, -15, 15, 15);

        /// <summary>
        /// 走动区域最小值
        /// </summary>
        public static Vector4 WalkRangeMin = new Vector4(-20, -20, 20, 20);

        /// <summary>
        /// 走动区域最大值（YZ要算进去的）
        /// </summary>
        public static Vector4 WalkRangeMax = new Vector4(-35, -35, 35, 35);

        /// <summary>
        /// 摄影机走动范围
        /// </summary>
        public static Vector4 CameraRange = new Vector4(-60 , -58 , 60 , 62);

        /// <summary>
        /// 走动范围
        /// </summary>
        public static Vector4 WalkRange = new Vector4(- 50 , - 50 , 50 , 50);

		public static bool AddEnemy = true;
		public static bool AddPlayer = true;
		public static bool DropMaterial = true;

        public static bool BossSkillDebug = false;

        public const int SkillCoolDown = 21000;

        public const string mapDataName = "10003";
        public const string otherMapDataName = "10005";

        public static void ChangeWalkRange(int _playerCount)
        {
        }

        /// <summary>
        /// Treats WalkRange as x = min X, y = min Y, z = max X and w = max Y, and includes the
        /// edges. With (-50, -50, 50, 50), the point (50, -50) is inside and (50.1, 0) is not.
        /// </summary>
        public static bool CheckInRange(Vector2 _position)
        {
            if (_position.x >= WalkRange.x &&
                _position.x <= WalkRange.z &&
                _position.y >= WalkRange.y &&
                _position.y <= WalkRange.w)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 当前版本
        /// </summary>
				public const string Version = "1.8.2 ";

		public const int PlayerCount = 12;

        public const int PlayerHP = 1000;
		public const int PlayerBossHP = 2100;

        public const int EnemyHP = 50;
		public const int EnemyATK = 12;

        public const float DistanceScale = 1;

        public const int CheckTime = 300;

        public const int ReliveTime = 2000;

        public const int PlayerExp = 600;
        public static float PlayerExpScale = 1;
        /// <summary>
        /// Indexed by the rank passed to GetExpByRank; its 11 entries cover ranks 0 to 10.
        /// </summary>
        public static List<int> ExpList = new List<int>() { 600 , 1200 , 1000 , 950 , 900 , 850 , 800 , 750 , 700 , 650 , 600 };

        public const int EnemyExp = 50;

        public static List<int> KilledScore = new List<int>() { 100 , 200 , 300 , 400 , 500 , 600 };
        public static List<int> KilledAdditionScore = new List<int>() { 100 , 200 , 300 , 400 , 500 , 600 };

        public const int WinScore = 10000;
        public const int GameTime = 360000;

        /// <summary>
        /// Returns ExpList[_rank] scaled by PlayerExpScale and truncated toward zero, falling back
        /// to PlayerExp for ranks past the list. With a scale of 1.5, rank 1 gives 1800 and rank 11
        /// gives 900. A negative rank passes the Count check and makes the indexer throw.
        /// </summary>
        public static int GetExpByRank(int _rank)
        {
            if (ExpList.Count > _rank)
            {
                return (int)(ExpList[_rank] * PlayerExpScale);
            }

            return (int)(PlayerExp * PlayerExpScale);
        }

        /// <summary>
        /// Counts below 3 score 0. From 3 on, the count is shifted down by 3 and clamped to the
        /// last entry, so 3 gives 100, 5 gives 300 and 20 gives 600.
        /// </summary>
        public static int GetKilledScore(int _count)
        {
            if (_count >= 3)
            {
                _count -= 3;
                if (_count >= KilledScore.Count)
                {
                    _count = KilledScore.Count - 1;
                }
                return KilledScore[_count];
            }
            return 0;
        }

        /// <summary>
        /// Same shift-and-clamp rule as GetKilledScore, applied to KilledAdditionScore.
        /// </summary>
        public static int GetKillAdditionScore(int _count)
        {
            if (_count >= 3)
            {
                _count -= 3;
                if (_count >= KilledAdditionScore.Count)
                {
                    _count = KilledAdditionScore.Count - 1;
                }
                return KilledAdditionScore[_count];
            }
            return 0;
        }

        public const int CantAttackTime = 2000;

        public static float TIME_SCALE = 1.0f;
        public static int ChangeBuffTime(int _deltaTime)
        {
            return _deltaTime;
        }

        public static float SPEED_SCALE = 1.0f;
        /// <summary>
        /// Scales the delta by SPEED_SCALE and truncates toward zero: 33 ms at 0.5 becomes 16.
        /// </summary>
        public static int ChangeSpeedTime(int _deltaTime)
        {
            return (int)(_deltaTime * SPEED_SCALE);
        }

        public static float SHOOT_SCALE = 1.0f;
        /// <summary>
        /// Same scaling and truncation as ChangeSpeedTime, using SHOOT_SCALE: 50 at 1.5 gives 75.
        /// </summary>
        public static int ChangeShootTime(int _deltaTime)
        {
            return (int)(_deltaTime * SHOOT_SCALE);
        }

        public static float SIZE_SCALE = 1.0f;
	}
}
