using System;

namespace X.AliFaFa.Funcs.WebBrowser
{
    /// <summary>
    /// 登录阿里巴巴的过程定义
    /// </summary>
    public abstract class LoginProcess
    {
        /// <summary>
        /// 登录阿里巴巴结束事件Handle
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">登录结果</param>
        public delegate void LoginAliBaBaHandle(object sender, LoginAliBaBaEventArgs e);
    }

    /// <summary>
    /// 登录阿里巴巴结果参数
    /// </summary>
    public class LoginAliBaBaEventArgs : EventArgs
    {
        /// <summary>
        /// 是否登录成功
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// 结果信息
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// 登录失败时的错误
        /// </summary>
        public Exception Error { get; set; }
    }
}
