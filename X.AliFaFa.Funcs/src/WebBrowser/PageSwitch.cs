namespace X.AliFaFa.Funcs.WebBrowser
{
    //当前阿里巴巴页面状态
    internal enum PageSwitch
    {
        /// <summary>
        /// 当前窗口打开的是正常的URL,类似：http://biz.1688.com/cps/offer/common/taolist.html的链接。
        /// </summary>
        GetToken,

        /// <summary>
        /// 打开当前窗口Url是登录加密页面,地址是:https://login.taobao.com/member/login.jhtml?from=alibaba&redirectURL=http%3A%2F%2Fbiz.1688.com%2F
        /// </summary>
        Login,

        /// <summary>
        /// 当前窗口的Url是http://alicnweb.china.alibaba.com/offers/ast/common/account/switch_language.htm? ，是语言切换界面,需要切换成为中文。
        /// </summary>
        Switchlanguage,
    }
}
