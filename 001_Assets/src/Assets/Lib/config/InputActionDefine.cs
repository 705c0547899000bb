/*
 * Integer codes naming input actions: adding a player, key and mouse events, movement, shooting,
 * talk, skills, repairs, reloading, reliving and weapon changes.
 */
namespace Assets.Lib.config
{
    public class InputActionDefine
    {
        public const int AddPlayer = 1;
        public const int KeyDown = 3;
        public const int KeyUp = 4;
        public const int MouseDown = 5;
        public const int SetMoveDir = 6;
        public const int SetShootDir = 7;
        public const int SetMoveTo = 8;
        public const int AddEmotion = 9;
        public const int AddTalk = 10;
        public const int UseSkill = 11;
        public const int RepairTower = 12;
        public const int BuySkill = 13;
        public const int ReloadBullet = 14;
        public const int ShootOnce = 15;
        /// <summary>
        /// 0x10 and 0x11 are 16 and 17, so the codes are 1 and 3 through 17, with no 2.
        /// </summary>
        public const int Relive = 0x10;
        public const int ChangeWeapon = 0x11;
    }
}
