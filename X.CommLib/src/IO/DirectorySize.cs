/*
 * Extends FileSize to total the bytes of a whole directory tree. Exists is overridden to test for
 * a directory instead of a file. CountSize adds each file's length through the base file version
 * and recurses into subdirectories, so CountFormatSize and TryCountSize inherited from FileSize
 * work on folders unchanged.
 */
using System;
using System.IO;

namespace X.CommLib.IO
{
    /// <summary>
    /// 目录大小计算器
    /// </summary>
    public class DirectorySize : FileSize
    {
        private static void Test()
        {
            var dir = @"C:\Users\devuser\Desktop\阿里小蜜蜂-导入测试数据";
            var count = new DirectorySize(dir);
            count.CountFormatSize();
        }

        /// <summary>
        /// 初始
        /// </summary>
        /// <param name="filePath"></param>
        public DirectorySize(string filePath)
            : base(filePath)
        {
        }

        private static bool IsExists(string filePath)
        {
            return !string.IsNullOrEmpty(filePath) && Directory.Exists(filePath);
        }

        /// <summary>
        /// 目录/文件是否存在
        /// </summary>
        public override bool Exists()
        {
            return IsExists(FilePath);
        }

        /// <summary>
        /// 获取字节大小
        /// </summary>
        protected override long CountSize(string filePath)
        {
            // A missing or empty path throws FileNotFoundException, here and at every recursion
            // level.
            if (!IsExists(filePath))
            {
                throw new FileNotFoundException("目录不存在", filePath);
            }
            long count = 0;
            var files = Directory.GetFiles(filePath);
            // base.CountSize must be called explicitly. Calling CountSize would dispatch to this
            // override, which would throw because a file is not a directory.
            Array.ForEach(files, file => count += base.CountSize(file));

            var dirs = Directory.GetDirectories(filePath);
            // The sums accumulate through recursion. A folder holding a 100-byte file and a
            // subfolder with a 50-byte file gives 150.
            Array.ForEach(dirs, subDir => count += CountSize(subDir));

            return count;
        }
    }
}
