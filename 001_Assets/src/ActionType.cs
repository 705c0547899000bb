/*
 * Gives the server action ids shorter names. Each constant equals an InputActionDefine value, so a
 * value sent under either name is the same number.
 */
using Assets.Lib.config;

/// <summary>
/// 发给服务器的操作id，与InputActionDefine相同
/// </summary>
public class ActionType
{
	public const int KeyDown = InputActionDefine.KeyDown;
	public const int KeyUp = InputActionDefine.KeyUp;
	/// <summary>
	/// Shooting is sent as the mouse-down input action.
	/// </summary>
	public const int Shoot = InputActionDefine.MouseDown;
	public const int Move = InputActionDefine.SetMoveDir;
	public const int MoveTo = InputActionDefine.SetMoveTo;
	public const int Skill = InputActionDefine.UseSkill;
	/// <summary>
	/// Buying a skill is sent under the exchange name.
	/// </summary>
	public const int ActionType_Exchange = InputActionDefine.BuySkill;
	public const int Reload = InputActionDefine.ReloadBullet;
	public const int ShootInstantLaunch = InputActionDefine.ShootOnce;
	public const int ActionType_Relive = InputActionDefine.Relive;
	public const int ActionType_Select_Weapon = InputActionDefine.ChangeWeapon;
}
