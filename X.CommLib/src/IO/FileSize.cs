/*
 * Measures a file's length in bytes and formats it as a size string through the Windows Shell
 * function StrFormatByteSize. The public CountSize, TryCountSize and CountFormatSize all route
 * through the virtual Exists and CountSize(string). This lets DirectorySize reuse them for folders
 * by overriding only those two members.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace X.CommLib.IO
{
    /// <summary>
    /// 文件大小计算器
    /// </summary>
    public class FileSize
    {
        private static void Test()
        {
            string filePath = @"C:\Users\devuser\Desktop\阿里小蜜蜂-导入测试数据\AliBee.exe";
            var count = new FileSize(filePath);
            count.CountFormatSize();
        }

        /// <summary>
        /// 创建计算器
        /// </summary>
        /// <param name="filePath"></param>
        public FileSize(string filePath)
        {
            FilePath = filePath;
        }

        /// <summary>
        /// 文件目录
        /// </summary>
        public string FilePath { get; private set; }


        /// <summary>
        /// 字节表示大小
        /// </summary>
        public long CountSize()
        {
            // This dispatches virtually, so a DirectorySize instance measures a directory here.
            return CountSize(this.FilePath);
        }

        /// <summary>
        /// 计算文件大小
        /// </summary>
        public long TryCountSize()
        {
            // Unlike CountSize, a missing path returns 0 instead of throwing.
            if (!Exists())
            {
                return 0;
            }
            return CountSize();
        }

        /// <summary>
        /// 目录/文件是否存在
        /// </summary>
        public virtual bool Exists()
        {
            return IsExists(FilePath);
        }

        /// <summary>
        /// 目录/文件是否存在
        /// </summary>
        private static bool IsExists(String filePath)
        {
            // Only files count here. A directory path returns false, which is why DirectorySize
            // supplies its own check.
            return !string.IsNullOrEmpty(filePath) && File.Exists(filePath);
        }

        /// <summary>
        /// 获取字节大小
        /// </summary>
        protected virtual long CountSize(string filePath)
        {
            // A null, empty or missing path throws FileNotFoundException.
            if (!IsExists(filePath))
            {
                throw new FileNotFoundException("文件不存在", filePath);
            }
            var info = new FileInfo(filePath);
            return info.Length;
        }

        /// <summary>
        /// 字符显示大小
        /// </summary>
        public string CountFormatSize()
        {
            // This throws the same exceptions as CountSize when the path does not exist.
            return GetFormatSize(CountSize());
        }


        /// <summary>
        /// Windows-only P/Invoke into shlwapi. It writes the formatted text into the caller's
        /// buffer, limited to bufferSize characters, and the returned value is ignored.
        /// </summary>
        [DllImport("Shlwapi.dll", CharSet = CharSet.Auto)]
        private static extern long StrFormatByteSize(
          long fileSize,
          [MarshalAs(UnmanagedType.LPTStr)]
        StringBuilder buffer,
          int bufferSize);

        /// <summary>
        /// 格式化文件单位（以几KB几MB的方式显示）
        /// </summary>
        /// <param name="size">文件大小</param>
        public static String GetFormatSize(Int64 size)
        {
            // The buffer capacity and the size passed to the native call are both 256, so the
            // native code writes within the allocated space.
            var sb = new StringBuilder(256);
            StrFormatByteSize(size, sb, 256);
            return sb.ToString();
        }
    }
}
