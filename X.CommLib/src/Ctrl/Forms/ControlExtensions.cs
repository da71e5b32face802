/*
 * Extension method that sets a control's Enabled state from any thread by moving the call onto the
 * control's UI thread when needed.
 */
using System.Windows.Forms;

namespace X.CommLib.Ctrl.Forms
{
    /// <summary>
    /// 控件的扩展方法，可在任意线程调用
    /// </summary>
    public static class ControlExtensions
    {
        /// <summary>
        /// Matches SetControlEnable's signature so the method can pass itself to Invoke or
        /// BeginInvoke.
        /// </summary>
        private delegate void SetControlEnableHandle(Control ctrl, bool enable, bool asyncInvoke);

        /// <summary>
        /// 设置控件是否可用；不在控件线程上时转到控件线程执行
        /// </summary>
        /// <param name="ctrl">控件，为 null 时不做任何事</param>
        /// <param name="enable">是否可用</param>
        /// <param name="asyncInvoke">true 时用 BeginInvoke 不等待，false 时用 Invoke 等待设置完成</param>
        public static void SetControlEnable(this Control ctrl, bool enable, bool asyncInvoke)
        {
            if (ctrl == null)
            {
                return;
            }
            if (ctrl.InvokeRequired)
            {
                // The method re-enters itself on the UI thread, where InvokeRequired is false and
                // the Enabled assignment runs.
                var handle = new SetControlEnableHandle(SetControlEnable);
                if (asyncInvoke)
                {
                    ctrl.BeginInvoke(handle, ctrl, enable, asyncInvoke);
                }
                else
                {
                    ctrl.Invoke(handle, ctrl, enable, asyncInvoke);
                }
                return;
            }
            ctrl.Enabled = enable;
        }
    }
}
