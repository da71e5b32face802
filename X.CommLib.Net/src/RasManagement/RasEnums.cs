using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace X.CommLib.Net.RasManagement
{
    #region RasStats

    /// <summary>
    /// dwSize must be set to the size of this struct before it is passed to native code, which
    /// checks it to tell struct versions apart.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct RasStats
    {
        /// <summary>
        /// 结构的长度
        /// </summary>
        public Int32 dwSize;
        /// <summary>
        /// 传送数
        /// </summary>
        public Int32 dwBytesXmited;
        /// <summary>
        /// 成功接收数
        /// </summary>
        public Int32 dwBytesRcved;
        /// <summary>
        /// 发送帧数
        /// </summary>
        public Int32 dwFramesXmited;
        /// <summary>
        /// 接收帧数
        /// </summary>
        public Int32 dwFramesRcved;

        /// <summary>
        /// CRC错误数
        /// </summary>
        public Int32 dwCrcErr;
        /// <summary>
        /// 超时错误
        /// </summary>
        public Int32 dwTimeoutErr;
        /// <summary>
        /// 相位错误
        /// </summary>
        public Int32 dwAlignmentErr;
        /// <summary>
        /// 硬件超限错误
        /// </summary>
        public Int32 dwHardwareOverrunErr;
        /// <summary>
        /// 成帧错误
        /// </summary>
        public Int32 dwFramingErr;
        /// <summary>
        /// 缓冲区溢出
        /// </summary>
        public Int32 dwBufferOverrunErr;


        /// <summary>
        /// 入口压缩比
        /// </summary>
        public Int32 dwCompressionRatioIn;
        /// <summary>
        /// 退出压缩比
        /// </summary>
        public Int32 dwCompressionRatioOut;


        /// <summary>
        /// 连接速度
        /// </summary>
        public Int32 dwBps;
        /// <summary>
        /// 连接时间，单位为：秒
        /// </summary>
        public Int32 dwConnectionDuration;
    }
    #endregion
    #region RASCONN

    /// <summary>
    /// The struct uses the default ANSI marshalling, so the fixed string lengths count bytes, and
    /// dwSize must match the marshalled size.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RASCONN
    {
        // Fields
        public int dwSize;
        public IntPtr hrasconn;
        /// <summary>
        /// Fixed in-line buffers, each one character longer than its maximum to hold the
        /// terminator; the lengths must match the native layout.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257)]
        public string szEntryName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 0x11)]
        public string szDeviceType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 0x81)]
        public string szDeviceName;
    }
    #endregion
    #region DEL_CACHE_TYPE

    public enum DEL_CACHE_TYPE
    {
        File = 0,
        Cookie
    }

    #endregion
    #region RasDialBookType

    /// <summary>
    /// 拨号簿类型
    /// </summary>
    [Flags]
    public enum RasDialBookType
    {
        /// <summary>
        /// 自动选择拨号簿
        /// </summary>
        [Description("自动")]
        Auto = 0,
        /// <summary>
        /// 所有用户路径
        /// </summary>
        [Description("所有用户路径")]
        AllUser = 1,
        /// <summary>
        /// 当前用户路径
        /// </summary>
        [Description("当前用户路径")]
        CurrentUser = 2,
        /// <summary>
        /// 包括所有路径
        /// </summary>
        [Description("所有")]
        All = AllUser | CurrentUser
    }

    #endregion
    #region LPRASENTRYNAME

    /// <summary>
    /// The name is a fixed in-line buffer, one character longer than its maximum, as in the
    /// native entry-name struct.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct RasEntryName
    {
        /// <summary>
        /// 结构的长度
        /// </summary>
        public Int32 dwSize;
        /// <summary>
        /// 入口名称
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257)]
        public string szEntryName;
    }
    #endregion
}
