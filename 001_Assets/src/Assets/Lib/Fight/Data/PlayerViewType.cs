namespace Assets.Lib.Fight.Data
{
	/// <summary>
	/// 玩家外观：普通或戴皇冠（皇冠Boss）
	/// </summary>
	public enum PlayerViewType
	{
		None,
		Normal,
		Crown
	}
}
