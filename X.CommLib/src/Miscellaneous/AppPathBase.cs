/*
 * Gives the current AppDomain's base directory, the folder the runtime probes for the program's
 * assemblies.
 */
using System;

namespace X.CommLib.Miscellaneous
{
    /// <summary>
    /// 程序路径
    /// </summary>
    public static class AppPathBase
    {
        /// <summary>
        /// 程序的安装（运行）目录
        /// </summary>
        public static string RunPath
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }
    }
}
