namespace Assets.Scripts.UI.Login
{
    /// <summary>
    /// 登录平台
    /// </summary>
    public enum PlatformType
    {
        //内部帐号登录（RequestLoginByUserName）
        none,
        //平台登录（RequestLoginBy4399，参数来自页面地址）
        aiyou,
        //游客登录（启动后直接登录）
        BEYOND,
    }
}
