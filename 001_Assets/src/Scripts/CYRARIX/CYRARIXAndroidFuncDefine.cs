using UnityEngine;
using lib.singleton;
using lib.callback;

namespace Scripts.CYRARIX
{
    /// <summary>
    /// 渠道SDK(调用安卓：定义要调用安卓的方法名字的地方)/*区分调用语言：大小写J java， C#*/
    /// </summary>
    public class CYRARIXAndroidFuncDefine
    {
        /// <summary>
        /// 释放SDK资源并执行结束游戏的方法
        /// </summary>
        public const string ReleaseSDKAndExitApp = "releaseSDKAndExitApp";

        /// <summary>
        /// 重新启动应用
        /// </summary>
        public const string RestartApplication = "restartApplication"; 

        /// <summary>
        /// 显示退出确认
        /// </summary>
        public const string ShowExitDialog = "showExitDialog";

        /// <summary>
        /// 初始化SDK
        /// </summary>
        public const string InitCYRARIX = "initCYRARIX";

        /// <summary>
        /// 调试
        /// </summary>
        public const string SetDebug = "setDebug";

        /// <summary>
        /// 设置对象名称
        /// </summary>
        public const string SetGameObjectName = "setGameObjectName";

        /// <summary>
        /// 登录
        /// </summary>
        public const string Login = "login";

        /// <summary>
        /// 支付
        /// </summary>
        public const string Pay = "pay";



        /// <summary>
        /// 用户中心
        /// </summary>
        public const string ShowUserCenter = "showUserCenter";



        /// <summary>
        /// 显示交流平台
        /// </summary>
        public const string ShowBBS = "showBBS";



        /// <summary>
        /// 显示平台游戏列表页面
        /// </summary>
        public const string ShowGameCenter = "showGameCenter";



        /// <summary>
        /// 显示浮动窗
        /// </summary>
        public const string ShowFloatBar = "showFloatBar";

        /// <summary>
        /// 隐藏浮动窗
        /// </summary>
        public const string HideFloatBar = "hideFloatBar";

        /// <summary>
        /// 退出登录
        /// </summary>
        public const string Logout = "logout";

        /// <summary>
        /// 切换账号
        /// </summary>
        public const string SwitchUser = "switchUser";

        /// <summary>
        /// 检查更新
        /// </summary>
        public const string CheckUpdate = "checkUpdate";

        /// <summary>
        /// 检查SDK支持的方法
        /// </summary>
        public const string CheckSupportFunc = "checkSupportFunc";

        /// <summary>
        /// 360提交实名认证信息
        /// </summary>
        public const string QihooRegRealName = "qihooRegRealName"; 

        /// <summary>
        /// 360查询防沉迷信息
        /// </summary>
        public const string QihooQueryAntiAddiction = "qihooQueryAntiAddiction";

        /// <summary>
        /// UC显示新VIP界面
        /// </summary>
        public const string UcShowVipPage = "ucShowVipPage"; 



        /// <summary>
        /// 获取陌陌好友列表
        /// </summary>
        public const string MomoGetFriendList = "momoGetFriendList";

        /// <summary>
        /// 获取当前登录用户陌陌昵称和国家地区信息
        /// </summary>
        public const string MomoGetUserInfo = "momoGetUserInfo";

        /// <summary>
        /// 获取陌陌的WithUiItent
        /// </summary>
        public const string MomoGetShareWithUiItent = "momoGetShareWithUiItent";

        /// <summary>
        /// 分享到陌陌说说
        /// </summary>
        public const string MomoShareToFeed = "momoShareToFeed";

        /// <summary>
        /// 分享到微信好友
        /// </summary>
        public const string MomoShareToFriend = "momoShareToFriend";

        /// <summary>
        /// 显示个人中心气泡提示
        /// </summary>
        public const string MomoShowUserCenterLogo = "momoShowUserCenterLogo";

        /// <summary>
        /// 隐藏个人中心气泡提示
        /// </summary>
        public const string MomoHideUserCenterLogo = "momoHideUserCenterLogo";

        /// <summary>
        /// 显示陌陌个人中心
        /// </summary>
        public const string MomoShowUserCenter = "momoShowUserCenter";

        /// <summary>
        /// 进入陌陌反馈界面
        /// </summary>
        public const string MomoFeedback = "momoFeedback";



        /// <summary>
        /// 记录登录时委托给ucsdk的log
        /// </summary>
        public const string LogLoginFinish = "logLoginFinish";

        /// <summary>
        /// 记录选服时委托给ucsdk的log
        /// </summary>
        public const string LogSelectServer = "logSelectServer";

        /// <summary>
        /// 记录创建角色时委托给ucsdk的log
        /// </summary>
        public const string LogCreateRole = "logCreateRole";

        /// <summary>
        /// 记录进入服务器时委托给ucsdk的log
        /// </summary>
        public const string LogEnterGame = "logEnterGame";

        /// <summary>
        /// 记录角色升级时委托给ucsdk的log
        /// </summary>
        public const string LogRoleLevel = "logRoleLevel";



        /// <summary>
        /// UC专用基础版，显示SDK的长服板界面
        /// </summary>
        public const string SpecialApiShowOCS = "specialApiShowOCS";

        /// <summary>
        /// UC专用基础版，显示SDK的用户中心界面
        /// </summary>
        public const string SpecialApiShowUser = "specialApiShowUser";

        /// <summary>
        /// UC专用基础版，显示SDK的社区界面
        /// </summary>
        public const string SpecialApiShowBBS = "specialApiShowBBS";

        /// <summary>
        /// UC专用基础版，显示SDK的提示消息界面
        /// </summary>
        public const string SpecialApiShowHome = "specialApiShowHome";

        /// <summary>
        /// UC专用基础版，显示SDK的礼券界面
        /// </summary>
        public const string SpecialApiShowGift = "specialApiShowGift";

        /// <summary>
        /// UC专用基础版，显示SDK的游戏社区界面
        /// </summary>
        public const string SpecialApiShowSociety = "specialApiShowSociety";
    }
}
