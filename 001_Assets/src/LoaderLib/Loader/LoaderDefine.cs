using UnityEngine;
namespace LoaderLib.Loader
{
	/// <summary>
	/// 资源加载完成的回调：加载到的对象（失败为 null）与是否成功
	/// </summary>
	public delegate void LoadFinishBack(UnityEngine.Object obj, bool isSuccess);

	/// <summary>
	/// 资源加载进度的回调：当前下载的地址、其进度、已完成的个数与总个数
	/// </summary>
	public delegate void LoadProgressBack(string url, float progress, int curCount, int count);

	/// <summary>
	/// 地图加载完成的回调
	/// </summary>
	public delegate void LoadMapFinishBack(string mapName, bool isSuccess);

	/// <summary>
	/// 地图加载进度的回调
	/// </summary>
	public delegate void LoadMapProgressBack(string mapName, float progress);

	/// <summary>
	/// 下载优先级：数值大的先加载（BinLoadControler 按数值排队）
	/// </summary>
	public enum ResPriorityType
	{
		LOW,
		HIGH,
		SYSTEM
	}

	/// <summary>
	/// 资源加载方式
	/// </summary>
	public enum ResLoadType
	{
		//本地包体 Resources.Load
		RESOURCESLOAD,
		//网络下载
		WWWLOAD,
		//本地文件
		FROMLOCALFILE
	}
}
