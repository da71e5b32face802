/*
 * Brings a window owned by this process to the front. It restores the form if minimized and
 * activates it, and moves to the window's UI thread when called from another thread.
 */
using System;
using System.Windows.Forms;

namespace X.CommLib.Miscellaneous
{
    /// <summary>
    /// 程序窗口的辅助函数
    /// </summary>
    public static class SingleInstance
    {
        /// <summary>
        /// 把本进程中句柄为 handle 的窗口带到最前面并激活，不是本进程的窗口时不做任何事
        /// </summary>
        public static void SetWindowTop(IntPtr handle)
        {
            // FromHandle returns null for a handle that no control in this process wraps, which
            // ends the call.
            Control ctrl = Control.FromHandle(handle);
            if (ctrl == null)
            {
                return;
            }
            if (ctrl.InvokeRequired)
            {
                // The call is queued without waiting, so the caller returns before the window
                // changes.
                ctrl.BeginInvoke(new Action<IntPtr>(SetWindowTop), handle);
                return;
            }
            Form form = ctrl as Form ?? ctrl.FindForm();
            if (form == null)
            {
                ctrl.BringToFront();
                return;
            }
            if (form.WindowState == FormWindowState.Minimized)
            {
                form.WindowState = FormWindowState.Normal;
            }
            form.BringToFront();
            form.Activate();
        }
    }
}
