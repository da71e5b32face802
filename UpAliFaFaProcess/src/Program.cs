/*
 * Runs the update window on a single-threaded apartment thread; Run returns once the form closes,
 * ending the process.
 */
using System;
using System.Windows.Forms;

namespace UpAliFaFaProcess {
    static class Program {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main() {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormMain());
        }
    }
}
