/*
 * Reusable void delegate types for callbacks that take zero to three typed arguments.
 */
namespace lib.callback
{
    /// <summary>
    /// 通用回调
    /// </summary>
    public delegate void Callback();

    public delegate void Callback<T>(T _arg);

    public delegate void Callback<T1, T2>(T1 _arg1, T2 _arg2);

    public delegate void Callback<T1, T2, T3>(T1 _arg1, T2 _arg2, T3 _arg3);
}
