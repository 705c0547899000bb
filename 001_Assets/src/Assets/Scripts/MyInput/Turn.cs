namespace Assets.Scripts.MyInput
{
	/// <summary>
	/// 设备倾斜方向
	/// </summary>
	public enum Turn
	{
		None,
		TurnLeft,
		TurnRight,
		TurnUP,
		TurnDown
	}
}
