namespace Assets.Scripts.MyInput
{
	/// <summary>
	/// 触摸状态，None为还没有触摸
	/// </summary>
	public enum InputState
	{
		None,
		Moved,
		Ended
	}
}
