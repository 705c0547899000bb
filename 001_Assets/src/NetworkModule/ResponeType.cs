namespace NetworkModule
{
    /// <summary>
    /// NetworkResponse.WaitResponse 的返回值：None 表示没有空闲的包索引，请求不发送。
    /// </summary>
    enum ResponeType
    {
        None = -1,
    }
}
