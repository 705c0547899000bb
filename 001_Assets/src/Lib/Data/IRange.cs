namespace lib.Data
{
	/// <summary>
	/// 碰撞范围：圆、矩形、点
	/// </summary>
	public interface IRange
	{
		bool CheckHit (IRange _range);
	}
}
