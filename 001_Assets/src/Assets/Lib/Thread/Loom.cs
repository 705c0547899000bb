/*
 * Lets code on any thread run a callback on the Unity main thread after a delay in seconds.
 * QueueOnMainThread stamps each item with an absolute due time and adds it to the locked pending
 * list. Update moves the due items out and runs them. Current must be assigned before anything is
 * queued.
 */
using System.Collections.Generic;
using lib.callback;
using UnityEngine;

/// <summary>
/// 主线程队列：任何线程都可以把回调放进来，延时到了以后在主线程的 Update 里执行
/// </summary>
public class Loom : MonoBehaviour
{
    struct DelayedItem
    {
        public float time;
        public Callback callback;
    }

    /// <summary>
    /// 当前的 Loom（Driver 启动时设置）
    /// </summary>
    public static Loom Current
    {
        get;
        set;
    }

    // 等待执行的回调，加锁访问
    private List<DelayedItem> mDelayedList = new List<DelayedItem>();
    // 本帧要执行的回调，只在主线程使用
    private List<DelayedItem> mCurrentList = new List<DelayedItem>();

    /// <summary>
    /// 在主线程上执行回调，_time 秒以后
    /// </summary>
    public static void QueueOnMainThread(Callback _callback, float _time)
    {
        Loom _loom = Current;
        lock (_loom.mDelayedList)
        {
            DelayedItem _item = new DelayedItem();
            // For example, an item queued at Time.time 10 with _time 0.5 runs in the first Update
            // where Time.time is at least 10.5.
            _item.time = Time.time + _time;
            _item.callback = _callback;
            _loom.mDelayedList.Add(_item);
        }
    }

    void Update()
    {
        // 先在锁内取出到时的回调，再在锁外执行，回调里可以再放入新的回调
        lock (mDelayedList)
        {
            mCurrentList.Clear();
            for (int i = 0; i < mDelayedList.Count; i++)
            {
                if (mDelayedList[i].time <= Time.time)
                {
                    mCurrentList.Add(mDelayedList[i]);
                    // Stepping i back keeps the scan on the item that slid into this index, so two
                    // adjacent due items are not skipped.
                    mDelayedList.RemoveAt(i);
                    i--;
                }
            }
        }
        // Due items run in the order they were queued. Anything a callback queues goes to the
        // pending list and runs in a later Update.
        for (int i = 0; i < mCurrentList.Count; i++)
        {
            mCurrentList[i].callback();
        }
    }
}
