using UnityEngine;

/// <summary>
/// 用来控制抬升块的移动
/// </summary>
public class UpObjectControlGear : GearParent
{
    /// <summary>
    /// 控制类型
    /// </summary>
    public UpObjectControlType controlType;
    /// <summary>
    /// 目标id
    /// </summary>
    public int targetUpObjectId;
}
