/*
 * A generic resource item. Its loaded value of type T goes to the StartLoad callback and can also
 * be read or set through content.
 */
using lib.callback;

namespace Assets.Lib.resource.ResourceItem
{
    /// <summary>
    /// 一个资源项：StartLoad 加载（已加载则直接回调），content 为加载结果
    /// </summary>
    public interface IResourceItem<T>
    {
        void CheckPathItem(string _path);
        T content { get; set; }
        void StartLoad(Callback<T> _onLoadComplete);
    }
}
