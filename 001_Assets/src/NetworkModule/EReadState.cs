namespace NetworkModule
{
    /// <summary>
    /// TCP 读包状态：先读 8 字节包头（消息 id + 包长），再读包体。
    /// </summary>
    enum EReadState
    {
        //开始接受新的包（读包头）
        READ_STATE_HEAD = 0,
        //接受到了包长（读包体）
        READ_STATE_MSG = 1,
    }
}
