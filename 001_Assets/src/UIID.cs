/// <summary>
/// UI ids under the names some scripts use; each is the UIDefine id of the same screen.
/// </summary>
public static class UIID
{
	public const int LoginView = UIDefine.Login;
	public const int UI_MainView = UIDefine.Login;
	public const int FightView = UIDefine.GameUI;
	public const int LostFocus = UIDefine.LostFocus;
	public const int UI_Setting = UIDefine.SettingUI;
	public const int UI_SelectWeapon = UIDefine.SelectWeapon;
	public const int UI_SelectWeaponItem = UIDefine.SelectWeaponItem;
	public const int UI_GetCoinPanel = UIDefine.GetCoinPanel;
	public const int RecordUI = UIDefine.Record;
}
