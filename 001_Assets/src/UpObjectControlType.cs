/// <summary>
/// 抬升块的控制类型：升或降
/// </summary>
public enum UpObjectControlType
{
    Up,
    Down
}
