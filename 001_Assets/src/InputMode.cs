/// <summary>
/// 输入模式（GameInputManager.SetInputMode）
/// </summary>
public class InputMode
{
	/// <summary>键盘加鼠标</summary>
	public const int INPUT_MODE_KEYBOARD = 0;
	/// <summary>双摇杆</summary>
	public const int INPUT_MODE_NORMAL = 1;
	/// <summary>不显示摇杆，也不用键盘移动</summary>
	public const int INPUT_MODE_DRAG = 2;
	/// <summary>全屏瞄准加重力感应移动</summary>
	public const int INPUT_MODE_GRAVITY = 3;
}
