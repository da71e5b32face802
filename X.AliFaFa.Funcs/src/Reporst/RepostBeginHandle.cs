using System;

namespace X.AliFaFa.Funcs.Reporst
{
    /// <summary>
    /// 删除产品Handle
    /// </summary>
    /// <param name="sender">事件发送者</param>
    /// <param name="e">事件参数</param>
    public delegate void RepostBeginHandle(Object sender, RepostProcessEventArgs e);

    /// <summary>
    /// 删除产品完成Handle
    /// </summary>
    /// <param name="sender">事件发送者</param>
    /// <param name="e">事件参数</param>
    public delegate void RepostFinishedHandle(Object sender, RepostProcessEventArgs e);

    /// <summary>
    /// 重新发布管理器线程状态改变回调
    /// </summary>
    /// <param name="send"></param>
    /// <param name="start"></param>
    public delegate void RepostManagerThreadStateChangHandle(Object send, Boolean start);
}
