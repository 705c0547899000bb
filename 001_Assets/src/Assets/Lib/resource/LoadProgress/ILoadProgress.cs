/*
 * A single generic load. StartLoad takes a completion callback, progress can be read while it
 * runs, and success and content report its result.
 */
using UnityEngine.Events;

namespace Assets.Lib.resource.LoadProgress
{
    /// <summary>
    /// 一次加载：StartLoad 开始，完成时回调；success 为是否成功，content 为加载结果
    /// </summary>
    public interface ILoadProgress<T>
    {
        bool success { get; }
        float progress { get; }
        void StartLoad(UnityAction _onLoadComplete);
        T content { get; }
    }
}
