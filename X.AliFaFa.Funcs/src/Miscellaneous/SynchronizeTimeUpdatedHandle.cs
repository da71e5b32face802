using System;
using log4net;

namespace X.AliFaFa.Funcs.Miscellaneous
{
    /// <summary>
    /// 同步网站时间完成事件
    /// </summary>
    /// <param name="sender">事件发送对象</param>
    /// <param name="success">更新是否成功</param>
    public delegate void SynchronizeTimeUpdatedHandle(Object sender, Boolean success);
}
