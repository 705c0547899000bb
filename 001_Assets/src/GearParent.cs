using UnityEngine;

/// <summary>
/// 这是所有齿轮脚本的父类
/// </summary>
public class GearParent : MonoBehaviour
{

}
