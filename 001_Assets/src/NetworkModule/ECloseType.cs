namespace NetworkModule
{
    /// <summary>
    /// 断开连接的方式：normal 断开后通知 NetworkSystem.OnDisconnect（CloseSystem 用 1，不通知）。
    /// </summary>
    enum ECloseType
    {
        normal = 0,
    }
}
