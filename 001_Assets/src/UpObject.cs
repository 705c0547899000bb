using UnityEngine;
/// <summary>
/// 抬升块
/// </summary>
public class UpObject : MonoBehaviour
{
    //id 一半地图中的抬升块id从1开始，不能有重复的
    public int upObjectId;
    //资源名字
    public string resName;
}
