using System;

namespace X.AliFaFa.Funcs
{
    /// <summary>
    /// 买家留言更新事件Handle
    /// </summary>
    /// <param name="sender">事件发送者</param>
    /// <param name="msg">留言信息</param>
    public delegate void AliFaFaBuyerMsgUpdateHandle(
        Object sender, Data.AliFaFaProduct.AliFaFaBuyerMsg msg);

    /// <summary>
    /// 状态信息事件Handle
    /// </summary>
    /// <param name="sender">事件发送者</param>
    /// <param name="message">状态信息</param>
    public delegate void StateMessageHandle(Object sender, String message);
}
