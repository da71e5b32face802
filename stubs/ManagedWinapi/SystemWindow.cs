/*
 * 替身：代替 ManagedWinapi（Windows 窗口 API 的托管封装）中的 ManagedWinapi.Windows.SystemWindow。
 * 这里没有 Windows 窗口管理器，只认得本进程里 Windows Forms 的窗口：顶层窗口就是
 * Application.OpenForms 中打开的窗体，子窗口就是窗体上的控件。只提供调用方
 * （AliSellingEnBrowserProcess）用到的成员。
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

namespace ManagedWinapi.Windows
{
    /// <summary>
    /// 一个窗口（这里是本进程的一个窗体或控件）
    /// </summary>
    public class SystemWindow
    {
        public SystemWindow(IntPtr HWnd)
        {
            this.HWnd = HWnd;
        }

        /// <summary>
        /// 窗口句柄
        /// </summary>
        public IntPtr HWnd { get; private set; }

        /// <summary>
        /// 句柄对应的控件，不是本进程的窗口时为 null
        /// </summary>
        private Control Ctrl
        {
            get { return Control.FromHandle(HWnd); }
        }

        /// <summary>
        /// 本进程打开的所有窗体
        /// </summary>
        public static SystemWindow[] AllToplevelWindows
        {
            get
            {
                var list = new List<SystemWindow>();
                foreach (Form form in Application.OpenForms)
                {
                    if (form.IsHandleCreated)
                    {
                        list.Add(new SystemWindow(form.Handle));
                    }
                }
                return list.ToArray();
            }
        }

        /// <summary>
        /// 所有子窗口（逐层的子控件）
        /// </summary>
        public SystemWindow[] AllChildWindows
        {
            get
            {
                var list = new List<SystemWindow>();
                if (Ctrl != null)
                {
                    AddChildren(Ctrl, list);
                }
                return list.ToArray();
            }
        }

        private static void AddChildren(Control parent, List<SystemWindow> list)
        {
            foreach (Control c in parent.Controls)
            {
                if (c.IsHandleCreated)
                {
                    list.Add(new SystemWindow(c.Handle));
                }
                AddChildren(c, list);
            }
        }

        /// <summary>
        /// 窗口类名：标签为 Static，按钮为 Button，文本框为 Edit，其余为控件的类型名
        /// </summary>
        public string ClassName
        {
            get
            {
                Control c = Ctrl;
                if (c == null) return string.Empty;
                if (c is Label) return "Static";
                if (c is ButtonBase) return "Button";
                if (c is TextBoxBase) return "Edit";
                return c.GetType().Name;
            }
        }

        /// <summary>
        /// 窗口标题（控件的 Text）
        /// </summary>
        public string Title
        {
            get
            {
                Control c = Ctrl;
                if (c == null) return string.Empty;
                if (c.InvokeRequired)
                {
                    return (string)c.Invoke(new Func<string>(() => c.Text));
                }
                return c.Text;
            }
        }

        /// <summary>
        /// 窗口所属进程：这里只认得本进程的窗口
        /// </summary>
        public Process Process
        {
            // Always the current process, because Ctrl resolves only handles of this process. The
            // library asks Windows for the process that owns the window, which may be any process.
            get { return Process.GetCurrentProcess(); }
        }

        /// <summary>
        /// 关闭窗口（关闭窗口所在的窗体）
        /// </summary>
        public void SendClose()
        {
            Control c = Ctrl;
            // The library sends WM_CLOSE to this very window. Here a child control closes its
            // whole form, and a call from another thread only queues the close with BeginInvoke
            // instead of waiting for it.
            Form form = c == null ? null : c.FindForm() ?? c as Form;
            if (form == null) return;
            if (form.InvokeRequired)
            {
                form.BeginInvoke(new MethodInvoker(form.Close));
                return;
            }
            form.Close();
        }
    }
}
