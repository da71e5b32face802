/*
 * Copies a directory tree. The public CopyTo checks the source once. The private overload then
 * creates each target folder, copies that folder's files with overwrite, and recurses into each
 * subdirectory under the same name.
 */
using System.IO;

namespace X.CommLib.IO
{
    /// <summary>
    /// 目录拷贝者
    /// </summary>
    public class DirectoryCopier
    {
        private readonly string _sourceDir;
        public DirectoryCopier(string sourceDir)
        {
            _sourceDir = sourceDir;
        }

        /// <summary>
        /// 拷贝旗下全部文件到指定目录下
        /// </summary>
        public void CopyTo(string targetDir)
        {
            if (!Directory.Exists(_sourceDir))
            {
                // A missing source directory is reported as FileNotFoundException, with the
                // directory path as the file name.
                throw new FileNotFoundException("源目录不存在", _sourceDir);
            }

            CopyTo(_sourceDir, targetDir);
        }

        private void CopyFiles(string sourceDir, string targetDir)
        {
            var files = Directory.GetFiles(sourceDir);
            foreach (var file in files)
            {
                var fileName = Path.GetFileName(file);
                if (string.IsNullOrEmpty(fileName))
                {
                    continue;
                }

                var targetFile = Path.Combine(targetDir, fileName);
                // Passing true overwrites same-named target files. Files that exist only in the
                // target are left untouched.
                File.Copy(file, targetFile, true);
            }
        }

        private void CopyTo(string sourceDir, string targetDir)
        {
            // The target folder must exist before File.Copy writes into it, and each recursion
            // level creates its own folder.
            if (!Directory.Exists(targetDir))
            {
                Directory.CreateDirectory(targetDir);
            }

            CopyFiles(sourceDir, targetDir);

            var dirs = Directory.GetDirectories(sourceDir);
            foreach (var dir in dirs)
            {
                var dirName = Path.GetFileName(dir);
                // GetFileName returns an empty string for a path ending in a separator, and such
                // entries are skipped.
                if (string.IsNullOrEmpty(dirName))
                {
                    continue;
                }

                var targetSubDir = Path.Combine(targetDir, dirName);
                CopyTo(dir, targetSubDir);
            }
        }
    }
}
