namespace lib.utils
{
	/// <summary>
	/// 方向，数值 i 对应 DirectCheck.rangeList 第 i - 1 项
	/// </summary>
	public enum Direct
	{
		None = 0,
		Right = 1,
		Left = 2,
		Down = 3,
		Up = 4
	}
}
